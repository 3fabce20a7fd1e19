/*
 * Implements a closure with three bodies chosen by the construction id, each reached through apply
 * once its arguments match. Id 0 binds four arguments, tests whether Oper is a TLiteral and
 * continues through ifmethod labels 705 to 708. Id 1 takes a Scope, converts LeftSide and
 * RightSide to types with totype*, and takes the second argument of any two-argument ColonArrow
 * form in its place. It then records the types through UpdateOper and returns MyType. Id 2
 * combines the forced boolean forms of both sides with PercentXor. Variables defined in the
 * adjoined environment are shared between a body and the matchers it calls.
 */
#pragma warning disable 109
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
  [Serializable]
	public class SequenceClosure : ClosureAtom
	{
		/// <summary>
		/// Dispatches on the ifinternalfunction labels used in ResolveInternalFunctions: 705 and
		/// 707 give TRUE, 706 gives FALSE, and 708 applies a Joint form built from OpType; any
		/// other label yields null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable result = null;
			
			switch(label)
			{
				case 707:
					{
					result = Globals.TRUE;
					}
					break;
				case 708:
					{
					// Applies the result of MUtils.the_sexecuting for Joint and OpType to a
					// one-element list holding AddType.
					result = MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons(Compound.nil), null, globals);
					}
					break;
				case 705:
					{
					result = Globals.TRUE;
					}
					break;
				case 706:
					{
					result = Globals.FALSE;
					}
					break;
			}
			return result;
		}
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			
			// Match the structure with the input expression.
			if(!(exp == Compound.nil) && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.Tl, exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		public Flowable ComposeResult(Environment env, Globals globals)
		{
			// Each side is passed to ForceType together with a fresh DollarBoolean() value.
			// PercentXor receives the two forced results as a two-element list, left side first.
			return env.lookupVariable(KnownSymbols.PercentXor).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
		}
		public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
		{
			// Matches a one-element list whose element passes AMHelper.isType for Scope and binds
			// it to Sco; a wrong type, an empty list or extra elements yield the empty stream.
			Frame cframe = PairFrame.nil;
			
			// Match the structure with the input expression.
			if(!(exp == Compound.nil) && exp.cdr == Compound.nil)
			{
				if(AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(KnownSymbols.Sco, exp.car)); else return KStream.theEmptyStream;
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Order matters here: Op1Type must be defined before MatchAlternatePattern reads it, and
		/// Op2Type before MatchFirstPattern reads it. Each step is forced with forceAllSolutions so
		/// its definition exists before the next lookup.
		/// </summary>
		public Flowable RunSequence(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(KnownSymbols.Op1Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(KnownSymbols.TmpOp1Type, MatchAlternatePattern(env, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(KnownSymbols.Op2Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(KnownSymbols.TmpOp2Type, MatchFirstPattern(env, globals))).forceAllSolutions();
			// MyType is set from one ColonBoolean() call. Each side is then passed to UpdateOper
			// as (Sco side type boolean), using another ColonBoolean() call rather than MyType.
			env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonBoolean).apply(Compound.nil, null, globals)).forceAllSolutions();
			Compound.nil.forceAllSolutions();
			env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(env.lookupVariable(KnownSymbols.ColonBoolean).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();
			env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Op2Type).crossCons(env.lookupVariable(KnownSymbols.ColonBoolean).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.MyType);
		}

		// Match a single input expression against a list of patterns.
		public Flowable MatchFirstPattern(Environment env, Globals globals)
		{
			// Example: if the head of Op2Type is a ColonArrow form with arguments a and b,
			// BindArgumentPair binds X to a and Y to b, and b is returned. Any other shape, such
			// as a plain atom t, is bound to Z by the fallback and returned as it is.
			Sexp expr = env.lookupVariable(KnownSymbols.Op2Type).getHead();
			Frame cframe = PairFrame.nil;
			Flowable f1 = null;
			
			if((f1 = MatchFunctorPattern(expr, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)f1.getHead());
				return env.lookupVariable(KnownSymbols.YVariable);
			}
			else if((f1 = AddFallbackBinding(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)f1.getHead());
				return env.lookupVariable(KnownSymbols.ZVariable);
			}
			else 
				return Globals.FALSE;
		}
		public Flowable AddFallbackBinding(Sexp expr, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, expr));
			return cframe;
		}

		// Match one pattern against the input expression.
		public Flowable MatchFunctorPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// Only a non-null result from wfeFunctorCheckExpression for ColonArrow goes on; the
			// arguments in its cdr must then number exactly two.
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
				return BindArgumentPair(((Compound)exp).cdr, cframe, env, globals);
			return KStream.theEmptyStream;
		}
		public Flowable BindArgumentPair(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp.Length() == 2) // Exactly 2 arguments for this expansion.
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		public Flowable MatchAlternatePattern(Environment env, Globals globals)
		{
			// Mirrors MatchFirstPattern, but works on Op1Type and feeds TmpOp1Type.
			Sexp expr = env.lookupVariable(KnownSymbols.Op1Type).getHead();
			Frame cframe = PairFrame.nil;
			Flowable f1 = null;
			
			if((f1 = MatchAlternateFunctor(expr, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)f1.getHead());
				return env.lookupVariable(KnownSymbols.YVariable);
			}
			else if((f1 = AddAlternateFallbackBinding(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)f1.getHead());
				return env.lookupVariable(KnownSymbols.ZVariable);
			}
			else 
				return Globals.FALSE;
		}
		public Flowable AddAlternateFallbackBinding(Sexp expr, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, expr));
			return cframe;
		}

		// Match one pattern against the input expression.
		public Flowable MatchAlternateFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
				return BindAlternatePair(((Compound)exp).cdr, cframe, env, globals);
			return KStream.theEmptyStream;
		}
		public Flowable BindAlternatePair(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp.Length() == 2) // Exactly 2 arguments for this expansion.
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		public Flowable BindFourArguments(Compound exp, Environment env, Globals globals)
		{
			// Binds a four-element list in order to Sco, Oper, OpType and AddType, so (s o t a)
			// binds Oper to o; any other length yields the empty stream.
			Frame cframe = PairFrame.nil;
			
			// Match the structure with the input expression.
			if(exp.Length() == 4)
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.Sco, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.Oper, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.OpType, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.AddType, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		public Flowable ResolveInternalFunctions(Environment env, Globals globals)
		{
			// CheckTypeMatch gives TRUE or FALSE. The first flatmap maps that result to a constant
			// through labels 706 and 705, and the second either returns TRUE through 707 or
			// applies the Joint form through 708.
			return CheckTypeMatch(env, globals).flatmap((InternalFunction)new ifinternalfunction(706, 705, (Ifable)this, env, globals)).flatmap((InternalFunction)new ifinternalfunction(708, 707, (Ifable)this, env, globals));
		}
		public Flowable CheckTypeMatch(Environment env, Globals globals)
		{
			// Only whether the match succeeds matters: an Oper of type TLiteral yields TRUE,
			// anything else yields FALSE, and no binding from the match is kept.
			Sexp expr = env.lookupVariable(KnownSymbols.Oper).getHead();
			Frame cframe = PairFrame.nil;
			Flowable f1 = null;
			
			if((f1 = MatchTypeOnly(expr, cframe, env, globals)) != KStream.theEmptyStream)
				return Globals.TRUE;
			else 
			{
				f1 = PairFrame.nil;
				return Globals.FALSE;
			}
		}
		public Flowable MatchTypeOnly(Sexp expr, Frame cframe, Environment env, Globals globals)
		{
			if(!AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals))
				return KStream.theEmptyStream;
			else
				return cframe;
		}

		private int closureid = 0;

		/// <summary>
		/// cid picks the body that apply runs.
		/// </summary>
		public SequenceClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable bindings = null;
			
			// Ids 0, 1 and 2 each match their arguments first; any other id leaves bindings and
			// result null, so null is returned.
			switch(closureid)
			{
				case 2:
					bindings = BindSingleArgument(args, env, globals);
					if(bindings != KStream.theEmptyStream)
						result = ComposeResult(env.adjoin((Frame)bindings.getHead()), globals);
					break;
				case 1:
					bindings = BindTypedArgument(args, env, globals);
					if(bindings != KStream.theEmptyStream)
						result = RunSequence(env.adjoin((Frame)bindings.getHead()), globals);
					break;
				case 0:
					bindings = BindFourArguments(args, env, globals);
					if(bindings != KStream.theEmptyStream)
						result = ResolveInternalFunctions(env.adjoin((Frame)bindings.getHead()), globals);
					break;
			}
			// On a failed match, a CallXOperator caller gets the empty stream, a symbol exp is
			// returned unchanged, and anything else raises OutOfTheLanguageException.
			if(bindings == KStream.theEmptyStream)
			{
				if(exp == KnownSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			return result;
		}
    }

}
