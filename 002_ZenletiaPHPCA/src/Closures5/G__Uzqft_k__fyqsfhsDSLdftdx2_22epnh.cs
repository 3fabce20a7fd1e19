/*
 * Three closure classes each run one of several small bodies, chosen by the id given to the
 * constructor. apply matches the argument list against that body's pattern, builds a frame with
 * one binding (or takes the head of PairFrame.nil for bodies with no arguments), adjoins it to the
 * captured environment and runs the body; a failed match falls back on exp. Bodies copy a bound
 * argument into an environment variable, call closures looked up by symbol, or build a stream from
 * a test and flatmap it through ifinternalfunction, which calls back into ifmethod with one of two
 * labels. Variables are shared by name: ArgumentBindingClosure id 3 sets ContextClassification,
 * which RuleClosure label 594 reads to build Handle.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.introspection;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.unification;
using Zenletia.Kablok.Runtime.solver;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.Closures5 { using CSObject=System.Object;
/// <summary>
/// Ids 3 and 2 store their single argument into a variable, id 1 calls ThisDollar, and id 0 takes a
/// Scope-typed argument and builds a type from it.
/// </summary>
[Serializable]
public class ArgumentBindingClosure : ClosureAtom {
  /// <summary>
  /// Branch bodies reached through ifinternalfunction from ExpandElements, selected by label; any
  /// other label yields null.
  /// </summary>
  public override Flowable ifmethod(int label,Environment env,Globals globals) {
    switch(label) {
      case 601:
      // Calls ToTypeStar on a two-element list: AmpersandType applied to (TyperCurrentClassName),
      // followed by the ScopeSymbol that BindTypedArgument bound.
      return env.lookupVariable(TranslatorSymbols.ToTypeStar).apply(env.lookupVariable(TranslatorSymbols.AmpersandType).apply(env.lookupVariable(TranslatorSymbols.TyperCurrentClassName).crossCons((Flowable)Compound.nil),null,globals).crossCons(env.lookupVariable(TranslatorSymbols.ScopeSymbol).crossCons((Flowable)Compound.nil)),null,globals);
      case 602:
      // The one-element list holding ProjectScopeClassName is built on first use and cached in
      // AtomConstants.PendingCompound7, so later calls reuse it. ClassKeyword then gets
      // AmpersandType of that list, followed by the result of calling, with no arguments, what
      // MUtils.the_sexecuting returns for VbClassTable and the TyperProjectScope value.
      Flowable __a17788=(env.lookupVariable(TranslatorSymbols.ClassKeyword)).apply((env.lookupVariable(TranslatorSymbols.AmpersandType)).apply((AtomConstants.PendingCompound7!=null)?(AtomConstants.PendingCompound7):(AtomConstants.PendingCompound7=new Compound(AtomConstants.ProjectScopeClassName,(Compound)Compound.nil)),null,globals).crossCons((MUtils.the_sexecuting(TranslatorSymbols.VbClassTable,env.lookupVariable(TranslatorSymbols.TyperProjectScope ))).apply((Compound)Compound.nil,null,globals).crossCons((Flowable)Compound.nil)),null,globals);
      return __a17788;
    }
    return null;
  }
  /// <summary>
  /// Matches a list of exactly one element: for (x) it returns a fresh frame binding Value to x;
  /// for nil or (x y) it returns the empty stream, which apply treats as no match.
  /// </summary>
  public Flowable BindFirstArgument(Compound exp,Environment env,Globals globals) {
    Frame env_ext__76=PairFrame.nil;
    if(exp!=Compound.nil) {
      if(exp.cdr==Compound.nil) {
        env_ext__76=env_ext__76.addBinding(new Binding(TranslatorSymbols.Value,exp.car));
        return env_ext__76;
      }
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Copies the Value bound by BindFirstArgument into ContextClassification; the result of
  /// setVariable is the closure's result.
  /// </summary>
  public Flowable CommitFirstArgument(Environment env,Globals globals) {
    {Flowable __a17814=env.setVariable(TranslatorSymbols.ContextClassification,env.lookupVariable(TranslatorSymbols.Value));
    return __a17814;}
  }
  /// <summary>
  /// Same one-element pattern as BindFirstArgument, but the element is bound to BoolType.
  /// </summary>
  public Flowable BindSecondArgument(Compound exp,Environment env,Globals globals) {
    Frame env_ext__79=PairFrame.nil;
    if(exp!=Compound.nil) {
      if(exp.cdr==Compound.nil) {
        env_ext__79=env_ext__79.addBinding(new Binding(TranslatorSymbols.BoolType,exp.car));
        return env_ext__79;
      }
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Stores the BoolType argument into InsideJokerStatementQuery.
  /// </summary>
  public Flowable CommitSecondArgument(Environment env,Globals globals) {
    {Flowable __a17810=env.setVariable(TranslatorSymbols.InsideJokerStatementQuery,env.lookupVariable(TranslatorSymbols.BoolType));
    return __a17810;}
  }
  /// <summary>
  /// Calls the ThisDollar closure with no arguments and returns its result unchanged.
  /// </summary>
  public Flowable EvaluateRestArguments(Environment env,Globals globals) {
    Flowable __a17804=(env.lookupVariable(TranslatorSymbols.ThisDollar)).apply((Compound)Compound.nil,null,globals);
    return __a17804;}
  /// <summary>
  /// One-element pattern with a guard: the element is bound to ScopeSymbol only if AMHelper.isType
  /// accepts it for Scope; a rejected element gives the empty stream, just like a list of the wrong
  /// length.
  /// </summary>
  public Flowable BindTypedArgument(Compound exp,Environment env,Globals globals) {
    Frame env_ext__82=PairFrame.nil;
    if(exp!=Compound.nil) {
      if(exp.cdr==Compound.nil) {
        if(AMHelper.isType(TranslatorSymbols.Scope,exp.car,env,globals)) env_ext__82=env_ext__82.addBinding(new Binding(TranslatorSymbols.ScopeSymbol,exp.car));
        else return KStream.theEmptyStream;
        return env_ext__82;
      }
    }
    return KStream.theEmptyStream;
  }
  public Flowable ExpandElements(Environment env,Globals globals) {
    // Runs EqualQuery on (TyperCurrentClassName, EmptyString) and flatmaps each result through
    // ifinternalfunction, which hands this environment back to ifmethod with label 602 or 601;
    // ScopeSymbol must already be bound here because label 601 reads it.
    Flowable __a17800=(env.lookupVariable(TranslatorSymbols.EqualQuery)).apply((env.lookupVariable(TranslatorSymbols.TyperCurrentClassName)).crossCons((AtomConstants.EmptyString).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new ifinternalfunction(602,601,this,env,globals));
    return __a17800;}
  /// <summary>
  /// Selects which body apply runs; set once in the constructor.
  /// </summary>
  private int closureid=0;
  public ArgumentBindingClosure(int cid,Environment env,Globals globals):base(env) {
    closureid=cid;
  }
  /// <summary>
  /// Ids 3, 2 and 0 run a Bind method and, on a match, run the body in env extended by the new
  /// frame; id 1 accepts only an empty list. An id with no case leaves both locals null, so apply
  /// returns null.
  /// </summary>
  public override Flowable apply(Compound args,Flowable exp,Globals globals) {
    Flowable retvalue=null;
    Flowable setPrdReturn=null;
    switch(closureid) {
      case 3:
        setPrdReturn=BindFirstArgument(args,env,globals);
        if(setPrdReturn!=KStream.theEmptyStream)
          retvalue=CommitFirstArgument(env.adjoin((Frame)setPrdReturn.getHead()),globals);
      break;
      case 2:
        setPrdReturn=BindSecondArgument(args,env,globals);
        if(setPrdReturn!=KStream.theEmptyStream)
          retvalue=CommitSecondArgument(env.adjoin((Frame)setPrdReturn.getHead()),globals);
      break;
      case 1:
        if(args==Compound.nil) {
          setPrdReturn=(PairFrame.nil);
          retvalue=EvaluateRestArguments(env.adjoin((Frame)setPrdReturn.getHead()),globals);
        } else setPrdReturn=KStream.theEmptyStream;
      break;
      case 0:
        setPrdReturn=BindTypedArgument(args,env,globals);
        if(setPrdReturn!=KStream.theEmptyStream)
          retvalue=ExpandElements(env.adjoin((Frame)setPrdReturn.getHead()),globals);
      break;
    }
    // No match: when exp is the CallXOperator symbol the result is the empty stream, any other
    // symbol is returned as it is, and a non-symbol raises OutOfTheLanguageException. For example,
    // args (a b) with id 3 and a symbol S as exp returns S.
    if(setPrdReturn==KStream.theEmptyStream) {
      if((object)exp==(object)TranslatorSymbols.CallXOperator)
        retvalue=KStream.theEmptyStream;
      else if(exp is SymbolAtom)
        retvalue=exp;
      else throw new OutOfTheLanguageException(exp);
    }
    return retvalue;
  }
}
/// <summary>
/// Ids 0 and 1 yield FromUserQuery, computing and storing it on the branch that label 600 handles;
/// ids 3 and 2 take one argument each.
/// </summary>
[Serializable]
public class SolutionClosure : ClosureAtom {
  /// <summary>
  /// Label 600 stores StIsFromUser of the GetHandle result into FromUserQuery; label 599 returns
  /// the Temp captured by EnumerateSolutions.
  /// </summary>
  public override Flowable ifmethod(int label,Environment env,Globals globals) {
    switch(label) {
      case 599:
      return env.lookupVariable(TranslatorSymbols.Temp);
      case 600:
      Flowable __a17777=env.setVariable(TranslatorSymbols.FromUserQuery,env.lookupVariable(TranslatorSymbols.StIsFromUser).apply(env.lookupVariable(TranslatorSymbols.GetHandle).apply((Compound)Compound.nil,null,globals).crossCons((Flowable)Compound.nil),null,globals));
      return __a17777;
    }
    return null;
  }
  /// <summary>
  /// Binds the sole argument to Params; anything but a one-element list gives the empty stream.
  /// </summary>
  public Flowable BindSingleValue(Compound exp,Environment env,Globals globals) {
    Frame env_ext__71=PairFrame.nil;
    if(exp!=Compound.nil) {
      if(exp.cdr==Compound.nil) {
        env_ext__71=env_ext__71.addBinding(new Binding(TranslatorSymbols.Params,exp.car));
        return env_ext__71;
      }
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Copies Params into ParametersList.
  /// </summary>
  public Flowable CommitValue(Environment env,Globals globals) {
    {Flowable __a17791=env.setVariable(TranslatorSymbols.ParametersList,env.lookupVariable(TranslatorSymbols.Params));
    return __a17791;}
  }
  /// <summary>
  /// Binds the sole argument to Value, which EmptyList then ignores.
  /// </summary>
  public Flowable BindFirstItem(Compound exp,Environment env,Globals globals) {
    Frame env_ext__74=PairFrame.nil;
    if(exp!=Compound.nil) {
      if(exp.cdr==Compound.nil) {
        env_ext__74=env_ext__74.addBinding(new Binding(TranslatorSymbols.Value,exp.car));
        return env_ext__74;
      }
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Result for id 2: the empty list, whatever value was bound.
  /// </summary>
  public Flowable EmptyList(Environment env,Globals globals) {
    return Compound.nil;
  }
  /// <summary>
  /// Id 0 builds a fresh id-1 closure on the already extended env and applies it to nil, so
  /// EnumerateSolutions runs one frame deeper.
  /// </summary>
  public Flowable RunNestedSolver(Environment env,Globals globals) {
    Flowable __a17782=(new SolutionClosure(1,env,globals)).apply((Compound)Compound.nil,null,globals);
    return __a17782;}
  /// <summary>
  /// Defines Temp as the current FromUserQuery and forces every solution of what defineVariable
  /// returns before the test runs. NullQuery is then applied to (Temp), and each result goes
  /// through ifinternalfunction to label 600, which computes and stores FromUserQuery, or label
  /// 599, which yields Temp.
  /// </summary>
  public Flowable EnumerateSolutions(Environment env,Globals globals) {
    ((Sexp)env.defineVariable(TranslatorSymbols.Temp,env.lookupVariable(TranslatorSymbols.FromUserQuery))).forceAllSolutions();
    Flowable __a17783=env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.Temp).crossCons((Flowable)Compound.nil),null,globals).flatmap(new ifinternalfunction(600,599,this,env,globals));
    return __a17783;}
  private int closureid=0;
  public SolutionClosure(int cid,Environment env,Globals globals):base(env) {
    closureid=cid;
  }
  /// <summary>
  /// Same dispatch and no-match handling as ArgumentBindingClosure.apply; ids 1 and 0 accept only
  /// an empty argument list.
  /// </summary>
  public override Flowable apply(Compound args,Flowable exp,Globals globals) {
    Flowable retvalue=null;
    Flowable setPrdReturn=null;
    switch(closureid) {
      case 1:
        if(args==Compound.nil) {
          setPrdReturn=(PairFrame.nil);
          retvalue=EnumerateSolutions(env.adjoin((Frame)setPrdReturn.getHead()),globals);
        } else setPrdReturn=KStream.theEmptyStream;
      break;
      case 3:
        setPrdReturn=BindSingleValue(args,env,globals);
        if(setPrdReturn!=KStream.theEmptyStream)
          retvalue=CommitValue(env.adjoin((Frame)setPrdReturn.getHead()),globals);
      break;
      case 2:
        setPrdReturn=BindFirstItem(args,env,globals);
        if(setPrdReturn!=KStream.theEmptyStream)
          retvalue=EmptyList(env.adjoin((Frame)setPrdReturn.getHead()),globals);
      break;
      case 0:
        if(args==Compound.nil) {
          setPrdReturn=(PairFrame.nil);
          retvalue=RunNestedSolver(env.adjoin((Frame)setPrdReturn.getHead()),globals);
        } else setPrdReturn=KStream.theEmptyStream;
      break;
    }
    // setPrdReturn is only the pattern result here, so the empty stream means no match, not an
    // empty answer from a body.
    if(setPrdReturn==KStream.theEmptyStream) {
      if((object)exp==(object)TranslatorSymbols.CallXOperator)
        retvalue=KStream.theEmptyStream;
      else if(exp is SymbolAtom)
        retvalue=exp;
      else throw new OutOfTheLanguageException(exp);
    }
    return retvalue;
  }
}
/// <summary>
/// Every id takes no arguments; ids 4 and 2 forward to fresh closures with ids 5 and 3.
/// </summary>
[Serializable]
public class RuleClosure : ClosureAtom {
  /// <summary>
  /// Labels come in pairs handed to ifinternalfunction: 598/597 for Parent, 596/595 for
  /// CompleteName, 594/593 for Handle and 592/591 for TypeSymbol.
  /// </summary>
  public override Flowable ifmethod(int label,Environment env,Globals globals) {
    switch(label) {
      case 597:
      return env.lookupVariable(TranslatorSymbols.Temp);
      case 598:
      // Stores StGetParent of the GetHandle result into Parent.
      Flowable __a17762=env.setVariable(TranslatorSymbols.Parent,env.lookupVariable(TranslatorSymbols.StGetParent).apply(env.lookupVariable(TranslatorSymbols.GetHandle).apply((Compound)Compound.nil,null,globals).crossCons((Flowable)Compound.nil),null,globals));
      return __a17762;
      case 595:
      return env.lookupVariable(TranslatorSymbols.Temp);
      case 596:
      // Stores StGetCompleteName of the GetHandle result into CompleteName.
      Flowable __a17771=env.setVariable(TranslatorSymbols.CompleteName,env.lookupVariable(TranslatorSymbols.StGetCompleteName).apply(env.lookupVariable(TranslatorSymbols.GetHandle).apply((Compound)Compound.nil,null,globals).crossCons((Flowable)Compound.nil),null,globals));
      return __a17771;
      case 593:
      // Handle is left as it is on this branch, and the stream element is TRUE.
      return Globals.TRUE;
      case 594:
      // MakeHandle gets a two-element list: ContextClassification, then the result of calling
      // CalcHandle with no arguments; the result is stored in Handle.
      Flowable __a17774=env.setVariable(TranslatorSymbols.Handle,env.lookupVariable(TranslatorSymbols.MakeHandle).apply(env.lookupVariable(TranslatorSymbols.ContextClassification).crossCons(env.lookupVariable(TranslatorSymbols.CalcHandle).apply((Compound)Compound.nil,null,globals).crossCons((Flowable)Compound.nil)),null,globals));
      return __a17774;
      case 591:
      // Returns the current TypeSymbol without changing it.
      return env.lookupVariable(TranslatorSymbols.TypeSymbol);
      case 592:
      // Replaces TypeSymbol with the result of calling CalcType with no arguments.
      Flowable __a17764=env.setVariable(TranslatorSymbols.TypeSymbol,env.lookupVariable(TranslatorSymbols.CalcType).apply((Compound)Compound.nil,null,globals));
      return __a17764;
    }
    return null;
  }
  /// <summary>
  /// Id 4 delegates to a fresh id-5 closure built on the extended env, so EnumerateRuleSolutions
  /// runs one frame deeper.
  /// </summary>
  public Flowable RunFinalRule(Environment env,Globals globals) {
    Flowable __a17778=(new RuleClosure(5,env,globals)).apply((Compound)Compound.nil,null,globals);
    return __a17778;}
  /// <summary>
  /// Same pattern as SolutionClosure.EnumerateSolutions, applied to Parent with labels 598 and 597.
  /// </summary>
  public Flowable EnumerateRuleSolutions(Environment env,Globals globals) {
    ((Sexp)env.defineVariable(TranslatorSymbols.Temp,env.lookupVariable(TranslatorSymbols.Parent))).forceAllSolutions();
    Flowable __a17779=env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.Temp).crossCons((Flowable)Compound.nil),null,globals).flatmap(new ifinternalfunction(598,597,this,env,globals));
    return __a17779;}
  /// <summary>
  /// Id 2 delegates to a fresh id-3 closure built on the extended env.
  /// </summary>
  public Flowable RunSecondRule(Environment env,Globals globals) {
    Flowable __a17772=(new RuleClosure(3,env,globals)).apply((Compound)Compound.nil,null,globals);
    return __a17772;}
  /// <summary>
  /// Same pattern again, applied to CompleteName with labels 596 and 595.
  /// </summary>
  public Flowable EnumerateSecondRuleSolutions(Environment env,Globals globals) {
    ((Sexp)env.defineVariable(TranslatorSymbols.Temp,env.lookupVariable(TranslatorSymbols.CompleteName))).forceAllSolutions();
    Flowable __a17773=env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.Temp).crossCons((Flowable)Compound.nil),null,globals).flatmap(new ifinternalfunction(596,595,this,env,globals));
    return __a17773;}
  /// <summary>
  /// The stream is forced first so that label 594, if chosen, has already stored the new Handle;
  /// the lookup after it then returns Handle itself, updated or not, instead of the stream.
  /// </summary>
  public Flowable SolveAndReturnResult(Environment env,Globals globals) {
    (env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.Handle).crossCons((Flowable)Compound.nil),null,globals).flatmap(new ifinternalfunction(594,593,this,env,globals))).forceAllSolutions();
    return env.lookupVariable(TranslatorSymbols.Handle);
  }
  /// <summary>
  /// Unlike SolveAndReturnResult, this returns the flatmapped stream without forcing it; its
  /// elements come from label 591 (current TypeSymbol) or 592 (the setVariable result after
  /// CalcType).
  /// </summary>
  public Flowable SolveTopLevel(Environment env,Globals globals) {
    Flowable __a17768=env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons((Flowable)Compound.nil),null,globals).flatmap(new ifinternalfunction(592,591,this,env,globals));
    return __a17768;}
  private int closureid=0;
  public RuleClosure(int cid,Environment env,Globals globals):base(env) {
    closureid=cid;
  }
  /// <summary>
  /// All six ids require an empty argument list; any other list falls through to the exp handling
  /// below.
  /// </summary>
  public override Flowable apply(Compound args,Flowable exp,Globals globals) {
    Flowable retvalue=null;
    Flowable setPrdReturn=null;
    switch(closureid) {
      case 5:
        if(args==Compound.nil) {
          setPrdReturn=(PairFrame.nil);
          retvalue=EnumerateRuleSolutions(env.adjoin((Frame)setPrdReturn.getHead()),globals);
        } else setPrdReturn=KStream.theEmptyStream;
      break;
      case 3:
        if(args==Compound.nil) {
          setPrdReturn=(PairFrame.nil);
          retvalue=EnumerateSecondRuleSolutions(env.adjoin((Frame)setPrdReturn.getHead()),globals);
        } else setPrdReturn=KStream.theEmptyStream;
      break;
      case 4:
        if(args==Compound.nil) {
          setPrdReturn=(PairFrame.nil);
          retvalue=RunFinalRule(env.adjoin((Frame)setPrdReturn.getHead()),globals);
        } else setPrdReturn=KStream.theEmptyStream;
      break;
      case 2:
        if(args==Compound.nil) {
          setPrdReturn=(PairFrame.nil);
          retvalue=RunSecondRule(env.adjoin((Frame)setPrdReturn.getHead()),globals);
        } else setPrdReturn=KStream.theEmptyStream;
      break;
      case 1:
        if(args==Compound.nil) {
          setPrdReturn=(PairFrame.nil);
          retvalue=SolveAndReturnResult(env.adjoin((Frame)setPrdReturn.getHead()),globals);
        } else setPrdReturn=KStream.theEmptyStream;
      break;
      case 0:
        if(args==Compound.nil) {
          setPrdReturn=(PairFrame.nil);
          retvalue=SolveTopLevel(env.adjoin((Frame)setPrdReturn.getHead()),globals);
        } else setPrdReturn=KStream.theEmptyStream;
      break;
    }
    // Any non-empty argument list reaches this point; for example, id 0 with args (t) and exp
    // CallXOperator returns the empty stream.
    if(setPrdReturn==KStream.theEmptyStream) {
      if((object)exp==(object)TranslatorSymbols.CallXOperator)
        retvalue=KStream.theEmptyStream;
      else if(exp is SymbolAtom)
        retvalue=exp;
      else throw new OutOfTheLanguageException(exp);
    }
    return retvalue;
  }
}
}
