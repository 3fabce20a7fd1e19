/*
 * Implements a rule closure whose behaviour is chosen by closureid: each id matches its argument
 * list into a binding frame and, on a match, evaluates a body in the closure's environment
 * extended with that frame. Id 0 takes no arguments, defines Insert as the clauses with ids 1 to
 * 3, and then branches through ifmethod on Size, rendering BottomKeyword, the first element of
 * Args, or all of Args joined inside parentheses. Ids 4 to 6 are built inside bodies as
 * per-element callbacks for MapSegment and IsSomeInSegment. When no pattern matches, apply falls
 * back on exp.
 */
namespace PHPTyper.Closures7 {
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.types;
	using Zenletia.Kablok.Runtime.parser.sexpressions.vars;
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.visitor;
	using System;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	[Serializable()]
	public class RuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		/// <summary>
		/// Continues the branches that DefineClosuresAndRun starts. Each ifinternalfunction carries
		/// two labels that lead back here, so the labels form one decision chain: 394/393 on
		/// IsZero(Size), 392/391 on Greater(Size, 1), and 390/389 on TRUE.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label) {
				case 393:
					// When Size is not zero, it is tested against 1, and the chain continues at
					// 392 or 391.
					result = env.lookupVariable(SymbolConstants.Greater).apply((env.lookupVariable(SymbolConstants.Size).crossCons(((Sexp)(AtomConstants.IntegerOne)).crossCons(Compound.nil))), null, globals).flatmap(new ifinternalfunction((int)392, (int)391, this, env, globals));
					break;
				case 394:
					// This is the zero-size result. BottomKeyword is called with no arguments, and
					// ToStringSymbol is applied to what it returns.
					result = MUtils.the_sexecuting(SymbolConstants.ToStringSymbol, env.lookupVariable(SymbolConstants.BottomKeyword).apply(Compound.nil, null, globals)).apply(Compound.nil, null, globals);
					break;
				case 391:
					// This is reached when Size is neither zero nor greater than 1. The test is
					// the constant TRUE, so the work goes on at 390; 389 only supplies FALSE.
					result = Globals.TRUE.flatmap(new ifinternalfunction((int)390, (int)389, this, env, globals));
					break;
				case 392:
					// Maps closure 4 over Args to render each element, joins the results with
					// Insert using MySymbol() as separator, and wraps the join in the two paren
					// strings. For example, Args a b c gives "(" + a + sep + b + sep + c + ")",
					// with the Insert clauses traced below.
					result = env.lookupVariable(SymbolConstants.StringAppend).apply(((Sexp)(AtomConstants.StringOpenParen)).crossCons(env.lookupVariable(SymbolConstants.Insert).apply(env.lookupVariable(SymbolConstants.MySymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolConstants.MapSegment).apply(new RuleClosure(((int)(4)), env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(((Sexp)(AtomConstants.StringCloseParen)).crossCons(Compound.nil))), null, globals);
					break;
				case 389:
					result = Globals.FALSE;
					break;
				case 390:
					// With exactly one element, only the first item of Args is rendered, and no
					// parentheses are added.
					result = MUtils.the_sexecuting(SymbolConstants.ToStringSymbol, env.lookupVariable(SymbolConstants.SegmentFirst).apply(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil), null, globals)).apply(Compound.nil, null, globals);
					break;
			}
			return result;
		}
		/// <summary>
		/// Matches only a one-element list whose element passes the ArefCaret type test, and binds
		/// that element to R. Closure 6 later reads R from the environment it is built in.
		/// </summary>
		public Flowable BindSingleElement(Compound exp, Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=PairFrame.nil;
			if ((((Compound.nil != exp) 
						 && (Compound.nil == exp.cdr)) 
						&& AMHelper.isType(SymbolConstants.ArefCaret, exp.car, env, globals))) {
				// A frame doubles as the one-solution result; apply takes it back with getHead().
				frame = frame.addBinding(new Binding(SymbolConstants.R, ((Flowable)(exp.car))));
				return frame;
			}
			else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Closure 6 is built in this environment, which already holds R. IsSomeInSegment then runs
		/// it over Args, and each call can use R.
		/// </summary>
		public Flowable ExpandRecursiveStep(Environment env, Globals globals) {
			return env.lookupVariable(SymbolConstants.IsSomeInSegment).apply((new RuleClosure(((int)(6)), env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil))), null, globals);
		}
		/// <summary>
		/// This is the one-element pattern for closure 6, and it binds the element to X.
		/// </summary>
		public Flowable BindFirstOfList(Compound exp, Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=PairFrame.nil;
			if (((Compound.nil != exp) 
						&& (Compound.nil == exp.cdr))) {
				frame = frame.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
				return frame;
			}
			else {
				return KStream.theEmptyStream;
			}
		}

