/*
 * A four-clause closure whose closureid, fixed at construction, picks the clause apply runs. Each
 * clause matches the argument list into a binding Frame or KStream.theEmptyStream. On a match it
 * adjoins the frame's head onto the captured env and runs a body method on that extended
 * environment. A failed match drops to the shared fallback at the end of apply.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.kablok;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.attributes;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
	[Serializable]
	public class FunctorTestClosure : ClosureAtom
	{
		/// <summary>
		/// Matches exactly one argument, and only if AMHelper.isType accepts it as m2864; that
		/// argument is bound to z12761. (), (a b) or a wrongly typed a give the empty stream.
		/// </summary>
		public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				if (AMHelper.isType(KnownSymbols.m2864, exp.car, env, globals))
				{
					cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp.car));
				}
				else
				{
					return KStream.theEmptyStream;
				}
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable DispatchOnArgument(Environment env, Globals globals)
		{
			// Applies whatever the_sexecuting returns for z12713 and the z12761 value to a
			// one-element list: the current m2644 value crossCons'd onto Compound.nil.
			return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
		}
		public Flowable MatchFunctorArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			// Uses the same one-argument shape test as the other matchers, then checks the single
			// element as a functor form, passing the empty frame along.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return MatchFunctorExpression(exp.car, cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// A non-null helper result replaces exp and is read as a Compound whose cdr holds the
			// operands. A null result means the element is not a z15317 functor form.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z15317)) !=null)
			{
				return MatchNoOperands(((Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable MatchNoOperands(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Only a zero-operand form matches, and the frame is returned unchanged; any operand
			// makes the match fail.
			if (exp == Compound.nil)
			{
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable ReturnTrue(Environment env, Globals globals)
		{
			return Globals.TRUE;
		}
		public Flowable MatchAnyArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			// Any single argument matches, and nothing is bound.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable ReturnFalse(Environment env, Globals globals)
		{
			return Globals.FALSE;
		}
		public Flowable InvokeFunctor(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.z15317).apply(Compound.nil, null, globals);
		}
		
		
		/// <summary>
		/// Label 0 is the per-frame step of clause 2's flatmap. It adjoins the frame's head through
		/// the static InternalFunction.addjoinresult, takes Globals from state[0] and returns TRUE.
		/// Any other label returns null.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg){
			Flowable retval = null;
			switch(label){
				case 0:
				InternalFunction.addjoinresult = this.env.adjoin(arg.getHead());
				retval = ReturnTrue(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			}
			
			return retval;
		}
		
		private int closureid = 0;
		public FunctorTestClosure(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}
		
		/// <summary>
		/// matchResult ends as either a frame or KStream.theEmptyStream. Only the empty stream lets
		/// the fallback below replace value.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			
			Flowable value_FunctorTestClosure = null;
			Flowable matchResult_FunctorTestClosure = null;
			
			switch (this.closureid)
			{
				case 3:
				matchResult_FunctorTestClosure = MatchTypedArgument(args,env,globals);
				if (matchResult_FunctorTestClosure!=KStream.theEmptyStream){
					value_FunctorTestClosure = DispatchOnArgument(env.adjoin(matchResult_FunctorTestClosure.getHead()),globals);
				}
				break;
				
				case 2:
				matchResult_FunctorTestClosure = MatchFunctorArgument(args,env,globals);
				if (matchResult_FunctorTestClosure!=KStream.theEmptyStream){
   					// When exp is z12789, the frame is flat-mapped through call label 0 so the
   					// result stays a stream. Otherwise the body runs once on the frame's head.
   					if (exp != KnownSymbols.z12789)
						value_FunctorTestClosure = ReturnTrue(env.adjoin(matchResult_FunctorTestClosure.getHead()), globals);
					else
						value_FunctorTestClosure = matchResult_FunctorTestClosure.flatmap(new GenericInternalFunction(this,0,globals));
				
				}
				break;
				
				case 1:
				matchResult_FunctorTestClosure = MatchAnyArgument(args,env,globals);
				if (matchResult_FunctorTestClosure!=KStream.theEmptyStream){
					value_FunctorTestClosure = ReturnFalse(env.adjoin(matchResult_FunctorTestClosure.getHead()),globals);
				}
				break;
				
				case 0:
				// Clause 0 takes no arguments, so the empty frame stands in for a match.
				if (args==Compound.nil){
					matchResult_FunctorTestClosure = PairFrame.nil;
					value_FunctorTestClosure = InvokeFunctor(env.adjoin(matchResult_FunctorTestClosure.getHead()),globals);
				}else{
					matchResult_FunctorTestClosure = KStream.theEmptyStream;
				}
				break;
				
			}
			
			// Fallback: z12789 yields the empty stream, and a SymbolAtom exp is returned as it is.
			// Any other exp throws OutOfTheLanguageException.
			if (matchResult_FunctorTestClosure==KStream.theEmptyStream){
				if (exp == KnownSymbols.z12789) 
					value_FunctorTestClosure = KStream.theEmptyStream;
				else if (exp is SymbolAtom) 
					value_FunctorTestClosure = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			
			
			return value_FunctorTestClosure;
			
			
		}
	}
}
