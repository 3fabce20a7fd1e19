using System;

using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.matcher;


namespace PHPTyper
{
namespace Closures
{
  public partial class RuleClosure : ClosureAtom
  {
    /// <summary>
    /// The input must be a list of exactly two items. The first is bound to Name and the second
    /// must be a segment atom. Any other shape yields the empty stream.
    /// </summary>
    public Flowable MatchBindingPair(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (! (exp == Compound.nil))
      {
        cframe = cframe.addBinding(new Binding(TyperSymbols.Name, (Flowable)exp.car));
        exp = exp.cdr;
      }
      else
        return KStream.theEmptyStream;

      if (! (exp == Compound.nil) &&
          exp.cdr == Compound.nil)
        return MatchSegmentValue(exp.car, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }


    public Flowable MatchSegmentValue(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp is SegmentAtom)
        return MatchSegmentList(((SegmentAtom)exp).segmentValue (), cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }


    public Flowable MatchSegmentList(Compound exp, Frame cframe, Environment env, Globals globals) => MatchSegmentRepeat(exp, exp, cframe, env, globals);


    public Flowable MatchSegmentRepeat(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      Frame start_frame = cframe;
      Flowable sem = null;

      // The segment begins as the span from iseg to exp and is then widened through setEnd as the
      // loop advances. The S0 binding therefore always reflects the current split point at the
      // moment MatchTail runs.
      SegmentAtom result = new SegmentAtom(iseg, exp);

      cframe = cframe.addBinding(new Binding(TyperSymbols.S0, (Flowable)result));

      // Each start position from the head of the segment onward is tried in turn. The first start
      // that yields a non-empty stream is returned at once, interleaved with a promise that
      // resumes the search from this same position later, so the matches after it are produced
      // only when they are demanded.
      for( ; !(exp == Compound.nil) ; exp = exp.cdr, result.setEnd(exp) )
        if ((sem = MatchTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
        { Flowable res = sem;

          RuleClosure closure = this;
          int ftag = 5;
          Object[] fargs = new Object[5];
          fargs[0] = exp;
          fargs[1] = iseg;
          fargs[2] = start_frame;
          fargs[3] = env;
          fargs[4] = globals;

          // The promise holds start_frame rather than cframe, so a resumed search rebinds S0
          // itself instead of stacking a second S0 binding on this frame.
          return res.interleave((Forzable)new GenericPromise(closure, ftag, fargs));
      }

      // Once the list is exhausted, the empty suffix is still tried, so a segment that takes the
      // whole remaining list can still match.
      return MatchTail(exp, cframe, env, globals);
    }

    public Flowable MatchTail(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (! (exp == Compound.nil))
        {
          Flowable flow = MatchFunctorHead(exp.car, cframe, env, globals);
          RuleClosure closure = this;
          int ftag = 4;
          Object[] fargs = new Object[3];
          fargs[0] = exp.cdr;
          fargs[1] = env;
          fargs[2] = globals;

          // The rest of the list and the context travel in fargs with tag 4. Every frame produced
          // by the head match is continued over exp.cdr through flatmap.
          return flow.flatmap((InternalFunction)new GenericInternalFunction(closure, ftag, fargs));
       }

      return KStream.theEmptyStream;
    }


    public Flowable MatchAllElements(Compound exp, Frame cframe, Environment env, Globals globals) => BindRemainder(exp, exp, cframe, env, globals);


    public Flowable BindRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      // Whatever is left of the list is bound wholesale to S1 as a segment running to nil. This is
      // a single frame, not a stream of frames, so it matches exactly once, even when the list is
      // empty.
      return cframe = cframe.addBinding(new Binding(TyperSymbols.S1, (Flowable)new SegmentAtom(exp, Compound.nil)));
    }


    public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Sexp match_result;

      match_result = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair);
      if (match_result != null)
      {
        return MatchKeywordForm(((Compound)match_result).cdr, cframe, env, globals);
      }
      else 
      {
        return KStream.theEmptyStream;
      }    
    }


    public Flowable MatchKeywordForm(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      // The first item must equal the value already bound to Name. This ties the inner pair back
      // to the name captured by MatchBindingPair, and a different name rejects the match.
      if (exp != Compound.nil &&
          cframe.getBinding(TyperSymbols.Name).firstValue().equalp(exp.car))
        exp = exp.cdr;
      else
        return KStream.theEmptyStream;

      if (! (exp == Compound.nil) &&
          exp.cdr == Compound.nil)
        return MatchSingleItem(exp.car, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    public Flowable MatchSingleItem(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Flowable sem = null;

      sem = MatchFunctorTail(exp, cframe, env, globals);

      Flowable res = sem;

      RuleClosure closure = this;
      int ftag = 3;
      Object[] fargs = new Object[3];
      fargs[0] = exp;
      fargs[1] = env;
      fargs[2] = globals;

      // Tag 3 continues each frame produced by the MultipleHashtable check using the original exp.
      return res.flatmap((InternalFunction)new GenericInternalFunction(closure, ftag, fargs));

    }


    public Flowable BindValue(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding(new Binding(TyperSymbols.Defstable, (Flowable)exp));

      return cframe;

    }


    public Flowable MatchFunctorTail(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Sexp match_result;

      match_result = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.MultipleHashtable);
      if (match_result != null)
      {
        return MatchCompoundTail(((Compound)match_result).cdr, cframe, env, globals);
      }
      else 
      {
        return KStream.theEmptyStream;
      }    
    }


    public Flowable MatchCompoundTail(Compound exp, Frame cframe, Environment env, Globals globals) => BindCompoundRemainder(exp, exp, cframe, env, globals);


    public Flowable BindCompoundRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      return cframe = cframe.addBinding(new Binding(TyperSymbols.S, (Flowable)new SegmentAtom(exp, Compound.nil)));
    }