		public Flowable ApplyBoundExpression(Environment env, Globals globals) {
			// Uses RefCheck on the element X and passes R as its single argument.
			return MUtils.the_sexecuting(SymbolConstants.RefCheck, env.lookupVariable(SymbolConstants.X)).apply((env.lookupVariable(SymbolConstants.R).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Runs only for closure 0. The three Insert clauses are defined before any branch can call
		/// Insert, and forceAllSolutions makes each definition take effect now.
		/// </summary>
		public Flowable DefineClosuresAndRun(Environment env, Globals globals) {
			((Sexp)(env.defineVariable(SymbolConstants.Insert, new RuleClosure(((int)(1)), env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(SymbolConstants.Insert, new RuleClosure(((int)(2)), env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(SymbolConstants.Insert, new RuleClosure(((int)(3)), env, globals)))).forceAllSolutions();
			// The labels 394 and 393 continue in ifmethod.
			return env.lookupVariable(SymbolConstants.IsZero).apply((env.lookupVariable(SymbolConstants.Size).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction((int)394, (int)393, this, env, globals));
		}
		/// <summary>
		/// This is the one-element pattern for closure 4, which MapSegment applies to each item of
		/// Args.
		/// </summary>
		public Flowable BindHeadOfList(Compound exp, Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=PairFrame.nil;
			if (((Compound.nil != exp) 
						 && (Compound.nil == exp.cdr))) {
				frame = frame.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
				return frame;
			}
			else {
				return KStream.theEmptyStream;
			}
		}

		public Flowable ExecuteHeadBinding(Environment env, Globals globals) {
			return MUtils.the_sexecuting(SymbolConstants.ToStringSymbol, env.lookupVariable(SymbolConstants.X)).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// Insert clause 3 matches (S, segment). A missing second argument, or more than two
		/// arguments, fails. So does a second argument that is not a SegmentAtom.
		/// </summary>
		public Flowable MatchHeadAndTail(Compound exp, Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=PairFrame.nil;
			if ((Compound.nil != exp)) {
				frame = frame.addBinding(new Binding(SymbolConstants.S, ((Flowable)(exp.car))));
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			if ((((Compound.nil != exp) 
						 && (Compound.nil == exp.cdr)) 
						&& (((Sexp)(exp.car)) is SegmentAtom))) {
				// The segment must hold at least two items for MatchPairAndRest to succeed. Zero
				// and one item are left to clauses 1 and 2.
				return this.MatchSegmentTail(exp.car, frame, env, globals);
			}
			else {
				return KStream.theEmptyStream;
			}
		}

		public Flowable MatchSegmentTail(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Environment env, Globals globals) {
			if ((exp is SegmentAtom)) {
				return this.MatchPairAndRest(((SegmentAtom)(exp)).segmentValue(), cframe, env, globals);
			}
			else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Binds the first two segment items to X and Y, and fails on fewer than two. A segment [a
		/// b] binds X=a and Y=b and leaves Rest empty.
		/// </summary>
		public Flowable MatchPairAndRest(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Environment env, Globals globals) {
			if ((Compound.nil != exp)) {
				cframe = cframe.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			if ((Compound.nil != exp)) {
				cframe = cframe.addBinding(new Binding(SymbolConstants.Y, ((Flowable)(exp.car))));
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return this.BindSegmentRemainder(exp, exp, cframe, env, globals);
		}

		public Flowable BindSegmentRemainder(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Environment env, Globals globals) {
			// Rest wraps whatever follows Y, even nil, as a new SegmentAtom, so BuildResultList
			// can splice it with crossAppend.
			cframe = cframe.addBinding(new Binding(SymbolConstants.Rest, ((Flowable)(new SegmentAtom(exp, Compound.nil)))));
			return cframe;
		}

		public Flowable BuildResultList(Environment env, Globals globals) {
			// Builds X, then S, then Insert(S, Segment(Y, Rest...)), and combines them with
			// StringAppend. The recursion shortens the segment by one each step. For example, [a b
			// c] becomes a, S, Insert(S, [b c]); that becomes b, S, Insert(S, [c]); and clause 2
			// returns c.
			return env.lookupVariable(SymbolConstants.StringAppend).apply(env.lookupVariable(SymbolConstants.X).crossCons(env.lookupVariable(SymbolConstants.S).crossCons(env.lookupVariable(SymbolConstants.Insert).apply(env.lookupVariable(SymbolConstants.S).crossCons(env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.Y).crossCons(env.lookupVariable(SymbolConstants.Rest).crossAppend(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals);
		}

		/// <summary>
		/// Binds X only if the segment holds exactly one item, so clause 2 rejects both empty and
		/// longer segments.
		/// </summary>
		public Flowable BindRemainderFrame(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Environment env, Globals globals) {
			if (((Compound.nil != exp) 
						&& (Compound.nil == exp.cdr))) {
				cframe = cframe.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
				return cframe;
			}
			else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Insert clause 2 needs exactly two arguments, where the second is a SegmentAtom with one
		/// item. Its body returns that item unchanged.
		/// </summary>
		public Flowable MatchTwoWithSegment(Compound exp, Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=PairFrame.nil;
			if ((exp.Length() == 2)) {
				frame = frame.addBinding(new Binding(SymbolConstants.S, ((Flowable)(exp.car))));
				exp = exp.cdr;
				if ((((Sexp)(exp.car)) is SegmentAtom)) {
					Flowable _cont_;
					// The empty stream signals a failed inner match; any other result is the frame
					// extended with X.
					if ((KStream.theEmptyStream == (_cont_=this.BindRemainderFrame(((SegmentAtom)(((Sexp)(exp.car)))).segmentValue(), frame, env, globals)))) {
						return KStream.theEmptyStream;
					}
					frame=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(_cont_ as Zenletia.Kablok.Runtime.evaluator.environments.Frame);
				}
				else {
					return KStream.theEmptyStream;
				}
				exp = exp.cdr;
				return frame;
			}
			else {
				return KStream.theEmptyStream;
			}
		}

		public Flowable LookupFirstBinding(Environment env, Globals globals) {
			return env.lookupVariable(SymbolConstants.X);
		}

		/// <summary>
		/// Insert clause 1 matches a separator and an empty segment. Its body returns the empty
		/// string constant.
		/// </summary>
		public Flowable MatchTwoWithEmptySegment(Compound exp, Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=PairFrame.nil;
			if ((exp.Length() == 2)) {
				frame = frame.addBinding(new Binding(SymbolConstants.S, ((Flowable)(exp.car))));
				exp = exp.cdr;
				if (((((Sexp)(exp.car)) is SegmentAtom) 
							&& ((SegmentAtom)(((Sexp)(exp.car)))).isEmpty())) {
					exp = exp.cdr;
					return frame;
				}
				else {
					return KStream.theEmptyStream;
				}
			}
			else {
				return KStream.theEmptyStream;
			}
		}

		public Flowable ReturnConstantResult(Environment env, Globals globals) {
			return AtomConstants.StringEmpty;
		}
		/// <summary>
		/// This is the continuation for closure 3 under CallXOperator. Each frame from the match
		/// stream is adjoined to the closure's env and passed to BuildResultList, with globals
		/// taken from state[0].
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Sexp arg) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label) {
				case 0:
					// The extended environment goes through the static
					// InternalFunction.addjoinresult field before BuildResultList receives it.
					InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
					result = this.BuildResultList(InternalFunction.addjoinresult, ((Globals)(state[0])));
					break;
			}
			return result;
		}
		/// <summary>
		/// Selects which pattern and body apply uses. The constructor sets it, and it never changes
		/// afterwards.
		/// </summary>
		private int closureid = 0;

		/// <summary>
		/// The captured env decides which variables the bodies see. For example, closure 6 must be
		/// built in an environment that binds R.
		/// </summary>
		public RuleClosure(int cid, Environment env, Globals globals) : base(env) {
			this.closureid = cid;
		}

		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Compound args, Flowable exp, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable rs;
			rs=null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
			switch (closureid) {
				case ((int)(0)):
					// Closure 0 accepts only an empty argument list. It starts with an empty
					// frame, so the body runs in a fresh child of env.
					if ((args == Compound.nil)) {
						rs = PairFrame.nil;
						result=this.DefineClosuresAndRun(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(rs.getHead()))), globals);
						break;
					}
					else {
						rs = KStream.theEmptyStream;
						break;
					}
				case ((int)(1)):
					rs = this.MatchTwoWithEmptySegment(args, this.env, globals);
					if ((rs != KStream.theEmptyStream)) {
						result=this.ReturnConstantResult(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(rs.getHead()))), globals);
					}
					break;
				case ((int)(5)):
					rs = this.BindSingleElement(args, this.env, globals);
					if ((rs != KStream.theEmptyStream)) {
						result=this.ExpandRecursiveStep(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(rs.getHead()))), globals);
					}
					break;
				case ((int)(2)):
					rs = this.MatchTwoWithSegment(args, this.env, globals);
					if ((rs != KStream.theEmptyStream)) {
						result=this.LookupFirstBinding(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(rs.getHead()))), globals);
					}
					break;
				case ((int)(3)):
					rs = this.MatchHeadAndTail(args, this.env, globals);
					if ((rs != KStream.theEmptyStream)) {
						// Under CallXOperator the frame stream is flatmapped through call label 0
						// instead of being used directly; the result is the same body per frame.
						if ((exp != SymbolConstants.CallXOperator)) {
							result=this.BuildResultList(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(rs.getHead()))), globals);
						}
						else {
							result=rs.flatmap(new GenericInternalFunction(this, ((int)(0)), new object[] { globals }));
						}
					}
					break;
				case ((int)(4)):
					rs = this.BindHeadOfList(args, this.env, globals);
					if ((rs != KStream.theEmptyStream)) {
						result=this.ExecuteHeadBinding(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(rs.getHead()))), globals);
					}
					break;
				case ((int)(6)):
					rs = this.BindFirstOfList(args, this.env, globals);
					if ((rs != KStream.theEmptyStream)) {
						result=this.ApplyBoundExpression(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(rs.getHead()))), globals);
					}
					break;
			}
			// This is the fallback when no pattern matched. Under CallXOperator it gives an empty
			// stream, a SymbolAtom exp is returned as the value, and any other exp raises
			// OutOfTheLanguageException.
			if ((rs == KStream.theEmptyStream)) {
				if ((exp == SymbolConstants.CallXOperator)) {
					result=KStream.theEmptyStream;
				}
				else {
					if ((exp is SymbolAtom)) {
						result=exp;
					}
					else {
						throw new OutOfTheLanguageException(exp);
					}
				}
			}
			return result;
		}
	}
}
