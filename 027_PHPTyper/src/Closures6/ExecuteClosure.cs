/*
 * Closure with a single case, id 0. It accepts one argument of type m2864 and runs
 * MUtils.the_sexecuting with z12713 and that argument, applied to the current m2644 value.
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
    public class ExecuteClosure : ClosureAtom
    {
        /// <summary>
        /// The argument list must have exactly one element, and that element must pass the m2864
        /// check. A matching (x) gives the frame {z12761: x}, while () or (x y) give the empty
        /// stream.
        /// </summary>
        public Flowable MatchExecuteArgument(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.m2864, exp.car, env, globals))
                result = result.addBinding(new Binding(KnownSymbols.z12761, exp.car));
                else return KStream.theEmptyStream;
                return result;
            }
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// This runs in the environment extended by the match frame, which is where z12761 is
        /// found. m2644 is wrapped in a one-element list for the call.
        /// </summary>
        public Flowable RunExecution(Environment env, Globals globals) { return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals); }
        int closureid = 0;
        public ExecuteClosure(int cid, Environment env, Globals globals) : base(env) {closureid = cid;}
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable head = null;
            switch(closureid)
            {
            case 0:
            head = MatchExecuteArgument(args, env, globals);
            if (head != KStream.theEmptyStream) result = RunExecution(env.adjoin(head.getHead()), globals);
            break;
            }
            // If the id is not 0, head stays null, this test fails and null is returned.
            if (head == KStream.theEmptyStream)
            if (exp == KnownSymbols.z12789)
            result = KStream.theEmptyStream;
            else if (exp is SymbolAtom) result = exp;
            else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
