/*
 * Each instance is a closure over a captured environment, and its closureid selects one of four
 * bodies. Id 0 creates a sibling with id 1 and calls it. Id 1 returns FromUser, computing and
 * storing it through StIsFromUser on the GetHandle result when IsNull reports it missing. The
 * result is routed through ifmethod with labels 2164 and 2163. Id 3 stores its single argument as
 * ParametersList. Id 2 accepts one argument and returns nil. A call with the wrong argument shape
 * goes to the shared fallback in apply.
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
    public class FromUserClosure : ClosureAtom
    {

        public override Flowable ifmethod(int label, Environment env, Globals globals) {
            Flowable result = null;
            switch (label) {

            // Returns the FromUser value copied into Temp by FromUserCached, without recomputing
            // it.
            case 2163:
                result = env.lookupVariable(MappingSymbols.Temp);
                break;
            // Computes StIsFromUser(GetHandle()) and stores it in FromUser; the result here is
            // whatever setVariable returns, not the computed value.
            case 2164:
                result = env.setVariable(MappingSymbols.FromUser, env.lookupVariable(MappingSymbols.StIsFromUser).apply(env.lookupVariable(MappingSymbols.GetHandle).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals));
                break;
            }
            return result;
        }

        public Flowable MatchParamsArgs(Compound exp, Environment env, Globals globals) {
            Frame f = PairFrame.nil;
            // Exactly one argument binds Params: (p) binds p; () or (p q) return theEmptyStream
            // and fall to apply's mismatch handling.
            if (!(exp == Compound.nil) && exp.cdr == Compound.nil) {
                f = f.addBinding(new Binding(MappingSymbols.Params, (Flowable)exp.car));
            } else            return KStream.theEmptyStream;
            return f;
        }

        public Flowable SetParametersList(Environment env, Globals globals) {
            return env.setVariable(MappingSymbols.ParametersList, env.lookupVariable(MappingSymbols.Params));
        }

        public Flowable MatchValueArgs(Compound exp, Environment env, Globals globals) {
            Frame f = PairFrame.nil;
            if (!(exp == Compound.nil) && exp.cdr == Compound.nil) {
                f = f.addBinding(new Binding(MappingSymbols.Value, (Flowable)exp.car));
            } else            return KStream.theEmptyStream;
            return f;
        }

        /// <summary>
        /// The bound Value is never read; this body only checks that one argument was given and
        /// answers nil.
        /// </summary>
        public Flowable ReturnNil(Environment env, Globals globals) {
            return Compound.nil;
        }

        public Flowable ApplyFromUser(Environment env, Globals globals) {
            // The new closure captures the adjoined environment, so FromUserCached runs with id 1
            // semantics in that scope.
            return (new FromUserClosure(1, env, globals)).apply(Compound.nil, null, globals);
        }

        public Flowable FromUserCached(Environment env, Globals globals) {
            // Temp must be defined before the IsNull lookup below; forcing the stream makes the
            // definition take effect now rather than lazily.
            env.defineVariable(MappingSymbols.Temp, env.lookupVariable(MappingSymbols.FromUser)).forceAllSolutions();
            // IsNull's answer is flat-mapped through ifinternalfunction, which calls back into
            // ifmethod with label 2164 or 2163.
            return env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.Temp).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(2164, 2163, this, env, globals));
        }

        /// <summary>
        /// Chosen at construction and read only by apply; an id outside 0–3 makes apply return
        /// null.
        /// </summary>
        int closureid = 0;

        public FromUserClosure(int cid, Environment env, Globals globals) : base(env) {
            closureid = cid;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable result = null;
            Flowable envh = null;

            // Ids 0 and 1 require an empty argument list, while ids 2 and 3 require exactly one
            // argument.
            switch (closureid) {

            case 1:
                if (args == Compound.nil) {
                    envh = PairFrame.nil;
                    result = FromUserCached(env.adjoin((Frame)envh.getHead()), globals);
                } else                envh = KStream.theEmptyStream;
                break;
            case 3:
                envh = MatchParamsArgs(args, env, globals);
                if (envh != KStream.theEmptyStream)
                    result = SetParametersList(env.adjoin((Frame)envh.getHead()), globals);
                break;
            case 2:
                envh = MatchValueArgs(args, env, globals);
                if (envh != KStream.theEmptyStream)
                    result = ReturnNil(env.adjoin((Frame)envh.getHead()), globals);
                break;
            case 0:
                if (args == Compound.nil) {
                    envh = PairFrame.nil;
                    result = ApplyFromUser(env.adjoin((Frame)envh.getHead()), globals);
                } else                envh = KStream.theEmptyStream;
                break;
            }

            // Mismatch handling: CallXOperator yields an empty stream, another SymbolAtom is
            // returned as is, and anything else throws OutOfTheLanguageException.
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
