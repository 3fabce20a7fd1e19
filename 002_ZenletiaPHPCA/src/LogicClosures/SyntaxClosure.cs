/*
 * Implements a closure whose behaviour is chosen by the id given to its constructor. apply first
 * checks the shape of the argument list and binds it into a new frame, then runs one of four
 * bodies in the closure's environment extended by that frame. The bodies look up variables and
 * apply them as functions, so results are streams of solutions (Flowable). Id 0 inspects the
 * current method: it defines the current type and a nested id-1 closure, then walks a chain of
 * conditional branches whose labels ifmethod evaluates. Matching a method declaration splits its
 * arguments around a parameter-list element with a backtracking scan that resumes through call.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.LogicClosures
{
  [Serializable()]
  public class SyntaxClosure : ClosureAtom
    {
      /// <summary>
      /// Evaluates the branch named by a label from an ifinternalfunction built in this class.
      /// Labels 2051–2056 serve the ExpandBody chain and 2049/2050 serve ApplyMatchedSegments; any
      /// other label yields null.
      /// </summary>
      public override Flowable ifmethod(int label,Environment env,  Globals globals)
      {
        Flowable res=null;
        switch (label)
        {
          // The type-name function is called with no arguments, and its result is applied to the
          // fields label and the complete name.
          case 2055:
            res=env.lookupVariable(MappingSymbols.GetTypeName).apply
              (Compound.nil,null,globals)
              .apply((PrimitiveConstants.FieldsLabel).crossCons(env.lookupVariable(MappingSymbols.CompleteName)
                .crossCons(Compound.nil)),null,
                  globals);
            break;
          case 2056:
            res=DispatchHead( env, globals);
            break;
          case 2053:
            res=Globals.FALSE;
            break;
          case 2054:
            res=env.lookupVariable(MappingSymbols.InsideFunction);
            break;
          case 2051:
            res=Globals.TRUE;
            break;
          case 2052:
            res=Globals.FALSE;
            break;
          case 2049:
            // Name of the current type, read through the_sexecuting; the paired label 2050 yields
            // the empty string instead.
            res=MUtils.the_sexecuting(MappingSymbols.Name,env.lookupVariable(MappingSymbols.CurrentType));
            break;
          case 2050:
            res=PrimitiveConstants.EmptyString;
            break;
        }
        return res;
      }

      /// <summary>
      /// Accepts exactly three elements whose first is an empty SegmentAtom: (&lt;empty segment&gt;
      /// n c) binds Name to n and CompleteName to c. Any other shape, including a non-empty leading
      /// segment, gives the empty stream, which apply treats as a failed match.
      /// </summary>
      public Flowable MakeTwoArgumentFrame(Compound exp,
             Environment env,  Globals globals)
      {
        Frame pframe =PairFrame.nil ;
        if (exp.Length()==3)
        {
        if (!(exp.car is SegmentAtom)
            || !(((SegmentAtom)exp.car).isEmpty()))
          return KStream.theEmptyStream;
        exp=exp.cdr;
        pframe=pframe.addBinding(new Binding(MappingSymbols.Name,exp.car));
        exp=exp.cdr;
        pframe=pframe.addBinding(new Binding(MappingSymbols.CompleteName,exp.car));
        exp=exp.cdr;
        return pframe;
        }
        else
        return KStream.theEmptyStream;
      }
      /// <summary>
      /// Applies Epair to the two-element list (nil, FALSE); the list is built on first use and
      /// kept in PrimitiveConstants.CachedCompoundC, so later calls reuse it.
      /// </summary>
      public Flowable ApplyDefaultArguments(Environment env,  Globals globals)
      {
        return (env.lookupVariable(MappingSymbols.Epair).apply(
        PrimitiveConstants.CachedCompoundC!=null?PrimitiveConstants.CachedCompoundC:
            (PrimitiveConstants.CachedCompoundC=(new Compound(Compound.nil,new Compound(Globals.FALSE,Compound.nil)))),
             null,globals));
      }
      /// <summary>
      /// Matches only a one-element list: (x) binds CompleteName to x, while nil or a longer list
      /// yields the empty stream.
      /// </summary>
      public Flowable BindSingleArgument(Compound exp,
             Environment env,  Globals globals)
      {
          Frame pframe=PairFrame.nil ;
          if (exp!=Compound.nil&&exp.cdr==Compound.nil)
          {
          pframe=pframe.addBinding(new Binding(MappingSymbols.CompleteName, (Flowable) (exp.car)));
          return pframe;
          }
          else
          return KStream.theEmptyStream;
      }

      /// <summary>
      /// Calls GetMap with the bound complete name as its only argument.
      /// </summary>
      public Flowable ApplyToArgumentList(Environment env,Globals globals)
      {
          return env.lookupVariable(MappingSymbols.GetMap)
                  .apply(env.lookupVariable(MappingSymbols.CompleteName).crossCons(Compound.nil),null,globals);
      }

  /// <summary>
  /// Same one-element rule as BindSingleArgument; the id-0 body runs with this frame.
  /// </summary>
  public Flowable BindSingleParameter(
    Compound exp,Environment env,Globals globals)
  {
        Frame pframe=PairFrame.nil ;
        if (exp!=Compound.nil&&exp.cdr==Compound.nil)
        {
        pframe=pframe.addBinding(new Binding(MappingSymbols.CompleteName
          , (Flowable) (exp.car)));
        return pframe;
        }
        else
        return KStream.theEmptyStream;
  }
      /// <summary>
      /// Both definitions must come first: the id-1 closure stored under GetTypeName holds this
      /// environment and reads CurrentType from it, and DispatchHead and the field lookup call it.
      /// forceAllSolutions makes each definition take effect before the chain runs. The chain turns
      /// the null test on CurrentMethod into TRUE or FALSE, uses that to pick InsideFunction or
      /// FALSE, and that result picks DispatchHead or the field lookup.
      /// </summary>
      public Flowable ExpandBody(Environment env,Globals globals)
      {
        env.defineVariable(MappingSymbols.CurrentType,env.lookupVariable(MappingSymbols.CurrentClass)).forceAllSolutions( );
        env.defineVariable(MappingSymbols.GetTypeName,new SyntaxClosure(1,env,globals)).forceAllSolutions( );
        return env.lookupVariable(MappingSymbols.IsNull).
        apply
        (env.lookupVariable(MappingSymbols.CurrentMethod).crossCons(Compound.nil),null,globals)
          .flatmap(new ifinternalfunction(2052,2051
                  ,this,env,globals))
          .flatmap
          (new ifinternalfunction(2054,2053,this,
                                  env,globals)).flatmap(new ifinternalfunction(2056,2055,this,env,
                                                                               globals));
      }
      /// <summary>
      /// Takes the head of the current method's value and tries the DollarMethodDecl pattern first;
      /// on success only the first matching frame is used to build the method key. Otherwise the
      /// whole head is bound under Else, and the type-name function is applied to the
      /// contact-development message and the complete name.
      /// </summary>
      public Flowable DispatchHead(Environment env,Globals globals)
      {
        Sexp expr = env.lookupVariable(MappingSymbols.CurrentMethod).getHead();
        Flowable pframe;
        Frame frame =PairFrame.nil ;
        if ((pframe=(MatchFunctorArguments(expr,frame,env, globals)))
            !=KStream.theEmptyStream)
        {
          env=env.adjoin(((Frame)pframe.getHead()));
          return BuildClosureFrame(env,globals);
        }
        else if ((pframe=(AddExpressionBinding(expr,PairFrame.nil,env, globals)))
             !=KStream.theEmptyStream)
        {
          env=env.adjoin(((Frame)pframe.getHead()));
          return env.lookupVariable(MappingSymbols.GetTypeName).apply
            (Compound.nil,null,globals)
              .apply((PrimitiveConstants.ContactDevelopmentMessage).crossCons(env.lookupVariable(MappingSymbols.CompleteName)
                .crossCons(Compound.nil)),null,
                  globals);
        }
        else
          return Globals.FALSE;
      }

      /// <summary>
      /// Binds Else to the expression in the given frame and returns that frame.
      /// </summary>
      public Flowable AddExpressionBinding(Sexp expr,Frame cframe,
    Environment env,Globals globals)
    {
      cframe=cframe.addBinding(new Binding(MappingSymbols.Else,(Flowable) (expr)));
      return  cframe;
    }

      /// <summary>
      /// ParamListToString turns the matched Params segment, starting from an empty string, into a
      /// string S. The key is StringAppend of the method's name, OpenParenString, S and
      /// CloseParenString. Both strings are defined before the type-name function is applied to the
      /// key and the complete name.
      /// </summary>
      public Flowable BuildClosureFrame(Environment env,Globals globals)
      {
        env.defineVariable(MappingSymbols.ParamsTypesString,env.lookupVariable(MappingSymbols.ParamListToString)
            .apply(env.lookupVariable(MappingSymbols.Params).crossCons((PrimitiveConstants.EmptyString).
                crossCons(Compound.nil)),null,globals))
            .forceAllSolutions( );
        env.defineVariable(MappingSymbols.MethodKeyString,env.lookupVariable(MappingSymbols.StringAppend)
                .apply(MUtils.the_sexecuting(MappingSymbols.Name,env.lookupVariable(MappingSymbols.CurrentMethod)).crossCons
                      ((PrimitiveConstants.OpenParenString).crossCons(env.lookupVariable(MappingSymbols.ParamsTypesString).crossCons
            ((PrimitiveConstants.CloseParenString).crossCons(Compound.nil)))),null,globals))
                    .forceAllSolutions( );
        return env.lookupVariable(MappingSymbols.GetTypeName).apply
          (Compound.nil,null,globals)
            .apply(env.lookupVariable(MappingSymbols.MethodKeyString).crossCons
                (env.lookupVariable(MappingSymbols.CompleteName)
              .crossCons(Compound.nil)),null,
                    globals);
      }


  /// <summary>
  /// Succeeds only for a functor form headed by DollarMethodDecl; its arguments are then scanned
  /// for a parameter-list element.
  /// </summary>
  public Flowable MatchFunctorArguments(Sexp exp,Frame cframe,
    Environment env,Globals globals)
    {
        if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarMethodDecl))!=null)
        return  ProcessArguments(((Compound)exp).cdr ,cframe,env,globals);
        return KStream.theEmptyStream;
    }


    public Flowable ProcessArguments(Compound exp,Frame cframe
        ,Environment env,Globals globals)
      {
    return ProcessSegmentsInterleaved(exp,exp,cframe,env,globals);
      }
      /// <summary>
      /// Scans left to right for an argument matching the parameter-list form. Pre is a SegmentAtom
      /// from iseg to the current position; the loop step advances exp and then sets the segment's
      /// end to it. For arguments (a b (ParamListSymbol p) c), a match at the third element gives
      /// Pre = a b. The first match is interleaved with a promise that resumes one element later
      /// from the frame saved in tmpframe, so a new Pre segment is built and every matching
      /// position is produced.
      /// </summary>
      public Flowable ProcessSegmentsInterleaved(Compound exp,
            Compound iseg,Frame cframe,Environment env,
             Globals globals)
      {
      Frame tmpframe=cframe;
      Flowable vl;
      SegmentAtom ibind;
      cframe=cframe.addBinding(new Binding(MappingSymbols.Pre,
          ibind=(new SegmentAtom(iseg,exp))));
      for (;exp!=Compound.nil;
             exp=exp.cdr,ibind.setEnd(exp))
        if (((vl=ProcessFirstElement(exp,  cframe,env,globals))
                 !=KStream.theEmptyStream))
         return vl.interleave(
          new GenericPromise(this,1 ,new Object[]
        {exp,iseg,tmpframe
             ,env,globals}));

      // exp is nil here, so this yields the empty stream when no element matched.
      return ProcessFirstElement(exp,  cframe,env,globals);
      }
      /// <summary>
      /// Matches the current element and, for each resulting frame, continues through call label 0,
      /// which binds Post to the elements after it.
      /// </summary>
      public Flowable ProcessFirstElement(Compound exp,
       Frame cframe,    Environment env,Globals globals)
      {
        if (exp!=Compound.nil)
        return CheckFunctorExpression(exp.car,
        cframe,env,globals).flatmap(new GenericInternalFunction(this,0,new Object[]
        {exp.cdr,env,globals}));
        else
        return KStream.theEmptyStream;
      }

  public Flowable ProcessSegment(Compound exp,Frame cframe,
    Environment env,Globals globals)
    {
    return ( BindSegmentAtom(exp,exp,cframe,env,globals));
    }
    public Flowable BindSegmentAtom(Compound exp,Compound iseg,Frame cframe,
    Environment env,    Globals globals)
    { 
      // Post runs from exp to the end of the list, giving the pattern Pre, the parameter list,
      // then Post.
      cframe=cframe.addBinding(new Binding(MappingSymbols.Post,(Flowable) new SegmentAtom
      (exp,Compound.nil)));
      return cframe;
    }
      public Flowable CheckFunctorExpression(Sexp exp,
       Frame cframe,    Environment env,Globals globals)
      {
        // Succeeds only for a functor form headed by ParamListSymbol; its arguments become the
        // Params segment.
        if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.ParamListSymbol))!=null)
        return  ProcessFunctorArguments(((Compound)exp).cdr ,cframe,env,globals);
        return KStream.theEmptyStream;
      }



  public Flowable ProcessFunctorArguments(Compound exp,Frame cframe,
    Environment env,Globals globals)
    {
    return ( BindFunctorSegment(exp,exp,cframe,env,globals));
    }
    public Flowable BindFunctorSegment(Compound exp,Compound iseg,Frame cframe,
    Environment env,    Globals globals)
    {
      cframe=cframe.addBinding(new Binding(MappingSymbols.Params
      ,(Flowable) new SegmentAtom(exp,Compound.nil)));
      return (cframe);
    }

      /// <summary>
      /// Body of the id-1 closure: tests CurrentType for null and yields its name or the empty
      /// string through labels 2049/2050.
      /// </summary>
      public Flowable ApplyMatchedSegments(Environment env,Globals globals)
      {
        return (env.lookupVariable(MappingSymbols.IsNull)
            .apply(env.lookupVariable(MappingSymbols.CurrentType)
            .crossCons(Compound.nil),null,globals))
          .flatmap(new ifinternalfunction(2050,2049,this,env,globals));
      }

      /// <summary>
      /// Resumes deferred work. Label 0 receives a frame from flatmap and binds Post. Label 1 is
      /// the promise from ProcessSegmentsInterleaved and continues after state[0] with the frame
      /// saved before Pre was bound. Other labels return null.
      /// </summary>
      public override
    Flowable call(int label,object[] state,Sexp arg)
    {
      Flowable res = null;
      switch(label)
      {
        case 0: res=ProcessSegment((Compound)state[0],(Frame)arg,
          (Environment)state[1],(Globals)state[2]);
          break;
        case 1: res=ProcessSegmentsInterleaved(((Compound)state[0]).cdr ,
          (Compound)state[1],(Frame)state[2],
          (Environment)state[3],(Globals)state[4]);
          break;

      }
        return res;
    }
    /// <summary>
    /// Chooses which body apply runs; apply handles 0, 1, 2 and 3.
    /// </summary>
    private int closureid = (int) (0);
    public SyntaxClosure(int cid,Environment env,Globals globals):base(env)
    {
    closureid=cid;
    }


    /// <summary>
    /// Each case binds args into a frame and, if that succeeds, runs the body in env extended by
    /// it. Id 1 accepts only an empty argument list.
    /// </summary>
    public override Flowable apply (Compound args,Flowable exp,Globals globals)
    {
      Flowable r=null;
      Flowable t=null;
      switch(closureid)
      {
      case 1:
       if (args==Compound.nil)
        {
                t=PairFrame.nil;
                r= ApplyMatchedSegments(env.adjoin(((PairFrame)t.getHead())),globals);
    }
    else
        t=KStream.theEmptyStream;
      break;
      case 3:
          t=MakeTwoArgumentFrame(args,env,globals);
          if (t!=KStream.theEmptyStream)
          r=ApplyDefaultArguments(env.adjoin(((PairFrame)t.getHead())),globals);
      break;
      case 2:
          t=BindSingleArgument(args,env,globals);
          if (t!=KStream.theEmptyStream)
          r=ApplyToArgumentList(env.adjoin(((PairFrame)t.getHead())),globals);
      break;
      case 0:
          t=BindSingleParameter(args,env,globals);
          if (t!=KStream.theEmptyStream)
          r=ExpandBody(env.adjoin(((PairFrame)t.getHead())),globals);
      break;
      }
      // Binding failed. For CallXOperator the result is the empty stream, meaning no solutions; a
      // symbol expression is returned unchanged; any other expression raises
      // OutOfTheLanguageException.
      if (t==KStream.theEmptyStream)
      {
    if (exp==MappingSymbols.CallXOperator)
    r=KStream.theEmptyStream;
    else
	    if (exp is SymbolAtom)
		    r=exp;
	    else
		    throw new OutOfTheLanguageException(exp);
      }

      return r;
    }


  }
}
