using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures
{

[Serializable]
public partial class RuleClosure : ClosureAtom
    {
    /// <summary>
    /// Runs the branch code for one numeric label and returns its result stream. The labels come in
    /// pairs handed to ifinternalfunction, which calls back here with one of the two. Chains such
    /// as 642 to 637 to 634 nest further pairs, so a single test can fan out through several levels
    /// of this switch. A label with no case leaves result null, and null is returned.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
        Flowable result = null;
        switch(label){
        case (647):
            // Imports type definitions with three arguments: module name, user types and interface
            // info. Label 648 below makes the same call without the interface info.
            result = env.lookupVariable(TyperSymbols.ImportTypeDefs).apply(env.lookupVariable(TyperSymbols.ModuleName).crossCons(env.lookupVariable(TyperSymbols.UserTypesValue).crossCons(env.lookupVariable(TyperSymbols.InterfaceInfoValue).crossCons(Compound.nil))),null,globals);
            break;
        case (648):
            result = env.lookupVariable(TyperSymbols.ImportTypeDefs).apply(env.lookupVariable(TyperSymbols.ModuleName).crossCons(env.lookupVariable(TyperSymbols.UserTypesValue).crossCons(Compound.nil)),null,globals);
            break;
        // Labels 645/646, and likewise 641, 639/640, 635/636, 629/630, 625/626, 621 and 619/620,
        // return the fixed TRUE or FALSE atoms. The first flatmap in a chain uses such a pair to
        // turn a test's result into a plain boolean before the second flatmap picks the real
        // branch.
        case (645):result = Globals.TRUE;
            break;
        case (646):result = Globals.FALSE;
            break;
        // 643 applies Segment with no arguments; 644 takes the cdr of Pair.
        case (643):result = env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil,null,globals);
            break;
        case (644):result = env.lookupVariable(TyperSymbols.Cdr).apply(env.lookupVariable(TyperSymbols.Pair).crossCons(Compound.nil),null,globals);
            break;
        case (641):result = Globals.TRUE;
            break;
        // Checks the head match and normalizes it through 636/635, then continues with 638 or 637.
        // Both of those register the car of Pair as a module binding, 638 directly and 637 through
        // the user-type membership path.
        case (642):result = CheckHeadMatches(env, globals).flatmap(new ifinternalfunction((636),(635),this,env,globals)).flatmap(new ifinternalfunction((638),(637),this,env,globals));
            break;
        case (639):result = Globals.TRUE;
            break;
        case (640):result = Globals.FALSE;
            break;
        // Flatmaps over the UsertypeMember value itself, so each of its solutions is tested by
        // ifinternalfunction and routed to 634 or 633.
        case (637):result = env.lookupVariable(TyperSymbols.UsertypeMember).flatmap(new ifinternalfunction((634),(633),this,env,globals));
            break;
        case (638):
            // Builds AddModuleBinding of LeftArrow(AmpersandId(car of Pair), RestKeyword(Symbtype,
            // GetInitial(Symbtype))) and evaluates it in Typerenv. Each inner apply yields a value
            // that becomes a list argument of the next one out, so evaluation runs innermost
            // first.
            result = env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.AddModuleBinding).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpersandId).apply(env.lookupVariable(TyperSymbols.Car).apply(env.lookupVariable(TyperSymbols.Pair).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.Symbtype).crossCons(env.lookupVariable(TyperSymbols.GetInitial).apply(env.lookupVariable(TyperSymbols.Symbtype).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Typerenv).crossCons(Compound.nil)),null,globals);
            break;
        case (635):result = Globals.TRUE;
            break;
        case (636):result = Globals.FALSE;
            break;
        case (633):
            // Like 638, but goes through AddModuleBindingWithClass and passes Symbtype unchanged
            // instead of wrapping it in RestKeyword.
            result = env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.AddModuleBindingWithClass).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpersandId).apply(env.lookupVariable(TyperSymbols.Car).apply(env.lookupVariable(TyperSymbols.Pair).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Symbtype).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Typerenv).crossCons(Compound.nil)),null,globals);
            break;
        case (634):
            // Compares ModName with Project and normalizes the result to TRUE/FALSE via 630/629.
            // It then ends in 631, which returns nil and registers nothing, or in 632.
            result = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.ModName).crossCons(env.lookupVariable(TyperSymbols.Project).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction((630),(629),this,env,globals)).flatmap(new ifinternalfunction((632),(631),this,env,globals));
            break;
        case (631):result = Compound.nil;
            break;
        case (632):
            // Same as 633, except the left side uses AmpersandType instead of AmpersandId on the
            // car of Pair.
            result = env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.AddModuleBindingWithClass).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpersandType).apply(env.lookupVariable(TyperSymbols.Car).apply(env.lookupVariable(TyperSymbols.Pair).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Symbtype).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Typerenv).crossCons(Compound.nil)),null,globals);
            break;
        case (629):result = Globals.TRUE;
            break;
        case (630):result = Globals.FALSE;
            break;
        case (627):result = env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil,null,globals);
            break;
        case (628):
            // Builds a user-type frame from the car of Pair and Utfields, then evaluates it in
            // Typerenv.
            result = env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.Buildutframe).apply(env.lookupVariable(TyperSymbols.Car).apply(env.lookupVariable(TyperSymbols.Pair).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Utfields).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(TyperSymbols.Typerenv).crossCons(Compound.nil)),null,globals);
            break;
        case (625):result = Globals.TRUE;
            break;
        case (626):result = Globals.FALSE;
            break;
        case (623):result = Globals.FALSE;
            break;
        case (624):
            // Sends GetLeftSide to the TyperUtilsValue object through the_sexecuting and applies
            // the resulting callable to ModNameDef. It then tests whether that left side equals
            // ModName.
            result = env.lookupVariable(TyperSymbols.IsEqual).apply(MUtils.the_sexecuting(TyperSymbols.GetLeftSide,env.lookupVariable(TyperSymbols.TyperUtilsValue)).apply(env.lookupVariable(TyperSymbols.ModNameDef).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.ModName).crossCons(Compound.nil)),null,globals);
            break;
        case (621):result = Globals.TRUE;
            break;
        // Evaluates the program top and stores it in Defs2; the value setVariable returns becomes
        // the branch result.
        case (622):result = env.setVariable(TyperSymbols.Defs2,EvaluateProgramTop(env, globals));
            break;
        case (619):result = Globals.TRUE;
            break;
        case (620):result = Globals.FALSE;
            break;
        }
        return result;
}
/// <summary>
/// Matches a query whose argument list has exactly one element, e.g. (f) binds File to f in a fresh
/// frame. An empty list, or one with two or more elements, yields the empty stream with no
/// evaluation.
/// </summary>
public Flowable RunQuery(Compound exp, Environment env, Globals globals)
        {
        Frame current = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil)return ContinueWithMatch(BindExpression(exp.car,current,env,globals),env,globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Filters a match: the body runs with the match frame adjoined, and the frame survives only if the
/// body succeeds.
/// </summary>
public Flowable ContinueWithMatch(Flowable matchresult, Environment env, Globals globals)
        {
        if(matchresult == KStream.theEmptyStream)return KStream.theEmptyStream;
else {
        Flowable f = null;
// The match result is a Frame, which is also a Flowable; the double cast through object
// reinterprets it so it can extend the environment.
f = EvaluateBody(env.adjoin(((Frame)(object)matchresult)), globals);
// There are three outcomes. An empty body stream gives empty. A single result keeps the match
// unless that result is the FALSE atom itself, compared by reference. Several results are each
// handed to GenericInternalFunction with case number 27 and the match frame as its only extra
// argument.
if(f == KStream.theEmptyStream)f = KStream.theEmptyStream;
else if(f.isSingletonStream())
if(f != Globals.FALSE)f = matchresult;
else f = KStream.theEmptyStream;
else {
Flowable ff = f;
RuleClosure qq = this;
int rr = 27;
Object[] pp = new object[1];
pp[0] = matchresult;
f = ff.flatmap(new GenericInternalFunction(qq,rr,pp));
}
return f;
}
}
/// <summary>
/// The body condition asks whether the value bound to File is a string.
/// </summary>
public Flowable EvaluateBody(Environment env, Globals globals)
        {
        return env.lookupVariable(TyperSymbols.IsString).apply(env.lookupVariable(TyperSymbols.File).crossCons(Compound.nil),null,globals);
}
/// <summary>
/// Returns the frame itself as a one-solution result, so binding never fails here.
/// </summary>
public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
        cframe = cframe.addBinding(new Binding(TyperSymbols.File,exp));
return cframe;
}
/// <summary>
/// Sets up typing for one file. Each side-effecting step is forced with forceAllSolutions so it
/// fully runs before the next. The order matters because ModuleName is defined at the second step
/// and read by SetModuleName, the status message and the interface-import test. Only the final
/// scope-recording evaluation is returned unforced.
/// </summary>
public Flowable ExecuteProgram(Environment env, Globals globals)
        {
        env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.SetTyperCurrentFileName).apply(env.lookupVariable(TyperSymbols.File).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Typerenv).crossCons(Compound.nil)),null,globals).forceAllSolutions();
