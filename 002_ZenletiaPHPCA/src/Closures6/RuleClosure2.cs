/*
 * One serializable closure class whose apply uses the stored closure id to pick one of three
 * matcher and body pairs, adjoins the matched frame to the environment given to the base
 * constructor, and runs the body. When matching fails, it returns an empty stream, the symbol
 * itself, or raises an exception.
 */
using System;
namespace Zenletia.PHPCA.Closures6 {
    [Serializable]
    public partial class RuleClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Selects the branch in apply; set once by the constructor.
        /// </summary>
        private int closureid = 0;
        public RuleClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
            closureid = cid;
        }
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.evaluator.streams.Flowable r__=null; 
        #region Closure body, implemented as a switch to avoid using delegates (that are non serializable)
        // For an id outside 0–2, cframe__ stays null, so neither a body nor the fallback below
        // runs and apply returns null.
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable cframe__ = null;
        switch(closureid) {
        case 2 : {
        cframe__ = MatchSingleArgument(args, env, globals);
        // The body runs in env extended by the frame the matcher produced.
        if(cframe__!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            r__ = BuildResultList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) cframe__.getHead()), globals);
        break;}
        case 1 : {
        // Id 1 takes no arguments: only the empty list matches, and it gives an empty frame.
        if((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) args==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
            cframe__ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            r__ = ValidateExpression(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) cframe__.getHead()), globals);
        } else {
            cframe__ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        break;}
        case 0 : {
        cframe__ = MatchSingleBinding(args, env, globals);
        // ExecuteRule gets its Sco binding through this adjoined frame.
        if(cframe__!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            r__ = ExecuteRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) cframe__.getHead()), globals);
        break;}
        }
        // Fallback for a failed match: the CallXOperator symbol, compared by reference, gets
        // theEmptyStream, any other symbol is returned as is, and anything else raises
        // OutOfTheLanguageException.
        if (cframe__ == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
            if ((object)exp == (object)WellKnownSymbols.CallXOperator) {
                r__ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {
                r__ = exp;
            } else {
                throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
        }
        #endregion
        return r__; }
    }
}
