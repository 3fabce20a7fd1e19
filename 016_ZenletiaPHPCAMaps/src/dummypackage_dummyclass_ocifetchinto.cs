/*
 * A runtime closure that accepts one expression built on the functor xxxx.z127 with either three
 * or four arguments and builds a new nested call from those arguments. apply matches the incoming
 * arguments against xxxx.m8 to get an environment, and z1235 takes the head of the m8 binding and
 * tries the three-argument matcher (z1237, m236) before the four-argument one (m244, z1243). A
 * successful matcher returns a frame binding m20, z121, m22 and, for four arguments, z123. That
 * frame is adjoined to the environment, and m238 or z1245 then builds the result from those
 * bindings. If neither shape matches, the result is Compound.nil.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;

namespace Zenletia.PHPCA.Maps
{
    /// <summary>
    /// Declares no fields of its own, so each call works only from the environment held by the base
    /// ClosureAtom plus the arguments it is given.
    /// </summary>
    [Serializable]
    public class dummypackage_dummyclass_ocifetchinto : ClosureAtom
    {

        /// <summary>
        /// The environment captured here becomes base.env, the parent of every environment that
        /// apply builds.
        /// </summary>
        public dummypackage_dummyclass_ocifetchinto(Environment env) : base(env) { }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            // Matching args against xxxx.m8 gives an environment layered on base.env. Every lookup
            // in the builders below therefore sees both the match bindings and the closure's
            // captured variables.
            Environment env = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, base.env);
            return z1235(env, globals);
        }

        public Flowable z1235(Environment env, Globals globals)
        {
            // Only the head of the value bound to m8 is examined; nothing after it in that value
            // is inspected here.
            Sexp exp = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
            Flowable fh;
            // Both matchers start from this empty frame. The callees reassign only their own
            // parameter, so cframe here is still PairFrame.nil for the second attempt.
            PairFrame cframe = PairFrame.nil;
            // Failure is signalled by the KStream.theEmptyStream instance, compared by reference.
            // Both matchers check the same functor but need exactly 3 or exactly 4 arguments, so
            // at most one of them can succeed for a given expression.
            if ((fh = z1237(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                // The matcher's frame comes back as the head of fh. Adjoining it lets m238 look up
                // z121 and m22 alongside the closure's variables.
                env = env.adjoin((Frame)fh.getHead());
                return m238(env, globals);
            }
            else
            {
                // Reached only when the three-argument shape failed. If this shape fails too, the
                // caller gets Compound.nil rather than the empty stream.
                if ((fh = m244(exp, cframe, env, globals)) != KStream.theEmptyStream)
                {
                    // This frame also binds z123, which z1245 reads and m238 never does.
                    env = env.adjoin((Frame)fh.getHead());
                    return z1245(env, globals);
                }
                else
                { fh = PairFrame.nil; return Compound.nil; }
            }
        }

        /// <summary>
        /// Builds the result for the four-argument form. It first calls z129 with four values: m112
        /// applied to a cached one-element list, z1115 applied to m116, z1115 applied to z1117, and
        /// m30 applied to z1163. Every solution of that call is forced and then discarded. It then
        /// returns m34 applied to two items. The first is z135 applied to an inner z135 call and an
        /// m12 call. The second is z139 applied to m36 of z121, z1241 of m36 of m22, and m36 of
        /// z123.
        /// </summary>
        public Flowable z1245(Environment env, Globals globals)
        {
            Flowable value1 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
            Flowable value2 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
            // The one-element list holding xxxxx.z1113 is created on first use and stored in
            // xxxxx.m114. Later calls, including those through m238, reuse that same Compound
            // instead of building a new one.
            Compound value3 = (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 != null) ? pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 : (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 = new Compound((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113, (Compound)Compound.nil));
            Flowable value4 = value2.apply(value3, (Flowable)null, globals);
            Flowable value5 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115);
            Flowable value6 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116);
            // Argument lists here are built right to left: a.crossCons(b.crossCons(Compound.nil))
            // is the two-item list (a b), and value6.crossCons(Compound.nil) is the one-item list
            // (value6).
            Flowable value7 = value5.apply(value6.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            Flowable value8 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115);
            Flowable value9 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117);
            Flowable value10 = value8.apply(value9.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            Flowable value11 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m30);
            Flowable value12 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1163);
            Flowable value13 = value11.apply(value12.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            // The argument list is (value4 value7 value10 value13). forceAllSolutions makes this
            // call produce all its results here, before the lookups that follow. The results are
            // dropped, so the call is kept only for its effects.
            value1.apply(value4.crossCons(value7.crossCons(value10.crossCons(value13.crossCons((Flowable)Compound.nil)))), (Flowable)null, globals).forceAllSolutions();
            Flowable value14 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
            Flowable value15 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
            // z135 is looked up twice in the same environment, once for the outer call and once
            // for the inner one, so both read the same binding.
            Flowable value16 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
            Flowable value17 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
            Flowable value18 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119);
            // z1119 is called with the empty list, and its result becomes the single argument of
            // m12.
            Flowable value19 = value18.apply((Compound)Compound.nil, (Flowable)null, globals);
            Flowable value20 = value17.apply(value19.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            // The inner z135 call receives two items: the m12 result and the constant xxxxx.z1131.
            Flowable value21 = value16.apply(value20.crossCons(((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131).crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
            Flowable value22 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
            // Like m114, the list holding xxxxx.z1239 is built once and cached in xxxxx.m240.
            Compound value23 = (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m240 != null) ? pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m240 : (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m240 = new Compound((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1239, (Compound)Compound.nil));
            Flowable value24 = value22.apply(value23, (Flowable)null, globals);
            Flowable value25 = value15.apply(value21.crossCons(value24.crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
            Flowable value26 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139);
            Flowable value27 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36);
            Flowable value28 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121);
            Flowable value29 = value27.apply(value28.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            Flowable value30 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1241);
            Flowable value31 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36);
            Flowable value32 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22);
            Flowable value33 = value31.apply(value32.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            Flowable value34 = value30.apply(value33.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            Flowable value35 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36);
            Flowable value36 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123);
            Flowable value37 = value35.apply(value36.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            // The third item is m36 applied to z123, the fourth matched argument. m238 puts the
            // constant xxxxx.m242 in this place instead.
            Flowable value38 = value26.apply(value29.crossCons(value34.crossCons(value37.crossCons((Flowable)Compound.nil))), (Flowable)null, globals);
            // Unlike the z129 call above, this result is returned as is, without
            // forceAllSolutions.
            return value14.apply(value25.crossCons(value38.crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
        }

        /// <summary>
        /// Entry point of the four-argument matcher. The functor must be xxxx.z127, and then only
        /// the argument list (the cdr) goes on to z1243. On a mismatch it returns the empty stream.
        /// </summary>
        public Flowable m244(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null)
                return z1243(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Requires exactly four arguments and binds them in order. For (a b c d) the frame gets
        /// m20=a, z121=b, m22=c and z123=d. A list of three or five items returns the empty stream
        /// and binds nothing.
        /// </summary>
        public Flowable z1243(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 4)
            {
                // Each addBinding result is assigned back to cframe so the bindings accumulate.
                // Advancing exp by its cdr after each binding moves to the next argument.
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123, (Flowable)exp.car));
                exp = exp.cdr;
                // The frame itself is the success value; z1235 reads it back through getHead.
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Builds the result for the three-argument form. It repeats z1245 step for step, including
        /// the forced z129 call and the cached m114 and m240 lists. The only difference is the last
        /// z139 argument, which is the constant xxxxx.m242 instead of m36 of z123, because no
        /// fourth argument is bound on this path.
        /// </summary>
        public Flowable m238(Environment env, Globals globals)
        {
            Flowable value1 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
            Flowable value2 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
            Compound value3 = (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 != null) ? pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 : (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 = new Compound((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113, (Compound)Compound.nil));
            Flowable value4 = value2.apply(value3, (Flowable)null, globals);
            Flowable value5 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115);
            Flowable value6 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116);
            Flowable value7 = value5.apply(value6.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            Flowable value8 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115);
            Flowable value9 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117);
            Flowable value10 = value8.apply(value9.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            Flowable value11 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m30);
            Flowable value12 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1163);
            Flowable value13 = value11.apply(value12.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            // This is the same forced call as in z1245; its solutions are discarded before the
            // returned expression is built.
            value1.apply(value4.crossCons(value7.crossCons(value10.crossCons(value13.crossCons((Flowable)Compound.nil)))), (Flowable)null, globals).forceAllSolutions();
            Flowable value14 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
            Flowable value15 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
            Flowable value16 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
            Flowable value17 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
            Flowable value18 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119);
            Flowable value19 = value18.apply((Compound)Compound.nil, (Flowable)null, globals);
            Flowable value20 = value17.apply(value19.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            Flowable value21 = value16.apply(value20.crossCons(((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131).crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
            Flowable value22 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
            Compound value23 = (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m240 != null) ? pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m240 : (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m240 = new Compound((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1239, (Compound)Compound.nil));
            Flowable value24 = value22.apply(value23, (Flowable)null, globals);
            Flowable value25 = value15.apply(value21.crossCons(value24.crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
            Flowable value26 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139);
            Flowable value27 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36);
            Flowable value28 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121);
            Flowable value29 = value27.apply(value28.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            Flowable value30 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1241);
            Flowable value31 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36);
            Flowable value32 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22);
            Flowable value33 = value31.apply(value32.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            Flowable value34 = value30.apply(value33.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            // The third item here is the fixed xxxxx.m242, taking the place of the fourth matched
            // argument that z1245 uses.
            Flowable value35 = value26.apply(value29.crossCons(value34.crossCons(((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m242).crossCons((Flowable)Compound.nil))), (Flowable)null, globals);
            return value14.apply(value25.crossCons(value35.crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
        }

        /// <summary>
        /// Three-argument counterpart of m244. It applies the same functor check against xxxx.z127
        /// but hands the arguments to m236.
        /// </summary>
        public Flowable z1237(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null)
                return m236(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Accepts exactly three arguments and binds them to m20, z121 and m22 in that order, so (a
        /// b c) gives m20=a, z121=b and m22=c. z123 stays unbound, which is why m238 never looks it
        /// up.
        /// </summary>
        public Flowable m236(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Length counts only the arguments after the functor. With four arguments this returns
            // the empty stream, and z1235 falls through to m244.
            if (exp.Length() == 3)
            {
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22, (Flowable)exp.car));
                exp = exp.cdr;
                return cframe;
            }
            return KStream.theEmptyStream;
        }
    }
}
