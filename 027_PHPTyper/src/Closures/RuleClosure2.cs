/*
 * Runs one of four compiled rule bodies of the PHP typer, picked by the id given at construction,
 * each taking exactly one argument. apply first matches the argument list into a fresh frame,
 * adjoins that frame onto the closure environment, and then runs the chosen body. Three bodies
 * forward the bound value to a property predicate found in the environment. Body 0 computes a
 * complete type name, looks it up in a table of library types, and reports TRUE or FALSE depending
 * on whether the entry has an Epair/MultipleHashtable shape. call lets flatmap continue segment
 * matching inside the same closure.
 */
using Zenletia.Kablok.Runtime.evaluator;using Zenletia.Kablok.Runtime.evaluator.environments;using Zenletia.Kablok.Runtime.evaluator.streams;using Zenletia.Kablok.Runtime.exceptions;using Zenletia.Kablok.Runtime.matcher;using Zenletia.Kablok.Runtime.utils;using Zenletia.Kablok.Runtime.parser.sexpressions;using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace PHPTyper.Closures{
 [System.Serializable]
 public class RuleClosure2:ClosureAtom{
  /// <summary>
  /// Chooses which rule body apply runs; only ids 0 to 3 have a case.
  /// </summary>
  private int closureid=0;
  public RuleClosure2(int cid,Environment env,Globals globals):base(env){closureid=cid;
  }//End of Constructor RuleClosure2
  /// <summary>
  /// When matching fails, or when closureid has no case, bindings stays null or the empty stream,
  /// so result is either the body's value or taken from exp. On a failed match, a Callxoperator exp
  /// yields the empty stream, any other symbol is returned unchanged, and anything else throws
  /// OutOfTheLanguageException.
  /// </summary>
  public override Flowable apply(Compound args,Flowable exp,Globals globals){Flowable result=null;Flowable bindings=null;
   switch(closureid){
    case 3:
    // The frame's head is adjoined, so the body sees the bound variable on top of the closure's
    // own environment.
    bindings=MatchUnaryOperand(args,env,globals);if(bindings!=KStream.theEmptyStream)result=ApplyNegatedGoal(env.adjoin((Frame)bindings.getHead()),globals);
   break;
    case 2:
    bindings=MatchBinaryOperand(args,env,globals);if(bindings!=KStream.theEmptyStream)result=ApplyAssertedGoal(env.adjoin((Frame)bindings.getHead()),globals);
   break;
    case 1:
    bindings=MatchSingleArgument(args,env,globals);if(bindings!=KStream.theEmptyStream)result=ApplyQueryGoal(env.adjoin((Frame)bindings.getHead()),globals);
   break;
    case 0:
    bindings=MatchRuleArgument(args,env,globals);if(bindings!=KStream.theEmptyStream)result=EvaluateRuleBody(env.adjoin((Frame)bindings.getHead()),globals);
   break;
   }if(bindings==KStream.theEmptyStream){if(exp==TyperSymbols.Callxoperator)result=KStream.theEmptyStream;else if(exp is SymbolAtom)result=exp;else throw new OutOfTheLanguageException(exp);
    }return (result);
  }//End of Method apply 3
  /// <summary>
  /// Resumes segment matching from MatchSegmentItems. The state holds the remaining items, the
  /// environment and the globals, in that order, and arg is the frame produced for the first item.
  /// Any label other than 0 returns null.
  /// </summary>
  public override Flowable call(int label,object[] state,Sexp arg){Flowable _case943=null;
   switch(label){
    case 0:
    _case943=MatchSegmentFrame((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
   break;
   }return (_case943);
  }//End of Method call 1
  /// <summary>
  /// Accepts only a one-element argument list and binds CompleteNameText to that element. For
  /// example, (foo) yields a frame with CompleteNameText=foo, while () or (a b) yields the empty
  /// stream.
  /// </summary>
  public Flowable MatchUnaryOperand(Compound exp,Environment env,Globals globals){Frame frame=PairFrame.nil;if(exp!=Compound.nil&&exp.cdr==Compound.nil){frame=frame.addBinding(new Binding(TyperSymbols.CompleteNameText,(Flowable)exp.car));return (frame);
    }return (KStream.theEmptyStream);
  }//End of Method MatchUnaryOperand 3
  /// <summary>
  /// Wraps the bound name in a one-element list and applies IsAPropertyWithLet to it.
  /// </summary>
  public Flowable ApplyNegatedGoal(Environment env,Globals globals){return (env.lookupVariable(TyperSymbols.IsAPropertyWithLet).apply(env.lookupVariable(TyperSymbols.CompleteNameText).crossCons((Flowable)Compound.nil),(Flowable)null,globals));
  }//End of Method ApplyNegatedGoal 3
  /// <summary>
  /// Same single-argument shape as the other matchers, but binds Name.
  /// </summary>
  public Flowable MatchBinaryOperand(Compound exp,Environment env,Globals globals){Frame frame=PairFrame.nil;if(exp!=Compound.nil&&exp.cdr==Compound.nil){frame=frame.addBinding(new Binding(TyperSymbols.Name,(Flowable)exp.car));return (frame);
    }return (KStream.theEmptyStream);
  }//End of Method MatchBinaryOperand 3
  /// <summary>
  /// Evaluates from the inside out: AmpersandId is applied to Name, the result is passed to
  /// GetCompleteName on SymbolTableValue, and that name is passed to TyperIsAProp.
  /// </summary>
  public Flowable ApplyAssertedGoal(Environment env,Globals globals){return (env.lookupVariable(TyperSymbols.TyperIsAProp).apply(MUtils.the_sexecuting(TyperSymbols.GetCompleteName,env.lookupVariable(TyperSymbols.SymbolTableValue)).apply(env.lookupVariable(TyperSymbols.AmpersandId).apply(env.lookupVariable(TyperSymbols.Name).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals));
  }//End of Method ApplyAssertedGoal 3
  /// <summary>
  /// Identical check to MatchUnaryOperand; its frame is used by ApplyQueryGoal.
  /// </summary>
  public Flowable MatchSingleArgument(Compound exp,Environment env,Globals globals){Frame frame=PairFrame.nil;if(exp!=Compound.nil&&exp.cdr==Compound.nil){frame=frame.addBinding(new Binding(TyperSymbols.CompleteNameText,(Flowable)exp.car));return (frame);
    }return (KStream.theEmptyStream);
  }//End of Method MatchSingleArgument 3
  /// <summary>
  /// Applies IsAProperty to the bound complete name.
  /// </summary>
  public Flowable ApplyQueryGoal(Environment env,Globals globals){return (env.lookupVariable(TyperSymbols.IsAProperty).apply(env.lookupVariable(TyperSymbols.CompleteNameText).crossCons((Flowable)Compound.nil),(Flowable)null,globals));
  }//End of Method ApplyQueryGoal 3
  /// <summary>
  /// Binds X to the single argument of rule 0.
  /// </summary>
  public Flowable MatchRuleArgument(Compound exp,Environment env,Globals globals){Frame frame=PairFrame.nil;if(exp!=Compound.nil&&exp.cdr==Compound.nil){frame=frame.addBinding(new Binding(TyperSymbols.X,(Flowable)exp.car));return (frame);
    }return (KStream.theEmptyStream);
  }//End of Method MatchRuleArgument 3
  /// <summary>
  /// Defines Cn as GetCompleteName of AmpersandType(X) in the adjoined environment. It forces all
  /// solutions so that Cn is fully computed before EvaluateCondition reads it.
  /// </summary>
  public Flowable EvaluateRuleBody(Environment env,Globals globals){((Sexp)env.defineVariable(TyperSymbols.Cn,MUtils.the_sexecuting(TyperSymbols.GetCompleteName,env.lookupVariable(TyperSymbols.SymbolTableValue)).apply(env.lookupVariable(TyperSymbols.AmpersandType).apply(env.lookupVariable(TyperSymbols.X).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals))).forceAllSolutions();return (EvaluateCondition(env,globals));
  }//End of Method EvaluateRuleBody 3
  /// <summary>
  /// Takes the head of Gethash(Cn, LibraryTypesValue). Only success or failure of the pattern match
  /// matters; the bound N, Flag and T are not returned.
  /// </summary>
  public Flowable EvaluateCondition(Environment env,Globals globals){Sexp exp=env.lookupVariable(TyperSymbols.Gethash).apply(env.lookupVariable(TyperSymbols.Cn).crossCons(env.lookupVariable(TyperSymbols.LibraryTypesValue).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).getHead();Flowable wfeMatcherExpression=null;Frame frame=PairFrame.nil;
   // The segment form is tried first and the bare Epair form second. Either match gives TRUE; if
   // neither matches, the result is FALSE.
   if((wfeMatcherExpression=MatchSegmentPremise(exp,frame,env,globals))!=KStream.theEmptyStream)return (Globals.TRUE);else if((wfeMatcherExpression=MatchPremiseList(exp,frame,env,globals))!=KStream.theEmptyStream)return (Globals.TRUE);return (Globals.FALSE);
  }//End of Method EvaluateCondition 3
  /// <summary>
  /// On a functor match, the checked expression is treated as a Compound whose cdr holds the
  /// arguments.
  /// </summary>
  public Flowable MatchPremiseList(Sexp exp,Frame cframe,Environment env,Globals globals){if((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.Epair))!=null)return (MatchPremiseTail(((Compound)exp).cdr,cframe,env,globals));return (KStream.theEmptyStream);
  }//End of Method MatchPremiseList 3
  /// <summary>
  /// Expects exactly two arguments. It binds N to the first and matches the second as a
  /// MultipleHashtable form, so (Epair n (MultipleHashtable f)) binds N=n and Flag=f.
  /// </summary>
  public Flowable MatchPremiseTail(Compound exp,Frame cframe,Environment env,Globals globals){if(exp!=Compound.nil){cframe=cframe.addBinding(new Binding(TyperSymbols.N,(Flowable)exp.car));exp=exp.cdr;
    }else return (KStream.theEmptyStream);if(exp!=Compound.nil&&exp.cdr==Compound.nil)return (MatchPremiseHead(exp.car,cframe,env,globals));return (KStream.theEmptyStream);
  }//End of Method MatchPremiseTail 3
  public Flowable MatchPremiseHead(Sexp exp,Frame cframe,Environment env,Globals globals){if((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.MultipleHashtable))!=null)return (MatchLastPremise(((Compound)exp).cdr,cframe,env,globals));return (KStream.theEmptyStream);
  }//End of Method MatchPremiseHead 3
  /// <summary>
  /// Requires exactly one MultipleHashtable argument and returns the finished frame.
  /// </summary>
  public Flowable MatchLastPremise(Compound exp,Frame cframe,Environment env,Globals globals){if(exp!=Compound.nil&&exp.cdr==Compound.nil){cframe=cframe.addBinding(new Binding(TyperSymbols.Flag,(Flowable)exp.car));return (cframe);
    }return (KStream.theEmptyStream);
  }//End of Method MatchLastPremise 3
  /// <summary>
  /// Matches only a SegmentAtom, then walks its underlying list.
  /// </summary>
  public Flowable MatchSegmentPremise(Sexp exp,Frame cframe,Environment env,Globals globals){if(exp is SegmentAtom)return (MatchSegmentItems(((SegmentAtom)exp).segmentValue(),cframe,env,globals));return (KStream.theEmptyStream);
  }//End of Method MatchSegmentPremise 3
  /// <summary>
  /// The first item must match the Epair pattern. Each frame it yields is passed through call label
  /// 0, which binds the remaining items; an empty segment fails.
  /// </summary>
  public Flowable MatchSegmentItems(Compound exp,Frame cframe,Environment env,Globals globals){if(exp!=Compound.nil)return (MatchFirstPremise(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,0,new object[]{exp.cdr,env,globals})));return (KStream.theEmptyStream);
  }//End of Method MatchSegmentItems 3
  public Flowable MatchSegmentFrame(Compound exp,Frame cframe,Environment env,Globals globals){return (AddSegmentBinding(exp,exp,cframe,env,globals));
  }//End of Method MatchSegmentFrame 3
  /// <summary>
  /// Binds T to a new segment built over the items that follow the first.
  /// </summary>
  public Flowable AddSegmentBinding(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){return (cframe=cframe.addBinding(new Binding(TyperSymbols.T,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil))));
  }//End of Method AddSegmentBinding 4
  /// <summary>
  /// Same Epair pattern as MatchPremiseList, but applied to the first item of a segment.
  /// </summary>
  public Flowable MatchFirstPremise(Sexp exp,Frame cframe,Environment env,Globals globals){if((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.Epair))!=null)return (MatchPairPremise(((Compound)exp).cdr,cframe,env,globals));return (KStream.theEmptyStream);
  }//End of Method MatchFirstPremise 3
  /// <summary>
  /// Binds N and requires exactly one further argument, which must be a MultipleHashtable form.
  /// </summary>
  public Flowable MatchPairPremise(Compound exp,Frame cframe,Environment env,Globals globals){if(exp!=Compound.nil){cframe=cframe.addBinding(new Binding(TyperSymbols.N,(Flowable)exp.car));exp=exp.cdr;
    }else return (KStream.theEmptyStream);if(exp!=Compound.nil&&exp.cdr==Compound.nil)return (MatchSecondPremise(exp.car,cframe,env,globals));return (KStream.theEmptyStream);
  }//End of Method MatchPairPremise 3
  public Flowable MatchSecondPremise(Sexp exp,Frame cframe,Environment env,Globals globals){if((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.MultipleHashtable))!=null)return (MatchFinalPremise(((Compound)exp).cdr,cframe,env,globals));return (KStream.theEmptyStream);
  }//End of Method MatchSecondPremise 3
  /// <summary>
  /// Binds Flag to the sole MultipleHashtable argument.
  /// </summary>
  public Flowable MatchFinalPremise(Compound exp,Frame cframe,Environment env,Globals globals){if(exp!=Compound.nil&&exp.cdr==Compound.nil){cframe=cframe.addBinding(new Binding(TyperSymbols.Flag,(Flowable)exp.car));return (cframe);
    }return (KStream.theEmptyStream);
  }//End of Method MatchFinalPremise 3
 }//End of Class RuleClosure2
}//End ofNameSpace PHPTyper.Closures
