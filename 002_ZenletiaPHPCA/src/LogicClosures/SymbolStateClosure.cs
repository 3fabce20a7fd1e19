/*
 * Each instance is a closure over a captured environment, and closureid selects one of four bodies
 * that read or update symbol state. Id 0 stores its single argument into Handle. Id 3 stores its
 * single argument into ContextClassification. Ids 1 and 2 take no arguments and run AppendNames or
 * Clone on Expression. On a wrong argument count apply falls back on its exp parameter. It returns
 * an empty stream or the symbol itself, or it throws OutOfTheLanguageException.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.LogicClosures
{
    [System.Serializable]
    public class SymbolStateClosure : ClosureAtom
    {

        public Flowable MatchClassificationArgs(Compound exp, Environment env, Globals globals) {
            Frame f = PairFrame.nil;
            // Only a one-element list matches: (c) binds Classification to c, while () or (a b)
            // give theEmptyStream.
            if (!(exp == Compound.nil) && exp.cdr == Compound.nil) {
                f = f.addBinding(new Binding(MappingSymbols.Classification, (Flowable)exp.car));
            } else            return KStream.theEmptyStream;
            return f;
        }

        public Flowable SetContextClassification(Environment env, Globals globals) {
            // The argument is bound in the adjoined frame, so this lookup reads the value just
            // passed in.
            return env.setVariable(MappingSymbols.ContextClassification, env.lookupVariable(MappingSymbols.Classification));
        }

        public Flowable CloneExpression(Environment env, Globals globals) {
            // Clone is invoked on Expression with no arguments, and its result is returned
            // directly.
            return MUtils.the_sexecuting(MappingSymbols.Clone, env.lookupVariable(MappingSymbols.Expression)).apply(Compound.nil, null, globals);
        }

        public Flowable AppendExpressionNames(Environment env, Globals globals) {
            return MUtils.the_sexecuting(MappingSymbols.AppendNames, env.lookupVariable(MappingSymbols.Expression)).apply(Compound.nil, null, globals);
        }

        public Flowable MatchNewHandleArgs(Compound exp, Environment env, Globals globals) {
            Frame f = PairFrame.nil;
            if (!(exp == Compound.nil) && exp.cdr == Compound.nil) {
                f = f.addBinding(new Binding(MappingSymbols.NewHandle, (Flowable)exp.car));
            } else            return KStream.theEmptyStream;
            return f;
        }

        public Flowable SetHandle(Environment env, Globals globals) {
            // Returns whatever setVariable yields, not NewHandle itself.
            return env.setVariable(MappingSymbols.Handle, env.lookupVariable(MappingSymbols.NewHandle));
        }

        int closureid = 0;

        public SymbolStateClosure(int cid, Environment env, Globals globals) : base(env) {
            closureid = cid;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable result = null;
            Flowable envh = null;

            // Unlisted ids leave both result and envh null, so apply returns null without reaching
            // the fallback.
            switch (closureid) {

            case 3:
                envh = MatchClassificationArgs(args, env, globals);
                if (envh != KStream.theEmptyStream)
                    result = SetContextClassification(env.adjoin((Frame)envh.getHead()), globals);
                break;
            case 2:
                // PairFrame.nil marks a successful zero-argument match; a non-empty list sets
                // theEmptyStream and skips Clone.
                if (args == Compound.nil) {
                    envh = PairFrame.nil;
                    result = CloneExpression(env.adjoin((Frame)envh.getHead()), globals);
                } else                envh = KStream.theEmptyStream;
                break;
            case 1:
                if (args == Compound.nil) {
                    envh = PairFrame.nil;
                    result = AppendExpressionNames(env.adjoin((Frame)envh.getHead()), globals);
                } else                envh = KStream.theEmptyStream;
                break;
            case 0:
                envh = MatchNewHandleArgs(args, env, globals);
                if (envh != KStream.theEmptyStream)
                    result = SetHandle(env.adjoin((Frame)envh.getHead()), globals);
                break;
            }

            // Reached only after a failed match; the exp parameter decides between an empty
            // stream, returning the symbol, or an exception.
            if (envh == KStream.theEmptyStream) {
                if (exp == MappingSymbols.CallXOperator)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else                    throw new OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
}
