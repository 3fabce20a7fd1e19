/*
 * A type constructor that matches a three-part statement form and, when executed, defines a set of
 * closures in its environment. match works through the expression list in stages joined by
 * flatmap. First comes a head that must be an IdMarker functor whose single argument is one of two
 * markers. Next comes an IdMarker functor whose single argument is bound as ConstantName, and the
 * remainder is bound as Rest. Deferred stages come back through call, which dispatches on the
 * label stored in each GenericPromise or GenericInternalFunction.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq;
using MUtils = Zenletia.Kablok.Runtime.matcher.MUtils;
using WfeHelper = Zenletia.Kablok.Runtime.matcher.WfeHelper;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq {
[System.Serializable]
public class RuleConstructor2 : TypeConstructor {
    public static Flowable Install(SymbolAtom functor, Environment env, Globals globals) {
        // The constructor also defines VjStatementExpression to this same new instance.
        return ((Flowable)(env.defineVariable(functor, ((Flowable)(new RuleConstructor2(env, globals)))))); }
    public override void execbody(Environment env, Globals globals) {
        InitializeEntries(env, globals).forceAllSolutions();
        // This must come before the Myself call on the next line, because it is what defines
        // Myself.
        InitializeRules(env, globals).forceAllSolutions();
        (env.lookupVariable(SymbolConstants.Myself).apply(env.lookupVariable(SymbolConstants.Self).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals)).forceAllSolutions();
        // The ScriptClosure ids are 0 for GetExpType, 1 for Myself, 2 for Clone and 3 for ToType.
        // SpecialFormClosure2 uses ids 0 to 2.
        env.defineVariable(SymbolConstants.ToType, ((Flowable)(new ScriptClosure(((int)(3)), env, globals))));
        env.defineVariable(SymbolConstants.CalcType, ((Flowable)(new SpecialFormClosure2(((int)(0)), env, globals))));
        env.defineVariable(SymbolConstants.PreProcess, ((Flowable)(new SpecialFormClosure2(((int)(1)), env, globals))));
        env.defineVariable(SymbolConstants.Trans, ((Flowable)(new SpecialFormClosure2(((int)(2)), env, globals))));
        return; }
    /// <summary>
    /// Defines TSelf and MyType as nil, then Myself and Clone as closures. It returns the result of
    /// the last definition.
    /// </summary>
    public Flowable InitializeRules(Environment env, Globals globals) {
        ((Flowable)(env.defineVariable(SymbolConstants.TSelf, ((Flowable)(Compound.nil))))).forceAllSolutions();
        ((Flowable)(env.defineVariable(SymbolConstants.Myself, ((Flowable)(new ScriptClosure(((int)(1)), env, globals)))))).forceAllSolutions();
        ((Flowable)(env.defineVariable(SymbolConstants.MyType, ((Flowable)(Compound.nil))))).forceAllSolutions();
        return ((Flowable)(env.defineVariable(SymbolConstants.Clone, ((Flowable)(new ScriptClosure(((int)(2)), env, globals)))))); }
    public Flowable InitializeEntries(Environment env, Globals globals) {
        ((Flowable)(env.defineVariable(SymbolConstants.TypeKeyword, ((Flowable)(Compound.nil))))).forceAllSolutions();
        return ((Flowable)(env.defineVariable(SymbolConstants.GetExpType, ((Flowable)(new ScriptClosure(((int)(0)), env, globals)))))); }
    public override Flowable match(Compound exp, Environment env, Globals globals) {
        Frame initialFrame = ((Frame)(PairFrame.nil));
        // An empty list fails at once. Otherwise each head frame goes through label 2 of call to
        // MatchTail with the remaining elements. For example, the list (IdMarker m11484),
        // (IdMarker n), a, b yields one frame binding ConstantName to n and Rest to a segment of a
        // and b.
        return exp == Compound.nil ? KStream.theEmptyStream : MatchHead(exp.car, initialFrame, env, globals).flatmap(new GenericInternalFunction(this, ((int)(2)), new object[]{exp.cdr, env, globals})); }
    public Flowable MatchTail(Compound exp, Frame cframe, Environment env, Globals globals) {
        // Each frame from MatchFunctor continues through label 1 into MatchBody on the elements
        // left after it.
        return exp == Compound.nil ? KStream.theEmptyStream : MatchFunctor(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, ((int)(1)), new object[]{exp.cdr, env, globals})); }
    public Flowable MatchBody(Compound exp, Frame cframe, Environment env, Globals globals) {
        // This stage never fails. With no elements left, Rest becomes an empty segment.
        return BindSegment(exp, exp, cframe, env, globals); }
    public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
        // iseg is not read, and Rest wraps exp as it stands.
        return ((Frame)(cframe.addBinding(new Binding(SymbolConstants.Rest, ((Flowable)(new SegmentAtom(exp, ((Compound)(Compound.nil))))))))); }
    public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
        // A null result from wfeFunctorCheckExpression means exp is not an IdMarker functor
        // expression. Otherwise the result is treated as a Compound whose cdr holds the arguments.
        return (exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.IdMarker)) != null ? MatchSingleArgument(((Compound)exp).cdr, cframe, env, globals) : KStream.theEmptyStream; }
    public Flowable MatchSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil && exp.cdr == Compound.nil) {
            // The single argument is bound unevaluated.
            cframe = cframe.addBinding(new Binding(SymbolConstants.ConstantName, ((Flowable)(exp.car))));
            return cframe; }
        return KStream.theEmptyStream; }
    public Flowable MatchHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
        return (exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.IdMarker)) != null ? MatchSingleHead(((Compound)exp).cdr, cframe, env, globals) : KStream.theEmptyStream; }
    public Flowable MatchSingleHead(Compound exp, Frame cframe, Environment env, Globals globals) {
        return exp != Compound.nil && exp.cdr == Compound.nil ? MatchAlternatives(exp.car, cframe, env, globals) : KStream.theEmptyStream; }
    public Flowable MatchAlternatives(Sexp exp, Frame cframe, Environment env, Globals globals) {
        // The m11484 branch is computed first. The z111485 branch is held in a GenericPromise with
        // the incoming frame, so it is only evaluated when interleave asks for it.
        Frame savedFrame = ((Frame)(cframe)); Flowable firstMatches = MatchOtherMarker(exp, cframe, env, globals); return firstMatches.interleave(new GenericPromise(this, ((int)(0)), new object[]{exp, savedFrame, env, globals})); }
    public Flowable MatchNilMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
        return ((exp.equalp(Markers.z111485)) ? ((Flowable)(cframe)) : KStream.theEmptyStream); }
    public Flowable MatchOtherMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
        return ((exp.equalp(Markers.m11484)) ? ((Flowable)(cframe)) : KStream.theEmptyStream); }
    public override Flowable call(int label, object[] state, Sexp arg) {
        // Label 0 resumes the deferred marker check from its saved state. Labels 1 and 2 take the
        // current frame from arg, and any other label gives null.
        return label == ((int)(0)) ? MatchNilMarker(((Sexp)(state[0])), ((Frame)(state[1])), ((Environment)(state[2])), ((Globals)(state[3]))) : (label == ((int)(1)) ? MatchBody(((Compound)(state[0])), ((Frame)(object)arg), ((Environment)(state[1])), ((Globals)(state[2]))) : (label == ((int)(2)) ? MatchTail(((Compound)(state[0])), ((Frame)(object)arg), ((Environment)(state[1])), ((Globals)(state[2]))) : null)); }
    public RuleConstructor2(Environment e, Globals g) : base(SymbolConstants.CallMarker) {
        env = e;
        globals = g;
        @type = SymbolConstants.VjStatementExpression;
        e.defineVariable(SymbolConstants.VjStatementExpression, ((Flowable)(this))); }
}



}
