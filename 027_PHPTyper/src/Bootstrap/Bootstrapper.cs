/*
 * Runs a fixed sequence of setup steps against an environment and forces each step's result before
 * starting the next. It first applies the value bound to SegmentSymbol with no arguments. Four
 * constructor classes then each define a value under their own symbol. Finally, the value stored
 * under PrimitivesTableSymbol is applied with no arguments and the result is bound to
 * PrimitivesSymbol. This last step only works after the primitives table has been defined, so the
 * order of the calls matters.
 */
namespace PHPTyper.Bootstrap {
    using System;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    
    [Serializable()]
    public class Bootstrapper : FileBase {

        /// <summary>
        /// Returns the constant 1 once every step has been forced; a failing step stops the
        /// sequence by throwing, not through the return value.
        /// </summary>
        public int initialize(Environment env, Globals globals) {
            
            // The root binding is applied before any constructor defines its symbol.
            ApplyRootBinding(env,globals).forceAllSolutions();

            InfixOperatorTypeConstructor.DefineInEnvironment(Symbols.InfixSymbol,env,globals).forceAllSolutions();
            
            PrefixOperatorTypeConstructor.DefineInEnvironment(Symbols.PrefixSymbol,env,globals).forceAllSolutions();
            
            TypeConstraintConstructor.DefineInEnvironment(Symbols.EntrySymbol,env,globals).forceAllSolutions();
            
            // The following statement looks up PrimitivesTableSymbol, so this definition has to
            // run before it.
            PrimitiveTypesConstructor.DefineInEnvironment(Symbols.PrimitivesTableSymbol,env,globals).forceAllSolutions();

            ((Sexp)env.defineVariable(Symbols.PrimitivesSymbol,env.lookupVariable(Symbols.PrimitivesTableSymbol).apply(Compound.nil,null,globals))).forceAllSolutions();
            
            return 1;
        } 
       

        
        /// <summary>
        /// Looks up the value bound to SegmentSymbol in the given environment and applies it with
        /// an empty argument list and a null expression. The caller forces the returned flowable.
        /// </summary>
        public Flowable ApplyRootBinding(Environment env, Globals globals) {
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            (Compound.nil).forceAllSolutions();
            return env.lookupVariable(Symbols.SegmentSymbol).apply(Compound.nil,null,globals);
        }
    }
}
