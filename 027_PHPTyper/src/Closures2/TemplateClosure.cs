/*
 * Implements a closure with a single handled id (0), which takes no arguments and calls the
 * template procedure found in its environment. Any other argument list falls back on exp in the
 * same way as the other closures in this namespace: the empty stream for the epsilon symbol, a
 * symbol returned as is, and an exception otherwise.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.matcherstate;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;



namespace PHPTyper.Closures2
{
#pragma warning disable 162
    [System.Serializable]
    public class TemplateClosure : ClosureAtom
    {

        public TemplateClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Only id 0 is handled. Any other id leaves temp null rather than the empty stream, so
        /// apply returns null without reaching the fallback.
        /// </summary>
        private int closureid = 0;

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable temp = null;

            switch (closureid)
            {
                // Matches only the empty argument list, and adjoins an empty frame before
                // expanding.
                case 0: if (args == Compound.nil)
                    {
                        temp = PairFrame.nil;
                        result = ExpandTemplate(env.adjoin((Frame)temp.getHead()), globals);
                    }
                    else
                        temp = KStream.theEmptyStream;
                    break;
            }
            // Runs when the argument list was not empty.
            if (temp == KStream.theEmptyStream)
                if (exp == TyperSymbols.EpsilonSymbol)
                    result = KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return result;
        }

        public Flowable ExpandTemplate(Environment env, Globals globals)
        {
            // The argument list is built right to left with crossCons and ends up as (EmptyString
            // context LanguageSymbol), passed with a null expression.
            return env.lookupVariable(TyperSymbols.TemplateSymbol).apply(
                TyperConstants.EmptyString.crossCons(
                    env.lookupVariable(TyperSymbols.ContextSymbol).crossCons(
                        TyperConstants.LanguageSymbol.crossCons(
                            Compound.nil))),
                null,
                globals);
        }
    }
#pragma warning restore 162
}
