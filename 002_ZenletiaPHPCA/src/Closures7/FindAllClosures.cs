/*
 * Implements two runtime closures whose behaviour is picked by an integer id fixed at
 * construction. Each apply call first runs an id-specific binder that checks the shape of the
 * argument list and returns either a frame of bindings or KStream.theEmptyStream. On a match, the
 * id-specific body runs in the captured environment extended with that frame. Bodies that look up
 * entry info with StGetEntryInfo test it with NullP and flatmap through an ifinternalfunction
 * carrying two labels, which calls back into ifmethod to run one of two branch bodies.
 */
using Zenletia;
using Zenletia.Kablok;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.matcher.rule;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.resolver;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Rule = Zenletia.Kablok.Runtime.matcher.rule.CsRule;
using RuleBD = Zenletia.Kablok.Runtime.matcher.rule.CsRuleBD;

namespace Zenletia.PHPCA.Closures7 {
	/// <summary>
	/// Closure with four behaviours keyed by closureid. Ids 3 and 2 take one argument and read the
	/// entry info for it; id 1 accepts (() value) and yields nil; id 0 takes (info value), writes
	/// value into the entry info and calls the entry's procedure.
	/// </summary>
	[Serializable]
	public class FindAllPairsClosure : ClosureAtom {
		public FindAllPairsClosure(int cid, Environment env, Globals globals) : base(env) {
			closureid = cid;
		}

		/// <summary>
		/// Chooses which binder/body pair apply runs; only ids 0 to 3 are handled, and only the
		/// constructor sets it.
		/// </summary>
		private int closureid = 0;
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable rr = null;
			Flowable args2 = null;
			// An id outside 0 to 3 matches no case, so args2 stays null, the fallback below is
			// skipped and null is returned.
			switch ((closureid)) {
				case 3: {
					args2 = BindSingleArgument(args, env, globals);
					if ((args2 != KStream.theEmptyStream)) {
						// The binder's frame is adjoined to the captured env so the body's lookup
						// of Info sees the argument while its other lookups go through env.
						rr = CollectAllSolutions(env.adjoin(((Frame)(args2.getHead()))), globals);
					}

					break;
				}
				case 2: {
					args2 = BindSingleArgumentAlt(args, env, globals);
					if ((args2 != KStream.theEmptyStream)) {
						rr = CollectAllSolutionsAlt(env.adjoin(((Frame)(args2.getHead()))), globals);
					}

					break;
				}
				case 1: {
					args2 = BindTwoArguments(args, env, globals);
					if ((args2 != KStream.theEmptyStream)) {
						rr = ReturnNil(env.adjoin(((Frame)(args2.getHead()))), globals);
					}

					break;
				}
				case 0: {
					args2 = BindTwoArgumentsPair(args, env, globals);
					if ((args2 != KStream.theEmptyStream)) {
						rr = CollectPairSolutions(env.adjoin(((Frame)(args2.getHead()))), globals);
					}

					break;
				}
			}

			// The argument shape did not match. A call through CallXOperator yields an empty
			// stream, a symbol exp is returned unchanged, and any other exp throws
			// OutOfTheLanguageException.
			if ((args2 == KStream.theEmptyStream)) {
				if ((exp == PredefinedSymbols.CallXOperator)) {
					rr = KStream.theEmptyStream;
				} else {
					if ((exp is SymbolAtom)) {
						rr = exp;
					} else {
						throw new OutOfTheLanguageException(exp);
					}
				}
			}

			return rr;
		}

