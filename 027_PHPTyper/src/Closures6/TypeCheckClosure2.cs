/*
 * Four closures over shared variables, chosen by the id given at construction. Ids 3 and 1 take no
 * arguments and return m2650 and m2644. Id 2 stores one argument of type z12689 into m2650. Id 0
 * calls the procedure in m2672 once a single argument passes the z12677 check. Each body runs in
 * the captured env extended by its match frame.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
namespace PHPTyper.Closures6
{
    [System.Serializable]
    public class TypeCheckClosure2 : ClosureAtom
    {
        public Flowable ResolveFirstVariable(Environment env, Globals globals) { return env.lookupVariable(KnownSymbols.m2650); }
        /// <summary>
        /// Requires exactly one argument of type z12689 and binds it as z12685. (t) with a matching
        /// t gives {z12685: t}, and every other list gives the empty stream.
        /// </summary>
        public Flowable MatchTypedBinding(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))
                result = result.addBinding(new Binding(KnownSymbols.z12685, exp.car));
                else return KStream.theEmptyStream;
                return result;
            }
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Writes into m2650, which execbody set from z12651 and which id 3 reads back.
        /// </summary>
        public Flowable StoreVariable(Environment env, Globals globals) { return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685)); }
        public Flowable ReadVariable(Environment env, Globals globals) { return env.lookupVariable(KnownSymbols.m2644); }
        /// <summary>
        /// Has the same shape as MatchTypedBinding, but checks type z12677 and binds z12675.
        /// </summary>
        public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.z12677, exp.car, env, globals))
                result = result.addBinding(new Binding(KnownSymbols.z12675, exp.car));
                else return KStream.theEmptyStream;
                return result;
            }
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// m2672 is not defined in execbody, so it must be bound in the captured environment or an
        /// outer one. It is applied with no arguments.
        /// </summary>
        public Flowable InvokeStoredProcedure(Environment env, Globals globals) { return env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil, null, globals); }
        int closureid = 0;
        public TypeCheckClosure2(int cid, Environment env, Globals globals) : base(env) {closureid = cid;}
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable head = null;
            switch(closureid)
            {
            case 3:
            // An empty argument list counts as a match with an empty frame. Any argument at all
            // sets head to the empty stream, so the fallback below runs.
            if (args == Compound.nil)
            {
                head = PairFrame.nil;
                result = ResolveFirstVariable(env.adjoin(head.getHead()), globals);
            }
            else head = KStream.theEmptyStream;
            break;
            case 2:
            head = MatchTypedBinding(args, env, globals);
            if (head != KStream.theEmptyStream) result = StoreVariable(env.adjoin(head.getHead()), globals);
            break;
            case 1:
            if (args == Compound.nil)
            {
                head = PairFrame.nil;
                result = ReadVariable(env.adjoin(head.getHead()), globals);
            }
            else head = KStream.theEmptyStream;
            break;
            case 0:
            head = MatchTypedArgument(args, env, globals);
            if (head != KStream.theEmptyStream) result = InvokeStoredProcedure(env.adjoin(head.getHead()), globals);
            break;
            }
            // After a failed match, z12789 gives the empty stream, any other symbol is returned
            // unchanged, and a non-symbol throws.
            if (head == KStream.theEmptyStream)
            if (exp == KnownSymbols.z12789)
            result = KStream.theEmptyStream;
            else if (exp is SymbolAtom) result = exp;
            else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