    /// <summary>
    /// ModName is matched against a string ending in a fixed seven-character sequence. On a match,
    /// StringWord is applied to the prefix bound to S. Otherwise ModName is returned as it stands.
    /// </summary>
    public Flowable ApplyMatchedRule(Environment env, Globals globals)
    {
      Sexp arg1 = env.lookupVariable(TyperSymbols.ModName).getHead();

      Flowable res = null;
      Frame cframe = PairFrame.nil;

      if ((res = MatchStringAtom(arg1, cframe, env, globals)) != KStream.theEmptyStream)
      {
        env = env.adjoin(((Frame)res.getHead()));
        // Only the first frame of the match stream is used, and any other split points are
        // ignored.
        return env.lookupVariable(TyperSymbols.StringWord).apply(env.lookupVariable(TyperSymbols.S).crossAppend(Compound.nil), null, globals);
      }

      else
      {
        // An empty frame is adjoined so that the fallback branch looks up ModName in the same
        // environment shape as the matching branch.
        res = PairFrame.nil;
        env = env.adjoin(((Frame)res.getHead()));
        return env.lookupVariable(TyperSymbols.ModName);
      }


    }


    public Flowable MatchStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp is StringAtom)
        return MatchCharList(((StringAtom)exp).toCharList (), cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }


    public Flowable MatchCharList(Compound exp, Frame cframe, Environment env, Globals globals) => MatchCharSegment(exp, exp, cframe, env, globals);


    public Flowable MatchCharSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      Frame start_frame = cframe;
      Flowable sem = null;

      SegmentAtom result = new SegmentAtom(iseg, exp);

      cframe = cframe.addBinding(new Binding(TyperSymbols.S, (Flowable)result));

      // This follows the same lazy split search as MatchSegmentRepeat, but over characters. S
      // holds the prefix that comes before the candidate suffix.
      for( ; !(exp == Compound.nil) ; exp = exp.cdr, result.setEnd(exp) )
        if ((sem = MatchSevenElementForm(exp, cframe, env, globals)) != KStream.theEmptyStream)
        { Flowable res = sem;

          RuleClosure closure = this;
          int ftag = 2;
          Object[] fargs = new Object[5];
          fargs[0] = exp;
          fargs[1] = iseg;
          fargs[2] = start_frame;
          fargs[3] = env;
          fargs[4] = globals;

          return res.interleave((Forzable)new GenericPromise(closure, ftag, fargs));
      }

      // The empty suffix is tried last, and it always fails because its length is 0 rather than 7.
      return MatchSevenElementForm(exp, cframe, env, globals);
    }

    public Flowable MatchSevenElementForm(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      // The suffix must be exactly seven characters long and equal the constant characters in this
      // order. A single mismatch anywhere returns the empty stream.
      if (exp.Length() == 7)
        if (! exp.car.equalp(ConstantAtoms.TildeChar))
          return KStream.theEmptyStream;
        else
        { exp = exp.cdr;
          if (! exp.car.equalp(ConstantAtoms.EventChar))
            return KStream.theEmptyStream;
          else
          { exp = exp.cdr;
            if (! exp.car.equalp(ConstantAtoms.VariantChar))
              return KStream.theEmptyStream;
            else
            { exp = exp.cdr;
              if (! exp.car.equalp(ConstantAtoms.EventChar))
                return KStream.theEmptyStream;
              else
              { exp = exp.cdr;
                if (! exp.car.equalp(ConstantAtoms.NameChar))
                  return KStream.theEmptyStream;
                else
                { exp = exp.cdr;
                  if (! exp.car.equalp(ConstantAtoms.TypeChar))
                    return KStream.theEmptyStream;
                  else
                  { exp = exp.cdr;
                    if (! exp.car.equalp(ConstantAtoms.StructChar))
                      return KStream.theEmptyStream;
                    else
                    { exp = exp.cdr;
                      return cframe;
                    }
                  }
                }
              }
            }
          }
        }
      else
        return KStream.theEmptyStream;
    }


