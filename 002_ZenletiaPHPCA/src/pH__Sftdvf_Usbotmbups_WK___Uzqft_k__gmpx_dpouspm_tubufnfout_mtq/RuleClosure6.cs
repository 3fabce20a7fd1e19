/*
 * Implements three translator rules in one closure, chosen in apply by closureid: rewriting a
 * flow-control statement (id 2), checking a condition's type within a scope (id 1) and building a
 * message string (id 0). The id 2 path saves and overrides environment variables, builds a
 * boolean-typed condition inside a new statements block, splits that block around the condition,
 * and splices the statements found before it into a DoMarker form. It restores the saved variables
 * before returning. Pattern matching runs through nested Match and Bind methods that return a
 * frame or KStream.theEmptyStream. Multi-step matches resume through call, whose labels take the
 * state captured by GenericInternalFunction and GenericPromise, while ifmethod serves the labels
 * of the conditional continuations.
 */
#pragma warning disable 108

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
	using System;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.closures;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	using Zenletia.Kablok.Runtime.evaluator.structures;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.parser.sexpressions.primitives;
	using Zenletia.Kablok.Runtime.utils;

	[Serializable]
	public class RuleClosure6 : ClosureAtom{

		/// <summary>
		/// Target of the ifinternalfunction continuations built in EvaluateIfBranches: 1299 and
		/// 1301 return TRUE, 1300 returns FALSE and 1302 runs RunLoopBody; any other label yields
		/// null.
		/// </summary>
		public override Flowable ifmethod(int label,Environment env,Globals globals){

			Flowable result = null;

			switch(label){

				case 1301:
					result = Globals.TRUE;
					break;

				case 1302:
					result = RunLoopBody(env,globals);
					break;

				case 1299:
					result = Globals.TRUE;
					break;

				case 1300:
					result = Globals.FALSE;
					break;
			}

			return result;
		}
		/// <summary>
		/// Succeeds only for a list of exactly one element and returns an empty frame, so the
		/// element itself is not bound; nil or longer lists give the empty stream, which sends
		/// apply to its failure handling.
		/// </summary>
		public Flowable MatchSingleton(Compound exp,Environment env,Globals globals){

			Frame frame = PairFrame.nil;

			if(exp != Compound.nil && exp.cdr == Compound.nil)

				return frame;

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Every step is forced with forceAllSolutions, so its side effects on env and
		/// StatementsControl happen before the next line reads them.
		/// </summary>
		public Flowable RunProgram(Environment env,Globals globals){

			((Sexp)env.defineVariable(TranslatorSymbols.OldIterativeStructure,env.lookupVariable(TranslatorSymbols.CurrentIterativeStructure))).forceAllSolutions();
			// The previous CurrentIterativeStructure is saved as OldIterativeStructure just above
			// and put back at the end, so Self is current only while this rule runs.
			env.setVariable(TranslatorSymbols.CurrentIterativeStructure,env.lookupVariable(TranslatorSymbols.Self)).forceAllSolutions();
			// Pushes FlowControlEntry onto the stack by passing the entry and the current stack to
			// ConsSegment; the SegmentRest call near the end pops it, so push and pop must stay
			// paired.
			env.setVariable(TranslatorSymbols.FlowControlStatsStack,env.lookupVariable(TranslatorSymbols.ConsSegment).apply(((Sexp)RuleLiterals.FlowControlEntry).crossCons(env.lookupVariable(TranslatorSymbols.FlowControlStatsStack).crossCons(Compound.nil)),null,globals)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ResultantCondition,Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ResultantConditionBlock,Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ConditionPrestats,env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil,null,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.OldInsideFlowControlStatement,env.lookupVariable(TranslatorSymbols.InsideFlowControlStatement))).forceAllSolutions();
			// The previous flag was saved in OldInsideFlowControlStatement just above and is
			// restored right after ProcessRule.
			env.setVariable(TranslatorSymbols.InsideFlowControlStatement,Globals.TRUE).forceAllSolutions();
			// InitNewBlock and CloseBlock bracket the condition's conversion; ApplyChanges between
			// them returns the block holding the condition, stored as ResultantConditionBlock.
			MUtils.the_sexecuting(TranslatorSymbols.InitNewBlock,env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(Compound.nil,null,globals).forceAllSolutions();
			// The condition is Expression forced to the type returned by BooleanToken.
			env.setVariable(TranslatorSymbols.ResultantCondition,env.lookupVariable(TranslatorSymbols.ForceType).apply(env.lookupVariable(TranslatorSymbols.BooleanToken).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(TranslatorSymbols.Expression).crossCons(Compound.nil)),null,globals)).forceAllSolutions();
			env.setVariable(TranslatorSymbols.ResultantConditionBlock,MUtils.the_sexecuting(TranslatorSymbols.ApplyChanges,env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(env.lookupVariable(TranslatorSymbols.ResultantCondition).crossCons(Compound.nil),null,globals)).forceAllSolutions();
			MUtils.the_sexecuting(TranslatorSymbols.CloseBlock,env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(Compound.nil,null,globals).forceAllSolutions();
			// Must follow CloseBlock because it reads ResultantConditionBlock, and must precede
			// ExpandClause because it may replace ConditionPrestats, defined above as an empty
			// Segment, with the statements found before the condition.
			ProcessRule(env,globals).forceAllSolutions();
			env.setVariable(TranslatorSymbols.InsideFlowControlStatement,env.lookupVariable(TranslatorSymbols.OldInsideFlowControlStatement)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.Result,env.lookupVariable(TranslatorSymbols.DoMarker).apply(env.lookupVariable(TranslatorSymbols.PutBlockStatement).apply(env.lookupVariable(TranslatorSymbols.Statement).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TranslatorSymbols.ResultantCondition).crossCons(env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.GetEmbeddedComments).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil))),null,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.Result2,ExpandClause(env,globals))).forceAllSolutions();
			// Pops the entry pushed at the start of this method.
			env.setVariable(TranslatorSymbols.FlowControlStatsStack,env.lookupVariable(TranslatorSymbols.SegmentRest).apply(env.lookupVariable(TranslatorSymbols.FlowControlStatsStack).crossCons(Compound.nil),null,globals)).forceAllSolutions();
			env.setVariable(TranslatorSymbols.CurrentIterativeStructure,env.lookupVariable(TranslatorSymbols.OldIterativeStructure)).forceAllSolutions();

			// The value returned is ExpandClause's rewrite (Result2), not the raw Result.
			return env.lookupVariable(TranslatorSymbols.Result2);
		}
		/// <summary>
		/// Tries three shapes on the first solution of Result in order and returns on the first
		/// match. With ConditionPrestats (p1): (DoMarker (SeqMarker s1 s2) c k) becomes (DoMarker
		/// (SeqMarker s1 s2 p1) c k); (DoMarker st c k) becomes (DoMarker (SeqMarker st p1) c k);
		/// any other form is returned unchanged through X.
		/// </summary>
		public Flowable ExpandClause(Environment env,Globals globals){

			Sexp pattern = env.lookupVariable(TranslatorSymbols.Result).getHead();
			Flowable matchresult = null;
			Frame frame = PairFrame.nil;

			if((matchresult = MatchTemplate(pattern,frame,env,globals)) != KStream.theEmptyStream){

			env = env.adjoin((Frame)matchresult.getHead());

			// S1 and ConditionPrestats are both spliced with crossAppend, so the SeqMarker's own
			// statements come first and the prestats follow them.
			return env.lookupVariable(TranslatorSymbols.DoMarker).apply(env.lookupVariable(TranslatorSymbols.SeqMarker).apply(env.lookupVariable(TranslatorSymbols.S1).crossAppend(env.lookupVariable(TranslatorSymbols.ConditionPrestats).crossAppend(Compound.nil)),null,globals).crossCons(env.lookupVariable(TranslatorSymbols.Exp).crossCons(env.lookupVariable(TranslatorSymbols.EmbeddedComments).crossCons(Compound.nil))),null,globals);
			}
			if((matchresult = MatchFunctorArgs(pattern,frame,env,globals)) != KStream.theEmptyStream){

			env = env.adjoin((Frame)matchresult.getHead());

			// OneStatement is consed as a single element, wrapping a statement that is not a
			// SeqMarker into a new SeqMarker ahead of the prestats.
			return env.lookupVariable(TranslatorSymbols.DoMarker).apply(env.lookupVariable(TranslatorSymbols.SeqMarker).apply(env.lookupVariable(TranslatorSymbols.OneStatement).crossCons(env.lookupVariable(TranslatorSymbols.ConditionPrestats).crossAppend(Compound.nil)),null,globals).crossCons(env.lookupVariable(TranslatorSymbols.Exp).crossCons(env.lookupVariable(TranslatorSymbols.EmbeddedComments).crossCons(Compound.nil))),null,globals);
			}
			if((matchresult = BindExpression(pattern,PairFrame.nil,env,globals)) != KStream.theEmptyStream){

			env = env.adjoin((Frame)matchresult.getHead());

			return env.lookupVariable(TranslatorSymbols.X);
			}

			return Globals.FALSE;
		}
		/// <summary>
		/// Binds X to the whole expression without any check, acting as the catch-all pattern.
		/// </summary>
		public Flowable BindExpression(Sexp expr,Frame cframe,Environment env,Globals globals){

			cframe = cframe.addBinding(new Binding(TranslatorSymbols.X,expr));

			return cframe;
		}
		/// <summary>
		/// Only a DoMarker form passes wfeFunctorCheckExpression, which returns null otherwise; its
		/// argument list (cdr) goes to MatchThreeParts.
		/// </summary>
		public Flowable MatchFunctorArgs(Sexp exp,Frame cframe,Environment env,Globals globals){

			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.DoMarker)) != null)

				return MatchThreeParts(((Compound)exp).cdr,cframe,env,globals);

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires exactly three arguments, bound in order to OneStatement, Exp and
		/// EmbeddedComments; any other length fails.
		/// </summary>
		public Flowable MatchThreeParts(Compound exp,Frame cframe,Environment env,Globals globals){

			if(exp.Length() == 3){

				cframe = cframe.addBinding(new Binding(TranslatorSymbols.OneStatement,exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TranslatorSymbols.Exp,exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TranslatorSymbols.EmbeddedComments,exp.car));
				exp = exp.cdr;

				return cframe;
			}

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Matches a DoMarker form whose first argument is a SeqMarker form followed by exactly two
		/// more arguments.
		/// </summary>
		public Flowable MatchTemplate(Sexp exp,Frame cframe,Environment env,Globals globals){

			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.DoMarker)) != null)

				return ExpandEach(((Compound)exp).cdr,cframe,env,globals);

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Matches the first argument against the SeqMarker pattern, then for each resulting frame
		/// call label 3 matches the captured remaining arguments with MatchPairParts; an empty
		/// argument list fails.
		/// </summary>
		public Flowable ExpandEach(Compound exp,Frame cframe,Environment env,Globals globals){

			if(exp != Compound.nil)

				return MatchHeadPattern(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,3,exp.cdr,env,globals));

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The two arguments after the SeqMarker become Exp and EmbeddedComments; any other count
		/// fails.
		/// </summary>
		public Flowable MatchPairParts(Compound exp,Frame cframe,Environment env,Globals globals){

			if(exp.Length() == 2){

				cframe = cframe.addBinding(new Binding(TranslatorSymbols.Exp,exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TranslatorSymbols.EmbeddedComments,exp.car));
				exp = exp.cdr;

				return cframe;
			}

			return KStream.theEmptyStream;
		}
		public Flowable MatchHeadPattern(Sexp exp,Frame cframe,Environment env,Globals globals){

			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.SeqMarker)) != null)

				return BindSegment(((Compound)exp).cdr,cframe,env,globals);

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// S1 covers the whole SeqMarker argument list up to nil, so any SeqMarker form matches,
		/// even one with no arguments.
		/// </summary>
		public Flowable BindSegment(Compound exp,Frame cframe,Environment env,Globals globals) => BindSegmentFrame(exp,exp,cframe,env,globals);
		public Flowable BindSegmentFrame(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) => cframe = cframe.addBinding(new Binding(TranslatorSymbols.S1,new SegmentAtom(exp,Compound.nil)));
		/// <summary>
		/// Looks for the condition inside the first solution of ResultantConditionBlock. For
		/// (TempBlockMarker a b c d) where c equals ResultantCondition, PreStats is (a b) and
		/// PostStats is (d). Without a match the block comes back as X and ConditionPrestats is
		/// left as it was.
		/// </summary>
		public Flowable ProcessRule(Environment env,Globals globals){

			Sexp pattern = env.lookupVariable(TranslatorSymbols.ResultantConditionBlock).getHead();
			Flowable matchresult = null;
			Frame frame = PairFrame.nil;

			if((matchresult = MatchSegmentPattern(pattern,frame,env,globals)) != KStream.theEmptyStream){

			env = env.adjoin((Frame)matchresult.getHead());

			return ApplyAndSetResult(env,globals);
			}
			if((matchresult = BindRemainder(pattern,PairFrame.nil,env,globals)) != KStream.theEmptyStream){

			env = env.adjoin((Frame)matchresult.getHead());

			return env.lookupVariable(TranslatorSymbols.X);
			}

			return Globals.FALSE;
		}
		public Flowable BindRemainder(Sexp expr,Frame cframe,Environment env,Globals globals){

			cframe = cframe.addBinding(new Binding(TranslatorSymbols.X,expr));

			return cframe;
		}
		/// <summary>
		/// Post-statements are handed to StatementsControl's AddPostStats first, then
		/// ConditionPrestats is replaced by PreStats; the setVariable result is returned.
		/// </summary>
		public Flowable ApplyAndSetResult(Environment env,Globals globals){

			MUtils.the_sexecuting(TranslatorSymbols.AddPostStats,env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(env.lookupVariable(TranslatorSymbols.PostStats).crossAppend(Compound.nil),null,globals).forceAllSolutions();

			return env.setVariable(TranslatorSymbols.ConditionPrestats,env.lookupVariable(TranslatorSymbols.PreStats));
		}
		/// <summary>
		/// Only a TempBlockMarker form passes, and its argument list is scanned for the condition.
		/// </summary>
		public Flowable MatchSegmentPattern(Sexp exp,Frame cframe,Environment env,Globals globals){

			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.TempBlockMarker)) != null)

				return MatchSegmentList(((Compound)exp).cdr,cframe,env,globals);

			return KStream.theEmptyStream;
		}
		public Flowable MatchSegmentList(Compound exp,Frame cframe,Environment env,Globals globals) => MatchSegmentLoop(exp,exp,cframe,env,globals);
		/// <summary>
		/// Scans for an element equal to ResultantCondition. PreStats is bound to a SegmentAtom
		/// from iseg to exp, and setEnd on that same atom moves its end as exp advances, so on a
		/// match PreStats spans exactly the elements before it. A match is interleaved with a
		/// promise (call label 2) that resumes the scan after it with the frame from before
		/// PreStats, so later equal elements yield further solutions; ProcessRule takes only the
		/// first.
		/// </summary>
		public Flowable MatchSegmentLoop(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){

			Frame frame = cframe;
			Flowable flowable = null;
			SegmentAtom segmentatom = new SegmentAtom(iseg,exp);

			cframe = cframe.addBinding(new Binding(TranslatorSymbols.PreStats,segmentatom));

			while(exp != Compound.nil){

				if((flowable = MatchFirstElement(exp,cframe,env,globals)) != KStream.theEmptyStream)

				return flowable.interleave(new GenericPromise(this,2,exp,iseg,frame,env,globals));

				exp = exp.cdr;
				segmentatom.setEnd(exp);
			}

			// Reached only when exp is nil, so this returns the empty stream: no element matched.
			return MatchFirstElement(exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds X to the current element and keeps the frame only if IsEqual(X,
		/// ResultantCondition) is not FALSE; call label 1 then binds PostStats to the elements
		/// after it.
		/// </summary>
		public Flowable MatchFirstElement(Compound exp,Frame cframe,Environment env,Globals globals){

			if(exp != Compound.nil)

				return ApplyMatchResult(BindSubject(exp.car,cframe,env,globals),env,globals).flatmap(new GenericInternalFunction(this,1,exp.cdr,env,globals));

			return KStream.theEmptyStream;
		}
		public Flowable MatchAndBind(Compound exp,Frame cframe,Environment env,Globals globals) => BindSegmentWithBinding(exp,exp,cframe,env,globals);
		/// <summary>
		/// PostStats spans the whole tail after the matched element, up to the end of the list.
		/// </summary>
		public Flowable BindSegmentWithBinding(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) => cframe = cframe.addBinding(new Binding(TranslatorSymbols.PostStats,new SegmentAtom(exp,Compound.nil)));
		/// <summary>
		/// Turns the IsEqual result into a filter on the frame: empty stays empty; a single value
		/// other than FALSE keeps the frame and FALSE drops it; a longer stream is flatmapped
		/// through call label 0, which keeps the frame once for each non-FALSE value.
		/// </summary>
		public Flowable ApplyMatchResult(Flowable matchresult,Environment env,Globals globals){

			if(matchresult == KStream.theEmptyStream)

				return KStream.theEmptyStream;

			Flowable flowable = null;

			flowable = ApplyRuleEnv(env.adjoin((Frame)matchresult),globals);

			if(flowable == KStream.theEmptyStream)

				flowable = KStream.theEmptyStream;

			else if(flowable.isSingletonStream())

			if(flowable != Globals.FALSE)

				flowable = matchresult;

			else

				flowable = KStream.theEmptyStream;

			else

				flowable = flowable.flatmap(new GenericInternalFunction(this,0,matchresult));

			return flowable;
		}
		/// <summary>
		/// Evaluated in an env adjoined with the frame holding X, so X is the candidate element.
		/// </summary>
		public Flowable ApplyRuleEnv(Environment env,Globals globals) => env.lookupVariable(TranslatorSymbols.IsEqual).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(env.lookupVariable(TranslatorSymbols.ResultantCondition).crossCons(Compound.nil)),null,globals);
		public Flowable BindSubject(Sexp exp,Frame cframe,Environment env,Globals globals){

			cframe = cframe.addBinding(new Binding(TranslatorSymbols.X,exp));

			return cframe;
		}
		/// <summary>
		/// Succeeds only for a single argument of type Scope, binding it as Sco; other lengths or
		/// types give the empty stream.
		/// </summary>
		public Flowable MatchSingleType(Compound exp,Environment env,Globals globals){

			Frame frame = PairFrame.nil;

			if(exp != Compound.nil && exp.cdr == Compound.nil){

				if(AMHelper.isType(TranslatorSymbols.Scope,exp.car,env,globals))

				frame = frame.addBinding(new Binding(TranslatorSymbols.Sco,exp.car));
				else

				return KStream.theEmptyStream;

				return frame;
			}

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The literal check is chained through two ifinternalfunction continuations that come back
		/// to ifmethod with labels 1300/1299, then 1302/1301; only 1302 does work (RunLoopBody),
		/// and the results are forced and dropped. Afterwards Statement is passed to ToTypeCache
		/// with Sco, MyType is set to NullType, and ReturnKeyword applied to MyType is returned.
		/// </summary>
		public Flowable EvaluateIfBranches(Environment env,Globals globals){

			CheckNoTypeMatch(env,globals).flatmap(new ifinternalfunction(1300,1299,this,env,globals)).flatmap(new ifinternalfunction(1302,1301,this,env,globals)).forceAllSolutions();
			env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(env.lookupVariable(TranslatorSymbols.Statement).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Compound.nil)),null,globals).forceAllSolutions();
			env.setVariable(TranslatorSymbols.MyType,env.lookupVariable(TranslatorSymbols.NullType).apply(Compound.nil,null,globals)).forceAllSolutions();

			return env.lookupVariable(TranslatorSymbols.ReturnKeyword).apply(env.lookupVariable(TranslatorSymbols.MyType).crossCons(Compound.nil),null,globals);
		}
		/// <summary>
		/// Gives TRUE when the first solution of Expression is of type TLiteral, FALSE otherwise.
		/// </summary>
		public Flowable CheckNoTypeMatch(Environment env,Globals globals){

			Sexp pattern = env.lookupVariable(TranslatorSymbols.Expression).getHead();
			Flowable matchresult = null;
			Frame frame = PairFrame.nil;

			if((matchresult = CheckNotType(pattern,PairFrame.nil,env,globals)) != KStream.theEmptyStream)

				return Globals.TRUE;
			else{

				matchresult = PairFrame.nil;

				return Globals.FALSE;
			}
		}
		public Flowable CheckNotType(Sexp expr,Frame cframe,Environment env,Globals globals){

			if(!AMHelper.isType(TranslatorSymbols.TLiteral,expr,env,globals))

				return KStream.theEmptyStream;

			return cframe;
		}
		/// <summary>
		/// Defines ConditionType as ToTypeCache of Expression within Sco, then calls that type's
		/// Joint method with the BooleanType.
		/// </summary>
		public Flowable RunLoopBody(Environment env,Globals globals){

			((Sexp)env.defineVariable(TranslatorSymbols.ConditionType,env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Compound.nil)),null,globals))).forceAllSolutions();

			return MUtils.the_sexecuting(TranslatorSymbols.Joint,env.lookupVariable(TranslatorSymbols.ConditionType)).apply(env.lookupVariable(TranslatorSymbols.BooleanType).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals);
		}
		/// <summary>
		/// Concatenates, in order, MessageHead, Statement as a string, a Newline, MessageMiddle and
		/// Expression as a string.
		/// </summary>
		public Flowable BuildResultForm(Environment env,Globals globals) => env.lookupVariable(TranslatorSymbols.StringAppend).apply(((Sexp)RuleLiterals.MessageHead).crossCons(env.lookupVariable(TranslatorSymbols.ToStringMarker).apply(env.lookupVariable(TranslatorSymbols.Statement).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TranslatorSymbols.Newline).crossCons(((Sexp)RuleLiterals.MessageMiddle).crossCons(env.lookupVariable(TranslatorSymbols.ToStringMarker).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(Compound.nil),null,globals).crossCons(Compound.nil))))),null,globals);

		/// <summary>
		/// Continuation entry: label selects the step, state holds the values captured when the
		/// continuation was built, in order, and arg is the stream value passed in (a frame, or an
		/// IsEqual result for label 0).
		/// </summary>
		public override Flowable call(int label,object[] state,Sexp arg) {

			Flowable flowable = null;

			switch(label){

				// From ApplyMatchResult: state[0] is the frame to keep when arg is not FALSE.
				case 0:
				if(arg != Globals.FALSE)

					flowable = (Flowable)state[0];

				else

					return KStream.theEmptyStream;
					break;

				case 1:
					flowable = MatchAndBind((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
					break;

				case 2:
					// Resumes the scan one element past the last match, keeping the list start
					// (state[1]) and the frame from before PreStats.
					flowable = MatchSegmentLoop(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
					break;

				case 3:
					flowable = MatchPairParts((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
					break;
			}

			return flowable;
		}

		/// <summary>
		/// Selects the rule apply runs: 2 for RunProgram, 1 for EvaluateIfBranches, 0 for
		/// BuildResultForm.
		/// </summary>
		private int closureid = 0;

		public RuleClosure6(int cid,Environment env,Globals globals):base(env) => closureid = cid;

		/// <summary>
		/// Each case first matches args into a frame (res), then runs the rule body in env adjoined
		/// with that frame.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp,Globals globals) {

			Flowable flowable = null;
			Flowable res = null;

			switch(closureid){

			case 2:
			res = MatchSingleton(args,env,globals);

			if(res != KStream.theEmptyStream){

			flowable = RunProgram(env.adjoin((Frame)res.getHead()),globals);

			}

			break;

			case 1:
			res = MatchSingleType(args,env,globals);

			if(res != KStream.theEmptyStream){

			flowable = EvaluateIfBranches(env.adjoin((Frame)res.getHead()),globals);

			}

			break;

			case 0:
			if(args == Compound.nil){

			res = PairFrame.nil;

				flowable = BuildResultForm(env.adjoin((Frame)res.getHead()),globals);
			}
			else

				res = KStream.theEmptyStream;

			break;
			}

			// When args fail to match, exp decides the outcome: CallXOperator yields the empty
			// stream, any other SymbolAtom is returned as the value, and anything else throws
			// OutOfTheLanguageException.
			if(res == KStream.theEmptyStream)

			if(exp == TranslatorSymbols.CallXOperator)

				flowable = KStream.theEmptyStream;

			else if(exp is SymbolAtom)

				flowable = exp;
			else
				throw new OutOfTheLanguageException(exp);

			return flowable;
		}
	}
}
