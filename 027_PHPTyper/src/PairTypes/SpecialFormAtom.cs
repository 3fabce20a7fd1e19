/*
 * Implements four closures of an interpreted typing language, chosen by the closure id given at
 * construction, together with the branch bodies and continuations they run. Closure 3 takes one
 * scope-typed argument and drives the main flow: ExecuteProgram resolves ExternClass from Val,
 * computes a condition, then runs InitializeState or CompileBody. Those steps define and reassign
 * shared environment variables such as MyType, LocalClass, PropDef and MyFrame, and the final type
 * is read back from MyType. Conditional steps pass two labels to ifinternalfunction objects that
 * ifmethod dispatches, while GenericInternalFunction continuations come back through call by
 * label. Most intermediate streams are forced with forceAllSolutions so later steps see the
 * variables they set.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.thunks;
using Zenletia.Kablok.Runtime.evaluator.traces;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.PairTypes{
/// <summary>
/// Serializable closure whose apply body is picked by closureid; the captured env from the
/// ClosureAtom base is the scope every body runs in.
/// </summary>
[Serializable]
public class SpecialFormAtom: ClosureAtom
{
  /// <summary>
  /// Resolves the labels handed to ifinternalfunction by this class's methods to branch bodies or
  /// constants; an unmatched label leaves the result null.
  /// </summary>
  public override Flowable ifmethod(int label,Environment env,Globals globals)
    {
      Flowable ret_0001=null;
      switch(label)
        {
        // Labels 687 and 688 are the final branch pair of the ExecuteProgram chain, leading to
        // InitializeState or CompileBody.
        case 687:
          ret_0001=InitializeState(env,globals);
          break;
        case 688:
          ret_0001=CompileBody(env,globals);
          break;
        // Labels 685 and 686 form the second condition step of ExecuteProgram: either a plain
        // FALSE or a BoundQuery on the scope for ExternClass.
        case 685:
          ret_0001=Globals.FALSE;
          break;
        case 686:
          ret_0001=MUtils.the_sexecuting(KnownSymbols.BoundQuerySymbol,env.lookupVariable(KnownSymbols.ScopeAbbrevSymbol)).apply(
                                                            env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(Compound.nil),
                                                            null,globals);
          break;
        // Labels 683 and 684 yield constants, so this branch turns the NullQuery result on
        // ExternClass into TRUE or FALSE.
        case 683:
          ret_0001=Globals.TRUE;
          break;
        case 684:
          ret_0001=Globals.FALSE;
          break;
        // Labels 681 and 682 pick the value CompileBody stores in TempType: ExternClass or Self.
        case 681:
          ret_0001=env.lookupVariable(KnownSymbols.ExternClassSymbol);
          break;
        case 682:
          ret_0001=env.lookupVariable(KnownSymbols.SelfSymbol);
          break;
        // Branch taken from InitializeState: runs a NullQuery on ExternClass and feeds it through
        // two more branch pairs, the second of which may call PrepareSequence.
        case 679:
          ret_0001=env.lookupVariable(KnownSymbols.NullQuerySymbol).apply(
                                                            env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(Compound.nil),
                                                            null,globals
                                                            ).flatmap(
                                                                      new ifinternalfunction(676,675,this,env,globals)
                                                                      ).flatmap(new ifinternalfunction(678,677,this,env,globals));
          break;
        // The other branch of InitializeState's user-class test records Self in the scope and
        // rereads MyType.
        case 680:ret_0001=UpdateResultCell(env,globals);
          break;
        // Labels 677 and 678 either yield TRUE or run PrepareSequence.
        case 677:
          ret_0001=Globals.TRUE;
          break;
        case 678:
          ret_0001=PrepareSequence(env,globals);
          break;
        // Labels 675 and 676 turn the NullQuery on ExternClass into a constant for the next step.
        case 675:
          ret_0001=Globals.TRUE;
          break;
        case 676:
          ret_0001 = Globals.FALSE;
          break;
        // Chosen by PrepareSequence's NullQuery on PropDef: RunMapSequence or
        // EvaluateSequenceTail.
        case 673:
          ret_0001=RunMapSequence(env,globals);
          break;
        case 674:
          ret_0001=EvaluateSequenceTail(env,globals);
          break;
        // Chosen by EvaluateSequenceTail's IsWrapClass test: TRUE or ExecuteSequence.
        case 671:
          ret_0001=Globals.TRUE;
          break;
        case 672:
          ret_0001 = ExecuteSequence(env,globals);
          break;
              
		}
                
      // Null when no case matched the label.
      return ret_0001;
    }
  
  /// <summary>
  /// Pattern for closure 3: succeeds only when args has exactly one element that is of the
  /// ScopeSymbol type, and binds it as ScopeAbbrevSymbol.
  /// </summary>
  public Flowable BindTypedArgument(Compound exp,Environment env,Globals globals)
    {
      Frame cframe=PairFrame.nil;
      // One-element check: a non-empty list whose cdr is nil, e.g. (s) passes while () and (s t)
      // fall through to the empty stream.
      if(exp != Compound.nil && (exp.cdr == Compound.nil)) {
        // A type mismatch also yields the empty stream, which apply treats as no match.
        if(AMHelper. isType(KnownSymbols.ScopeSymbol, exp. car, env, globals)) cframe = cframe.addBinding(new Binding(KnownSymbols.ScopeAbbrevSymbol, ((Sexp)(exp. car)))); else return KStream.theEmptyStream;
        return cframe;
      } else return KStream.theEmptyStream;
    }
    
  /// <summary>
  /// Body of closure 3. It defines ExternClass, evaluates a condition chain whose final branch sets
  /// MyType as a side effect, and then returns MyType.
  /// </summary>
  public Flowable ExecuteProgram(Environment env,Globals globals)
    {
      ((Sexp)env.defineVariable(KnownSymbols.ExternClassSymbol,ResolveHeadValue(env,globals))).forceAllSolutions();
      // Condition chain in order: NullQuery on ExternClass, mapped to a constant; then FALSE or a
      // BoundQuery for ExternClass; then ReduceConditional via continuation label 2, which may
      // also try Self; finally InitializeState or CompileBody. forceAllSolutions runs the whole
      // chain so its side effects on MyType have happened before the lookup below.
      env.lookupVariable(KnownSymbols.NullQuerySymbol).apply(
                                                      env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(Compound.nil),
                                                      null,globals
                                                      ).flatmap(new ifinternalfunction(684,683,this,env,globals)).flatmap(new ifinternalfunction(686,685,this,env,globals)).flatmap(new GenericInternalFunction((DelayedCallInterface)this,2,new Object[]{env,globals})).flatmap(new ifinternalfunction(688,687,this,env,globals)).forceAllSolutions();
      // Result is whatever the chosen branch left in MyType.
      return env.lookupVariable(KnownSymbols.MyTypeSymbol);
    }
    
  /// <summary>
  /// Continuation for label 2. A symbolic condition cannot be decided here and raises
  /// UnknownErrorException. Only the FALSE atom, compared by reference, triggers a second query, a
  /// BoundQuery on the scope for Self, whose answer goes through ReduceConstantCondition. Any other
  /// constant is returned unchanged.
  /// </summary>
  public Flowable ReduceConditional(Sexp arg,Environment env,Globals globals)
    {
      // Worked case: if the ExternClass query gave FALSE and Self is bound in the scope, the Self
      // query's answer becomes the condition; if it gave a non-FALSE constant, that constant is
      // kept and Self is never queried.
      if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant"); else if(arg == (Globals.FALSE)) return MUtils.the_sexecuting(KnownSymbols.BoundQuerySymbol,env.lookupVariable(KnownSymbols.ScopeAbbrevSymbol)).apply(
                                                                                                 env.lookupVariable(KnownSymbols.SelfSymbol).crossCons(Compound.nil),
                                                                                                 null,globals
                                                                                                 ).flatmap(new GenericInternalFunction((DelayedCallInterface)this,1,new Object[]{env,globals})); else return arg;
      
      
    }
  
  /// <summary>
  /// Continuation for label 1: rejects symbolic conditions the same way. Otherwise it returns the
  /// argument as given, with FALSE passed through as the FALSE atom.
  /// </summary>
  public Flowable ReduceConstantCondition(Sexp arg,Environment env,Globals globals)
    {
      if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant"); else if(arg == (Globals.FALSE)) return Globals.FALSE; else return arg;
      
      
    }
    
  /// <summary>
  /// Branch body that derives MyType from the scope. TempType is Self when Self is bound there and
  /// ExternClass otherwise, and Bound is what the scope maps TempType to.
  /// </summary>
  public Flowable CompileBody(Environment env,Globals globals)
    {
      ((Sexp)env.defineVariable(KnownSymbols.TempTypeSymbol,MUtils.the_sexecuting(KnownSymbols.BoundQuerySymbol,env.lookupVariable(KnownSymbols.ScopeAbbrevSymbol)).apply(
                                                                                       env.lookupVariable(KnownSymbols.SelfSymbol).crossCons(Compound.nil),
                                                                                       null,globals
                                                                                       ).flatmap(
                                                                                                 new ifinternalfunction(682,681,this,env,globals)
                                                                                                 ))).forceAllSolutions();
      ((Sexp)env.defineVariable(KnownSymbols.BoundSymbol,MUtils.the_sexecuting(KnownSymbols.BoundToSymbol,env.lookupVariable(KnownSymbols.ScopeAbbrevSymbol)).apply(
                                                                                       env.lookupVariable(KnownSymbols.TempTypeSymbol).crossCons(Compound.nil),
                                                                                       null,globals
                                                                                       ))).forceAllSolutions();
      // SelectBranch reads Bound, so Bound must already be defined by the step above; it may
      // replace Bound with the second operand of a RestKeyword form.
      env.setVariable(KnownSymbols.BoundSymbol,SelectBranch(env,globals)).forceAllSolutions();
      // LastEvaluatedType and MyType both receive the final Bound. The setVariable result for
      // MyType is what this branch returns into the ExecuteProgram chain.
      env.setVariable(KnownSymbols.LastEvaluatedTypeSymbol,env.lookupVariable(KnownSymbols.BoundSymbol)).forceAllSolutions();
      return env.setVariable(KnownSymbols.MyTypeSymbol,env.lookupVariable(KnownSymbols.BoundSymbol));
    }
  
  /// <summary>
  /// Unwraps a two-operand RestKeyword form found at the head of Bound. For a head (RestKeyword a
  /// b) the result is b; otherwise Bound itself is returned unchanged.
  /// </summary>
  public Flowable SelectBranch(Environment env,Globals globals)
    {
      Sexp expr=env.lookupVariable(KnownSymbols.BoundSymbol).getHead();
      Flowable cstream=null;
      Frame cframe=PairFrame.nil;
      // On a match the bindings frame is adjoined so SecondSymbol resolves to the matched operand.
      if(((cstream = MatchOperatorForm(expr,cframe,env,globals)) != KStream.theEmptyStream)) {
        env=env.adjoin((Frame)cstream.getHead());
        return env.lookupVariable(KnownSymbols.SecondSymbol);
      }
      else {
        // No-match path adjoins an empty frame, so lookups behave as in the incoming environment.
        cframe = PairFrame.nil;
        env = env.adjoin((Frame)cframe.getHead());
        return env.lookupVariable(KnownSymbols.BoundSymbol);}
      
    }
  
  /// <summary>
  /// Passes the operand list to BindTwoOperands only when WfeHelper accepts exp as a RestKeyword
  /// functor form; otherwise there is no match.
  /// </summary>
  public Flowable MatchOperatorForm(Sexp exp,Frame cframe,Environment env,Globals globals)
    {
      if((exp = WfeHelper. wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.RestKeywordSymbol)) != null) return BindTwoOperands(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;
    }
  
  /// <summary>
  /// Requires exactly two operands and binds them in order: (x y) gives FrameVariable=x and
  /// Second=y, while one or three operands give the empty stream.
  /// </summary>
  public Flowable BindTwoOperands(Compound exp,Frame cframe,Environment env,Globals globals)
    {
      if(exp.Length() == 2) {
        cframe = cframe.addBinding(new Binding(KnownSymbols.FrameVariableSymbol, ((Sexp)(exp. car)))); exp = exp. cdr;
        cframe = cframe.addBinding(new Binding(KnownSymbols.SecondSymbol, ((Sexp)(exp. car)))); exp = exp. cdr;
        return cframe;
      } else return KStream.theEmptyStream;
    }
  
  
  /// <summary>
  /// Branch body that resets the user-defined-type variables, builds an initial class for Self with
  /// an empty AssignAll frame, and then branches on whether the leftmost part of Val is a user
  /// class.
  /// </summary>
  public Flowable InitializeState(Environment env,Globals globals)
    {
      ((Sexp)env.defineVariable(KnownSymbols.UserDefTypeQuerySymbol,Globals.FALSE)).forceAllSolutions();
      ((Sexp)env.defineVariable(KnownSymbols.UserDefTypeModSymbol,CommonAtoms.EmptyStringAtom)).forceAllSolutions();
      ((Sexp)env.defineVariable(KnownSymbols.UserDefTypeFieldSymbol,CommonAtoms.EmptyStringAtom)).forceAllSolutions();
      ((Sexp)env.defineVariable(KnownSymbols.ValNameSymbol,CommonAtoms.EmptyStringAtom)).forceAllSolutions();
      // MyType starts as ClassKeyword applied to (Self, AssignAll()), and LastEvaluatedType
      // mirrors it.
      env.setVariable(KnownSymbols.MyTypeSymbol,env.lookupVariable(KnownSymbols.ClassKeywordSymbol).apply(
                                                                   env.lookupVariable(KnownSymbols.SelfSymbol).crossCons(
                                                                                       env.lookupVariable(KnownSymbols.AssignAllSymbol).apply((Compound)Compound.nil,null,globals).crossCons(Compound.nil)
                                                                                       ),
                                                                   null,globals)).forceAllSolutions();
      env.setVariable(KnownSymbols.LastEvaluatedTypeSymbol,env.lookupVariable(KnownSymbols.MyTypeSymbol)).forceAllSolutions();
      // ExternalIsUserClass is tested on GetMostLeftSide(Val). Labels 679 and 680 then choose
      // between the ExternClass path and UpdateResultCell.
      return env.lookupVariable(KnownSymbols.ExternalIsUserClassSymbol).apply(
                                                                 env.lookupVariable(KnownSymbols.GetMostLeftSideSymbol).apply(
                                                                                       env.lookupVariable(KnownSymbols.ValSymbol).crossCons(Compound.nil),
                                                                                       null,globals
                                                                                       ).crossCons(Compound.nil),
                                                                 null,globals).flatmap(
                                                                                        new ifinternalfunction(680,679,this,env,globals)
                                                                                        );
    }
    
  /// <summary>
  /// Stores the pair (Self, MyType) in the scope and then sets MyType to what the scope now binds
  /// Self to, so MyType reflects any change the scope applies on insertion.
  /// </summary>
  public Flowable UpdateResultCell(Environment env,Globals globals)
    {
      // The binding must be added first; the BoundTo lookup below reads it back.
      MUtils.the_sexecuting(KnownSymbols.AddBindingSymbol,env.lookupVariable(KnownSymbols.ScopeAbbrevSymbol)).apply(
                                                                 env.lookupVariable(KnownSymbols.AssignSymbol).apply(
                                                                                       env.lookupVariable(KnownSymbols.SelfSymbol).crossCons(
                                                                                                        env.lookupVariable(KnownSymbols.MyTypeSymbol).crossCons(Compound.nil)
                                                                                                        ),
                                                                                       null,globals
                                                                                       ).crossCons(Compound.nil),
                                                                 null,globals).forceAllSolutions();
      return env.setVariable(KnownSymbols.MyTypeSymbol,MUtils.the_sexecuting(KnownSymbols.BoundToSymbol,env.lookupVariable(KnownSymbols.ScopeAbbrevSymbol)).apply(
                                                                                    env.lookupVariable(KnownSymbols.SelfSymbol).crossCons(Compound.nil),
                                                                                    null,globals));
    }
  
  /// <summary>
  /// Branch body that builds LocalClass for ExternClass. It loads ExternClass's property definition
  /// into PropDef and, depending on the NullQuery result for PropDef, runs RunMapSequence or
  /// EvaluateSequenceTail. It finally publishes LocalClass as MyType and LastEvaluatedType.
  /// </summary>
  public Flowable PrepareSequence(Environment env,Globals globals)
    {
      ((Sexp)env.defineVariable(KnownSymbols.PropDefSymbol,Compound.nil)).forceAllSolutions();
      ((Sexp)env.defineVariable(KnownSymbols.LocalClassSymbol,env.lookupVariable(KnownSymbols.ClassKeywordSymbol).apply(
                                                                                       env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(
                                                                                                        env.lookupVariable(KnownSymbols.AssignAllSymbol).apply((Compound)Compound.nil,null,globals).crossCons(Compound.nil)
                                                                                                        ),
                                                                                       null,globals
                                                                                       ))).forceAllSolutions();
      env.setVariable(KnownSymbols.PropDefSymbol,env.lookupVariable(KnownSymbols.GetPropDefSymbol).apply(
                                                                                       env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(Compound.nil),
                                                                                       null,globals)).forceAllSolutions();
      // The chosen branch may reassign LocalClass through setVariable. Because of that, LocalClass
      // is read only after this stream is forced.
      env.lookupVariable(KnownSymbols.NullQuerySymbol).apply(
                                                                  env.lookupVariable(KnownSymbols.PropDefSymbol).crossCons(Compound.nil),
                                                                  null,globals).flatmap(
                                                                                         new ifinternalfunction(674,673,this,env,globals)).forceAllSolutions();
      // MyType takes the LocalClass value left by the branch, not the initial one built above.
      env.setVariable(KnownSymbols.MyTypeSymbol,env.lookupVariable(KnownSymbols.LocalClassSymbol)).forceAllSolutions();
      return env.setVariable(KnownSymbols.LastEvaluatedTypeSymbol,env.lookupVariable(KnownSymbols.MyTypeSymbol));
    }
  
  /// <summary>
  /// Builds LocalClass from a fresh MyFrame that may first receive a nested library entry for
  /// ExternClass. It then registers the result in LibraryScope.
  /// </summary>
  public Flowable EvaluateSequenceTail(Environment env,Globals globals)
    {
      ((Sexp)env.defineVariable(KnownSymbols.MyFrameSymbol,env.lookupVariable(KnownSymbols.AssignAllSymbol).apply(
                                                                                      (Compound)Compound.nil,null,globals
                                                                                      ))).forceAllSolutions();
      // When IsWrapClass holds for ExternClass's Val, the 672 branch runs ExecuteSequence, which
      // adds to MyFrame; MyFrame therefore has to be defined beforehand.
      env.lookupVariable(KnownSymbols.IsWrapClassSymbol).apply(
                                                                 MUtils.the_sexecuting(KnownSymbols.ValSymbol,env.lookupVariable(KnownSymbols.ExternClassSymbol)).crossCons(Compound.nil),
                                                                 null,globals).flatmap(
                                                                                        new ifinternalfunction(672,671,this,env,globals)
                                                                                        ).forceAllSolutions();
      // LocalClass is rebuilt from ExternClass, the possibly filled MyFrame, and ExternClass again
      // as the third argument.
      env.setVariable(KnownSymbols.LocalClassSymbol,env.lookupVariable(KnownSymbols.ClassKeywordSymbol).apply(
                                                                   env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(
                                                                                       env.lookupVariable(KnownSymbols.MyFrameSymbol).crossCons(
                                                                                                        env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(Compound.nil)
                                                                                                        )
                                                                                       ),
                                                                   null,globals)).forceAllSolutions();
      // The argument list (TRUE) is built once and cached in CommonAtoms.PendingCompound. Every
      // SetIsLibraryClass call in this class reuses that cached list.
      MUtils.the_sexecuting(KnownSymbols.SetIsLibraryClassSymbol,env.lookupVariable(KnownSymbols.LocalClassSymbol)).apply(
                                                                 CommonAtoms.PendingCompound ?? (CommonAtoms.PendingCompound = new Compound((Sexp)Globals.TRUE,(Compound)Compound.nil)),
                                                                 null,globals).forceAllSolutions();
      // The returned stream is the AddBinding of (ExternClass, LocalClass) into LibraryScope and
      // is not forced here.
      return MUtils.the_sexecuting(KnownSymbols.AddBindingSymbol,env.lookupVariable(KnownSymbols.LibraryScopeSymbol)).apply(
                                                                        env.lookupVariable(KnownSymbols.AssignSymbol).apply(
                                                                                env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(
                                                                                                               env.lookupVariable(KnownSymbols.LocalClassSymbol).crossCons(Compound.nil)
                                                                                                               ),
                                                                                null,globals
                                                                                ).crossCons(Compound.nil),
                                                                        null,globals);
    }
    
  /// <summary>
  /// Creates a library class for ExternClass with an empty frame and adds it to MyFrame, which
  /// EvaluateSequenceTail then wraps into the outer LocalClass.
  /// </summary>
  public Flowable ExecuteSequence(Environment env,Globals globals)
    {
      env.setVariable(KnownSymbols.LocalClassSymbol,env.lookupVariable(KnownSymbols.ClassKeywordSymbol).apply(
                                                                   env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(
                                                                                       env.lookupVariable(KnownSymbols.AssignAllSymbol).apply((Compound)Compound.nil,null,globals).crossCons(Compound.nil)
                                                                                       ),
                                                                   null,globals)).forceAllSolutions();
      MUtils.the_sexecuting(KnownSymbols.SetIsLibraryClassSymbol,env.lookupVariable(KnownSymbols.LocalClassSymbol)).apply(
                                                                 CommonAtoms.PendingCompound ?? (CommonAtoms.PendingCompound = new Compound((Sexp)Globals.TRUE,(Compound)Compound.nil)),
                                                                 null,globals).forceAllSolutions();
      // Adds to MyFrame rather than LibraryScope, so this entry is nested inside the class built
      // afterwards.
      return MUtils.the_sexecuting(KnownSymbols.AddBindingSymbol,env.lookupVariable(KnownSymbols.MyFrameSymbol)).apply(
                                                                        env.lookupVariable(KnownSymbols.AssignSymbol).apply(
                                                                                env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(
                                                                                                               env.lookupVariable(KnownSymbols.LocalClassSymbol).crossCons(Compound.nil)
                                                                                                               ),
                                                                                null,globals
                                                                                ).crossCons(Compound.nil),
                                                                        null,globals);
    }
  
  /// <summary>
  /// Branch taken when PropDef is present. It registers the preliminary LocalClass in LibraryScope
  /// and evaluates ExternClass's member type in the external symbol-table environment. It then
  /// builds a new LocalClass whose frame maps the IdMarker of PropDef to a converted class, and
  /// replaces the LibraryScope entry.
  /// </summary>
  public Flowable RunMapSequence(Environment env,Globals globals)
    {
      // Registers the preliminary LocalClass built in PrepareSequence, so LibraryScope already
      // holds ExternClass while the Eval step runs; the last step therefore updates this entry
      // instead of adding it again.
      MUtils.the_sexecuting(KnownSymbols.AddBindingSymbol,env.lookupVariable(KnownSymbols.LibraryScopeSymbol)).apply(
                                                                 env.lookupVariable(KnownSymbols.AssignSymbol).apply(
                                                                         env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(
                                                                                                        env.lookupVariable(KnownSymbols.LocalClassSymbol).crossCons(Compound.nil)
                                                                                                        ),
                                                                         null,globals
                                                                         ).crossCons(Compound.nil),
                                                                 null,globals).forceAllSolutions();
      // Eval receives the member type from ExternalGetMemberType(PropDef, Val of ExternClass)
      // together with ExtSymbolTableEnv; its result is not kept, only its effects.
      env.lookupVariable(KnownSymbols.EvalSymbol).apply(
                                                                  env.lookupVariable(KnownSymbols.ExternalGetMemberTypeSymbol).apply(
                                                                          env.lookupVariable(KnownSymbols.PropDefSymbol).crossCons(
                                                                                                         MUtils.the_sexecuting(KnownSymbols.ValSymbol,env.lookupVariable(KnownSymbols.ExternClassSymbol)).crossCons(Compound.nil)
                                                                                                         ),
                                                                          null,globals
                                                                          ).crossCons(
                                                                                      env.lookupVariable(KnownSymbols.ExtSymbolTableEnvSymbol).crossCons(Compound.nil)
                                                                                      ),
                                                                  null,globals).forceAllSolutions();
      ((Sexp)env.defineVariable(KnownSymbols.MyFrameSymbol,env.lookupVariable(KnownSymbols.AssignAllSymbol).apply(
                                                                                      (Compound)Compound.nil,null,globals
                                                                                      ))).forceAllSolutions();
      // Builds the new frame's single entry: IdMarker(PropDef) mapped to ConvertClass(Scope,
      // ExtSymbolTableType).
      MUtils.the_sexecuting(KnownSymbols.AddBindingSymbol,env.lookupVariable(KnownSymbols.MyFrameSymbol)).apply(
                                                                 env.lookupVariable(KnownSymbols.AssignSymbol).apply(
                                                                         env.lookupVariable(KnownSymbols.IdMarkerSymbol).apply(
                                                                                                    env.lookupVariable(KnownSymbols.PropDefSymbol).crossCons(Compound.nil),
                                                                                                    null,globals
                                                                                                    ).crossCons(
                                                                                                                env.lookupVariable(KnownSymbols.ConvertClassSymbol).apply(
                                                                                                                                           env.lookupVariable(KnownSymbols.ScopeAbbrevSymbol).crossCons(
                                                                                                                                                          env.lookupVariable(KnownSymbols.ExtSymbolTableTypeSymbol).crossCons(Compound.nil)
                                                                                                                                                          ),
                                                                                                                                           null,globals
                                                                                                                                           ).crossCons(Compound.nil)
                                                                                                                ),
                                                                         null,globals
                                                                         ).crossCons(Compound.nil),
                                                                 null,globals).forceAllSolutions();
      // LocalClass uses the IdMarker of PropDef as its third argument, where EvaluateSequenceTail
      // uses ExternClass.
      env.setVariable(KnownSymbols.LocalClassSymbol,env.lookupVariable(KnownSymbols.ClassKeywordSymbol).apply(
                                                                   env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(
                                                                                       env.lookupVariable(KnownSymbols.MyFrameSymbol).crossCons(
                                                                                                        env.lookupVariable(KnownSymbols.IdMarkerSymbol).apply(
                                                                                                                                     env.lookupVariable(KnownSymbols.PropDefSymbol).crossCons(Compound.nil),
                                                                                                                                     null,globals
                                                                                                                                     ).crossCons(Compound.nil)
                                                                                                        )
                                                                                       ),
                                                                   null,globals)).forceAllSolutions();
      MUtils.the_sexecuting(KnownSymbols.SetIsLibraryClassSymbol,env.lookupVariable(KnownSymbols.LocalClassSymbol)).apply(
                                                                 CommonAtoms.PendingCompound ?? (CommonAtoms.PendingCompound = new Compound((Sexp)Globals.TRUE,(Compound)Compound.nil)),
                                                                 null,globals).forceAllSolutions();
      // UpdateBinding replaces the LibraryScope entry added at the start of this method.
      return MUtils.the_sexecuting(KnownSymbols.UpdateBindingSymbol,env.lookupVariable(KnownSymbols.LibraryScopeSymbol)).apply(
                                                                         env.lookupVariable(KnownSymbols.ExternClassSymbol).crossCons(
                                                                                     env.lookupVariable(KnownSymbols.LocalClassSymbol).crossCons(Compound.nil)
                                                                                     ),
                                                                         null,globals);
    }
    
  /// <summary>
  /// Computes the value stored in ExternClass: the head of ExternalGetTypeCompleteName(Val). An
  /// empty list yields nil; any other head x yields TypeMarker applied to x.
  /// </summary>
  public Flowable ResolveHeadValue(Environment env,Globals globals)
    {
      Sexp expr=env.lookupVariable(KnownSymbols.ExternalGetTypeCompleteNameSymbol).apply(
                                                         env.lookupVariable(KnownSymbols.ValSymbol).crossCons(Compound.nil),
                                                         null,globals).getHead();
      Flowable cstream=null;
      // CheckEmptyList is tried first so nil is returned as is. BindResultFrame adds a frame with
      // no condition, so for every non-nil head it matches and binds State to that head.
      if(((cstream = CheckEmptyList(expr,PairFrame.nil,env,globals)) != KStream.theEmptyStream)) return Compound.nil; else if(((cstream = BindResultFrame(expr,PairFrame.nil,env,globals)) != KStream.theEmptyStream)) {
        env=env.adjoin((Frame)cstream.getHead());
        return env.lookupVariable(KnownSymbols.TypeMarkerSymbol).apply(
                                                                         env.lookupVariable(KnownSymbols.StateSymbol).crossCons(Compound.nil),
                                                                         null,globals);}
      else return Globals.FALSE;
      
    }
    
  /// <summary>
  /// Binds State to expr and returns the frame, so it never yields the empty stream.
  /// </summary>
  public Flowable BindResultFrame(Sexp expr,Frame cframe,Environment env,Globals globals)
    {
      cframe = cframe.addBinding(new Binding(KnownSymbols.StateSymbol, expr));
      return cframe;
    }
  
  /// <summary>
  /// Matches only nil; any other expression gives the empty stream.
  /// </summary>
  public Flowable CheckEmptyList(Sexp expr,Frame cframe,Environment env,Globals globals)
    {
      if(expr != Compound.nil) return KStream.theEmptyStream; else return cframe;
    }
    
  /// <summary>
  /// Body of closure 2: returns StringAppend of Val followed by CommonAtoms.SpaceAtom.
  /// </summary>
  public Flowable BuildLookupCall(Environment env,Globals globals)
    {
      return env.lookupVariable(KnownSymbols.StringAppendSymbol).apply(
                                                                         env.lookupVariable(KnownSymbols.ValSymbol).crossCons(
                                                                                     CommonAtoms.SpaceAtom.crossCons(Compound.nil)
                                                                                     ),
                                                                         null,globals);
    }
  
  /// <summary>
  /// Pattern for closure 1: exactly one argument, which must itself match the TypeMarker form.
  /// </summary>
  public Flowable MatchSingleOperand(Compound exp,Environment env,Globals globals)
    {
      Frame cframe=PairFrame.nil;
      if(exp != Compound.nil && (exp.cdr == Compound.nil)) return MatchFunctorOperand(exp.car,cframe,env,globals); else return KStream.theEmptyStream;}
  
  /// <summary>
  /// Passes the operand list on only when WfeHelper accepts exp as a TypeMarker functor form.
  /// </summary>
  public Flowable MatchFunctorOperand(Sexp exp,Frame cframe,Environment env,Globals globals)
    {
      if((exp = WfeHelper. wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.TypeMarkerSymbol)) != null) return BindSingleOperand(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;
    }
  
  /// <summary>
  /// The TypeMarker form must carry exactly one operand, bound as State: (TypeMarker v) gives
  /// State=v, while (TypeMarker) or (TypeMarker v w) gives no match.
  /// </summary>
  public Flowable BindSingleOperand(Compound exp,Frame cframe,Environment env,Globals globals)
    {
      if((exp != Compound.nil && (exp.cdr == Compound.nil))) {
        cframe = cframe.addBinding(new Binding(KnownSymbols.StateSymbol, ((Sexp)(exp. car))));
        return cframe;
      } else return KStream.theEmptyStream;
    }
    
  /// <summary>
  /// Result of closure 1: EqualQuery of Val against the State operand taken from the TypeMarker
  /// argument.
  /// </summary>
  public Flowable ApplyToResult(Environment env,Globals globals)
    {
      return env.lookupVariable(KnownSymbols.EqualQuerySymbol).apply(
                                                                        env.lookupVariable(KnownSymbols.ValSymbol).crossCons(
                                                                                    env.lookupVariable(KnownSymbols.StateSymbol).crossCons(Compound.nil)
                                                                                    ),
                                                                        null,globals);
    }
    
  /// <summary>
  /// Pattern for closure 0: exactly one argument, and it matches only when AMHelper.isType reports
  /// it as of the TargetLangSymbol type; the returned frame carries no bindings.
  /// </summary>
  public Flowable MatchNonTypeOperand(Compound exp,Environment env,Globals globals)
    {
      Frame cframe=PairFrame.nil;
      if(exp != Compound.nil && (exp.cdr == Compound.nil)) if(!AMHelper.isType(KnownSymbols.TargetLangSymbol, exp. car, env, globals)) return KStream.theEmptyStream; else return cframe; else return KStream.theEmptyStream;
    }
    
  /// <summary>
  /// Body of closure 0: every matching argument gives FALSE.
  /// </summary>
  public Flowable ReturnFalse(Environment env,Globals globals)
    {
      return Globals.FALSE;
    }
  
  
  /// <summary>
  /// Continuation entry for GenericInternalFunction, selected by label; state holds the objects
  /// passed when the continuation was created.
  /// </summary>
  public override Flowable call(int label,object[] state,Sexp arg)
    {
      Flowable ret_0001=null;
      switch(label)
        {
					case 0:
          // Label 0 comes from apply's closure 1 path, whose state holds only globals. The frame
          // in arg is adjoined to the captured env, and the result is stored in the static
          // InternalFunction.addjoinresult before ApplyToResult runs.
          InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); ret_0001 = ApplyToResult(InternalFunction.addjoinresult,(Globals)state[0]);
          break;
          // Labels 1 and 2 carry state {env, globals}, passed by ReduceConditional and
          // ExecuteProgram respectively.
          case 1:
            ret_0001=ReduceConstantCondition(arg,(Environment)state[0],(Globals)state[1]);
            break;
          
          case 2:
            ret_0001=ReduceConditional(arg,(Environment)state[0],(Globals)state[1]);
            break;
			}
                
      return ret_0001;
    }
  
  /// <summary>
  /// Closure id fixed at construction; apply switches on it to choose one of the four bodies.
  /// </summary>
  private int closureid=0;


  /// <summary>
  /// env goes to the ClosureAtom base, which makes it the env used in apply and in call label 0;
  /// the globals parameter is not kept.
  /// </summary>
  public SpecialFormAtom(int cid,Environment env,Globals globals):base(env)
    {
      closureid=cid;
      
    }
  


  /// <summary>
  /// Tries the pattern for this closure's id and runs its body in env extended with the matched
  /// frame. When the pattern fails, exp decides the result: the empty stream for CallXOperator, exp
  /// itself if it is a SymbolAtom, and OutOfTheLanguageException otherwise.
  /// </summary>
  public override Flowable apply(Compound args,Flowable exp,Globals globals)
    {
      Flowable ret_0001=null;
      Flowable cstream=null;
      switch(closureid)
        { case 3:
          cstream=BindTypedArgument(args,env,globals);
          // On a failed match ret stays null and the fallback below sets the result.
          if(cstream != KStream.theEmptyStream) ret_0001 = ExecuteProgram(env.adjoin((Frame)cstream.getHead()),globals);
          break;
        case 2:
          // Closure 2 accepts only an empty argument list; any argument, e.g. (x), marks the call
          // as unmatched.
          if(args == (Compound.nil)) {
            Frame cframe=PairFrame.nil;
            ret_0001=BuildLookupCall(env.adjoin((Frame)cframe.getHead()),globals);
          } else cstream = KStream.theEmptyStream;
          break;
        case 1:
          cstream=MatchSingleOperand(args,env,globals);
          
          
          // Outside a CallXOperator context, the equality is computed at once in the extended env.
          // Under CallXOperator it is deferred: each frame of the match stream reaches call label
          // 0.
          if(cstream != KStream.theEmptyStream) if((exp != KnownSymbols.CallXOperatorSymbol)) ret_0001=ApplyToResult(env.adjoin((Frame)cstream.getHead()),globals); else ret_0001=cstream.flatmap(new GenericInternalFunction((DelayedCallInterface)this,0,new object[]{globals}));
          break;
        case 0:
          cstream=MatchNonTypeOperand(args,env,globals);
          
          
          // Closure 0 returns FALSE for any argument that matched.
          if(cstream != KStream.theEmptyStream) ret_0001=ReturnFalse(env.adjoin((Frame)cstream.getHead()),globals);
          break;
        }
      // Worked case: closure 2 called with (x) and a SymbolAtom exp returns that symbol; with
      // CallXOperator it returns the empty stream, so the match simply fails.
      if(cstream == KStream.theEmptyStream) if((exp == KnownSymbols.CallXOperatorSymbol)) ret_0001 = KStream.theEmptyStream; else 
                                              if(exp is SymbolAtom) ret_0001 = exp; else throw new OutOfTheLanguageException(exp);
      return ret_0001;
    }
  
  
  }
}