    /// <summary>
    /// This binds File and Symboltable from a list of exactly two items. Any other length yields
    /// the empty stream.
    /// </summary>
    public Flowable BindTwoElements(Compound exp, Environment env, Globals globals)
    {
      Frame start_frame = PairFrame.nil;
      if (exp.Length() == 2)
      {
        start_frame = start_frame.addBinding(new Binding(TyperSymbols.File, (Flowable)exp.car));
        exp = exp.cdr;
        start_frame = start_frame.addBinding(new Binding(TyperSymbols.Symboltable, (Flowable)exp.car));
        exp = exp.cdr;
        return start_frame;

      }
      else
        return KStream.theEmptyStream;
    }


    public Flowable RunTransform(Environment env, Globals globals)
    {
      return TransformSexecuting(env, globals);

    }


    public Flowable TransformSexecuting(Environment env, Globals globals)
    {
      // Builds an Epair from File and the LoadedFiles entry for Symboltable, then keeps only the
      // first result.
      Sexp arg1 = env.lookupVariable(TyperSymbols.Epair).apply(env.lookupVariable(TyperSymbols.File).crossCons(MUtils.the_sexecuting(TyperSymbols.LoadedFiles, env.lookupVariable(TyperSymbols.Symboltable)).crossCons(Compound.nil)), null, globals).getHead();

      Flowable res = null;
      Frame cframe = PairFrame.nil;

      // On a match, the table bound during matching is converted to a segment and imported. If the
      // match fails, nil is returned.
      if ((res = MatchFunctorExpression(arg1, cframe, env, globals)) != KStream.theEmptyStream)
      {
        env = env.adjoin(((Frame)res.getHead()));
        return env.lookupVariable(TyperSymbols.Importsymboltablefile).apply(env.lookupVariable(TyperSymbols.HashtableToSegment).apply(env.lookupVariable(TyperSymbols.Table).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
      }

      else
      {
        return Compound.nil;
      }


    }


    public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Sexp match_result;

      match_result = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair);
      if (match_result != null)
      {
        return MatchKeywordPair(((Compound)match_result).cdr, cframe, env, globals);
      }
      else 
      {
        return KStream.theEmptyStream;
      }    
    }


    /// <summary>
    /// The first item is bound to F, and the single remaining item must be a segment atom.
    /// </summary>
    public Flowable MatchKeywordPair(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (! (exp == Compound.nil))
      {
        cframe = cframe.addBinding(new Binding(TyperSymbols.F, (Flowable)exp.car));
        exp = exp.cdr;
      }
      else
        return KStream.theEmptyStream;

      if (! (exp == Compound.nil) &&
          exp.cdr == Compound.nil)
        return MatchSingleSegment(exp.car, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    public Flowable MatchSingleSegment(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp is SegmentAtom)
        return MatchSegmentValues(((SegmentAtom)exp).segmentValue (), cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }


    public Flowable MatchSegmentValues(Compound exp, Frame cframe, Environment env, Globals globals) => MatchRepeatSegment(exp, exp, cframe, env, globals);


    /// <summary>
    /// This performs the same lazy split search as MatchSegmentRepeat, using tag 1 for resumption
    /// and MatchElement at each split point.
    /// </summary>
    public Flowable MatchRepeatSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      Frame start_frame = cframe;
      Flowable sem = null;

      SegmentAtom result = new SegmentAtom(iseg, exp);

      cframe = cframe.addBinding(new Binding(TyperSymbols.S0, (Flowable)result));

      for( ; !(exp == Compound.nil) ; exp = exp.cdr, result.setEnd(exp) )
        if ((sem = MatchElement(exp, cframe, env, globals)) != KStream.theEmptyStream)
        { Flowable res = sem;

          RuleClosure closure = this;
          int ftag = 1;
          Object[] fargs = new Object[5];
          fargs[0] = exp;
          fargs[1] = iseg;
          fargs[2] = start_frame;
          fargs[3] = env;
          fargs[4] = globals;

          return res.interleave((Forzable)new GenericPromise(closure, ftag, fargs));
      }

      return MatchElement(exp, cframe, env, globals);
    }

    public Flowable MatchElement(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (! (exp == Compound.nil))
        {
          Flowable flow = EvaluateExpression(exp.car, cframe, env, globals);
          RuleClosure closure = this;
          int ftag = 0;
          Object[] fargs = new Object[3];
          fargs[0] = exp.cdr;
          fargs[1] = env;
          fargs[2] = globals;

          return flow.flatmap((InternalFunction)new GenericInternalFunction(closure, ftag, fargs));
       }

      return KStream.theEmptyStream;
    }


    public Flowable MatchRemainder(Compound exp, Frame cframe, Environment env, Globals globals) => BindRemainderSegment2(exp, exp, cframe, env, globals);


    public Flowable BindRemainderSegment2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      return cframe = cframe.addBinding(new Binding(TyperSymbols.S1, (Flowable)new SegmentAtom(exp, Compound.nil)));
    }
  }
}
}
