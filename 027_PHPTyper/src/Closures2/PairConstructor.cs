/*
 * Builds a pair type for the runtime: a type constructor plus three closure classes, each closure
 * picking its behaviour from an integer id fixed at construction. PairConstructor.execbody sets
 * the component variables z11633 and m1636 to nil and z11639 to the result of calling m1640,
 * installs four PairClosure instances, and calls three of them once with those current values.
 * Each closure keeps the environment it was created in, so the setter ids read and write variables
 * shared through that environment. match accepts a two-element list whose elements pass type
 * checks and binds them to z11633 and m1636. When a closure's arguments do not fit its id, apply
 * falls back on its exp argument.
 */
using System;
using System.CodeDom.Compiler;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.misc;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace PHPTyper.Closures2
{
    /// <summary>
    /// Four behaviours behind one apply, chosen by closureid: id 3 takes no arguments and builds a
    /// new value from both components, ids 2 and 1 each take one argument and store it into m1636
    /// or z11633, and id 0 takes one argument and stores it into z11639.
    /// </summary>
    [Serializable]
    public class PairClosure : ClosureAtom
    {
        /// <summary>
        /// Calls the value of z11661 with a two-element list. The first element comes from
        /// MUtils.the_sexecuting(z11657, value of z11633) applied to no arguments, the second from
        /// the same call on the value of m1636; both are evaluated before z11661 is called.
        /// </summary>
        public Flowable ApplyPairing(Environment env, Globals globals) => env.lookupVariable(TyperSymbols.z11661).apply(MUtils.the_sexecuting(TyperSymbols.z11657, env.lookupVariable(TyperSymbols.z11633)).apply(Compound.nil, null, globals).crossCons(MUtils.the_sexecuting(TyperSymbols.z11657, env.lookupVariable(TyperSymbols.m1636)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        /// <summary>
        /// Accepts exactly one argument, so exp must be non-nil with a nil cdr. On success it
        /// returns a fresh frame binding m1654 to that argument; for zero or two or more arguments
        /// it returns the empty stream, which apply treats as no match.
        /// </summary>
        public Flowable BindLeftOperand(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                result = result.addBinding(new Binding(TyperSymbols.m1654, exp.car));
                return result;
            }
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Runs in the captured environment extended with the frame from BindLeftOperand, so m1654
        /// resolves to the argument. The forced setVariable writes m1636 before the method returns
        /// the current value of z11639.
        /// </summary>
        public Flowable CopyLeftOperand(Environment env, Globals globals)
        {
            env.setVariable(TyperSymbols.m1636, env.lookupVariable(TyperSymbols.m1654)).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.z11639);
        }
        public Flowable BindRightOperand(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                result = result.addBinding(new Binding(TyperSymbols.z11649, exp.car));
                return result;
            }
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Copies the argument bound to z11649 into z11633, then returns z11639 the same way
        /// CopyLeftOperand does.
        /// </summary>
        public Flowable CopyRightOperand(Environment env, Globals globals)
        {
            env.setVariable(TyperSymbols.z11633, env.lookupVariable(TyperSymbols.z11649)).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.z11639);
        }
        /// <summary>
        /// One-argument check whose frame binds the argument to m1644 for CopyTailOperand.
        /// </summary>
        public Flowable BindTailOperand(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                result = result.addBinding(new Binding(TyperSymbols.m1644, exp.car));
                return result;
            }
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Unlike the other two setters, this returns the flowable from setVariable itself and does
        /// not force it here.
        /// </summary>
        public Flowable CopyTailOperand(Environment env, Globals globals) => env.setVariable(TyperSymbols.z11639, env.lookupVariable(TyperSymbols.m1644));

        /// <summary>
        /// Selects the branch in apply; the constructor sets it, and it stays fixed for the
        /// closure's life.
        /// </summary>
        int closureid = 0;

        public PairClosure(int cid, Environment env, Globals globals) : base(env) =>
            closureid = cid;

        /// <summary>
        /// Each branch first produces succ, either a matching frame or the empty stream, and runs
        /// the body only on a match. An id outside 0 to 3 leaves both succ and result null, so
        /// apply returns null.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable succ = null;
            switch (closureid)
            {
                // The zero-argument branch: an empty frame is adjoined, and any non-nil argument
                // list counts as a mismatch.
                case 3:
                    if (args == Compound.nil)
                    {
                        succ = PairFrame.nil;
                        result = ApplyPairing(env.adjoin((Frame)succ.getHead()), globals);
                    }
                    else
                        succ = KStream.theEmptyStream;
                    break;
                case 2:
                    succ = BindLeftOperand(args, env, globals);
                    if (succ != KStream.theEmptyStream)
                        result = CopyLeftOperand(env.adjoin((Frame)succ.getHead()), globals);
                    break;
                case 1:
                    succ = BindRightOperand(args, env, globals);
                    if (succ != KStream.theEmptyStream)
                        result = CopyRightOperand(env.adjoin((Frame)succ.getHead()), globals);
                    break;
                case 0:
                    succ = BindTailOperand(args, env, globals);
                    if (succ != KStream.theEmptyStream)
                        result = CopyTailOperand(env.adjoin((Frame)succ.getHead()), globals);
                    break;
            }
            // Mismatch handling shared by every id: if exp is z11821 the result is the empty
            // stream, any other SymbolAtom is returned as the result, and any other exp raises
            // OutOfTheLanguageException.
            if (succ == KStream.theEmptyStream)
                if (exp == TyperSymbols.z11821)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return result;
        }
    }

    /// <summary>
    /// A type constructor registered under z11661 whose body sets up the component variables and
    /// the pair closures, and whose match checks the element types of a two-element list.
    /// </summary>
    [Serializable]
    public class PairConstructor : TypeConstructor
    {
        /// <summary>
        /// Creates the constructor in env and binds it to functor. The constructor itself also
        /// defines z12029 in the same environment.
        /// </summary>
        public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals) => env.defineVariable(functor, new PairConstructor(env, globals));
        public override void execbody(Environment env, Globals globals)
        {
            // Both components start as nil until a setter closure replaces them.
            env.defineVariable(TyperSymbols.z11633, Compound.nil);
            env.defineVariable(TyperSymbols.m1636, Compound.nil);
            // z11639 is set to whatever calling m1640 with no arguments returns, so m1640 must
            // already resolve in env.
            env.defineVariable(TyperSymbols.z11639, env.lookupVariable(TyperSymbols.m1640).apply(Compound.nil, null, globals));
            // The ids map to names as 0 to z11641, 1 to z11647, 2 to m1652 and 3 to z11657. z11657
            // is the name that ApplyPairing and ApplyPairOperands pass to MUtils.the_sexecuting.
            env.defineVariable(TyperSymbols.z11641, new PairClosure(0, env, globals));

            env.defineVariable(TyperSymbols.z11647, new PairClosure(1, env, globals));

            env.defineVariable(TyperSymbols.m1652, new PairClosure(2, env, globals));

            env.defineVariable(TyperSymbols.z11657, new PairClosure(3, env, globals));

            // Each call passes the variable's own current value as a one-element list, for example
            // z11647 receives (value of z11633) and writes it back into z11633. Each result is
            // forced so the calls run now, in this order.
            env.lookupVariable(TyperSymbols.z11647).apply(env.lookupVariable(TyperSymbols.z11633).crossCons(Compound.nil), null, globals).forceAllSolutions();
            env.lookupVariable(TyperSymbols.m1652).apply(env.lookupVariable(TyperSymbols.m1636).crossCons(Compound.nil), null, globals).forceAllSolutions();
            env.lookupVariable(TyperSymbols.z11641).apply(env.lookupVariable(TyperSymbols.z11639).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // PatternMatchClosure ids 0 and 1 are bound to z11663 and m1666, the names that
            // ListBuilderClosure calls.
            env.defineVariable(TyperSymbols.z11663, new PatternMatchClosure(0, env, globals));

            env.defineVariable(TyperSymbols.m1666, new PatternMatchClosure(1, env, globals));
        }
        /// <summary>
        /// Succeeds only for a list of exactly two elements. The first must satisfy AMHelper.isType
        /// with z11635 and the second with m1722; the two are bound to z11633 and m1636 in one
        /// frame. A failure at either check returns the empty stream at once.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp.Length() == 2)
            {
                if (AMHelper.isType(TyperSymbols.z11635, exp.car, env, globals))
                    result = result.addBinding(new Binding(TyperSymbols.z11633, exp.car));
                else
                    return KStream.theEmptyStream;
                exp = exp.cdr;
                if (AMHelper.isType(TyperSymbols.m1722, exp.car, env, globals))
                    result = result.addBinding(new Binding(TyperSymbols.m1636, exp.car));
                else
                    return KStream.theEmptyStream;
                exp = exp.cdr;
                return result;
            }
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Passes z11661 to the base class, sets the type to z12029, and defines z12029 in e as
        /// this instance, so creating the constructor has a side effect on e.
        /// </summary>
        public PairConstructor(Environment e, Globals g) : base(TyperSymbols.z11661)
        {
            env = e;
            globals = g;
            type = TyperSymbols.z12029;
            e.defineVariable(TyperSymbols.z12029, this);
        }
    }

    /// <summary>
    /// Two zero-argument closures that build results from both pair components: id 1 calls m1668
    /// and id 0 calls z11661.
    /// </summary>
    [Serializable]
    public class ListBuilderClosure : ClosureAtom
    {
        /// <summary>
        /// Calls m1668 with a five-element list: constant z11669, the m1666 result for z11633,
        /// constant m1670, the m1666 result for m1636, and z11669 again.
        /// </summary>
        public Flowable ApplyFirstTail(Environment env, Globals globals) => env.lookupVariable(TyperSymbols.m1668).apply(((Sexp)TyperConstants.z11669).crossCons(MUtils.the_sexecuting(TyperSymbols.m1666, env.lookupVariable(TyperSymbols.z11633)).apply(Compound.nil, null, globals).crossCons(((Sexp)TyperConstants.m1670).crossCons(MUtils.the_sexecuting(TyperSymbols.m1666, env.lookupVariable(TyperSymbols.m1636)).apply(Compound.nil, null, globals).crossCons(((Sexp)TyperConstants.z11669).crossCons(Compound.nil))))), null, globals);
        /// <summary>
        /// Calls z11661 with two elements: the raw value of z11633, and the result of running
        /// z11663 through MUtils.the_sexecuting on the value of m1636, applied to no arguments.
        /// </summary>
        public Flowable ApplySecondTail(Environment env, Globals globals) => env.lookupVariable(TyperSymbols.z11661).apply(env.lookupVariable(TyperSymbols.z11633).crossCons(MUtils.the_sexecuting(TyperSymbols.z11663, env.lookupVariable(TyperSymbols.m1636)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);

        int closureid = 0;

        public ListBuilderClosure(int cid, Environment env, Globals globals) : base(env) =>
            closureid = cid;

        /// <summary>
        /// Both ids accept only an empty argument list. A non-empty list takes the same exp
        /// fallback as PairClosure, and any other id returns null.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable succ = null;
            switch (closureid)
            {
                case 1:
                    if (args == Compound.nil)
                    {
                        succ = PairFrame.nil;
                        result = ApplyFirstTail(env.adjoin((Frame)succ.getHead()), globals);
                    }
                    else
                        succ = KStream.theEmptyStream;
                    break;
                case 0:
                    if (args == Compound.nil)
                    {
                        succ = PairFrame.nil;
                        result = ApplySecondTail(env.adjoin((Frame)succ.getHead()), globals);
                    }
                    else
                        succ = KStream.theEmptyStream;
                    break;
            }
            if (succ == KStream.theEmptyStream)
                if (exp == TyperSymbols.z11821)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return result;
        }
    }

    /// <summary>
    /// Structurally the same as PairClosure, with the same ids and variable names: id 3 builds from
    /// both components, ids 2 and 1 store into m1636 and z11633, and id 0 stores into z11639.
    /// </summary>
    [Serializable]
    public class ConsAccessorClosure : ClosureAtom
    {
        /// <summary>
        /// Same expression as PairClosure.ApplyPairing: both components go through
        /// MUtils.the_sexecuting with z11657, and the results are passed to z11661.
        /// </summary>
        public Flowable ApplyPairOperands(Environment env, Globals globals) => env.lookupVariable(TyperSymbols.z11661).apply(MUtils.the_sexecuting(TyperSymbols.z11657, env.lookupVariable(TyperSymbols.z11633)).apply(Compound.nil, null, globals).crossCons(MUtils.the_sexecuting(TyperSymbols.z11657, env.lookupVariable(TyperSymbols.m1636)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        public Flowable BindHeadOperand(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                result = result.addBinding(new Binding(TyperSymbols.m1654, exp.car));
                return result;
            }
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// The argument bound to m1654 by BindHeadOperand is written to m1636, and then the value
        /// of z11639 is returned.
        /// </summary>
        public Flowable CopyHeadOperand(Environment env, Globals globals)
        {
            env.setVariable(TyperSymbols.m1636, env.lookupVariable(TyperSymbols.m1654)).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.z11639);
        }
        public Flowable BindPairLeft(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                result = result.addBinding(new Binding(TyperSymbols.z11649, exp.car));
                return result;
            }
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Writes the z11649 argument into z11633 and returns the value of z11639.
        /// </summary>
        public Flowable CopyPairLeft(Environment env, Globals globals)
        {
            env.setVariable(TyperSymbols.z11633, env.lookupVariable(TyperSymbols.z11649)).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.z11639);
        }
        public Flowable BindPairRight(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                result = result.addBinding(new Binding(TyperSymbols.m1644, exp.car));
                return result;
            }
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Returns the setVariable flowable for z11639 without forcing it.
        /// </summary>
        public Flowable CopyPairRight(Environment env, Globals globals) => env.setVariable(TyperSymbols.z11639, env.lookupVariable(TyperSymbols.m1644));

        int closureid = 0;

        public ConsAccessorClosure(int cid, Environment env, Globals globals) : base(env) =>
            closureid = cid;

        /// <summary>
        /// Dispatch and the mismatch fallback are the same as in PairClosure.apply, so a change to
        /// one should be mirrored in the other.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable succ = null;
            switch (closureid)
            {
                case 3:
                    if (args == Compound.nil)
                    {
                        succ = PairFrame.nil;
                        result = ApplyPairOperands(env.adjoin((Frame)succ.getHead()), globals);
                    }
                    else
                        succ = KStream.theEmptyStream;
                    break;
                case 2:
                    succ = BindHeadOperand(args, env, globals);
                    if (succ != KStream.theEmptyStream)
                        result = CopyHeadOperand(env.adjoin((Frame)succ.getHead()), globals);
                    break;
                case 1:
                    succ = BindPairLeft(args, env, globals);
                    if (succ != KStream.theEmptyStream)
                        result = CopyPairLeft(env.adjoin((Frame)succ.getHead()), globals);
                    break;
                case 0:
                    succ = BindPairRight(args, env, globals);
                    if (succ != KStream.theEmptyStream)
                        result = CopyPairRight(env.adjoin((Frame)succ.getHead()), globals);
                    break;
            }
            if (succ == KStream.theEmptyStream)
                if (exp == TyperSymbols.z11821)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
