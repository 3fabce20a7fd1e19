/*
 * CrossProductClosure is a closure whose apply picks one of two behaviours by the integer id fixed
 * at construction. Id 1 accepts a single argument that passes a type check, binds it, then makes a
 * parameterless call; id 0 accepts any single argument and runs a chained cross-product call. When
 * matching fails, apply takes its result from exp instead. SegmentPatternConstructor defines both
 * closures in its environment, and its match binds the whole argument list as a segment under
 * z19649, the symbol ApplyCrossProduct later looks up.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq
{
    using Zenletia.Kablok.Runtime.filesystem;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.applications;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using System;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    [Serializable]
    public class CrossProductClosure: ClosureAtom
    {
      /// <summary>
      /// Selects the branch in apply; only 0 and 1 have one.
      /// </summary>
      private int closureid = 0;

      public CrossProductClosure (int cid, Environment env, Globals globals): base(env)
      {
        closureid = cid;
      }

      /// <summary>
      /// Any id other than 0 or 1 leaves both result and args_flw null, so the fallback below is
      /// skipped and apply returns null.
      /// </summary>
      public override Flowable apply (Compound args, Flowable exp, Globals globals)
      {
        Flowable result = null;
        Flowable args_flw = null;
        switch (closureid)
        {
          case 1:
            
            // The matcher yields either the empty stream or a frame; the frame is adjoined to the
            // closure's env so the body runs with its bindings.
            args_flw = MatchSingleArgument(args, env, globals);
            if(args_flw != KStream.theEmptyStream)
              result = ApplyDefaultLookup(env.adjoin(((Frame) (args_flw.getHead()))), globals);
            break;
          case 0:
            
            // The check accepts exactly one argument: (a) matches, while (a b) and () do not.
            // Nothing is bound.
            args_flw = MatchEmptyArgs(args, env, globals);
            if(args_flw != KStream.theEmptyStream)
              result = ApplyCrossProduct(env.adjoin(((Frame) (args_flw.getHead()))), globals);
            break;
        }
        // Match failed: the marker m9658 gives an empty stream, any other symbol is returned
        // unchanged, and anything else throws OutOfTheLanguageException.
        if(args_flw == KStream.theEmptyStream)
        { 
          if (exp == KeywordSymbols.m9658)
            result = KStream.theEmptyStream;
          else if (exp is SymbolAtom)
            result = exp;
          else
            throw new OutOfTheLanguageException(exp);
        }
        return result;
      }

      public Flowable MatchSingleArgument (Compound exp, Environment env, Globals globals)
      {
        Frame cframe = PairFrame.nil;
        if ((exp != Compound.nil && exp.cdr == Compound.nil))
        {
          // The single argument is bound to m9452 only if it passes the m9454 type check;
          // otherwise the match fails just as with a wrong argument count.
          if (AMHelper.isType(KeywordSymbols.m9454, exp.car, env, globals))
            cframe = cframe.addBinding(new Binding(KeywordSymbols.m9452, ((Flowable) (exp.car))));
          else
            return KStream.theEmptyStream;
        }
        else
          return KStream.theEmptyStream;
        return cframe;
      }

      public Flowable ApplyDefaultLookup (Environment env, Globals globals)
      {
        // Calls the function bound to z19449 with an empty argument list; the m9452 binding made
        // by the match reaches it only through env.
        return env.lookupVariable(KeywordSymbols.z19449).apply(Compound.nil, null, globals);
      }

      public Flowable MatchEmptyArgs (Compound exp, Environment env, Globals globals)
      {
        Frame cframe = PairFrame.nil;
        if ((exp != Compound.nil && exp.cdr == Compound.nil))
        { return cframe; }
        else
        { return KStream.theEmptyStream; }
      }

      public Flowable ApplyCrossProduct (Environment env, Globals globals)
      {
        // Read inside out: the z19649 value is cross-consed onto nil and passed to m9460's
        // function. That result is cross-appended onto nil and passed to z19507's function.
        return env.lookupVariable(KeywordSymbols.z19507).apply(env.lookupVariable(KeywordSymbols.m9460).apply(env.lookupVariable(KeywordSymbols.z19649).crossCons(Compound.nil), null, globals).crossAppend(Compound.nil), null, globals);
      }
    }
    
    [Serializable]
    public class SegmentPatternConstructor: TypeConstructor
    {
      public static Flowable DefineConstructor (SymbolAtom functor, Environment env, Globals globals)
      {
        return env.defineVariable(functor, ((Flowable) (new SegmentPatternConstructor(env, globals))));
      }

      /// <summary>
      /// Both closures capture this same env, so they share whatever bindings live there.
      /// </summary>
      public override void execbody (Environment env, Globals globals)
      {
        env.defineVariable(KeywordSymbols.z19455, ((Flowable) (new CrossProductClosure(0, env, globals))));
        env.defineVariable(KeywordSymbols.z19447, ((Flowable) (new CrossProductClosure(1, env, globals))));
      }

      /// <summary>
      /// Always succeeds: the frame gets one binding whatever exp is, including nil.
      /// </summary>
      public override Flowable match (Compound exp, Environment env, Globals globals)
      {
        Frame cframe = PairFrame.nil;
        return MatchSegment(exp, exp, cframe, env, globals);
      }

      public Flowable MatchSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
      {
        // exp is wrapped whole in a SegmentAtom under the same symbol ApplyCrossProduct reads.
        cframe = cframe.addBinding(new Binding(KeywordSymbols.z19649, ((Flowable) (new SegmentAtom(exp, Compound.nil)))));
        return cframe;
      }

      /// <summary>
      /// Besides DefineConstructor's binding under the functor, constructing one also binds it to
      /// z19659 in e, and type is set to that same symbol.
      /// </summary>
      public SegmentPatternConstructor (Environment e, Globals g): base(KeywordSymbols.m9412)
      {
        env = e;
        globals = g;
        type = KeywordSymbols.z19659;
        e.defineVariable(KeywordSymbols.z19659, ((Flowable) (this)));
      }
    }
}
