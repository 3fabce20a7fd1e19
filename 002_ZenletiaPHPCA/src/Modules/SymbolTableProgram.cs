using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Closures7
{
    /// <summary>
    /// The $$symbol-table class that ProgramLoader.Load installs and EnvironmentBootstrap applies to
    /// **builtins-table** to make *st*. Its one argument becomes initial-symbols. The object's
    /// fields are the variables the method closures read and set (working-set, loaded-files,
    /// global-vars-order, global-references, processing-class, processing-function, include-graph),
    /// and its methods are the closure labels that nothing else creates, in label order:
    /// SymbolTableClosures 0/1/3 (reset, save, loaded-file?; 2 is save's per-file writer),
    /// SymbolTableLoaderClosure 0/1/6 (get-current-table, add-symbols, add-includes-symbols; the
    /// other ids are their inner lambdas), RelationClosure 0-3, QueryRuleClosure 0 (1-6 are its
    /// inner lambdas), RuleClosure4 0/2/6 (lookup, lookup-in-class, get; 1 and 3-5 are inner) and
    /// RuleClosure5 3 (make-entry: owner, key, value; 4 is the entry's et-* dispatcher),
    /// PredicateClosure 2 and 1 (get-function fname, get-class class: the f./c. keys through get;
    /// FindAllClosures.cs and ProtectedClosureAtom.cs send them with one name).
    /// The names come from each label's own body: SaveAll calls reset with #t, LoadAstSymbols sends
    /// add-symbols with a file, LoadUnloadedIncludeFile's closure 7 calls add-includes-symbols,
    /// ExecuteRuleSequence calls lookup-in-class, clause 0 and RelationClosure 3 call get.
    /// include-file and get-files-included have no closure left in the module (labels 1683-1698 are
    /// created nowhere); they are written below in the plainest way over include-graph.
    /// </summary>
    [Serializable]
    public class SymbolTableProgram : TypeConstructor
    {
        public static SymbolAtom ProcessingClass = SymbolTable.getSymbol("processing-class");
        public static SymbolAtom ProcessingFunction = SymbolTable.getSymbol("processing-function");
        public static SymbolAtom SetProcessingClass = SymbolTable.getSymbol("set-processing-class");
        public static SymbolAtom SetProcessingFunction = SymbolTable.getSymbol("set-processing-function");
        public static SymbolAtom AddGlobalReference = SymbolTable.getSymbol("add-global-reference");
        public static SymbolAtom LookupConstant = SymbolTable.getSymbol("lookup-constant");
        public static SymbolAtom LookupInClass = SymbolTable.getSymbol("lookup-in-class");

        public SymbolTableProgram(Environment e, Globals g, Sexp f) : base(f)
        {
            env = e;
            globals = g;
            type = f as SymbolAtom;
        }

        /// <summary>
        /// Exactly one argument, the table of builtin symbols, bound to initial-symbols.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return PairFrame.nil.addBinding(new Binding(PredefinedSymbols.InitialSymbols, exp.car));
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Defines the fields, then the methods, and finally runs reset once so that working-set
        /// holds a copy of initial-symbols with empty $GLOBALS and $CONSTANTS tables.
        /// </summary>
        public override void execbody(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(PredefinedSymbols.WorkingSet, env.lookupVariable(PredefinedSymbols.Makehash).apply(Compound.nil, null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.LoadedFiles, env.lookupVariable(PredefinedSymbols.Segment).apply(Compound.nil, null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.GlobalVarsOrder, env.lookupVariable(PredefinedSymbols.Makehash).apply(Compound.nil, null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.GlobalReferences, env.lookupVariable(PredefinedSymbols.Makehash).apply(Compound.nil, null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.IncludeGraph, env.lookupVariable(PredefinedSymbols.Makehash).apply(Compound.nil, null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProcessingClass, Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(ProcessingFunction, Compound.nil)).forceAllSolutions();

            ((Sexp)env.defineVariable(PredefinedSymbols.Reset, new SymbolTableClosures(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.Save, new SymbolTableClosures(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.LoadedFileP, new SymbolTableClosures(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.GetCurrentTable, new SymbolTableLoaderClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.AddSymbols, new SymbolTableLoaderClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.AddIncludesSymbols, new SymbolTableLoaderClosure(6, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(SetProcessingFunction, new RelationClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(SetProcessingClass, new RelationClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(AddGlobalReference, new RelationClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(LookupConstant, new RelationClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.IncludeFile, new SymbolTableIncludeClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.GetFilesIncluded, new SymbolTableIncludeClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.GetOrderMigrationFile, new QueryRuleClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.Lookup, new RuleClosure4(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(LookupInClass, new RuleClosure4(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.Get, new RuleClosure4(6, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.MakeEntry, new RuleClosure5(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.GetFunction, new PredicateClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PredefinedSymbols.GetClass, new PredicateClosure(1, env, globals))).forceAllSolutions();

            env.lookupVariable(PredefinedSymbols.Reset).apply(Compound.nil, null, globals).forceAllSolutions();
        }
    }

    /// <summary>
    /// The include graph of the symbol table: closure 0 is include-file (current-file included-file),
    /// which records the included name under the current file; closure 1 is get-files-included
    /// (file), which gives the names recorded for file in the order they were included, or the empty
    /// list when there are none (QueryRuleClosure's clause 4 tests that list against nil by
    /// reference).
    /// </summary>
    [Serializable]
    public class SymbolTableIncludeClosure : ClosureAtom
    {
        private int closureid = 0;

        public SymbolTableIncludeClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        public Flowable RecordInclude(Environment env, Globals globals)
        {
            Sexp previous = env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.File).crossCons(env.lookupVariable(PredefinedSymbols.IncludeGraph).crossCons(Compound.nil)), null, globals).getHead();
            Compound names = previous is Compound ? (Compound)previous : Compound.nil;
            Sexp included = env.lookupVariable(PredefinedSymbols.IncludedFileName).getHead();
            for (Compound c = names; c != Compound.nil; c = c.cdr)
                if (c.car.equalp(included)) return Globals.TRUE;
            Compound updated = new Compound(included, Compound.nil);
            for (Compound c = Reverse(names); c != Compound.nil; c = c.cdr) updated = new Compound(c.car, updated);
            return env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.File).crossCons(env.lookupVariable(PredefinedSymbols.IncludeGraph).crossCons(((Sexp)updated).crossCons(Compound.nil))), null, globals);
        }

        private static Compound Reverse(Compound names)
        {
            Compound r = Compound.nil;
            for (Compound c = names; c != Compound.nil; c = c.cdr) r = new Compound(c.car, r);
            return r;
        }

        public Flowable FilesIncluded(Environment env, Globals globals)
        {
            Sexp names = env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.File).crossCons(env.lookupVariable(PredefinedSymbols.IncludeGraph).crossCons(Compound.nil)), null, globals).getHead();
            return names is Compound ? (Compound)names : Compound.nil;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Frame frame = null;
            switch (closureid)
            {
                case 0:
                    if (args.Length() == 2)
                        frame = PairFrame.nil.addBinding(new Binding(PredefinedSymbols.File, args.car)).addBinding(new Binding(PredefinedSymbols.IncludedFileName, args.cdr.car));
                    if (frame != null) return RecordInclude(env.adjoin(frame), globals);
                    break;
                case 1:
                    if (args != Compound.nil && args.cdr == Compound.nil)
                        frame = PairFrame.nil.addBinding(new Binding(PredefinedSymbols.File, args.car));
                    if (frame != null) return FilesIncluded(env.adjoin(frame), globals);
                    break;
            }
            if (exp == PredefinedSymbols.CallXOperator) return KStream.theEmptyStream;
            if (exp is SymbolAtom) return exp;
            throw new OutOfTheLanguageException(exp);
        }
    }
}
