/*
 * Runs a compiled pattern-matching closure. apply picks one of four matcher and body pairs by
 * closure id, matches the call arguments into a stream of binding frames, and runs the body in the
 * closure environment extended with a matched frame. When work is deferred into streams,
 * GenericInternalFunction and GenericPromise objects carry a numeric label and a captured state
 * array, and call uses the label to resume the right step with those values. The nested
 * PatternMatcher walks a list argument. It first records leading elements that pass a type check
 * as one segment, then tries matching from successive later positions, recording skipped elements
 * as another segment and interleaving the alternative results.
 */
using System;

using Zenletia.Kablok;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.loader;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.commandprocessor;
using Zenletia.Kablok.Runtime.exceptions;
using PHPTyper;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper {
	public partial class ClosureMatchAtom : ClosureAtom {
		/// <summary>
		/// Resumes a deferred step. The label selects the method, and state holds the values
		/// captured when the continuation was built, in the order they were stored. arg is the
		/// value the stream hands in: a Frame for most labels, or, for labels 4, 12, 27 and 41, a
		/// value whose head is the Frame. A label with no case leaves retval null.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable retval = null;
			switch (label) {
				case 0: {
					retval = this.ResolveForm((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					break;
				}
				case 1: {
					retval = this.ReduceToConstant(arg, (Environment)state[0], (Globals)state[1]);
					break;
				}
				case 2: {
					retval = this.ReduceCondition(arg, (Environment)state[0], (Globals)state[1]);
					break;
				}
				case 3: {
					retval = this.MatchSingleItem((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 4: {
					// Extends the closure environment with the matched frame, as the direct path
					// in apply does, and stores the result in the shared static
					// InternalFunction.addjoinresult before the body reads it. Label 4 is the
					// per-frame body for closure id 0.
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					retval = this.InferTypes((Environment)InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}
				case 5: {
					// Cases that take ((Compound)state[0]).cdr resume a list walk one element past
					// the stored position, keeping the stored segment start and frame.
					retval = this.MatchSegmentRest(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				case 6: {
					retval = this.MatchSegmentElements((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
					break;
				}
				case 7: {
					retval = this.MatchSegmentStart((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 8: {
					retval = this.MatchSegmentAlternatives(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				case 9: {
					retval = this.MatchSequenceEntry((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 10: {
					retval = this.MatchInterleavedSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				case 11: {
					retval = this.MatchSingleElement((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 12: {
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					retval = this.BuildPatternExpansion((Environment)InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}
				case 13: {
					retval = this.CollectSegmentMatches(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				case 14: {
					retval = this.MatchSegmentPattern((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
					break;
				}
				case 15: {
					retval = this.MatchTailExpressions((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
					break;
				}
				case 16: {
					retval = this.MatchExpressionSequence((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
					break;
				}
				case 17: {
					retval = this.MatchSegmentBinding(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				case 18: {
					// Prepends Globals.TRUE to the rest of the stored list, so MatchFirstElement
					// receives a non-nil list whose head is TRUE and whose tail is the unmatched
					// remainder.
					retval = this.MatchFirstElement(new Compound(((Sexp)Globals.TRUE), ((Compound)state[0]).cdr), (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 19: {
					retval = this.MatchSegmentSequence((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
					break;
				}
				case 20: {
					retval = this.MatchEntry((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					break;
				}
				case 21: {
					retval = this.BindExpression((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 22: {
					retval = this.ExpandGoalSequence((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 23: {
					retval = this.ExpandSegmentSequence(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				case 24: {
					retval = this.ExpandSegmentOrList((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 25: {
					retval = this.ExpandSegmentList(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				case 26: {
					retval = this.ExpandSingleGoal((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 27: {
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					retval = this.BuildMatchResult((Environment)InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}
				case 28: {
					retval = this.ReduceConstantGuard(arg, (Environment)state[0], (Globals)state[1]);
					break;
				}
				case 29: {
					retval = this.ReduceConditionalGuard(arg, (Environment)state[0], (Globals)state[1]);
					break;
				}
				case 30: {
					retval = this.ExpandGoal((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					break;
				}
				case 31: {
					retval = this.CheckFalse(arg, (Environment)state[0], (Globals)state[1]);
					break;
				}
				case 32: {
					retval = this.ReduceUnlessFalse(arg, (Environment)state[0], (Globals)state[1]);
					break;
				}
				case 33: {
					retval = this.MatchSegmentWithBinding(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				case 34: {
					retval = this.MatchLeadingSegment((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
					break;
				}
				case 35: {
					retval = this.MatchSequenceTail2((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 36: {
					retval = this.MatchSegmentRemainder(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				case 37: {
					retval = this.MatchTailWithSegment((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
					break;
				}
				case 38: {
					retval = this.MatchSegmentList((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 39: {
					retval = this.EvaluateSegmentInterleaved(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				case 40: {
					retval = this.EvaluateSingle((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 41: {
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					retval = this.Execute((Environment)InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}
			}
			return retval;
		}
		/// <summary>
		/// Selects which matcher and body pair apply runs; only ids 0 to 3 have a case.
		/// </summary>
		int closureid = 0;
		/// <summary>
		/// The globals argument is not kept; env goes to the base closure and is read below as
		/// this.env.
		/// </summary>
		public ClosureMatchAtom(int cid, Environment env, Globals globals) : base(env) {
			this.closureid = cid;
		}
		/// <summary>
		/// Matches args, then runs the body. With an ordinary call, only the first matched frame is
		/// used and the body runs at once. When exp is TyperSymbols.CallXOperator, every matched
		/// frame is run lazily through flatmap, using the label whose call case does the same
		/// adjoin-and-body step. Example: closure id 2 called with CallXOperator yields one
		/// BuildMatchResult result per ExpandSequence frame, via label 27.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable retval = null;
			Flowable _tmp_value = null;
			switch (this.closureid) {
				case 3: {
					_tmp_value = this.EvaluateSequence(args, this.env, globals);
					// The empty stream is compared by reference; the no-match outcome is settled
					// after the switch.
					if (_tmp_value != KStream.theEmptyStream) {
						if (exp != TyperSymbols.CallXOperator) {
							retval = this.Execute((Environment)this.env.adjoin((Frame) _tmp_value.getHead()), globals);
						} else {
							retval = (Flowable)_tmp_value.flatmap((InternalFunction)new GenericInternalFunction(this, (int)41, new object[]{globals}));
						}
					}
					break;
				}
				case 2: {
					_tmp_value = this.ExpandSequence(args, this.env, globals);
					if (_tmp_value != KStream.theEmptyStream) {
						if (exp != TyperSymbols.CallXOperator) {
							retval = this.BuildMatchResult((Environment)this.env.adjoin((Frame) _tmp_value.getHead()), globals);
						} else {
							retval = (Flowable)_tmp_value.flatmap((InternalFunction)new GenericInternalFunction(this, (int)27, new object[]{globals}));
						}
					}
					break;
				}
				case 1: {
					_tmp_value = this.MatchSequenceItems(args, this.env, globals);
					if (_tmp_value != KStream.theEmptyStream) {
						if (exp != TyperSymbols.CallXOperator) {
							retval = this.BuildPatternExpansion((Environment)this.env.adjoin((Frame) _tmp_value.getHead()), globals);
						} else {
							retval = (Flowable)_tmp_value.flatmap((InternalFunction)new GenericInternalFunction(this, (int)12, new object[]{globals}));
						}
					}
					break;
				}
				case 0: {
					_tmp_value = this.MatchListItems(args, this.env, globals);
					if (_tmp_value != KStream.theEmptyStream) {
						if (exp != TyperSymbols.CallXOperator) {
							retval = this.InferTypes((Environment)this.env.adjoin((Frame) _tmp_value.getHead()), globals);
						} else {
							retval = (Flowable)_tmp_value.flatmap((InternalFunction)new GenericInternalFunction(this, (int)4, new object[]{globals}));
						}
					}
					break;
				}
			}
			// When nothing matched, a CallXOperator caller gets an empty stream, a symbol
			// expression is returned unchanged, and any other expression raises
			// OutOfTheLanguageException. For an id with no case, _tmp_value stays null, so this
			// block is skipped and null is returned.
			if (_tmp_value == KStream.theEmptyStream) {
				if (exp == TyperSymbols.CallXOperator) {
					retval = KStream.theEmptyStream;
				} else {
					if ((exp is SymbolAtom)) {
						retval = exp;
					} else {
						throw new OutOfTheLanguageException(exp);
					}
				}
			}
			return retval;
		}
		[Serializable]
		public partial class PatternMatcher : SchMatcherFunc {
			/// <summary>
			/// Set by the constructor; each method below takes its own env parameter, which hides
			/// this field inside it.
			/// </summary>
			private Environment env = null;
			public PatternMatcher(Environment e) : base() {
				this.env = e;
			}
			/// <summary>
			/// Succeeds only when WfeHelper accepts exp as a DimListMarker form. exp is replaced by
			/// the checked form, and its cdr, the argument list, is matched. Anything else gives
			/// the empty stream, meaning no match.
			/// </summary>
			public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
				if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DimListMarker)) != null) {
					return (Flowable)MatchList(((Compound)exp).cdr, cframe, env, globals);
				}
				return (Flowable)KStream.theEmptyStream;
			}
			public Flowable MatchList(Compound exp, Frame cframe, Environment env, Globals globals) {
				return MatchListFrom(exp, exp, cframe, env, globals);
			}
			/// <summary>
			/// Binds Modifiers to a segment that starts empty at iseg and is widened as each
			/// leading element passes CheckElementType. The first failing element and everything
			/// after it then go to MatchElements with the frame that holds the binding. Example:
			/// for (a b c), where a and b pass and c fails, the segment ends at (c) and
			/// MatchElements receives (c). If every element passes, or the list is empty,
			/// MatchElements gets nil and the result is the empty stream.
			/// </summary>
			public Flowable MatchListFrom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
				Flowable loopfalse = null;
				Frame initialframe = cframe;
				SegmentAtom segatom = new SegmentAtom(iseg, exp);
				cframe = (Frame)cframe.addBinding(new Binding(TyperSymbols.Modifiers, (Flowable)segatom));
				while (exp != Compound.nil) {
					// Checks run against initialframe, the frame without the Modifiers binding.
					if ((loopfalse = this.CheckElementType((Sexp)exp.car, (Frame)initialframe, env, globals)) != KStream.theEmptyStream) {
						exp = (Compound)exp.cdr;
						// A single resulting frame continues the loop in place. Several frames
						// branch through flatmap with label 11, carrying the remaining list.
						if (loopfalse.isSingletonStream()) {
							initialframe = (Frame) loopfalse.getHead();
						} else {
							return (Flowable)loopfalse.flatmap((InternalFunction)new GenericInternalFunction(this, (int)11, new object[]{exp, iseg, env, globals}));
						}
					} else {
						return (Flowable)MatchElements(exp, cframe, env, globals);
					}
					// Runs only after a passing element, so the segment ends at the first element
					// not yet consumed; setEnd acts on the same SegmentAtom object that was bound.
					segatom.setEnd(exp);
				}
				return (Flowable)MatchElements(exp, cframe, env, globals);
			}
			/// <summary>
			/// Returns the frame itself, unchanged, as the one result when AMHelper.isType reports
			/// exp as a VbModifier, and the empty stream otherwise.
			/// </summary>
			public Flowable CheckElementType(Sexp exp, Frame cframe, Environment env, Globals globals) {
				if (AMHelper.isType(TyperSymbols.VbModifier, exp, env, globals) == false) {
					return (Flowable)KStream.theEmptyStream;
				}
				return (Flowable)cframe;
			}
			public Flowable MatchElements(Compound exp, Frame cframe, Environment env, Globals globals) {
				return MatchElementsFrom(exp, exp, cframe, env, globals);
			}
			/// <summary>
			/// Binds PrevDim to a segment running from iseg to the current position, then tries
			/// MatchFirstElement at each position in turn, widening the segment over every element
			/// it steps past. At the first position that yields results, they are interleaved with
			/// a GenericPromise (label 10) holding that position and the frame from before the
			/// PrevDim binding, so later positions are tried only when the stream is forced.
			/// Example: for (x y), a failure at x sets the segment to (x) and tries y.
			/// </summary>
			public Flowable MatchElementsFrom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
				Frame initialframe = cframe;
				Flowable loopfalse = null;
				SegmentAtom segatom = new SegmentAtom(iseg, exp);
				cframe = (Frame)cframe.addBinding(new Binding(TyperSymbols.PrevDim, (Flowable)segatom));
				while (exp != Compound.nil) {
					if ((loopfalse = this.MatchFirstElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
						return (Flowable)loopfalse.interleave((Forzable)new GenericPromise(this, (int)10, new object[]{exp, iseg, initialframe, env, globals}));
					}
					exp = (Compound)exp.cdr;
					segatom.setEnd(exp);
				}
				// Reached only when no position matched; MatchFirstElement on nil returns the
				// empty stream.
				return (Flowable)this.MatchFirstElement(exp, cframe, env, globals);
			}
			/// <summary>
			/// Matches the head through MatchWithFlatMap and continues each resulting frame with
			/// label 9, which receives the tail. An empty list never matches.
			/// </summary>
			public Flowable MatchFirstElement(Compound exp, Frame cframe, Environment env, Globals globals) {
				if (exp == Compound.nil) {
					return (Flowable)KStream.theEmptyStream;
				}
				return MatchWithFlatMap(exp.car, cframe, env, globals).flatmap((InternalFunction)new GenericInternalFunction(this, (int)9, new object[]{exp.cdr, env, globals}));
			}
			public Flowable BindSegment(Compound exp, Frame cframe, Environment env, Globals globals) {
				return BindSegmentFrom(exp, exp, cframe, env, globals);
			}
			/// <summary>
			/// Binds RestDim to a segment covering exp through to nil, the whole remainder, and
			/// returns the extended frame as the only result, so this step cannot fail. The
			/// assignment to cframe changes only the local parameter.
			/// </summary>
			public Flowable BindSegmentFrom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
				return (Flowable)(cframe = (Frame)cframe.addBinding(new Binding(TyperSymbols.RestDim, (Flowable)new SegmentAtom(exp, Compound.nil))));
			}
		}
	}
}
