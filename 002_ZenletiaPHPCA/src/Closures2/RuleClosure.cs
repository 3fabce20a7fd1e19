/*
 * Implements four rule procedures as one closure class, picking the one to run by the id given to
 * the constructor. Each apply call first matches the argument list into a new frame, or yields
 * KStream.theEmptyStream when the list has the wrong shape. On a match, the body runs in the
 * captured environment extended with that frame. When the caller passes RuleSymbols.CallXOperator
 * as exp, the frame stream is instead flat-mapped through GenericInternalFunction, which calls
 * back into call with a label that picks the matching body.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.Closures2
{
	/// <summary>
	/// Id 0 builds an error message, 1 adds one formatted argument to it, 2 writes text and a link
	/// to a log, and 3 handles a pair-headed list.
	/// </summary>
	[Serializable()]
	public class RuleClosure : ClosureAtom
	{	
		/// <summary>
		/// Used by id 3: the first element must be a pair form; the remaining elements are bound
		/// later by call label 1.
		/// </summary>
		public Flowable ExpandRest(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil)
			{
				// The rest of the list, the environment and the globals travel in the state array,
				// so label 1 can bind Params to that rest for each frame the pair check yields.
				return CheckFunctorAndBind(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
			}
			return KStream.theEmptyStream;	
		}
		public Flowable BindWholeExpression(Compound exp, Frame cframe, Environment env, Globals globals) => BindSegmentVariable(exp, exp, cframe, env, globals);
		/// <summary>
		/// Wraps the whole remaining list as one SegmentAtom under Params.
		/// </summary>
		public Flowable BindSegmentVariable(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe.addBinding(new Binding(RuleSymbols.Params, new SegmentAtom((Compound) exp,Compound.nil)));
		public Flowable CheckFunctorAndBind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// A null from the functor check means the head is not an EPair form, so nothing is
			// bound.
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) RuleSymbols.EPair)) != null)
			{
				return BindPairOfArguments(((Compound) exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		public Flowable BindPairOfArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Example: for (EPair 5 m), the cdr (5 m) has length 2, giving Num=5 and Message=m;
			// any other length yields no frame.
			if(exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(RuleSymbols.Num, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(RuleSymbols.Message, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Calls UpgradeTodo with Num consed in front of the Params segment.
		/// </summary>
		public Flowable RunWithCollectedResults(Environment env, Globals globals) => env.lookupVariable(RuleSymbols.UpgradeTodo).apply(env.lookupVariable(RuleSymbols.Num).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend((Flowable) Compound.nil)), null, globals);
		public Flowable BindTwoParameters(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(RuleSymbols.Text, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(RuleSymbols.Link, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			return KStream.theEmptyStream;	
		}
		public Flowable RunAndCollect(Environment env, Globals globals)
		{
			// The log call's result is forced and thrown away, so only its effects count; the
			// value returned is NullStatement's.
			env.lookupVariable(RuleSymbols.WriteToLogExt).apply(env.lookupVariable(RuleSymbols.Text).crossCons(env.lookupVariable(RuleSymbols.Link).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(RuleSymbols.NullStatement).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// Example: (i k a b) binds Index=i, Key=k and Params to the segment (a b); (i) alone
		/// yields the empty stream.
		/// </summary>
		public Flowable BindFirstTwoArguments(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if((exp != Compound.nil))
			{
				cframe = cframe.addBinding(new Binding(RuleSymbols.Index, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			if((exp != Compound.nil))
			{
				cframe = cframe.addBinding(new Binding(RuleSymbols.Key, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return BindSegmentRest(exp, exp, cframe, env, globals);
		}
		public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe.addBinding(new Binding(RuleSymbols.Params, new SegmentAtom((Compound) exp,Compound.nil)));
		public Flowable EvaluateBody(Environment env, Globals globals)
		{
			// The steps must run in this order: open the message from the Index/Key resource
			// string, add every argument, read the text, then close the message.
			env.lookupVariable(RuleSymbols.BeginErrorMsg).apply(env.lookupVariable(RuleSymbols.GetStringResExtNoLink).apply(env.lookupVariable(RuleSymbols.Index).crossCons(env.lookupVariable(RuleSymbols.Key).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			// Each Params element goes through a new id-1 closure, so each one is formatted and
			// added as a message argument.
			env.lookupVariable(RuleSymbols.MapSegment).apply(new RuleClosure(1, env, globals).crossCons(env.lookupVariable(RuleSymbols.Params).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			((Sexp) env.defineVariable(RuleSymbols.Text, env.lookupVariable(RuleSymbols.GetErrorMsg).apply(Compound.nil, null, globals))).forceAllSolutions();
			env.lookupVariable(RuleSymbols.EndErrorMsg).apply(Compound.nil, null, globals).forceAllSolutions();
			return env.lookupVariable(RuleSymbols.Text);
		}
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			// Matches only a list of exactly one element.
			if((exp != Compound.nil) && (exp.cdr == Compound.nil))
			{
				cframe = cframe.addBinding(new Binding(RuleSymbols.OperandX, exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;	
		}
		/// <summary>
		/// Formats OperandX with LispConstants.AnyFormat and a nil first argument, then adds the
		/// result as a message argument.
		/// </summary>
		public Flowable ExecuteSingle(Environment env, Globals globals) => env.lookupVariable(RuleSymbols.AddErrorMsgArg).apply(env.lookupVariable(RuleSymbols.Format).apply(((Sexp) Compound.nil).crossCons(((Sexp) LispConstants.AnyFormat).crossCons(env.lookupVariable(RuleSymbols.OperandX).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals);
		/// <summary>
		/// Continuation entry for GenericInternalFunction. Labels 0 and 2 extend the environment
		/// with the head of the frame stream and run bodies 0 and 3; label 1 finishes the id-3
		/// binding.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			switch(label)
			{
				case 0:
					// addjoinresult is a static field of InternalFunction, so it is shared and
					// overwritten on every use; it is read right away.
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = EvaluateBody(InternalFunction.addjoinresult, (Globals) state[0]);
					break;
				case 1:
					result = BindWholeExpression((Compound) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
					break;
				case 2:
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = RunWithCollectedResults(InternalFunction.addjoinresult, (Globals) state[0]);
					break;
			}
			return result;
		}
		/// <summary>
		/// Chooses the branch in apply; ids outside 0–3 leave both result and intermediate null.
		/// </summary>
		private int closureid = 0;
		public RuleClosure(int cid, Environment env, Globals globals) : base (env)
		{
			this.closureid = cid;
		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable intermediate = null;
			switch(this.closureid)
			{
				case 2:
					intermediate = BindTwoParameters(args, env, globals);
					if ((intermediate != KStream.theEmptyStream))
					{
						result = RunAndCollect(env.adjoin((Frame) intermediate.getHead()), globals);
					}
					break;
				case 3:
					intermediate = ExpandRest(args, env, globals);
					if ((intermediate != KStream.theEmptyStream))
					{
						// In the direct path only the first frame from the stream is used.
						if ((exp != RuleSymbols.CallXOperator))
						{
							result = RunWithCollectedResults(env.adjoin((Frame) intermediate.getHead()), globals);
						}
						else
						{
							result = intermediate.flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));
						}
					}
					break;
				case 1:
					intermediate = BindSingleArgument(args, env, globals);
					if ((intermediate != KStream.theEmptyStream))
					{
						result = ExecuteSingle(env.adjoin((Frame) intermediate.getHead()), globals);
					}
					break;
				case 0:
					intermediate = BindFirstTwoArguments(args, env, globals);
					if ((intermediate != KStream.theEmptyStream))
					{
						if ((exp != RuleSymbols.CallXOperator))
						{
							result = EvaluateBody(env.adjoin((Frame) intermediate.getHead()), globals);
						}
						else
						{
							result = intermediate.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
						}
					}
					break;
			}
			// A failed match is not an error under CallXOperator, where it means no solutions. A
			// symbol in exp is returned unchanged, and any other exp throws
			// OutOfTheLanguageException.
			if ((intermediate == KStream.theEmptyStream))
			{
				if ((exp == RuleSymbols.CallXOperator))
				{
					result = KStream.theEmptyStream;
				}
				else if ((exp is SymbolAtom))
				{
					result = exp;
				}
				else
				{
					throw new OutOfTheLanguageException(exp);
				}
			}
			return result;
		}
	}
}
