/*
 * Implements five rules, chosen by a numeric id, that probe indexed names and keep a bag of pairs
 * that each hold a name and a number. apply binds the call's arguments into a frame by pattern
 * matching. On a match it extends the closure environment with that frame and runs the rule body;
 * otherwise it falls back on the calling expression. Matching is written as lazy Flowable streams:
 * segment splits, digit tests and continuations are resumed through numbered GenericPromise and
 * GenericInternalFunction labels that call routes back into these methods. ifmethod serves the
 * labels of the two-way branches on InsideFunction. NotFound throws raised while probing names are
 * caught both when the body first runs and when later stream tails are forced.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Ofx_Wbst_mtq {
	/// <summary>
	/// One closure class serves all five rules; the id given at construction fixes which argument
	/// pattern apply checks and which body it runs.
	/// </summary>
	[System.Serializable]
	public class RuleClosure : ClosureAtom {

		#region Local Variables
		/// <summary>
		/// Selects the rule in apply: 0 prepends a pair, 1 replaces a pair's number, 2 splits a
		/// string into prefix and trailing digits, 3 probes indexed names, and 4 registers a probed
		/// name.
		/// </summary>
		private int closureid = 0;
		#endregion

		#region Constructors
		/// <summary>
		/// Stores only the id and the environment; every rule body later reads its variables
		/// through this env after adjoining the argument frame to it.
		/// </summary>
		public RuleClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid;
		}
		#endregion

		#region Apply
		/// <summary>
		/// Each case first builds the argument frame, or KStream.theEmptyStream when the arguments
		/// do not fit. An id outside 0–4 leaves both xenv and result null, so apply returns null.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable xenv = null;
			switch(closureid) {
			case 4:
				// Rule 4 takes exactly one argument, bound to X. Its body reads Name, Index,
				// NewName and Type from the closure env, which HandleThrow supplies.
				xenv = BindSingleArgument(args, env, globals);
				if(xenv != KStream.theEmptyStream)
					result = RunQuery(env . adjoin((Frame) xenv.getHead()), globals);
				break;
			case 3:
				// Rule 3 takes exactly three arguments, bound to Name, Index and Type, and then
				// runs the guarded probe.
				xenv = BindThreeArguments(args, env, globals);
				if(xenv != KStream.theEmptyStream)
					result = AssertRules(env . adjoin((Frame) xenv.getHead()), globals);
				break;
			case 2:
				// Rule 2 may yield several frames, one per split of the string into a prefix and
				// all-digit tail. For "x12" the frames are (S1 "x", Digits "12") and then (S1
				// "x1", Digits "2").
				xenv = SolveSequence(args, env, globals);
				if(xenv != KStream.theEmptyStream) {
					// Outside a CallXOperatorSymbol call, only the first frame is used; for "x12"
					// that is S1 "x" with Digits "12".
					if (exp != RuleSymbols.CallXOperatorSymbol) {
						result = BuildGoalQuery(env . adjoin((Frame) xenv.getHead()), globals);
					}else {
						// With CallXOperatorSymbol every frame is run, label 26 adjoining each to
						// env before BuildGoalQuery.
						result = xenv.flatmap(new GenericInternalFunction(this, 26, new object[]{globals}));
					}
				}
				break;
			case 1:
				// Rule 1 needs (Name NewNumber Bag(...)), where the bag holds an Epair whose first
				// item equals Name; the match splits the bag around that pair.
				xenv = BindHeadAndBody(args, env, globals);
				if(xenv != KStream.theEmptyStream) {
					if (exp != RuleSymbols.CallXOperatorSymbol) {
						result = ContinueAssertion(env . adjoin((Frame) xenv.getHead()), globals);
					}else {
						result = xenv.flatmap(new GenericInternalFunction(this, 3, new object[]{globals}));
					}
				}
				break;
			case 0:
				// Rule 0 needs (Name NewNumber Bag(...)) with any bag contents; the match always
				// gives one frame when the shape fits.
				xenv = BindPairAndGoal(args, env, globals);
				if(xenv != KStream.theEmptyStream) {
					if (exp != RuleSymbols.CallXOperatorSymbol) {
						result = ContinueRule(env . adjoin((Frame) xenv.getHead()), globals);
					}else {
						result = xenv.flatmap(new GenericInternalFunction(this, 0, new object[]{globals}));
					}
				}
				break;
			};
			
			// Fallback when the arguments fail: a CallXOperatorSymbol call gives an empty stream,
			// any other symbol is returned unchanged, and any other expression throws
			// OutOfTheLanguageException.
			if(xenv == KStream.theEmptyStream) {
				if(exp == RuleSymbols.CallXOperatorSymbol)
					result = KStream.theEmptyStream;
				else if(exp is SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException(exp);
			};
			return result;
		}
		#endregion

		#region If Dispatch
		/// <summary>
		/// Targets of the ifinternalfunction branches made in RunQuery, ContinueAssertion and
		/// ContinueRule; each pair of labels picks the declared or the local counter bag.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable tresult = null;
			switch(label) {
			// 2393 and 2394 are the two branches of RunQuery and only read the current counter
			// bag.
			case 2393:
				tresult = env.lookupVariable(RuleSymbols.NewVarCountersDeclsSymbol);
				break;
			case 2394:
				tresult = env.lookupVariable(RuleSymbols.NewVarCountersLocalSymbol);
				break;
			case 2391:
				// 2391 and 2392 rebuild the bag as S1 ++ [Epair(Name, NewNumber)] ++ S2, so the
				// matched pair keeps its position and only its number changes.
				tresult = env.setVariable(RuleSymbols.NewVarCountersDeclsSymbol, env.lookupVariable(RuleSymbols.BagSymbol).apply(env.lookupVariable(RuleSymbols.S1Symbol).crossAppend(env.lookupVariable(RuleSymbols.EpairSymbol).apply(env.lookupVariable(RuleSymbols.NameSymbol).crossCons(env.lookupVariable(RuleSymbols.NewNumberSymbol).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons(env.lookupVariable(RuleSymbols.S2Symbol).crossAppend((Flowable) Compound.nil))), (Flowable) null, globals));
				break;
			case 2392:
				tresult = env.setVariable(RuleSymbols.NewVarCountersLocalSymbol, env.lookupVariable(RuleSymbols.BagSymbol).apply(env.lookupVariable(RuleSymbols.S1Symbol).crossAppend(env.lookupVariable(RuleSymbols.EpairSymbol).apply(env.lookupVariable(RuleSymbols.NameSymbol).crossCons(env.lookupVariable(RuleSymbols.NewNumberSymbol).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons(env.lookupVariable(RuleSymbols.S2Symbol).crossAppend((Flowable) Compound.nil))), (Flowable) null, globals));
				break;
			case 2389:
				// 2389 and 2390 put Epair(Name, NewNumber) in front of the old Content. For Name
				// a, NewNumber 1 and Content [Epair(b, 4)], the bag becomes Bag(Epair(a, 1),
				// Epair(b, 4)).
				tresult = env.setVariable(RuleSymbols.NewVarCountersDeclsSymbol, env.lookupVariable(RuleSymbols.BagSymbol).apply(env.lookupVariable(RuleSymbols.EpairSymbol).apply(env.lookupVariable(RuleSymbols.NameSymbol).crossCons(env.lookupVariable(RuleSymbols.NewNumberSymbol).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons(env.lookupVariable(RuleSymbols.ContentSymbol).crossAppend((Flowable) Compound.nil)), (Flowable) null, globals));
				break;
			case 2390:
				tresult = env.setVariable(RuleSymbols.NewVarCountersLocalSymbol, env.lookupVariable(RuleSymbols.BagSymbol).apply(env.lookupVariable(RuleSymbols.EpairSymbol).apply(env.lookupVariable(RuleSymbols.NameSymbol).crossCons(env.lookupVariable(RuleSymbols.NewNumberSymbol).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons(env.lookupVariable(RuleSymbols.ContentSymbol).crossAppend((Flowable) Compound.nil)), (Flowable) null, globals));
				break;
			}
			return tresult;
		}
		#endregion

		#region Name Generation
		/// <summary>
		/// Exact-length match: a list of two or four items yields the empty stream, not a partial
		/// frame.
		/// </summary>
		public Flowable BindThreeArguments(Compound exp, Environment env, Globals globals) { Frame cframe = PairFrame.nil; 
			if (exp.Length() == 3) {
				cframe = cframe.addBinding(new Binding(RuleSymbols.NameSymbol, exp.car));
				exp = exp.cdr; 
				cframe = cframe.addBinding(new Binding(RuleSymbols.IndexSymbol, exp.car));
				exp = exp.cdr; 
				cframe = cframe.addBinding(new Binding(RuleSymbols.TypeSymbol, exp.car));
				exp = exp.cdr; 
				return cframe;
			}else { return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Defines NewName as Name followed by Index written as a string, so Name "v" with Index 2
		/// gives "v2". It then defines Value as Id applied to that name. forceAllSolutions runs
		/// both defines at once, before the guarded body reads them.
		/// </summary>
		public Flowable AssertRules(Environment env, Globals globals) {
			((Sexp) env.defineVariable(RuleSymbols.NewNameSymbol, env.lookupVariable(RuleSymbols.StringAppendSymbol).apply(env.lookupVariable(RuleSymbols.NameSymbol).crossCons(env.lookupVariable(RuleSymbols.NumberToStringSymbol).apply(env.lookupVariable(RuleSymbols.IndexSymbol).crossCons((Flowable) Compound.nil), (Flowable) null, globals).crossCons((Flowable) Compound.nil)), (Flowable) null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(RuleSymbols.ValueSymbol, env.lookupVariable(RuleSymbols.IdSymbol).apply(env.lookupVariable(RuleSymbols.NewNameSymbol).crossCons((Flowable) Compound.nil), (Flowable) null, globals))).forceAllSolutions();
			
			return EvaluateGuarded(env, globals);
		}

		/// <summary>
		/// A UserThrownKablokException raised while ExecuteBody builds its stream is turned into
		/// the handler's stream.
		/// </summary>
		public Flowable EvaluateGuarded(Environment env, Globals globals) {
			Flowable results =  null;
			Flowable iftrueresults = null;
			try { results = ExecuteBody(env, globals); }
			catch(UserThrownKablokException exception) {
				iftrueresults = HandleThrow(exception, env, globals); }
			// iftrueresult stays null only when nothing was thrown; the body stream is then passed
			// on, with its later tails guarded as well.
			if(iftrueresults == null) 
				iftrueresults = InterleaveResults(results, env, globals);
			return iftrueresults;
		}

		/// <summary>
		/// Only a throw whose type equals the quoted NotFound symbol is handled; any other type is
		/// rethrown unchanged.
		/// </summary>
		public Flowable HandleThrow(UserThrownKablokException exception, Environment env, Globals globals) {
			if(MatchThrowTag(exception.type, PairFrame.nil, env, globals) == KStream.theEmptyStream) throw exception;
			// The handler is a rule-4 closure over this env, so Name, Index, Type and NewName from
			// AssertRules are in reach when it registers the name.
			return new RuleClosure(4, env, globals).flatmap(new KCatchInternalFunction(exception, globals));
		}

		/// <summary>
		/// Empty and singleton streams need no further guard. Otherwise the head is kept and label
		/// 27 forces the tail later, under the same catch, because a throw can happen then.
		/// </summary>
		public Flowable InterleaveResults(Flowable result, Environment env, Globals globals) {
			if ((result == KStream.theEmptyStream) || (result . isSingletonStream()))
				return result;
			else return result.getHead().interleave(new GenericPromise(this, 27, new object[]{result, env, globals})); }

		/// <summary>
		/// Gives the given frame as the single match for the NotFound tag and the empty stream for
		/// every other tag.
		/// </summary>
		public Flowable MatchThrowTag(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Flowable tresult = null;
			if(! exp.equalp(new QuotedAtom(RuleSymbols.NotFoundSymbol))) {
				return KStream.theEmptyStream;
			}else {
				tresult = cframe;
				return tresult;
			}
		}

		/// <summary>
		/// Runs CalcType on Value for its side effects, which is where a NotFound throw can arise,
		/// and then asks GetNewVar2 to try the next index.
		/// </summary>
		public Flowable ExecuteBody(Environment env, Globals globals) {
			MUtils.the_sexecuting(RuleSymbols.CalcTypeSymbol, env.lookupVariable(RuleSymbols.ValueSymbol)).apply(Compound.nil, (Flowable) null, globals).forceAllSolutions();
			// Index is raised by one, so after probing "v2" without a throw, the next call probes
			// Name, 3 and Type.
			return env.lookupVariable(RuleSymbols.GetNewVar2Symbol).apply(env.lookupVariable(RuleSymbols.NameSymbol).crossCons(env.lookupVariable(RuleSymbols.PlusSymbol).apply(env.lookupVariable(RuleSymbols.IndexSymbol).crossCons(((Sexp) Constants.IntegerOneAtom).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons(env.lookupVariable(RuleSymbols.TypeSymbol).crossCons((Flowable) Compound.nil))), (Flowable) null, globals); }

		/// <summary>
		/// Matches a list of exactly one item; nil or a longer list yields the empty stream.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) { Frame cframe = PairFrame.nil;
			if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				cframe = cframe.addBinding(new Binding(RuleSymbols.XSymbol, exp.car));
				return cframe;
			}else { return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Registers NewName with Type through AddNewVar. It then has UpdateNewVar store Index + 1
		/// for Name, together with the counter bag that the InsideFunction branch picks. Both calls
		/// are forced before Value is returned.
		/// </summary>
		public Flowable RunQuery(Environment env, Globals globals) {
			env.lookupVariable(RuleSymbols.AddNewVarSymbol).apply(env.lookupVariable(RuleSymbols.NewNameSymbol).crossCons(env.lookupVariable(RuleSymbols.TypeSymbol).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).forceAllSolutions();
			env.lookupVariable(RuleSymbols.UpdateNewVarSymbol).apply(env.lookupVariable(RuleSymbols.NameSymbol).crossCons(env.lookupVariable(RuleSymbols.PlusSymbol).apply(env.lookupVariable(RuleSymbols.IndexSymbol).crossCons(((Sexp) Constants.IntegerOneAtom).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons(env.lookupVariable(RuleSymbols.InsideFunctionSymbol).flatmap(new ifinternalfunction(2394, 2393, this, env, globals)).crossCons((Flowable) Compound.nil))), (Flowable) null, globals).forceAllSolutions();
			return env.lookupVariable(RuleSymbols.ValueSymbol);
		}
		#endregion

		#region Digit Sequences
		/// <summary>
		/// The first argument must be a string. Its characters are split by SolveSegment, and label
		/// 25 then checks that exactly one more argument follows.
		/// </summary>
		public Flowable SolveSequence(Compound exp, Environment env, Globals globals) { Frame cframe = PairFrame.nil;
			if(exp != Compound.nil) {
				return SolveStringAtom(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 25, new object[]{exp.cdr, env, globals}));
			}else { return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Passes only when exp holds exactly one item; with the rest of the argument list this
		/// makes rule 2 need exactly two arguments.
		/// </summary>
		public Flowable MatchSingleGoal(Compound exp, Frame cframe, Environment env, Globals globals) {
			if((exp != Compound.nil) && (exp.cdr == Compound.nil)) return cframe;
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Non-string atoms fail at once; a string is matched as its list of characters.
		/// </summary>
		public Flowable SolveStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(exp is StringAtom) return SolveSegment(((StringAtom) exp) . toCharList(), cframe, env, globals);
			return KStream.theEmptyStream;
		}

		public Flowable SolveSegment(Compound exp, Frame cframe, Environment env, Globals globals) { return SolveSegmentGoals(exp, exp, cframe, env, globals); }

		/// <summary>
		/// Binds S1 to the prefix from iseg up to exp and tries the digit tail at each split,
		/// starting with the empty prefix and growing it by one character.
		/// </summary>
		public Flowable SolveSegmentGoals(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame cframe_step_runs = cframe;
			Flowable iftrueresult = null;
			SegmentAtom isegatom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1Symbol, isegatom));
			// The end is moved after exp advances, so the S1 segment always stops where the tail
			// being tried begins.
			for( ; exp != Compound.nil; exp = exp.cdr, isegatom.setEnd(exp))
				if((iftrueresult = SolveFirstGoal(exp, cframe, env, globals)) != KStream.theEmptyStream) {
					// The first split that matches is returned at once; label 24 resumes the
					// search one character further on, so later splits yield further frames.
					return iftrueresult.interleave(new GenericPromise(this, 24, new object[]{exp, iseg, cframe_step_runs, env, globals}));
				}
			// Here exp is nil and SolveFirstGoal yields the empty stream, so a string without a
			// digit tail gives no frames.
			return SolveFirstGoal(exp, cframe, env, globals); }

		/// <summary>
		/// The first tail character must be a digit. Label 23 then checks the rest with Digits
		/// starting at this character, so Digits is never empty.
		/// </summary>
		public Flowable SolveFirstGoal(Compound exp, Frame cframe, Environment env, Globals globals) {
			if(exp != Compound.nil) {
				return SolveTerm(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 23, new object[]{exp.cdr, exp, env, globals}));
			}else { return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Checks that every remaining character is a digit and binds Digits to the whole segment
		/// from iseg to the end. A digit test can only return the frame it was given, so the
		/// singleton path is the one normally taken.
		/// </summary>
		public Flowable SolveAllGoals(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Flowable iftrueresult = null;
			Frame cframe_step_runs = cframe;
			SegmentAtom isegatom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(RuleSymbols.DigitsSymbol, isegatom));
			for( ; exp != Compound.nil; isegatom.setEnd(exp))
				if((iftrueresult = SolveGoal(exp.car, cframe_step_runs, env, globals)) != KStream.theEmptyStream) {
					exp = exp.cdr;
					if(iftrueresult.isSingletonStream()) cframe_step_runs = (Frame) iftrueresult.getHead();
					else {
						// Several frames from one test would be continued one by one through label
						// 22 from the next character.
						return iftrueresult.flatmap(new GenericInternalFunction(this, 22, new object[]{exp, iseg, env, globals}));
					}
				}else return MatchEndOfList(exp, cframe, env, globals);
			return MatchEndOfList(exp, cframe, env, globals); }

		public Flowable SolveGoal(Sexp exp, Frame cframe, Environment env, Globals globals) { return SolveAlternatives(exp, cframe, env, globals); }

		public Flowable SolveTerm(Sexp exp, Frame cframe, Environment env, Globals globals) { return SolveTermChoices(exp, cframe, env, globals); }

		/// <summary>
		/// Succeeds only at the end of the list, so no characters may follow the digits.
		/// </summary>
		public Flowable MatchEndOfList(Compound exp, Frame cframe, Environment env, Globals globals) {
			if((exp == Compound.nil))
				return cframe;
			return KStream.theEmptyStream; }

		/// <summary>
		/// Tests the ten digits in turn, 0 here and then 1 through 9 via labels 21 down to 13. An
		/// atom equal to none of them gives the empty stream.
		/// </summary>
		public Flowable SolveAlternatives(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Frame cframe_step_runs = cframe;
			Flowable iftrueresult = null;
			iftrueresult = MatchKeywordTen(exp, cframe, env, globals);
			return iftrueresult.interleave(new GenericPromise(this, 21, new object[]{exp, cframe_step_runs, env, globals}));
		}

		/// <summary>
		/// Same digit test as SolveAlternatives but through labels 12 down to 4, 0 here and 1
		/// through 9 after it; it is used for the first digit of the tail.
		/// </summary>
		public Flowable SolveTermChoices(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Frame cframe_step_runs = cframe;
			Flowable iftrueresult = null;
			iftrueresult = MatchKeywordTwenty(exp, cframe, env, globals);
			return iftrueresult.interleave(new GenericPromise(this, 12, new object[]{exp, cframe_step_runs, env, globals}));
		}

		/// <summary>
		/// Calls UpdateNewVar with the prefix as a string and the digit tail as a number plus one.
		/// S1 "x" with Digits "12" gives UpdateNewVar("x", 13).
		/// </summary>
		public Flowable BuildGoalQuery(Environment env, Globals globals) {
			return env.lookupVariable(RuleSymbols.UpdateNewVarSymbol).apply(env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.S1Symbol).crossAppend((Flowable) Compound.nil), (Flowable) null, globals).crossCons(env.lookupVariable(RuleSymbols.PlusSymbol).apply(env.lookupVariable(RuleSymbols.StringToNumberSymbol).apply(env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.DigitsSymbol).crossAppend((Flowable) Compound.nil), (Flowable) null, globals).crossCons((Flowable) Compound.nil), (Flowable) null, globals).crossCons(((Sexp) Constants.IntegerOneAtom).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons((Flowable) Compound.nil)), (Flowable) null, globals);
		}
		#endregion

		#region Digit Keywords
		/// <summary>
		/// Each matcher gives back the frame unchanged when the atom equals its digit, and the
		/// empty stream otherwise; none of them adds a binding.
		/// </summary>
		public Flowable MatchKeywordOne(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit9Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordTwo(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit8Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordThree(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit7Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordFour(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit6Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordFive(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit5Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordSix(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit4Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordSeven(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit3Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordEight(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit2Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordNine(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit1Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordTen(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit0Atom)) return KStream.theEmptyStream; return cframe; }

		/// <summary>
		/// The Eleven to Twenty matchers repeat the digits 9 down to 0 for the SolveTermChoices
		/// chain, while One to Ten serve SolveAlternatives.
		/// </summary>
		public Flowable MatchKeywordEleven(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit9Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordTwelve(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit8Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordThirteen(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit7Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordFourteen(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit6Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordFifteen(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit5Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordSixteen(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit4Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordSeventeen(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit3Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordEighteen(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit2Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordNineteen(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit1Atom)) return KStream.theEmptyStream; return cframe; }

		public Flowable MatchKeywordTwenty(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if(!exp.equalp((Sexp) Constants.Digit0Atom)) return KStream.theEmptyStream; return cframe; }
		#endregion

		#region Declared Counters
		/// <summary>
		/// Binds Name and NewNumber from the first two items; the third must be the last item and
		/// is checked as a Bag form.
		/// </summary>
		public Flowable BindHeadAndBody(Compound exp, Environment env, Globals globals) { Frame cframe = PairFrame.nil;
			if(exp != Compound.nil) {
				cframe = cframe.addBinding(new Binding(RuleSymbols.NameSymbol, exp.car));
				exp = exp.cdr;
			}else { return KStream.theEmptyStream;
			}
			if(exp != Compound.nil) {
				cframe = cframe.addBinding(new Binding(RuleSymbols.NewNumberSymbol, exp.car));
				exp = exp.cdr;
			}else { return KStream.theEmptyStream;
			}
			if((exp != Compound.nil) && (exp.cdr == Compound.nil))
				return CheckFunctorGoal(exp.car, cframe, env, globals);
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// wfeFunctorCheckExpression gives null unless exp is a Bag form; the bag's items, not the
		/// functor, are then matched.
		/// </summary>
		public Flowable CheckFunctorGoal(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.BagSymbol)) != null) {
				return SolveArguments(((Compound) exp).cdr, cframe, env, globals); } return KStream.theEmptyStream; }

		public Flowable SolveArguments(Compound exp, Frame cframe, Environment env, Globals globals) { return SolveArgumentSegment(exp, exp, cframe, env, globals); }

		/// <summary>
		/// Splits the bag's items into S1 and the rest, trying each position in order; label 2
		/// resumes after the first match, so every Epair for Name can yield a frame.
		/// </summary>
		public Flowable SolveArgumentSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame cframe_step_runs = cframe;
			Flowable iftrueresult = null;
			SegmentAtom isegatom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1Symbol, isegatom));
			for( ; exp != Compound.nil; exp = exp.cdr, isegatom.setEnd(exp))
				if((iftrueresult = SolveFirstArgument(exp, cframe, env, globals)) != KStream.theEmptyStream) {
					return iftrueresult.interleave(new GenericPromise(this, 2, new object[]{exp, iseg, cframe_step_runs, env, globals}));
				}
			return SolveFirstArgument(exp, cframe, env, globals); }

		/// <summary>
		/// The item at this split must be a matching Epair. Label 1 then binds everything after it
		/// to S2.
		/// </summary>
		public Flowable SolveFirstArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
			if(exp != Compound.nil) {
				return CheckRestFunctor(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 1, new object[]{exp.cdr, env, globals}));
			}else { return KStream.theEmptyStream;
			}
		}

		public Flowable BindRestSegment(Compound exp, Frame cframe, Environment env, Globals globals) { return BindRemainder(exp, exp, cframe, env, globals); }

		/// <summary>
		/// S2 spans from exp to the end of the list, so with S1 and the matched pair it covers the
		/// whole bag.
		/// </summary>
		public Flowable BindRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.S2Symbol, new SegmentAtom(exp, Compound.nil)));
			return cframe; }

		public Flowable CheckRestFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.EpairSymbol)) != null) {
				return MatchPairArgument(((Compound) exp).cdr, cframe, env, globals); } return KStream.theEmptyStream; }

		/// <summary>
		/// The Epair must have exactly two items and its first must equal the bound Name. Its
		/// second is kept as OldNumber.
		/// </summary>
		public Flowable MatchPairArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
			if(exp.Length() == 2) {
				if(! cframe . getBinding(RuleSymbols.NameSymbol).firstValue().equalp(exp.car)) return KStream.theEmptyStream; else {
					exp = exp.cdr; cframe = cframe.addBinding(new Binding(RuleSymbols.OldNumberSymbol, exp.car));
					exp = exp.cdr;
					return cframe;
				}
			}
			return KStream.theEmptyStream; }

		/// <summary>
		/// Writes the updated bag to the declared or local counter through labels 2391 and 2392,
		/// depending on InsideFunction.
		/// </summary>
		public Flowable ContinueAssertion(Environment env, Globals globals) { return env.lookupVariable(RuleSymbols.InsideFunctionSymbol).flatmap(new ifinternalfunction(2392, 2391, this, env, globals)); }
		#endregion

		#region Local Counters
		/// <summary>
		/// Same argument shape as BindHeadAndBody, but the bag's items are taken whole as Content,
		/// with no search.
		/// </summary>
		public Flowable BindPairAndGoal(Compound exp, Environment env, Globals globals) { Frame cframe = PairFrame.nil;
			if(exp != Compound.nil) {
				cframe = cframe.addBinding(new Binding(RuleSymbols.NameSymbol, exp.car));
				exp = exp.cdr;
			}else { return KStream.theEmptyStream;
			}
			if(exp != Compound.nil) {
				cframe = cframe.addBinding(new Binding(RuleSymbols.NewNumberSymbol, exp.car));
				exp = exp.cdr;
			}else { return KStream.theEmptyStream;
			}
			if((exp != Compound.nil) && (exp.cdr == Compound.nil))
				return CheckPredicateFunctor(exp.car, cframe, env, globals);
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// A non-Bag third argument fails rule 0 with the empty stream.
		/// </summary>
		public Flowable CheckPredicateFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.BagSymbol)) != null) {
				return SolvePredicateArguments(((Compound) exp).cdr, cframe, env, globals); } return KStream.theEmptyStream; }

		public Flowable SolvePredicateArguments(Compound exp, Frame cframe, Environment env, Globals globals) { return BindPredicateSegment(exp, exp, cframe, env, globals); }

		/// <summary>
		/// Content covers all of the bag's items, from exp to the end of the list.
		/// </summary>
		public Flowable BindPredicateSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.ContentSymbol, new SegmentAtom(exp, Compound.nil)));
			return cframe; }

		/// <summary>
		/// Prepends the new pair to the declared or local counter through labels 2389 and 2390.
		/// </summary>
		public Flowable ContinueRule(Environment env, Globals globals) { return env.lookupVariable(RuleSymbols.InsideFunctionSymbol).flatmap(new ifinternalfunction(2390, 2389, this, env, globals)); }
		#endregion

		#region General Invoke
		/// <summary>
		/// Routes numbered continuations back into the methods above. state holds the values
		/// captured when the continuation was made, and arg is the frame or stream passed in by
		/// flatmap.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		  {
			Flowable tresult = null;
			Flowable iftrueresult;
			switch(label)
			  {
			case 0:
				// InternalFunction.addjoinresult is a static field written by labels 0, 3 and 26
				// and read at once, so each call overwrites the last.
				InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
				tresult = ContinueRule(InternalFunction.addjoinresult, (Globals) state[0]);
				break;
			case 1:
				// arg is the frame that matched the Epair; state[0] is the list after it, which
				// becomes S2.
				tresult = BindRestSegment((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
				break;
			case 2:
				// Resumes the split search one item past the split that already matched.
				tresult = SolveArgumentSegment(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
				break;
			case 3:
				InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
				tresult = ContinueAssertion(InternalFunction.addjoinresult, (Globals) state[0]);
				break;
			case 4:
				// End of the SolveTermChoices chain: digit 9 is the last test, so there is no
				// further promise.
				tresult = MatchKeywordEleven((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				break;
			case 5:
				iftrueresult = MatchKeywordTwelve((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				// Each link tests one digit and interleaves the next link as a promise, so later
				// tests run only when the stream is forced.
				tresult = iftrueresult.interleave(new GenericPromise(this, 4, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 6:
				iftrueresult = MatchKeywordThirteen((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 5, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 7:
				iftrueresult = MatchKeywordFourteen((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 6, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 8:
				iftrueresult = MatchKeywordFifteen((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 7, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 9:
				iftrueresult = MatchKeywordSixteen((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 8, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 10:
				iftrueresult = MatchKeywordSeventeen((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 9, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 11:
				iftrueresult = MatchKeywordEighteen((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 10, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 12:
				iftrueresult = MatchKeywordNineteen((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 11, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 13:
				// End of the SolveAlternatives chain, testing digit 9 last.
				tresult = MatchKeywordOne((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				break;
			case 14:
				iftrueresult = MatchKeywordTwo((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 13, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 15:
				iftrueresult = MatchKeywordThree((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 14, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 16:
				iftrueresult = MatchKeywordFour((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 15, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 17:
				iftrueresult = MatchKeywordFive((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 16, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 18:
				iftrueresult = MatchKeywordSix((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 17, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 19:
				iftrueresult = MatchKeywordSeven((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 18, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 20:
				iftrueresult = MatchKeywordEight((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 19, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 21:
				iftrueresult = MatchKeywordNine((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				tresult = iftrueresult.interleave(new GenericPromise(this, 20, new object[]{ (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3] }));
				break;
			case 22:
				// Labels 22 and 23 both continue the digit check with the next list and the frame
				// received.
				tresult = SolveAllGoals((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Globals) state[3]);
				break;
			case 23:
				tresult = SolveAllGoals((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Globals) state[3]);
				break;
			case 24:
				// Moves the S1/tail split one character further for the next frames of rule 2.
				tresult = SolveSegmentGoals(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
				break;
			case 25:
				// state[0] is the rest of rule 2's arguments, which must be a list of one item.
				tresult = MatchSingleGoal((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
				break;
			case 26:
				InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
				tresult = BuildGoalQuery(InternalFunction.addjoinresult, (Globals) state[0]);
				break;
			case 27:
				Flowable xtail = null;
				Flowable xiftrueresult = null;
				// Forcing the tail can run more of the probe body, so a NotFound throw raised then
				// is handled like one from the first run.
				try { xtail = ((Flowable) state[0]).tail(); }
				catch(UserThrownKablokException exception) {
					xiftrueresult = HandleThrow(exception, (Environment) state[1], (Globals) state[2]); }
				if(xiftrueresult == null) 
					xiftrueresult = InterleaveResults(xtail, (Environment) state[1], (Globals) state[2]);
				tresult = xiftrueresult;
				break;
			}
			return tresult;
		}
		#endregion
	}
}
