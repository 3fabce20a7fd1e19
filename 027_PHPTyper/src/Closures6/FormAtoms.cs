/*
 * Two closure atoms each serve several forms, and the closure id fixed at construction picks which
 * one. apply first checks the shape of the argument list. A match gives PairFrame.nil as the
 * single frame, and a mismatch gives KStream.theEmptyStream. On a match, apply runs the chosen
 * body on env adjoined with that frame. When exp is KnownSymbols.z12789, matching frames are
 * instead flatmapped through a GenericInternalFunction that calls back into call with a label and
 * a state array; call re-adjoins each frame and runs the same body.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures6
{
	[Serializable]
	public class UnaryFormAtom : ClosureAtom 
	{ 
		/// <summary>
		/// Continuation for the flatmap started in apply. Label 0 runs the case 3 body, and
		/// state[0] holds the Globals passed at that point. The adjoined environment goes through
		/// the static InternalFunction.addjoinresult, which every call on either class overwrites.
		/// </summary>
		public override Flowable call(int label, System.Object[] state, Sexp arg)
		{
			Flowable result = null;
			int selectedLabel = label;
			switch(selectedLabel)
			{
				case 0: 
				  
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = ReturnTrue(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
			
			}
			return result;
		}
		private int closureid = 0;
		public UnaryFormAtom(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable frames = null;
			switch(closureid)
			{
				
				// Case 3 matches only one argument that passes the functor check for
				// KnownSymbols.m5324 and has no further arguments. For example, args (F) with a
				// matching F gives PairFrame.nil and then Globals.TRUE, while (F G) gives the
				// empty stream.
				case 3: 
					
					frames = EvaluateSingleArgument(args, env, globals);
					if (frames != KStream.theEmptyStream)
						if (exp != KnownSymbols.z12789)
							result = ReturnTrue(env.adjoin((Frame)frames.getHead()), globals);
						else
							result = frames.flatmap(new GenericInternalFunction(this, 0, new System.Object[]{globals}));
					break;
				
				// Case 2 accepts any single argument without inspecting it and yields
				// Globals.FALSE. Zero or two arguments fall through to the mismatch handling
				// below.
				case 2: 
					
					frames = ReturnEmptyFrameIfSingle(args, env, globals);
					if (frames != KStream.theEmptyStream)
						result = ReturnFalse(env.adjoin((Frame)frames.getHead()), globals);
					break;
				
				// Cases 1 and 0 take no arguments, so any non-empty list counts as a mismatch. On
				// success they ignore exp.
				case 1: 
					
					if (args == Compound.nil)
					{
						frames = PairFrame.nil;
						result = InvokeNullaryVariable(env.adjoin((Frame)frames.getHead()), globals);
					}
					else
					{
						frames = KStream.theEmptyStream;
					}
					break;
				
				case 0: 
					
					if (args == Compound.nil)
					{
						frames = PairFrame.nil;
						result = InvokeCachedList(env.adjoin((Frame)frames.getHead()), globals);
					}
					else
					{
						frames = KStream.theEmptyStream;
					}
					break;
			
			}
			
			// The mismatch handling is shared by every case and runs after the switch, so it
			// replaces result only when no frame matched. It returns the empty stream for z12789,
			// returns exp itself if it is a SymbolAtom, and otherwise throws
			// OutOfTheLanguageException.
			if (frames == KStream.theEmptyStream)
				if (exp == KnownSymbols.z12789)
					result = KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
						result = exp;
					else
						throw new OutOfTheLanguageException(exp);
			return result; 
		}
		
		
		/// <summary>
		/// The shape checks chain left to right: one element, then the functor, then an empty tail.
		/// Each step passes the same PairFrame.nil forward, and any failure short-circuits to the
		/// empty stream.
		/// </summary>
		public Flowable EvaluateSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return EvaluateArgument(exp.car, cframe, env, globals);
			return KStream.theEmptyStream;
		}
		public Flowable EvaluateArgument(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// wfeFunctorCheckExpression gives null when the functor does not match. Otherwise its
			// result is cast to Compound, and its cdr, the arguments after the functor, must be
			// empty.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m5324)) != null)
				return CheckNoArguments(((Compound) exp).cdr, cframe, env, globals);
			return KStream.theEmptyStream;
		}
		public Flowable CheckNoArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}
		public Flowable ReturnTrue(Environment env, Globals globals)
		{
			return Globals.TRUE;
		}
		public Flowable ReturnEmptyFrameIfSingle(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}
		public Flowable ReturnFalse(Environment env, Globals globals)
		{
			return Globals.FALSE;
		}
		public Flowable InvokeNullaryVariable(Environment env, Globals globals)
		{
			// Looks up the same symbol m5324 that case 3 matches as a functor and calls its value
			// with no arguments and a null exp.
			return env.lookupVariable(KnownSymbols.m5324).apply(Compound.nil, null, globals);
		}
		public Flowable InvokeCachedList(Environment env, Globals globals)
		{
			// TypeLabels.z15321 is built on first use as a Compound holding TypeLabels.m5320 ahead
			// of Compound.nil, then reused as the argument list on later calls.
			return env.lookupVariable(KnownSymbols.m2742).apply(TypeLabels.z15321 != null ? TypeLabels.z15321 : (TypeLabels.z15321 = new Compound(TypeLabels.m5320, Compound.nil)), null, globals);
		}
	}
	[Serializable]
	public class DefineFormAtom : ClosureAtom 
	{ 
		/// <summary>
		/// The labels line up with apply's flatmaps. Labels 0 (case 0) and 2 (case 1) carry only
		/// Globals in state[0]. Label 1 comes from EvaluateAndFlatmap; it gets the frame itself as
		/// arg, not a stream, and its state holds the expression, environment and Globals in that
		/// order.
		/// </summary>
		public override Flowable call(int label, System.Object[] state, Sexp arg)
		{
			Flowable result = null;
			switch(label)
			{
				
				case 0: 
					
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = GetSecondaryVariable(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				
				case 1: 
					
					result = BindArgument((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				
				case 2: 
					
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = DefineAndForceVariable(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
			
			}
			return result;
		}
		private int closureid = 0;
		public DefineFormAtom(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable frames = null;
			switch(closureid)
			{
				
				case 3: 
					
					if (args == Compound.nil)
					{
						frames = PairFrame.nil;
						result = InvokeFirstVariable(env.adjoin((Frame)frames.getHead()), globals);
					}
					else
					{
						frames = KStream.theEmptyStream;
					}
					break;
				
				case 2: 
					
					if (args == Compound.nil)
					{
						frames = PairFrame.nil;
						result = ApplyCrossConsVariable(env.adjoin((Frame)frames.getHead()), globals);
					}
					else
					{
						frames = KStream.theEmptyStream;
					}
					break;
				
				// Case 1 needs one argument whose functor is KnownSymbols.m2624 with exactly one
				// operand. The whole argument is bound to KnownSymbols.z12761 before
				// DefineAndForceVariable reads it.
				case 1: 
					
					frames = ProcessSingleArgument(args, env, globals);
					if (frames != KStream.theEmptyStream)
						if (exp != KnownSymbols.z12789)
							result = DefineAndForceVariable(env.adjoin((Frame)frames.getHead()), globals);
						else
							result = frames.flatmap(new GenericInternalFunction(this, 2, new System.Object[]{globals}));
					break;
				
				// Case 0 needs one argument with functor KnownSymbols.z12809 and no operands, and
				// then just returns the value bound to KnownSymbols.m2644.
				case 0: 
					
					frames = EvaluateSingleCompound(args, env, globals);
					if (frames != KStream.theEmptyStream)
						if (exp != KnownSymbols.z12789)
							result = GetSecondaryVariable(env.adjoin((Frame)frames.getHead()), globals);
						else
							result = frames.flatmap(new GenericInternalFunction(this, 0, new System.Object[]{globals}));
					break;
			
			}
			
			if (frames == KStream.theEmptyStream)
				if (exp == KnownSymbols.z12789)
					result = KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
						result = exp;
					else
						throw new OutOfTheLanguageException(exp);
			return result;
		}
		
		
		public Flowable InvokeFirstVariable(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.z15317).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// Passes the current value of KnownSymbols.m2644, crossConsed onto Compound.nil, as the
		/// argument list to the procedure bound to KnownSymbols.m2624.
		/// </summary>
		public Flowable ApplyCrossConsVariable(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2624).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
		}
		public Flowable ProcessSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return EvaluateAndFlatmap(exp.car, cframe, env, globals);
			return KStream.theEmptyStream;
		}
		public Flowable EvaluateAndFlatmap(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// The functor check gives either one frame or the empty stream, and flatmap extends
			// each frame with BindArgument through label 1 of call. The exp stored in state is the
			// caller's argument, because CheckFunctorExpression reassigns only its own parameter
			// copy.
			Flowable myresult = null;
			myresult = CheckFunctorExpression(exp, cframe, env, globals);
			return myresult.flatmap(new GenericInternalFunction(this, 1, new System.Object[]{exp, env, globals}));
		}
		public Flowable BindArgument(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
			return cframe;
		}
		public Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// Unlike the checks in UnaryFormAtom.EvaluateArgument and CheckDefineFunctor, this
			// functor must be followed by exactly one operand, which CheckSingleFrame tests.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != null)
				return CheckSingleFrame(((Compound) exp).cdr, cframe, env, globals);
			return KStream.theEmptyStream;
		}
		public Flowable CheckSingleFrame(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The order matters, because m2772 must be defined before the second statement looks it
		/// up. First, the procedure MUtils.the_sexecuting builds from m2766 and the value of z12761
		/// is applied to the value of m2644. That result is stored under m2772, and
		/// forceAllSolutions is called on what defineVariable returns. Then m2760 is applied to the
		/// list of the m2772 and z12761 values and forced as well, before the value of m2772 is
		/// returned.
		/// </summary>
		public Flowable DefineAndForceVariable(Environment env, Globals globals)
		{
			((Sexp) (env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals)))).forceAllSolutions();
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2772);
		}
		public Flowable EvaluateSingleCompound(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return CheckDefineFunctor(exp.car, cframe, env, globals);
			return KStream.theEmptyStream;
		}
		public Flowable CheckDefineFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809)) != null)
				return ReturnFrameIfNoArgs(((Compound) exp).cdr, cframe, env, globals);
			return KStream.theEmptyStream;
		}
		public Flowable ReturnFrameIfNoArgs(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// This is the body of case 0 and of label 0 of call. It returns the value bound to m2644
		/// without applying it.
		/// </summary>
		public Flowable GetSecondaryVariable(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
	}
}
