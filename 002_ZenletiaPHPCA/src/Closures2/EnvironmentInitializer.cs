/*
 * Fills a runtime environment with this program's rule-level procedures and variables. Each
 * RuleSymbols name is bound to a new closure, a shared constant or a computed value. Every
 * defineVariable result is forced with forceAllSolutions before the next line runs. Closures are
 * built over the same env and globals they are defined into, so their bodies can later look up
 * names bound here. The integer given to each closure is its first constructor argument; in
 * JoinClosure that argument selects the branch apply runs.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

namespace Zenletia.PHPCA.Closures2
{
	[Serializable]
	public class EnvironmentInitializer : FileBase
	{
		/// <summary>
		/// Returns 1 after all definitions have run; an exception from any definition or lookup
		/// propagates to the caller.
		/// </summary>
		public int initialize(Environment env,Globals globals)
		{
			// The four ReferenceSearchClosure instances differ only in their id, 0 to 3, one per
			// name.
			env.defineVariable(RuleSymbols.GetStringResExt,(Flowable)(new ReferenceSearchClosure(0,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.GetStringResExtNoLink,(Flowable)(new ReferenceSearchClosure(1,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.GetEwiLink,(Flowable)(new ReferenceSearchClosure(2,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.SearchExtReference,(Flowable)(new ReferenceSearchClosure(3,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.AddReference,(Flowable)(new QueryClosure2(0,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.AddExtReference,(Flowable)(new QueryClosure2(1,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.AddAssemblyInfo,(Flowable)(new QueryClosure2(2,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.GenerateStrongNameKey,(Flowable)(new QueryClosure2(3,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.InitSupportManager,(Flowable)(new QueryClosure3(0,env,globals))).forceAllSolutions();
			// AddSupport is defined three times in a row, with ids 1, 2 and 3. Which closure the
			// name ends up holding depends on how defineVariable treats a symbol that is already
			// bound.
			env.defineVariable(RuleSymbols.AddSupport,(Flowable)(new QueryClosure3(1,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.AddSupport,(Flowable)(new QueryClosure3(2,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.AddSupport,(Flowable)(new QueryClosure3(3,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.GetSupportClassname,(Flowable)(new SegmentClosure(0,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.GetStringRes,(Flowable)(new SegmentClosure(1,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.InitWin32ApiManager,(Flowable)(new SegmentClosure(2,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.AddWin32Api,(Flowable)(new SegmentClosure(3,env,globals))).forceAllSolutions();
			// AddWin32Api likewise gets three successive definitions: SegmentClosure 3, then
			// LetClosure 0 and LetClosure 1.
			env.defineVariable(RuleSymbols.AddWin32Api,(Flowable)(new LetClosure(0,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.AddWin32Api,(Flowable)(new LetClosure(1,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.GetWin32ApiClassname,(Flowable)(new LetClosure(2,env,globals))).forceAllSolutions();
			// The log variable is defined and then set to the shared LispConstants.ZeroValue atom,
			// so it starts at zero.
			env.defineVariable(RuleSymbols.RsMigrationLog,(Flowable)(LispConstants.ZeroValue)).forceAllSolutions();
			env.setVariable(RuleSymbols.RsMigrationLog,(Flowable)(LispConstants.ZeroValue)).forceAllSolutions();
			env.defineVariable(RuleSymbols.InitErrorManager,(Flowable)(new LetClosure(3,env,globals))).forceAllSolutions();
			// MakeHashEqual is not defined in this method, so it must already be bound in env
			// before initialize is called. It is applied to an empty argument list with a null
			// expression, and its result becomes EwisPrinted.
			env.defineVariable(RuleSymbols.EwisPrinted,(Flowable)(env.lookupVariable(RuleSymbols.MakeHashEqual).apply(Compound.nil,null,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.WriteToLog,(Flowable)(new RelationClosure(0,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.WriteToLogExt,(Flowable)(new RelationClosure(1,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.RsUpdateStatus,(Flowable)(new RelationClosure(2,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.RsUpdatePercent,(Flowable)(new RelationClosure(4,env,globals))).forceAllSolutions();
			// LogmGetNum, and below it DoDisplayLog and GetEwiString, each get two consecutive
			// definitions, in the same pattern as AddSupport.
			env.defineVariable(RuleSymbols.LogmGetNum,(Flowable)(new QueryClosure(0,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.LogmGetNum,(Flowable)(new QueryClosure(1,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.DoDisplayLog,(Flowable)(new QueryClosure(2,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.DoDisplayLog,(Flowable)(new QueryClosure(3,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.GetEwiString,(Flowable)(new SolverClosure(0,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.GetEwiString,(Flowable)(new SolverClosure(1,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.GetEwiParamsExt,(Flowable)(new SolverClosure(3,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.GetEwiParamsExtNoLink,(Flowable)(new RuleClosure(0,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.DoDisplayLogExt,(Flowable)(new RuleClosure(2,env,globals))).forceAllSolutions();
			// UpgradeTodo is bound to its own symbol, so looking it up yields the symbol itself.
			env.defineVariable(RuleSymbols.UpgradeTodo,(Flowable)(RuleSymbols.UpgradeTodo)).forceAllSolutions();
			env.defineVariable(RuleSymbols.MakeTodo,(Flowable)(new RuleClosure(3,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.SourceWarning,(Flowable)(new PatternRuleClosure(0,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.EwiNameFix,(Flowable)(new PatternRuleClosure(1,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.ApplyEwiParamPatch,(Flowable)(new PatternRuleClosure(2,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.NormalizeEwiParams,(Flowable)(new PatternRuleClosure(3,env,globals))).forceAllSolutions();
			// The warning printers take RelationClosure2 ids 0 to 3 in the order DoPrintWarning,
			// PrintWarningExt, DoPrintWarningExt, PrintWarning.
			env.defineVariable(RuleSymbols.DoPrintWarning,(Flowable)(new RelationClosure2(0,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.PrintWarningExt,(Flowable)(new RelationClosure2(1,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.DoPrintWarningExt,(Flowable)(new RelationClosure2(2,env,globals))).forceAllSolutions();
			env.defineVariable(RuleSymbols.PrintWarning,(Flowable)(new RelationClosure2(3,env,globals))).forceAllSolutions();
			// 1 is the only value returned; failures surface as exceptions rather than as another
			// return code.
			return 1;
		}
	}
	
}