((Sexp)env.defineVariable(TyperSymbols.ModuleName,ResolveBinding(env, globals))).forceAllSolutions();
env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.SetModuleName).apply(env.lookupVariable(TyperSymbols.ModuleName).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Typerenv).crossCons(Compound.nil)),null,globals).forceAllSolutions();
// The status text is the typing message plus the module name followed by the ellipsis text, joined
// by StringAppend.
env.lookupVariable(TyperSymbols.RsUpdateStatus).apply(env.lookupVariable(TyperSymbols.IdsTypingMsg).crossCons(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.ModuleName).crossCons(((Sexp)ConstantAtoms.EllipsisText).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals).forceAllSolutions();
// Unlike the earlier steps, these expressions are built from the symbols themselves, not their
// looked-up values. Eval therefore receives code such as (SetBang TyperCurrentProcScope
// TyperCurrentModuleScope) and runs it inside Typerenv.
env.lookupVariable(TyperSymbols.Eval).apply(((Sexp)new Compound(((Sexp)TyperSymbols.SetBang),new Compound(((Sexp)TyperSymbols.TyperCurrentProcScope),new Compound(((Sexp)TyperSymbols.TyperCurrentModuleScope),Compound.nil)))).crossCons(env.lookupVariable(TyperSymbols.Typerenv).crossCons(Compound.nil)),null,globals).forceAllSolutions();
env.lookupVariable(TyperSymbols.Eval).apply(((Sexp)new Compound(((Sexp)TyperSymbols.SetTyperCurrentModuleScopeModuleName),Compound.nil)).crossCons(env.lookupVariable(TyperSymbols.Typerenv).crossCons(Compound.nil)),null,globals).forceAllSolutions();
// Checks whether the module is in ClassesWithInterfaceValue and normalizes the result to
// TRUE/FALSE via 646/645. It then imports type definitions through 647, which passes interface
// info, or through 648, which does not.
env.lookupVariable(TyperSymbols.SegmentIncludes).apply(env.lookupVariable(TyperSymbols.ModuleName).crossCons(env.lookupVariable(TyperSymbols.ClassesWithInterfaceValue).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction((646),(645),this,env,globals)).flatmap(new ifinternalfunction((648),(647),this,env,globals)).forceAllSolutions();
env.lookupVariable(TyperSymbols.Eval).apply(((Sexp)new Compound(((Sexp)TyperSymbols.UpdateScopeGlobalRef),new Compound(((Sexp)TyperSymbols.ModuleNameValue),new Compound(((Sexp)TyperSymbols.TyperProjectScope),new Compound(((Sexp)TyperSymbols.TyperCurrentModuleScope),Compound.nil))))).crossCons(env.lookupVariable(TyperSymbols.Typerenv).crossCons(Compound.nil)),null,globals).forceAllSolutions();
return env.lookupVariable(TyperSymbols.Eval).apply(((Sexp)new Compound(((Sexp)TyperSymbols.TyperRecordLocalCurrentModuleScope),Compound.nil)).crossCons(env.lookupVariable(TyperSymbols.Typerenv).crossCons(Compound.nil)),null,globals);
}
/// <summary>
/// Maps the file to a module name through the FileNamesValue hash, trying two patterns in order. If
/// the lookup result is nil, the file value itself is returned; otherwise the result is bound to X
/// and returned. Example: a lookup giving nil for file f yields f, and one giving m yields m.
/// </summary>
public Flowable ResolveBinding(Environment env, Globals globals)
        {
        // Only the head of the gethash stream is used; any later solutions are ignored.
        Sexp pivot = env.lookupVariable(TyperSymbols.Gethash).apply(env.lookupVariable(TyperSymbols.File).crossCons(env.lookupVariable(TyperSymbols.FileNamesValue).crossCons(Compound.nil)),null,globals).getHead();
Flowable branch = null;
if((branch = RequireEmpty(pivot,PairFrame.nil,env,globals)) != KStream.theEmptyStream){
env = env.adjoin(((Frame)(object)branch.getHead()));
return env.lookupVariable(TyperSymbols.File);
}
else if((branch = BindAlternative(pivot,PairFrame.nil,env,globals)) != KStream.theEmptyStream){
env = env.adjoin(((Frame)(object)branch.getHead()));
return env.lookupVariable(TyperSymbols.X);
}
else return Globals.FALSE;
}
public Flowable BindAlternative(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
        cframe = cframe.addBinding(new Binding(TyperSymbols.X,expr));
return cframe;
}
/// <summary>
/// Succeeds with the frame unchanged only for nil, and fails with the empty stream otherwise.
/// </summary>
public Flowable RequireEmpty(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
        if(expr != Compound.nil)return KStream.theEmptyStream;
else return cframe;
}
/// <summary>
/// Destructures (ModName Hash . rest). Example: (a b c d) binds ModName=a, Hash=b and Otherhash to
/// the segment (c d). (a b) leaves Otherhash an empty segment, and lists shorter than two fail with
/// the empty stream.
/// </summary>
public Flowable BindPair(Compound exp, Environment env, Globals globals)
        {
        Frame current = PairFrame.nil;
if(exp != Compound.nil){
current = current.addBinding(new Binding(TyperSymbols.ModName,exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
if(exp != Compound.nil){
current = current.addBinding(new Binding(TyperSymbols.Hash,exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
return BindSegment(exp,exp,current,env,globals);
}
/// <summary>
/// Binds Otherhash to a SegmentAtom running from exp up to nil, which covers all remaining
/// elements.
/// </summary>
public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
        cframe = cframe.addBinding(new Binding(TyperSymbols.Otherhash,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
}
}
