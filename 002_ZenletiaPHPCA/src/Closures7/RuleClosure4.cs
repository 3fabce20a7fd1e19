/*
 * Implements several pattern-matched rules in one closure class: the integer given to the
 * constructor picks which argument pattern apply tries and which body runs on a match. Each
 * matcher walks the argument list and binds pattern variables into a Frame, returning
 * theEmptyStream on a mismatch. The bodies look names up with Get and in the WorkingSet hash
 * table, build and register entries that are missing, and call RecursiveLookup, which
 * BuildRuleResult defines from closure ids 3, 4 and 5 to walk from a class to its parent.
 * Conditionals reenter ifmethod through ifinternalfunction labels, and stream continuations
 * reenter call through GenericInternalFunction and GenericPromise labels with saved state.
 */
using p = Zenletia.Kablok.Runtime.parser.sexpressions;
using c = Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using a = Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using strms = Zenletia.Kablok.Runtime.evaluator.streams;
using utils = Zenletia.Kablok.Runtime.utils;
using envt = Zenletia.Kablok.Runtime.evaluator.environments;

namespace Zenletia.PHPCA
{
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.utils;

	namespace Closures7
	{
		/// <summary>
		/// Serializable closure atom whose behaviour is chosen by closureid; the constructor's
		/// environment goes to the ClosureAtom base and is the env that apply and call extend with
		/// matched frames.
		/// </summary>
		[System.Serializable]
		public class RuleClosure4 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
		{
			/// <summary>
			/// Runs one branch of a conditional built as ifinternalfunction(trueLabel, falseLabel,
			/// this, env, globals), using the env the conditional was built in, so branches read
			/// and set the same variables as their creator. Labels come in pairs with the higher
			/// one taken on a true test: 1846/1845 after EmptySegmentP(Rest), 1844/1843 after
			/// NullP(Symbol) in RunPatternSetup, 1842/1841 after StringP(Symbol), 1840/1839 after
			/// NullP(ParentClass), 1838/1837 in ExpandPredicate, and 1829 to 1836 in
			/// ExecuteRuleSequence.
			/// </summary>
			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable returned = null;
				switch (label)
				{
				// Rest still holds names after Var, so Symbol's type becomes the class in which
				// the next name is looked up.
				case 1845:
					returned = ExpandSingleVariable(env, globals);
					break;
				// Rest is empty, so Symbol is the answer; it is created and registered first if
				// Get found nothing.
				case 1846:
					returned = RunPatternSetup(env, globals);
					break;
				// Symbol already exists, so nothing is installed; TRUE only completes the forced
				// conditional.
				case 1843:
					returned = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				// Get found nothing under Key, so a new entry is built for it.
				case 1844:
					returned = InstallRuleBindings(env, globals);
					break;
				// Symbol's type is not a string, so the remaining names cannot be followed; Throw
				// gets the quoted NotFound symbol and Rest.
				case 1841:
					returned = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound))).crossCons(env.lookupVariable(PredefinedSymbols.Rest).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
					break;
				// Continues the walk with the type as the new class: RecursiveLookup receives
				// Symbol as CurrentClass, the first element of Rest as Var, GetClass(Symbol) as
				// Proc and the remainder of Rest as a single fourth argument.
				case 1842:
					returned = env.lookupVariable(PredefinedSymbols.RecursiveLookup).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(env.lookupVariable(PredefinedSymbols.SegmentFirst).apply(env.lookupVariable(PredefinedSymbols.Rest).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.GetClass).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.SegmentRest).apply(env.lookupVariable(PredefinedSymbols.Rest).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
					break;
				// A parent class exists, so Var is looked up there and the result cached under the
				// current class.
				case 1839:
					returned = BuildTemplateResult(env, globals);
					break;
				// No parent class is left, so Var was found nowhere on the chain; the thrown value
				// pairs Var with the unused Rest.
				case 1840:
					returned = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound))).crossCons(env.lookupVariable(PredefinedSymbols.ConsSegment).apply(env.lookupVariable(PredefinedSymbols.Var).crossCons(env.lookupVariable(PredefinedSymbols.Rest).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
					break;
				// Get found the fully joined name, so it is returned as it is.
				case 1837:
					returned = env.lookupVariable(PredefinedSymbols.Symbol);
					break;
				// The joined name was not found, so First is resolved on its own and the names are
				// looked up inside its class.
				case 1838:
					returned = ExecuteRuleSequence(env, globals);
					break;
				// Symbol is a string, so ExecuteRuleSequence continues.
				case 1835:
					returned = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				// Reached through two tests: 1834/1833 invert StringP's answer, so this runs when
				// Symbol is not a string and throws NotFound with Names.
				case 1836:
					returned = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound))).crossCons(env.lookupVariable(PredefinedSymbols.Names).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
					break;
				// StringP was false: TRUE here selects the throwing branch 1836.
				case 1833:
					returned = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				// StringP was true: FALSE here selects 1835, so execution continues.
				case 1834:
					returned = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				// Symbol's type is present: it is replaced by the single argument of its DollarId
				// form, or by nil when it has none (see ApplyLeadRule).
				case 1831:
					returned = env.setVariable(PredefinedSymbols.Symbol, ApplyLeadRule(env, globals));
					break;
				// Symbol's type is null, so Throw gets NotFound with First consed onto Names.
				case 1832:
					returned = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound))).crossCons(env.lookupVariable(PredefinedSymbols.ConsSegment).apply(env.lookupVariable(PredefinedSymbols.First).crossCons(env.lookupVariable(PredefinedSymbols.Names).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
					break;
				// Get found First alone, so execution continues.
				case 1829:
					returned = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				// Neither the joined name nor First alone resolved; the thrown value carries First
				// followed by Names.
				case 1830:
					returned = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound))).crossCons(env.lookupVariable(PredefinedSymbols.ConsSegment).apply(env.lookupVariable(PredefinedSymbols.First).crossCons(env.lookupVariable(PredefinedSymbols.Names).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
					break;
				}
				return returned;
			}
			/// <summary>
			/// Pattern for id 6: the argument list must have exactly one element, which is bound to
			/// K; any other length gives theEmptyStream. Example: (x) binds K = x, while () and (x
			/// y) do not match.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ReferenceEquals(exp.cdr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.K, exp.car));
					return cframe;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// Body for id 6: reads K from the WorkingSet table with Gethash; the definition is
			/// forced so Tmp exists before it is read back and returned.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineSingleBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)))).forceAllSolutions();
				return env.lookupVariable(PredefinedSymbols.Tmp);
			}
			/// <summary>
			/// Pattern for id 2: binds the first argument to Class, the second to First and all
			/// remaining arguments, possibly none, to Names as a segment. Fewer than two arguments
			/// give theEmptyStream. Example: (C a b c) binds Class = C, First = a, Names = (b c).
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairPrefix(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Class, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.First, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return BindSequenceRest(exp, exp, cframe, env, globals);
			}
			/// <summary>
			/// Wraps the tail from exp up to nil in a SegmentAtom, so Names can later be spliced
			/// into an argument list with crossAppend; the extended frame is the result.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSequenceRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Names, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
			/// <summary>
			/// Body for id 2. Defines RecursiveLookup three times, from closures 3, 4 and 5, each
			/// built on this environment, then derives ClassInfo from Class and its entry proc and
			/// entry info from ClassInfo. Each definition is forced so the next line can read it.
			/// The final call passes Class, First, EntryProc and EntryInfo followed by every name
			/// spliced in by crossAppend, so Names = (b c) gives six arguments.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildRuleResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.RecursiveLookup, new RuleClosure4(3, env, globals)))).forceAllSolutions();
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.RecursiveLookup, new RuleClosure4(4, env, globals)))).forceAllSolutions();
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.RecursiveLookup, new RuleClosure4(5, env, globals)))).forceAllSolutions();
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.ClassInfo, env.lookupVariable(PredefinedSymbols.GetClass).apply(env.lookupVariable(PredefinedSymbols.Class).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)))).forceAllSolutions();
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.EntryProc, env.lookupVariable(PredefinedSymbols.StGetEntryProc).apply(env.lookupVariable(PredefinedSymbols.ClassInfo).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)))).forceAllSolutions();
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.EntryInfo, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.ClassInfo).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)))).forceAllSolutions();
				return env.lookupVariable(PredefinedSymbols.RecursiveLookup).apply(env.lookupVariable(PredefinedSymbols.Class).crossCons(env.lookupVariable(PredefinedSymbols.First).crossCons(env.lookupVariable(PredefinedSymbols.EntryProc).crossCons(env.lookupVariable(PredefinedSymbols.EntryInfo).crossCons(env.lookupVariable(PredefinedSymbols.Names).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals);
			}
			/// <summary>
			/// Pattern for id 5, the RecursiveLookup clause that searches the fourth argument (the
			/// entry info in BuildRuleResult's call) for Var: binds CurrentClass, Var and Proc from
			/// the first three arguments, requires the fourth to satisfy MatchListAtom, then binds
			/// all arguments after the fourth to Rest through call label 8. A missing argument
			/// gives theEmptyStream.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThreeElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.CurrentClass, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Var, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Proc, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				// MatchListAtom may yield one frame per occurrence of Var, so Rest is bound in
				// each of them through flatmap rather than once.
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					return MatchListAtom(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 8, exp.cdr, env, globals));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// Continuation target of call label 8: binds the arguments after the fourth to Rest.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> BindSegmentVariable(exp, exp, cframe, env, globals);
			/// <summary>
			/// Rest becomes a SegmentAtom from exp up to nil, which is empty when no arguments
			/// remain.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentVariable(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Rest, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
			/// <summary>
			/// Only a ListAtom matches; its expanded content is checked element by element, and any
			/// other value fails.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom)
					return MatchListElements(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom)exp).getExpandedListContent(), cframe, env, globals);
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// The list needs at least three elements: the first is skipped without a check, the
			/// second must be a SegmentAtom that is searched for Var, and MatchTail (call label 7)
			/// requires at least one more element after it. A list of one or two elements fails.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					exp = exp.cdr;
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					return MatchSegmentAtom(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 7, exp.cdr, env, globals));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// Requires a non-empty tail but ignores its contents, so the frame comes back
			/// unchanged; withEndingAtomToKons only builds the value PassThroughFrame discards.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					return PassThroughFrame(exp.withEndingAtomToKons(), cframe, env, globals);
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable PassThroughFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> cframe;
			/// <summary>
			/// Only a SegmentAtom matches; its segmentValue is searched from the start for elements
			/// equal to Var.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
					return MatchSegmentElements(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)exp).segmentValue(), cframe, env, globals);
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// Starts the search with the segment start and the current position both at the first
			/// element.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> MatchInterleavedSegments(exp, exp, cframe, env, globals);
			/// <summary>
			/// Finds every element of the segment that StringEqualP counts equal to Var, giving one
			/// frame per hit with S1 = the elements before the hit and S2 = the elements after it.
			/// iseg is the segment start and exp the current position. At the first hit, the frames
			/// found there are interleaved with a promise (call label 6) that resumes after exp, so
			/// later hits are computed only on demand. Example: segment (a v b v) with Var = v
			/// yields S1 = (a), S2 = (b v), then S1 = (a v b), S2 = ().
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInterleavedSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				// The frame from before S1 was bound; the resumed search starts from it so each
				// result frame carries only one S1 binding.
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframeCopy = cframe;
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable joinedStreams = null;
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segVar = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.S1, segVar));

				// setEnd mutates the SegmentAtom already bound in cframe, so S1 grows to cover
				// every skipped element without a new frame for each position.
				for (; !ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr, segVar.setEnd(exp))
				{
					// A position whose element does not equal Var gives theEmptyStream, and the
					// loop moves on to the next one.
					if (!ReferenceEquals((joinedStreams = this.MatchFirstElement(exp, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						return joinedStreams.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 6, exp, iseg, cframeCopy, env, globals));
				}
				// exp is nil here, so this gives theEmptyStream: no occurrence of Var remains.
				return MatchFirstElement(exp, cframe, env, globals);
			}
			/// <summary>
			/// Tests the element at exp: binds it to Var2, keeps the frame only if the guard in
			/// ProcessMatchResult passes, then binds the elements after it to S2 through call label
			/// 5. An empty position fails.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					return ProcessMatchResult(BindCurrentElement(exp.car, cframe, env, globals), env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, exp.cdr, env, globals));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// Continuation target of call label 5.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentAsMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> BindSegmentMatch(exp, exp, cframe, env, globals);
			/// <summary>
			/// S2 covers everything after the matched element up to the end of the segment.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.S2, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
			/// <summary>
			/// Guard step: evaluates CheckMatchCondition in env extended with the candidate frame
			/// and passes the frame on when the test is anything but FALSE. A single-valued test is
			/// decided at once; a test with several values goes through call label 4, which passes
			/// the frame on once for each value that is not FALSE. An empty candidate or an empty
			/// test gives theEmptyStream.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessMatchResult(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				if (ReferenceEquals(matchresult, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable tempflow = null;
					// The cast relies on matchresult being the Frame returned by
					// BindCurrentElement.
					tempflow = CheckMatchCondition(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult), globals);
					if (ReferenceEquals(tempflow, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						tempflow = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					else if (tempflow.isSingletonStream())
						if (!ReferenceEquals(tempflow, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
							tempflow = matchresult;
						else
							tempflow = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					else
						tempflow = tempflow.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4, matchresult));
					return tempflow;
				}
			}
			/// <summary>
			/// The guard condition: Var and Var2, both read through the adjoined frame, compared
			/// with the StringEqualP procedure.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckMatchCondition(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> env.lookupVariable(PredefinedSymbols.StringEqualP).apply(env.lookupVariable(PredefinedSymbols.Var).crossCons(env.lookupVariable(PredefinedSymbols.Var2).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
			/// <summary>
			/// Binds the candidate element to Var2 so the guard can compare it with Var.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCurrentElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Var2, exp));
				return cframe;
			}
			/// <summary>
			/// Body for id 5. Builds Key by string-appending DollarCPrefix, CurrentClass, DotString
			/// and Var, and sets Symbol to Get of that key; both are forced because the branches
			/// read them. If Rest is empty, 1846 returns Symbol, installing an entry when it is
			/// missing; otherwise 1845 treats Symbol's type as a class and looks the next element
			/// of Rest up there.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyTemplateRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.Key, env.lookupVariable(PredefinedSymbols.StringAppend).apply(WellKnownAtoms.DollarCPrefix.crossCons(env.lookupVariable(PredefinedSymbols.CurrentClass).crossCons(WellKnownAtoms.DotString.crossCons(env.lookupVariable(PredefinedSymbols.Var).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals)))).forceAllSolutions();
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.Symbol, env.lookupVariable(PredefinedSymbols.Get).apply(env.lookupVariable(PredefinedSymbols.Key).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)))).forceAllSolutions();
				return env.lookupVariable(PredefinedSymbols.EmptySegmentP).apply(env.lookupVariable(PredefinedSymbols.Rest).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1846, 1845, this, env, globals));
			}
			/// <summary>
			/// The NullP branch is forced so that a missing Symbol is created by
			/// InstallRuleBindings before Symbol is read back; when Symbol was present the branch
			/// yields TRUE and leaves it as it was.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunPatternSetup(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1844, 1843, this, env, globals)).forceAllSolutions();
				return env.lookupVariable(PredefinedSymbols.Symbol);
			}
			/// <summary>
			/// Creates and registers an entry for Key, in this order: ask Proc for its owner with
			/// EtGetOwner; make Type a list of DollarUnresolved's result and nil; store Type under
			/// Key in the table Cdr(Owner); build the entry with MakeEntry; store it in WorkingSet
			/// under the same key string; send EtAddTable with Proc's tables to the entry's proc;
			/// finally send EtPropagate with Type and return that result. Each step is forced
			/// before the next reads its result.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InstallRuleBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				// The child environment keeps Owner, Type and SProc out of the environment that
				// ApplyTemplateRule set up.
				env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.Owner, env.lookupVariable(PredefinedSymbols.Proc).apply(env.lookupVariable(PredefinedSymbols.EtGetOwner).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)))).forceAllSolutions();
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.Type, env.lookupVariable(PredefinedSymbols.List).apply(env.lookupVariable(PredefinedSymbols.DollarUnresolved).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)))).forceAllSolutions();
				env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.Key).crossCons(env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.Owner).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.Type).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).forceAllSolutions();
				// setVariable updates the Symbol that ApplyTemplateRule defined, which
				// RunPatternSetup reads after this branch.
				env.setVariable(PredefinedSymbols.Symbol, env.lookupVariable(PredefinedSymbols.MakeEntry).apply(env.lookupVariable(PredefinedSymbols.Owner).crossCons(env.lookupVariable(PredefinedSymbols.Key).crossCons(env.lookupVariable(PredefinedSymbols.Type).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)).forceAllSolutions();
				// Rebuilds the same string as Key and stores the new entry in WorkingSet under it,
				// the table that id 6 reads with Gethash.
				env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(WellKnownAtoms.DollarCPrefix.crossCons(env.lookupVariable(PredefinedSymbols.CurrentClass).crossCons(WellKnownAtoms.DotString.crossCons(env.lookupVariable(PredefinedSymbols.Var).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).forceAllSolutions();
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.SProc, env.lookupVariable(PredefinedSymbols.StGetEntryProc).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)))).forceAllSolutions();
				// crossAppend splices the list returned by Proc's EtGetTables after EtAddTable, so
				// each table is a separate argument.
				env.lookupVariable(PredefinedSymbols.SProc).apply(env.lookupVariable(PredefinedSymbols.EtAddTable).crossCons(env.lookupVariable(PredefinedSymbols.Proc).apply(env.lookupVariable(PredefinedSymbols.EtGetTables).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
				return env.lookupVariable(PredefinedSymbols.SProc).apply(env.lookupVariable(PredefinedSymbols.EtPropagate).crossCons(env.lookupVariable(PredefinedSymbols.Type).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
			}
			/// <summary>
			/// Rest is not empty: Symbol is replaced by its symbol type, and StringP on that type
			/// picks 1842, which continues the lookup in that class, or 1841, which throws NotFound
			/// with Rest.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				env.setVariable(PredefinedSymbols.Symbol, env.lookupVariable(PredefinedSymbols.StGetSymbolType).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();
				return env.lookupVariable(PredefinedSymbols.StringP).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1842, 1841, this, env, globals));
			}
			/// <summary>
			/// Pattern for id 4, the RecursiveLookup clause that moves to a parent class: binds
			/// CurrentClass, Var and Proc, requires the fourth argument to be a ListAtom whose
			/// first element becomes ParentClass, then binds the arguments after the fourth to Rest
			/// through call label 2.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLeadingElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.CurrentClass, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Var, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Proc, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					return MatchListAtomElements(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, exp.cdr, env, globals));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// Continuation target of call label 2.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> BindNestedSegment(exp, exp, cframe, env, globals);
			/// <summary>
			/// Rest spans the arguments after the fourth and is empty when there are none.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindNestedSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Rest, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
			/// <summary>
			/// Any value other than a ListAtom fails this pattern.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListAtomElements(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom)
					return MatchRestOfList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom)exp).getExpandedListContent(), cframe, env, globals);
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// The list must have at least three elements: the first becomes ParentClass, the
			/// second is skipped and from the third on they only have to exist. Example: (P x y)
			/// binds ParentClass = P, while (P x) fails.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRestOfList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.ParentClass, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					exp = exp.cdr;
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					return IgnoreTailFrame(exp.withEndingAtomToKons(), cframe, env, globals);
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// Discards the tail; only its existence was required.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IgnoreTailFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> cframe;
			/// <summary>
			/// Body for id 4: with no ParentClass the search for Var has run out of classes and
			/// 1840 throws NotFound; otherwise 1839 repeats the lookup in the parent class.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunMatchWithSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.ParentClass).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1840, 1839, this, env, globals));
			/// <summary>
			/// Calls RecursiveLookup with ParentClass in place of the current class, the same Var
			/// and Proc, the parent's entry info from StGetEntryInfo(GetClass(ParentClass)), and
			/// the elements of Rest spliced after them. The result is stored in WorkingSet under
			/// the string built from DollarCPrefix, CurrentClass, DotString and Var, the same form
			/// InstallRuleBindings uses, and then returned.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildTemplateResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				// A child environment, so defining Tmp does not touch a Tmp in the caller's
				// environment.
				env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.RecursiveLookup).apply(env.lookupVariable(PredefinedSymbols.ParentClass).crossCons(env.lookupVariable(PredefinedSymbols.Var).crossCons(env.lookupVariable(PredefinedSymbols.Proc).crossCons(env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.GetClass).apply(env.lookupVariable(PredefinedSymbols.ParentClass).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.Rest).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals)))).forceAllSolutions();
				env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(WellKnownAtoms.DollarCPrefix.crossCons(env.lookupVariable(PredefinedSymbols.CurrentClass).crossCons(WellKnownAtoms.DotString.crossCons(env.lookupVariable(PredefinedSymbols.Var).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).forceAllSolutions();
				return env.lookupVariable(PredefinedSymbols.Tmp);
			}
			/// <summary>
			/// Pattern for id 3, the RecursiveLookup clause for an empty fourth argument: binds
			/// CurrentClass, Var and Proc, requires the fourth argument to be Compound.nil, and
			/// binds everything after it to Rest. Example: (C v p ()) matches with an empty Rest.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThreeThenEmpty(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.CurrentClass, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Var, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Proc, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				// ReferenceEquals, so the fourth argument must be the shared Compound.nil instance
				// itself.
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ReferenceEquals(exp.car, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					exp = exp.cdr;
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return BindRemainingSegment(exp, exp, cframe, env, globals);
			}
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainingSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Rest, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
			/// <summary>
			/// Body for id 3: there is nothing left to search, so Throw gets the quoted NotFound
			/// symbol and Var consed onto Rest.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplySegmentSubstitution(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound))).crossCons(env.lookupVariable(PredefinedSymbols.ConsSegment).apply(env.lookupVariable(PredefinedSymbols.Var).crossCons(env.lookupVariable(PredefinedSymbols.Rest).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
			/// <summary>
			/// Pattern for id 0: binds Prefix and First from the first two arguments and every
			/// remaining argument to Names; fewer than two arguments fail. Example: (p f a b) gives
			/// Prefix = p, First = f, Names = (a b).
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTwoElementPrefix(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Prefix, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.First, exp.car));
					exp = exp.cdr;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return BindRestMatch(exp, exp, cframe, env, globals);
			}
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Names, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
			/// <summary>
			/// Body for id 0. Maps closure id 1 over Names so each name gets DotString in front,
			/// and string-appends Prefix, First and those pieces into one key for Get. Example:
			/// Names = (a b) appends Prefix, First, DotString+a and DotString+b. When Get finds the
			/// key its value is returned (1837); when it does not, 1838 resolves First alone and
			/// looks the names up from there.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandPredicate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(PredefinedSymbols.Symbol, env.lookupVariable(PredefinedSymbols.Get).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(env.lookupVariable(PredefinedSymbols.Prefix).crossCons(env.lookupVariable(PredefinedSymbols.First).crossCons(env.lookupVariable(PredefinedSymbols.MapSegment).apply(new RuleClosure4(1, env, globals).crossCons(env.lookupVariable(PredefinedSymbols.Names).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)))).forceAllSolutions();
				return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1838, 1837, this, env, globals));
			}
			/// <summary>
			/// Each step is forced before the next, and each failed step throws NotFound. Get looks
			/// up Prefix followed by First alone; the symbol type of the result replaces Symbol;
			/// ApplyLeadRule reduces that type to the argument of its DollarId form; the result
			/// must be a string. Finally LookupInClass is called with Symbol and every name spliced
			/// after it.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteRuleSequence(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				env.setVariable(PredefinedSymbols.Symbol, env.lookupVariable(PredefinedSymbols.Get).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(env.lookupVariable(PredefinedSymbols.Prefix).crossCons(env.lookupVariable(PredefinedSymbols.First).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();
				env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1830, 1829, this, env, globals)).forceAllSolutions();
				env.setVariable(PredefinedSymbols.Symbol, env.lookupVariable(PredefinedSymbols.StGetSymbolType).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();
				env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1832, 1831, this, env, globals)).forceAllSolutions();
				// The first conditional only inverts StringP's answer; the second throws when the
				// inverted value is true, that is, when Symbol is not a string.
				env.lookupVariable(PredefinedSymbols.StringP).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1834, 1833, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1836, 1835, this, env, globals)).forceAllSolutions();
				return env.lookupVariable(PredefinedSymbols.LookupInClass).apply(env.lookupVariable(PredefinedSymbols.Symbol).crossCons(env.lookupVariable(PredefinedSymbols.Names).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
			}
			/// <summary>
			/// Takes the first value of Symbol and, if it is a DollarId functor form with exactly
			/// one argument, returns that argument N; otherwise returns Compound.nil, which the
			/// StringP test in ExecuteRuleSequence then rejects.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyLeadRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(PredefinedSymbols.Symbol).getHead();
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable tempframe = null;
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (!ReferenceEquals((tempframe = MatchHeadFunctor(exp, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
				{
					// The frame is adjoined only to read N back; the extended environment does not
					// leave this method.
					env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tempframe.getHead());
					return env.lookupVariable(PredefinedSymbols.N);
				}
				else
				{
					return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
				}
			}
			/// <summary>
			/// A null result from wfeFunctorCheckExpression means no match; otherwise the result is
			/// treated as a compound whose cdr is the functor's argument list.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				if (!ReferenceEquals((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, PredefinedSymbols.DollarId)), null))
					return BindFunctorArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// Exactly one argument is accepted and bound to N; zero arguments or two or more fail.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFunctorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ReferenceEquals(exp.cdr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.N, exp.car));
					return cframe;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// Pattern for id 1: exactly one argument, bound to X. ExpandPredicate creates id 1
			/// closures to map over Names.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ReferenceEquals(exp.cdr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.X, exp.car));
					return cframe;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			/// <summary>
			/// Body for id 1: string-appends DotString in front of X, so for X = a the result is
			/// DotString followed by a.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyGuardedRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
				=> env.lookupVariable(PredefinedSymbols.StringAppend).apply(WellKnownAtoms.DotString.crossCons(env.lookupVariable(PredefinedSymbols.X).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
			/// <summary>
			/// Continuation dispatcher for GenericInternalFunction and GenericPromise objects made
			/// in this class; the label picks the step and state holds what was saved when it was
			/// made. Labels 0, 1, 3, 9 and 10 adjoin the frame from arg.getHead() onto this
			/// closure's env and run a rule body with state[0] as globals. Labels 2, 5, 7 and 8
			/// receive a Frame in arg and continue a pattern with the remaining list in state[0].
			/// Label 4 filters guard values and label 6 resumes a segment search.
			/// </summary>
			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
			{
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable returned = null;
				switch (label)
				{
				case 0:
					// The extended environment is kept in the static
					// InternalFunction.addjoinresult and passed straight to the body.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					returned = ExpandPredicate(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				case 1:
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					returned = ApplySegmentSubstitution(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				case 2:
					returned = MatchNestedElements((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				case 3:
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					returned = RunMatchWithSegment(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				// Label 4: a guard value other than FALSE lets the saved frame in state[0]
				// through; FALSE drops it.
				case 4:
					returned = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					if (!ReferenceEquals(arg, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
						returned = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0];
					break;
				case 5:
					returned = BindSegmentAsMatch((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				case 6:
					// Label 6 restarts one element past the saved position, from the frame saved
					// without S1 (cframeCopy), with the original segment start iseg.
					returned = MatchInterleavedSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
					break;
				case 7:
					returned = MatchTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				case 8:
					returned = MatchSegmentRemainder((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				case 9:
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					returned = ApplyTemplateRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				case 10:
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					returned = BuildRuleResult(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				}
				return returned;
			}
			/// <summary>
			/// Selects the rule apply uses; set once by the constructor. Ids 0 to 6 have cases in
			/// apply.
			/// </summary>
			private int closureid = 0;
			/// <summary>
			/// env goes to the ClosureAtom base and becomes the environment that every pattern and
			/// body of this closure extends.
			/// </summary>
			public RuleClosure4(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
			/// <summary>
			/// Matches args against the pattern for closureid. On a match, the body runs at once in
			/// env extended with the first frame, unless exp is PredefinedSymbols.CallXOperator;
			/// then every matching frame is mapped through call with the body's label and a stream
			/// of results comes back. Ids 1 and 6 have no such path and always run the body on the
			/// first frame.
			/// </summary>
			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable args2 = null;
				switch (closureid)
				{
				case 5:
					args2 = MatchThreeElements(args, env, globals);
					// Only the first frame from MatchThreeElements is used on this path, even
					// though the segment search can yield one frame per occurrence of Var.
					if (!ReferenceEquals(args2, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						if (!ReferenceEquals(exp, PredefinedSymbols.CallXOperator))
							result = ApplyTemplateRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args2.getHead()), globals);
						else
							result = args2.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 9, globals));
					break;
				case 4:
					args2 = MatchLeadingElements(args, env, globals);
					if (!ReferenceEquals(args2, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						if (!ReferenceEquals(exp, PredefinedSymbols.CallXOperator))
							result = RunMatchWithSegment(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args2.getHead()), globals);
						else
							result = args2.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, globals));
					break;
				case 3:
					args2 = MatchThreeThenEmpty(args, env, globals);
					if (!ReferenceEquals(args2, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						if (!ReferenceEquals(exp, PredefinedSymbols.CallXOperator))
							result = ApplySegmentSubstitution(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args2.getHead()), globals);
						else
							result = args2.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, globals));
					break;
				case 1:
					args2 = MatchSingleArgument(args, env, globals);
					if (!ReferenceEquals(args2, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						result = ApplyGuardedRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args2.getHead()), globals);
					break;
				case 6:
					args2 = BindSingleItem(args, env, globals);
					if (!ReferenceEquals(args2, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						result = DefineSingleBinding(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args2.getHead()), globals);
					break;
				case 2:
					args2 = MatchPairPrefix(args, env, globals);
					if (!ReferenceEquals(args2, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						if (!ReferenceEquals(exp, PredefinedSymbols.CallXOperator))
							result = BuildRuleResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args2.getHead()), globals);
						else
							result = args2.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 10, globals));
					break;
				case 0:
					args2 = MatchTwoElementPrefix(args, env, globals);
					if (!ReferenceEquals(args2, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						if (!ReferenceEquals(exp, PredefinedSymbols.CallXOperator))
							result = ExpandPredicate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args2.getHead()), globals);
						else
							result = args2.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, globals));
					break;
				}
				// No match: under CallXOperator the result is an empty stream, a SymbolAtom exp is
				// returned unchanged, and any other exp raises OutOfTheLanguageException.
				if (ReferenceEquals(args2, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
					if (ReferenceEquals(exp, PredefinedSymbols.CallXOperator))
						result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
						result = exp;
					else
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
				return result;
			}
		}
	}
}
