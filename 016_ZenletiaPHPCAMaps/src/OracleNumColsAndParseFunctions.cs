/*
 * Two closures that the Kablok evaluator applies to an argument list. Each one matches its
 * arguments against pattern m8, checks that the matched head is a compound with functor z127 and
 * the expected number of operands, and binds those operands in a fresh frame. On a match, the
 * frame is adjoined to the environment and a body method runs. The body first makes a call for its
 * effects, then builds and returns a nested call result. On any mismatch the closure returns
 * Compound.nil. The two closures share the cached constant list m114 and the same first call. They
 * differ in arity (two operands versus three), in the cached constant passed to m12, and in which
 * operands reach the final z139 call.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.evaluableatoms;

namespace Zenletia.PHPCA.Maps
{
    /// <summary>
    /// Closure for the two-operand form: after the functor z127 it expects exactly two operands,
    /// binds them to m20 and z149, and passes only z149 into the final z139 call.
    /// </summary>
    [Serializable]
    public class dummypackage_dummyclass_ocinumcols : ClosureAtom
    {
        public dummypackage_dummyclass_ocinumcols(Environment env) : base(env) { }
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Environment matchEnv = null;
            // mmpat binds the incoming args to the pattern variable m8 against the captured
            // environment, and the environment it returns, not the captured one, is what matching
            // and the body see from here on.
            matchEnv = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, env);
            return z1363(matchEnv, globals);
        }
        public Flowable z1363(Environment env, Globals globals)
        {
            // Takes the head of the value bound to m8 and tries to destructure it starting from an
            // empty frame; z1365 returns either a Frame or KStream.theEmptyStream, and only the
            // identity comparison with that singleton separates success from failure.
            Sexp exp__ = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
            Flowable result__ = null;
            Frame cframe__ = PairFrame.nil;
            if ((result__ = z1365(exp__, cframe__, env, globals)) != KStream.theEmptyStream)
            {
                // Adjoining puts the operand bindings over the matched environment, so the body's
                // lookup of z149 resolves to the operand just bound.
                env = env.adjoin((Frame)result__.getHead());
                return m366(env, globals);
            }
            else
            {
                result__ = PairFrame.nil;
                // A failed match yields Compound.nil rather than an error; for example (z127 a),
                // with one operand, ends here.
                return Compound.nil;
            }
        }
        public Flowable m366(Environment env, Globals globals)
        {
            // Body of the closure, run only after a successful match; every callee is looked up
            // through env at call time, so the result depends on what that environment binds to
            // these names.
            Flowable item6 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
            Flowable item3 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
            // The one-element list (z1113) is built on first use and cached in the static m114, so
            // later calls, and the ociparse closure too, reuse the same instance.
            Compound item7 = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 ?? (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113, Compound.nil));
            // The first call applies z129 to three arguments: m112 applied to the cached list,
            // z1115 applied to m116, and z1115 applied to z1117. Its value is discarded after
            // forceAllSolutions, so it runs here for its effects, before any part of the returned
            // result is computed.
            item6.apply(item3.apply(item7, (/*head->*/Flowable)null, globals).crossCons(
                        env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(
                          env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116).crossCons(Compound.nil), (/*head->*/Flowable)null, globals).crossCons(
                        env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(
                          env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117).crossCons(Compound.nil), (/*head->*/Flowable)null, globals).crossCons(Compound.nil))), (/*head->*/Flowable)null, globals).forceAllSolutions();
            Flowable item12 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
            Flowable item9 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
            // item10 is z135 applied to two items: m12 applied to the result of calling z1119 with
            // no arguments, and the constant z1131. C# evaluates this before item13 is applied
            // below, which fixes the order of these calls.
            Flowable item10 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(
              env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12).apply(
                env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply(
                  Compound.nil, (/*head->*/Flowable)null, globals).crossCons(Compound.nil), (/*head->*/Flowable)null, globals).crossCons(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131.crossCons(Compound.nil)), (/*head->*/Flowable)null, globals);
            Flowable item13 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
            // Cached like m114 but in its own static m368, so the two closures pass different
            // constants to m12.
            Compound item4 = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m368 ?? (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m368 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1367, Compound.nil));
            // The result is m34 applied to two items. The first is z135 applied to item10 and to
            // m12's result on the cached constant. The second is z139 applied to m36 of the second
            // operand z149. crossCons with Compound.nil closes each argument list.
            return item12.apply(item9.apply(item10.crossCons(item13.apply(item4, (/*head->*/Flowable)null, globals).crossCons(Compound.nil)), (/*head->*/Flowable)null, globals).crossCons(
                        env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply(
                          env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(
                            env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149).crossCons(Compound.nil), (/*head->*/Flowable)null, globals).crossCons(Compound.nil), (/*head->*/Flowable)null, globals).crossCons(Compound.nil)), (/*head->*/Flowable)null, globals);
        }
        public Flowable z1365(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Accepts only an expression whose functor is z127; the helper returns the compound or
            // null, and the operands after the functor go to m364 for the arity check.
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null)
                return m364(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable m364(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Exact arity check: for (z127 a b) the operand list (a b) has length 2, so a binds to
            // m20 and b to z149; a length of 1 or 3 falls through to the empty stream.
            if (exp.Length() == 2)
            {
                // The frame returned by addBinding is reassigned to cframe and carried forward,
                // and the final frame is what z1363 adjoins.
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Flowable)exp.car));
                exp = (Compound)exp.cdr;
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149, (Flowable)exp.car));
                exp = (Compound)exp.cdr;
                // The frame itself is the success value; z1363 reads it back through getHead.
                return cframe;
            }
            return KStream.theEmptyStream;
        }
    }
    /// <summary>
    /// Closure for the three-operand form: operands bind to m20, z121 and m22, and both z121 and
    /// m22 reach the final z139 call through m36.
    /// </summary>
    [Serializable]
    public class dummypackage_dummyclass_ociparse : ClosureAtom
    {
        public dummypackage_dummyclass_ociparse(Environment env) : base(env) { }
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Environment matchEnv = null;
            matchEnv = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, env);
            return z1373(matchEnv, globals);
        }
        public Flowable z1373(Environment env, Globals globals)
        {
            // Same matching flow as z1363, with z1375 as the destructuring step and m376 as the
            // body; a failed match again returns Compound.nil.
            Sexp exp__ = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
            Flowable result__ = null;
            Frame cframe__ = PairFrame.nil;
            if ((result__ = z1375(exp__, cframe__, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)result__.getHead());
                return m376(env, globals);
            }
            else
            {
                result__ = PairFrame.nil;
                return Compound.nil;
            }
        }
        public Flowable m376(Environment env, Globals globals)
        {
            // Same first call and result shape as m366; only the cached constant for m12 and the
            // argument list given to z139 differ.
            Flowable item6 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
            Flowable item3 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
            Compound item7 = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 ?? (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113, Compound.nil));
            item6.apply(item3.apply(item7, (/*head->*/Flowable)null, globals).crossCons(
                        env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(
                          env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116).crossCons(Compound.nil), (/*head->*/Flowable)null, globals).crossCons(
                        env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(
                          env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117).crossCons(Compound.nil), (/*head->*/Flowable)null, globals).crossCons(Compound.nil))), (/*head->*/Flowable)null, globals).forceAllSolutions();
            Flowable item12 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
            Flowable item9 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
            Flowable item10 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(
              env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12).apply(
                env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply(
                  Compound.nil, (/*head->*/Flowable)null, globals).crossCons(Compound.nil), (/*head->*/Flowable)null, globals).crossCons(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131.crossCons(Compound.nil)), (/*head->*/Flowable)null, globals);
            Flowable item13 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
            // Uses its own static cache m378, built from z1377 and distinct from m368 in the
            // two-operand closure.
            Compound item4 = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m378 ?? (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m378 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1377, Compound.nil));
            // Here z139 gets a two-element list, m36 of z121 followed by m36 of m22, so both later
            // operands are passed on, in operand order.
            return item12.apply(item9.apply(item10.crossCons(item13.apply(item4, (/*head->*/Flowable)null, globals).crossCons(Compound.nil)), (/*head->*/Flowable)null, globals).crossCons(
                        env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply(
                          env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(
                            env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121).crossCons(Compound.nil), (/*head->*/Flowable)null, globals).crossCons(
                        env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(
                          env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22).crossCons(Compound.nil), (/*head->*/Flowable)null, globals).crossCons(Compound.nil)), (/*head->*/Flowable)null, globals).crossCons(Compound.nil)), (/*head->*/Flowable)null, globals);
        }
        public Flowable z1375(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Same functor check against z127 as in z1365; only the arity test that follows
            // differs.
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null)
                return m374(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable m374(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // For (z127 a b c) the operand list has length 3: a binds to m20, b to z121 and c to
            // m22. Any other length returns the empty stream, and the closure then yields
            // Compound.nil.
            if (exp.Length() == 3)
            {
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Flowable)exp.car));
                exp = (Compound)exp.cdr;
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121, (Flowable)exp.car));
                exp = (Compound)exp.cdr;
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22, (Flowable)exp.car));
                exp = (Compound)exp.cdr;
                return cframe;
            }
            return KStream.theEmptyStream;
        }
    }
}
