/*
 * Implements a callable closure that binds its argument list to one pattern variable and then
 * dispatches on the shape of the first element of that binding. apply matches the arguments into a
 * new environment and passes it to m352. m352 tries a three-argument form through m354 and z1353,
 * then a four-argument form through z1357 and m356; both forms require the same functor symbol. A
 * successful match yields a frame of positional bindings, which is adjoined to the environment
 * before the matching body (z1355 or m358) runs. Each body first runs a call whose result is
 * forced and discarded, then returns a combination built from looked-up functions and the bound
 * arguments; anything else yields Compound.nil.
 */
using System;




using Zenletia.Kablok.Runtime.parser.sexpressions;

using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

using Zenletia.Kablok.Runtime.evaluator.streams;

using Zenletia.Kablok.Runtime.evaluator.environments;

using Zenletia.Kablok.Runtime.evaluator;

using Zenletia.Kablok.Runtime.matcher;

using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Maps
{
    /// <summary>
    /// Serializable ClosureAtom whose captured environment comes from the base constructor; that
    /// environment is the inherited field env that apply matches against.
    /// </summary>
    [Serializable]
    public class dummypackage_dummyclass_ocinlogon : ClosureAtom
    {
        /// <summary>
        /// Only forwards the environment to ClosureAtom; this class declares no fields of its own.
        /// </summary>
        public dummypackage_dummyclass_ocinlogon(Environment env):base(env)
        {

        }
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Environment cframe;
            // Matches the whole argument list against pattern variable m8 in the captured env (the
            // inherited field, not a parameter), producing the environment from which m352 reads
            // m8 back.
            cframe = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, env);
            return m352(cframe, globals);
        }
        public Flowable m352(Environment env, Globals globals)
        {
            // Only the head of the value bound to m8 is inspected, and the rest plays no part in
            // dispatch. From here on, the parameter env shadows the inherited field.
            Sexp _x1 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
            Flowable known;
            // Matching starts from an empty frame, so the bindings adjoined below are exactly the
            // ones the matcher adds.
            Frame cframe = PairFrame.nil;
            // The three-argument form is tried first. Because z1353 demands exactly 3 arguments
            // and m356 exactly 4, at most one branch can match a given expression, so the order
            // only decides which check runs first.
            if ((known = m354(_x1, cframe, env, globals)) != KStream.theEmptyStream)
            {
                // The matcher returns the filled frame as its success value; the head of that
                // value is cast to Frame and layered onto env so the body can look up m20, z121
                // and m22 by name.
                env = env.adjoin((Frame)known.getHead());
                return z1355(env, globals);
            }
            else if ((known = z1357(_x1, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)known.getHead());
                return m358(env, globals);
            }
            else
            {
                // A wrong functor or any argument count other than 3 or 4 raises no error; the
                // call yields Compound.nil. Example: a z127 compound with 2 arguments fails both
                // length checks and lands here.
                known = PairFrame.nil;
                return Compound.nil;
            }
        }
        /// <summary>
        /// Body for the four-argument form; it shares its first steps with z1355 and differs only
        /// in the last element passed to z139.
        /// </summary>
        public Flowable m358(Environment env, Globals globals)
        {
            Flowable _x2 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
            // z1315 is wrapped in a one-element list (crossCons onto Compound.nil) and passed to
            // m30; every apply here takes its arguments as such a list, with null for the
            // expression.
            Flowable _x3 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1315).crossCons(Compound.nil), null, globals);
            Flowable _x4 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
            // Builds the one-element list holding z1113 on first use and stores it in the shared
            // static field m114, so later calls from any instance reuse the same Compound.
            Compound _x5 = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 ?? (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113, Compound.nil)) ;
            // z129 is called with the list (m30 result, m112 result, z1115 of m116, z1115 of
            // z1117). forceAllSolutions drives that call to completion and its value is discarded,
            // so it runs before the return expression is built.
            _x2.apply(_x3.crossCons(_x4.apply(_x5, null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();;
            Flowable _x6 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
            Flowable _x7 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
            // _x8 is z135 applied to two items: m12 of the result of calling z1119 with no
            // arguments, and the constant z1131.
            Flowable _x8 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131.crossCons(Compound.nil)), null, globals);
            Flowable _x9 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
            Compound _x10 = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1317 ?? (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1317 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m316, Compound.nil)) ;
            // Returns m34 applied to two items: z135 of (_x8, m12 of the cached z1317 list), and
            // z139 of m36 applied to each bound argument z121, m22 and z123, in that order.
            return _x6.apply(_x7.apply(_x8.crossCons(_x9.apply(_x10, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123).crossCons(Compound.nil), null, globals).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil)), null, globals);;
        }
        public Flowable z1357(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Succeeds only when exp carries functor z127; the cdr of the checked expression,
            // meaning the arguments after the functor, goes to m356.
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null)
                return m356(((Compound)(Sexp)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable m356(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Exactly four arguments are required. Example: for arguments (a b c d) the frame gets
            // m20=a, z121=b, m22=c, z123=d. Each car is cast to Flowable, so an element of another
            // type throws InvalidCastException.
            if (exp.Length() == 4)
            {
                // The result of addBinding is reassigned each time, so the returned frame carries
                // all four bindings.
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123, (Flowable)exp.car));
                exp = exp.cdr;
                // The frame itself is the success value; m352 tells success from failure by
                // comparing the result against theEmptyStream.
                return cframe;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Body for the three-argument form; it repeats the forced z129 call and the _x75
        /// computation of m358, then fills the third z139 slot from a cached constant list instead
        /// of a fourth argument.
        /// </summary>
        public Flowable z1355(Environment env, Globals globals)
        {
            Flowable _x66 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
            Flowable _x67 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1315).crossCons(Compound.nil), null, globals);
            Flowable _x68 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
            Compound _x69 = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 ?? (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113, Compound.nil)) ;
            // Same discarded, fully forced call as in m358, run before any part of the return
            // value is computed.
            _x66.apply(_x67.crossCons(_x68.apply(_x69, null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();;
            Flowable _x70 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
            Flowable _x71 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
            Flowable _x72 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131.crossCons(Compound.nil)), null, globals);
            Flowable _x73 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
            Compound _x74 = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1317 ?? (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1317 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m316, Compound.nil)) ;
            // _x75 equals z135 of (_x72, m12 of the cached z1317 list), which matches the first
            // item returned by m358.
            Flowable _x75 = _x71.apply(_x72.crossCons(_x73.apply(_x74, null, globals).crossCons(Compound.nil)), null, globals);
            Flowable _x76 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139);
            Flowable _x77 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121).crossCons(Compound.nil), null, globals);
            Flowable _x78 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22).crossCons(Compound.nil), null, globals);
            Flowable _x79 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
            // Creates the one-element list holding m318 on first use and caches it in z1319; it
            // fills the third slot of z139, where m358 passes m36 of z123.
            Compound _x80 = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1319 ?? (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1319 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m318, Compound.nil)) ;
            // Returns m34 of (_x75, z139 of (m36 of z121, m36 of m22, m12 of the cached z1319
            // list)).
            return _x70.apply(_x75.crossCons(_x76.apply(_x77.crossCons(_x78.crossCons(_x79.apply(_x80, null, globals).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil)), null, globals);;
        }
        public Flowable m354(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Same functor test as z1357; the two matchers differ only in the argument count their
            // helper accepts.
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null)
                return z1353(((Compound)(Sexp)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable z1353(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Exactly three arguments are required. For (a b c) the frame binds m20=a, z121=b and
            // m22=c, and z123 stays unbound, which is why z1355 never looks it up.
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
