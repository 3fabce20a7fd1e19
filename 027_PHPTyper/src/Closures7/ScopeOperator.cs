/*
 * Evaluates a family of pattern-matched closure rules over symbolic expressions, with one rule per
 * instance chosen by closureid. apply runs the rule's matcher, which turns the argument list into
 * a Frame of variable bindings or into the empty stream, and then evaluates the rule's body in env
 * extended with that frame. Bodies branch through ifinternalfunction objects, which call back into
 * ifmethod with one of two labels. They resume through GenericInternalFunction and GenericPromise
 * continuations, which call back into call with a label and saved state. Rule 3 creates rules 4
 * and 5 on its own environment, so those rules share variables such as CurArg with it.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.relations;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.operators;
using Zenletia.Kablok.Runtime.parser.sexpressions.datatypes;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.variables;
using Zenletia.Kablok.Runtime.exceptions;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures7
{
	/// <summary>
	/// Each instance runs the one rule fixed by closureid at construction. Nested rules are made
	/// with new ScopeOperator(id, env, globals), so they see the environment of the body that built
	/// them.
	/// </summary>
	[System.Serializable] public class ScopeOperator:
		ClosureAtom
	{
		/// <summary>
		/// Runs one branch of a conditional. Each ifinternalfunction(a, b, ...) built in this class
		/// names two of these labels as the branches of the stream it is flatmapped over. A label
		/// not listed leaves res null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable res = null;
			switch(label)
			{
			// Labels 425/426 follow the Equal test in SingleArgumentBody. Here ExpLastArray, as
			// looked up in env, is combined with Other's ExpLastArray through call labels 6 and 5.
			// The pair 416/415 then runs ProductBody or returns Self unchanged.
			case 425:
				res = env.lookupVariable(SymbolConstants.ExpLastArray).flatmap(new GenericInternalFunction(this, 6, env, globals)).flatmap(new ifinternalfunction(416, 415, this, env, globals));
				break;

			case 426:
				res = CrossProductBody( env, globals);
				break;

			// Labels 423/424 give the second operand for each pair in CrossPairBody: either Y
			// itself, or Y passed as the single argument to the ArrayKeyword value.
			case 423:
				res = env.lookupVariable(SymbolConstants.Y);
				break;

			case 424:
				res = env.lookupVariable(SymbolConstants.ArrayKeyword).apply(env.lookupVariable(SymbolConstants.Y).crossCons(Compound.nil), null, globals);
				break;

			// Labels 419 to 422 nest. 422 tests Self's ExpLastArray with outcomes 420 and 419, and
			// 420 tests Other's ExpLastArray with outcomes 418 and 417. The value handed on to
			// 423/424 is therefore TRUE only along the path 422, 420, 417, and FALSE on every
			// other path.
			case 421:
				res = Globals.FALSE;
				break;

			case 422:
				res = MUtils.the_sexecuting(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.Self)).flatmap(new ifinternalfunction(420, 419, this, env, globals));
				break;

			case 419:
				res = Globals.FALSE;
				break;

			case 420:
				res = MUtils.the_sexecuting(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.Other)).flatmap(new ifinternalfunction(418, 417, this, env, globals));
				break;

			case 417:
				res = Globals.TRUE;
				break;

			case 418:
				res = Globals.FALSE;
				break;

			case 415:
				res = env.lookupVariable(SymbolConstants.Self);
				break;

			case 416:
				res = ProductBody( env, globals);
				break;

			// Labels 413/414 finish ProductBody. 413 applies MultiplyKeyword to BaseArg's elements
			// spread as arguments, while 414 merges BaseArg and OtherArg position by position.
			case 413:
				res = env.setVariable(SymbolConstants.ProdRes, env.lookupVariable(SymbolConstants.MultiplyKeyword).apply(env.lookupVariable(SymbolConstants.BaseArg).crossAppend(Compound.nil), null, globals));
				break;

			case 414:
				res = CombineArguments( env, globals);
				break;

			// Labels 411/412 follow the test that BaseArg's length is at least 1. 412 then checks
			// whether OtherArg is longer than BaseArg, and a FALSE answer falls back to an Equal
			// test of the two lengths through call labels 4 and 3.
			case 411:
				res = Globals.FALSE;
				break;

			case 412:
				res = env.lookupVariable(SymbolConstants.Greater).apply(env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.OtherArg).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 4, env, globals));
				break;

			// Labels 409/410 follow the IsEmptySegment test of ExcessArgs, inverted by 407/408.
			// 410 replaces ExtraArgsType with a segment built from PlusKeyword applied to its
			// elements and to ArrayKeyword of Flat called on PlusKeyword of ExcessArgs.
			case 409:
				res = Globals.TRUE;
				break;

			case 410:
				res = env.setVariable(SymbolConstants.ExtraArgsType, env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.PlusKeyword).apply(env.lookupVariable(SymbolConstants.ExtraArgsType).crossAppend(env.lookupVariable(SymbolConstants.ArrayKeyword).apply(MUtils.the_sexecuting(SymbolConstants.Flat, env.lookupVariable(SymbolConstants.PlusKeyword).apply(env.lookupVariable(SymbolConstants.ExcessArgs).crossAppend(Compound.nil), null, globals)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals));
				break;

			case 407:
				res = Globals.TRUE;
				break;

			case 408:
				res = Globals.FALSE;
				break;

			// Labels 405/406 follow the ExpLastArray flag and decide which list is BaseArg:
			// KeepArguments uses this closure's Args, while SwapArguments uses Self's Args.
			case 405:
				res = KeepArguments( env, globals);
				break;

			case 406:
				res = SwapArguments( env, globals);
				break;

			// Labels 403/404 follow the IsSame test of the heads X and Y in SegmentPairBody. They
			// give FALSE, or they continue with IsSameArgs on the tail segments S and T.
			case 403:
				res = Globals.FALSE;
				break;

			case 404:
				res = env.lookupVariable(SymbolConstants.IsSameArgs).apply(env.lookupVariable(SymbolConstants.S).crossCons(env.lookupVariable(SymbolConstants.T).crossCons(Compound.nil)), null, globals);
				break;

			}
			return res;
		}

		/// <summary>
		/// Selects which matcher and body apply runs. It is set only by the constructor.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// Only cid is recorded here. globals is not kept, because every entry point receives it
		/// again.
		/// </summary>
		public ScopeOperator(int cid, Environment env, Globals globals):
			base(env)
		{
			this.closureid = cid;
		}
		/// <summary>
		/// Matches args against the rule chosen by closureid and, on success, evaluates the rule's
		/// body in env adjoined with the head of the match stream. When exp is CallXOperator, rules
		/// 1, 2 and 3 instead map their body over every match through call labels 1, 2 and 13.
		/// Rules 0, 4 and 5 have no such branch.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable res = null;
			Flowable e = null;
			switch(this.closureid)
			{
			case 5:
				e = MatchCrossPair( args, env, globals);
				if(e != KStream.theEmptyStream)
					res = CrossPairBody(env.adjoin(e.getHead()), globals);
				break;

			case 4:
				e = MatchPlusPair( args, env, globals);
				if(e != KStream.theEmptyStream)
					res = PlusPairBody(env.adjoin(e.getHead()), globals);
				break;

			case 3:
				e = MatchSingleArgument( args, env, globals);
				if(e != KStream.theEmptyStream)
					if(exp != SymbolConstants.CallXOperator)
					res = SingleArgumentBody(env.adjoin(e.getHead()), globals);
					else res = e.flatmap(new GenericInternalFunction(this, 13, globals));
				break;

			case 2:
				e = MatchAnyArguments( args, env, globals);
				if(e != KStream.theEmptyStream)
					if(exp != SymbolConstants.CallXOperator)
					res = AnyArgumentsBody(env.adjoin(e.getHead()), globals);
					else res = e.flatmap(new GenericInternalFunction(this, 2, globals));
				break;

			case 1:
				e = MatchSegmentPair( args, env, globals);
				if(e != KStream.theEmptyStream)
					if(exp != SymbolConstants.CallXOperator)
					res = SegmentPairBody(env.adjoin(e.getHead()), globals);
					else res = e.flatmap(new GenericInternalFunction(this, 1, globals));
				break;

			case 0:
				e = MatchEmptySegments( args, env, globals);
				if(e != KStream.theEmptyStream)
					res = EmptySegmentsBody(env.adjoin(e.getHead()), globals);
				break;

			}
			// On no match, a CallXOperator caller gets the empty stream, a SymbolAtom exp is
			// returned unchanged, and any other exp raises OutOfTheLanguageException. For example,
			// rule 4 given three arguments fails the length check in MatchPlusPair and ends up
			// here.
			if(e == KStream.theEmptyStream)
				if (exp == SymbolConstants.CallXOperator)
					res = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					res = exp;
				else throw new OutOfTheLanguageException(exp);
			return res;
		}
		/// <summary>
		/// Resumes a continuation created in this class. The label is the number given to
		/// GenericInternalFunction or GenericPromise, state holds that constructor's remaining
		/// arguments in order, and arg is the stream element being processed. For example, label 12
		/// gets exp, env and globals from MatchMultiplyArgument, with a frame as arg.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable res = null;
			switch(label)
			{
			case 0:
				res = MatchSecondArgument((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
				break;

			case 1:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				res = SegmentPairBody(InternalFunction.addjoinresult, (Globals)state[0]);
				break;

			case 2:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				res = AnyArgumentsBody(InternalFunction.addjoinresult, (Globals)state[0]);
				break;

			case 3:
				res = CheckEqualLengthCondition(arg, (Environment)state[0], (Globals)state[1]);
				break;

			case 4:
				res = CheckLengthCondition(arg, (Environment)state[0], (Globals)state[1]);
				break;

			case 5:
				res = CheckOtherProductCondition(arg, (Environment)state[0], (Globals)state[1]);
				break;

			case 6:
				res = CheckProductCondition(arg, (Environment)state[0], (Globals)state[1]);
				break;

			case 7:
				res = CheckOtherCrossCondition(arg, (Environment)state[0], (Globals)state[1]);
				break;

			case 8:
				res = CheckCrossCondition(arg, (Environment)state[0], (Globals)state[1]);
				break;

			case 9:
				// Label 9 filters the multi-valued results of CheckBooleanCondition: each
				// non-FALSE value yields the saved match frame, and each FALSE yields nothing.
				if(arg != Globals.FALSE)
					res = (Flowable)state[0];
				else return KStream.theEmptyStream;
				break;

			case 10:
				// Label 10 puts TRUE in front of the tail after the boolean operand. BindIsE
				// therefore succeeds only when that operand was the last element.
				res = BindIsE(new Compound(Globals.TRUE, ((Compound)state[0]).cdr), (Frame)arg, (Environment)state[1], (Globals)state[2]);
				break;

			case 11:
				// Label 11 is the lazy tail of MatchOperandSegment. It retries from the split one
				// element further along, starting from the frame saved before Args was bound.
				res = MatchOperandSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
				break;

			case 12:
				res = BindOther((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
				break;

			case 13:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				res = SingleArgumentBody(InternalFunction.addjoinresult, (Globals)state[0]);
				break;

			}
			return res;
		}

		/// <summary>
		/// Rule 3 accepts exactly one argument; nil, or two or more arguments, give the empty
		/// stream.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frd = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil)
				return MatchMultiplyArgument(exp.car, frd, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchMultiplyArgument(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable res = null;
			// args[0]: exp
			// args[1]: env
			// args[2]: globals
			res = MatchMultiplyFunctor(exp, cframe, env, globals);
			// Each frame that matches the operands also gets Other bound to the whole argument
			// expression, through call label 12.
			return res.flatmap(new GenericInternalFunction(this, 12, exp, env, globals));
		}
		public Flowable BindOther(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(SymbolConstants.Other, exp));
			return cframe;
		}

		public Flowable MatchMultiplyFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// A null result rejects exp. Otherwise the result is treated as a Compound whose cdr
			// is the operand list.
			if((exp = (WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.MultiplyKeyword))) != null)
				return MatchMultiplyOperands(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchMultiplyOperands(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchOperandSegment(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Splits the operand list into a prefix bound to Args and a remainder accepted by
		/// MatchOperandRest. The first split has an empty prefix. The first remainder that matches
		/// is returned interleaved with a promise for the later splits, so those are explored
		/// lazily. Example: operands (a b t), with a and b not boolean and t boolean, yield Args=(a
		/// b) with IsE=TRUE, and then Args=(a b t) with IsE=FALSE.
		/// </summary>
		public Flowable MatchOperandSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// bnd keeps the frame without Args, so the promise can bind a fresh SegmentAtom for
			// its own splits.
			Frame bnd = cframe;
			Flowable tres = null;
			// this will be the ending list variable
			SegmentAtom sAtom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolConstants.Args, sAtom));
			// setEnd mutates the SegmentAtom already bound in cframe. Each remainder test
			// therefore sees Args ending exactly where that remainder begins.
			for(; exp != Compound.nil; exp = exp.cdr, sAtom.setEnd(exp))
				if((tres = MatchOperandRest(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return tres
						.interleave(new GenericPromise(this, 11, exp, iseg, bnd, env, globals));
			return MatchOperandRest(exp, cframe, env, globals);
		}
		public Flowable MatchOperandRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchBooleanOperand(exp, cframe, env, globals);
		}

		/// <summary>
		/// Accepts an empty remainder, binding IsE to FALSE. It also accepts a single element for
		/// which IsBoolean(V) is not FALSE, binding V to it and IsE to TRUE. The FALSE BindIsE
		/// built from a non-empty exp fails, because its cdr is exp itself.
		/// </summary>
		public Flowable MatchBooleanOperand(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Compound.nil == exp)
				return BindIsE(new Compound(Globals.FALSE, exp), cframe, env, globals);
			else
			{
				Flowable first = MatchBooleanVariable(exp.car, cframe, env, globals);
				if(first != KStream.theEmptyStream)
					return first
						.flatmap(new GenericInternalFunction(this, 10, exp, env, globals))
						.interleave(BindIsE(new Compound(Globals.FALSE, exp), cframe, env, globals));
				else return BindIsE(new Compound(Globals.FALSE, exp), cframe, env, globals);
			}
		}
		public Flowable MatchBooleanVariable(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			return CheckBooleanCondition(BindV(exp, cframe, env, globals), env, globals);
		}
		/// <summary>
		/// Binds IsE to the car of a one-element list and rejects any other shape. Because callers
		/// cons TRUE or FALSE onto a remainder, this also serves as the end-of-list check.
		/// </summary>
		public Flowable BindIsE(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(SymbolConstants.IsE, exp.car));
				return cframe;
			} else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Evaluates IsBoolean(V) with the match frame adjoined and keeps the frame only for a
		/// non-FALSE answer. A single-valued answer is decided at once. A multi-valued one is
		/// filtered value by value through call label 9, so the frame may come back more than once.
		/// </summary>
		public Flowable CheckBooleanCondition(Flowable matchresult, Environment env, Globals globals)
		{
			Flowable res = null;
			if(matchresult == KStream.theEmptyStream)
				return KStream.theEmptyStream;
			else {
				res = BooleanCondition(env.adjoin((Frame)matchresult), globals);
				if(res == KStream.theEmptyStream)
					res = KStream.theEmptyStream;
				else if(res.isSingletonStream())
					if(res != Globals.FALSE)
						res = matchresult;
					else res = KStream.theEmptyStream;
				else res = res.flatmap(new GenericInternalFunction(this, 9, matchresult));
				return res;
			}
		}
		/// <summary>
		/// Runs in an environment that already holds the match frame, so V is the candidate
		/// operand.
		/// </summary>
		public Flowable BooleanCondition(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolConstants.IsBoolean).apply(env.lookupVariable(SymbolConstants.V).crossCons(Compound.nil), null, globals);
		}

		public Flowable BindV(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(SymbolConstants.V, exp));
			return cframe;
		}

		/// <summary>
		/// Rule 3 body. It compares Other's Size with the Size looked up in env, then chooses
		/// through the pair 426/425 between CrossProductBody and the ExpLastArray test of label
		/// 425.
		/// </summary>
		public Flowable SingleArgumentBody(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolConstants.Equal).apply(MUtils.the_sexecuting(SymbolConstants.Size, env.lookupVariable(SymbolConstants.Other)).crossCons(env.lookupVariable(SymbolConstants.Size).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(426, 425, this, env, globals));
		}
		/// <summary>
		/// CurArg starts at 1 and is raised by every CrossPairBody run of the nested rule 5
		/// closure, which shares this environment. MapSegment applies that closure across Self's
		/// Args and this closure's Args, and MultiplyKeyword gets the results spread as arguments.
		/// CrossRes's ExpLastArray is then set to Self's flag, or to Other's flag when Self's is
		/// FALSE. Each step is forced before the next one reads its variables.
		/// </summary>
		public Flowable CrossProductBody(Environment env, Globals globals)
		{
			env.defineVariable(SymbolConstants.CurArg, AtomConstants.IntegerOne).forceAllSolutions();
			env.defineVariable(SymbolConstants.CrossRes, env.lookupVariable(SymbolConstants.MultiplyKeyword).apply(env.lookupVariable(SymbolConstants.MapSegment).apply(new ScopeOperator(5, env, globals).crossCons(MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Self)).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil))), null, globals).crossAppend(Compound.nil), null, globals)).forceAllSolutions();
			MUtils.the_sexecuting(SymbolConstants.SetExpLastArray, env.lookupVariable(SymbolConstants.CrossRes)).apply(MUtils.the_sexecuting(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.Self)).flatmap(new GenericInternalFunction(this, 8, env, globals)).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.CrossRes);
		}
		/// <summary>
		/// The flag must reduce to a constant, so a symbolic value throws. A non-FALSE value is
		/// returned as it is, and FALSE defers to Other's flag through call label 7.
		/// </summary>
		public Flowable CheckCrossCondition(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP())
				throw new UnknownErrorException("Condition not reducible to constant");
			else if(arg == Globals.FALSE)
					return MUtils.the_sexecuting(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.Other)).flatmap(new GenericInternalFunction(this, 7, env, globals));
				else return arg;
		}
		/// <summary>
		/// Second half of that combination: Other's flag is returned as it is, and symbolic values
		/// are rejected in the same way.
		/// </summary>
		public Flowable CheckOtherCrossCondition(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP())
				throw new UnknownErrorException("Condition not reducible to constant");
			else if(arg == Globals.FALSE)
					return Globals.FALSE;
				else return arg;
		}
		/// <summary>
		/// Rule 5 accepts exactly two arguments, binding X and then Y; any other count gives the
		/// empty stream.
		/// </summary>
		public Flowable MatchCrossPair(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(SymbolConstants.X, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(SymbolConstants.Y, exp.car));
				exp = exp.cdr;
				return cframe;
			} else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Raises the shared CurArg first. It then applies PlusKeyword to X and to the operand
		/// chosen by labels 421 to 424. Example: after CrossProductBody defines CurArg as 1, the
		/// first pair tests Greater(2, Size of Self) and the second tests Greater(3, Size of Self),
		/// so only the position changes the test.
		/// </summary>
		public Flowable CrossPairBody(Environment env, Globals globals)
		{
			env.setVariable(SymbolConstants.CurArg, env.lookupVariable(SymbolConstants.Plus).apply(env.lookupVariable(SymbolConstants.CurArg).crossCons(AtomConstants.IntegerOne.crossCons(Compound.nil)), null, globals)).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.PlusKeyword).apply(env.lookupVariable(SymbolConstants.X).crossCons(env.lookupVariable(SymbolConstants.Greater).apply(env.lookupVariable(SymbolConstants.CurArg).crossCons(MUtils.the_sexecuting(SymbolConstants.Size, env.lookupVariable(SymbolConstants.Self)).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(422, 421, this, env, globals)).flatmap(new ifinternalfunction(424, 423, this, env, globals)).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Label 6: a FALSE ExpLastArray in env defers to Other's flag through call label 5, and
		/// symbolic values throw.
		/// </summary>
		public Flowable CheckProductCondition(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP())
				throw new UnknownErrorException("Condition not reducible to constant");
			else if(arg == Globals.FALSE)
					return MUtils.the_sexecuting(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.Other)).flatmap(new GenericInternalFunction(this, 5, env, globals));
				else return arg;
		}
		public Flowable CheckOtherProductCondition(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP())
				throw new UnknownErrorException("Condition not reducible to constant");
			else if(arg == Globals.FALSE)
					return Globals.FALSE;
				else return arg;
		}
		/// <summary>
		/// Rule 3 product path. ProdRes starts as nil, and 405/406 pick BaseArg and OtherArg from
		/// the ExpLastArray flag. Labels 411 to 414 then either apply MultiplyKeyword to BaseArg
		/// alone or merge both lists in CombineArguments. Finally, ProdRes's ExpLastArray is set to
		/// TRUE through a one-element argument list that is cached on first use.
		/// </summary>
		public Flowable ProductBody(Environment env, Globals globals)
		{
			env.defineVariable(SymbolConstants.ProdRes, Compound.nil).forceAllSolutions();
			env.lookupVariable(SymbolConstants.ExpLastArray).flatmap(new ifinternalfunction(406, 405, this, env, globals)).forceAllSolutions();
			env.lookupVariable(SymbolConstants.GreaterOrEqual).apply(env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(AtomConstants.IntegerOne.crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(412, 411, this, env, globals)).flatmap(new ifinternalfunction(414, 413, this, env, globals)).forceAllSolutions();
			MUtils.the_sexecuting(SymbolConstants.SetExpLastArray, env.lookupVariable(SymbolConstants.ProdRes)).apply((AtomConstants.CachedCompound ?? (AtomConstants.CachedCompound = new Compound(Globals.TRUE, Compound.nil))), null, globals).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.ProdRes);
		}
		/// <summary>
		/// Label 4: a FALSE Greater result falls back to comparing the two lengths with Equal
		/// through label 3, so the test passes when either comparison does.
		/// </summary>
		public Flowable CheckLengthCondition(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP())
				throw new UnknownErrorException("Condition not reducible to constant");
			else if(arg == Globals.FALSE)
					return env.lookupVariable(SymbolConstants.Equal).apply(env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.OtherArg).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 3, env, globals));
				else return arg;
		}
		public Flowable CheckEqualLengthCondition(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP())
				throw new UnknownErrorException("Condition not reducible to constant");
			else if(arg == Globals.FALSE)
					return Globals.FALSE;
				else return arg;
		}
		/// <summary>
		/// Pairs the first n = SegmentLength(BaseArg) - 1 elements of BaseArg and OtherArg with the
		/// nested rule 4 closure, which applies PlusKeyword to each pair. The rest of OtherArg
		/// becomes ExcessArgs and the rest of BaseArg becomes ExtraArgsType. Example: BaseArg (a b
		/// c) and OtherArg (p q r s) give n=2, the pairs (a p) and (b q), ExcessArgs (r s), and
		/// ExtraArgsType (c), which label 410 rebuilds with r and s folded in.
		/// </summary>
		public Flowable CombineArguments(Environment env, Globals globals)
		{
			env.defineVariable(SymbolConstants.ProdResArgs, env.lookupVariable(SymbolConstants.MapSegment).apply(new ScopeOperator(4, env, globals).crossCons(env.lookupVariable(SymbolConstants.SegmentNthFirst).apply(env.lookupVariable(SymbolConstants.Minus).apply(env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(AtomConstants.IntegerOne.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolConstants.BaseArg).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolConstants.SegmentNthFirst).apply(env.lookupVariable(SymbolConstants.Minus).apply(env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(AtomConstants.IntegerOne.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolConstants.OtherArg).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals)).forceAllSolutions();
			env.defineVariable(SymbolConstants.ExcessArgs, env.lookupVariable(SymbolConstants.SegmentNthRest).apply(env.lookupVariable(SymbolConstants.Minus).apply(env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(AtomConstants.IntegerOne.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolConstants.OtherArg).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
			env.defineVariable(SymbolConstants.ExtraArgsType, env.lookupVariable(SymbolConstants.SegmentNthRest).apply(env.lookupVariable(SymbolConstants.Minus).apply(env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(AtomConstants.IntegerOne.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolConstants.BaseArg).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
			env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.ExcessArgs).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(408, 407, this, env, globals)).flatmap(new ifinternalfunction(410, 409, this, env, globals)).forceAllSolutions();
			// ExtraArgsType is appended after the paired results, so MultiplyKeyword receives n
			// plus the length of ExtraArgsType arguments.
			env.setVariable(SymbolConstants.ProdResArgs, env.lookupVariable(SymbolConstants.AppendSegment).apply(env.lookupVariable(SymbolConstants.ProdResArgs).crossCons(env.lookupVariable(SymbolConstants.ExtraArgsType).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
			return env.setVariable(SymbolConstants.ProdRes, env.lookupVariable(SymbolConstants.MultiplyKeyword).apply(env.lookupVariable(SymbolConstants.ProdResArgs).crossAppend(Compound.nil), null, globals));
		}
		/// <summary>
		/// Rule 4 uses the same two-argument binding of X and Y as MatchCrossPair.
		/// </summary>
		public Flowable MatchPlusPair(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(SymbolConstants.X, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(SymbolConstants.Y, exp.car));
				exp = exp.cdr;
				return cframe;
			} else return KStream.theEmptyStream;
		}
		public Flowable PlusPairBody(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolConstants.PlusKeyword).apply(env.lookupVariable(SymbolConstants.X).crossCons(env.lookupVariable(SymbolConstants.Y).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Uses Self's Args as the base list and this closure's Args as the other one;
		/// KeepArguments is the mirror image.
		/// </summary>
		public Flowable SwapArguments(Environment env, Globals globals)
		{
			env.defineVariable(SymbolConstants.BaseArg, MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Self))).forceAllSolutions();
			return env.defineVariable(SymbolConstants.OtherArg, env.lookupVariable(SymbolConstants.Args));
		}
		public Flowable KeepArguments(Environment env, Globals globals)
		{
			env.defineVariable(SymbolConstants.BaseArg, env.lookupVariable(SymbolConstants.Args)).forceAllSolutions();
			return env.defineVariable(SymbolConstants.OtherArg, MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Self)));
		}
		/// <summary>
		/// Rule 2 matches any argument list, including an empty one, binding S to a segment over
		/// all of it; its body returns S.
		/// </summary>
		public Flowable MatchAnyArguments(Compound exp, Environment env, Globals globals)
		{
			Frame frd = PairFrame.nil;
			return BindAllArguments(exp, exp, frd, env, globals);
		}
		public Flowable BindAllArguments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(SymbolConstants.S, new SegmentAtom(exp, Compound.nil)));
		}
		public Flowable AnyArgumentsBody(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolConstants.S);
		}
		/// <summary>
		/// Rule 1 needs a non-empty segment argument followed by exactly one more non-empty segment
		/// argument. The first splits into head X and tail segment S, and the second, through call
		/// label 0, splits into Y and T. Example: segments (1 2) and (1 3) bind X=1, S=(2), Y=1 and
		/// T=(3).
		/// </summary>
		public Flowable MatchSegmentPair(Compound exp, Environment env, Globals globals)
		{
			Frame frd = PairFrame.nil;
			if(exp != Compound.nil)
				return MatchFirstSegment(exp.car, frd, env, globals).flatmap(new GenericInternalFunction(this, 0, exp.cdr, env, globals));
			else return KStream.theEmptyStream;
		}
		public Flowable MatchSecondArgument(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && exp.cdr == Compound.nil)
				return MatchSecondSegment(exp.car, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchSecondSegment(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is SegmentAtom)
				return MatchSecondSegmentValue(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Flowable MatchSecondSegmentValue(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(SymbolConstants.Y, exp.car));
				exp = exp.cdr;
			} else return KStream.theEmptyStream;
			return BindSecondRest(exp, exp, cframe, env, globals);
		}
		public Flowable BindSecondRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(SymbolConstants.T, new SegmentAtom(exp, Compound.nil)));
		}
		public Flowable MatchFirstSegment(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is SegmentAtom)
				return MatchFirstSegmentValue(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchFirstSegmentValue(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(SymbolConstants.X, exp.car));
				exp = exp.cdr;
			} else return KStream.theEmptyStream;
			return BindFirstRest(exp, exp, cframe, env, globals);
		}
		public Flowable BindFirstRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(SymbolConstants.S, new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// Calls IsSame on X with Y, then through labels 404/403 either continues with IsSameArgs
		/// on S and T or gives FALSE.
		/// </summary>
		public Flowable SegmentPairBody(Environment env, Globals globals)
		{
			return MUtils.the_sexecuting(SymbolConstants.IsSame, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.Y).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(404, 403, this, env, globals));
		}
		/// <summary>
		/// Rule 0 matches exactly two arguments that are both empty SegmentAtoms and binds nothing;
		/// its body returns TRUE. A pair with one empty and one non-empty segment matches neither
		/// rule 0 nor rule 1.
		/// </summary>
		public Flowable MatchEmptySegments(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(exp.Length() == 2)
				if(!(exp.car is SegmentAtom && ((SegmentAtom)exp.car).isEmpty()))
					return  KStream.theEmptyStream;
				else {
					exp = exp.cdr;
					if(!(exp.car is SegmentAtom && ((SegmentAtom)exp.car).isEmpty()))
						return  KStream.theEmptyStream;
					else {
						exp = exp.cdr;
						return cframe;
					}
				}
			else return KStream.theEmptyStream;
		}
		public Flowable EmptySegmentsBody(Environment env, Globals globals)
		{
			return Globals.TRUE;
		}
	}
}
