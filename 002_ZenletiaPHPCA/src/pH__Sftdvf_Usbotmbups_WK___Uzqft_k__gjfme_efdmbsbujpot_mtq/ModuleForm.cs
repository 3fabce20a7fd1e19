using System;
using Pdy = Zenletia.Kablok.Runtime.matcher.MUtils;
using nza = Zenletia.Kablok.Runtime.matcher.WfeHelper;
using Ye = Zenletia.Kablok.Runtime.utils.GenericInternalFunction;
using wbw = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom;
using GYM = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
using qhK = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame;
using OfC = Zenletia.Kablok.Runtime.evaluator.environments.Binding;
using bzi = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using fNU = Zenletia.Kablok.Runtime.evaluator.streams.KStream;
using Cpb = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using yfh = Zenletia.Kablok.Runtime.evaluator.Globals;
using sse = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor;
using ppG = Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using nPU = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using MOr = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq {
  [Serializable]public class ModuleForm : sse{

    public static Cpb Define(
      ppG.SymbolAtom functor,
      bzi env,
      yfh globals
    ) {
      return env.defineVariable(functor, new ModuleForm(env, globals));
    }

    public override void execbody(bzi env, yfh globals) {
      // List bindings are installed first, and their streams are forced, before the core bindings
      // that follow.
      InitListBindings(env, globals).forceAllSolutions();
      InitCoreBindings(env, globals).forceAllSolutions();
      // The closures defined by InitCoreBindings must exist before z14413 is looked up and applied
      // here.
      env.lookupVariable(SymbolTable4.z14413).
        apply(env.lookupVariable(SymbolTable4.m4422).
          crossCons(nPU.nil), null, globals).
        forceAllSolutions();
      Pdy.the_sexecuting(SymbolTable4.z14423,
                         env.lookupVariable(SymbolTable4.z14389)).
        apply(env.lookupVariable(SymbolTable4.m4424).
          crossCons(nPU.nil), null, globals).
        forceAllSolutions();
      // The same symbol is defined twice in a row, so the binding it ends up with depends on how
      // defineVariable treats an existing name.
      env.defineVariable(SymbolTable4.z14583, new ApplyClosure(2, env, globals));
      env.defineVariable(SymbolTable4.z14583, new ApplyClosure(3, env, globals));
      env.defineVariable(SymbolTable4.z14441, new IndexedThunk(0, env, globals));
      env.defineVariable(SymbolTable4.m4462, new IndexedThunk(2, env, globals));
      env.defineVariable(SymbolTable4.m4466, new IndexedThunk(4, env, globals));
    }

    public Cpb InitCoreBindings(bzi env, yfh globals) {
      env.defineVariable(SymbolTable4.m4412, nPU.nil).forceAllSolutions();
      env.defineVariable(SymbolTable4.z14413, new ApplyClosure(0, env, globals)).
        forceAllSolutions();
      env.defineVariable(SymbolTable4.m4418, nPU.nil).forceAllSolutions();
      return env.defineVariable(SymbolTable4.z14419,
                                new ApplyClosure(1, env, globals));
    }

    public Cpb InitListBindings(bzi env, yfh globals) {
      env.defineVariable(SymbolTable4.z14391, env.lookupVariable(SymbolTable4.m4334).
                                          apply(nPU.nil, null, globals)).
        forceAllSolutions();
      env.defineVariable(SymbolTable4.m4392,
                         new AccumulateClosure(0, env, globals)).forceAllSolutions();
      env.defineVariable(SymbolTable4.m4398,
                         new AccumulateClosure(1, env, globals)).forceAllSolutions();
      env.defineVariable(SymbolTable4.z14401, env.lookupVariable(SymbolTable4.m4334).
                                          apply(nPU.nil, null, globals)).
        forceAllSolutions();
      env.defineVariable(SymbolTable4.m4402,
                         new AccumulateClosure(2, env, globals)).forceAllSolutions();
      return env.defineVariable(SymbolTable4.m4406, new AccumulateClosure(3, env, globals));
    }

    public override Cpb match(
      nPU exp,
      bzi env,
      yfh globals
    ) {
      GYM cframe = qhK.nil;
      if(exp != nPU.nil) {
        // Matching is staged: the first element must pass the functor checks, then each frame that
        // yields is passed to call(0, ...) with the remaining elements to bind the head and
        // segment.
        return EvaluateFunctorHead(exp.car, cframe, env, globals).flatmap(new Ye(this,
                                                                    0,
                                                                    new object
                                                                      [] {
                                                                    exp.cdr,
                                                                    env,
                                                                    globals
                                                                    }));
      }else return fNU.theEmptyStream;
    }

    public Cpb BindHead(nPU exp,
                     GYM cframe,
                     bzi env,
                     yfh globals
    ) {
      if(exp != nPU.nil) {
        // The leading remaining element is bound to z14389 in the fresh frame; with no elements at
        // all the match fails instead.
        cframe = cframe.addBinding(new OfC(SymbolTable4.z14389, exp.car));
        exp = exp.cdr;
      }else return fNU.theEmptyStream;
      // exp is passed for both the segment and its start, so the segment covers every element
      // after the head.
      return BindSegment(exp, exp, cframe, env, globals);
    }

    public Cpb BindSegment(nPU exp,
                     nPU iseg,
                     GYM cframe,
                     bzi env,
                     yfh globals
    ) {
      // The segment runs from exp to the end of the list, so an empty remainder binds an empty
      // segment rather than failing.
      cframe = cframe.addBinding(new OfC(SymbolTable4.m4370,
                                         new wbw(exp, nPU.nil)));
      // A single frame is returned as the only solution.
      return cframe;
    }

    public Cpb EvaluateFunctorHead(MOr exp,
                      GYM cframe,
                      bzi env,
                      yfh globals
    ) {
      // Proceeds only when the expression is a functor form headed by m4386; its arguments, not
      // the whole form, go to the next stage.
      if((exp = nza.wfeFunctorCheckExpression(exp, SymbolTable4.m4386)) != null) {
        return MatchSingleArgument(((nPU)exp).cdr, cframe, env, globals);
      }else return fNU.theEmptyStream;
    }

    public Cpb MatchSingleArgument(nPU exp,
                     GYM cframe,
                     bzi env,
                     yfh globals
    ) {
      // Exactly one argument is accepted; an empty list or two or more arguments yield no
      // solutions.
      if(exp != nPU.nil && exp.cdr == nPU.nil) {
        return CheckFunctorTail(exp.car, cframe, env, globals);
      }else return fNU.theEmptyStream;
    }

    public Cpb CheckFunctorTail(MOr exp,
                     GYM cframe,
                     bzi env,
                     yfh globals
    ) {
      if((exp = nza.wfeFunctorCheckExpression(exp, SymbolTable4.z14559)) != null) {
        return ReturnIfEmpty(((nPU)exp).cdr, cframe, env, globals);
      }else return fNU.theEmptyStream;
    }

    public Cpb ReturnIfEmpty(nPU exp,
                      GYM cframe,
                      bzi env,
                      yfh globals
    ) {
      // The inner form must have no arguments of its own, so the pattern is a one-argument form
      // whose argument is a zero-argument z14559 form.
      if(exp == nPU.nil) return cframe;else return fNU.theEmptyStream;
    }

    public override Cpb call(
      int label,
      object[] state,
      MOr arg
    ) {
      Cpb res = null;
      switch(label) {
        // The state array order is fixed by the one built in match: remainder, environment,
        // globals; arg carries the frame produced by the functor checks.
        case 0: res = BindHead((nPU)state[0], (GYM)(object)arg, (bzi)state[1], (yfh)state[
                2]);
          break;
      }
      return res;
    }


    public ModuleForm(
      bzi e,
      yfh g
    ) : base(SymbolTable4.m4548) {
      env = e;
      globals = g;
      type = SymbolTable4.m4772;
      // The form registers itself under its type symbol when constructed, so Define also makes it
      // reachable through m4772.
      e.defineVariable(SymbolTable4.m4772, this);
    }
  }
}
