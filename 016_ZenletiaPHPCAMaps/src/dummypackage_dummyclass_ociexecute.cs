/*
 * A serializable closure that, when applied, matches its arguments against the pattern xxxx.m8,
 * takes the head of the value bound there and branches on how many arguments that term carries
 * under the functor xxxx.z127. With two arguments, m204 and z1203 bind them into a fresh frame and
 * z1205 runs a fixed pair of calls. With three, z1209 and m208 bind them, and m202 starts a test
 * whose results pass through an ifinternalfunction with labels 4 and 3; case 3 of ifmethod starts
 * a nested test with labels 2 and 1, and the cases end in m218, m210 or z1213. All four ending
 * bodies share one-element argument lists cached in static fields of xxxxx, and any other shape of
 * term yields Compound.nil.
 */
using System;
namespace Zenletia.PHPCA.Maps {
/// <summary>
/// Derives from ClosureAtom, so apply and ifmethod are overrides. The env read inside apply is the
/// inherited member that the constructor hands to the base class, not a per-call parameter.
/// </summary>
[Serializable] public class dummypackage_dummyclass_ociexecute : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
  /// <summary>
  /// Only forwards env to ClosureAtom; the class declares no fields of its own, so every cached
  /// value it uses lives in the xxxxx fields.
  /// </summary>
  public dummypackage_dummyclass_ociexecute(Zenletia.Kablok.Runtime.evaluator.environments.Environment env) : base(env) { }
  /// <summary>
  /// Entry point: matching is done against args only, and everything after it works from the
  /// environment that the match produces.
  /// </summary>
  public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Environment newenv = null;
    // mmpat is given the pattern xxxx.m8, the actual args and the closure's env; its result is the
    // environment every later method looks names up in.
    newenv = Zenletia.Kablok.Runtime.matcher.MUtils.mmpat(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, env);
    // m202 receives newenv rather than env, so the value bound by the match is visible to its
    // first lookupVariable call.
    return m202(newenv, globals);
  }
  /// <summary>
  /// Chooses between the two-argument and three-argument forms of the matched term, adjoins the
  /// bindings of whichever matcher succeeds, and continues with that form's body.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m202(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // Both matchers below examine only this head, taken from the value the pattern match bound to
    // xxxx.m8.
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp wfeHead = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable wfeResult = null;
    // Both match attempts are given this same empty frame as their starting point.
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    // The two-argument form is tried first. m204 and z1209 check for the same functor xxxx.z127
    // and differ only in the arity they accept (2 versus 3), so at most one succeeds for a given
    // head; theEmptyStream is their failure value.
    if ((wfeResult = m204(wfeHead, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
      // Adjoining the head of the returned frame makes m20 and z149 resolvable by lookupVariable
      // inside z1205.
      env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)wfeResult.getHead());
      // The two-argument path runs z1205 directly, with no ifinternalfunction step.
      return z1205(env, globals);
    } else if ((wfeResult = z1209(wfeHead, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
      env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)wfeResult.getHead());
      // k, l and m are the values bound to m214, m22 and z1215; m22 is the third argument of the
      // matched term, bound by m208.
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable k = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m214);
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable l = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22);
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable m = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1215);
      Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound n;
      // Lazy cache: the one-element list holding xxxxx.z1219 is built on first use and stored in
      // xxxxx.m220, so later calls reuse that same Compound instance.
      if (Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m220 != null) n = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m220; else {
        n = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1219), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
        Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m220 = n;
      };
      // Calls k with the two-element list (value of m22, m applied to n), then flatmaps each
      // result through an ifinternalfunction carrying labels 4 and 3, the labels of the ifmethod
      // cases that run m218 and the nested test. The env handed over is the adjoined one, so those
      // cases can still read m20, z121 and m22.
      return k.apply(l.crossCons(m.apply(n, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(4, 3, this, env, globals));
    } else {
      // Reached when the head is not the xxxx.z127 functor or carries neither two nor three
      // arguments; a four-argument term, for example, fails both Length checks and the method
      // returns Compound.nil.
      wfeResult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
    }
  }
  /// <summary>
  /// Runs for label 4. It builds two call expressions from functions looked up in env: the first is
  /// forced and its value dropped, and the second is returned. Its body is the same sequence of
  /// lookups, cache reads and calls as m210, so a change meant for both must be made in both.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m218(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // P is the value bound to z129, called once below and forced, not returned.
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable P = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
    // Q is m30 applied to (z131's value, z1211 applied to (z1119 called with no arguments,
    // constant xxxxx.m212)); it becomes the first element of P's argument list.
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable Q = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z131).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1211).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m212)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable R = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound S;
    // Shares the xxxxx.m114 cache with z1213, m210 and z1205: whichever of them runs first builds
    // the one-element list from xxxxx.z1113, and the others reuse it.
    if (Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 != null) S = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114; else {
      S = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
      Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 = S;
    };
    // P receives five arguments in this order: Q, R applied to S, z1115 applied to m116's value,
    // z1115 applied to z1117's value, and z133 applied to m22's value. forceAllSolutions is called
    // before the returned expression is built, and the value it yields is not kept.
    P.apply(Q.crossCons(R.apply(S, null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z133).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).forceAllSolutions();
    // T, U and W are plain lookups; of the pieces of the returned expression, only V is computed
    // at this point.
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable T = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable U = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
    // V is z135 applied to (m12 applied to the result of calling z1119 with no arguments, constant
    // xxxxx.z1131). z135 is also looked up separately as U for the outer call.
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable V = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable W = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound X;
    // Second shared cache: xxxxx.z1207 holds the one-element list of xxxxx.m206 and is used as W's
    // argument here and in z1213, m210 and z1205.
    if (Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207 != null) X = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207; else {
      X = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m206), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
      Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207 = X;
    };
    // Returns T applied to (U applied to (V, W applied to X), z139 applied to m36 applied to
    // z121's value). z121 is the middle argument bound by m208, so this body needs the
    // three-argument match.
    return T.apply(U.apply(V.crossCons(W.apply(X, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
  }
  /// <summary>
  /// Runs for label 2. It has the same two-step shape as m218, but the forced call's argument list
  /// starts at C applied to D: there is no leading m30 term, so B receives four arguments instead
  /// of five.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1213(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable B = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable C = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound D;
    // Reads or fills the same xxxxx.m114 cache as m218.
    if (Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 != null) D = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114; else {
      D = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
      Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 = D;
    };
    // B's arguments are C applied to D, z1115 on m116's value, z1115 on z1117's value and z133 on
    // m22's value; the result is forced and discarded as in m218.
    B.apply(C.apply(D, null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z133).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).forceAllSolutions();
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable E = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable F = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable G = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable H = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound I;
    // Same xxxxx.z1207 cache as the other three bodies.
    if (Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207 != null) I = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207; else {
      I = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m206), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
      Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207 = I;
    };
    // The return expression is identical to m218's and m210's and again reads z121 from the
    // three-argument match.
    return E.apply(F.apply(G.crossCons(H.apply(I, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
  }
  /// <summary>
  /// Runs for label 1. It performs the same lookups, cache reads and calls as m218: a five-argument
  /// forced call to z129's value led by the m30 term, then the z121-based return.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m210(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable J = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
    // K is built exactly as Q in m218: m30 applied to (z131's value, z1211 applied to (z1119
    // called with no arguments, xxxxx.m212)).
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable K = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z131).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1211).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m212)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable L = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound M;
    if (Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 != null) M = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114; else {
      M = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
      Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 = M;
    };
    // Five-argument call with K first, forced before the return expression is built.
    J.apply(K.crossCons(L.apply(M, null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z133).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).forceAllSolutions();
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable N = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable O = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable P = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable Q = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound R;
    if (Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207 != null) R = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207; else {
      R = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m206), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
      Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207 = R;
    };
    // Returns N applied to (O applied to (P, Q applied to R), z139 applied to m36 applied to
    // z121's value).
    return N.apply(O.apply(P.crossCons(Q.apply(R, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
  }
  /// <summary>
  /// Matcher for the three-argument form, called by m202 only after m204 has failed.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1209(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // wfeFunctorCheckExpression yields null when exp is not headed by xxxx.z127, and
    // theEmptyStream is then returned as the failure value m202 tests for; on a match, the cdr of
    // the checked expression is the argument list passed to m208.
    if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127))) != null) return m208(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }
  /// <summary>
  /// Binds three arguments positionally into cframe and returns the frame itself as the success
  /// result.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m208(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // Any other length fails; a two-argument term fails here but is taken earlier by z1203.
    if (exp.Length() == 3) {
      // For arguments (a b c) this binds m20 to a, z121 to b and m22 to c; each addBinding result
      // is reassigned to cframe, so the returned frame carries all three.
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
      exp = exp.cdr;
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
      exp = exp.cdr;
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
      exp = exp.cdr;
      // The frame is returned as a Flowable; m202 takes its head and casts it back to a Frame
      // before adjoining it.
      return cframe;
    } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }
  /// <summary>
  /// Body for the two-argument form, reached from m202 with no test. It mirrors z1213, but the
  /// forced call to z129's value takes only three arguments, with no z133 term, since z1203 binds
  /// no m22; the return reads z149, the second matched argument, where the other bodies read z121.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1205(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable Q = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable R = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound S;
    if (Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 != null) S = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114; else {
      S = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
      Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 = S;
    };
    // Q's arguments are R applied to S, z1115 on m116's value and z1115 on z1117's value; the
    // result is forced and its value dropped.
    Q.apply(R.apply(S, null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).forceAllSolutions();
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable T = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable U = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable V = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable W = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound X;
    if (Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207 != null) X = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207; else {
      X = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m206), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
      Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1207 = X;
    };
    // Same shape as the other return expressions, except that m36 is applied to z149's value.
    return T.apply(U.apply(V.crossCons(W.apply(X, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
  }
  /// <summary>
  /// Matcher for the two-argument form, with the same functor check as z1209; m202 tries it first.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m204(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // On a match, the cdr of the checked expression goes to z1203; otherwise theEmptyStream
    // signals failure.
    if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127))) != null) return z1203(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }
  /// <summary>
  /// Binds two arguments positionally: for (a b), m20 is bound to a and z149 to b.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1203(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // Exactly two arguments are required; a three-argument term falls through to theEmptyStream
    // and is then taken by z1209.
    if (exp.Length() == 2) {
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
      exp = exp.cdr;
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
      exp = exp.cdr;
      // A frame returned here, rather than theEmptyStream, is what makes m202 adjoin it and run
      // z1205.
      return cframe;
    } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }
  /// <summary>
  /// Dispatches on the integer label. Labels 3 and 4 are the pair given to the ifinternalfunction
  /// in m202, and labels 1 and 2 the pair given in case 3. Every case reads m22 or z121 from env,
  /// so the env passed in must carry the bindings made by m208.
  /// </summary>
  public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
    switch (label) {
      // Nested test with the same shape as the one in m202, m214's value applied to (m22's value,
      // z1215 applied to a cached list), but the list holds xxxxx.m216 and is cached in
      // xxxxx.z1217.
      case 3: 
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable h = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m214);
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable i = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22);
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable j = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1215);
        Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound k;
        // Lazy cache: built once from xxxxx.m216 and then reused on every later pass through case
        // 3.
        if (Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1217 != null) k = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1217; else {
          k = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m216), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
          Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1217 = k;
        };
        // Each result is flatmapped through an ifinternalfunction carrying labels 2 and 1, the
        // labels of the cases that run z1213 and m210.
        result = h.apply(i.crossCons(j.apply(k, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2, 1, this, env, globals));
        break;
      // The other label of the pair from m202; it runs m218.
      case 4: 
        result = m218(env, globals);
        break;
      // Closes the nested test by running m210, the five-argument variant.
      case 1: 
        result = m210(env, globals);
        break;
      // Closes the nested test by running z1213, the variant whose forced call omits the m30 term.
      case 2: 
        result = z1213(env, globals);
        break;
    }
    // Stays null when the label is none of 1 to 4.
    return result;
  }
}
}
