/*
 * Defines type constructors that bind themselves into a Kablok environment, together with closures
 * that act on a value bound under SymbolTable2.m662. Each constructor's match accepts a compound
 * of exactly one element and binds that element to m662. When a constructor's execbody runs, it
 * defines zero to three closures in the given environment, each carrying a closureid. A closure
 * matches its call arguments and adjoins the resulting frame to its captured environment. It then
 * applies a looked-up function to m662's value, followed by the matched argument if there is one.
 * A failed match falls back on the exp argument: it returns the empty stream, returns a symbol, or
 * throws OutOfTheLanguageException.
 */
using System;
using System.Runtime.CompilerServices;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.crosscutting.expressiontransformers;
using Zenletia.Kablok.Runtime.crosscutting.patterns;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.builtins.primitives;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.krl;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.SpecialForms
{
    /// <summary>
    /// Closure with three one-argument operations, chosen by closureid, that each forward m662's
    /// value and the call argument to a different function found in the environment.
    /// </summary>
    [Serializable]
    public class ThreeOperationClosure : ClosureAtom
    {
        /// <summary>
        /// Set once by the constructor: 0 selects the First pair, 1 the Second pair and 2 the Third
        /// pair; apply ignores any other value and returns null.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// Succeeds only when exp holds exactly one element, binding it to z1779 in a fresh frame;
        /// for example (a) gives a frame with z1779 bound to a, while () or (a b) give
        /// theEmptyStream, which apply treats as no match.
        /// </summary>
        public Flowable MatchThirdOperation(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.z1779, (Flowable) exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ApplyThirdOperation(Environment env, Globals globals)
        {
            // Builds the two-element list (m662 value, z1779 value) by crossCons onto Compound.nil
            // and applies the function bound to m430, passing null as exp; z1779 comes from the
            // adjoined match frame, while m662 and m430 must resolve through the environment the
            // closure captured.
            return env.lookupVariable(SymbolTable2.m430).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1779).crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// Same one-element check as MatchThirdOperation, but binds the element to m774.
        /// </summary>
        public Flowable MatchSecondOperation(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.m774, (Flowable) exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ApplySecondOperation(Environment env, Globals globals)
        {
            // Applies the function bound to m426 to the list (m662 value, m774 value).
            return env.lookupVariable(SymbolTable2.m426).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.m774).crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// Same one-element check, but binds the element to z1769.
        /// </summary>
        public Flowable MatchFirstOperation(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.z1769, (Flowable) exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ApplyFirstOperation(Environment env, Globals globals)
        {
            // Applies the function bound to m422 to the list (m662 value, z1769 value).
            return env.lookupVariable(SymbolTable2.m422).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1769).crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// The env given here becomes the captured environment that apply later extends with each
        /// match frame.
        /// </summary>
        public ThreeOperationClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Runs the match selected by closureid and, on success, runs the paired apply in the
        /// captured environment extended by the match result; args are the call arguments, and exp
        /// only supplies the fallback result when matching fails.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable flowable = null;
            switch (closureid)
            {
                case 2:
                {
                    flowable = MatchThirdOperation(args, env, globals);
                    if (flowable != KStream.theEmptyStream)
                    {
                        // The match result is a frame; its head, cast to Frame, is adjoined, so
                        // the apply step sees the fresh binding on top of the captured
                        // environment.
                        result = ApplyThirdOperation(env.adjoin((Frame) flowable.getHead()), globals);
                    }
                    break;
                }
                case 1:
                {
                    flowable = MatchSecondOperation(args, env, globals);
                    if (flowable != KStream.theEmptyStream)
                    {
                        result = ApplySecondOperation(env.adjoin((Frame) flowable.getHead()), globals);
                    }
                    break;
                }
                case 0:
                {
                    flowable = MatchFirstOperation(args, env, globals);
                    if (flowable != KStream.theEmptyStream)
                    {
                        result = ApplyFirstOperation(env.adjoin((Frame) flowable.getHead()), globals);
                    }
                    break;
                }
            }
            // Reached only after a failed match; for an unknown closureid flowable stays null, so
            // this block is skipped and null is returned.
            if (flowable == KStream.theEmptyStream)
            {
                // Fallback order: exp equal to z11089 yields the empty stream, any other symbol is
                // returned unchanged, and anything else, including null, throws.
                if (exp == SymbolTable2.z11089)
                {
                    result = KStream.theEmptyStream;
                }
                else if (exp is SymbolAtom)
                {
                    result = exp;
                }
                else
                {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Type constructor whose execbody installs the three ThreeOperationClosure instances.
    /// </summary>
    [Serializable]
    public class ThreeOperationType : TypeConstructor
    {
        /// <summary>
        /// Creates the instance, which binds itself under m1098 in its constructor, then also binds
        /// it under functor and returns the result of that definition.
        /// </summary>
        public static Flowable Register(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, new ThreeOperationType(env, globals));
        }

        public override void execbody(Environment env, Globals globals)
        {
            // Each closure captures the env passed to execbody, so m662 must be reachable from
            // that env when any of them is applied; the symbols m766, m772 and z1777 map to ids 0,
            // 1 and 2.
            env.defineVariable(SymbolTable2.m766, new ThreeOperationClosure(0, env, globals));
            env.defineVariable(SymbolTable2.m772, new ThreeOperationClosure(1, env, globals));
            env.defineVariable(SymbolTable2.z1777, new ThreeOperationClosure(2, env, globals));
        }

        /// <summary>
        /// Accepts exactly one element and binds it to m662; empty or longer compounds yield
        /// theEmptyStream.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.m662, (Flowable) exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Passes m782 to the base constructor, keeps e and g, and sets type to m1098 while binding
        /// the same instance under that symbol in e.
        /// </summary>
        public ThreeOperationType(Environment e, Globals g) : base(SymbolTable2.m782)
        {
            env = e;
            globals = g;
            type = SymbolTable2.m1098;
            e.defineVariable(SymbolTable2.m1098, this);
        }
    }

    /// <summary>
    /// Type constructor with no operations: execbody defines nothing, and match only binds a single
    /// element to m662.
    /// </summary>
    [Serializable]
    public class PlainTypeA : TypeConstructor
    {
        public static Flowable Register(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, new PlainTypeA(env, globals));
        }

        public override void execbody(Environment env, Globals globals)
        {
        }

        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.m662, (Flowable) exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds this instance under z11099 in e, which is also its type, and passes m758 to the
        /// base constructor.
        /// </summary>
        public PlainTypeA(Environment e, Globals g) : base(SymbolTable2.m758)
        {
            env = e;
            globals = g;
            type = SymbolTable2.z11099;
            e.defineVariable(SymbolTable2.z11099, this);
        }
    }

    /// <summary>
    /// Closure with a single one-argument operation that forwards m662's value and the argument to
    /// the function bound to m418.
    /// </summary>
    [Serializable]
    public class SingleOperationClosure : ClosureAtom
    {
        private int closureid = 0;

        /// <summary>
        /// Binds the single call argument to z1747; zero or two or more arguments give
        /// theEmptyStream.
        /// </summary>
        public Flowable MatchOperation(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.z1747, (Flowable) exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ApplyOperation(Environment env, Globals globals)
        {
            // Applies m418 to the list (m662 value, z1747 value), which is looked up in the
            // environment extended by the match frame.
            return env.lookupVariable(SymbolTable2.m418).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1747).crossCons(Compound.nil)), null, globals);
        }

        public SingleOperationClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable flowable = null;
            // Only id 0 is handled, so any other id skips both matching and the fallback and
            // returns null.
            int num = closureid;
            if (num == 0)
            {
                flowable = MatchOperation(args, env, globals);
                if (flowable != KStream.theEmptyStream)
                {
                    result = ApplyOperation(env.adjoin((Frame) flowable.getHead()), globals);
                }
                // Fallback as in ThreeOperationClosure: z11089 gives the empty stream, other
                // symbols are returned as they are, and any other exp throws.
                if (flowable == KStream.theEmptyStream)
                {
                    if (exp == SymbolTable2.z11089)
                    {
                        result = KStream.theEmptyStream;
                    }
                    else if (exp is SymbolAtom)
                    {
                        result = exp;
                    }
                    else
                    {
                        throw new OutOfTheLanguageException(exp);
                    }
                }
            }
            return result;
        }
    }

    [Serializable]
    public class SingleOperationType : TypeConstructor
    {
        public static Flowable Register(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, new SingleOperationType(env, globals));
        }

        /// <summary>
        /// Installs the one closure under m744, capturing env.
        /// </summary>
        public override void execbody(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.m744, new SingleOperationClosure(0, env, globals));
        }

        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.m662, (Flowable) exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Passes m750 to the base constructor and binds the instance under its type symbol m1100.
        /// </summary>
        public SingleOperationType(Environment e, Globals g) : base(SymbolTable2.m750)
        {
            env = e;
            globals = g;
            type = SymbolTable2.m1100;
            e.defineVariable(SymbolTable2.m1100, this);
        }
    }

    /// <summary>
    /// Operation-free type constructor like PlainTypeA, bound under z11101 and built with m736.
    /// </summary>
    [Serializable]
    public class PlainTypeB : TypeConstructor
    {
        public static Flowable Register(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, new PlainTypeB(env, globals));
        }

        public override void execbody(Environment env, Globals globals)
        {
        }

        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.m662, (Flowable) exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public PlainTypeB(Environment e, Globals g) : base(SymbolTable2.m736)
        {
            env = e;
            globals = g;
            type = SymbolTable2.z11101;
            e.defineVariable(SymbolTable2.z11101, this);
        }
    }

    /// <summary>
    /// Closure whose operations take no call arguments and pass only m662's value to the function
    /// bound to m410 (id 0) or m414 (id 1).
    /// </summary>
    [Serializable]
    public class NullaryOperationClosure : ClosureAtom
    {
        private int closureid = 0;

        public Flowable ApplySecondOperation(Environment env, Globals globals)
        {
            // The argument list holds only m662's value, because a nullary call binds nothing.
            return env.lookupVariable(SymbolTable2.m414).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil), null, globals);
        }

        public Flowable ApplyFirstOperation(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.m410).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil), null, globals);
        }

        public NullaryOperationClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable flowable = null;
            switch (closureid)
            {
                case 1:
                {
                    // Only an empty argument list matches; PairFrame.nil then serves as the match
                    // result, so no call argument is bound before ApplySecondOperation runs.
                    if (args == Compound.nil)
                    {
                        flowable = PairFrame.nil;
                        result = ApplySecondOperation(env.adjoin((Frame) flowable.getHead()), globals);
                    }
                    else
                    {
                        // Any argument makes the match fail, which sends control to the exp
                        // fallback below.
                        flowable = KStream.theEmptyStream;
                    }
                    break;
                }
                case 0:
                {
                    if (args == Compound.nil)
                    {
                        flowable = PairFrame.nil;
                        result = ApplyFirstOperation(env.adjoin((Frame) flowable.getHead()), globals);
                    }
                    else
                    {
                        flowable = KStream.theEmptyStream;
                    }
                    break;
                }
            }
            // Same fallback as the other closures; an id other than 0 or 1 leaves flowable null,
            // so null is returned.
            if (flowable == KStream.theEmptyStream)
            {
                if (exp == SymbolTable2.z11089)
                {
                    result = KStream.theEmptyStream;
                }
                else if (exp is SymbolAtom)
                {
                    result = exp;
                }
                else
                {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return result;
        }
    }

    [Serializable]
    public class NullaryOperationType : TypeConstructor
    {
        public static Flowable Register(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, new NullaryOperationType(env, globals));
        }

        public override void execbody(Environment env, Globals globals)
        {
            // z1721 gets id 0, which calls m410, and z1725 gets id 1, which calls m414; both
            // capture env.
            env.defineVariable(SymbolTable2.z1721, new NullaryOperationClosure(0, env, globals));
            env.defineVariable(SymbolTable2.z1725, new NullaryOperationClosure(1, env, globals));
        }

        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.m662, (Flowable) exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Passes m728 to the base constructor and binds the instance under its type symbol m1102.
        /// </summary>
        public NullaryOperationType(Environment e, Globals g) : base(SymbolTable2.m728)
        {
            env = e;
            globals = g;
            type = SymbolTable2.m1102;
            e.defineVariable(SymbolTable2.m1102, this);
        }
    }

    /// <summary>
    /// Operation-free type constructor bound under z11103 and built with z1713.
    /// </summary>
    [Serializable]
    public class PlainTypeC : TypeConstructor
    {
        public static Flowable Register(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, new PlainTypeC(env, globals));
        }

        public override void execbody(Environment env, Globals globals)
        {
        }

        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.m662, (Flowable) exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public PlainTypeC(Environment e, Globals g) : base(SymbolTable2.z1713)
        {
            env = e;
            globals = g;
            type = SymbolTable2.z11103;
            e.defineVariable(SymbolTable2.z11103, this);
        }
    }

    /// <summary>
    /// Operation-free type constructor bound under m1104 and built with z1705; its match binds one
    /// element to m662 like the others.
    /// </summary>
    [Serializable]
    public class PlainTypeD : TypeConstructor
    {
        public static Flowable Register(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, new PlainTypeD(env, globals));
        }

        public override void execbody(Environment env, Globals globals)
        {
        }

        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.m662, (Flowable) exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public PlainTypeD(Environment e, Globals g) : base(SymbolTable2.z1705)
        {
            env = e;
            globals = g;
            type = SymbolTable2.m1104;
            e.defineVariable(SymbolTable2.m1104, this);
        }
    }
}
