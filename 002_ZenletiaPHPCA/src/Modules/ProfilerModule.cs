using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Closures3
{
    /// <summary>
    /// Names this module defines that no caller in the project spells out, so their text could not
    /// be derived: placeholders (one per closure label), to be replaced when the real names are known.
    /// </summary>
    public class ProfilerModuleNames
    {
        public static SymbolAtom ProfilerClass = SymbolTable.getSymbol(">>profiler");
        public static SymbolAtom ProfilingClosure0 = SymbolTable.getSymbol("ProfilerModule.ProfilingClosure#0"); // placeholder
        public static SymbolAtom RuleClosure30 = SymbolTable.getSymbol("ProfilerModule.RuleClosure3#0"); // placeholder
        public static SymbolAtom RuleClosure33 = SymbolTable.getSymbol("ProfilerModule.RuleClosure3#3"); // placeholder
        public static SymbolAtom RuleClosure20 = SymbolTable.getSymbol("ProfilerModule.RuleClosure2#0"); // placeholder
        public static SymbolAtom RuleClosure21 = SymbolTable.getSymbol("ProfilerModule.RuleClosure2#1"); // placeholder
        public static SymbolAtom RuleClosure22 = SymbolTable.getSymbol("ProfilerModule.RuleClosure2#2"); // placeholder
        public static SymbolAtom RuleClosure23 = SymbolTable.getSymbol("ProfilerModule.RuleClosure2#3"); // placeholder
        public static SymbolAtom RuleClosure0 = SymbolTable.getSymbol("ProfilerModule.RuleClosure#0"); // placeholder
        public static SymbolAtom RuleClosure1 = SymbolTable.getSymbol("ProfilerModule.RuleClosure#1"); // placeholder
        public static SymbolAtom RuleClosure2 = SymbolTable.getSymbol("ProfilerModule.RuleClosure#2"); // placeholder
        public static SymbolAtom RuleClosure3 = SymbolTable.getSymbol("ProfilerModule.RuleClosure#3"); // placeholder
        public static SymbolAtom ProfilerClosure0 = SymbolTable.getSymbol("ProfilerModule.ProfilerClosure#0"); // placeholder
        public static SymbolAtom ProfilerClosure1 = SymbolTable.getSymbol("ProfilerModule.ProfilerClosure#1"); // placeholder
        public static SymbolAtom ProfilerClosure2 = SymbolTable.getSymbol("ProfilerModule.ProfilerClosure#2"); // placeholder
        public static SymbolAtom ProfilerClosure4 = SymbolTable.getSymbol("ProfilerModule.ProfilerClosure#4"); // placeholder
    }

    /// <summary>
    /// Initializer of the Profiler module: defines the closure labels that nothing else creates, in label
    /// order class by class, and the >>profiler class that GlobalVars applies.
    /// Labels whose own rule body calls its name recursively are defined under that name; the others
    /// under the placeholders above.
    /// </summary>
    [System.Serializable()]
    public class ProfilerModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(ProfilerModuleNames.ProfilerClass, (Flowable)new Zenletia.PHPCA.ModuleControlClass(ProfilerModuleNames.ProfilerClass, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.ProfilingClosure0, (Flowable)new ProfilingClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.RuleClosure30, (Flowable)new RuleClosure3(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.RuleClosure33, (Flowable)new RuleClosure3(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.RuleClosure20, (Flowable)new RuleClosure2(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.RuleClosure21, (Flowable)new RuleClosure2(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.RuleClosure22, (Flowable)new RuleClosure2(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.RuleClosure23, (Flowable)new RuleClosure2(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.RuleClosure0, (Flowable)new RuleClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.RuleClosure1, (Flowable)new RuleClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.RuleClosure2, (Flowable)new RuleClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.RuleClosure3, (Flowable)new RuleClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.ProfilerClosure0, (Flowable)new ProfilerClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.ProfilerClosure1, (Flowable)new ProfilerClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.ProfilerClosure2, (Flowable)new ProfilerClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(ProfilerModuleNames.ProfilerClosure4, (Flowable)new ProfilerClosure(4, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
