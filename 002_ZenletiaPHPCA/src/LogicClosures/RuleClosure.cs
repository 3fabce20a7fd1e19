/*
 * Implements four callable rules on the Kablok runtime, chosen by the closure id given at
 * construction; apply binds the argument list to named variables, then runs the matching body in
 * the environment extended with those bindings. Id 3 pattern-matches the values of Result and
 * Expression against PercentCall/PercentDot/PercentId and DollarCall/DollarId forms and builds a
 * replacement expression that wraps the receiver in a PercentGeneratedCastCs form. Id 1 walks
 * Params through MapSegment with an id-2 closure that shares the Count and Pos variables, then
 * picks a parameter type or PercentObject from Pos. Match steps are chained with flatmap and
 * interleave through continuation objects that call back into call() or ifmethod() by integer
 * label. When no binding fits, apply returns an empty stream or the caller's symbol, or throws.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.LogicClosures
{
    /// <summary>
    /// One serializable closure class holds every rule body and match helper; closureid picks the
    /// body apply runs, and the labels in call and ifmethod must stay in step with the numbers
    /// passed to GenericInternalFunction, GenericPromise and ifinternalfunction below.
    /// </summary>
    [Serializable]
    public class RuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
    /// <summary>
    /// Branch bodies for the ifinternalfunction objects built in RunRuleProgram (2048/2047) and
    /// AccumulateMatches (2046/2045); any other label returns null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
      {
        Flowable aret = null;
        switch(label)
        {
          case 2047:
            // Branch paired with 2048 on the Pos > 0 test: calls PercentObject with an empty
            // argument list.
            aret = env.lookupVariable(MappingSymbols.PercentObject).apply(Compound.nil,null,globals);
            break;
          case 2048:
            // Looks up MethodName through LookupFunction on St, asks StGetParamType for the entry
            // at Pos - 1, and wraps that in Arrow; with Pos = 2 the index passed is 1.
            aret = env.lookupVariable(MappingSymbols.Arrow).apply(env.lookupVariable(MappingSymbols.StGetParamType).apply(MUtils.the_sexecuting(MappingSymbols.LookupFunction,env.lookupVariable(MappingSymbols.St)).apply(env.lookupVariable(MappingSymbols.MethodName).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(MappingSymbols.Minus).apply(env.lookupVariable(MappingSymbols.Pos).crossCons(PrimitiveConstants.IntegerOne.crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
            break;
          case 2045:
            // Branch paired with 2046 on the equality test: yields TRUE and leaves Pos as it is.
            aret = Globals.TRUE;
            break;
          case 2046:
            // Records the current one-based Count in Pos; a later equal element overwrites it, so
            // Pos ends at the last matching position.
            aret = env.setVariable(MappingSymbols.Pos,env.lookupVariable(MappingSymbols.Count));
            break;

        }
        return aret;
      }
      
      /// <summary>
      /// Argument binder for closure id 3: exactly two arguments become Result and Expression, in
      /// that order. addBinding returns the extended frame, hence the reassignment. Any other count
      /// returns the empty stream, which sends apply to its fallback.
      /// </summary>
      public Flowable BindTwoArguments(Compound exp ,Environment env ,Globals globals)
      {
        Frame newFrame = PairFrame.nil;
        if (exp.Length()==2)
        {
          newFrame =  newFrame.addBinding(new Binding(MappingSymbols.Result,exp.car));
          exp = exp.cdr;
          newFrame =  newFrame.addBinding(new Binding(MappingSymbols.Expression,exp.car));
          exp = exp.cdr;
          return newFrame;
        }
        else
        return KStream.theEmptyStream;
      }
      
      /// <summary>
      /// Body of closure id 3; it only forwards to EvaluateRule.
      /// </summary>
      public Flowable EvaluateRuleBody (Environment env ,Globals globals)
      {
        return
          EvaluateRule(env,globals);
      }
      
      /// <summary>
      /// Tries two shapes for Result's value: first a PercentCall form, then a PercentDot form.
      /// Each success continues with Expression under the new bindings; if neither shape fits,
      /// Result is returned unchanged.
      /// </summary>
      public Flowable EvaluateRule (Environment env ,Globals globals)
      {
        // getHead takes the first value of the stream bound to Result; that value is the
        // expression being rewritten.
        Sexp exp = env.lookupVariable(MappingSymbols.Result).getHead();
        Flowable retval = null;
        Frame emptyFrame = PairFrame.nil;

        // Only the first frame of the match stream is used, so any further alternatives are
        // dropped.
        if ((retval=MatchFifthFunctor(exp ,emptyFrame ,env ,globals))!=KStream.theEmptyStream)
        {
          return
            ResolveThirdClause (
              env.adjoin((Frame)retval.getHead()) ,
              globals);
        }
        else
        {
          // The PercentDot shape binds LeftId and RightSide only; its path goes through
          // ResolveSecondClause, which does not use Params.
          if ((retval=MatchSecondFunctor(exp ,emptyFrame ,env ,globals))!=KStream.theEmptyStream)
          {
            return
              ResolveSecondClause (
                env.adjoin((Frame)retval.getHead()) ,
                globals);
          }
          else
          {
            // No shape matched: an empty frame adds no bindings, and the original Result is
            // returned.
            retval=emptyFrame;
            return
              env.adjoin((Frame)retval.getHead()).lookupVariable(MappingSymbols.Result);
          }
        }
      }

      /// <summary>
      /// Requires Expression's value to be a DollarCall form whose first argument is a DollarId
      /// form; on success it expands the PercentDot template, otherwise it returns Result
      /// unchanged.
      /// </summary>
      public Flowable ResolveSecondClause (Environment env ,Globals globals)
      {
        Sexp exp = env.lookupVariable(MappingSymbols.Expression).getHead();
        Flowable retval = null;
        Frame emptyFrame = PairFrame.nil;

        if ((retval=MatchFunctorBody(exp ,emptyFrame ,env ,globals))!=KStream.theEmptyStream)
        {
          return
            ExpandTemplate (
              env.adjoin((Frame)retval.getHead()) ,
              globals);
        }
        else
        {
          retval=emptyFrame;
          return
            env.adjoin((Frame)retval.getHead()).lookupVariable(MappingSymbols.Result);
        }
      }

      /// <summary>
      /// Builds (PercentDot (PercentGeneratedCastCs (GetMapParamType SourceParams LeftId MSymbol)
      /// (Arrow (GetTypeSymbol (DollarId IdNoRen))) (PercentId LeftId)) RightSide), each form
      /// applied through the procedure bound to its symbol.
      /// </summary>
      public Flowable ExpandTemplate (Environment env ,Globals globals)
      {
         // IdNoRen has to exist before the expression below looks it up, so the define is forced
         // at this point; it holds LeftId with its eight-character suffix stripped, or LeftId
         // itself.
         env.defineVariable(MappingSymbols.IdNoRen,ExpandFirstClause(env,globals)).forceAllSolutions();
        
        return
          env.lookupVariable(MappingSymbols.PercentDot).apply(env.lookupVariable(MappingSymbols.PercentGeneratedCastCs).apply(env.lookupVariable(MappingSymbols.GetMapParamType).apply(env.lookupVariable(MappingSymbols.SourceParams).crossCons(env.lookupVariable(MappingSymbols.LeftId).crossCons(env.lookupVariable(MappingSymbols.MSymbol).crossCons(Compound.nil))),null,globals).crossCons(env.lookupVariable(MappingSymbols.Arrow).apply(env.lookupVariable(MappingSymbols.GetTypeSymbol).apply(env.lookupVariable(MappingSymbols.DollarId).apply(env.lookupVariable(MappingSymbols.IdNoRen).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(MappingSymbols.PercentId).apply(env.lookupVariable(MappingSymbols.LeftId).crossCons(Compound.nil),null,globals).crossCons(Compound.nil))),null,globals).crossCons(env.lookupVariable(MappingSymbols.RightSide).crossCons(Compound.nil)),null,globals);
      }

      /// <summary>
      /// Strips the trailing eight-character suffix from a string LeftId. On a match, SSymbol's
      /// characters are turned back into a string through StringSymbol. Otherwise, including when
      /// LeftId is not a string, LeftId is returned as it is.
      /// </summary>
      public Flowable ExpandFirstClause (Environment env ,Globals globals)
      {
        Sexp exp = env.lookupVariable(MappingSymbols.LeftId).getHead();
        Flowable retval = null;
        Frame emptyFrame = PairFrame.nil;

        if ((retval=MatchStringPattern(exp ,emptyFrame ,env ,globals))!=KStream.theEmptyStream)
        {
          env = env.adjoin((Frame)retval.getHead());
          // crossAppend splices SSymbol's character segment as the argument list; for LeftId
          // "x_RENAMED" the segment is the single character x and the result is "x".
          return
            env.lookupVariable(MappingSymbols.StringSymbol).apply(env.lookupVariable(MappingSymbols.SSymbol).crossAppend(Compound.nil),null,globals);

        }
        else
        {
          retval=emptyFrame;
          return
            env.adjoin((Frame)retval.getHead()).lookupVariable(MappingSymbols.LeftId);
        }
      }
      
      /// <summary>
      /// Only a StringAtom can match; its characters are matched as a list, and any other atom
      /// yields the empty stream.
      /// </summary>
      public Flowable MatchStringPattern (Sexp exp ,Frame cframe ,Environment env ,Globals globals)
      {
        Flowable ret = KStream.theEmptyStream;
        if (exp is StringAtom)
          return
            MatchCharSequence ((((StringAtom)exp).toCharList()) ,cframe ,env ,globals);

        else
        return
          ret;
      }
      
      /// <summary>
      /// Starts the segment scan with the segment's start and the current suffix both at the first
      /// character.
      /// </summary>
      public Flowable MatchCharSequence (Compound exp, Frame cframe, Environment env, Globals globals)
      {
        return MatchSegment(exp,exp,cframe,env,globals);
      }
      
      /// <summary>
      /// Scans suffixes of exp; SSymbol is bound to a segment from iseg up to the current suffix,
      /// and the match succeeds when that suffix is the eight-character marker.
      /// </summary>
      public Flowable MatchSegment (Compound exp, Compound iseg ,Frame cframe ,Environment env ,Globals globals)
      {
        Flowable ret = null;
        Frame tempFrame = cframe;
        SegmentAtom vseg;
        // vseg begins empty because its start and end coincide; the loop step moves exp one
        // character on and then sets vseg's end to it, so the segment always covers the characters
        // before exp.
        vseg=new SegmentAtom(iseg,exp);
        // tempFrame keeps the frame from before this binding, so a resumed scan rebinds SSymbol
        // instead of stacking a second binding.
        cframe = cframe.addBinding(new  Binding(MappingSymbols.SSymbol, vseg));
        for(;exp!=Compound.nil;(exp) = (exp.cdr),vseg.setEnd(exp))
        {
          // On success the frame is returned, interleaved with a promise (label 6) that resumes
          // the scan one character further from tempFrame, so alternative splits stay available
          // lazily.
          if ((ret=MatchEightElementForm(exp ,cframe ,env ,globals))!=KStream.theEmptyStream) { return ret.interleave(new GenericPromise(this,6,new object[]{exp,iseg,tempFrame,env,globals})); }
        }
        // When the loop ends, exp is nil; this last try on the empty suffix fails the length-8
        // check and returns the empty stream.
        return
          MatchEightElementForm(exp ,cframe ,env ,globals);
      }

      /// <summary>
      /// Matches only a list of exactly eight characters, compared in turn with the constants
      /// underscore, upper R, E, N, A, M, E, D. Any mismatch returns the empty stream. A full match
      /// returns cframe with no new bindings.
      /// </summary>
      public Flowable MatchEightElementForm (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp.Length()==8)
        {
          if(!(exp.car).equalp(PrimitiveConstants.CharUnderscore)) return KStream.theEmptyStream;
          else {
            (exp) = (exp.cdr);
            if(!(exp.car).equalp(PrimitiveConstants.CharUpperR)) return KStream.theEmptyStream;
            else {
              (exp) = (exp.cdr);
              if(!(exp.car).equalp(PrimitiveConstants.CharE)) return KStream.theEmptyStream;
              else {
                (exp) = (exp.cdr);
                if(!(exp.car).equalp(PrimitiveConstants.CharN)) return KStream.theEmptyStream;
                else {
                  (exp) = (exp.cdr);
                  if(!(exp.car).equalp(PrimitiveConstants.CharA)) return KStream.theEmptyStream;
                  else {
                    (exp) = (exp.cdr);
                    if(!(exp.car).equalp(PrimitiveConstants.CharM)) return KStream.theEmptyStream;
                    else {
                      (exp) = (exp.cdr);
                      if(!(exp.car).equalp(PrimitiveConstants.CharE)) return KStream.theEmptyStream;
                      else {
                        (exp) = (exp.cdr);
                        if(!(exp.car).equalp(PrimitiveConstants.CharD)) return KStream.theEmptyStream;
                        else {
                          (exp) = (exp.cdr);
                          return
                            cframe;
                        }
                      }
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
      /// Requires a DollarCall form; its arguments (cdr of the form) go on to element-wise
      /// matching.
      /// </summary>
      public Flowable MatchFunctorBody (Sexp exp, Frame cframe, Environment env, Globals globals)
      {
        Flowable ret = KStream.theEmptyStream;
        Sexp atom;if((atom=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarCall))!=null)
          return
            MatchListElements ((((Compound)atom).cdr) ,cframe ,env ,globals);

        else
        return
          ret;
      }
      
      /// <summary>
      /// The first argument must be a DollarId form binding MSymbol, and the rest go through label
      /// 5 as SourceParams. An empty argument list fails.
      /// </summary>
      public Flowable MatchListElements (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp!=Compound.nil)
        {
          return
            MatchFunctorHead (
              exp.car ,
              cframe ,
              env ,
              globals).flatmap(new GenericInternalFunction(this,5,new object[]{
              exp.cdr ,
              env ,
              globals}));
        }
        else
        return
          KStream.theEmptyStream;
      }

      /// <summary>
      /// Binds whatever arguments remain, zero or more, as one segment.
      /// </summary>
      public Flowable MatchSegmentFromStart (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        return BindSegmentRest(exp,exp,cframe,env,globals);
      }
      
      /// <summary>
      /// The segment runs from exp to the end of the list (nil), so SourceParams covers every
      /// argument after the DollarId form.
      /// </summary>
      public Flowable BindSegmentRest (Compound exp, Compound iseg ,Frame cframe ,Environment env ,Globals globals)
      {
        return (cframe = cframe.addBinding(new  Binding(MappingSymbols.SourceParams, new SegmentAtom(exp,Compound.nil))));
      }

      /// <summary>
      /// Requires a DollarId form with exactly one argument, which becomes MSymbol.
      /// </summary>
      public Flowable MatchFunctorHead (Sexp exp, Frame cframe, Environment env, Globals globals)
      {
        Flowable ret = KStream.theEmptyStream;
        Sexp atom;if((atom=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarId))!=null)
          return
            MatchSingleElement ((((Compound)atom).cdr) ,cframe ,env ,globals);

        else
        return
          ret;
      }
      
      /// <summary>
      /// Succeeds only on a one-element list, binding its element; both nil and two or more
      /// elements fail.
      /// </summary>
      public Flowable MatchSingleElement (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp!=Compound.nil && exp.cdr==Compound.nil)
        {
          return (cframe = cframe.addBinding(new  Binding(MappingSymbols.MSymbol, exp.car)));
        }
        else
        return KStream.theEmptyStream;
      }

      /// <summary>
      /// Requires a PercentDot form; used for the PercentDot shape of Result.
      /// </summary>
      public Flowable MatchSecondFunctor (Sexp exp, Frame cframe, Environment env, Globals globals)
      {
        Flowable ret = KStream.theEmptyStream;
        Sexp atom;if((atom=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.PercentDot))!=null)
          return
            MatchFunctorArguments ((((Compound)atom).cdr) ,cframe ,env ,globals);

        else
        return
          ret;
      }
      
      /// <summary>
      /// First argument must be a PercentId form binding LeftId; through label 4 the rest must be
      /// exactly one more element, which becomes RightSide.
      /// </summary>
      public Flowable MatchFunctorArguments (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp!=Compound.nil)
        {
          return
            MatchFirstFunctor (
              exp.car ,
              cframe ,
              env ,
              globals).flatmap(new GenericInternalFunction(this,4,new object[]{
              exp.cdr ,
              env ,
              globals}));
        }
        else
        return
          KStream.theEmptyStream;
      }
      
      /// <summary>
      /// Binds RightSide when exactly one argument is left after the PercentId form.
      /// </summary>
      public Flowable MatchSingleLast (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp!=Compound.nil && exp.cdr==Compound.nil)
        {
          return (cframe = cframe.addBinding(new  Binding(MappingSymbols.RightSide, exp.car)));
        }
        else
        return KStream.theEmptyStream;
      }
      

      /// <summary>
      /// Requires a PercentId form with a single argument, which becomes LeftId.
      /// </summary>
      public Flowable MatchFirstFunctor (Sexp exp, Frame cframe, Environment env, Globals globals)
      {
        Flowable ret = KStream.theEmptyStream;
        Sexp atom;if((atom=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.PercentId))!=null)
          return
            MatchSingleLeading ((((Compound)atom).cdr) ,cframe ,env ,globals);

        else
        return
          ret;
      }
      
      /// <summary>
      /// Same one-element rule as MatchSingleElement, binding LeftId.
      /// </summary>
      public Flowable MatchSingleLeading (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp!=Compound.nil && exp.cdr==Compound.nil)
        {
          return (cframe = cframe.addBinding(new  Binding(MappingSymbols.LeftId, exp.car)));
        }
        else
        return KStream.theEmptyStream;
      }

      /// <summary>
      /// Same check on Expression as ResolveSecondClause (a DollarCall whose head argument is a
      /// DollarId form), but it continues into the PercentCall template.
      /// </summary>
      public Flowable ResolveThirdClause (Environment env ,Globals globals)
      {
        Sexp exp = env.lookupVariable(MappingSymbols.Expression).getHead();
        Flowable retval = null;
        Frame emptyFrame = PairFrame.nil;

        if ((retval=MatchThirdFunctor(exp ,emptyFrame ,env ,globals))!=KStream.theEmptyStream)
        {
          return
            ResolveFourthClause (
              env.adjoin((Frame)retval.getHead()) ,
              globals);
        }
        else
        {
          retval=emptyFrame;
          return
            env.adjoin((Frame)retval.getHead()).lookupVariable(MappingSymbols.Result);
        }
      }
      
      /// <summary>
      /// Same construction as ExpandTemplate, wrapped in one more PercentCall form whose extra
      /// arguments are the Params captured from Result's PercentCall form.
      /// </summary>
      public Flowable ResolveFourthClause (Environment env ,Globals globals)
      {
         // Forced for the same reason as in ExpandTemplate: IdNoRen is read by the expression
         // below.
         env.defineVariable(MappingSymbols.IdNoRen,ExpandSecondClause(env,globals)).forceAllSolutions();
        
        // crossAppend splices the Params segment as separate trailing arguments rather than as one
        // nested list.
        return
          env.lookupVariable(MappingSymbols.PercentCall).apply(env.lookupVariable(MappingSymbols.PercentDot).apply(env.lookupVariable(MappingSymbols.PercentGeneratedCastCs).apply(env.lookupVariable(MappingSymbols.GetMapParamType).apply(env.lookupVariable(MappingSymbols.SourceParams).crossCons(env.lookupVariable(MappingSymbols.LeftId).crossCons(env.lookupVariable(MappingSymbols.MSymbol).crossCons(Compound.nil))),null,globals).crossCons(env.lookupVariable(MappingSymbols.Arrow).apply(env.lookupVariable(MappingSymbols.GetTypeSymbol).apply(env.lookupVariable(MappingSymbols.DollarId).apply(env.lookupVariable(MappingSymbols.IdNoRen).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(MappingSymbols.PercentId).apply(env.lookupVariable(MappingSymbols.LeftId).crossCons(Compound.nil),null,globals).crossCons(Compound.nil))),null,globals).crossCons(env.lookupVariable(MappingSymbols.RightSide).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(MappingSymbols.Params).crossAppend(Compound.nil)),null,globals);
      }

      /// <summary>
      /// Twin of ExpandFirstClause that drives the MatchSecond* chain; e.g. "y_RENAMED" gives "y",
      /// and a name without the suffix comes back unchanged.
      /// </summary>
      public Flowable ExpandSecondClause (Environment env ,Globals globals)
      {
        Sexp exp = env.lookupVariable(MappingSymbols.LeftId).getHead();
        Flowable retval = null;
        Frame emptyFrame = PairFrame.nil;

        if ((retval=MatchSecondString(exp ,emptyFrame ,env ,globals))!=KStream.theEmptyStream)
        {
          env = env.adjoin((Frame)retval.getHead());
          return
            env.lookupVariable(MappingSymbols.StringSymbol).apply(env.lookupVariable(MappingSymbols.SSymbol).crossAppend(Compound.nil),null,globals);

        }
        else
        {
          retval=emptyFrame;
          return
            env.adjoin((Frame)retval.getHead()).lookupVariable(MappingSymbols.LeftId);
        }
      }
      
      /// <summary>
      /// Twin of MatchStringPattern; non-string atoms yield the empty stream.
      /// </summary>
      public Flowable MatchSecondString (Sexp exp, Frame cframe, Environment env, Globals globals)
      {
        Flowable ret = KStream.theEmptyStream;
        if (exp is StringAtom)
          return
            MatchSecondCharSequence ((((StringAtom)exp).toCharList()) ,cframe ,env ,globals);

        else
        return
          ret;
      }
      
      /// <summary>
      /// Twin of MatchCharSequence, starting the scan at the first character.
      /// </summary>
      public Flowable MatchSecondCharSequence (Compound exp, Frame cframe, Environment env, Globals globals)
      {
        return MatchSecondSegment(exp,exp,cframe,env,globals);
      }
      
      /// <summary>
      /// Same suffix scan as MatchSegment, but its resume promise uses label 3 so it continues in
      /// this chain.
      /// </summary>
      public Flowable MatchSecondSegment (Compound exp, Compound iseg ,Frame cframe ,Environment env ,Globals globals)
      {
        Flowable ret = null;
        Frame tempFrame = cframe;
        SegmentAtom vseg;
        vseg=new SegmentAtom(iseg,exp);
        cframe = cframe.addBinding(new  Binding(MappingSymbols.SSymbol, vseg));
        for(;exp!=Compound.nil;(exp) = (exp.cdr),vseg.setEnd(exp))
        {
          if ((ret=MatchSecondEightForm(exp ,cframe ,env ,globals))!=KStream.theEmptyStream) { return ret.interleave(new GenericPromise(this,3,new object[]{exp,iseg,tempFrame,env,globals})); }
        }
        return
          MatchSecondEightForm(exp ,cframe ,env ,globals);
      }

      /// <summary>
      /// Same eight-character check as MatchEightElementForm.
      /// </summary>
      public Flowable MatchSecondEightForm (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp.Length()==8)
        {
          if(!(exp.car).equalp(PrimitiveConstants.CharUnderscore)) return KStream.theEmptyStream;
          else {
            exp = (exp.cdr);
            if(!(exp.car).equalp(PrimitiveConstants.CharUpperR)) return KStream.theEmptyStream;
            else {
              exp = (exp.cdr);
              if(!(exp.car).equalp(PrimitiveConstants.CharE)) return KStream.theEmptyStream;
              else {
                exp = (exp.cdr);
                if(!(exp.car).equalp(PrimitiveConstants.CharN)) return KStream.theEmptyStream;
                else {
                  exp = (exp.cdr);
                  if(!(exp.car).equalp(PrimitiveConstants.CharA)) return KStream.theEmptyStream;
                  else {
                    exp = (exp.cdr);
                    if(!(exp.car).equalp(PrimitiveConstants.CharM)) return KStream.theEmptyStream;
                    else {
                      exp = (exp.cdr);
                      if(!(exp.car).equalp(PrimitiveConstants.CharE)) return KStream.theEmptyStream;
                      else {
                        exp = (exp.cdr);
                        if(!(exp.car).equalp(PrimitiveConstants.CharD)) return KStream.theEmptyStream;
                        else {
                          exp = (exp.cdr);
                          return
                            cframe;
                        }
                      }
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
      /// Twin of MatchFunctorBody for the PercentCall path; its DollarCall arguments go to
      /// MatchThirdArguments.
      /// </summary>
      public Flowable MatchThirdFunctor (Sexp exp, Frame cframe, Environment env, Globals globals)
      {
        Flowable ret = KStream.theEmptyStream;
        Sexp atom;if((atom=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarCall))!=null)
          return
            MatchThirdArguments ((((Compound)atom).cdr) ,cframe ,env ,globals);

        else
        return
          ret;
      }
      
      /// <summary>
      /// First argument must be a DollarId form (MSymbol); the rest are bound through label 2 as
      /// SourceParams, and an empty list fails.
      /// </summary>
      public Flowable MatchThirdArguments (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp!=Compound.nil)
        {
          return
            MatchFourthFunctor (
              exp.car ,
              cframe ,
              env ,
              globals).flatmap(new GenericInternalFunction(this,2,new object[]{
              exp.cdr ,
              env ,
              globals}));
        }
        else
        return
          KStream.theEmptyStream;
      }
      
      /// <summary>
      /// Binds every remaining DollarCall argument as SourceParams.
      /// </summary>
      public Flowable BindRestOfArguments (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        return BindTailSegment(exp,exp,cframe,env,globals);
      }
      
      /// <summary>
      /// The segment runs from exp to nil, so zero remaining arguments still succeed with an empty
      /// SourceParams.
      /// </summary>
      public Flowable BindTailSegment (Compound exp, Compound iseg ,Frame cframe ,Environment env ,Globals globals)
      {
        return (cframe = cframe.addBinding(new  Binding(MappingSymbols.SourceParams, new SegmentAtom(exp,Compound.nil))));
      }

      /// <summary>
      /// Requires a DollarId form with one argument.
      /// </summary>
      public Flowable MatchFourthFunctor (Sexp exp, Frame cframe, Environment env, Globals globals)
      {
        Flowable ret = KStream.theEmptyStream;
        Sexp atom;if((atom=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarId))!=null)
          return
            MatchFourthArgument ((((Compound)atom).cdr) ,cframe ,env ,globals);

        else
        return
          ret;
      }
      
      /// <summary>
      /// Binds MSymbol when exactly one argument is present.
      /// </summary>
      public Flowable MatchFourthArgument (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp!=Compound.nil && exp.cdr==Compound.nil)
        {
          return (cframe = cframe.addBinding(new  Binding(MappingSymbols.MSymbol, exp.car)));
        }
        else
        return KStream.theEmptyStream;
      }

      /// <summary>
      /// Entry for the PercentCall shape of Result: (PercentCall (PercentDot (PercentId LeftId)
      /// RightSide) Params...).
      /// </summary>
      public Flowable MatchFifthFunctor (Sexp exp, Frame cframe, Environment env, Globals globals)
      {
        Flowable ret = KStream.theEmptyStream;
        Sexp atom;if((atom=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.PercentCall))!=null)
          return
            MatchFifthArguments ((((Compound)atom).cdr) ,cframe ,env ,globals);

        else
        return
          ret;
      }
      
      /// <summary>
      /// The first argument must match the PercentDot form; the remaining arguments go through
      /// label 1 to become Params, and a PercentCall with no arguments fails.
      /// </summary>
      public Flowable MatchFifthArguments (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp!=Compound.nil)
        {
          return
            MatchSixthFunctor (
              exp.car ,
              cframe ,
              env ,
              globals).flatmap(new GenericInternalFunction(this,1,new object[]{
              exp.cdr ,
              env ,
              globals}));
        }
        else
        return
          KStream.theEmptyStream;
      }
      
      /// <summary>
      /// Binds all arguments after the PercentDot form as Params.
      /// </summary>
      public Flowable MatchFirstList (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        return BindFirstList(exp,exp,cframe,env,globals);
      }
      
      /// <summary>
      /// The segment spans exp to nil; zero trailing arguments give an empty Params.
      /// </summary>
      public Flowable BindFirstList (Compound exp, Compound iseg ,Frame cframe ,Environment env ,Globals globals)
      {
        return (cframe = cframe.addBinding(new  Binding(MappingSymbols.Params, new SegmentAtom(exp,Compound.nil))));
      }

      /// <summary>
      /// Requires the PercentCall's first argument to be a PercentDot form.
      /// </summary>
      public Flowable MatchSixthFunctor (Sexp exp, Frame cframe, Environment env, Globals globals)
      {
        Flowable ret = KStream.theEmptyStream;
        Sexp atom;if((atom=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.PercentDot))!=null)
          return
            MatchSixthArguments ((((Compound)atom).cdr) ,cframe ,env ,globals);

        else
        return
          ret;
      }
      
      /// <summary>
      /// The PercentDot's first argument must be a PercentId form; through label 0 exactly one more
      /// argument must follow.
      /// </summary>
      public Flowable MatchSixthArguments (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp!=Compound.nil)
        {
          return
            MatchSeventhFunctor (
              exp.car ,
              cframe ,
              env ,
              globals).flatmap(new GenericInternalFunction(this,0,new object[]{
              exp.cdr ,
              env ,
              globals}));
        }
        else
        return
          KStream.theEmptyStream;
      }
      
      /// <summary>
      /// Binds RightSide for the PercentCall shape when exactly one argument follows the PercentId
      /// form.
      /// </summary>
      public Flowable MatchOneArgument (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp!=Compound.nil && exp.cdr==Compound.nil)
        {
          return (cframe = cframe.addBinding(new  Binding(MappingSymbols.RightSide, exp.car)));
        }
        else
        return KStream.theEmptyStream;
      }

      /// <summary>
      /// Requires a PercentId form with one argument, which becomes LeftId.
      /// </summary>
      public Flowable MatchSeventhFunctor (Sexp exp, Frame cframe, Environment env, Globals globals)
      {
        Flowable ret = KStream.theEmptyStream;
        Sexp atom;if((atom=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.PercentId))!=null)
          return
            MatchSeventhArgument ((((Compound)atom).cdr) ,cframe ,env ,globals);

        else
        return
          ret;
      }
      
      /// <summary>
      /// Binds LeftId from a one-element argument list.
      /// </summary>
      public Flowable MatchSeventhArgument (Compound exp ,Frame cframe ,Environment env ,Globals globals)
      {
        if (exp!=Compound.nil && exp.cdr==Compound.nil)
        {
          return (cframe = cframe.addBinding(new  Binding(MappingSymbols.LeftId, exp.car)));
        }
        else
        return KStream.theEmptyStream;
      }

      /// <summary>
      /// Argument binder for closure id 1: exactly three arguments become Params, ParamName and
      /// MethodName in that order; any other count yields the empty stream.
      /// </summary>
      public Flowable BindThreePartForm (Compound exp ,Environment env ,Globals globals)
      {
        Frame newFrame = PairFrame.nil;
        if (exp.Length()==3)
        {
          newFrame =  newFrame.addBinding(new Binding(MappingSymbols.Params,exp.car));
          exp = exp.cdr;
          newFrame =  newFrame.addBinding(new Binding(MappingSymbols.ParamName,exp.car));
          exp = exp.cdr;
          newFrame =  newFrame.addBinding(new Binding(MappingSymbols.MethodName,exp.car));
          exp = exp.cdr;
          return newFrame;
        }
        else
        return
          KStream.theEmptyStream;
      }
      
      /// <summary>
      /// Finds the one-based position in Params of the last element equal to DollarId applied to
      /// ParamName, then chooses a result from it.
      /// </summary>
      public Flowable RunRuleProgram (Environment env ,Globals globals)
      {
         // Count starts at 1, so the first element handled by the id-2 closure is position 1.
         env.defineVariable(MappingSymbols.Count,PrimitiveConstants.IntegerOne).forceAllSolutions();
         // Pos starts at -1, which stays when nothing matches and fails the Pos > 0 test below.
         env.defineVariable(MappingSymbols.Pos,PrimitiveConstants.IntegerMinusOne).forceAllSolutions();
         // Gives MapSegment a fresh id-2 closure over this environment together with Params. Each
         // call of that closure adds one to Count, so Count follows the position if MapSegment
         // calls it once per element; forcing runs every call before Pos is read. E.g. Params (a,
         // b, c) with b matching leaves Pos = 2.
         env.lookupVariable(MappingSymbols.MapSegment).apply(new RuleClosure(2,env,globals).crossCons(env.lookupVariable(MappingSymbols.Params).crossCons(Compound.nil)),null,globals).forceAllSolutions();
        
        // Pos > 0 selects label 2048 (parameter type at Pos - 1); the other outcome selects 2047
        // (PercentObject).
        return
          env.lookupVariable(MappingSymbols.GreaterThan).apply(env.lookupVariable(MappingSymbols.Pos).crossCons(PrimitiveConstants.IntegerZero.crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(2048,2047,this,env,globals));
      }
      
      /// <summary>
      /// Argument binder for closure id 2: exactly one argument becomes PSymbol, and any other
      /// count fails.
      /// </summary>
      public Flowable MatchSingleCapture (Compound exp ,Environment env ,Globals globals)
      {
        Frame newFrame = PairFrame.nil;
        if (exp!=Compound.nil && exp.cdr==Compound.nil)
        {
          newFrame =  newFrame.addBinding(new Binding(MappingSymbols.PSymbol,exp.car));
          return newFrame;
        }
        else
        return KStream.theEmptyStream;
      }
      
      /// <summary>
      /// Per-element step for RunRuleProgram: updates the shared Pos on a match, then advances the
      /// shared Count.
      /// </summary>
      public Flowable AccumulateMatches (Environment env ,Globals globals)
      {
         // Compares PSymbol with DollarId of ParamName; label 2046 stores Count into Pos and 2045
         // does nothing. It is forced so Pos is updated before Count changes.
         env.lookupVariable(MappingSymbols.IsEqual).apply(env.lookupVariable(MappingSymbols.PSymbol).crossCons(env.lookupVariable(MappingSymbols.DollarId).apply(env.lookupVariable(MappingSymbols.ParamName).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(2046,2045,this,env,globals)).forceAllSolutions();
        
        // Count is incremented after the comparison, so a match at the second element stores 2 and
        // Count becomes 3.
        return
          env.setVariable(MappingSymbols.Count,env.lookupVariable(MappingSymbols.Plus).apply(env.lookupVariable(MappingSymbols.Count).crossCons(PrimitiveConstants.IntegerOne.crossCons(Compound.nil)),null,globals));
      }

      /// <summary>
      /// Argument binder for closure id 0: matches only a single argument equal to EmptyString and
      /// binds nothing.
      /// </summary>
      public Flowable MatchEmptyCapture (Compound exp, Environment env, Globals globals)
      {
        Frame newFrame = PairFrame.nil;
        if (exp!=Compound.nil && exp.cdr==Compound.nil && exp.car.equalp(PrimitiveConstants.EmptyString)) return newFrame;

        else
        return
          KStream.theEmptyStream;
      }
      
      /// <summary>
      /// Result for closure id 0: the empty list.
      /// </summary>
      public Flowable ReturnEmpty (Environment env ,Globals globals)
      {
        return Compound.nil;
      }
    /// <summary>
    /// Resumes the match chains. Labels 0, 1, 2, 4 and 5 are flatmap steps that get the frame
    /// produced so far as arg, with the remaining list, env and globals in state. Labels 3 and 6
    /// are suffix-scan promises that hold exp, iseg, the original frame, env and globals.
    /// </summary>
    public override Flowable call(int label,object[] state,Sexp arg)
    {
      Flowable aret = null;
      switch(label)
      {
        case 0:
          aret = MatchOneArgument((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
          break;
        case 1:
          aret = MatchFirstList((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
          break;
        case 2:
          aret = BindRestOfArguments((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
          break;
        case 3:
          // Resumes MatchSecondSegment one character after the suffix that matched, from the frame
          // saved before SSymbol was bound.
          aret = MatchSecondSegment(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
          break;
        case 4:
          aret = MatchSingleLast((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
          break;
        case 5:
          aret = MatchSegmentFromStart((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
          break;
        case 6:
          // Resumes MatchSegment in the same way for the ExpandFirstClause chain.
          aret = MatchSegment(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
          break;
      }
      return aret;
    }
    /// <summary>
    /// Selects which rule body apply runs: 0, 1, 2 or 3.
    /// </summary>
    private int closureid = 0;
    /// <summary>
    /// The environment passes to the base ClosureAtom; apply extends it with each call's argument
    /// bindings.
    /// </summary>
    public RuleClosure(int cid,Environment env, Globals globals) :  base(env)
    {
       closureid = cid;
    }
    /// <summary>
    /// Binds args with the binder for this closure id and, if that works, runs the body in the
    /// extended environment. For an id outside 0–3, ifresult stays null and null is returned.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp,Globals globals)
    {
      Flowable aret = null;
      Flowable ifresult = null;
      switch(closureid)
      {
        case 2:
          if ((ifresult=MatchSingleCapture(args ,env ,globals))!=KStream.theEmptyStream)
              aret = AccumulateMatches(
                  env.adjoin((Frame)ifresult.getHead()),
              globals);
          break;
        case 3:
          if ((ifresult=BindTwoArguments(args ,env ,globals))!=KStream.theEmptyStream)
              aret = EvaluateRuleBody(
                  env.adjoin((Frame)ifresult.getHead()),
              globals);
          break;
        case 1:
          if ((ifresult=BindThreePartForm(args ,env ,globals))!=KStream.theEmptyStream)
              aret = RunRuleProgram(
                  env.adjoin((Frame)ifresult.getHead()),
              globals);
          break;
        case 0:
          if ((ifresult=MatchEmptyCapture(args ,env ,globals))!=KStream.theEmptyStream)
              aret = ReturnEmpty(
                  env.adjoin((Frame)ifresult.getHead()),
              globals);
          break;
      }
      // Reached only when binding failed: a CallXOperator caller gets the empty stream, any other
      // SymbolAtom is returned itself, and anything else throws OutOfTheLanguageException.
      if(ifresult==KStream.theEmptyStream)
        if((exp) == MappingSymbols.CallXOperator) return KStream.theEmptyStream; 
        else if(exp is SymbolAtom) return exp;
      else
        throw new OutOfTheLanguageException(exp);
      return aret;
    }
  }
}
