/*
 * Provides four small accessors over shared environment variables, chosen by closureid: id 3
 * stores its one argument into m2648, id 2 reads m2648 back, id 1 returns FALSE when called with
 * no arguments, and id 0 stores its one argument into m2644. Unlike the type-checking closures,
 * the one-argument cases accept a value of any type and check only the count. Because each closure
 * keeps the environment it was built with, a value written by one id is what a reader built on
 * that environment sees later.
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
    public class ValueBindingClosure2 : ClosureAtom 
    {
        private int closureid = 0;
        public ValueBindingClosure2(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }
        public override Flowable apply(Compound args, Flowable exp, Globals globals) 
        {
            Flowable result = null;
            Flowable tmp = null;
            switch (closureid)
            {
                case 3 :
                tmp = this.MatchSingleArgument(args, base.env, globals);
                if (tmp != KStream.theEmptyStream)
                    result = this.BindArgumentValue(env.adjoin((Frame) tmp.getHead()), globals);
                break;
                case 2 :
                if (args == Compound.nil)
                {
                    tmp = PairFrame.nil;
                    result = this.ReadBoundValue(env.adjoin((Frame) tmp.getHead()), globals);
                }
                else tmp = KStream.theEmptyStream;
                break;
                case 1 :
                if (args == Compound.nil)
                {
                    tmp = PairFrame.nil;
                    result = this.ReturnFalse(env.adjoin((Frame) tmp.getHead()), globals);
                }
                else tmp = KStream.theEmptyStream;
                break;
                case 0 :
                tmp = this.MatchAlternateArgument(args, base.env, globals);
                if (tmp != KStream.theEmptyStream)
                    result = this.BindAlternateValue(env.adjoin((Frame) tmp.getHead()), globals);
                break;
            }
            // A failed match defers to exp: a symbol other than z12789 is returned as the result,
            // z12789 turns into the empty stream, and anything else throws.
            if (tmp == KStream.theEmptyStream)
                if (exp == KnownSymbols.z12789)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else throw new OutOfTheLanguageException(exp);
            return result;
        }
        public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Any single argument matches: for (v) the frame binds m2664 to v, while () or (v w)
            // yield the empty stream. The binding lives only in the frame adjoined for
            // BindArgumentValue.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(KnownSymbols.m2664, ((Flowable) (exp.car))));
                return frame;
            }
            else return KStream.theEmptyStream;
        }
        public Flowable BindArgumentValue(Environment env, Globals globals)
        {
            // Reads the frame-local m2664 and writes it into m2648 with setVariable, so the value
            // outlives the call and ReadBoundValue returns it afterwards.
            return env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664));
        }
        public Flowable ReadBoundValue(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2648);
        }
        public Flowable ReturnFalse(Environment env, Globals globals)
        {
            return Globals.FALSE;
        }
        public Flowable MatchAlternateArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(KnownSymbols.z12645, ((Flowable) (exp.car))));
                return frame;
            }
            else return KStream.theEmptyStream;
        }
        public Flowable BindAlternateValue(Environment env, Globals globals)
        {
            // Same pattern for m2644, which TypeCheckClosure3 ids 0 and 2 and TypeApplyClosure
            // read when they are built on the same environment.
            return env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645));
        }
    }
}
