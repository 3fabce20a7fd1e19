/*
 * Bundles four operations behind one closure class, with closureid picking which one apply runs.
 * Ids 0 and 2 take no arguments and return the shared m2644 value. Id 1 needs one argument of type
 * z12677 and then calls the procedure bound to m2672 with no arguments. Id 3 needs one argument of
 * type z12689 and stores it into m2650. Each branch matches the arguments into a frame and runs
 * its body in env extended by that frame; a failed match falls back on exp.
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
    public class TypeCheckClosure3 : ClosureAtom 
    {
        private int closureid = 0;
        public TypeCheckClosure3(int cid, Environment env, Globals globals) : base(env)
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
                tmp = this.MatchFirstTypedArg(args, base.env, globals);
                if (tmp != KStream.theEmptyStream)
                    result = this.BindFirstArgument(env.adjoin((Frame) tmp.getHead()), globals);
                break;
                case 2 :
                // With no arguments the empty frame stands in as a successful match, which keeps
                // tmp from equalling the empty stream so the fallback below is skipped.
                if (args == Compound.nil)
                {
                    tmp = PairFrame.nil;
                    result = this.ReadStoredValue(env.adjoin((Frame) tmp.getHead()), globals);
                }
                else tmp = KStream.theEmptyStream;
                break;
                case 1 :
                tmp = this.MatchSecondTypedArg(args, base.env, globals);
                if (tmp != KStream.theEmptyStream)
                    result = this.InvokeStoredProcedure(env.adjoin((Frame) tmp.getHead()), globals);
                break;
                case 0 :
                if (args == Compound.nil)
                {
                    tmp = PairFrame.nil;
                    result = this.ReadDefaultValue(env.adjoin((Frame) tmp.getHead()), globals);
                }
                else tmp = KStream.theEmptyStream;
                break;
            }
            // Reached only on a failed match: the z12789 symbol yields the empty stream, another
            // symbol is returned unchanged, and any other exp, null included, throws.
            if (tmp == KStream.theEmptyStream)
                if (exp == KnownSymbols.z12789)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else throw new OutOfTheLanguageException(exp);
            return result;
        }
        /// <summary>
        /// Example: args (v) with v of type z12689 returns a frame binding z12685 to v, which
        /// BindFirstArgument then copies into m2650; zero, two or more arguments, or a v of another
        /// type, give the empty stream.
        /// </summary>
        public Flowable MatchFirstTypedArg(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))
                    frame = frame.addBinding(new Binding(KnownSymbols.z12685, ((Flowable) (exp.car))));
                else return KStream.theEmptyStream;
                return frame;
            }
            else return KStream.theEmptyStream;
        }
        public Flowable BindFirstArgument(Environment env, Globals globals)
        {
            // Updates m2650 through setVariable rather than defining it, relying on the binding
            // PreludeConstructor creates; setVariable's result becomes the closure's value.
            return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685));
        }
        public Flowable ReadStoredValue(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2644);
        }
        /// <summary>
        /// Same shape as MatchFirstTypedArg, but it checks type z12677 and binds z12675.
        /// </summary>
        public Flowable MatchSecondTypedArg(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.z12677, exp.car, env, globals))
                    frame = frame.addBinding(new Binding(KnownSymbols.z12675, ((Flowable) (exp.car))));
                else return KStream.theEmptyStream;
                return frame;
            }
            else return KStream.theEmptyStream;
        }
        public Flowable InvokeStoredProcedure(Environment env, Globals globals)
        {
            return ((Flowable) (env.lookupVariable(KnownSymbols.m2672).apply((Compound) Compound.nil, (Flowable) null, globals)));
        }
        public Flowable ReadDefaultValue(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2644);
        }
    }
}
