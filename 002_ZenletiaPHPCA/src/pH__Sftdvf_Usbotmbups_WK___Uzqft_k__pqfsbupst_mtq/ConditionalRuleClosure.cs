/*
 * Implements a closure atom whose apply method picks one of four argument patterns by closureid,
 * binds the matched arguments in a frame adjoined to the closure's environment, and runs the
 * matching body. Bodies build calls by looking up symbols such as LeftSide, RightSide, Sco and
 * Oper in that environment and applying the values found to argument lists built with crossCons.
 * Conditional steps are stream flatmaps: GenericInternalFunction sends values back through call
 * with label 0 or 1 and a state array of environment and globals, and ifinternalfunction sends
 * them through ifmethod with labels 753 to 758. Pattern helpers return a Frame on success and
 * KStream.theEmptyStream on failure. apply turns a failed match into an empty stream, the
 * unevaluated symbol, or an exception.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq{
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.evaluator.backtracking;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;


/// <summary>
/// Closure atom whose behaviour is fixed at construction by closureid. The ids 0 to 3 in apply, the
/// labels 0 and 1 in call, and the labels 753 to 758 in ifmethod must stay in step with the numbers
/// passed at each call site in this class.
/// </summary>
[Serializable]
public class ConditionalRuleClosure: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{


#region internal functions 
/// <summary>
/// Branch bodies reached through ifinternalfunction. ExpandConditional passes labels 758 and 757,
/// and EvaluateCheckedForm passes the pairs 754/753 and 756/755. Any other label leaves res null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                           Zenletia.Kablok.Runtime.evaluator.Globals globals) {
  Zenletia.Kablok.Runtime.evaluator.streams.Flowable res= null;
   switch (label){
case 757 :
    // Applies PercentBitXor to both operands after passing each one to ForceType together with the
    // DollarInteger value, so both sides are forced to that type first; this is the alternative to
    // RunAssertions in ExpandConditional's choice.
    res= env.lookupVariable(KnownSymbols.PercentBitXor).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarInteger).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarInteger).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
 break;
case 758 :
    // The other branch of ExpandConditional's choice: it emits the warning, then builds the
    // operation from the Arrow results of both sides.
    res= RunAssertions(env, globals);
 break;
case 755 :
    res= Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
 break;
case 756 :
    // Looks up OpType, executes it as a Joint call, and passes AddType as the only argument;
    // EvaluateCheckedForm ends here when the operator head is not a TLiteral.
    res= Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
 break;
case 753 :
    res= Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
 break;
// Labels 753 and 754 supply the two constants for EvaluateCheckedForm's first flatmap, whose
// result then chooses between 756 and 755.
case 754 :
    res= Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
 break;
   }
return res;
}
/// <summary>
/// Pattern for closure id 3. It succeeds only when exp is a one-element list and binds Tl to that
/// element in a fresh frame. For example, (a) binds Tl to a, while () or (a b) yield
/// theEmptyStream, which apply treats as a failed match.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// Matching starts from the empty PairFrame. The frame returned, not an environment, is what apply
// adjoins.
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ( (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) ) {
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Tl, exp.car));
        return cframe;
    }
    else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Body for id 3. It tests whether the type of LeftSide equals the DollarString value and passes
/// that answer to ReduceCondition through call label 1, which may also test RightSide. The combined
/// answer goes to ifinternalfunction, which selects ifmethod label 758 or 757.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandConditional(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // little is the call label, where 1 selects ReduceCondition. state must hold the environment
    // at index 0 and globals at index 1, because call casts the entries in that order.
    ConditionalRuleClosure c = this; int little = 1; object[] state = new object[] { env, globals };
Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = ((( env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(KnownSymbols.DollarString).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)).flatmap(  new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(c,little,state))).flatmap(  new Zenletia.Kablok.Runtime.utils.ifinternalfunction(758, 757,this,env,globals)));
return res;
}
/// <summary>
/// Second half of a short-circuit or. A non-FALSE left answer is returned as is, and RightSide is
/// never examined. Only a FALSE left answer leads to testing RightSide's type against DollarString,
/// and that answer passes through ReduceSimpleCondition. For example, a left side of string type
/// gives its true answer directly; a non-string left side with a string right side gives the right
/// test's true answer.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // A symbolic answer means the type test did not reduce to a constant, so no branch can be
    // chosen, and evaluation stops with an exception.
    if ( arg.symbolicP() )
        throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
    if ( arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE ) {
    // Label 0 sends the right-side answer to ReduceSimpleCondition. The state array keeps the env,
    // globals order that call expects.
    ConditionalRuleClosure c = this; int little = 0; object[] state = new object[] { env, globals };
return ((( env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(KnownSymbols.DollarString).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)).flatmap(  new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(c,little,state))));}
    else return arg;
}
/// <summary>
/// Last step of the or-chain. It rejects a symbolic answer with the same exception. Otherwise it
/// yields FALSE for FALSE and arg for anything else, which is the same object in both cases, so the
/// right-side answer passes through unchanged.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceSimpleCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ( arg.symbolicP() )
        throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
    if ( arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE )
        return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
    else return arg;
}
/// <summary>
/// Emits the warning eagerly. PrintWarning is given LogmMemberNotSup, the bitwise-on-string message
/// and the caret token. Its result goes to StatementsControl's AddPreStats, and forceAllSolutions
/// makes all of this run before the return value is built.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunAssertions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.AddPreStats, env.lookupVariable(KnownSymbols.StatementsControl)).apply(env.lookupVariable(KnownSymbols.PrintWarning).apply(env.lookupVariable(KnownSymbols.LogmMemberNotSup).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.BitwiseOnStringMessage).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.CaretOp).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).forceAllSolutions();
    // The returned value applies PercentBitXor to the Arrow results of LeftSide and RightSide;
    // unlike label 757, no ForceType step is applied to either side.
    return env.lookupVariable(KnownSymbols.PercentBitXor).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
}
/// <summary>
/// Body for id 2, reached only when apply received an empty argument list. It returns the
/// DollarInteger value obtained by applying that binding to no arguments.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EmptyResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return env.lookupVariable(KnownSymbols.DollarInteger).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
}
/// <summary>
/// Pattern for id 1. It accepts exactly one argument, and only if AMHelper.isType reports it as a
/// Scope, in which case it binds that argument as Sco. A single argument that fails the type check
/// fails the same way as a list of the wrong length, so apply falls back in both cases.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ( (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) ) {
        if ( Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals) )
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, exp.car));
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
    }
    else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Body for id 1. It defines Op1Type and Op2Type by applying TotypeStar to each side with the scope
/// Sco, then derives TmpOp1Type and TmpOp2Type from them. It then resets MyType, calls UpdateOper
/// for each side, and returns MyType. Order matters: ResolveTailForm reads Op1Type and
/// ResolveHeadForm reads Op2Type, so each define must come before the helper that reads it, and
/// forceAllSolutions makes each step complete before the next.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CompileDefinitions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op1Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals))).forceAllSolutions();
    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp1Type, ResolveTailForm(env, globals))).forceAllSolutions();
    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op2Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals))).forceAllSolutions();
    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp2Type, ResolveHeadForm(env, globals))).forceAllSolutions();
    // MyType receives the ColonInteger value applied to an empty argument list. Each UpdateOper
    // call below evaluates ColonInteger again instead of reading MyType.
    env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonInteger).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)).forceAllSolutions();
    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
    // UpdateOper receives the scope, the operand, the operand's computed type and a ColonInteger
    // value, first for LeftSide and then for RightSide on the next line.
    env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).forceAllSolutions();
    env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Op2Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).forceAllSolutions();
    return env.lookupVariable(KnownSymbols.MyType);
}
/// <summary>
/// Reduces the first value of Op2Type. If it is a ColonArrow form with exactly two elements after
/// its head, the method returns the second of those elements; otherwise it returns the value
/// itself, bound through ZVariable. For example, (ColonArrow a b) yields b, a plain atom t yields
/// t, and a ColonArrow form with three elements yields the whole form.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveHeadForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// getHead takes only the first value of the Op2Type stream; later solutions are not looked at.
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp k = env.lookupVariable(KnownSymbols.Op2Type).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable theexp = null;

Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    // theexp holds the frame produced by the matcher, and its head is the frame that gets
    // adjoined.
    if ((theexp = MatchFunctorFrame(k, cframe, env, globals)) != KStream.theEmptyStream) {
        // The reassigned env is a local, so the X, Y and Z bindings made here are seen only by the
        // lookup that follows and never by the caller.
        env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)theexp.getHead());
        return env.lookupVariable(KnownSymbols.YVariable);
    }
    else { if ((theexp = BindAlternativeFrame(k, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)theexp.getHead());
        return env.lookupVariable(KnownSymbols.ZVariable);
    } else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; }
}
/// <summary>
/// Fallback pattern: it binds ZVariable to expr without any test.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAlternativeFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, expr));
    return cframe;
}
/// <summary>
/// Uses WfeHelper to check that exp is a form headed by ColonArrow. On success it passes the
/// elements after the head to BindPairFrame; otherwise it returns theEmptyStream so ResolveHeadForm
/// tries its fallback.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
        return BindPairFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Binds XVariable to the first element and YVariable to the second element of a two-element list.
/// Any other length fails with theEmptyStream, which sends ResolveHeadForm to its fallback.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp.Length() == 2) {
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, exp.car));
        exp = exp.cdr;
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, exp.car));
        return cframe;
    }
    else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Same reduction as ResolveHeadForm, applied to the first value of Op1Type through its own matcher
/// chain. It returns Y for a two-argument ColonArrow form and the value itself otherwise.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveTailForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp k = env.lookupVariable(KnownSymbols.Op1Type).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable theexp = null;

Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    // As in ResolveHeadForm, the frame is adjoined only to a local copy of env, so no binding
    // reaches CompileDefinitions.
    if ((theexp = MatchFunctorTail(k, cframe, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)theexp.getHead());
        return env.lookupVariable(KnownSymbols.YVariable);
    }
    else { if ((theexp = BindFallbackFrame(k, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)theexp.getHead());
        return env.lookupVariable(KnownSymbols.ZVariable);
    } else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; }
}
/// <summary>
/// Fallback for ResolveTailForm: it binds ZVariable to expr without any test.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFallbackFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, expr));
    return cframe;
}
/// <summary>
/// Requires a ColonArrow-headed form and hands the elements after the head to BindPairTail; any
/// other shape yields theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
        return BindPairTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Two-element list only: XVariable gets the first element and YVariable the second; any other
/// length fails.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp.Length() == 2) {
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, exp.car));
        exp = exp.cdr;
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, exp.car));
        return cframe;
    }
    else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Pattern for id 0. A list of exactly four elements is bound in order: (s o t a) gives Sco=s,
/// Oper=o, OpType=t and AddType=a. Any other length fails with theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFourPartForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if (exp.Length() == 4) {
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, exp.car));
        exp = exp.cdr;
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Oper, exp.car));
        exp = exp.cdr;
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.OpType, exp.car));
        exp = exp.cdr;
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.AddType, exp.car));
        return cframe;
    }
    else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Body for id 0. CheckTypeForm yields TRUE or FALSE, the first ifinternalfunction maps that to the
/// constant of label 754 or 753, and the second maps the result to label 756 or 755. Whichever
/// label of each pair is taken for true, the two steps together give TRUE for a TLiteral operator
/// head and the Joint call on OpType with AddType otherwise.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCheckedForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return CheckTypeForm(env, globals).flatmap(  new Zenletia.Kablok.Runtime.utils.ifinternalfunction(754, 753,this,env, globals)).flatmap(  new Zenletia.Kablok.Runtime.utils.ifinternalfunction(756, 755, this,env, globals));
}
/// <summary>
/// Takes the first value of Oper and tests it with RequireTypeMatch. The frame returned is only
/// compared with theEmptyStream, so the outcome is simply TRUE for a TLiteral and FALSE otherwise.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypeForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp k = env.lookupVariable(KnownSymbols.Oper).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable theexp = null;

Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ((theexp = RequireTypeMatch(k, cframe, env, globals)) != KStream.theEmptyStream) {
        return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
    } else {
        return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
    }
}
/// <summary>
/// Type guard: it returns cframe unchanged when AMHelper.isType accepts expr as a TLiteral, and
/// fails with theEmptyStream otherwise.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireTypeMatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals))
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    else return cframe;
}
#endregion
/// <summary>
/// Continuation entry for GenericInternalFunction. Label 1 runs ReduceCondition and label 0 runs
/// ReduceSimpleCondition, each taking the environment from state[0] and globals from state[1]. Any
/// other label returns null.
/// </summary>
public
override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
  Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
  switch (label){
case 0:
    result=ReduceSimpleCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
    break;
case 1:
    result=ReduceCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
    break;
  }
    return result;
}

/// <summary>
/// Selects which pattern and body apply uses, 0 through 3, and is set once in the constructor.
/// </summary>
private int closureid=0;

/// <summary>
/// The environment goes to the base ClosureAtom. apply later reads the inherited env and adjoins
/// each match frame to it, so bodies run in the closure's captured environment.
/// </summary>
public ConditionalRuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env){
   closureid=cid;
}

 /// <summary>
 /// Runs the pattern chosen by closureid against args. On a match, the head of the resulting frame
 /// stream is adjoined to the closure environment and the body runs there. exp is used only when
 /// the match fails.
 /// </summary>
 public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result= null;
 Zenletia.Kablok.Runtime.evaluator.streams.Flowable theExp = null;
// An id outside 0 to 3 matches no case. theExp then stays null, the fallback below is skipped, and
// null is returned.
switch (closureid) {
case 3:
         theExp = MatchSingleArgument(args, env, globals);
         if (theExp != KStream.theEmptyStream)
             result = ExpandConditional(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)theExp.getHead()), globals);
     break;
case 2:
       // Id 2 takes no arguments: the empty list matches with an empty frame, and any non-empty
       // list is marked as a failed match.
       if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
            theExp = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            result = EmptyResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)theExp.getHead()), globals);
     }
     else theExp = KStream.theEmptyStream;
break;
case 1:
         theExp = MatchTypedSingle(args, env, globals);
         if (theExp != KStream.theEmptyStream)
             result = CompileDefinitions(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)theExp.getHead()), globals);
     break;
case 0:
         theExp = BindFourPartForm(args, env, globals);
         if (theExp != KStream.theEmptyStream)
             result = EvaluateCheckedForm(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)theExp.getHead()), globals);
     break;
}
    // On a failed match, a CallXOperator exp gives an empty stream with no solutions, a symbol exp
    // is returned unevaluated, and any other exp throws OutOfTheLanguageException.
    if (theExp == KStream.theEmptyStream) {
        if (exp == KnownSymbols.CallXOperator)
            result = KStream.theEmptyStream;
        else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
             result = exp;
        else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
    }
    return result;
}
}
}
