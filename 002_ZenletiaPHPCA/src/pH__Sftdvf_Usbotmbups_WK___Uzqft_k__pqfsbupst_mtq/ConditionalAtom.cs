/*
 * Implements a compiled rule closure whose behaviour is picked by a closure id fixed at
 * construction. apply matches the call's argument list into a frame (one argument, one argument of
 * type Scope, an empty list, or exactly four arguments), extends the inherited environment with
 * that frame and runs the matching body. Bodies look up functions by KnownSymbols, apply them to
 * lists built with crossCons, and chain the lazy Flowable results with flatmap. Continuations come
 * back into this object through two dispatchers: call, keyed by labels 0 and 1 with env and
 * globals packed in a state array, and ifmethod, keyed by the numeric labels handed to
 * ifinternalfunction. Match and Bind helpers signal failure only by returning the
 * KStream.theEmptyStream instance, compared by reference.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
   [System.Serializable()]
   public class ConditionalAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
   {
           /// <summary>
           /// Continuation dispatcher for the ifinternalfunction objects built in ApplyIfCondition
           /// (labels 670 and 669) and EvaluateConditionResult (labels 666/665 and 668/667). Each
           /// label here must match a number passed to those constructors. A label not listed
           /// leaves ret null, and null is returned.
           /// </summary>
           public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
                   switch (label)
                   {
                           // Paired with 670 in ApplyIfCondition.
                           case 669:
                                                         // Applies PercentShiftLeft to a two-element list in
                                                         // which each operand is wrapped by ForceType,
                                                         // together with the result of calling DollarInteger
                                                         // with no arguments. For LeftSide this is
                                                         // ForceType(DollarInteger(), LeftSide), and the same
                                                         // shape is built for RightSide.
                                                         ret = env.lookupVariable(KnownSymbols.PercentShiftLeft).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarInteger).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null, globals).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                                  ,null, globals).crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarInteger).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null, globals).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                                  ,null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                                 )
                                 ,null, globals)
                                ;
                                 break;
                           case 670:
                                                         // Delegates to ExpandIfRule, which emits a warning
                                                         // before it builds the result.
                                                         ret = ExpandIfRule(env, globals);
                                 break;
                           case 667:
                                                         // Paired with 668 in EvaluateConditionResult.
                                                         ret = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                                 break;
                           case 668:
                                                         // Builds an executing call through
                                                         // MUtils.the_sexecuting from the Joint symbol and
                                                         // the current OpType value, then applies it to a
                                                         // one-element list that holds AddType.
                                                         ret = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null, globals);
                                 break;
                           case 665:
                                                         // Paired with 666 in EvaluateConditionResult.
                                                         ret = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                                 break;
                           case 666:
                                                         ret = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                                 break;
                   }
                   return ret;
           }
           /// <summary>
           /// Pattern for closure id 3. It succeeds only on a list of exactly one element: the list
           /// is not nil and its cdr is nil. It then returns a new frame that binds Tl to that
           /// element. A nil list or a longer list yields theEmptyStream, and apply treats that as
           /// no match.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                   if (((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    &&
                       ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                   )
                   {
                           // The frame starts from PairFrame.nil, so the returned frame holds this
                           // single binding.
                           cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Tl, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car)));
                            return cframe;
                   }
                           else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
           }
           /// <summary>
           /// Body for closure id 3. It tests whether GetType of LeftSide equals the result of
           /// DollarString() and streams that result. Each value then passes through
           /// ReduceIfArgument (call label 1), which tries RightSide when the left test gives
           /// FALSE. The surviving values go to the ifinternalfunction continuation carrying labels
           /// 670 and 669.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyIfCondition(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   // EqualQuestion receives a two-element list: the type of LeftSide and the value
                   // produced by DollarString with no arguments.
                   Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                  ,null, globals).crossCons(env.lookupVariable(KnownSymbols.DollarString).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                 ,null, globals);
                   ConditionalAtom closure = this;
                   // The label 1 and the state array {env, globals} must line up with call, which
                   // routes label 1 to ReduceIfArgument and casts state[0] to Environment and
                   // state[1] to Globals. Swapping their order would break those casts.
                   Zenletia.Kablok.Runtime.utils.GenericInternalFunction bconditional = new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)closure,1,new object[]{env,globals});
                   // The order of the flatmaps matters. Reduction must finish before the
                   // label-670/669 continuation sees a value, so that continuation acts on the
                   // combined left-or-right result.
                   return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(r
                  .flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)bconditional)
                  .flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction( 670, 669 ,this,env,globals)));
           }
           /// <summary>
           /// Reached through call label 1 for each value of the left-side string test. A symbolic
           /// value throws, because the condition must reduce to a constant. Only the Globals.FALSE
           /// instance, checked by reference identity, starts the right-side test. Any other value,
           /// such as TRUE, is returned unchanged, so the right side is never evaluated in that
           /// case.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceIfArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   // Example: if the test result is still a symbolic expression rather than a
                   // constant, no branch can be chosen, and an UnknownErrorException is thrown.
                   if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
                   else if ((object)arg == (object)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
                   {
                       // The same type test as ApplyIfCondition's, applied to RightSide instead of
                       // LeftSide.
                       Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                      ,null, globals).crossCons(env.lookupVariable(KnownSymbols.DollarString).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                     ,null, globals);
                       ConditionalAtom closure = this;
                       // Label 0 routes each right-side result through call to SimplifyIfArgument,
                       // with env and globals in the same state order as label 1.
                       Zenletia.Kablok.Runtime.utils.GenericInternalFunction bconditional = new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)closure,0,new object[]{env,globals});
                       // Worked case: if the left test gives FALSE and the right test gives TRUE,
                       // SimplifyIfArgument returns TRUE, so the stream carries TRUE. If both give
                       // FALSE, it carries FALSE.
                       return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(r
                      .flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)bconditional));
                   }
                   else return arg;
           }
           /// <summary>
           /// Final step for the right-side test. A symbolic value throws, the FALSE instance stays
           /// FALSE, and any other value passes through as is. As written, both non-throwing
           /// branches return a value identical to arg.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SimplifyIfArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
                   else if ((object)arg == (object)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                   else return arg;
           }
           /// <summary>
           /// Runs when the ifmethod label 670 is chosen. It first queues a warning into the
           /// statement controls, then rebuilds the operation as PercentShiftLeft over each operand
           /// passed through Arrow.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandIfRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   // AddPreStats is applied to StatementsControl with one argument: the result of
                   // PrintWarning over LogmMemberNotSup, BitwiseOnStringMessage and
                   // ShiftLeftToken. forceAllSolutions runs the lazy stream now for its side
                   // effect. Without it the warning would never be produced, because the resulting
                   // stream is discarded.
                   Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.AddPreStats, env.lookupVariable(KnownSymbols.StatementsControl)).apply(env.lookupVariable(KnownSymbols.PrintWarning).apply(env.lookupVariable(KnownSymbols.LogmMemberNotSup).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp )OperatorTokens.BitwiseOnStringMessage).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.ShiftLeftToken).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                  ,null, globals).forceAllSolutions();
                   // Unlike label 669, each operand here is passed through Arrow alone, with no
                   // ForceType or DollarInteger wrapper.
                   return env.lookupVariable(KnownSymbols.PercentShiftLeft).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                  ,null, globals).crossCons(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                  ,null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                 ,null, globals);
           }
           /// <summary>
           /// Body for closure id 2, reached only with an empty argument list. It returns
           /// DollarInteger applied to no arguments.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EmptyResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                   return env.lookupVariable(KnownSymbols.DollarInteger).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null, globals);
           }
           /// <summary>
           /// Pattern for closure id 1. It needs exactly one argument, and AMHelper.isType must
           /// accept that argument as a Scope. Only then does it bind Sco. A wrong count or a wrong
           /// type gives theEmptyStream.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedCondition(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                   if (((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    &&
                       ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                   )
                   {
                           // The type check comes after the length check, so isType is never
                           // called on a nil or a multi-element list.
                           if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.Scope, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car, env, globals)) cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car)));
                           else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                            return cframe;
                   }
                            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
           }
           /// <summary>
           /// Body for closure id 1. The four defineVariable steps run in order and cannot be
           /// reordered: ResolveConditionTest reads Op1Type, and ResolveConditionBranch reads
           /// Op2Type, so each Op value must be defined before the Tmp value derived from it.
           /// TotypeStar takes the operand and Sco. forceAllSolutions on each step makes the
           /// definition happen immediately rather than lazily.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineConditionVariables(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op1Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                  ,null, globals))).forceAllSolutions();
                   ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp1Type, ResolveConditionTest(env, globals))).forceAllSolutions();
                   ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op2Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                  ,null, globals))).forceAllSolutions();
                   ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp2Type, ResolveConditionBranch(env, globals))).forceAllSolutions();
                   // Assigns MyType with setVariable rather than defineVariable, using the value
                   // of ColonInteger called with no arguments. The value returned at the end is
                   // this one.
                   env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonInteger).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null, globals)).forceAllSolutions();
                   ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                   // Calls UpdateOper with the scope, the left operand, its computed Op1Type and a
                   // fresh ColonInteger() value. Its result is forced only for its effect and then
                   // discarded.
                   env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))
                  ,null, globals).forceAllSolutions();
                   // The same update for the right operand with Op2Type. It runs after the left
                   // one because the calls are forced in sequence.
                   env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Op2Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))
                  ,null, globals).forceAllSolutions();
                   // Returns the MyType value as set above, not the result of either UpdateOper
                   // call.
                   return env.lookupVariable(KnownSymbols.MyType);
           }
           /// <summary>
           /// Takes the first value of Op2Type. If that value is a ColonArrow form with exactly two
           /// arguments, it returns the second argument, bound as YVariable. Otherwise it returns
           /// the value itself, bound as ZVariable. Example: for a ColonArrow form with arguments
           /// (a b) the result is b, while a plain atom t comes back as t.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveConditionBranch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   // getHead takes only the first solution of the Op2Type stream; any later
                   // solutions are ignored.
                   Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(KnownSymbols.Op2Type).getHead();
                   Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                   // MatchConditionForm yields a frame holding XVariable and YVariable, or
                   // theEmptyStream when the shape does not match.
                   if( (object)(res = MatchConditionForm(exp,cframe,env,globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream )
                     {
                             // The frame is adjoined onto a local env, so the bindings exist only
                             // for the lookup that follows.
                             env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)res.getHead());
                             return env.lookupVariable(KnownSymbols.YVariable);
                     }
                     else if( (object)(res = BindFalseBranch(exp,Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil,env,globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream )
                     {
                             // Fallback: BindFalseBranch binds ZVariable to the whole expression,
                             // so the lookup gives back the unchanged value.
                             env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)res.getHead());
                             return env.lookupVariable(KnownSymbols.ZVariable);
                     }
                    else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
           }
           /// <summary>
           /// Binds ZVariable to expr in the given frame and returns that frame. It performs no
           /// check of its own.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFalseBranch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)expr)));
                                                    return cframe;
           }
           /// <summary>
           /// WfeHelper.wfeFunctorCheckExpression returns null when exp does not have the
           /// ColonArrow functor. A non-null result is cast to Compound, and its cdr, the argument
           /// list, is matched by BindTwoClauses.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchConditionForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   // exp is reassigned to the checked result before the cast, so the cdr is taken
                   // from the value the helper returned.
                   if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) KnownSymbols.ColonArrow)) != null) return BindTwoClauses(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
                            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
           }
           /// <summary>
           /// Requires exactly two arguments, bound in order to XVariable and then YVariable. Any
           /// other length gives theEmptyStream, and the caller then falls back to returning the
           /// expression whole.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoClauses(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                    // Example: the argument list (p q) binds XVariable to p and YVariable to q.
                    // The list (p) or (p q r) does not match.
                    if (exp.Length()==2){
                            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
       exp = exp.cdr;
                        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
       exp = exp.cdr;
                    return cframe;
                }
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
           }
           /// <summary>
           /// Mirror of ResolveConditionBranch for the left operand. It reads the first value of
           /// Op1Type, returns the second argument of a two-argument ColonArrow form, and otherwise
           /// returns the value unchanged. It must run after Op1Type has been defined.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveConditionTest(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   // getHead takes only the first solution of Op1Type.
                   Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(KnownSymbols.Op1Type).getHead();
                   Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                   // A match is detected only by comparing the result with the theEmptyStream
                   // instance by reference.
                   if( (object)(res = MatchTestForm(exp,cframe,env,globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream )
                     {
                             env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)res.getHead());
                             return env.lookupVariable(KnownSymbols.YVariable);
                     }
                     else if( (object)(res = BindElseBranch(exp,Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil,env,globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream )
                     {
                             env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)res.getHead());
                             return env.lookupVariable(KnownSymbols.ZVariable);
                     }
                    else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
           }
           /// <summary>
           /// Binds ZVariable to expr, which is the unmatched Op1Type value, so
           /// ResolveConditionTest returns it as is.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindElseBranch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)expr)));
                                                    return cframe;
           }
           /// <summary>
           /// Checks for the ColonArrow functor with the same helper as MatchConditionForm, then
           /// hands the arguments to BindTwoClauseForms.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTestForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) KnownSymbols.ColonArrow)) != null) return BindTwoClauseForms(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
                            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
           }
           /// <summary>
           /// Requires exactly two arguments, bound in order to XVariable and then YVariable. Any
           /// other length gives theEmptyStream.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoClauseForms(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                    if (exp.Length()==2){
                            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
       exp = exp.cdr;
                        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
       exp = exp.cdr;
                    return cframe;
                }
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
           }
           /// <summary>
           /// Pattern for closure id 0. It needs exactly four arguments and binds them
           /// positionally, in order, as Sco, Oper, OpType and AddType. Example: (s o t a) binds
           /// Sco=s, Oper=o, OpType=t and AddType=a. A list of three or five elements gives
           /// theEmptyStream.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindQuadClause(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    // Length is checked before any car is read, so the four cdr steps below always
                    // stay inside the list.
                    if (exp.Length()==4){
                            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
       exp = exp.cdr;
                        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Oper, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
       exp = exp.cdr;
                        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.OpType, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
       exp = exp.cdr;
                        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.AddType, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
       exp = exp.cdr;
                    return cframe;
                }
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
           }
           /// <summary>
           /// Body for closure id 0. It first decides whether the Oper value is a TLiteral, giving
           /// TRUE or FALSE. That result then flows through two ifinternalfunction continuations in
           /// turn, carrying labels 666/665 and 668/667, which resolve in ifmethod to constants or
           /// to the Joint call on OpType and AddType.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateConditionResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   // The second flatmap receives the values produced by the first, so the 666/665
                   // step always runs before the 668/667 step.
                   return CheckConditionIsTrue(env, globals)
                  .flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction( 666, 665 ,this,env,globals))
                 .flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction( 668, 667 ,this,env,globals));
           }
           /// <summary>
           /// Returns Globals.TRUE when the first value of Oper is a TLiteral, and Globals.FALSE
           /// otherwise. It always returns exactly one of these two constants.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckConditionIsTrue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                   // Only the first solution of Oper is tested.
                   Zenletia.Kablok.Runtime.parser.sexpressions.Sexp pattern = env.lookupVariable(KnownSymbols.Oper).getHead();
                   Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                   // MatchTypeCheck returns the empty PairFrame.nil on success. That still counts
                   // as a match, because only the theEmptyStream instance marks failure.
                   if( (object)(res = MatchTypeCheck(pattern,Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil,env,globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream )
                     return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                     else
                     {
                             res = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                     }
           }
           /// <summary>
           /// Type-only pattern: isType(TLiteral, expr) decides the outcome. On success the
           /// unchanged frame cframe is returned, and on failure theEmptyStream.
           /// </summary>
           public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeCheck(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
           {
                    if(!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    else return cframe;
           }
           /// <summary>
           /// Entry point for GenericInternalFunction continuations. The label picks the step,
           /// state[0] must be the Environment and state[1] the Globals, and arg is the stream
           /// value being mapped. A label other than 0 or 1 returns null.
           /// </summary>
           public override Kablok.Runtime.evaluator.streams.Flowable call(int label,object [] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
           {
                   Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
                   switch (label)
                   {
                           case 0:
                                                               // Label 0 comes from ReduceIfArgument's right-side
                                                               // test.
                                                               ret = SimplifyIfArgument(arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0],(Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                                 break;
                           case 1:
                                                               // Label 1 comes from ApplyIfCondition's left-side
                                                               // test.
                                                               ret = ReduceIfArgument(arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0],(Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                                 break;
                   }
                   return ret;
           }
   /// <summary>
   /// Selects which pattern and body apply runs. It is set once in the constructor, and only the
   /// values 0 to 3 have cases.
   /// </summary>
   private int closureid = 0;
   /// <summary>
   /// The env handed to the base constructor is the environment that apply later extends with each
   /// call's matched frame. The globals parameter is not stored; apply receives globals on every
   /// call instead.
   /// </summary>
   public ConditionalAtom(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
           : base(env)
   {
           this.closureid = cid;
   }
   /// <summary>
   /// Matches args against the pattern for this closure id. On success it adjoins the frame's head
   /// to the inherited env and evaluates the body there. On failure, exp decides the result: the
   /// CallXOperator symbol gives theEmptyStream, any other SymbolAtom is returned as is, and
   /// anything else throws OutOfTheLanguageException.
   /// </summary>
   public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals)
   {
           Zenletia.Kablok.Runtime.evaluator.streams.Flowable ans = null;
           Zenletia.Kablok.Runtime.evaluator.streams.Flowable cframe = null;
           // A closureid outside 0 to 3 leaves both cframe and ans null. null is not
           // theEmptyStream, so apply returns null without reaching the failure handling.
           switch(this.closureid)
           {
                   case 3:
                            // A single argument binds Tl.
                            cframe = BindSingleArgument(args,env,globals);
                            if ((object)cframe != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                           ans = ApplyIfCondition(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe.getHead()),globals);
                           break;
                   case 2:
                            // Only the empty list matches. The frame is PairFrame.nil, so the body
                            // sees the inherited bindings and nothing new.
                            if((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                                                    cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                                   ans = EmptyResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe.getHead()),globals);
                            }
                            else cframe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                            break;
                   case 1:
                            // Needs one Scope-typed argument bound as Sco before
                            // DefineConditionVariables can use it.
                            cframe = BindTypedCondition(args,env,globals);
                            if ((object)cframe != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                           ans = DefineConditionVariables(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe.getHead()),globals);
                           break;
                   case 0:
                            // Needs four arguments, bound as Sco, Oper, OpType and AddType.
                            cframe = BindQuadClause(args,env,globals);
                            if ((object)cframe != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                           ans = EvaluateConditionResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe.getHead()),globals);
                           break;
           }
           // The failure check is by reference against theEmptyStream, so it covers only a failed
           // pattern match and never a body whose own result happens to be empty.
           if ((object)cframe == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
               if((object)exp == (object)KnownSymbols.CallXOperator)
                                       ans = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                                   else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                                       ans = exp;
                                   else
                                       throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
           // On success this is the body's stream. On failure it is theEmptyStream or exp, chosen
           // by the branch above.
           return ans;
   }
  }
}