		/// <summary>
		/// Branch bodies reached through ifinternalfunction. 1879/1880 serve id 3, 1877/1878 id 2
		/// and 1875/1876 id 0, each pair being the two outcomes of a NullP test; any other label
		/// returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable rr = null;
			switch ((label)) {
				case 1879: {
					// Car of Entry, with the argument list built by crossCons onto nil.
					rr = env.lookupVariable(PredefinedSymbols.Car).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable)(Compound.nil)), null, globals);
					break;
				}
				case 1880: {
					rr = env.lookupVariable(PredefinedSymbols.DollarUnresolved).apply(((Compound)(Compound.nil)), null, globals);
					break;
				}
				case 1877: {
					// Cddr of Entry converted by ListToSegment; an Entry of (a b c d) gives the
					// segment made from (c d).
					rr = env.lookupVariable(PredefinedSymbols.ListToSegment).apply(env.lookupVariable(PredefinedSymbols.Cddr).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable)(Compound.nil)), null, globals).crossCons((Flowable)(Compound.nil)), null, globals);
					break;
				}
				case 1878: {
					// Segment is called with an empty argument list.
					rr = env.lookupVariable(PredefinedSymbols.Segment).apply(((Compound)(Compound.nil)), null, globals);
					break;
				}
				case 1875: {
					rr = AssertPairAndCall(env, globals);
					break;
				}
				case 1876: {
					rr = Compound.nil;
					break;
				}
			}

			return rr;
		}

		/// <summary>
		/// Succeeds only for exactly one argument. The nil check runs first so exp.cdr is never
		/// read on an empty list; (x) binds Info to x, while () or (x y) yield theEmptyStream.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
			Frame args2 = PairFrame.nil;
			if (((exp != ((Compound)(Compound.nil))) && (object.ReferenceEquals(exp.cdr, Compound.nil)))) {
				args2 = args2.addBinding(new Binding(PredefinedSymbols.Info, ((Flowable)(exp.car))));
				return args2;
			}

			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Defines Entry as StGetEntryInfo applied to Info and drains that define's solutions
		/// before Entry is read. NullP of Entry is then flatmapped through labels 1880 and 1879, so
		/// the result is one of those two branch bodies.
		/// </summary>
		public Flowable CollectAllSolutions(Environment env, Globals globals) {
			((Sexp)(env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Flowable)(Compound.nil)), null, globals)))).forceAllSolutions();
			return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable)(Compound.nil)), null, globals).flatmap(((InternalFunction)(new ifinternalfunction(1880, 1879, this, env, globals))));
		}

		/// <summary>
		/// Same one-argument check as BindSingleArgument, binding Info for id 2.
		/// </summary>
		public Flowable BindSingleArgumentAlt(Compound exp, Environment env, Globals globals) {
			Frame args2 = PairFrame.nil;
			if (((exp != ((Compound)(Compound.nil))) && (object.ReferenceEquals(exp.cdr, Compound.nil)))) {
				args2 = args2.addBinding(new Binding(PredefinedSymbols.Info, ((Flowable)(exp.car))));
				return args2;
			}

			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Same lookup and NullP test as CollectAllSolutions, but the branches are labels 1878 and
		/// 1877, giving Segment() or a segment of Entry's cddr instead of the 1880/1879 bodies.
		/// </summary>
		public Flowable CollectAllSolutionsAlt(Environment env, Globals globals) {
			((Sexp)(env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Flowable)(Compound.nil)), null, globals)))).forceAllSolutions();
			return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable)(Compound.nil)), null, globals).flatmap(((InternalFunction)(new ifinternalfunction(1878, 1877, this, env, globals))));
		}

		/// <summary>
		/// Requires exactly two arguments whose first is reference-equal to Compound.nil; (() 5)
		/// binds Value to 5, while (1 5) or a three-element list gives theEmptyStream.
		/// </summary>
		public Flowable BindTwoArguments(Compound exp, Environment env, Globals globals) {
			Frame args2 = PairFrame.nil;
			if (((exp.Length() == 2))) {
				if (!(object.ReferenceEquals(exp.car, Compound.nil))) {
					return KStream.theEmptyStream;
				}

				exp = exp.cdr;
				args2 = args2.addBinding(new Binding(PredefinedSymbols.Value, ((Flowable)(exp.car))));
				exp = exp.cdr;
				return args2;
			} else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Body for id 1: the bound Value is not used and nil is returned.
		/// </summary>
		public Flowable ReturnNil(Environment env, Globals globals) {
			return ((Sexp)(Compound.nil));
		}

		/// <summary>
		/// Binds Info and Value, in that order, from any two-element list with no check on either
		/// element; (e 7) gives Info=e and Value=7.
		/// </summary>
		public Flowable BindTwoArgumentsPair(Compound exp, Environment env, Globals globals) {
			Frame args2 = PairFrame.nil;
			if (((exp.Length() == 2))) {
				args2 = args2.addBinding(new Binding(PredefinedSymbols.Info, ((Flowable)(exp.car))));
				exp = exp.cdr;
				args2 = args2.addBinding(new Binding(PredefinedSymbols.Value, ((Flowable)(exp.car))));
				exp = exp.cdr;
				return args2;
			} else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Defines Newinfo from StGetEntryInfo of Info, forcing the define first, then branches on
		/// NullP of Newinfo through labels 1876, which returns nil, and 1875, which runs
		/// AssertPairAndCall.
		/// </summary>
		public Flowable CollectPairSolutions(Environment env, Globals globals) {
			((Sexp)(env.defineVariable(PredefinedSymbols.Newinfo, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Flowable)(Compound.nil)), null, globals)))).forceAllSolutions();
			return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Newinfo).crossCons((Flowable)(Compound.nil)), null, globals).flatmap(((InternalFunction)(new ifinternalfunction(1876, 1875, this, env, globals))));
		}

		/// <summary>
		/// Runs two steps in order. First, set-car! writes Value into the first cell of Newinfo's
		/// cdr, forced so the change is made before the call; Newinfo (k old) with Value 7 becomes
		/// (k 7). Then the procedure StGetEntryProc returns for Info is applied to the expression
		/// MUtils.the_sexecuting builds from EtPropagate and StarSt, followed by Newinfo.
		/// </summary>
		public Flowable AssertPairAndCall(Environment env, Globals globals) {
			env.lookupVariable(PredefinedSymbols.SetCarBang).apply(env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.Newinfo).crossCons((Flowable)(Compound.nil)), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.Value).crossCons((Flowable)(Compound.nil))), null, globals).forceAllSolutions();
			return env.lookupVariable(PredefinedSymbols.StGetEntryProc).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Flowable)(Compound.nil)), null, globals).apply(MUtils.the_sexecuting(PredefinedSymbols.EtPropagate, env.lookupVariable(PredefinedSymbols.StarSt)).crossCons(env.lookupVariable(PredefinedSymbols.Newinfo).crossCons((Flowable)(Compound.nil))), null, globals);
		}
	}

	/// <summary>
	/// Closure with four behaviours keyed by closureid. Id 3 looks up entry info for one argument
	/// and returns its cadr or nil; ids 2 and 0 accept only (()) and return nil; id 1 returns the
	/// caddr of its single argument.
	/// </summary>
	[Serializable]
	public class FindAllClosure : ClosureAtom {
		public FindAllClosure(int cid, Environment env, Globals globals) : base(env) {
			closureid = cid;
		}

		/// <summary>
		/// Chooses the binder/body pair in apply; ids 0 to 3 are handled and the constructor is the
		/// only writer.
		/// </summary>
		private int closureid = 0;
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable rr = null;
			Flowable args2 = null;
			// As in FindAllPairsClosure, an unknown id leaves args2 null and apply returns null
			// without reaching the fallback.
			switch ((closureid)) {
				case 3: {
					args2 = BindOneArgument(args, env, globals);
					if ((args2 != KStream.theEmptyStream)) {
						rr = CollectSingleSolutions(env.adjoin(((Frame)(args2.getHead()))), globals);
					}

					break;
				}
				case 2: {
					args2 = MatchNoArguments(args, env, globals);
					if ((args2 != KStream.theEmptyStream)) {
						rr = ReturnEmptyList(env.adjoin(((Frame)(args2.getHead()))), globals);
					}

					break;
				}
				case 1: {
					args2 = BindFirstValue(args, env, globals);
					if ((args2 != KStream.theEmptyStream)) {
						rr = ApplyFirstValue(env.adjoin(((Frame)(args2.getHead()))), globals);
					}

					break;
				}
				case 0: {
					args2 = MatchEmptyArguments(args, env, globals);
					if ((args2 != KStream.theEmptyStream)) {
						rr = ReturnNilValue(env.adjoin(((Frame)(args2.getHead()))), globals);
					}

					break;
				}
			}

			// No binder matched: an empty stream for CallXOperator, the symbol itself for a
			// SymbolAtom exp, otherwise OutOfTheLanguageException.
			if ((args2 == KStream.theEmptyStream)) {
				if ((exp == PredefinedSymbols.CallXOperator)) {
					rr = KStream.theEmptyStream;
				} else {
					if ((exp is SymbolAtom)) {
						rr = exp;
					} else {
						throw new OutOfTheLanguageException(exp);
					}
				}
			}

			return rr;
		}

		/// <summary>
		/// Labels 1873 and 1874 are the two outcomes of the NullP test in CollectSingleSolutions;
		/// other labels return null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable rr = null;
			switch ((label)) {
				case 1873: {
					// Cadr of Result; a Result of (k v w) yields v.
					rr = env.lookupVariable(PredefinedSymbols.Cadr).apply(env.lookupVariable(PredefinedSymbols.Result).crossCons((Flowable)(Compound.nil)), null, globals);
					break;
				}
				case 1874: {
					rr = Compound.nil;
					break;
				}
			}

			return rr;
		}

		/// <summary>
		/// Exactly one argument, bound as Info; an empty list or a longer one gives theEmptyStream.
		/// </summary>
		public Flowable BindOneArgument(Compound exp, Environment env, Globals globals) {
			Frame args2 = PairFrame.nil;
			if (((exp != ((Compound)(Compound.nil))) && (object.ReferenceEquals(exp.cdr, Compound.nil)))) {
				args2 = args2.addBinding(new Binding(PredefinedSymbols.Info, ((Flowable)(exp.car))));
				return args2;
			}

			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Defines Result from StGetEntryInfo of Info, forcing the define before Result is read,
		/// then branches on NullP of Result through 1874, which returns nil, and 1873, which
		/// returns the cadr.
		/// </summary>
		public Flowable CollectSingleSolutions(Environment env, Globals globals) {
			((Sexp)(env.defineVariable(PredefinedSymbols.Result, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Flowable)(Compound.nil)), null, globals)))).forceAllSolutions();
			return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Result).crossCons((Flowable)(Compound.nil)), null, globals).flatmap(((InternalFunction)(new ifinternalfunction(1874, 1873, this, env, globals))));
		}

		/// <summary>
		/// Succeeds only for (()), a single element that is Compound.nil, and binds nothing; (x) or
		/// () yield theEmptyStream.
		/// </summary>
		public Flowable MatchNoArguments(Compound exp, Environment env, Globals globals) {
			Frame args2 = PairFrame.nil;
			if (((exp != ((Compound)(Compound.nil))) && (object.ReferenceEquals(exp.cdr, Compound.nil)) && (object.ReferenceEquals(exp.car, Compound.nil)))) {
				return args2;
			} else {
				return KStream.theEmptyStream;
			}
		}

		public Flowable ReturnEmptyList(Environment env, Globals globals) {
			return ((Sexp)(Compound.nil));
		}

		/// <summary>
		/// Same one-argument check as BindOneArgument, binding Info for id 1.
		/// </summary>
		public Flowable BindFirstValue(Compound exp, Environment env, Globals globals) {
			Frame args2 = PairFrame.nil;
			if (((exp != ((Compound)(Compound.nil))) && (object.ReferenceEquals(exp.cdr, Compound.nil)))) {
				args2 = args2.addBinding(new Binding(PredefinedSymbols.Info, ((Flowable)(exp.car))));
				return args2;
			}

			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Caddr of the argument itself, with no entry lookup; an Info of (a b c) yields c.
		/// </summary>
		public Flowable ApplyFirstValue(Environment env, Globals globals) {
			return env.lookupVariable(PredefinedSymbols.Caddr).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Flowable)(Compound.nil)), null, globals);
		}

		/// <summary>
		/// Same (()) check as MatchNoArguments, used for id 0.
		/// </summary>
		public Flowable MatchEmptyArguments(Compound exp, Environment env, Globals globals) {
			Frame args2 = PairFrame.nil;
			if (((exp != ((Compound)(Compound.nil))) && (object.ReferenceEquals(exp.cdr, Compound.nil)) && (object.ReferenceEquals(exp.car, Compound.nil)))) {
				return args2;
			} else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Body for id 0: returns nil whenever the (()) shape matched.
		/// </summary>
		public Flowable ReturnNilValue(Environment env, Globals globals) {
			return ((Sexp)(Compound.nil));
		}
	}
}
