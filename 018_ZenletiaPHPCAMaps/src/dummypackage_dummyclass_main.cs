using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Maps {
    // " Start Generator UsesCode (SpecAllMain)".
    // " End Generator UsesCode".
    [Serializable]
    public class dummypackage_dummyclass_main : ClosureAtom {
        // " Start Generator UserSection (SpecAllMain)".
        // " End Generator UserSection".
        public dummypackage_dummyclass_main(Environment env) : base(env) {}
        /// <summary>
        /// Binds the incoming arguments against the expression pattern, then runs the mapping in
        /// that new environment.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Environment tempenv = null;
            // " Start Generator VariablesMMPAT (SpecAllMain)".
            tempenv = MUtils.mmpat( Symbols.KeywordSymbols.Expression/*expression*/, args, env);
            // " End Generator VariablesMMPAT".
            return EvaluateMapping(tempenv, globals);
        }
        /** XLINKED FROM METHOD APPLY CLOSURE**/
        public Flowable EvaluateMapping(Environment env, Globals globals) {
            // " Start Generator VariablesAllMain (AllMainadd-support)".
            Sexp expression = env.lookupVariable(Symbols.KeywordSymbols.Expression/*expression*/).getHead();
            // " End Generator VariablesAllMain".
            Flowable matchResult = null;
            // Matching starts from an empty frame, so the only binding afterwards is the one added
            // by BindSingleArgument.
            Frame cframe = PairFrame.nil;
            // MatchCall signals failure with the empty stream, never with null, so the comparison
            // must be against KStream.theEmptyStream.
            if ( ((matchResult = MatchCall(expression, cframe, env, globals))) != KStream.theEmptyStream) {
                // The matched frame is adjoined so the bound argument is visible to the lookup
                // that follows.
                env = env.adjoin((Frame)matchResult.getHead());
                return env.lookupVariable(Symbols.KeywordSymbols.NotMap/*not-map*/);
            }
            else {
                // On a failed match the rule yields an empty compound, telling the caller this
                // mapping does not apply.
                matchResult = PairFrame.nil;
                return Compound.nil;
            }
        }
        /// <summary>
        /// Accepts only a $call form; its tail (the cdr) is handed on for argument binding.
        /// </summary>
        public Flowable MatchCall(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // The functor check returns null on a mismatch, which here becomes the empty stream.
            if ( (exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp) Symbols.KeywordSymbols.CallSymbol/*$call*/)) != null) return /* in line:Argument */ /* in line: Body */ BindSingleArgument(((Compound)exp).cdr, cframe, env, globals);
            else return KStream.theEmptyStream;
        }
        /** XLINKED FROM METHOD SPECALLMAIN **/
        public Flowable BindSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
            // " Start Generator VariablesSpecAllMain ()".
            // " End Generator VariablesSpecAllMain".
            if ( // "// Start Generator SpecAllMainIsString (SpecAllMain-1)".
                (exp != Compound.nil && exp.cdr == Compound.nil)
                // "// End Generator SpecAllMainIsString".
                ) {
            }
            else return KStream.theEmptyStream;
            /*cut*/
            cframe = cframe.addBinding(new Binding(Symbols.KeywordSymbols.BindingSymbol/*b*/, (Flowable)exp.car));
            // The frame itself is the match result; EvaluateMapping takes its head as the frame to
            // adjoin.
            return /* in line:Body */ cframe;  
        }
    }
}
// " Start Generator: TheClasses (AllMainSMPBTheClasses-1004)".
// " End Generator: TheClasses".
