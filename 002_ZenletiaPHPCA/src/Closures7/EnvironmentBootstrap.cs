/*
 * Fills an interpreter environment with built-in bindings through one long, fixed sequence of
 * defineVariable calls. Each call pairs a symbol from PredefinedSymbols with either a newly built
 * closure object or one of the integer atoms one to seven. Control enters at initialize. It first
 * runs BuildPrelude, then makes the bindings in order, and partway through loads a program under
 * DollarDollarSymbolTable and uses the loaded value to compute the StarSt binding. The result of
 * each call goes to forceAllSolutions before the next statement runs. The env and globals given to
 * initialize are the only shared state, and they are passed unchanged to every closure constructor
 * and to the loader.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;

using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.Closures7 {
    /// <summary>
    /// Serializable marks the type for runtime serialization, but the class declares no fields of
    /// its own, so any serialized state comes from FileBase. An instance keeps nothing between
    /// calls, because initialize and BuildPrelude take the environment and globals as arguments
    /// each time. One instance can therefore set up several environments. Calling initialize twice
    /// with the same env repeats every defineVariable call against it.
    /// </summary>
    [System.Serializable]
    public class EnvironmentBootstrap: Zenletia.Kablok.Runtime.utils.FileBase  {
        /// <summary>
        /// Returns 1 after every statement has run, and there is no branch, so the sequence and
        /// binding order are fixed. Each closure class is built with small integer indices plus the
        /// same env and globals: TryCatchClosure with 0, 2 and 3, PatternMatchClosure with 0 to 3,
        /// and SequenceFlow with 0, 1, 2 and 4. What an index selects is decided inside those
        /// classes. Several symbols, such as GetTypeName, appear in more than one defineVariable
        /// call, so the outcome for them depends on how defineVariable treats a repeated symbol.
        /// </summary>
        public int initialize(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // BuildPrelude runs before any binding is made, and its returned value is forced like
            // every later step. It reads neither env nor globals and returns Compound.nil, so it
            // adds no binding to env itself.
            BuildPrelude(env, globals).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.GetTypeName , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new TryCatchClosure( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.GetTypeName , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new TryCatchClosure( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.GetTypeName , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new TryCatchClosure( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.GetTypeName , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PatternMatchClosure( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.GetTypeName , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PatternMatchClosure( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.AppendDims , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PatternMatchClosure( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.AppendDims , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PatternMatchClosure( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.AddParamsToName , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FormClosure( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StInheritsP , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FormClosure( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StVarExistP , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FormClosure( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StVarExistP , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ControlFlowClosure( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StAddGlobalVar , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ControlFlowClosure( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StAddGlobalVar , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ControlFlowClosure( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StAddGlobalVar , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new StringOperationFlow( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StRemoveVar , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new StringOperationFlow( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StRemoveVar , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new StringOperationFlow( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StRemoveVar , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new StringOperationFlow( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StAddNewVar , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PatternClosure( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StAddNewVar , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PatternClosure( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StSetVarInitValue , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PatternClosure( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetVarInitValue , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PatternClosure( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetType , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new MapFormClosure( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetType , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new MapFormClosure( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetCompleteName , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new MapFormClosure( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetCompleteName , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new MapFormClosure( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetParent , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new AppendRelation( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StBuiltinP , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new AppendRelation( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StIsFromUserP , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new AppendRelation( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetTypeHandle , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new AppendRelation( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetMethodHandle , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PartitionRelation( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetMethodHandle , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PartitionRelation( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StIsMethodOverrided , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PartitionRelation( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetConstructorHandle , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new PartitionRelation( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetConstructorHandle , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new QueryClosure( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetVarHandle , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new QueryClosure( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetVarHandle , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new QueryClosure( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetClassName , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new QueryClosure( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StIsClass , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ProtectedClosureAtom( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StIsClass , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ProtectedClosureAtom( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StIsVariable , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ProtectedClosureAtom( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StIsVariable , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new SequenceFlow( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetOriginalParamTypes , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new SequenceFlow( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetRefParams , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new SequenceFlow( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetRefParams , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new SequenceFlow( 4 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetNamesParams , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new MacroFlow( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetNamesParams , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new MacroFlow( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetOriginalParamTypes , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new MacroFlow( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.IsKeywordInConflictP , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new EvalFlow( 0 , env, globals)))
                .forceAllSolutions()
                ;
            // The load runs before the next statement, which looks up DollarDollarSymbolTable in
            // env and applies the value it finds. The argument list for that application is the
            // current value of BuiltinsTable consed onto Compound.nil, which gives a one-element
            // list, and the second apply argument is null. The result of the application, not the
            // looked-up value itself, becomes the StarSt binding. No defineVariable call in this
            // method binds BuiltinsTable, so its value comes from env as it stands when that
            // lookup runs.
            ProgramLoader.Load( PredefinedSymbols.DollarDollarSymbolTable , env, globals)
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StarSt , env.lookupVariable( PredefinedSymbols.DollarDollarSymbolTable ).apply(env.lookupVariable( PredefinedSymbols.BuiltinsTable ).crossCons( ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetEntryProc , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new EvalFlow( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetEntryProc , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new EvalFlow( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetEntryInfo , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new EvalFlow( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetEntryInfo , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FindAllClosure( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetEntryInitValue , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FindAllClosure( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetEntryInitValue , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FindAllClosure( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetSymbolInitValue , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FindAllClosure( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StSetSymbolInitValue , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FindAllPairsClosure( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StSetSymbolInitValue , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FindAllPairsClosure( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetSymbolModifiers , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FindAllPairsClosure( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetSymbolType , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FindAllPairsClosure( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StSetSymbolType , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure6( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetFunctionType , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure6( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StSetFunctionType , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure6( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetParamType , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure6( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetParams , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new QueryFormClosure( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetParamName , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new QueryFormClosure( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetParamsNames , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new QueryFormClosure( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StIsParamReferenceP , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new QueryFormClosure( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetParamsReferences , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure2( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StSetParamType , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure2( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetVariables , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure2( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetParentClass , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure2( 3 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetClassVariables , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure7( 0 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StGetClassMethods , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure7( 1 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StType , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)WellKnownAtoms.OneInteger))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StCompleteName , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)WellKnownAtoms.TwoInteger))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StParent , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)WellKnownAtoms.ThreeInteger))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StOriginalParamTypes , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)WellKnownAtoms.FourInteger))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StIsBuiltinP , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)WellKnownAtoms.FiveInteger))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StParamReferences , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)WellKnownAtoms.SixInteger))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.StNamesParams , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)WellKnownAtoms.SevenInteger))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.SecureDowncase , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure7( 2 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.SecureUpcase , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure7( 4 , env, globals)))
                .forceAllSolutions()
                ;
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )env.defineVariable( PredefinedSymbols.MakeHandle , ( Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new SyntaxClosure( 0 , env, globals)))
                .forceAllSolutions()
                ;
            // The bindings just above give StType the integer 1, StCompleteName 2, StParent 3,
            // StOriginalParamTypes 4, StIsBuiltinP 5, StParamReferences 6 and StNamesParams 7.
            // These are plain atoms rather than closures, and they are followed by SecureDowncase,
            // SecureUpcase and MakeHandle bound to closures. The return value is always 1. Nothing
            // here catches exceptions, so a failure in any defineVariable, constructor, load or
            // forceAllSolutions call propagates to the caller, and nothing here undoes the
            // bindings made before it.
            return 1;
        }

        /// <summary>
        /// Casts Compound.nil to Sexp and calls forceAllSolutions on it 38 times in a row, then
        /// returns Compound.nil. Neither parameter is read, so the result is the same for every env
        /// and globals. initialize forces that result once more before it makes its first binding.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildPrelude( Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ).forceAllSolutions();
            // This is the value initialize passes to forceAllSolutions, the same Compound.nil
            // forced by each statement above.
            return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ;
        }

        /// <summary>
        /// The body is empty, so the implicit call to the FileBase parameterless constructor is the
        /// only work done. All setup of an environment waits until initialize is called with an env
        /// and globals.
        /// </summary>
        public EnvironmentBootstrap() {
        }
    }
}
