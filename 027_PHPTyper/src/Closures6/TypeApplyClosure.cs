/*
 * Wraps a one-argument operation that accepts only a value passing the m2864 type check, then
 * applies what MUtils.the_sexecuting yields for z12713 and that value to a one-element list
 * holding the current m2644.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures6
{
    [Serializable()]
    public class TypeApplyClosure : ClosureAtom 
    {
        private int closureid = 0;
        public TypeApplyClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// If matching fails, exp decides the outcome: the z12789 symbol gives the empty stream,
        /// any other symbol is returned as is, and anything else throws OutOfTheLanguageException.
        /// With a closureid other than 0, tmp stays null, so neither path runs and null is
        /// returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) 
        {
            Flowable result = null;
            Flowable tmp = null;
            int selector = closureid;
            if (selector == 0)
            {
                tmp = this.MatchTypeSymbol(args, base.env, globals);
                if (tmp != KStream.theEmptyStream)
                    result = this.ApplyTypeSymbol(env.adjoin((Frame) tmp.getHead()), globals);
            }
            if (tmp == KStream.theEmptyStream)
                if (exp == KnownSymbols.z12789)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else throw new OutOfTheLanguageException(exp);
            return result;
        }
        /// <summary>
        /// Succeeds only for exactly one argument. For (x) with x of type m2864 it returns a frame
        /// binding z12761 to x, while (), (x y) or a failing x give the empty stream.
        /// </summary>
        public Flowable MatchTypeSymbol(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.m2864, exp.car, env, globals))
                    frame = frame.addBinding(new Binding(KnownSymbols.z12761, ((Flowable) (exp.car))));
                else return KStream.theEmptyStream;
                return frame;
            }
            else return KStream.theEmptyStream;
        }
        public Flowable ApplyTypeSymbol(Environment env, Globals globals)
        {
            // z12761 resolves here because apply adjoined the match frame onto env before calling
            // this.
            return ((Flowable) (MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.z12761)).apply((Flowable) env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable) Compound.nil), (Flowable) null, globals)));
        }
    }
}
