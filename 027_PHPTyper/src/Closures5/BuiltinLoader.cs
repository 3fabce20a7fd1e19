/*
 * Fills an Environment with the typer's built-in bindings in one fixed pass. initialize first runs
 * RunStartupCall, then binds each symbol in turn, forcing every defineVariable result with
 * forceAllSolutions before the next statement starts. Most bindings are closure objects built from
 * an integer selector plus the same env and globals; the rest are starting values (Compound.nil or
 * AtomConstants.EmptyString) or values made by applying procedures already in env. Order matters:
 * StringSymbol and SegmentSymbol must be bound before initialize runs, and TyperUtilsArrow must be
 * defined before TyperUtils is computed from it.
 */
using PHPTyper.Closures5;
using System;

namespace PHPTyper.Closures5 {
    /// <summary>
    /// Marked serializable for the .NET serialization machinery. The class declares no fields of
    /// its own; everything initialize produces is written into the Environment passed to it rather
    /// than kept in this object, so the only link between initialize and RunStartupCall is the env
    /// and globals they both receive.
    /// </summary>
    [global::System.Serializable()]
    public class BuiltinLoader : Zenletia.Kablok.Runtime.utils.FileBase {

        /// <summary>
        /// Loads every built-in into env and returns 1. It reads env as well as writing it:
        /// StringSymbol and SegmentSymbol are fetched with lookupVariable and applied, so the
        /// caller must have bound them already. Each closure's integer argument tells apart
        /// instances of one class; the numbers are set per class and are not a running count
        /// (FileProcedure gets 0, 2, 4; SystemProcedure 0, 2, 3). Several symbols get repeated
        /// defineVariable calls, such as PackSegment three times and GetAncestorForMember three
        /// times; what a repeat does is decided by Environment, so keep their relative order when
        /// editing.
        /// </summary>
        public int initialize (Zenletia.Kablok.Runtime.evaluator.environments.Environment @env, Zenletia.Kablok.Runtime.evaluator.Globals @globals) {
            // The startup call runs before any binding is made; its Flowable result is forced and
            // then dropped. Newline is next bound to the result of applying the StringSymbol
            // procedure to a one-element list holding AtomConstants.NewLineChar. That list is
            // built only on first use and kept in AtomConstants.CachedCompound16: when the field
            // is non-null the conditional returns it, otherwise it builds the Compound, stores it
            // in the field and returns it. A second initialize call therefore reuses the same
            // Compound instance instead of allocating a new one.
            RunStartupCall(@env, @globals).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.Newline, ((@env).lookupVariable(TyperSymbols.StringSymbol)).apply((AtomConstants.CachedCompound16!=null)?(AtomConstants.CachedCompound16):(AtomConstants.CachedCompound16=new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((AtomConstants.NewLineChar), global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.Pad, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxRuleClosure2(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.Tab, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxRuleClosure2(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TrimR, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxRuleClosure2(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.Break, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxRuleClosure2(5, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SegmentAppend, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RelationClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SegmentAppend, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RelationClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.MapFilterSegment, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RelationClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SelectUniqueFromSegment, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RelationClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.AllInSegmentP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosureAtom(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SomeInSegmentP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosureAtom(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.InSegmentP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosureAtom(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.InSegmentP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosureAtom(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.PackSegment, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosure2(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.PackSegment, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosure2(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.PackSegment, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosure2(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.HashtableObjToSegment, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosure2(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.IsVbPrimitiveLibraryP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new HashProcedure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetMostLeftSide, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new HashProcedure(1, @env, @globals)).forceAllSolutions();
            // TyperUtilsArrow is bound through ClosureFactory.Define instead of a direct
            // defineVariable. This must stay ahead of the later statement that looks up
            // TyperUtilsArrow and applies it to an empty argument list to produce TyperUtils;
            // moved below it, that lookup would run before the symbol is defined. Further down,
            // the typer's state variables get starting values: the scope, current module, current
            // statement and ExtSymboltable entries begin as Compound.nil; the file name, temp
            // directory, module name and project name begin as AtomConstants.EmptyString;
            // ListModuleNames begins as SegmentSymbol applied to an empty list.
            ClosureFactory.Define(TyperSymbols.TyperUtilsArrow, @env, @globals).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.IsModuleNameP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new HashProcedure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.StringToSegment, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new HashProcedure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.StringToSegment, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxRuleClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.RemoveVal, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxRuleClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.RemovePrefix, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxRuleClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.IsPropNameP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxRuleClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.RemovePropPrefix, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure2(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.IsALibraryPmeP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure2(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperHighestNumericType2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure2(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperHighestNumericType2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure2(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperHighestNumericType2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new BindingFormClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperHighestNumericType2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new BindingFormClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperHighestNumericType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new BindingFormClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperHighestNumericType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new BindingFormClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperHighestAdditionableType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new LetFormClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperGetNextNumtype, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new LetFormClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetTyperProjectScope, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new LetFormClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetTyperTemporaryScope, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new LetFormClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetTyperCurrentModuleScope, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ArgumentBindingClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetTyperCurrentModule, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ArgumentBindingClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetTyperTmpdir, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ArgumentBindingClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetTyperCurrentFileName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ArgumentBindingClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetModuleName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new VariableBindingClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetTyperProjectName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new VariableBindingClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetExtSymboltableEnv, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new VariableBindingClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetExtSymboltableType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new VariableBindingClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.AddPrimitives, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new FormatProcedure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.AddGlobalBinding, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new FormatProcedure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetListModuleNames, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new FormatProcedure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.AddModuleBindingWithClass, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new FormatProcedure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.AddModuleBinding, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure3(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.AddModuleFrameBinding, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure3(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetInitial, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure3(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.UpdateGlobalBinding, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure3(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.UpdateScopeGlobalRef, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new FileProcedure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperBuildFunc, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new FileProcedure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.BuildUtFrame, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new FileProcedure(4, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperBuildUtClass, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SystemProcedure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetUtClass, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SystemProcedure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetTyperLastEvaluatedType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SystemProcedure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperProjectRecordLocal, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ProcedureClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.LibraryProjectRecordLocal, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ProcedureClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SolvedTypesToString, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ProcedureClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetTyperCurrentModuleScope, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ProcedureClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetTyperCurrentModuleScopeModuleName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new DefinitionClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SetTyperTemporaryScope, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new DefinitionClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperProjectScopeAddBinding, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new DefinitionClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperRecordLocalCurrentModuleScope, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new DefinitionClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperProjectScopeFullOwner, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new QueryClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SolvedTypesSolvedTypesTable, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new QueryClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.ImplementsClassP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new QueryClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetAllValues, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new QueryClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetAllValues, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RelationClosure2(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetImplementsClass, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RelationClosure2(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetEventName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RelationClosure2(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetEventModuleName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RelationClosure2(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TypeAndJoin, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuntimeClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperProjectScope, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperLibraryScope, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperTemporaryScope, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperCurrentModuleScope, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperCurrentProcScope, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperCurrentModule, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperTmpdir, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) AtomConstants.EmptyString).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperCurrentFileName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) AtomConstants.EmptyString).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.ModuleName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) AtomConstants.EmptyString).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperProjectName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) AtomConstants.EmptyString).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.ExtSymboltableEnvStar, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.ExtSymboltableType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.ListModuleNames, ((@env).lookupVariable(TyperSymbols.SegmentSymbol)).apply((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperCurrentStatement, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.ViewDot, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuntimeClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GenerateVbtableCollection, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuntimeClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.CreateControlArrayType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuntimeClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GenerateVbtableControlArray, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.IsWrapClassP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.BuildInstance, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.IsALibraryClassP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new RuleClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.IsALibraryClassP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ClauseClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.IsLibraryPatchP, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ClauseClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TyperUtils, ((@env).lookupVariable(TyperSymbols.TyperUtilsArrow)).apply((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TotypeStar, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ClauseClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TotypeStar, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new ClauseClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TostringStar, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.TostringStar, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SaveFile, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.AdjustSegSize, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SpecialFormClosure(4, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.SmallerSegFill, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new MacroExpander(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.AdjustContext, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new MacroExpander(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.AdjustContext, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new MacroExpander(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetTypeClassFrame, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new MacroExpander(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetAncestorForMember, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxClosure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetAncestorForMember, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxClosure(1, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetAncestorForMember, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxClosure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.AdjustSegSize, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SyntaxClosure(3, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.GetArgsTypes, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new BreakProcedure(0, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.FillArgs, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new BreakProcedure(2, @env, @globals)).forceAllSolutions();
            (@env).defineVariable(TyperSymbols.FillArgs, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new BreakProcedure(3, @env, @globals)).forceAllSolutions();
            // The status is the constant 1 whenever control reaches this line, whatever the forced
            // results above held. A failure in an earlier step cannot be reported through this
            // value; it can only reach the caller as whatever the runtime calls throw, and then
            // this return is not reached at all. Callers that test the result therefore learn only
            // that the whole sequence of definitions ran to the end.
            return  (1);
        }

        /// <summary>
        /// Startup step that initialize runs and forces before it binds anything. It forces
        /// Compound.nil twenty-one times in a row, then returns the result of applying the
        /// procedure bound to SegmentSymbol to an empty argument list, with null and globals as the
        /// other two arguments. The lookup goes through env, so SegmentSymbol must already be bound
        /// when initialize starts; this is the first read of env during the whole load, ahead of
        /// the StringSymbol lookup for Newline.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunStartupCall (Zenletia.Kablok.Runtime.evaluator.environments.Environment @env, Zenletia.Kablok.Runtime.evaluator.Globals @globals) {
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            // The Flowable is returned unforced; forcing is left to the caller, and initialize
            // forces it at once and discards the value. ListModuleNames is later given a value
            // from the same kind of call, SegmentSymbol applied to Compound.nil with null and
            // globals, but through a separate apply. Whether the two results are one object
            // therefore depends on the SegmentSymbol procedure, not on this method, so nothing
            // here should assume they are shared.
            return ((@env).lookupVariable(TyperSymbols.SegmentSymbol)).apply((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, @globals);
        }
    }
}
