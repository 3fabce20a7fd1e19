/*
 * A closure atom whose apply method serves four entry forms, chosen by closureid. The forms are a
 * four-argument form tested against a literal type, a one-argument scope form that derives and
 * records operand types, a no-argument call that asks LeftSide for its expression type, and a
 * one-argument form that rewrites LeftSide and RightSide into a ShiftRight-based assignment. Each
 * form first matches its argument list into a Frame, adjoins it to the inherited env, and runs a
 * helper that reads LeftSide, RightSide and other bindings by symbol. Conditional steps are
 * chained as streams: GenericInternalFunction re-enters call with a label, and ifinternalfunction
 * re-enters ifmethod with one of two case numbers. Steps needed only for their effect on env are
 * driven with forceAllSolutions.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using static Zenletia.Kablok.Runtime.matcher.WfeHelper;
using static Zenletia.Kablok.Runtime.matcher.AMHelper;
using static Zenletia.Kablok.Runtime.matcher.MUtils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Globals = Zenletia.Kablok.Runtime.evaluator.Globals;
using Sexp = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq{
    [Serializable]
    public class ConditionalClosure2:ClosureAtom{
        /// <summary>
        /// cid becomes closureid, which decides in apply which argument pattern and which helper
        /// are used.
        /// </summary>
        public ConditionalClosure2(int cid, Environment env, Globals globals):base(env){closureid = cid;}

        /// <summary>
        /// Selector for apply: 0 is the four-argument guarded form, 1 the scope typed form, 2 the
        /// empty call and 3 the single-argument guard. The constructor overwrites it, so the 0
        /// initializer holds only until the constructor body runs.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// Continuation target for ifinternalfunction. Each case number is a branch named when an
        /// ifinternalfunction is built in this class, and the case returns the flowable for that
        /// branch. The pairs are 990/989 from EvaluateGuard, 988/987 from case 989, and 984/983 and
        /// 986/985 from EvaluateGuardedForm.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals){
            Flowable result = null;
            switch(label){
                
                // Second test of the guard chain. It compares LeftTypeDashed, which EvaluateGuard
                // defined, with the value of IntegerTypeSymbol called with no arguments, and
                // continues in 988 or 987.
                case 989:{
                    result = ((env.lookupVariable(SymbolCatalog.EqualPredicateSymbol))
                        .apply((env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol))
                            .crossCons((
                                (env.lookupVariable(SymbolCatalog.IntegerTypeSymbol))
                                    .apply(Compound.nil, null, globals))
                                    .crossCons(Compound.nil)), null, globals))
                        .flatmap(new ifinternalfunction(988, 987, this , env, globals));
                break;}
                 
                
                // ExpandCondition writes a warning before it builds its expression.
                case 990:{
                    result = ExpandCondition(env, globals);
                break;}
                 
                
                // Builds ArrowToken applied to one argument, Assign(LeftSide,
                // ShiftRightOperator(LeftSide, RightSide)). With LeftSide a and RightSide b, this
                // is an Assign of a to a ShiftRightOperator b, wrapped by ArrowToken.
                case 987:{
                    result = (env.lookupVariable(SymbolCatalog.ArrowTokenSymbol))
                        .apply((env.lookupVariable(SymbolCatalog.AssignOperatorSymbol))
                            .apply((env.lookupVariable(SymbolCatalog.LeftSideSymbol))
                                .crossCons(
                                    (env.lookupVariable(SymbolCatalog.ShiftRightOperatorSymbol))
                                        .apply((env.lookupVariable(SymbolCatalog.LeftSideSymbol))
                                            .crossCons(
                                                (env.lookupVariable(SymbolCatalog.RightSideSymbol))
                                                    .crossCons(Compound.nil)), null, globals)
                                        .crossCons(Compound.nil)), null, globals)
                            .crossCons(Compound.nil), null, globals);
                break;}
                 
                
                // Builds PercentShiftRightAssign with two arguments, ArrowToken(LeftSide) and
                // ForceType(IntegerType(), RightSide). The right operand goes through ForceType
                // with the integer type, while the left side goes through ArrowToken.
                case 988:{
                    result = (env.lookupVariable(SymbolCatalog.PercentShiftRightAssignSymbol))
                        .apply((env.lookupVariable(SymbolCatalog.ArrowTokenSymbol))
                            .apply((env.lookupVariable(SymbolCatalog.LeftSideSymbol))
                                .crossCons(Compound.nil), null, globals)
                            .crossCons(
                                (env.lookupVariable(SymbolCatalog.ForceTypeSymbol))
                                    .apply((env.lookupVariable(SymbolCatalog.IntegerTypeSymbol))
                                        .apply(Compound.nil, null, globals)
                                        .crossCons(
                                            (env.lookupVariable(SymbolCatalog.RightSideSymbol))
                                                .crossCons(Compound.nil)), null, globals)
                                    .crossCons(Compound.nil)), null, globals);
                break;}
                 
                
                // 985 is one branch of the second stage in EvaluateGuardedForm; it yields TRUE
                // without touching env.
                case 985:{
                    result = Globals.TRUE;
                break;}
                 
                
                // 986 sends JointSymbol to the OpType binding with AddType as its only argument.
                // Both bindings come from MatchFourArgFrame.
                case 986:{
                    result = the_sexecuting(SymbolCatalog.JointSymbol, (env.lookupVariable(SymbolCatalog.OpTypeSymbol)))
                        .apply((env.lookupVariable(SymbolCatalog.AddTypeSymbol))
                            .crossCons(Compound.nil), null, globals);
                break;}
                 
                
                // 983 and 984 map the CheckTrueBranch result to a fixed TRUE or FALSE, which the
                // second ifinternalfunction in EvaluateGuardedForm then branches on.
                case 983:{
                    result = Globals.TRUE;
                break;}
                 
                
                case 984:{
                    result = Globals.FALSE;
                break;}
                 
            }
            return result;
        }

        /// <summary>
        /// Body for closureid 3. It defines LeftTypeDashed and RightType as GetType of LeftSide and
        /// RightSide, then tests whether LeftTypeDashed equals StringOperator(). That result passes
        /// through call label 1 (ReduceWhenFalse), which on FALSE tests RightType the same way. So
        /// the value reaching ifinternalfunction is non-FALSE when either side's type equals
        /// StringOperator(), and it continues in ifmethod 990 or 989.
        /// </summary>
        public Flowable EvaluateGuard(Environment env, Globals globals){
            ((Sexp)env.defineVariable(SymbolCatalog.LeftTypeDashedSymbol, ((env.lookupVariable(SymbolCatalog.GetTypeSymbol))
                    .apply((env.lookupVariable(SymbolCatalog.LeftSideSymbol))
                        .crossCons(Compound.nil), null, globals))))
                .forceAllSolutions();
            ((Sexp)env.defineVariable(SymbolCatalog.RightTypeSymbol, ((env.lookupVariable(SymbolCatalog.GetTypeSymbol))
                    .apply((env.lookupVariable(SymbolCatalog.RightSideSymbol))
                        .crossCons(Compound.nil), null, globals))))
                .forceAllSolutions();
            // RightType must already be defined at this point, because it is read only later,
            // inside ReduceWhenFalse, once the left test yields FALSE. Example: left type integer
            // and right type string. The left test gives FALSE, the right test gives a non-FALSE
            // value, and that value reaches ifinternalfunction.
            return ((env.lookupVariable(SymbolCatalog.EqualPredicateSymbol))
                .apply((env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol))
                    .crossCons(
                        ((env.lookupVariable(SymbolCatalog.StringOperatorSymbol))
                            .apply(Compound.nil, null, globals))
                            .crossCons(Compound.nil)), null, globals))
                .flatmap(new 
                    GenericInternalFunction(this
                        , 1, new object[]{env, globals}))
                .flatmap(new ifinternalfunction(990, 989, this , env, globals));
        }
         

        /// <summary>
        /// Label 1 continuation. A symbolic condition cannot be decided, so it raises
        /// UnknownErrorException. FALSE starts the RightType test, whose result goes through label
        /// 0. Any other value passes through unchanged, so the right test is skipped once the left
        /// one holds.
        /// </summary>
        public Flowable ReduceWhenFalse(Sexp arg, Environment env, Globals globals){
            if((arg.symbolicP()))throw new UnknownErrorException("Condition not reducible to constant");
            if((arg==Globals.FALSE)){ return ((env.lookupVariable(SymbolCatalog.EqualPredicateSymbol))
                .apply((env.lookupVariable(SymbolCatalog.RightTypeSymbol))
                    .crossCons(
                        ((env.lookupVariable(SymbolCatalog.StringOperatorSymbol))
                            .apply(Compound.nil, null, globals))
                            .crossCons(Compound.nil)), null, globals))
                .flatmap(new 
                    GenericInternalFunction(this
                        , 0, new object[]{env, globals}));
            }else{ return arg;}
        }
         
        /// <summary>
        /// Label 0 continuation and last step of the either-side test. Like ReduceWhenFalse, it
        /// raises on a symbolic value; otherwise it returns arg as it is, FALSE included.
        /// </summary>
        public Flowable ReduceConstantCondition(Sexp arg, Environment env, Globals globals){
            if((arg.symbolicP()))throw new UnknownErrorException("Condition not reducible to constant");
            if((arg==Globals.FALSE)){ return Globals.FALSE;}
            else{ return arg;}
        }
         

        /// <summary>
        /// Branch 990. As an effect forced with forceAllSolutions, it first sends AddPreStats to
        /// StatementsControl with a PrintWarning built from LogmMemberNotSup,
        /// PhpLiterals.BitwiseStringError and PhpLiterals.ShiftRightOperator. It then returns the
        /// rewritten expression.
        /// </summary>
        public Flowable ExpandCondition(Environment env, Globals globals){
            (the_sexecuting(SymbolCatalog.AddPreStatsSymbol, (env.lookupVariable(SymbolCatalog.StatementsControlSymbol))))
                .apply((env.lookupVariable(SymbolCatalog.PrintWarningSymbol))
                    .apply((env.lookupVariable(SymbolCatalog.LogmMemberNotSupSymbol))
                        .crossCons(
                            (PhpLiterals.BitwiseStringError)
                                .crossCons(
                                    (PhpLiterals.ShiftRightOperator)
                                        .crossCons(Compound.nil))), null, globals)
                    .crossCons(Compound.nil), null, globals)
                .forceAllSolutions();
            // The result is PercentAssign(ArrowToken(LeftSide), ShiftRight(ArrowToken(LeftSide),
            // ArrowToken(RightSide))). Unlike branch 987, every operand is wrapped in ArrowToken,
            // and the shift uses ShiftRightSymbol rather than ShiftRightOperatorSymbol.
            return (env.lookupVariable(SymbolCatalog.PercentAssignSymbol))
                .apply((env.lookupVariable(SymbolCatalog.ArrowTokenSymbol))
                    .apply((env.lookupVariable(SymbolCatalog.LeftSideSymbol))
                        .crossCons(Compound.nil), null, globals)
                    .crossCons(
                        (env.lookupVariable(SymbolCatalog.ShiftRightSymbol))
                            .apply((env.lookupVariable(SymbolCatalog.ArrowTokenSymbol))
                                .apply((env.lookupVariable(SymbolCatalog.LeftSideSymbol))
                                    .crossCons(Compound.nil), null, globals)
                                .crossCons(
                                    (env.lookupVariable(SymbolCatalog.ArrowTokenSymbol))
                                        .apply((env.lookupVariable(SymbolCatalog.RightSideSymbol))
                                            .crossCons(Compound.nil), null, globals)
                                        .crossCons(Compound.nil)), null, globals)
                            .crossCons(Compound.nil)), null, globals);
        }
         
        /// <summary>
        /// Body for closureid 2. It sends GetExpTypeSymbol to the LeftSide value and applies the
        /// result to an empty argument list.
        /// </summary>
        public Flowable EvaluateEmptyCall(Environment env, Globals globals){
            return the_sexecuting(SymbolCatalog.GetExpTypeSymbol, (env.lookupVariable(SymbolCatalog.LeftSideSymbol)))
                .apply(Compound.nil, null, globals);
        }
         
        /// <summary>
        /// Pattern for closureid 1. It succeeds only with exactly one argument whose type, per
        /// isType, is ScopeSymbol, and binds that argument as Sco. An empty list, two or more
        /// arguments, or a non-scope argument give the empty stream, which apply treats as no
        /// match.
        /// </summary>
        public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals){
            Frame frame = PairFrame.nil;
            if((exp != Compound.nil) && (exp.cdr == Compound.nil)){
                if(isType(SymbolCatalog.ScopeSymbol, exp.car, env, globals)){
                    frame = ((frame)
                        .addBinding(new Binding(SymbolCatalog.ScoSymbol
                            , (Flowable)(exp.car))));
                }else{ return KStream.theEmptyStream;}
                return frame;
            }else{ return KStream.theEmptyStream;}
        }
        
        /// <summary>
        /// Body for closureid 1. It computes Op1Type and Op2Type with ToTypeStar on LeftSide and
        /// RightSide under the Sco scope, and after each one defines a Tmp variant reduced by
        /// SelectSecondBranch or SelectBranch. The order matters, because each Select helper reads
        /// the Op type defined just before it.
        /// </summary>
        public Flowable ExpandTypedForm(Environment env, Globals globals){
            (((Sexp)env.defineVariable(SymbolCatalog.Op1TypeSymbol, ((env.lookupVariable(SymbolCatalog.ToTypeStarSymbol))
                    .apply((env.lookupVariable(SymbolCatalog.LeftSideSymbol))
                        .crossCons(
                            (env.lookupVariable(SymbolCatalog.ScoSymbol))
                                .crossCons(Compound.nil)), null, globals)))))
                .forceAllSolutions();
            (((Sexp)env.defineVariable(SymbolCatalog.TmpOp1TypeSymbol, (SelectSecondBranch(env, globals)))))
                .forceAllSolutions();
            (((Sexp)env.defineVariable(SymbolCatalog.Op2TypeSymbol, ((env.lookupVariable(SymbolCatalog.ToTypeStarSymbol))
                    .apply((env.lookupVariable(SymbolCatalog.RightSideSymbol))
                        .crossCons(
                            (env.lookupVariable(SymbolCatalog.ScoSymbol))
                                .crossCons(Compound.nil)), null, globals)))))
                .forceAllSolutions();
            (((Sexp)env.defineVariable(SymbolCatalog.TmpOp2TypeSymbol, (SelectBranch(env, globals)))))
                .forceAllSolutions();
            // MyType holds the IntegerKeyword() value, which is joined into Op1Type below and is
            // also the method's result.
            env.setVariable(SymbolCatalog.MyTypeSymbol, ((env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol))
                .apply(Compound.nil, null, globals)))
                .forceAllSolutions();
            
            // Sends JointSymbol to Op1Type with one argument, Deref on MyType called with no
            // arguments. UpdateOper is then applied twice, with (Sco, LeftSide, Op1Type,
            // IntegerKeyword()) and with (Sco, RightSide, Op2Type, IntegerKeyword()). All three
            // calls are forced because only their effects are used.
            the_sexecuting(SymbolCatalog.JointSymbol, (env.lookupVariable(SymbolCatalog.Op1TypeSymbol)))
                .apply((the_sexecuting(SymbolCatalog.DerefSymbol, (env.lookupVariable(SymbolCatalog.MyTypeSymbol))))
                    .apply(Compound.nil, null, globals)
                        .crossCons(Compound.nil), null, globals)
                            .forceAllSolutions();
            (env.lookupVariable(SymbolCatalog.UpdateOperSymbol))
                .apply((env.lookupVariable(SymbolCatalog.ScoSymbol))
                    .crossCons(
                        (env.lookupVariable(SymbolCatalog.LeftSideSymbol))
                            .crossCons(
                                (env.lookupVariable(SymbolCatalog.Op1TypeSymbol))
                                    .crossCons(
                                        (env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol))
                                            .apply(Compound.nil, null, globals)
                                                .crossCons(Compound.nil)))), null, globals)
                                                    .forceAllSolutions();
            (env.lookupVariable(SymbolCatalog.UpdateOperSymbol))
                .apply((env.lookupVariable(SymbolCatalog.ScoSymbol))
                    .crossCons(
                        (env.lookupVariable(SymbolCatalog.RightSideSymbol))
                            .crossCons(
                                (env.lookupVariable(SymbolCatalog.Op2TypeSymbol))
                                    .crossCons(
                                        (env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol))
                                            .apply(Compound.nil, null, globals)
                                                .crossCons(Compound.nil)))), null, globals)
                                                    .forceAllSolutions();
            return env.lookupVariable(SymbolCatalog.MyTypeSymbol);
        }

        /// <summary>
        /// Unwraps the head of Op2Type. When MatchFunctorHead accepts it as an ArrowOperatorSymbol
        /// form with exactly two arguments, the second argument Y is returned. Otherwise
        /// CaptureElseFrame binds the whole head as Z, and that is returned. Example: an arrow form
        /// with arguments p and q gives q, and a plain atom r gives r.
        /// </summary>
        public Flowable SelectBranch(Environment env, Globals globals){
            Sexp expr = env.lookupVariable(SymbolCatalog.Op2TypeSymbol).getHead();
            Flowable result = null;
            Frame cframe = PairFrame.nil;
            if ((result = MatchFunctorHead(expr, cframe, env, globals)) != KStream.theEmptyStream) { 
                // getHead takes the first frame of the match result, so the Y lookup sees its
                // bindings.
                env = env.adjoin((Frame)result.getHead());
                return env.lookupVariable(SymbolCatalog.YSymbol);
            } else if ((result = CaptureElseFrame(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) { 
                env = env.adjoin((Frame)result.getHead());
                return env.lookupVariable(SymbolCatalog.ZSymbol);
            } else {
                return Globals.FALSE;
            }
        }
         
        /// <summary>
        /// Fallback pattern that matches any expr: it adds a Z binding for expr to cframe and
        /// returns it.
        /// </summary>
        public Flowable CaptureElseFrame(Sexp expr, Frame cframe, Environment env, Globals globals){
            cframe = ((cframe)
                .addBinding(new Binding(SymbolCatalog.ZSymbol
                    , (Flowable)(expr))));
            return cframe;
        }
         
        /// <summary>
        /// Passes the argument list (cdr) of an ArrowOperatorSymbol form to MatchTwoArgFrame. A
        /// head that wfeFunctorCheckExpression rejects gives the empty stream.
        /// </summary>
        public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals){
            
            if ((exp = wfeFunctorCheckExpression(exp, ((Sexp) SymbolCatalog.ArrowOperatorSymbol))) != null){ 
                return MatchTwoArgFrame(((Compound)(exp)).cdr, cframe, env, globals);
            } else {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Binds X to the first and Y to the second element of a list of exactly two; any other
        /// length gives the empty stream. For (p q), X is p and Y is q, and SelectBranch uses only
        /// Y.
        /// </summary>
        public Flowable MatchTwoArgFrame(Compound exp, Frame cframe, Environment env, Globals globals){
            if((((((Compound)(exp))).Length())==(2))){
                cframe = ((cframe)
                    .addBinding(new Binding(SymbolCatalog.XSymbol
                        , (Flowable)(((Compound)(exp)).car))));
                exp = ((((Compound)(exp)).cdr));
                cframe = ((cframe)
                    .addBinding(new Binding(SymbolCatalog.YSymbol
                        , (Flowable)(((Compound)(exp)).car))));
                return cframe;
            }else{ return KStream.theEmptyStream;}
        }

        /// <summary>
        /// Same unwrapping as SelectBranch, applied to the head of Op1Type through the Alt helpers.
        /// The result becomes TmpOp1Type.
        /// </summary>
        public Flowable SelectSecondBranch(Environment env, Globals globals){
            Sexp expr = env.lookupVariable(SymbolCatalog.Op1TypeSymbol).getHead();
            Flowable result = null;
            Frame cframe = PairFrame.nil;
            if ((result = MatchAltFunctor(expr, cframe, env, globals)) != KStream.theEmptyStream) { 
                env = env.adjoin((Frame)result.getHead());
                return env.lookupVariable(SymbolCatalog.YSymbol);
            } else if ((result = CaptureAltFrame(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) { 
                env = env.adjoin((Frame)result.getHead());
                return env.lookupVariable(SymbolCatalog.ZSymbol);
            } else {
                return Globals.FALSE;
            }
        }

        /// <summary>
        /// Counterpart of CaptureElseFrame for SelectSecondBranch: it binds Z to the whole
        /// expression.
        /// </summary>
        public Flowable CaptureAltFrame(Sexp expr, Frame cframe, Environment env, Globals globals){
            cframe = ((cframe)
                .addBinding(new Binding(SymbolCatalog.ZSymbol
                    , (Flowable)(expr))));
            return cframe;
        }

        /// <summary>
        /// Counterpart of MatchFunctorHead for SelectSecondBranch, with the same
        /// ArrowOperatorSymbol check.
        /// </summary>
        public Flowable MatchAltFunctor(Sexp exp, Frame cframe, Environment env, Globals globals){
            
            if ((exp = wfeFunctorCheckExpression(exp, ((Sexp) SymbolCatalog.ArrowOperatorSymbol))) != null){ 
                return MatchTwoArgAltFrame(((Compound)(exp)).cdr, cframe, env, globals);
            } else {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Counterpart of MatchTwoArgFrame: for exactly two elements it binds X and Y in order, and
        /// otherwise gives the empty stream.
        /// </summary>
        public Flowable MatchTwoArgAltFrame(Compound exp, Frame cframe, Environment env, Globals globals){
            if((((((Compound)(exp))).Length())==(2))){
                cframe = ((cframe)
                    .addBinding(new Binding(SymbolCatalog.XSymbol
                        , (Flowable)(((Compound)(exp)).car))));
                exp = ((((Compound)(exp)).cdr));
                cframe = ((cframe)
                    .addBinding(new Binding(SymbolCatalog.YSymbol
                        , (Flowable)(((Compound)(exp)).car))));
                return cframe;
            }else{ return KStream.theEmptyStream;}
        }

        /// <summary>
        /// Pattern for closureid 0: exactly four arguments, bound in order to Sco, Oper, OpType and
        /// AddType. For (s o t a), Oper is o, OpType is t and AddType is a. Any other length is no
        /// match.
        /// </summary>
        public Flowable MatchFourArgFrame(Compound exp, Environment env, Globals globals){
            Frame frame = PairFrame.nil;
            if((((((Compound)(exp))).Length())==(4))){
                frame = ((frame)
                    .addBinding(new Binding(SymbolCatalog.ScoSymbol
                        , (Flowable)(((Compound)(exp)).car))));
                exp = ((((Compound)(exp)).cdr));
                frame = ((frame)
                    .addBinding(new Binding(SymbolCatalog.OperSymbol
                        , (Flowable)(((Compound)(exp)).car))));
                exp = ((((Compound)(exp)).cdr));
                frame = ((frame)
                    .addBinding(new Binding(SymbolCatalog.OpTypeSymbol
                        , (Flowable)(((Compound)(exp)).car))));
                exp = ((((Compound)(exp)).cdr));
                frame = ((frame)
                    .addBinding(new Binding(SymbolCatalog.AddTypeSymbol
                        , (Flowable)(((Compound)(exp)).car))));
                return frame;
            }else{ return KStream.theEmptyStream;}
        }
         
        /// <summary>
        /// Body for closureid 0, with two chained branch steps. The TRUE/FALSE from CheckTrueBranch
        /// feeds ifmethod 984/983, which returns a fixed FALSE or TRUE. That value feeds 986/985,
        /// where one branch joins AddType into OpType and the other just yields TRUE.
        /// </summary>
        public Flowable EvaluateGuardedForm(Environment env, Globals globals){
            return ((CheckTrueBranch(env, globals))
                .flatmap((InternalFunction)
                    (new ifinternalfunction(984, 983, this , env, globals))))
                .flatmap((InternalFunction)
                    (new ifinternalfunction(986, 985, this , env, globals)));
        }
         
        /// <summary>
        /// Gives TRUE when the head of Oper has type TLiteralSymbol per isType, and FALSE
        /// otherwise. The matched frame itself is discarded.
        /// </summary>
        public Flowable CheckTrueBranch(Environment env, Globals globals){
            Sexp expr = env.lookupVariable(SymbolCatalog.OperSymbol).getHead();
            Flowable result = null;
            if ((result = MatchTypeCheck(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) { 
                return Globals.TRUE;
            } else {
                return Globals.FALSE;
            }
        }
         
        /// <summary>
        /// Type-only pattern: it returns cframe unchanged, with no bindings added, when expr is a
        /// TLiteral, and the empty stream otherwise.
        /// </summary>
        public Flowable MatchTypeCheck(Sexp expr, Frame cframe, Environment env, Globals globals){
            if(!isType(SymbolCatalog.TLiteralSymbol, expr, env, globals))return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Continuation entry for GenericInternalFunction. state is the {env, globals} array built
        /// in EvaluateGuard and ReduceWhenFalse, and arg is the value flowing in. Label 1 handles
        /// the left-side string test and label 0 the right-side one.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg){
            Flowable result = null;
            switch(label){
                
                case 0:{
                    result = ReduceConstantCondition(arg, (Environment)state[0], (Globals)state[1]);
                break;}
                 
                
                case 1:{
                    result = ReduceWhenFalse(arg, (Environment)state[0], (Globals)state[1]);
                break;}
                 
            }
            return result;
        }
         
        /// <summary>
        /// Matches args with the pattern for closureid, adjoins the first frame of the match to env
        /// and runs the form's helper. Here env is the inherited member, not a parameter.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals){
            Flowable result = null;
            Flowable frame = null;
            switch(closureid){
                
                case 0: {
                    if ((frame = MatchFourArgFrame(args, env, globals)) != KStream.theEmptyStream) {
                        result = EvaluateGuardedForm(env.adjoin((Frame)frame.getHead()), globals);
                    }
                break;}
                 
                
                case 1: {
                    if ((frame = MatchTypedArgument(args, env, globals)) != KStream.theEmptyStream) {
                        result = ExpandTypedForm(env.adjoin((Frame)frame.getHead()), globals);
                    }
                break;}
                 
                
                // Only an empty argument list matches, with PairFrame.nil as the frame instead of
                // a built one. Any non-empty list is a failed match.
                case 2: {
                    if(args == Compound.nil){
                        frame = PairFrame.nil;
                        result = EvaluateEmptyCall(env.adjoin((Frame)frame.getHead()), globals);
                    }else{ frame = KStream.theEmptyStream;}
                break;}
                 
                
                // EvaluateGuard is reached only with exactly one argument, although it reads
                // LeftSide and RightSide rather than the Tl binding.
                case 3: {
                    if ((frame = BindSingleArgument(args, env, globals)) != KStream.theEmptyStream) {
                        result = EvaluateGuard(env.adjoin((Frame)frame.getHead()), globals);
                    }
                break;}
                 
            }
            // On a failed match, the outcome depends on exp. CallXOperatorSymbol gives the empty
            // stream, any other SymbolAtom is returned as it is, and anything else raises
            // OutOfTheLanguageException.
            if (frame == KStream.theEmptyStream) { 
                if (exp == SymbolCatalog.CallXOperatorSymbol){
                    result = KStream.theEmptyStream;
                } else if(exp is SymbolAtom) {
                    result = exp;
                } else {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return result;
        }

        /// <summary>
        /// Pattern for closureid 3: exactly one argument of any type, bound as Tl. Zero or several
        /// arguments give the empty stream.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals){
            Frame frame = PairFrame.nil;
            if((exp != Compound.nil) && (exp.cdr == Compound.nil)){
                frame = ((frame)
                    .addBinding(new Binding(SymbolCatalog.TlSymbol
                        , (Flowable)(exp.car))));
                return frame;
            }else{ return KStream.theEmptyStream;}
        }

    }

}
