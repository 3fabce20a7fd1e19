 /*
  * A closure that rewrites argument lists by pattern matching, with one of four rewrite rules
  * chosen by the id fixed at construction. The apply method matches the arguments, and each
  * successful match produces a frame of variable bindings. The first frame, or every frame when
  * the caller passes CallXOperator, is adjoined to the captured environment, and a result
  * expression is built from that environment. Match steps are chained through flatmap and
  * interleave using numbered GenericInternalFunction and GenericPromise callbacks, and these
  * re-enter the class through call. Failure is signalled throughout by KStream.theEmptyStream
  * rather than by null.
  */
 using System;
 using Zenletia.Kablok.Runtime.evaluator;
 using Zenletia.Kablok.Runtime.evaluator.environments;
 using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
 using Zenletia.Kablok.Runtime.evaluator.streams;
 using Zenletia.Kablok.Runtime.exceptions;
 using Zenletia.Kablok.Runtime.io;
 using Zenletia.Kablok.Runtime.matcher;
 using Zenletia.Kablok.Runtime.matcher.constraints;
 using Zenletia.Kablok.Runtime.parser.sexpressions;
 using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
 using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
 using Zenletia.Kablok.Runtime.parser.sexpressions.patterns;
 using Zenletia.Kablok.Runtime.parser.sexpressions.usageannotations;
 using Zenletia.Kablok.Runtime.parser.xml;
 using Zenletia.Kablok.Runtime.pie;
 using Zenletia.Kablok.Runtime.printer;
 using Zenletia.Kablok.Runtime.utils;
 namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
 {
    /// <summary>
    /// The instance holds only the rule id, so the class is shared by four different rewrites and
    /// each instance's behaviour depends entirely on the id passed to the constructor.
    /// </summary>
    [System.Serializable] public class MatchClosure : ClosureAtom
    {
        /// <summary>
        /// Constant branches used by the two ifinternalfunction steps in ProcessDefinition. Labels
        /// 2405 and 2406 give TRUE and FALSE, and labels 2407 and 2408 give nil or the result of
        /// applying PrivateModifier to an empty list. An unknown label yields null.
        /// </summary>
        public override Flowable ifmethod(int label,Environment env,Globals globals)
        {Flowable result=null; switch (label){
            case 2407: result=Compound.nil; break;
            case 2408: result=env.lookupVariable(CommonSymbols.PrivateModifier).apply(Compound.nil,null,globals); break;
            case 2405: result=Globals.TRUE; break;
            case 2406: result=Globals.FALSE; break;}return result;}
        /// <summary>
        /// Rule 3 pattern: the first argument must be an operator expression, and after label 9
        /// binds it to XSymbol, label 10 requires exactly one further argument. With no arguments
        /// it fails immediately.
        /// </summary>
        public Flowable EvaluateBody(Compound exp,Environment env,Globals globals)
        {Frame cframe=PairFrame.nil; if((exp!=Compound.nil)){return EvaluateOperand(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,10,new object[]{exp.cdr, env, globals}));} else {return KStream.theEmptyStream;}}
        /// <summary>
        /// This succeeds only for a one-element rest list. For example, (e) binds YSymbol to e,
        /// while () or (e f) return the empty stream and drop that frame.
        /// </summary>
        public Flowable BindSingleOperand(Compound exp,Frame cframe,Environment env,Globals globals)
        {if(((exp!=Compound.nil)&&(exp.cdr==Compound.nil))){cframe=cframe.addBinding(new Binding(CommonSymbols.YSymbol,exp.car));return cframe;} else {return KStream.theEmptyStream;}}
        /// <summary>
        /// Binds the operator pattern first, then adds the whole unmodified expression under
        /// XSymbol through callback 9.
        /// </summary>
        public Flowable EvaluateOperand(Sexp exp,Frame cframe,Environment env,Globals globals)
        {Flowable mstream=null; mstream=CheckAndEvaluate(exp,cframe,env,globals); return mstream.flatmap(new GenericInternalFunction(this,9,new object[]{exp, env, globals}));}
        public Flowable BindOperand(Sexp exp,Frame cframe,Environment env,Globals globals)
        {cframe=cframe.addBinding(new Binding(CommonSymbols.XSymbol,exp)); return cframe;}
        /// <summary>
        /// wfeCheckExpression returning null rejects the expression. Otherwise the returned value
        /// is treated as a Compound.
        /// </summary>
        public Flowable CheckAndEvaluate(Sexp exp,Frame cframe,Environment env,Globals globals)
        {if((exp=(WfeHelper.wfeCheckExpression(exp)))!=null){return MatchTypedHead((Compound)exp,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        /// <summary>
        /// The head must satisfy isType for VjSingleLineOperator, and an empty list fails. Unlike
        /// MatchArgumentType, the head itself is not bound.
        /// </summary>
        public Flowable MatchTypedHead(Compound exp,Frame cframe,Environment env,Globals globals)
        {if((exp!=Compound.nil)){if(!AMHelper.isType(CommonSymbols.VjSingleLineOperator,exp.car,env,globals)){return KStream.theEmptyStream;}exp=exp.cdr;} else {return KStream.theEmptyStream;} return BindSegmentTail(exp,exp,cframe,env,globals);}
        /// <summary>
        /// The segment runs from exp to the end of the list, so for (op p q) S covers (p q), and
        /// for (op) it covers an empty segment.
        /// </summary>
        public Flowable BindSegmentTail(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
        {cframe=cframe.addBinding(new Binding(CommonSymbols.S,new SegmentAtom(exp,Compound.nil))); return cframe;}
        /// <summary>
        /// Builds DotForm(ParenForm(X), Y). For arguments ((op p) y) this gives DotForm applied to
        /// ParenForm((op p)) and y.
        /// </summary>
        public Flowable BuildPairResult(Environment env,Globals globals)
        {return env.lookupVariable(CommonSymbols.DotForm).apply(env.lookupVariable(CommonSymbols.ParenForm).apply(env.lookupVariable(CommonSymbols.XSymbol).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(CommonSymbols.YSymbol).crossCons(Compound.nil)),null,globals);}
        /// <summary>
        /// Rule 2 pattern, run in order: the first argument is matched by EvaluateItem, callback 6
        /// applies a guard on the environment, and callback 7 requires exactly one remaining
        /// argument.
        /// </summary>
        public Flowable MatchPairs(Compound exp,Environment env,Globals globals)
        {Frame cframe=PairFrame.nil; if((exp!=Compound.nil)){return EvaluateItem(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,6,new object[]{env, globals})).flatmap(new GenericInternalFunction(this,7,new object[]{exp.cdr, env, globals}));} else {return KStream.theEmptyStream;}}
        /// <summary>
        /// Requires exactly one remaining argument and binds it to LeftSide. Zero or two or more
        /// remaining arguments reject the frame.
        /// </summary>
        public Flowable BindSingleTail(Compound exp,Frame cframe,Environment env,Globals globals)
        {if(((exp!=Compound.nil)&&(exp.cdr==Compound.nil))){cframe=cframe.addBinding(new Binding(CommonSymbols.LeftSide,exp.car));return cframe;} else {return KStream.theEmptyStream;}}
        /// <summary>
        /// Used as a guard in callback 6. It applies IsEqual to the values bound to TargetLanguage
        /// and Vb7, and a FALSE result drops the frame.
        /// </summary>
        public Flowable BuildNegatedResult(Environment env,Globals globals)
        {return env.lookupVariable(CommonSymbols.IsEqual).apply(env.lookupVariable(CommonSymbols.TargetLanguage).crossCons(env.lookupVariable(CommonSymbols.Vb7).crossCons(Compound.nil)),null,globals);}
        public Flowable EvaluateItem(Sexp exp,Frame cframe,Environment env,Globals globals)
        {return EvaluateChecked(exp,cframe,env,globals);}
        /// <summary>
        /// Every frame produced by EvaluateFirst is extended with NewExp bound to the original
        /// expression, through callback 4.
        /// </summary>
        public Flowable EvaluateChecked(Sexp exp,Frame cframe,Environment env,Globals globals)
        {Flowable mstream=null; mstream=EvaluateFirst(exp,cframe,env,globals); return mstream.flatmap(new GenericInternalFunction(this,4,new object[]{exp, env, globals}));}
        public Flowable BindItem(Sexp exp,Frame cframe,Environment env,Globals globals)
        {cframe=cframe.addBinding(new Binding(CommonSymbols.NewExp,exp)); return cframe;}
        /// <summary>
        /// There are two alternatives. The direct NewForm/CallForm match comes first, and the
        /// parenthesis-stripped test is deferred in a promise. interleave merges the two, so a
        /// single expression can yield frames from both.
        /// </summary>
        public Flowable EvaluateFirst(Sexp exp,Frame cframe,Environment env,Globals globals)
        {Frame frame=cframe; Flowable cstream=null; cstream=MatchFunctorHead(exp,cframe,env,globals); return cstream.interleave(new GenericPromise(this,3,new object[]{exp, frame, env, globals}));}
        /// <summary>
        /// Binds ParenNew to the expression and keeps that frame only when the head test passes.
        /// The test runs in an environment that sees the new binding.
        /// </summary>
        public Flowable EvaluateMatchResult(Sexp exp,Frame cframe,Environment env,Globals globals)
        {return ApplyMatchResult(BindMatch(exp,cframe,env,globals),env,globals);}
        /// <summary>
        /// The test result is a stream. Empty means fail, a single non-FALSE value keeps
        /// matchresult, FALSE drops it, and a multi-valued result is filtered per value by callback
        /// 2.
        /// </summary>
        public Flowable ApplyMatchResult(Flowable matchresult,Environment env,Globals globals)
        {if((matchresult==KStream.theEmptyStream)){return KStream.theEmptyStream;} else {Flowable result=null; result=TestEnvironment(env.adjoin((Frame)matchresult),globals); if((result==KStream.theEmptyStream)){result=KStream.theEmptyStream;} else if(result.isSingletonStream()){if((result!=Globals.FALSE)){result=matchresult;} else {result=KStream.theEmptyStream;}} else {result=result.flatmap(new GenericInternalFunction(this,2,new object[]{matchresult}));} return result;}}
        public Flowable TestEnvironment(Environment env,Globals globals)
        {return TestHeadMatch(env,globals);}
        public Flowable BindMatch(Sexp exp,Frame cframe,Environment env,Globals globals)
        {cframe=cframe.addBinding(new Binding(CommonSymbols.ParenNew,exp)); return cframe;}
        /// <summary>
        /// Strips parentheses from the ParenNew value via RemoveParen and checks whether the head
        /// of that result has the NewForm(CallForm(...)) shape. The returned TRUE or FALSE is all
        /// that matters, because the bindings from this match are discarded.
        /// </summary>
        public Flowable TestHeadMatch(Environment env,Globals globals)
        {Sexp matchExp=env.lookupVariable(CommonSymbols.RemoveParen).apply(env.lookupVariable(CommonSymbols.ParenNew).crossCons(Compound.nil),null,globals).getHead(); Flowable matchresult=null; Frame bindings=PairFrame.nil; if((MatchFunctor(matchExp,bindings,env,globals)!=KStream.theEmptyStream)){return Globals.TRUE;} else {matchresult=PairFrame.nil; return Globals.FALSE;}}
        /// <summary>
        /// wfeFunctorCheckExpression returns the expression only when its functor is NewForm, and
        /// null otherwise. The operands are then the cdr.
        /// </summary>
        public Flowable MatchFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
        {if((exp=(WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)CommonSymbols.NewForm)))!=null){return MatchSingleFunctor(((Compound)exp).cdr,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        /// <summary>
        /// NewForm must carry exactly one operand. For example, new(a) passes but new(a b) fails.
        /// </summary>
        public Flowable MatchSingleFunctor(Compound exp,Frame cframe,Environment env,Globals globals)
        {if(((exp!=Compound.nil)&&(exp.cdr==Compound.nil))){return MatchNestedFunctor(exp.car,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        public Flowable MatchNestedFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
        {if((exp=(WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)CommonSymbols.CallForm)))!=null){return MatchFunctorTail(((Compound)exp).cdr,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        /// <summary>
        /// Binds the first CallForm operand to Type and the remainder to Rest. A CallForm with no
        /// operands fails.
        /// </summary>
        public Flowable MatchFunctorTail(Compound exp,Frame cframe,Environment env,Globals globals)
        {if((exp!=Compound.nil)){cframe=cframe.addBinding(new Binding(CommonSymbols.Type,exp.car)); exp=exp.cdr;} else {return KStream.theEmptyStream;} return BindFunctorSegment(exp,exp,cframe,env,globals);}
        public Flowable BindFunctorSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
        {cframe=cframe.addBinding(new Binding(CommonSymbols.Rest,new SegmentAtom(exp,Compound.nil))); return cframe;}
        /// <summary>
        /// Same NewForm(CallForm(type, rest...)) shape as MatchFunctor, but used to produce the
        /// frame in EvaluateFirst instead of a yes/no test.
        /// </summary>
        public Flowable MatchFunctorHead(Sexp exp,Frame cframe,Environment env,Globals globals)
        {if((exp=(WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)CommonSymbols.NewForm)))!=null){return MatchSingleHead(((Compound)exp).cdr,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        public Flowable MatchSingleHead(Compound exp,Frame cframe,Environment env,Globals globals)
        {if(((exp!=Compound.nil)&&(exp.cdr==Compound.nil))){return MatchNestedHead(exp.car,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        public Flowable MatchNestedHead(Sexp exp,Frame cframe,Environment env,Globals globals)
        {if((exp=(WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)CommonSymbols.CallForm)))!=null){return MatchHeadTail(((Compound)exp).cdr,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        public Flowable MatchHeadTail(Compound exp,Frame cframe,Environment env,Globals globals)
        {if((exp!=Compound.nil)){cframe=cframe.addBinding(new Binding(CommonSymbols.Type,exp.car)); exp=exp.cdr;} else {return KStream.theEmptyStream;} return BindHeadSegment(exp,exp,cframe,env,globals);}
        public Flowable BindHeadSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
        {cframe=cframe.addBinding(new Binding(CommonSymbols.Rest,new SegmentAtom(exp,Compound.nil))); return cframe;}
        /// <summary>
        /// Runs as a sequence of side effects. First TypeExp is resolved, then a fresh variable
        /// name is obtained from GetNewVar and stored as NewVarName. forceAllSolutions on each step
        /// makes these definitions happen before later lookups read them.
        /// </summary>
        public Flowable ProcessDefinition(Environment env,Globals globals)
        {((Sexp)env.defineVariable(CommonSymbols.TypeExp,ResolveDefinition(env,globals))).forceAllSolutions(); Compound newVarArgs=PhpSymbolTable.z135251; if(newVarArgs==null){newVarArgs=new Compound(PhpSymbolTable.m35250,Compound.nil); PhpSymbolTable.z135251=newVarArgs;} ((Sexp)env.defineVariable(CommonSymbols.NewVarName,MUtils.the_sexecuting(CommonSymbols.NameSymbol,env.lookupVariable(CommonSymbols.GetNewVar).apply(newVarArgs,null,globals)))).forceAllSolutions(); (MUtils.the_sexecuting(CommonSymbols.AddPreStats,env.lookupVariable(CommonSymbols.StatementsControl))).apply(env.lookupVariable(CommonSymbols.FieldsDeclForm).apply(env.lookupVariable(CommonSymbols.InsideFunction).flatmap(new ifinternalfunction(2406,2405,this,env,globals)).flatmap(new ifinternalfunction(2408,2407,this,env,globals)).crossAppend(env.lookupVariable(CommonSymbols.TypeExp).crossCons(env.lookupVariable(CommonSymbols.FieldDeclForm).apply(env.lookupVariable(CommonSymbols.NewVarName).crossCons(env.lookupVariable(CommonSymbols.NewExp).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil))),null,globals).crossCons(Compound.nil),null,globals).forceAllSolutions(); return env.lookupVariable(CommonSymbols.DotForm).apply(env.lookupVariable(CommonSymbols.IdForm).apply(env.lookupVariable(CommonSymbols.NewVarName).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(CommonSymbols.LeftSide).crossCons(Compound.nil)),null,globals);}
        /// <summary>
        /// If the parenthesis-stripped NewExp has the NewForm(CallForm(type, ...)) shape, the bound
        /// Type is returned. Otherwise BindAlternative binds the whole stripped expression to Exp,
        /// and that is returned.
        /// </summary>
        public Flowable ResolveDefinition(Environment env,Globals globals)
        {Sexp matchExp=env.lookupVariable(CommonSymbols.RemoveParen).apply(env.lookupVariable(CommonSymbols.NewExp).crossCons(Compound.nil),null,globals).getHead(); Flowable matchresult=null; Frame bindings=PairFrame.nil; if((matchresult=MatchPrimary(matchExp,bindings,env,globals))!=KStream.theEmptyStream){env=env.adjoin((Frame)matchresult.getHead()); return env.lookupVariable(CommonSymbols.Type);} else if((matchresult=BindAlternative(matchExp,PairFrame.nil,env,globals))!=KStream.theEmptyStream){env=env.adjoin((Frame)matchresult.getHead()); return env.lookupVariable(CommonSymbols.Exp);} return Globals.FALSE;}
        public Flowable BindAlternative(Sexp expr,Frame cframe,Environment env,Globals globals)
        {cframe=cframe.addBinding(new Binding(CommonSymbols.Exp,expr)); return cframe;}
        public Flowable MatchPrimary(Sexp exp,Frame cframe,Environment env,Globals globals)
        {if((exp=(WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)CommonSymbols.NewForm)))!=null){return MatchPrimarySingle(((Compound)exp).cdr,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        public Flowable MatchPrimarySingle(Compound exp,Frame cframe,Environment env,Globals globals)
        {if(((exp!=Compound.nil)&&(exp.cdr==Compound.nil))){return MatchPrimaryFunctor(exp.car,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        public Flowable MatchPrimaryFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
        {if((exp=(WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)CommonSymbols.CallForm)))!=null){return MatchPrimaryTail(((Compound)exp).cdr,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        public Flowable MatchPrimaryTail(Compound exp,Frame cframe,Environment env,Globals globals)
        {if((exp!=Compound.nil)){cframe=cframe.addBinding(new Binding(CommonSymbols.Type,exp.car)); exp=exp.cdr;} else {return KStream.theEmptyStream;} return BindPrimarySegment(exp,exp,cframe,env,globals);}
        public Flowable BindPrimarySegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
        {cframe=cframe.addBinding(new Binding(CommonSymbols.Rest,new SegmentAtom(exp,Compound.nil))); return cframe;}
        /// <summary>
        /// Rule 1 accepts exactly one argument and binds it to Exp. For example, (e) passes, while
        /// () or (e f) give the empty stream.
        /// </summary>
        public Flowable BindFirstOperand(Compound exp,Environment env,Globals globals)
        {Frame cframe=PairFrame.nil; if((exp!=Compound.nil)&&(exp.cdr==Compound.nil)){cframe=cframe.addBinding(new Binding(CommonSymbols.Exp,exp.car));return cframe;} else {return KStream.theEmptyStream;}}
        public Flowable ReduceFirst(Environment env,Globals globals)
        {return ReduceResult(env,globals);}
        /// <summary>
        /// A ParenForm with a single operand is unwrapped by applying RemoveParen to that operand.
        /// Any other shape returns the Exp value unchanged.
        /// </summary>
        public Flowable ReduceResult(Environment env,Globals globals)
        {Sexp matchExp=env.lookupVariable(CommonSymbols.Exp).getHead(); Flowable matchresult=null; Frame bindings=PairFrame.nil; if((matchresult=MatchReduction(matchExp,bindings,env,globals))!=KStream.theEmptyStream){env=env.adjoin((Frame)matchresult.getHead()); return env.lookupVariable(CommonSymbols.RemoveParen).apply(env.lookupVariable(CommonSymbols.XSymbol).crossCons(Compound.nil),null,globals);} else
        {matchresult=PairFrame.nil; env=env.adjoin((Frame)matchresult.getHead()); return env.lookupVariable(CommonSymbols.Exp);}}
        public Flowable MatchReduction(Sexp exp,Frame cframe,Environment env,Globals globals)
        {if((exp=(WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)CommonSymbols.ParenForm)))!=null){return BindReduction(((Compound)exp).cdr,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        /// <summary>
        /// Requires exactly one operand inside ParenForm, so that operand is bound to XSymbol. A
        /// ParenForm with zero or several operands fails.
        /// </summary>
        public Flowable BindReduction(Compound exp,Frame cframe,Environment env,Globals globals)
        {if(((exp!=Compound.nil)&&(exp.cdr==Compound.nil))){cframe=cframe.addBinding(new Binding(CommonSymbols.XSymbol,exp.car));return cframe;} else {return KStream.theEmptyStream;}}
        /// <summary>
        /// Rule 0 pattern: the first argument must be an operator expression, and callback 0 then
        /// requires exactly two more arguments.
        /// </summary>
        public Flowable EvaluateArguments(Compound exp,Environment env,Globals globals)
        {Frame cframe=PairFrame.nil; if((exp!=Compound.nil)){return CheckArgument(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,0,new object[]{exp.cdr, env, globals}));} else {return KStream.theEmptyStream;}}
        /// <summary>
        /// Length must be exactly 2. For example, (a b) binds A=a and B=b, while (a) or (a b c)
        /// return the empty stream.
        /// </summary>
        public Flowable BindTwoArguments(Compound exp,Frame cframe,Environment env,Globals globals)
        {if((exp.Length()==2)){cframe=cframe.addBinding(new Binding(CommonSymbols.A,exp.car)); exp=exp.cdr; cframe=cframe.addBinding(new Binding(CommonSymbols.B,exp.car)); exp=exp.cdr; return cframe;} else {return KStream.theEmptyStream;}}
        public Flowable CheckArgument(Sexp exp,Frame cframe,Environment env,Globals globals)
        {if((exp=(WfeHelper.wfeCheckExpression(exp)))!=null){return MatchArgumentType((Compound)exp,cframe,env,globals);} else {return KStream.theEmptyStream;}}
        /// <summary>
        /// Binds the operator head to Op and the rest of that expression to Section0. A head that
        /// fails isType, or an empty list, rejects the argument.
        /// </summary>
        public Flowable MatchArgumentType(Compound exp,Frame cframe,Environment env,Globals globals)
        {if((exp!=Compound.nil)){if(AMHelper.isType(CommonSymbols.VjSingleLineOperator,exp.car,env,globals)){cframe=cframe.addBinding(new Binding(CommonSymbols.Op,exp.car));} else {return KStream.theEmptyStream;} exp=exp.cdr;} else {return KStream.theEmptyStream;} return BindArgumentSegment(exp,exp,cframe,env,globals);}
        public Flowable BindArgumentSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
        {cframe=cframe.addBinding(new Binding(CommonSymbols.Section0,new SegmentAtom(exp,Compound.nil))); return cframe;}
        /// <summary>
        /// Applies Op to the Section0 items and wraps the result in ParenForm, then builds
        /// QuestionForm with A and B. For arguments ((op p q) a b) this gives
        /// QuestionForm(ParenForm(op applied to p q), a, b).
        /// </summary>
        public Flowable BuildArgumentResult(Environment env,Globals globals)
        {return env.lookupVariable(CommonSymbols.QuestionForm).apply(env.lookupVariable(CommonSymbols.ParenForm).apply(env.lookupVariable(CommonSymbols.Op).apply(env.lookupVariable(CommonSymbols.Section0).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(CommonSymbols.A).crossCons(env.lookupVariable(CommonSymbols.B).crossCons(Compound.nil))),null,globals);}
        /// <summary>
        /// Selects which of the four rules apply and call use. Only ids 0 to 3 produce a result.
        /// </summary>
        private int closureid=0;
        public MatchClosure(int cid,Environment env,Globals globals):base(env)
        {closureid=cid;}
        /// <summary>
        /// Returns the result for the first match frame. When exp is CallXOperator, it instead
        /// returns a stream covering every match frame, built through callbacks 1, 8 and 11.
        /// </summary>
        public override Flowable apply(Compound args,Flowable exp,Globals globals)
        {Flowable result=null; Flowable matchresults=null;
        switch(closureid){case 3:
            matchresults=EvaluateBody(args,env,globals); if(matchresults!=KStream.theEmptyStream){if(exp!=CommonSymbols.CallXOperator){result=BuildPairResult(env.adjoin((Frame)matchresults.getHead()),globals);} else {result=matchresults.flatmap(new GenericInternalFunction(this,11,new object[]{globals}));}} break;
        case 2:
            matchresults=MatchPairs(args,env,globals); if(matchresults!=KStream.theEmptyStream){if(exp!=CommonSymbols.CallXOperator){result=ProcessDefinition(env.adjoin((Frame)matchresults.getHead()),globals);} else {result=matchresults.flatmap(new GenericInternalFunction(this,8,new object[]{globals}));}} break;
        case 1:
            // Rule 1 ignores CallXOperator and always rewrites using the first frame only.
            matchresults=BindFirstOperand(args,env,globals); if(matchresults!=KStream.theEmptyStream){result=ReduceFirst(env.adjoin((Frame)matchresults.getHead()),globals);} break;
        case 0:
            matchresults=EvaluateArguments(args,env,globals); if(matchresults!=KStream.theEmptyStream){if(exp!=CommonSymbols.CallXOperator){result=BuildArgumentResult(env.adjoin((Frame)matchresults.getHead()),globals);} else {result=matchresults.flatmap(new GenericInternalFunction(this,1,new object[]{globals}));}} break;
        }
        // A failed match yields the empty stream under CallXOperator, returns exp itself when exp
        // is a symbol, and otherwise throws OutOfTheLanguageException. An id outside 0 to 3 leaves
        // matchresults null, so it skips this and returns null.
        if(matchresults==KStream.theEmptyStream){if((exp==CommonSymbols.CallXOperator)){result=KStream.theEmptyStream;} else {if(exp is SymbolAtom){result=exp;} else {throw new OutOfTheLanguageException(exp);}}} return result;
        }
        /// <summary>
        /// Callback dispatcher for the numbered functions and promises. state holds the values
        /// captured when the callback was created, and arg is the frame or value being streamed
        /// through.
        /// </summary>
        public override Flowable call(int label,object[] state,Sexp arg){Flowable result=null; switch (label){
            case 0: result=BindTwoArguments((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
            // The adjoined environment goes through the static InternalFunction.addjoinresult and
            // is read back immediately. Labels 8 and 11 follow the same pattern.
            case 1: InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead()); result=BuildArgumentResult(InternalFunction.addjoinresult,(Globals)state[0]); break;
            // Filters one value of a multi-valued head test, passing the saved frame through
            // unless the value is FALSE. Label 5 does the same for the guard in label 6.
            case 2: if((Flowable)arg!=Globals.FALSE){result=(Flowable)state[0];} else {return KStream.theEmptyStream;} break;
            case 3: result=EvaluateMatchResult((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]); break;
            case 4: result=BindItem((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
            case 5: if((Flowable)arg!=Globals.FALSE){result=(Flowable)state[0];} else {return KStream.theEmptyStream;} break;
            // Mirrors ApplyMatchResult for the TargetLanguage guard. A single non-FALSE value
            // returns the frame directly, FALSE drops it, and multiple values are filtered through
            // label 5.
            case 6: Flowable lenExp=null; lenExp=BuildNegatedResult(((Environment)state[0]).adjoin((Frame)arg),(Globals)state[1]); if((lenExp==KStream.theEmptyStream)){result=KStream.theEmptyStream;} else if(lenExp.isSingletonStream()){if((lenExp!=Globals.FALSE)){return(Flowable)arg;} else {result=KStream.theEmptyStream;}} else {result=lenExp.flatmap(new GenericInternalFunction(this,5,new object[]{arg}));} break;
            case 7: result=BindSingleTail((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
            case 8: InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead()); result=ProcessDefinition(InternalFunction.addjoinresult,(Globals)state[0]); break;
            case 9: result=BindOperand((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
            case 10: result=BindSingleOperand((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
            case 11: InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead()); result=BuildPairResult(InternalFunction.addjoinresult,(Globals)state[0]); break;
        }return result;
        }
    }
 }
