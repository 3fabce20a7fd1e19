/*
 * Bodies and pattern matchers for three closure entry points that derive type information for a
 * conditional built from Conditional, TrueExpression and FalseExpression. Each body stores
 * intermediate results with defineVariable and forces them at once with forceAllSolutions, so
 * later lookups of those names see finished values; the order of the definitions therefore
 * matters. Branching is encoded as integer labels: a predicate such as IsHeadType returns
 * Globals.TRUE or FALSE, and flatmap with an ifinternalfunction built from this object and two
 * labels selects a branch whose value is one of the cases in ifmethod. Matchers return a Frame on
 * success and KStream.theEmptyStream on failure.
 */
using System;
namespace Zenletia.PHPCA.Closures6 {
    public partial class RuleClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        #region Closure if statements of the form P(e)T(s)F, ramifications where P is a predicate, T is the true branch, and F is the false one.
        /// <summary>
        /// Maps each branch label to that branch's value. The labels come in the pairs handed to
        /// ifinternalfunction in this file: 336/335 and 338/337 from ValidateExpression, 334/333
        /// from BuildAppendResult, 330/329 and 332/331 from ExecuteRule. A label outside 329–338
        /// leaves r__ null. The case notes below read the first label of each pair as the true
        /// branch, in the P(e)T(s)F form of the region comment.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.evaluator.streams.Flowable r__=null;
            switch(label) {
            case 337:
                // False branch of the second step in ValidateExpression: when the checks on the
                // two branch types do not both pass, TypeExpQuestion is applied to the list
                // (TrueExpression FalseExpression) instead of building an inheritance-based
                // result.
                r__ = env.lookupVariable(WellKnownSymbols.TypeExpQuestion).apply(env.lookupVariable(WellKnownSymbols.TrueExpression).crossCons(env.lookupVariable(WellKnownSymbols.FalseExpression).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            case 338:
                // Reached when the values of both TrueType and FalseType matched VjReference;
                // BuildAppendResult reads those two names, so it relies on ValidateExpression
                // having defined them first.
                r__ = BuildAppendResult(env, globals);
                break;
            case 335:
                // Short-circuit: if the TrueType check failed, FalseType is never checked and the
                // chain yields FALSE, which then selects label 337.
                r__ = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 336:
                // The TrueType check passed, so the combined result is whatever the FalseType
                // check gives, making the 336/335 pair a conjunction.
                r__ = IsTailType(env, globals);
                break;
            case 333:
                // Paired with 334 in BuildAppendResult: when StInherits(FalseTypeHandle,
                // TrueTypeHandle) does not hold, Result becomes the FalseType value.
                r__ = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(WellKnownSymbols.FalseType));
                break;
            case 334:
                // When StInherits holds, Result becomes the TrueType value.
                r__ = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(WellKnownSymbols.TrueType));
                break;
            case 331:
                // Paired with 332 after the negation by 330/329: a TLiteral head gives FALSE
                // there, so this branch yields TRUE and ComputeResult is skipped.
                r__ = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 332:
                // The head of Conditional is not a TLiteral, so ComputeResult joins its type with
                // BooleanTag.
                r__ = ComputeResult(env, globals);
                break;
            case 329:
                // Together with 330 this pair negates IsFirstArgType: FALSE in, TRUE out.
                r__ = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 330:
                // TRUE in, FALSE out.
                r__ = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            }
            return r__;} 
        /// <summary>
        /// Accepts exactly one argument (a non-nil list whose cdr is nil) that is the Csharp symbol
        /// itself or a typed expression wrapping it. An empty list, two or more arguments, or any
        /// other argument give theEmptyStream. For example, a one-element list holding Csharp
        /// matches, while (Csharp Csharp) fails on the cdr test. Success binds nothing, so the
        /// returned frame is PairFrame.nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe__=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp.cdr))==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
    // A bare symbol is compared directly; only when the argument answers typedExpressionp is its
    // inner expression compared, so getExpression is never reached for an untyped argument.
    if(!exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownSymbols.Csharp) &&
    (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownSymbols.Csharp)))
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    // No variables are captured, so the body runs in the closure environment extended by an empty
    // frame.
    return cframe__;
} return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; } 
        /// <summary>
        /// Defines Exptype from CalcType called with no arguments, then applies PercentQuestion to
        /// a three-element list of ForceType results: (DollarBoolean(), Conditional), (Exptype,
        /// TrueExpression) and (Exptype, FalseExpression), each pair putting the type before the
        /// expression. Exptype is forced before the list is built because the second and third
        /// ForceType calls look it up. Each nested crossCons chain ending in Compound.nil forms one
        /// argument list, so the order in the source is the argument order.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildResultList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(WellKnownSymbols.Exptype, env.lookupVariable(WellKnownSymbols.CalcType).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions(); return env.lookupVariable(WellKnownSymbols.PercentQuestion).apply(env.lookupVariable(WellKnownSymbols.ForceType).apply(env.lookupVariable(WellKnownSymbols.DollarBoolean).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(WellKnownSymbols.Conditional).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(WellKnownSymbols.ForceType).apply(env.lookupVariable(WellKnownSymbols.Exptype).crossCons(env.lookupVariable(WellKnownSymbols.TrueExpression).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(WellKnownSymbols.ForceType).apply(env.lookupVariable(WellKnownSymbols.Exptype).crossCons(env.lookupVariable(WellKnownSymbols.FalseExpression).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals); } 
        /// <summary>
        /// Computes TrueType and FalseType with GetType on the two branch expressions and forces
        /// both; IsHeadType, IsTailType and BuildAppendResult read those names, so both definitions
        /// must stay ahead of the predicate chain. The chain checks the TrueType value, then
        /// through labels 336/335 the FalseType value, then through 338/337 picks BuildAppendResult
        /// or TypeExpQuestion on the two expressions. Unlike ExecuteRule, the chain is returned
        /// without being forced.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ValidateExpression(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(WellKnownSymbols.TrueType, env.lookupVariable(WellKnownSymbols.GetType).apply(env.lookupVariable(WellKnownSymbols.TrueExpression).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions(); ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(WellKnownSymbols.FalseType, env.lookupVariable(WellKnownSymbols.GetType).apply(env.lookupVariable(WellKnownSymbols.FalseExpression).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions(); return IsHeadType(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(336, 335, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(338, 337, this, env, globals));} 
        /// <summary>
        /// Tests the first value that getHead yields from TrueType, not part of an expression:
        /// MatchHeadType checks it against VjReference. Any result other than theEmptyStream,
        /// including the empty frame returned on success, becomes Globals.TRUE; theEmptyStream
        /// becomes FALSE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IsHeadType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(WellKnownSymbols.TrueType)).getHead(); Zenletia.Kablok.Runtime.evaluator.streams.Flowable expr1__=null; Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe__=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; if((expr1__=MatchHeadType(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; else {
    expr1__=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
} } 
        /// <summary>
        /// Succeeds with the caller's frame unchanged, adding no bindings, when AMHelper.isType
        /// accepts expr as VjReference; otherwise returns theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if(!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(WellKnownSymbols.VjReference, expr, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe; } 
        /// <summary>
        /// Same test as IsHeadType, applied to the first value of FalseType; ValidateExpression
        /// reaches it only through label 336.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IsTailType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(WellKnownSymbols.FalseType)).getHead(); Zenletia.Kablok.Runtime.evaluator.streams.Flowable expr1__=null; Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe__=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; if((expr1__=MatchTailType(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; else {
    expr1__=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
} } 
        /// <summary>
        /// Same body as MatchHeadType: the VjReference check, returning cframe or theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if(!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(WellKnownSymbols.VjReference, expr, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe; } 
        /// <summary>
        /// Calls the GetHandle member on TrueType and FalseType through the_sexecuting with no
        /// arguments and stores the results as TrueTypeHandle and FalseTypeHandle. It then defines
        /// Result from StInherits with FalseTypeHandle first and TrueTypeHandle second; swapping
        /// them would ask the reverse question. The outcome selects the TrueType value (label 334)
        /// or the FalseType value (333). Result is forced when defined and returned by lookup.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildAppendResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(WellKnownSymbols.TrueTypeHandle, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(WellKnownSymbols.GetHandle, env.lookupVariable(WellKnownSymbols.TrueType)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions(); ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(WellKnownSymbols.FalseTypeHandle, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(WellKnownSymbols.GetHandle, env.lookupVariable(WellKnownSymbols.FalseType)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions(); ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(WellKnownSymbols.Result, env.lookupVariable(WellKnownSymbols.StInherits).apply(env.lookupVariable(WellKnownSymbols.FalseTypeHandle).crossCons(env.lookupVariable(WellKnownSymbols.TrueTypeHandle).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(334, 333, this, env, globals)))).forceAllSolutions(); return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(WellKnownSymbols.Result));} 
        /// <summary>
        /// Accepts exactly one argument that AMHelper.isType classifies as Scope and binds it to
        /// Sco in a fresh frame. An empty list, two or more arguments, or a non-Scope argument give
        /// theEmptyStream. ExecuteRule and ComputeResult read Sco from this binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe__=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp.cdr))==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
    // The frame returned by addBinding is kept in cframe__ and becomes the match result.
    if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(WellKnownSymbols.Scope, exp.car, env, globals))
        cframe__=cframe__.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.Sco, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
    else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe__;
} return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; } 
        /// <summary>
        /// Runs four steps in order. First, the TLiteral check on Conditional, negated by 330/329,
        /// runs ComputeResult only for a non-TLiteral head; its value is forced and discarded, so
        /// only what happens during that call counts. Second, TrueExptype and FalseExptype come
        /// from ToTypeMarker on each branch expression with Sco. Third, MyType is set to the Flat
        /// member of PlusTag applied to both dereferenced types. Fourth, Joint is applied to each
        /// branch type with the dereferenced MyType. Steps two to four read names defined by
        /// earlier steps, so their order must stay. MyType uses setVariable, unlike the other names
        /// here, and its value is returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { IsFirstArgType(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(330, 329, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(332, 331, this, env, globals)).forceAllSolutions();((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(WellKnownSymbols.TrueExptype, env.lookupVariable(WellKnownSymbols.ToTypeMarker).apply(env.lookupVariable(WellKnownSymbols.TrueExpression).crossCons(env.lookupVariable(WellKnownSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(WellKnownSymbols.FalseExptype, env.lookupVariable(WellKnownSymbols.ToTypeMarker).apply(env.lookupVariable(WellKnownSymbols.FalseExpression).crossCons(env.lookupVariable(WellKnownSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();env.setVariable(WellKnownSymbols.MyType, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(WellKnownSymbols.Flat, env.lookupVariable(WellKnownSymbols.PlusTag).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(WellKnownSymbols.Deref, env.lookupVariable(WellKnownSymbols.TrueExptype)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(WellKnownSymbols.Deref, env.lookupVariable(WellKnownSymbols.FalseExptype)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals)).forceAllSolutions();Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(WellKnownSymbols.Joint, env.lookupVariable(WellKnownSymbols.TrueExptype)).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(WellKnownSymbols.Deref, env.lookupVariable(WellKnownSymbols.MyType)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(WellKnownSymbols.Joint, env.lookupVariable(WellKnownSymbols.FalseExptype)).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(WellKnownSymbols.Deref, env.lookupVariable(WellKnownSymbols.MyType)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(WellKnownSymbols.MyType);} 
        /// <summary>
        /// Takes the first value of Conditional and returns TRUE when MatchFirstArgType accepts it
        /// as TLiteral, otherwise FALSE; ExecuteRule negates this result before branching.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IsFirstArgType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(WellKnownSymbols.Conditional)).getHead(); Zenletia.Kablok.Runtime.evaluator.streams.Flowable expr1__=null; Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe__=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; if((expr1__=MatchFirstArgType(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; else {
    expr1__=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
} } 
        /// <summary>
        /// Succeeds with the given frame when expr is a TLiteral, otherwise returns theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstArgType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if(!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(WellKnownSymbols.TLiteral, expr, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe; } 
        /// <summary>
        /// Defines BoolExptype from ToTypeMarker on Conditional and Sco, then returns Joint on that
        /// type with the value of BooleanTag called with no arguments. It is reached only through
        /// label 332 from ExecuteRule, whose environment carries the Sco binding it reads.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ComputeResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(WellKnownSymbols.BoolExptype, env.lookupVariable(WellKnownSymbols.ToTypeMarker).apply(env.lookupVariable(WellKnownSymbols.Conditional).crossCons(env.lookupVariable(WellKnownSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(WellKnownSymbols.Joint, env.lookupVariable(WellKnownSymbols.BoolExptype)).apply(env.lookupVariable(WellKnownSymbols.BooleanTag).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);} 
        #endregion
    }
}
