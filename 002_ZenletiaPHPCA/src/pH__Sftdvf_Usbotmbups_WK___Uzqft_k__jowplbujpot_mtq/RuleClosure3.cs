/*
 * Implements four closures, chosen by the id given to the constructor, that resolve include names,
 * track already-loaded names, import files and cache a computed type, all by calling functions
 * looked up in the closure's environment. Each apply matches its argument list against a fixed
 * shape, binds the parts in a new frame and runs a rule body in the environment extended by that
 * frame. Rule bodies branch through ifinternalfunction objects that call back into ifmethod by
 * label, and string matches produce lazy alternative streams whose continuations call back into
 * call. Steps share state only through environment variables, so their written order matters.
 */
using System;
using System.IO;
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


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq {
	/// <summary>
	/// Besides being a callable closure, each instance is the callback target of the continuation
	/// objects it creates, so the cases in ifmethod and call must keep the same label numbers as
	/// the creation sites.
	/// </summary>
	[Serializable]
	public class RuleClosure3: ClosureAtom {
		/// <summary>
		/// Evaluates one branch body for a two-way ifinternalfunction; each creation site passes a
		/// pair of adjacent labels, such as 1148 and 1147 in RunProgram, and each label's body is a
		/// constant, a lookup or a call to another rule step. A label with no case leaves the
		/// result null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals){
			Flowable temp_1 = null;
			switch(label){
				case 1147:
					temp_1 = Globals.TRUE;
					break;
				case 1148:
					temp_1 = ExecuteSetupBlock(env, globals);
					break;
				case 1145:
					temp_1 = ExecuteRecursiveRule(env, globals);
					break;
				case 1146:
					temp_1 = Compound.nil;
					break;
				case 1143:
					temp_1 = Globals.FALSE;
					break;
				// Passes FileName and the AlreadyLoaded list to SegmentIncludes; the result feeds
				// the next pair in ExecuteSeqRule's chain, 1146 and 1145, which gives nil or runs
				// ExecuteRecursiveRule.
				case 1144:
					temp_1 = env.lookupVariable(SymbolConstants.SegmentIncludes).apply(env.lookupVariable(SymbolConstants.FileName).crossCons(env.lookupVariable(SymbolConstants.AlreadyLoaded).crossCons(((Flowable)Compound.nil))), ((Flowable)null), globals);
					break;
				case 1141:
					temp_1 = Globals.TRUE;
					break;
				case 1142:
					temp_1 = ExecuteListRule(env, globals);
					break;
				case 1139:
					temp_1 = Globals.FALSE;
					break;
				case 1140:
					temp_1 = env.lookupVariable(SymbolConstants.IsString).apply(env.lookupVariable(SymbolConstants.FileName).crossCons(((Flowable)Compound.nil)), ((Flowable)null), globals);
					break;
				case 1137:
					temp_1 = Globals.TRUE;
					break;
				case 1138:
					temp_1 = Globals.FALSE;
					break;
				case 1135:
					temp_1 = Globals.TRUE;
					break;
				// Applies MapSegment to a new closure with id 2 and the Includes list, so each
				// item reaches ExecuteSingleRule together with AlreadyLoaded as looked up when
				// that item is handled.
				case 1136:
					temp_1 = env.lookupVariable(SymbolConstants.MapSegment).apply(new RuleClosure3(2, env, globals).crossCons(env.lookupVariable(SymbolConstants.Includes).crossCons(((Flowable)Compound.nil))), ((Flowable)null), globals);
					break;
				case 1133:
					temp_1 = Globals.TRUE;
					break;
				case 1134:
					temp_1 = Globals.FALSE;
					break;
				case 1131:
					temp_1 = env.lookupVariable(SymbolConstants.TypeKeyword);
					break;
				// The other branch, 1131, only reads TypeKeyword, so CalcType runs only on the
				// path that reaches this case, and its result is stored for later calls.
				case 1132:
					temp_1 = env.setVariable(SymbolConstants.TypeKeyword, env.lookupVariable(SymbolConstants.CalcType).apply(((Compound)Compound.nil), ((Flowable)null), globals));
					break;
			}
			return temp_1;
		}

		/// <summary>
		/// Accepts exactly one argument and binds it to Sco only if AMHelper.isType reports it as a
		/// Scope; a wrong type, no argument, or two or more arguments give the empty stream, which
		/// makes apply fall back.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
			Frame frame_0 = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				if (AMHelper.isType(SymbolConstants.Scope, exp.car, env, globals)) frame_0 = frame_0.addBinding(new Binding(SymbolConstants.Sco, (Flowable)exp.car)); else return KStream.theEmptyStream;
				return frame_0;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Body of closure 3: saves the current IncludedFile as TmpFile, replaces IncludedFile with
		/// its resolved form, then tests the resolved head against four suffix shapes and runs the
		/// setup block through the 1148/1147 branch pair.
		/// </summary>
		public Flowable RunProgram(Environment env, Globals globals) {
			((Sexp)env.defineVariable(SymbolConstants.TmpFile, env.lookupVariable(SymbolConstants.IncludedFile))).forceAllSolutions();
			// TmpFile must be defined before this assignment, since afterwards only TmpFile still
			// holds the unresolved value that ExecuteSetupBlock passes on.
			env.setVariable(SymbolConstants.IncludedFile, ResolveEnvironment(env, globals)).forceAllSolutions();
			// CheckHeadMatches returns TRUE or FALSE in both of its branches, so the branch pair
			// always has a value to dispatch on; the outcome is forced and discarded.
			CheckHeadMatches(env, globals).flatmap(new ifinternalfunction(1148, 1147, this, env, globals)).forceAllSolutions();
			// The closure's own result comes from calling EmptyMarker with no arguments, not from
			// the setup block.
			return env.lookupVariable(SymbolConstants.EmptyMarker).apply(((Compound)Compound.nil), ((Flowable)null), globals);
		}

		/// <summary>
		/// Reports whether the head of IncludedFile matches any of four prefix-plus-suffix shapes;
		/// the frame from a match is thrown away, so only the yes/no answer is used.
		/// </summary>
		public Flowable CheckHeadMatches(Environment env, Globals globals) {
			Sexp exp = env.lookupVariable(SymbolConstants.IncludedFile).getHead();
			Flowable r = null;
			Frame frame_0 = PairFrame.nil;
			if ((r = MatchSexpWithFrame(exp, frame_0, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;  else {
				r = PairFrame.nil;
				return Globals.FALSE;
			}
		}

		/// <summary>
		/// Builds the alternatives lazily: the S-bound five-character suffix first, then through
		/// promise labels 12, 11 and 10 the S0 four-character suffix, the S1 five-character suffix
		/// and the S2 four-character suffix, merged by interleave.
		/// </summary>
		public Flowable MatchSexpWithFrame(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Frame frame_0 = cframe;
			Flowable r = null;
			r = MatchStringAtomSequence(exp, cframe, env, globals);
			return r.interleave(new GenericPromise(this, 12, new object[]{exp, frame_0, env, globals}));
		}

		/// <summary>
		/// These three wrappers are the entry points reached from call labels 10, 11 and 12; each
		/// only forwards to its string matcher.
		/// </summary>
		public Flowable TryMatchAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
			return MatchStringAtom(exp, cframe, env, globals);
		}

		public Flowable TryMatchCompoundAlt(Sexp exp, Frame cframe, Environment env, Globals globals) {
			return MatchStringAtomAlt(exp, cframe, env, globals);
		}

		public Flowable TryMatchFivePart(Sexp exp, Frame cframe, Environment env, Globals globals) {
			return MatchStringAtomFifth(exp, cframe, env, globals);
		}

		/// <summary>
		/// Only a StringAtom can match; it is turned into a list of characters so the segment
		/// search can walk it one cell at a time, and any other expression gives the empty stream.
		/// </summary>
		public Flowable MatchStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (exp is StringAtom) {
				return MatchSegmentList(((StringAtom)exp).toCharList(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable MatchSegmentList(Compound exp, Frame cframe, Environment env, Globals globals) {
			return MatchSegmentBody(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Searches for a split of the character list into a prefix, bound to S2 as a segment, and
		/// a suffix that MatchQuadPattern accepts. The segment runs from iseg up to the current
		/// cell and grows as setEnd moves its end. For a six-character list, cells 0 and 1 leave
		/// suffixes of length 6 and 5 and fail; at cell 2 the suffix has length 4, and if its
		/// characters match, S2 spans the first two characters.
		/// </summary>
		public Flowable MatchSegmentBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame frame_0 = cframe;
			Flowable r = null;
			SegmentAtom seatom_0 = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolConstants.S2, (Flowable)seatom_0));
			// On a hit the loop stops, so the SegmentAtom inside the returned frame is not moved
			// again; further splits come from promise 9, which restarts one cell later with the
			// original frame and a fresh segment.
			for (; exp != Compound.nil; exp = exp.cdr, seatom_0.setEnd(exp)) if ((r = MatchQuadPattern(exp, cframe, env, globals)) != KStream.theEmptyStream) return r.interleave(new GenericPromise(this, 9, new object[]{exp, iseg, frame_0, env, globals}));
			// Reached only when no cell matched: the suffix is now empty, which a fixed-length
			// pattern rejects.
			return MatchQuadPattern(exp, cframe, env, globals);
		}

		/// <summary>
		/// Accepts only a suffix of exactly four characters equal, in order, to the four markers,
		/// so at most one split point per string can succeed; it adds no bindings and returns the
		/// frame it was given.
		/// </summary>
		public Flowable MatchQuadPattern(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp.Length() == 4) if (!exp.car.equalp(Markers.m12022)) return KStream.theEmptyStream;  else {
				exp = exp.cdr;
				if (!exp.car.equalp(Markers.m12118)) return KStream.theEmptyStream;  else {
					exp = exp.cdr;
					if (!exp.car.equalp(Markers.z112119)) return KStream.theEmptyStream;  else {
						exp = exp.cdr;
						if (!exp.car.equalp(Markers.m12120)) return KStream.theEmptyStream;  else {
							exp = exp.cdr;
							return cframe;
						}
					}
				}
			}
			else return KStream.theEmptyStream;
		}

		public Flowable MatchStringAtomAlt(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (exp is StringAtom) {
				return MatchSegmentAltList(((StringAtom)exp).toCharList(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable MatchSegmentAltList(Compound exp, Frame cframe, Environment env, Globals globals) {
			return MatchSegmentAltBody(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Same search as MatchSegmentBody, but binds the prefix to S1 and tests each suffix with
		/// MatchFivePattern; promise 8 resumes it one cell later.
		/// </summary>
		public Flowable MatchSegmentAltBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame frame_0 = cframe;
			Flowable r = null;
			SegmentAtom seatom_0 = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolConstants.S1, (Flowable)seatom_0));
			for (; exp != Compound.nil; exp = exp.cdr, seatom_0.setEnd(exp)) if ((r = MatchFivePattern(exp, cframe, env, globals)) != KStream.theEmptyStream) return r.interleave(new GenericPromise(this, 8, new object[]{exp, iseg, frame_0, env, globals}));
			return MatchFivePattern(exp, cframe, env, globals);
		}

		/// <summary>
		/// Exactly five characters: the four that MatchFourPartSequence accepts, followed by
		/// z112057.
		/// </summary>
		public Flowable MatchFivePattern(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp.Length() == 5) if (!exp.car.equalp(Markers.m12022)) return KStream.theEmptyStream;  else {
				exp = exp.cdr;
				if (!exp.car.equalp(Markers.m12034)) return KStream.theEmptyStream;  else {
					exp = exp.cdr;
					if (!exp.car.equalp(Markers.m12036)) return KStream.theEmptyStream;  else {
						exp = exp.cdr;
						if (!exp.car.equalp(Markers.m12034)) return KStream.theEmptyStream;  else {
							exp = exp.cdr;
							if (!exp.car.equalp(Markers.z112057)) return KStream.theEmptyStream;  else {
								exp = exp.cdr;
								return cframe;
							}
						}
					}
				}
			}
			else return KStream.theEmptyStream;
		}

		public Flowable MatchStringAtomFifth(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (exp is StringAtom) {
				return MatchSegmentFifthList(((StringAtom)exp).toCharList(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable MatchSegmentFifthList(Compound exp, Frame cframe, Environment env, Globals globals) {
			return MatchSegmentFifthBody(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds the prefix to S0 and tests four-character suffixes with MatchFourPartSequence;
		/// promise 7 resumes it one cell later.
		/// </summary>
		public Flowable MatchSegmentFifthBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame frame_0 = cframe;
			Flowable r = null;
			SegmentAtom seatom_0 = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolConstants.S0, (Flowable)seatom_0));
			for (; exp != Compound.nil; exp = exp.cdr, seatom_0.setEnd(exp)) if ((r = MatchFourPartSequence(exp, cframe, env, globals)) != KStream.theEmptyStream) return r.interleave(new GenericPromise(this, 7, new object[]{exp, iseg, frame_0, env, globals}));
			return MatchFourPartSequence(exp, cframe, env, globals);
		}

		/// <summary>
		/// Exactly four characters, the same four that open the five-character patterns.
		/// </summary>
		public Flowable MatchFourPartSequence(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp.Length() == 4) if (!exp.car.equalp(Markers.m12022)) return KStream.theEmptyStream;  else {
				exp = exp.cdr;
				if (!exp.car.equalp(Markers.m12034)) return KStream.theEmptyStream;  else {
					exp = exp.cdr;
					if (!exp.car.equalp(Markers.m12036)) return KStream.theEmptyStream;  else {
						exp = exp.cdr;
						if (!exp.car.equalp(Markers.m12034)) return KStream.theEmptyStream;  else {
							exp = exp.cdr;
							return cframe;
						}
					}
				}
			}
			else return KStream.theEmptyStream;
		}

		public Flowable MatchStringAtomSequence(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (exp is StringAtom) {
				return MatchSegmentSequenceList(((StringAtom)exp).toCharList(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable MatchSegmentSequenceList(Compound exp, Frame cframe, Environment env, Globals globals) {
			return MatchSegmentSequenceBody(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// First alternative tried by MatchSexpWithFrame; binds the prefix to S and resumes through
		/// promise 6.
		/// </summary>
		public Flowable MatchSegmentSequenceBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame frame_0 = cframe;
			Flowable r = null;
			SegmentAtom seatom_0 = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolConstants.S, (Flowable)seatom_0));
			for (; exp != Compound.nil; exp = exp.cdr, seatom_0.setEnd(exp)) if ((r = MatchFiveAltPattern(exp, cframe, env, globals)) != KStream.theEmptyStream) return r.interleave(new GenericPromise(this, 6, new object[]{exp, iseg, frame_0, env, globals}));
			return MatchFiveAltPattern(exp, cframe, env, globals);
		}

		/// <summary>
		/// Exactly five characters, a sequence different from the other suffix patterns but
		/// starting with the shared m12022.
		/// </summary>
		public Flowable MatchFiveAltPattern(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp.Length() == 5) if (!exp.car.equalp(Markers.m12022)) return KStream.theEmptyStream;  else {
				exp = exp.cdr;
				if (!exp.car.equalp(Markers.m12080)) return KStream.theEmptyStream;  else {
					exp = exp.cdr;
					if (!exp.car.equalp(Markers.z112029)) return KStream.theEmptyStream;  else {
						exp = exp.cdr;
						if (!exp.car.equalp(Markers.m12034)) return KStream.theEmptyStream;  else {
							exp = exp.cdr;
							if (!exp.car.equalp(Markers.z112081)) return KStream.theEmptyStream;  else {
								exp = exp.cdr;
								return cframe;
							}
						}
					}
				}
			}
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Runs AddIncludesSymbols on the StSymbol value with the unresolved TmpFile and forces it,
		/// so that step is finished before ImportIncludedFiles is called with TmpFile and a fresh
		/// Segment value.
		/// </summary>
		public Flowable ExecuteSetupBlock(Environment env, Globals globals) {
			MUtils.the_sexecuting(SymbolConstants.AddIncludesSymbols, env.lookupVariable(SymbolConstants.StSymbol)).apply(env.lookupVariable(SymbolConstants.TmpFile).crossCons(((Flowable)Compound.nil)), ((Flowable)null), globals).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.ImportIncludedFiles).apply(env.lookupVariable(SymbolConstants.TmpFile).crossCons(env.lookupVariable(SymbolConstants.Segment).apply(((Compound)Compound.nil), ((Flowable)null), globals).crossCons(((Flowable)Compound.nil))), ((Flowable)null), globals);
		}

		/// <summary>
		/// Rewrites the head of IncludedFile: a name matching one of three prefix shapes is kept as
		/// is, a name ending in one of two suffix shapes is rebuilt from its prefix, and anything
		/// else, including a non-string, is kept unchanged.
		/// </summary>
		public Flowable ResolveEnvironment(Environment env, Globals globals) {
			Sexp exp = env.lookupVariable(SymbolConstants.IncludedFile).getHead();
			Flowable r = null;
			Frame frame_0 = PairFrame.nil;
			if ((r = TryMatchSexpSequence(exp, frame_0, env, globals)) != KStream.theEmptyStream) {
				// Only the first solution's frame is adjoined, and its bindings (Letter, Path or
				// Url) are not used by the returned value.
				env = env.adjoin((Frame)r.getHead());
				return env.lookupVariable(SymbolConstants.IncludedFile);
			}
			else if ((r = ResolveAlternateEnvironment(exp, frame_0, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame)r.getHead());
				// The S0 prefix is appended to an empty list to form StringType's arguments, and
				// m12074 is appended to the resulting string, so the matched suffix is replaced.
				return env.lookupVariable(SymbolConstants.StringAppend).apply(env.lookupVariable(SymbolConstants.StringType).apply(env.lookupVariable(SymbolConstants.S0).crossAppend(((Flowable)Compound.nil)), ((Flowable)null), globals).crossCons(Markers.m12074.crossCons(((Flowable)Compound.nil))), ((Flowable)null), globals);
			}
			else {
				// No shape matched: the empty frame is adjoined and IncludedFile is returned as it
				// was.
				r = PairFrame.nil;
				env = env.adjoin((Frame)r.getHead());
				return env.lookupVariable(SymbolConstants.IncludedFile);
			}
		}

		/// <summary>
		/// Tries the four-character suffix first and, through promise 5, the five-character one;
		/// both bind the prefix to S0, which ResolveEnvironment reads.
		/// </summary>
		public Flowable ResolveAlternateEnvironment(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Frame frame_0 = cframe;
			Flowable r = null;
			r = TryMatchStringList(exp, cframe, env, globals);
			return r.interleave(new GenericPromise(this, 5, new object[]{exp, frame_0, env, globals}));
		}

		public Flowable TryMatchSexpAlt(Sexp exp, Frame cframe, Environment env, Globals globals) {
			return MatchStringAtomFiveAlt(exp, cframe, env, globals);
		}

		public Flowable MatchStringAtomFiveAlt(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (exp is StringAtom) {
				return MatchSegmentFiveAltList(((StringAtom)exp).toCharList(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable MatchSegmentFiveAltList(Compound exp, Frame cframe, Environment env, Globals globals) {
			return MatchSegmentFiveBody(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Same search as MatchSegmentListPattern with MatchFiveArgPattern as the suffix test;
		/// promise 4 resumes it one cell later.
		/// </summary>
		public Flowable MatchSegmentFiveBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame frame_0 = cframe;
			Flowable r = null;
			SegmentAtom seatom_0 = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolConstants.S0, (Flowable)seatom_0));
			for (; exp != Compound.nil; exp = exp.cdr, seatom_0.setEnd(exp)) if ((r = MatchFiveArgPattern(exp, cframe, env, globals)) != KStream.theEmptyStream) return r.interleave(new GenericPromise(this, 4, new object[]{exp, iseg, frame_0, env, globals}));
			return MatchFiveArgPattern(exp, cframe, env, globals);
		}

		/// <summary>
		/// Accepts the same five characters as MatchFivePattern.
		/// </summary>
		public Flowable MatchFiveArgPattern(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp.Length() == 5) if (!exp.car.equalp(Markers.m12022)) return KStream.theEmptyStream;  else {
				exp = exp.cdr;
				if (!exp.car.equalp(Markers.m12034)) return KStream.theEmptyStream;  else {
					exp = exp.cdr;
					if (!exp.car.equalp(Markers.m12036)) return KStream.theEmptyStream;  else {
						exp = exp.cdr;
						if (!exp.car.equalp(Markers.m12034)) return KStream.theEmptyStream;  else {
							exp = exp.cdr;
							if (!exp.car.equalp(Markers.z112057)) return KStream.theEmptyStream;  else {
								exp = exp.cdr;
								return cframe;
							}
						}
					}
				}
			}
			else return KStream.theEmptyStream;
		}

		public Flowable TryMatchStringList(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (exp is StringAtom) {
				return MatchStringListPattern(((StringAtom)exp).toCharList(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable MatchStringListPattern(Compound exp, Frame cframe, Environment env, Globals globals) {
			return MatchSegmentListPattern(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds the prefix before a four-character suffix to S0. For a seven-character name whose
		/// last four match, cells 0 to 2 fail on length, cell 3 succeeds and S0 holds the first
		/// three characters; promise 3 then restarts at cell 4, where every later suffix is too
		/// short.
		/// </summary>
		public Flowable MatchSegmentListPattern(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame frame_0 = cframe;
			Flowable r = null;
			SegmentAtom seatom_0 = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolConstants.S0, (Flowable)seatom_0));
			for (; exp != Compound.nil; exp = exp.cdr, seatom_0.setEnd(exp)) if ((r = MatchFourArgPattern(exp, cframe, env, globals)) != KStream.theEmptyStream) return r.interleave(new GenericPromise(this, 3, new object[]{exp, iseg, frame_0, env, globals}));
			return MatchFourArgPattern(exp, cframe, env, globals);
		}

		/// <summary>
		/// Accepts the same four characters as MatchFourPartSequence.
		/// </summary>
		public Flowable MatchFourArgPattern(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp.Length() == 4) if (!exp.car.equalp(Markers.m12022)) return KStream.theEmptyStream;  else {
				exp = exp.cdr;
				if (!exp.car.equalp(Markers.m12034)) return KStream.theEmptyStream;  else {
					exp = exp.cdr;
					if (!exp.car.equalp(Markers.m12036)) return KStream.theEmptyStream;  else {
						exp = exp.cdr;
						if (!exp.car.equalp(Markers.m12034)) return KStream.theEmptyStream;  else {
							exp = exp.cdr;
							return cframe;
						}
					}
				}
			}
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Three prefix shapes, tried lazily: MatchSexpLoop first, then through promise 2
		/// MatchSexpOne, then through promise 1 TryMatchSexpAltTwo; each binds the text after its
		/// fixed prefix, and ResolveEnvironment only tests for a match.
		/// </summary>
		public Flowable TryMatchSexpSequence(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Frame frame_0 = cframe;
			Flowable r = null;
			r = MatchSexpLoop(exp, cframe, env, globals);
			return r.interleave(new GenericPromise(this, 2, new object[]{exp, frame_0, env, globals}));
		}

		public Flowable TryMatchSexpAltTwo(Sexp exp, Frame cframe, Environment env, Globals globals) {
			return MatchStringAtomOne(exp, cframe, env, globals);
		}

		public Flowable MatchSexpOne(Sexp exp, Frame cframe, Environment env, Globals globals) {
			return MatchSexpSymbol(exp, cframe, env, globals);
		}

		public Flowable MatchStringAtomOne(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (exp is StringAtom) {
				return MatchWithSymbolsSkip(((StringAtom)exp).toCharList(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Requires m12036, z112035, z112035, m12034 at the start, then hands the rest to
		/// MatchSequenceLoop; a string shorter than four characters fails at a nil check.
		/// </summary>
		public Flowable MatchWithSymbolsSkip(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil && exp.car.equalp(Markers.m12036)) exp = exp.cdr;  else return KStream.theEmptyStream;
			if (exp != Compound.nil && exp.car.equalp(Markers.z112035)) exp = exp.cdr;  else return KStream.theEmptyStream;
			if (exp != Compound.nil && exp.car.equalp(Markers.z112035)) exp = exp.cdr;  else return KStream.theEmptyStream;
			if (exp != Compound.nil && exp.car.equalp(Markers.m12034)) exp = exp.cdr;  else return KStream.theEmptyStream;
			return MatchSequenceLoop(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Skips a run of zero or more z112029 characters, then requires MatchFourSymbolList on
		/// what follows. With z112029, z112029, then the three characters MatchFourSymbolList
		/// needs, then x, y, two are skipped and Url is bound to x, y.
		/// </summary>
		public Flowable MatchSequenceLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Flowable r = null;
			Frame frame_0 = cframe;
			while (exp != Compound.nil) if ((r = MatchSymbolEntry(exp.car, frame_0, env, globals)) != KStream.theEmptyStream) {
				exp = exp.cdr;
				// MatchSymbolEntry returns the frame itself, a single solution, so the loop
				// carries it forward.
				if (r.isSingletonStream()) frame_0 = (Frame)r.getHead();  else {
					// If a step yields several frames, the rest of the list is matched once per
					// frame through label 0 of call, which re-enters this loop with that frame.
					return ((Flowable)r).flatmap(new GenericInternalFunction(this, 0, new object[]{exp, iseg, env, globals}));
				}
			}
			else return MatchFourSymbolList(exp, cframe, env, globals);
			// The list ran out inside the run; MatchFourSymbolList then fails on the empty list.
			return MatchFourSymbolList(exp, cframe, env, globals);
		}

		public Flowable MatchSymbolEntry(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (!exp.equalp(Markers.z112029)) return KStream.theEmptyStream;  else return cframe;
		}

		/// <summary>
		/// Needs m12016, z112031, z112031 next; everything after them becomes the Url segment.
		/// </summary>
		public Flowable MatchFourSymbolList(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil && exp.car.equalp(Markers.m12016)) exp = exp.cdr;  else return KStream.theEmptyStream;
			if (exp != Compound.nil && exp.car.equalp(Markers.z112031)) exp = exp.cdr;  else return KStream.theEmptyStream;
			if (exp != Compound.nil && exp.car.equalp(Markers.z112031)) exp = exp.cdr;  else return KStream.theEmptyStream;
			return BindRestSegment(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds Url to the span from the current cell to the end of the list, which may be empty.
		/// </summary>
		public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding(new Binding(SymbolConstants.Url, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		public Flowable MatchSexpSymbol(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (exp is StringAtom) {
				return MatchSymbolQuad(((StringAtom)exp).toCharList(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Second prefix shape: three z112023 then m12022, with the rest bound to Url.
		/// </summary>
		public Flowable MatchSymbolQuad(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil && exp.car.equalp(Markers.z112023)) exp = exp.cdr;  else return KStream.theEmptyStream;
			if (exp != Compound.nil && exp.car.equalp(Markers.z112023)) exp = exp.cdr;  else return KStream.theEmptyStream;
			if (exp != Compound.nil && exp.car.equalp(Markers.z112023)) exp = exp.cdr;  else return KStream.theEmptyStream;
			if (exp != Compound.nil && exp.car.equalp(Markers.m12022)) exp = exp.cdr;  else return KStream.theEmptyStream;
			return BindRestSegmentAlt(exp, exp, cframe, env, globals);
		}

		public Flowable BindRestSegmentAlt(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding(new Binding(SymbolConstants.Url, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		public Flowable MatchSexpLoop(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (exp is StringAtom) {
				return MatchPairSymbols(((StringAtom)exp).toCharList(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// First prefix shape: any first character, bound to Letter, then m12016, with the rest
		/// bound to Path. For a string whose second character is m12016, Letter holds the first
		/// character and Path everything from the third; a one-character string fails at the m12016
		/// check.
		/// </summary>
		public Flowable MatchPairSymbols(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil) {
				cframe = cframe.addBinding(new Binding(SymbolConstants.Letter, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else return KStream.theEmptyStream;
			if (exp != Compound.nil && exp.car.equalp(Markers.m12016)) exp = exp.cdr;  else return KStream.theEmptyStream;
			return BindSegmentTail(exp, exp, cframe, env, globals);
		}

		public Flowable BindSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding(new Binding(SymbolConstants.Path, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		/// <summary>
		/// Closure 1 takes exactly two arguments, bound in order to File and AlreadyLoaded; any
		/// other count gives the empty stream.
		/// </summary>
		public Flowable BindPairVariables(Compound exp, Environment env, Globals globals) {
			Frame frame_0 = PairFrame.nil;
			if (exp.Length() == 2) {
				frame_0 = frame_0.addBinding(new Binding(SymbolConstants.File, (Flowable)exp.car));
				exp = exp.cdr;
				frame_0 = frame_0.addBinding(new Binding(SymbolConstants.AlreadyLoaded, (Flowable)exp.car));
				exp = exp.cdr;
				return frame_0;
			}
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Body of closure 1: replaces File with FixIncludePath's result for CurrentFileName and
		/// File, derives FileName from it with GetHash and MapAstNames, then branches on IsString
		/// and SegmentIncludes to return nil or continue with ExecuteRecursiveRule.
		/// </summary>
		public Flowable ExecuteSeqRule(Environment env, Globals globals) {
			// File is reassigned before FileName is defined because GetHash reads the updated
			// File.
			env.setVariable(SymbolConstants.File, env.lookupVariable(SymbolConstants.FixIncludePath).apply(env.lookupVariable(SymbolConstants.CurrentFileName).crossCons(env.lookupVariable(SymbolConstants.File).crossCons(((Flowable)Compound.nil))), ((Flowable)null), globals)).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolConstants.FileName, env.lookupVariable(SymbolConstants.GetHash).apply(env.lookupVariable(SymbolConstants.File).crossCons(env.lookupVariable(SymbolConstants.MapAstNames).crossCons(((Flowable)Compound.nil))), ((Flowable)null), globals))).forceAllSolutions();
			// Two chained branch pairs: 1144/1143 dispatches on IsString, and its result is
			// dispatched to 1146, which gives nil, or 1145, which runs ExecuteRecursiveRule.
			return env.lookupVariable(SymbolConstants.IsString).apply(env.lookupVariable(SymbolConstants.FileName).crossCons(((Flowable)Compound.nil)), ((Flowable)null), globals).flatmap(new ifinternalfunction(1144, 1143, this, env, globals)).flatmap(new ifinternalfunction(1146, 1145, this, env, globals));
		}

		/// <summary>
		/// Records FileName in AlreadyLoaded with ConsSegment first, so closures created below read
		/// the extended list; then defines Includes from StSymbol's GetFilesIncluded for File, maps
		/// closure 2 over it, and finally runs a three-pair chain that may import FileName through
		/// ExecuteListRule.
		/// </summary>
		public Flowable ExecuteRecursiveRule(Environment env, Globals globals) {
			env.setVariable(SymbolConstants.AlreadyLoaded, env.lookupVariable(SymbolConstants.ConsSegment).apply(env.lookupVariable(SymbolConstants.FileName).crossCons(env.lookupVariable(SymbolConstants.AlreadyLoaded).crossCons(((Flowable)Compound.nil))), ((Flowable)null), globals)).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolConstants.Includes, MUtils.the_sexecuting(SymbolConstants.GetFilesIncluded, env.lookupVariable(SymbolConstants.StSymbol)).apply(env.lookupVariable(SymbolConstants.File).crossCons(((Flowable)Compound.nil)), ((Flowable)null), globals))).forceAllSolutions();
			// The IsNull test goes through 1134/1133 and 1136/1135; only the 1136 body maps
			// closure 2 over Includes, and this whole step is forced before FileName is tested.
			env.lookupVariable(SymbolConstants.IsNull).apply(env.lookupVariable(SymbolConstants.Includes).crossCons(((Flowable)Compound.nil)), ((Flowable)null), globals).flatmap(new ifinternalfunction(1134, 1133, this, env, globals)).flatmap(new ifinternalfunction(1136, 1135, this, env, globals)).forceAllSolutions();
			// Chains IsNull on FileName, then IsString on FileName via 1140, then ExecuteListRule
			// via 1142; the other label of each pair gives a TRUE or FALSE constant.
			return env.lookupVariable(SymbolConstants.IsNull).apply(env.lookupVariable(SymbolConstants.FileName).crossCons(((Flowable)Compound.nil)), ((Flowable)null), globals).flatmap(new ifinternalfunction(1138, 1137, this, env, globals)).flatmap(new ifinternalfunction(1140, 1139, this, env, globals)).flatmap(new ifinternalfunction(1142, 1141, this, env, globals));
		}

		/// <summary>
		/// Appends z112003 to FileName, stores it, and passes the new FileName with StSymbol to the
		/// ImportFile method of the TyperApi value.
		/// </summary>
		public Flowable ExecuteListRule(Environment env, Globals globals) {
			env.setVariable(SymbolConstants.FileName, env.lookupVariable(SymbolConstants.StringAppend).apply(env.lookupVariable(SymbolConstants.FileName).crossCons(Markers.z112003.crossCons(((Flowable)Compound.nil))), ((Flowable)null), globals)).forceAllSolutions();
			return MUtils.the_sexecuting(SymbolConstants.ImportFile, env.lookupVariable(SymbolConstants.TyperApi)).apply(env.lookupVariable(SymbolConstants.FileName).crossCons(env.lookupVariable(SymbolConstants.StSymbol).crossCons(((Flowable)Compound.nil))), ((Flowable)null), globals);
		}

		/// <summary>
		/// Closure 2 takes exactly one argument, bound to XVariable with no type test.
		/// </summary>
		public Flowable MatchSinglePair(Compound exp, Environment env, Globals globals) {
			Frame frame_0 = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				frame_0 = frame_0.addBinding(new Binding(SymbolConstants.XVariable, (Flowable)exp.car));
				return frame_0;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Body of closure 2: calls ImportIncludedFiles on the item and the AlreadyLoaded list
		/// visible in the captured environment.
		/// </summary>
		public Flowable ExecuteSingleRule(Environment env, Globals globals) {
			return env.lookupVariable(SymbolConstants.ImportIncludedFiles).apply(env.lookupVariable(SymbolConstants.XVariable).crossCons(env.lookupVariable(SymbolConstants.AlreadyLoaded).crossCons(((Flowable)Compound.nil))), ((Flowable)null), globals);
		}

		/// <summary>
		/// Body of closure 0: branches on IsNull of TypeKeyword through 1132/1131, so TypeKeyword
		/// is either computed and stored or read as is.
		/// </summary>
		public Flowable ExecuteMatchRule(Environment env, Globals globals) {
			return env.lookupVariable(SymbolConstants.IsNull).apply(env.lookupVariable(SymbolConstants.TypeKeyword).crossCons(((Flowable)Compound.nil)), ((Flowable)null), globals).flatmap(new ifinternalfunction(1132, 1131, this, env, globals));
		}

		/// <summary>
		/// Continuation dispatcher for the GenericPromise and GenericInternalFunction objects
		/// created in this class; state holds the arguments saved at creation, and arg is used only
		/// by label 0, where it is the frame from the previous step.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable temp_3 = null;
			switch (label) {
				case 0:
					temp_3 = MatchSequenceLoop((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
					break;
				case 1:
					temp_3 = TryMatchSexpAltTwo((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					break;
				// Labels 2, 11 and 12 run one alternative and interleave it with the next one's
				// promise; labels 1, 5 and 10 are the last alternatives of their chains.
				case 2:
					temp_3 = MatchSexpOne((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave(new GenericPromise(this, 1, new object[]{state[0], state[1], state[2], state[3]}));
					break;
				// Labels 3, 4, 6, 7, 8 and 9 resume a segment search one cell after the saved
				// position with the frame from before the prefix was bound, which extends the
				// prefix by one character.
				case 3:
					temp_3 = MatchSegmentListPattern(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 4:
					temp_3 = MatchSegmentFiveBody(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 5:
					temp_3 = TryMatchSexpAlt((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					break;
				case 6:
					temp_3 = MatchSegmentSequenceBody(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 7:
					temp_3 = MatchSegmentFifthBody(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 8:
					temp_3 = MatchSegmentAltBody(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 9:
					temp_3 = MatchSegmentBody(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 10:
					temp_3 = TryMatchAtom((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					break;
				case 11:
					temp_3 = TryMatchCompoundAlt((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave(new GenericPromise(this, 10, new object[]{state[0], state[1], state[2], state[3]}));
					break;
				case 12:
					temp_3 = TryMatchFivePart((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave(new GenericPromise(this, 11, new object[]{state[0], state[1], state[2], state[3]}));
					break;
			}
			return temp_3;
		}

		/// <summary>
		/// Selects which of the four rule bodies apply runs; set once by the constructor.
		/// </summary>
		int closureid = 0;

		/// <summary>
		/// The environment is handed to the base class, and apply later extends it with each
		/// match's frame; globals is not stored.
		/// </summary>
		public RuleClosure3(int cid, Environment env, Globals globals):base(env){
			closureid = cid;
		}

		/// <summary>
		/// Matches args with the selected closure's pattern and, on success, runs its body in env
		/// extended by the first frame; closure 0 accepts only an empty argument list.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable ev_clo = null;
			Flowable temp_2 = null;
			switch (closureid) {
				case 2: {
					temp_2 = MatchSinglePair(args, env, globals);
					if (temp_2 != KStream.theEmptyStream) ev_clo = ExecuteSingleRule(env.adjoin((Frame)temp_2.getHead()), globals);  else ev_clo = KStream.theEmptyStream;
					break;
				}
				case 3: {
					temp_2 = MatchSingleArgument(args, env, globals);
					if (temp_2 != KStream.theEmptyStream) ev_clo = RunProgram(env.adjoin((Frame)temp_2.getHead()), globals);  else ev_clo = KStream.theEmptyStream;
					break;
				}
				case 1: {
					temp_2 = BindPairVariables(args, env, globals);
					if (temp_2 != KStream.theEmptyStream) ev_clo = ExecuteSeqRule(env.adjoin((Frame)temp_2.getHead()), globals);  else ev_clo = KStream.theEmptyStream;
					break;
				}
				case 0: {
					if (args == Compound.nil) {
						temp_2 = PairFrame.nil;
						ev_clo = ExecuteMatchRule(env.adjoin((Frame)temp_2.getHead()), globals);
					}
					else temp_2 = KStream.theEmptyStream;
					break;
				}
			}
			// On a failed match, a CallXOperator marker gives the empty stream, any other symbol
			// is returned itself, and anything else raises OutOfTheLanguageException.
			if (temp_2 == KStream.theEmptyStream) if (exp == SymbolConstants.CallXOperator) ev_clo = KStream.theEmptyStream;  else if (exp is SymbolAtom) ev_clo = exp;  else throw new OutOfTheLanguageException(exp);
			return ev_clo;
		}
	}
}
