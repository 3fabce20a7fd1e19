/*
 * Four accessors over two shared variables, chosen by closure id. Id 0 stores its single argument
 * in m2644 and id 3 reads it back. Id 2 stores its argument in m2648 and id 1 reads it back. None
 * of the one-argument cases checks a type, so any single value is accepted.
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
    public class VariableClosure4 : ClosureAtom
    {
        public Flowable ReadStoredValue(Environment env, Globals globals) { return env.lookupVariable(KnownSymbols.m2644); }
        /// <summary>
        /// Requires exactly one argument. (v) binds m2664 to v, while () or (a b) give the empty
        /// stream and so the fallback in apply.
        /// </summary>
        public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                result = result.addBinding(new Binding(KnownSymbols.m2664, exp.car));
                return result;
            }
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// m2648 starts as the alias of z12649 made in execbody. After this call, case 1 returns
        /// the stored argument.
        /// </summary>
        public Flowable StoreArgument(Environment env, Globals globals) { return env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664)); }
        public Flowable ReadStoredArgument(Environment env, Globals globals) { return env.lookupVariable(KnownSymbols.m2648); }
        public Flowable MatchValueArgument(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                result = result.addBinding(new Binding(KnownSymbols.z12645, exp.car));
                return result;
            }
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Replaces m2644, the value execbody got from m2736, which TypeCheckClosure2 id 1 and
        /// ExecuteClosure also read.
        /// </summary>
        public Flowable BindValueArgument(Environment env, Globals globals) { return env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)); }
        int closureid = 0;
        public VariableClosure4(int cid, Environment env, Globals globals) : base(env) {closureid = cid;}
        /// <summary>
        /// For an id outside 0 to 3, head stays null, so the fallback is skipped and null is
        /// returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable head = null;
            switch(closureid)
            {
            case 3:
            if (args == Compound.nil)
            {
                head = PairFrame.nil;
                result = ReadStoredValue(env.adjoin(head.getHead()), globals);
            }
            else head = KStream.theEmptyStream;
            break;
            case 2:
            head = MatchSingleArgument(args, env, globals);
            if (head != KStream.theEmptyStream) result = StoreArgument(env.adjoin(head.getHead()), globals);
            break;
            case 1:
            if (args == Compound.nil)
            {
                head = PairFrame.nil;
                result = ReadStoredArgument(env.adjoin(head.getHead()), globals);
            }
            else head = KStream.theEmptyStream;
            break;
            case 0:
            head = MatchValueArgument(args, env, globals);
            if (head != KStream.theEmptyStream) result = BindValueArgument(env.adjoin(head.getHead()), globals);
            break;
            }
            // Runs only when a listed case failed to match. Its outcome depends on exp, as in the
            // other closures.
            if (head == KStream.theEmptyStream)
            if (exp == KnownSymbols.z12789)
            result = KStream.theEmptyStream;
            else if (exp is SymbolAtom) result = exp;
            else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
