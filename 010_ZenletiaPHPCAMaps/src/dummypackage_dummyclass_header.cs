/*
 * Two methods each evaluate a tree of function calls against an Environment. Functions are looked
 * up with lookupVariable, their argument lists are built by consing values onto Compound.nil, and
 * apply is called with a null second argument and the shared Globals. Each method works in two
 * steps: it evaluates a first call tree, forces it with forceAllSolutions and drops the result,
 * then builds a second call tree and returns it to the caller without forcing it. One-element
 * argument lists held on xxxxx are built on first use and reused by both steps. The two methods
 * differ only in how deeply the m30 calls are nested.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Maps
{
    public partial class dummypackage_dummyclass_header : ClosureAtom
    {
        /// <summary>
        /// Shallow form: the list cached in m70 feeds one m12 call, and a single m30 call wraps its
        /// result.
        /// </summary>
        public Flowable m100(Environment env, Globals globals)
        {
            // Applies m26 to two values: m66 called with (z167, m68), and z129 called with (m30 of
            // (m12 of z169, z171), m34 of (z135 of m36, m72)). The ?? assignment builds the
            // one-element list (z169) in m70 only while m70 is still null, so the return statement
            // below reuses the same list. Forcing all solutions here completes this call before
            // the return value is built, and its result is discarded.
            env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12).apply(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 ?? (pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 = new Compound((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169, (Compound)Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36).crossCons((Flowable)Compound.nil), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil)), null, globals).forceAllSolutions();
            // Returns z197 applied to (m30 of (m12 of z169, m98), z135 of z141). This repeats the
            // m12 call on the same cached m70 list but pairs its result with m98 instead of z171.
            // The result is not forced, so evaluating it is left to the caller.
            return env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z197).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12).apply(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 ?? (pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 = new Compound((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169, (Compound)Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m98).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z141).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil)), null, globals);
        }
        /// <summary>
        /// Same two-step shape as m100, except that the innermost value is m12 applied to the list
        /// cached in z175, wrapped by three nested m30 calls.
        /// </summary>
        public Flowable z199(Environment env, Globals globals)
        {
            // Traced from the inside, the chain is m12 of (m74), then m30 with m76, then m30 with
            // z169, then m30 with z171. That result takes the place of the single m30 value used
            // in m100, while the m26, m66 and m34 parts are the same. z175 is filled with the list
            // (m74) on first use and reused by the return below. The result is forced and
            // discarded, as in m100.
            env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12).apply(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 ?? (pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 = new Compound((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m74, (Compound)Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m76).crossCons((Flowable)Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169).crossCons((Flowable)Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36).crossCons((Flowable)Compound.nil), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil)), null, globals).forceAllSolutions();
            // Returns z197 of the same three-level m30 chain, now ending in m98 instead of z171,
            // paired with z135 of z141 and left unforced.
            return env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z197).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12).apply(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 ?? (pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 = new Compound((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m74, (Compound)Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m76).crossCons((Flowable)Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169).crossCons((Flowable)Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m98).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z141).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil)), null, globals);
        }
    }
}
