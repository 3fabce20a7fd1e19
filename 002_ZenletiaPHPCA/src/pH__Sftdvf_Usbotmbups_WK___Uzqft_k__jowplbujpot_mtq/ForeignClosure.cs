/*
 * A closure atom that takes its behaviour from the integer id given at construction. Ids 0 and 1
 * accept only an empty argument list and call one environment variable with no arguments. Id 2
 * accepts exactly one argument and builds a call expression from environment variables. When the
 * arguments do not fit, apply falls back on the exp it was handed.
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
public class ForeignClosure : ClosureAtom {
    public Flowable MatchUnary(Compound exp, Environment env, Globals globals) {
        // Only the list length is checked. Exactly one element yields the empty frame as a
        // one-frame result, and nil or two or more elements yield the empty stream. The argument
        // itself is never bound.
        Frame emptyFrame = PairFrame.nil; return exp != Compound.nil && exp.cdr == Compound.nil ? ((Flowable)(emptyFrame)) : KStream.theEmptyStream; }
    public Flowable ExecuteBody(Environment env, Globals globals) {
        // forceAllSolutions makes this StatementsControl call, fed with PrintWarning's result on
        // ConstantDefinitionLog, run now rather than lazily.
        MUtils.the_sexecuting(SymbolConstants.AddPreStats, env.lookupVariable(SymbolConstants.StatementsControl)).apply(env.lookupVariable(SymbolConstants.PrintWarning).apply(env.lookupVariable(SymbolConstants.ConstantDefinitionLog).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).forceAllSolutions();
        // Rewrites ConstantName as Arrow(CharValueToString(ConstantName)). It must run before the
        // return below, which reads the new value.
        env.setVariable(SymbolConstants.ConstantName, env.lookupVariable(SymbolConstants.Arrow).apply(env.lookupVariable(SymbolConstants.CharValueToString).apply(env.lookupVariable(SymbolConstants.ConstantName).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals)).forceAllSolutions();
        // Builds PercentCall(PercentId(m), PercentParam(ConstantName followed by the elements of
        // Arrow(Rest)))). Here m is a one-element compound holding m11484, cached in
        // Markers.m11724 on first use. ConstantName and Rest are found further up the environment,
        // since the frame adjoined by apply is empty.
        return env.lookupVariable(SymbolConstants.PercentCall).apply(env.lookupVariable(SymbolConstants.PercentId).apply((Markers.m11724 != null ? Markers.m11724 : Markers.m11724 = new Compound(Markers.m11484, ((Compound)(Compound.nil)))), ((Flowable)(null)), globals).crossCons(env.lookupVariable(SymbolConstants.PercentParam).apply(env.lookupVariable(SymbolConstants.ConstantName).crossCons(env.lookupVariable(SymbolConstants.Arrow).apply(env.lookupVariable(SymbolConstants.Rest).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).crossAppend(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals); }
    public Flowable ApplyPrimary(Environment env, Globals globals) {
        return ((env.lookupVariable(SymbolConstants.Segment)).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals)); }
    public Flowable ApplySecondary(Environment env, Globals globals) {
        return ((env.lookupVariable(SymbolConstants.BooleanType)).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals)); }
    private int closureid = ((int)(0));
    public ForeignClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
        Flowable result = null; Flowable frames = null;
        if (closureid == ((int)(2))) {
            frames = MatchUnary(args, env, globals);
            // The body runs in the environment extended with the head of the one-frame match
            // result.
            if (frames != KStream.theEmptyStream) result = ExecuteBody(env.adjoin(((Frame)(object)frames.getHead())), globals); }
        else if (closureid == ((int)(1))) {
            if (args == Compound.nil) { frames = PairFrame.nil; result = ApplyPrimary(env.adjoin(((Frame)(object)frames.getHead())), globals); }
            else frames = KStream.theEmptyStream; }
        else if (closureid == ((int)(0))) {
            if (args == Compound.nil) { frames = PairFrame.nil; result = ApplySecondary(env.adjoin(((Frame)(object)frames.getHead())), globals); }
            else frames = KStream.theEmptyStream; }
        // On a failed match, the CallXOperator symbol yields the empty stream. Any other symbol is
        // returned unchanged, and anything else raises OutOfTheLanguageException.
        if (frames == KStream.theEmptyStream) {
            if (exp == SymbolConstants.CallXOperator) result = KStream.theEmptyStream;
            else if (exp is SymbolAtom) result = exp;
            else throw new OutOfTheLanguageException(exp); }
        // An id other than 0, 1 or 2 leaves result null here.
        return result; }
}



}
