/*
 * Implements compiled clauses for the typer as two closure classes, where each instance's closure
 * id picks one clause. That clause's Bind method matches the argument list into a fresh frame, and
 * its body method evaluates against the closure environment adjoined with that frame. When apply
 * receives Callxoperator as the expression, it flatmaps over the match stream through
 * GenericInternalFunction, which calls back into call with a label and a state array. call stores
 * the adjoined environment in the shared static InternalFunction.addjoinresult before running the
 * body.
 */
using System;
using Zenletia.Kablok.Runtime;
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
namespace PHPTyper.Closures
{
	/// <summary>
	/// Clauses by closure id: 3 and 2 accept one functor argument tagged AmpersandType or
	/// AmpersandId and bind its single operand to S, yielding nil. Clause 1 binds its single
	/// argument to S and yields nil. Clause 0 binds ClassName and asks the IsUserClass primitive
	/// about it.
	/// </summary>
	[Serializable]
	public class ListSplitClosure : ClosureAtom
	{
		/// <summary>
		/// Succeeds only for a one-element argument list such as (x); an empty list or (x y) gives
		/// the empty stream. The frame starts from the empty PairFrame, so no earlier bindings
		/// carry over.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return MatchFunctorArgument(exp.car, frame, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable MatchFunctorArgument(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// wfeFunctorCheckExpression yields null when exp is not the AmpersandType functor
			// form; otherwise the result is cast to Compound, and its cdr holds the functor's
			// operands.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandType)) != null)
			{
				return AddArgumentBinding(((Compound)exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable AddArgumentBinding(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// The functor must carry exactly one operand, which becomes S. The frame itself is the
			// success value, and callers read it back through getHead.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.S, exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}

		public Flowable ReturnNilOnAdjoin(Environment env, Globals globals)
		{
			return Compound.nil;
		}

		/// <summary>
		/// Same shape as BindSingleArgument, but it accepts the AmpersandId functor instead.
		/// </summary>
		public Flowable BindSingleOperand(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return MatchFunctorOperand(exp.car, frame, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable MatchFunctorOperand(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandId)) != null)
			{
				return AddOperandBinding(((Compound)exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable AddOperandBinding(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.S, exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}

		public Flowable ReturnNilOperand(Environment env, Globals globals)
		{
			return Compound.nil;
		}

		public Flowable BindFirstOperand(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(TyperSymbols.S, exp.car));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		public Flowable ReturnNilFirst(Environment env, Globals globals)
		{
			return Compound.nil;
		}

		/// <summary>
		/// Binds the sole argument to ClassName for the IsUserClass call.
		/// </summary>
		public Flowable BindSecondOperand(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(TyperSymbols.ClassName, exp.car));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		public Flowable ApplyLookupResult(Environment env, Globals globals)
		{
			// Fetches IsUserClass from the table bound to PrimitivesSymboltable and applies it to
			// the one-element list (ClassName), which crossCons onto Compound.nil builds.
			return MUtils.the_sexecuting(TyperSymbols.IsUserClass, env.lookupVariable(TyperSymbols.PrimitivesSymboltable)).apply(env.lookupVariable(TyperSymbols.ClassName).crossCons(Compound.nil), null, globals);
		}

		/// <summary>
		/// Continuation entry for flatmap: label 1 serves closure id 3 and label 0 serves id 2.
		/// state[0] is the Globals packed by apply, and the head of arg is one matched frame.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			switch (label)
			{
			case 0:
				// env here is the environment captured by the base constructor; it is extended
				// with this frame and published in the static field before the body runs.
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = ReturnNilOperand(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			case 1:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = ReturnNilOnAdjoin(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			}
			return result;
		}

		/// <summary>
		/// Selects which clause apply runs; only the constructor sets it.
		/// </summary>
		private int closureid = 0;

		public ListSplitClosure(int cid, Environment env, Globals globals)
			: base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// With Callxoperator as exp, the body runs once per frame of the match stream through
		/// call; otherwise only the head frame is adjoined and evaluated directly.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable flowable = null;
			switch (closureid)
			{
			case 3:
				flowable = BindSingleArgument(args, env, globals);
				if (flowable != KStream.theEmptyStream)
				{
					result = ((exp != TyperSymbols.Callxoperator) ? ReturnNilOnAdjoin(env.adjoin((Frame)flowable.getHead()), globals) : flowable.flatmap(new GenericInternalFunction(this, 1, new object[] { globals })));
				}
				break;
			case 2:
				flowable = BindSingleOperand(args, env, globals);
				if (flowable != KStream.theEmptyStream)
				{
					result = ((exp != TyperSymbols.Callxoperator) ? ReturnNilOperand(env.adjoin((Frame)flowable.getHead()), globals) : flowable.flatmap(new GenericInternalFunction(this, 0, new object[] { globals })));
				}
				break;
			// Clauses 1 and 0 ignore Callxoperator and always evaluate once on the head frame.
			case 1:
				flowable = BindFirstOperand(args, env, globals);
				if (flowable != KStream.theEmptyStream)
				{
					result = ReturnNilFirst(env.adjoin((Frame)flowable.getHead()), globals);
				}
				break;
			case 0:
				flowable = BindSecondOperand(args, env, globals);
				if (flowable != KStream.theEmptyStream)
				{
					result = ApplyLookupResult(env.adjoin((Frame)flowable.getHead()), globals);
				}
				break;
			}
			// A failed bind leaves result null. Under Callxoperator the failure becomes the empty
			// stream; otherwise a SymbolAtom exp is returned unchanged, and any other exp raises
			// OutOfTheLanguageException.
			if (flowable == KStream.theEmptyStream)
			{
				result = ((exp != TyperSymbols.Callxoperator) ? ((exp is SymbolAtom) ? exp : throw new OutOfTheLanguageException(exp)) : KStream.theEmptyStream);
			}
			return result;
		}
	}

	/// <summary>
	/// Clauses by closure id: 3 binds ClassName and calls GetAncestor, and 2 binds a member, a
	/// class word and the leftover arguments for GetMemberType. Clause 1 binds Symb, keeps the
	/// match only if IsString does not give FALSE, then calls Gettypecompletename. Clause 0 binds X
	/// and yields nil.
	/// </summary>
	[Serializable]
	public class SegmentMatchClosure : ClosureAtom
	{
		public Flowable BindSingleBinding(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(TyperSymbols.ClassName, exp.car));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		public Flowable ApplyDirectCall(Environment env, Globals globals)
		{
			return MUtils.the_sexecuting(TyperSymbols.GetAncestor, env.lookupVariable(TyperSymbols.PrimitivesSymboltable)).apply(env.lookupVariable(TyperSymbols.ClassName).crossCons(Compound.nil), null, globals);
		}

		/// <summary>
		/// Needs at least two arguments. For (m c x y) it binds Memb=m and ClassWord=c, then passes
		/// the rest, (x y), on; fewer than two arguments gives the empty stream.
		/// </summary>
		public Flowable BindPairOfArguments(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil)
			{
				frame = frame.addBinding(new Binding(TyperSymbols.Memb, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			if (exp != Compound.nil)
			{
				frame = frame.addBinding(new Binding(TyperSymbols.ClassWord, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return AddSegmentBinding(exp, exp, frame, env, globals);
		}

		public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// The leftover list, which is nil for (m c), is wrapped in a SegmentAtom and bound to
			// NotFound, so GetMemberType always receives three arguments.
			return cframe = cframe.addBinding(new Binding(TyperSymbols.NotFound, new SegmentAtom(exp, Compound.nil)));
		}

		public Flowable ApplyMatchSegments(Environment env, Globals globals)
		{
			// Builds (Memb ClassWord NotFound) with nested crossCons and applies the GetMemberType
			// primitive to it.
			return MUtils.the_sexecuting(TyperSymbols.GetMemberType, env.lookupVariable(TyperSymbols.PrimitivesSymboltable)).apply(env.lookupVariable(TyperSymbols.Memb).crossCons(env.lookupVariable(TyperSymbols.ClassWord).crossCons(env.lookupVariable(TyperSymbols.NotFound).crossCons(Compound.nil))), null, globals);
		}

		public Flowable BindSingleMatchArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return ResolveMatchResult(BindMatchedExpression(exp.car, frame, env, globals), env, globals);
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Guard step: evaluates IsString with the candidate frame adjoined. A singleton result
		/// keeps the frame unless it is Globals.FALSE. A longer stream is flatmapped through call
		/// label 0, and an empty result rejects the match.
		/// </summary>
		public Flowable ResolveMatchResult(Flowable matchresult, Environment env, Globals globals)
		{
			if (matchresult == KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			Flowable flowable = null;
			flowable = ApplyMatchLookup(env.adjoin((Frame)matchresult), globals);
			flowable = ((flowable == KStream.theEmptyStream) ? KStream.theEmptyStream : ((!flowable.isSingletonStream()) ? flowable.flatmap(new GenericInternalFunction(this, 0, new object[] { matchresult })) : ((flowable != Globals.FALSE) ? matchresult : KStream.theEmptyStream)));
			return flowable;
		}

		public Flowable ApplyMatchLookup(Environment env, Globals globals)
		{
			// IsString is looked up as an ordinary variable in the environment, not taken from the
			// primitives table like the other calls.
			return env.lookupVariable(TyperSymbols.IsString).apply(env.lookupVariable(TyperSymbols.Symb).crossCons(Compound.nil), null, globals);
		}

		public Flowable BindMatchedExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(TyperSymbols.Symb, exp));
			return cframe;
		}

		public Flowable ApplyMatchCall(Environment env, Globals globals)
		{
			// Applies the Gettypecompletename primitive to the one-element list (Symb).
			return MUtils.the_sexecuting(TyperSymbols.Gettypecompletename, env.lookupVariable(TyperSymbols.PrimitivesSymboltable)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons(Compound.nil), null, globals);
		}

		public Flowable BindPredicateArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(TyperSymbols.X, exp.car));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		public Flowable ReturnNilPredicate(Environment env, Globals globals)
		{
			return Compound.nil;
		}

		/// <summary>
		/// Label 0 serves the IsString filter, with state[0] holding the candidate frame. Labels 1
		/// and 2 run the bodies of clauses 1 and 2, with state[0] holding the Globals.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			switch (label)
			{
			case 0:
				// A FALSE guard value drops this branch as the empty stream; any other value
				// returns the frame stored by ResolveMatchResult.
				if (arg != Globals.FALSE)
				{
					result = (Flowable)state[0];
					break;
				}
				return KStream.theEmptyStream;
			case 1:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = ApplyMatchCall(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			case 2:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = ApplyMatchSegments(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			}
			return result;
		}

		private int closureid = 0;

		public SegmentMatchClosure(int cid, Environment env, Globals globals)
			: base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Clauses 2 and 1 defer to call under Callxoperator, while clauses 3 and 0 always evaluate
		/// once on the head frame.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable flowable = null;
			switch (closureid)
			{
			case 3:
				flowable = BindSingleBinding(args, env, globals);
				if (flowable != KStream.theEmptyStream)
				{
					result = ApplyDirectCall(env.adjoin((Frame)flowable.getHead()), globals);
				}
				break;
			case 2:
				flowable = BindPairOfArguments(args, env, globals);
				if (flowable != KStream.theEmptyStream)
				{
					result = ((exp != TyperSymbols.Callxoperator) ? ApplyMatchSegments(env.adjoin((Frame)flowable.getHead()), globals) : flowable.flatmap(new GenericInternalFunction(this, 2, new object[] { globals })));
				}
				break;
			case 1:
				flowable = BindSingleMatchArgument(args, env, globals);
				if (flowable != KStream.theEmptyStream)
				{
					result = ((exp != TyperSymbols.Callxoperator) ? ApplyMatchCall(env.adjoin((Frame)flowable.getHead()), globals) : flowable.flatmap(new GenericInternalFunction(this, 1, new object[] { globals })));
				}
				break;
			case 0:
				flowable = BindPredicateArgument(args, env, globals);
				if (flowable != KStream.theEmptyStream)
				{
					result = ReturnNilPredicate(env.adjoin((Frame)flowable.getHead()), globals);
				}
				break;
			}
			// Same failure rule as ListSplitClosure: the empty stream under Callxoperator, else
			// the symbol itself or OutOfTheLanguageException.
			if (flowable == KStream.theEmptyStream)
			{
				result = ((exp != TyperSymbols.Callxoperator) ? ((exp is SymbolAtom) ? exp : throw new OutOfTheLanguageException(exp)) : KStream.theEmptyStream);
			}
			return result;
		}
	}
}
