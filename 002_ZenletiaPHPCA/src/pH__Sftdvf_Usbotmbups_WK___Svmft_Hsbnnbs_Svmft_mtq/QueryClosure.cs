/*
 * Rewrites the argument list of a method-like form by matching it into a frame of bindings and
 * rebuilding a new expression headed by the value bound to MethodForm. apply picks one of four
 * rewrite rules by closureid. Each rule starts from an empty frame and walks the list with nested
 * split-point searches that bind Section0 to Section3, NameSymbol and Body, yielding a lazy stream
 * of frames. Each frame is adjoined to the closure environment and turned into a rebuilt
 * expression by one of the Build methods. Deferred steps are GenericInternalFunction and
 * GenericPromise objects carrying a numeric label and a state array, which call dispatches back to
 * the matching method, so labels and state layouts must stay in step with call.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{

	/// <summary>
	/// A closure atom whose behaviour is fixed by closureid; match steps signal failure by
	/// returning KStream.theEmptyStream, and callers test for it by reference comparison against
	/// that singleton.
	/// </summary>
	[Serializable()]
	public class QueryClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Matcher for closureid 3. The first element is bound as NameSymbol. The second element is
		/// consumed but must not be a VoidForm with no arguments. The rest goes to
		/// InterleaveTailSegments. Lists with fewer than two elements give the empty stream.
		/// Example: (n (x) p (SeqForm ...) q) binds Name=n, skips (x), then Section0=[p],
		/// Body=(SeqForm ...), Section2=[q] if the body passes its checks.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindHeadAndCheckTail(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ( (Object)exp != (Object)(Compound.nil)) {

				// The first element is bound as it stands, without evaluation.
				cframe = cframe.addBinding(new Binding(CommonSymbols.NameSymbol, (Flowable) exp.car));
				exp = exp.cdr;
			} else return KStream.theEmptyStream;
			if ( (Object)exp != (Object)(Compound.nil)) {

				// Inverted test: a non-empty result means the second element already is a bare
				// VoidForm, so this rule does not apply and the match fails.
				if ( (Object)CheckRuleFunctor(exp.car, cframe, env, globals) != (Object)(KStream.theEmptyStream))
					return KStream.theEmptyStream;

				exp = exp.cdr;
			} else return KStream.theEmptyStream;
			return InterleaveTailSegments(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Tries each split point of exp in turn, binding Section0 to the prefix from iseg up to
		/// the current position and passing the position to FlatmapGoalList. The first split that
		/// yields anything is returned interleaved with a promise (label 18) that restarts the
		/// search one element later, so all splits are produced lazily. rframe keeps the frame from
		/// before Section0 was bound, so the resumed call adds its own fresh SegmentAtom rather
		/// than a second Section0 binding.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveTailSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame rframe = cframe;
			Flowable forzable = null;
			SegmentAtom seg;

			// seg starts empty, with start and end both at iseg. setEnd widens it in place as exp
			// advances, and because cframe holds this same object, later attempts in the loop see
			// the longer prefix.
			seg = new SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section0,(Flowable)seg));
			// Increment order matters: exp moves first and the segment end follows, so the prefix
			// always stops just before the element being tested.
			for(; (Object)exp != (Object)(Compound.nil); exp=exp.cdr,seg.setEnd(exp)) {
				if ((Object)(forzable = FlatmapGoalList(exp, cframe, env, globals)) != (Object)(KStream.theEmptyStream))  {
					return forzable.interleave(new GenericPromise(this, 18,
																new Object[] {exp,
																	iseg,
																	rframe,
																	env,
																	globals
																}
															)
											);
				}
			}
			// Reached only when no split point matched; exp is nil here, so this yields the empty
			// stream.
			return FlatmapGoalList(exp, cframe, env, globals);
		}

		/// <summary>
		/// Runs the body checks on the element at exp and, for each resulting frame, binds the
		/// remaining elements as Section2 through label 17. An empty list yields the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatmapGoalList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((Object)exp != (Object)(Compound.nil)) {

				return FlatmapSexpGoal(exp.car, cframe, env, globals)
					.flatmap(new GenericInternalFunction(this, 17,
													new Object[] {exp.cdr,
														env,
														globals
													}
												)
										);
			} else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Reached through label 17 with a frame from the body checks; binds the whole rest of the
		/// list as Section2.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGoalTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindGoalSegment(exp, exp, cframe, env, globals);
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindGoalSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// The segment runs from exp to the end of the list (end nil), so it captures every
			// remaining element, possibly none.
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section2, (Flowable)new SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Requires exp to be a SeqForm expression, binding its arguments as Section1. Through
		/// label 16 it then runs MatchSchArgsOrKeep, and through label 15 it binds the whole
		/// expression as Body. A failure at any step gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatmapSexpGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable forzable = null;

			forzable = CheckFunctorGoal(exp, cframe, env, globals);
			return forzable
						.flatmap(new GenericInternalFunction(this, 16,
													new Object[] {exp,
														env,
														globals
													}
												)
										);
		}

		/// <summary>
		/// Binds Body to the whole checked expression, SeqForm head included, for BuildUnifyQuery
		/// to reinsert.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSexpFrame(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(CommonSymbols.Body, (Flowable)exp));
			return cframe;
		}

		/// <summary>
		/// A negated test. It runs MatchSchArgs with a SingleBindingMatcher over exp and feeds the
		/// result through SchMatcherInternalFunction under the Schema symbol. If that produces
		/// anything, this step fails with the empty stream; only when it finds nothing is cframe
		/// passed on unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSchArgsOrKeep(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((Object)(new MatchSchArgs().apply(new SchMatcherFuncList(new QueryClosure.SingleBindingMatcher(env), null),
											exp, cframe, env, globals)
									.flatmap(new SchMatcherInternalFunction(CommonSymbols.Schema,
													new SchMatcherFuncList(new QueryClosure.SingleBindingMatcher(env), null),
													exp, env)
											)
						)
				!= (Object)(KStream.theEmptyStream)) return KStream.theEmptyStream; else return cframe;
		}

		/// <summary>
		/// Accepts exp only when WfeHelper.wfeFunctorCheckExpression returns non-null for the
		/// SeqForm symbol; the arguments (cdr) of the returned compound are then bound as Section1.
		/// Otherwise it returns the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)(CommonSymbols.SeqForm))) != null)
				return EvaluateCompoundTail(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCompoundTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindCompoundSegment(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds Section1 to all of the form's arguments, from exp to the end of the list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCompoundSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section1, (Flowable)new SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Returns cframe only for a VoidForm expression with an empty argument list;
		/// BindHeadAndCheckTail treats that success as a reason to reject its input.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRuleFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)(CommonSymbols.VoidForm))) != null)
				return ReturnFrameIfEmptyTail(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Passes cframe on only when the checked form had no arguments; any argument makes the
		/// match fail. The other ReturnFrameIfEmpty methods below follow the same rule.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFrameIfEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ( (Object)exp == (Object)(Compound.nil)) {
				return cframe;
			} else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Builds the output for closureid 3 from the adjoined environment. The MethodForm value is
		/// applied to a list made of Name, then an empty VoidForm expression (the VoidForm value
		/// applied to nil), then the elements of Section0, Body and the elements of Section2,
		/// assembled with crossCons and crossAppend ending in nil. For Name=n, Section0=[p], Body=b
		/// and Section2=[q], the list is (n (VoidForm) p b q).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildUnifyQuery(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.MethodForm)
						.apply(env.lookupVariable(CommonSymbols.NameSymbol)
								.crossCons(
									env.lookupVariable(CommonSymbols.VoidForm)
										.apply((Compound) Compound.nil, (Flowable) null, globals)
									.crossCons(
										env.lookupVariable(CommonSymbols.Section0)
											.crossAppend(env.lookupVariable(CommonSymbols.Body)
													.crossCons(
														env.lookupVariable(CommonSymbols.Section2)
															.crossAppend((Flowable) Compound.nil))
													)
										)
									)
							, null,globals);
		}

		/// <summary>
		/// Entry for closureid 2. It searches, from an empty frame, for the pattern Section1, an
		/// empty OverrideForm, Section2, an empty NewModifierForm, Section3. The whole list serves
		/// as both the start position and the segment start.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateWithEmptyFrame(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return InterleaveGoalsWithFrame(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// The same split search as InterleaveTailSegments, applied to Section1: it tests each
		/// position for an empty OverrideForm and resumes through label 13.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveGoalsWithFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame rframe = cframe;
			Flowable forzable = null;
			SegmentAtom seg;

			seg = new SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section1,(Flowable)seg));
			for(; (Object)exp != (Object)(Compound.nil); exp=exp.cdr,seg.setEnd(exp)) {
				if ((Object)(forzable = FlatmapGoalRest(exp, cframe, env, globals)) != (Object)(KStream.theEmptyStream))  {
					return forzable.interleave(new GenericPromise(this, 13,
																new Object[] {exp,
																	iseg,
																	rframe,
																	env,
																	globals
																}
															)
											);
				}
			}
			return FlatmapGoalRest(exp, cframe, env, globals);
		}

		/// <summary>
		/// The element must be an OverrideForm with no arguments; each success continues through
		/// label 12 to search the remainder for Section2.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatmapGoalRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((Object)exp != (Object)(Compound.nil)) {

				return CheckGoalFunctor(exp.car, cframe, env, globals)
					.flatmap(new GenericInternalFunction(this, 12,
													new Object[] {exp.cdr,
														env,
														globals
													}
												)
										);
			} else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGoalsSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return InterleaveSegmentGoals(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Second split search for closureid 2: it binds Section2 and looks for an empty
		/// NewModifierForm, resuming through label 11. Because it runs inside a flatmap over the
		/// first search, every OverrideForm position is paired with every later NewModifierForm
		/// position.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveSegmentGoals(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame rframe = cframe;
			Flowable forzable = null;
			SegmentAtom seg;

			seg = new SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section2,(Flowable)seg));
			for(; (Object)exp != (Object)(Compound.nil); exp=exp.cdr,seg.setEnd(exp)) {
				if ((Object)(forzable = FlatmapGoalSequence(exp, cframe, env, globals)) != (Object)(KStream.theEmptyStream))  {
					return forzable.interleave(new GenericPromise(this, 11,
																new Object[] {exp,
																	iseg,
																	rframe,
																	env,
																	globals
																}
															)
											);
				}
			}
			return FlatmapGoalSequence(exp, cframe, env, globals);
		}

		/// <summary>
		/// The element must be an empty NewModifierForm; label 10 then binds the rest as Section3.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatmapGoalSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((Object)exp != (Object)(Compound.nil)) {

				return CheckFunctorGoalB(exp.car, cframe, env, globals)
					.flatmap(new GenericInternalFunction(this, 10,
													new Object[] {exp.cdr,
														env,
														globals
													}
												)
										);
			} else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGoalsTailB(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindGoalsSegmentB(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Section3 receives everything after the matched NewModifierForm.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindGoalsSegmentB(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section3, (Flowable)new SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorGoalB(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)(CommonSymbols.NewModifierForm))) != null)
				return ReturnFrameIfEmptyB(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFrameIfEmptyB(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ( (Object)exp == (Object)(Compound.nil)) {
				return cframe;
			} else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckGoalFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)(CommonSymbols.OverrideForm))) != null)
				return ReturnFrameIfEmptyC(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFrameIfEmptyC(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ( (Object)exp == (Object)(Compound.nil)) {
				return cframe;
			} else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Output for closureid 2: Section1 ++ Section2 ++ (NewModifierForm() :: Section3). The
		/// matched OverrideForm is left out, and the NewModifierForm keeps its place after
		/// Section2. Example: (a (Override) b (NewModifier) c) becomes a MethodForm over (a b
		/// (NewModifier) c).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildAppendQuery(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.MethodForm)
						.apply(env.lookupVariable(CommonSymbols.Section1)
								.crossAppend(
									env.lookupVariable(CommonSymbols.Section2)
										.crossAppend(
											env.lookupVariable(CommonSymbols.NewModifierForm)
												.apply((Compound) Compound.nil, (Flowable) null, globals)
											.crossCons(
												env.lookupVariable(CommonSymbols.Section3)
													.crossAppend((Flowable) Compound.nil)))
									)
							, null,globals);
		}

		/// <summary>
		/// Entry for closureid 1. It looks for Section1, an empty NewModifierForm, Section2, an
		/// empty OverrideForm, Section3: the same two forms as closureid 2, in the other order.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateWithEmptyFrameB(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return InterleaveGoalsWithFrameB(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Section1 split search testing for an empty NewModifierForm, resumed through label 8.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveGoalsWithFrameB(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame rframe = cframe;
			Flowable forzable = null;
			SegmentAtom seg;

			seg = new SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section1,(Flowable)seg));
			for(; (Object)exp != (Object)(Compound.nil); exp=exp.cdr,seg.setEnd(exp)) {
				if ((Object)(forzable = FlatmapGoalChainB(exp, cframe, env, globals)) != (Object)(KStream.theEmptyStream))  {
					return forzable.interleave(new GenericPromise(this, 8,
																new Object[] {exp,
																	iseg,
																	rframe,
																	env,
																	globals
																}
															)
											);
				}
			}
			return FlatmapGoalChainB(exp, cframe, env, globals);
		}

		/// <summary>
		/// On success, label 7 starts the Section2 search over the rest of the list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatmapGoalChainB(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((Object)exp != (Object)(Compound.nil)) {

				return CheckFunctorGoalD(exp.car, cframe, env, globals)
					.flatmap(new GenericInternalFunction(this, 7,
													new Object[] {exp.cdr,
														env,
														globals
													}
												)
										);
			} else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGoalsTailC(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return InterleaveSegmentGoalsB(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Section2 split search for an empty OverrideForm, resumed through label 6; each success
		/// binds the rest as Section3 through label 5.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveSegmentGoalsB(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame rframe = cframe;
			Flowable forzable = null;
			SegmentAtom seg;

			seg = new SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section2,(Flowable)seg));
			for(; (Object)exp != (Object)(Compound.nil); exp=exp.cdr,seg.setEnd(exp)) {
				if ((Object)(forzable = FlatmapGoalSequenceB(exp, cframe, env, globals)) != (Object)(KStream.theEmptyStream))  {
					return forzable.interleave(new GenericPromise(this, 6,
																new Object[] {exp,
																	iseg,
																	rframe,
																	env,
																	globals
																}
															)
											);
				}
			}
			return FlatmapGoalSequenceB(exp, cframe, env, globals);
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatmapGoalSequenceB(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((Object)exp != (Object)(Compound.nil)) {

				return CheckFunctorGoalC(exp.car, cframe, env, globals)
					.flatmap(new GenericInternalFunction(this, 5,
													new Object[] {exp.cdr,
														env,
														globals
													}
												)
										);
			} else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGoalsTailD(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindGoalsSegmentC(exp, exp, cframe, env, globals);
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindGoalsSegmentC(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section3, (Flowable)new SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorGoalC(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)(CommonSymbols.OverrideForm))) != null)
				return ReturnFrameIfEmptyD(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFrameIfEmptyD(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ( (Object)exp == (Object)(Compound.nil)) {
				return cframe;
			} else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorGoalD(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)(CommonSymbols.NewModifierForm))) != null)
				return ReturnFrameIfEmptyE(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFrameIfEmptyE(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ( (Object)exp == (Object)(Compound.nil)) {
				return cframe;
			} else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Output for closureid 1: Section1 ++ (NewModifierForm() :: Section2 ++ Section3), with
		/// the OverrideForm dropped. Example: (a (NewModifier) b (Override) c) gives (a
		/// (NewModifier) b c).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildAppendQueryB(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.MethodForm)
						.apply(env.lookupVariable(CommonSymbols.Section1)
								.crossAppend(
									env.lookupVariable(CommonSymbols.NewModifierForm)
										.apply((Compound) Compound.nil, (Flowable) null, globals)
									.crossCons(
										env.lookupVariable(CommonSymbols.Section2)
											.crossAppend(
												env.lookupVariable(CommonSymbols.Section3)
													.crossAppend((Flowable) Compound.nil)))
									)
							, null,globals);
		}

		/// <summary>
		/// Entry for closureid 0. Its pattern is Section1, an empty VirtualForm, Section2, an empty
		/// OverrideForm, Section3.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateWithEmptyFrameC(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return InterleaveGoalsWithSegmentC(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Section1 split search for an empty VirtualForm, resumed through label 3. Trace on (a
		/// (Virtual) b (Override) c): at a the VirtualForm check fails, the segment widens to [a],
		/// the next element matches, and label 2 runs the Section2 search on (b (Override) c).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveGoalsWithSegmentC(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame rframe = cframe;
			Flowable forzable = null;
			SegmentAtom seg;

			seg = new SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section1,(Flowable)seg));
			for(; (Object)exp != (Object)(Compound.nil); exp=exp.cdr,seg.setEnd(exp)) {
				if ((Object)(forzable = FlatmapGoalSequenceC(exp, cframe, env, globals)) != (Object)(KStream.theEmptyStream))  {
					return forzable.interleave(new GenericPromise(this, 3,
																new Object[] {exp,
																	iseg,
																	rframe,
																	env,
																	globals
																}
															)
											);
				}
			}
			return FlatmapGoalSequenceC(exp, cframe, env, globals);
		}

		/// <summary>
		/// On success, label 2 continues into InterleaveSegmentGoalsC.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatmapGoalSequenceC(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((Object)exp != (Object)(Compound.nil)) {

				return CheckFunctorGoalE(exp.car, cframe, env, globals)
					.flatmap(new GenericInternalFunction(this, 2,
													new Object[] {exp.cdr,
														env,
														globals
													}
												)
										);
			} else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGoalsTailE(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return InterleaveSegmentGoalsC(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Section2 split search for an empty OverrideForm, resumed through label 1. In the trace
		/// it fails at b, widens Section2 to [b], matches (Override), and label 0 then binds
		/// Section3=[c].
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveSegmentGoalsC(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame rframe = cframe;
			Flowable forzable = null;
			SegmentAtom seg;

			seg = new SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section2,(Flowable)seg));
			for(; (Object)exp != (Object)(Compound.nil); exp=exp.cdr,seg.setEnd(exp)) {
				if ((Object)(forzable = FlatmapGoalChainC(exp, cframe, env, globals)) != (Object)(KStream.theEmptyStream))  {
					return forzable.interleave(new GenericPromise(this, 1,
																new Object[] {exp,
																	iseg,
																	rframe,
																	env,
																	globals
																}
															)
											);
				}
			}
			return FlatmapGoalChainC(exp, cframe, env, globals);
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatmapGoalChainC(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((Object)exp != (Object)(Compound.nil)) {

				return CheckFunctorGoalF(exp.car, cframe, env, globals)
					.flatmap(new GenericInternalFunction(this, 0,
													new Object[] {exp.cdr,
														env,
														globals
													}
												)
										);
			} else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGoalsTailF(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindGoalsSegmentD(exp, exp, cframe, env, globals);
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindGoalsSegmentD(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section3, (Flowable)new SegmentAtom(exp, (Compound) Compound.nil)));
			return cframe;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorGoalF(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)(CommonSymbols.OverrideForm))) != null)
				return ReturnFrameIfEmptyF(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFrameIfEmptyF(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ( (Object)exp == (Object)(Compound.nil)) {
				return cframe;
			} else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorGoalE(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)(CommonSymbols.VirtualForm))) != null)
				return ReturnFrameIfEmptyG(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFrameIfEmptyG(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ( (Object)exp == (Object)(Compound.nil)) {
				return cframe;
			} else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Output for closureid 0: Section1 ++ Section2 ++ (OverrideForm() :: Section3), leaving
		/// out the VirtualForm. The trace above becomes a MethodForm over (a b (Override) c).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildAppendQueryC(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.MethodForm)
						.apply(env.lookupVariable(CommonSymbols.Section1)
								.crossAppend(
									env.lookupVariable(CommonSymbols.Section2)
										.crossAppend(
											env.lookupVariable(CommonSymbols.OverrideForm)
												.apply((Compound) Compound.nil, (Flowable) null, globals)
											.crossCons(
												env.lookupVariable(CommonSymbols.Section3)
													.crossAppend((Flowable) Compound.nil)))
									)
							, null,globals);
		}

		/// <summary>
		/// Selects which of the four rules apply runs; only the constructor sets it.
		/// </summary>
		private int closureid = (int)(0);
		public QueryClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Dispatch target for every GenericInternalFunction and GenericPromise created in this
		/// class. Promise labels (1, 3, 6, 8, 11, 13, 18) receive state {position, segment start,
		/// frame before the segment binding, env, globals} and resume their split search one
		/// element on. Flatmap labels receive {rest or expression, env, globals}, with the frame in
		/// arg. Labels 4, 9, 14 and 19 receive {globals} and read the matched frame from
		/// arg.getHead(). A label not listed leaves the result null.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg)
		{
			Flowable forzable = null;

			switch (label) {
			case 0:
 				forzable = EvaluateGoalsTailF((Compound)state[0],
								(Frame)arg, (Environment) state[1], (Globals) state[2]);
 				break;
			case 1:
 				forzable = InterleaveSegmentGoalsC(((Compound)state[0]).cdr,
								(Compound)state[1], (Frame)state[2], (Environment) state[3], (Globals) state[4]);
 				break;
			case 2:
 				forzable = EvaluateGoalsTailE((Compound)state[0],
								(Frame)arg, (Environment) state[1], (Globals) state[2]);
 				break;
			case 3:
 				forzable = InterleaveGoalsWithSegmentC(((Compound)state[0]).cdr,
								(Compound)state[1], (Frame)state[2], (Environment) state[3], (Globals) state[4]);
 				break;
			case 4:
				// The adjoined environment passes through the static
				// InternalFunction.addjoinresult field, which the next line reads straight back.
				// It is adjoined to this closure's own env field, not to an env taken from state.
				InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());

 				forzable = BuildAppendQueryC((Environment) InternalFunction.addjoinresult, (Globals) state[0]);
 				break;
			case 5:
 				forzable = EvaluateGoalsTailD((Compound)state[0],
								(Frame)arg, (Environment) state[1], (Globals) state[2]);
 				break;
			case 6:
 				forzable = InterleaveSegmentGoalsB(((Compound)state[0]).cdr,
								(Compound)state[1], (Frame)state[2], (Environment) state[3], (Globals) state[4]);
 				break;
			case 7:
 				forzable = EvaluateGoalsTailC((Compound)state[0],
								(Frame)arg, (Environment) state[1], (Globals) state[2]);
 				break;
			case 8:
 				forzable = InterleaveGoalsWithFrameB(((Compound)state[0]).cdr,
								(Compound)state[1], (Frame)state[2], (Environment) state[3], (Globals) state[4]);
 				break;
			case 9:
				InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());

 				forzable = BuildAppendQueryB((Environment) InternalFunction.addjoinresult, (Globals) state[0]);
 				break;
			case 10:
 				forzable = EvaluateGoalsTailB((Compound)state[0],
								(Frame)arg, (Environment) state[1], (Globals) state[2]);
 				break;
			case 11:
 				forzable = InterleaveSegmentGoals(((Compound)state[0]).cdr,
								(Compound)state[1], (Frame)state[2], (Environment) state[3], (Globals) state[4]);
 				break;
			case 12:
 				forzable = EvaluateGoalsSegment((Compound)state[0],
								(Frame)arg, (Environment) state[1], (Globals) state[2]);
 				break;
			case 13:
 				forzable = InterleaveGoalsWithFrame(((Compound)state[0]).cdr,
								(Compound)state[1], (Frame)state[2], (Environment) state[3], (Globals) state[4]);
 				break;
			case 14:
				InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());

 				forzable = BuildAppendQuery((Environment) InternalFunction.addjoinresult, (Globals) state[0]);
 				break;
			case 15:
 				forzable = BindSexpFrame((Sexp)state[0],
								(Frame)arg, (Environment) state[1], (Globals) state[2]);
 				break;
			case 16:
				// The negated schema check runs first, and each frame it keeps goes to label 15 to
				// bind Body. The state for label 15 carries this closure's env field.
				forzable = MatchSchArgsOrKeep((Sexp) state[0],
								 (Frame) arg, (Environment) state[1], (Globals) state[2])
							.flatmap(new GenericInternalFunction(this, 15,
																new Object[] {(Sexp) state[0],
																	env,
																	(Globals) state[2]
																}
															)
											);
 				break;
			case 17:
 				forzable = EvaluateGoalTail((Compound)state[0],
								(Frame)arg, (Environment) state[1], (Globals) state[2]);
 				break;
			case 18:
 				forzable = InterleaveTailSegments(((Compound)state[0]).cdr,
								(Compound)state[1], (Frame)state[2], (Environment) state[3], (Globals) state[4]);
 				break;
			case 19:
				InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());

 				forzable =  BuildUnifyQuery((Environment) InternalFunction.addjoinresult, (Globals) state[0]);
 				break;
			}

			return forzable;
		}

		/// <summary>
		/// Runs the rule chosen by closureid on args. When exp is anything other than
		/// CallXOperator, only the first matching frame is used and a single rebuilt expression is
		/// returned. With CallXOperator, every frame in the lazy stream is rebuilt through a
		/// flatmap label (4, 9, 14 or 19), giving a stream of results.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable evresult = null;
			switch (closureid) {
			case 0: 
 				evresult = EvaluateWithEmptyFrameC(args, env, globals);
 				if (evresult != (Object)KStream.theEmptyStream) {
 					if(exp != CommonSymbols.CallXOperator){
 						// getHead takes the first frame; adjoining it to env lets the Build method
 						// look up the Section, Name and Body bindings by symbol.
 						result = BuildAppendQueryC(env.adjoin((Frame)evresult.getHead()),globals);
 					}else{
 						result = evresult.flatmap(new GenericInternalFunction(this,4,new Object[]{globals}));
 					}
 				}
 				break;
			case 1: 
 				evresult = EvaluateWithEmptyFrameB(args, env, globals);
 				if (evresult != (Object)KStream.theEmptyStream) {
 					if(exp != CommonSymbols.CallXOperator){
 						result = BuildAppendQueryB(env.adjoin((Frame)evresult.getHead()),globals);
 					}else{
 						result = evresult.flatmap(new GenericInternalFunction(this,9,new Object[]{globals}));
 					}
 				}
 				break;
			case 2: 
 				evresult = EvaluateWithEmptyFrame(args, env, globals);
 				if (evresult != (Object)KStream.theEmptyStream) {
 					if(exp != CommonSymbols.CallXOperator){
 						result = BuildAppendQuery(env.adjoin((Frame)evresult.getHead()),globals);
 					}else{
 						result = evresult.flatmap(new GenericInternalFunction(this,14,new Object[]{globals}));
 					}
 				}
 				break;
			case 3: 
 				evresult = BindHeadAndCheckTail(args, env, globals);
 				if (evresult != (Object)KStream.theEmptyStream) {
 					if(exp != CommonSymbols.CallXOperator){
 						result = BuildUnifyQuery(env.adjoin((Frame)evresult.getHead()),globals);
 					}else{
 						result = evresult.flatmap(new GenericInternalFunction(this,19,new Object[]{globals}));
 					}
 				}
 				break;
			}

			// When nothing matched: CallXOperator callers get the empty stream, a symbol exp is
			// returned unchanged, and any other exp raises OutOfTheLanguageException.
			if(evresult == (Object)KStream.theEmptyStream) {
				if( exp == CommonSymbols.CallXOperator ) 
					result =  KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					result = exp;
				else throw new OutOfTheLanguageException(exp);
			}

			return result;
		}

		/// <summary>
		/// Schema matcher used by MatchSchArgsOrKeep. It accepts a ReturnForm expression with
		/// exactly one argument and binds that argument as ReturnedValue.
		/// </summary>
		[Serializable()]
		public class SingleBindingMatcher : SchMatcherFunc
		{
			private Environment env = null;
			public SingleBindingMatcher(Environment e) {
				env=e;
			}
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)(CommonSymbols.ReturnForm))) != null)
					return BindSingleElement(((Compound)exp).cdr, cframe, env, globals);
				else return KStream.theEmptyStream;
			}

			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleElement(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				// Exactly one argument means the list is non-empty and its cdr is nil; zero
				// arguments, or two or more, fail.
				if ( (Object)exp != (Object)(Compound.nil) && (Object)exp.cdr == (Object)(Compound.nil)) {

					cframe = cframe.addBinding(new Binding(CommonSymbols.ReturnedValue, (Flowable) exp.car));
					return cframe;
				} else return KStream.theEmptyStream;
			}

			/// <summary>
			/// Delegates to MatchPattern, using the env parameter rather than the stored field.
			/// </summary>
			public override Flowable match(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				return MatchPattern(exp, cframe, env, globals);
			}
		}

	}
}
