/*
 * Implements four closures, chosen by closureid. Each checks its argument count, binds the
 * arguments into a fresh frame and runs its body in the closure environment adjoined with that
 * frame. Closure 3 resolves a member's type through a class ancestor; closure 2 matches a
 * class-keyword expression and builds a converted class from it; closure 1 returns its argument;
 * closure 0 asks Local whether its argument is bound. Branches inside the bodies use
 * ifinternalfunction objects whose labels come back into ifmethod. EnvironmentMatcher is closure
 * 2's pattern: it accepts a ClassKeyword form led by a Tid and keeps only frames whose Converted
 * value equals ZeroAtom.
 */
using System;
using Zenletia.Kablok.Runtime.typecheck;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.attributes;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.connectors;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures3 {

[Serializable]
public class RelationClosure: ClosureAtom {
    /// <summary>
    /// Each label is one branch of an ifinternalfunction built in EvaluateBody, ExecuteQuery or
    /// case 192. The labels come in pairs: 189/190, 191/192, 193/194, 187/188 and 185/186.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals) {
        Flowable result = null;
        switch(label) {
        case 193: result = env.lookupVariable(SymbolNames.Member);
        break;case 194: result = RunSubgoals(env, globals);
        break;case 191: result = Globals.FALSE;
        // Stores in Ancestor the ancestor of ClassName evaluated against ExtSymbolTableEnv, then
        // passes the value from setVariable to IsNull. That test picks 188 or 187, whose constant
        // feeds the next test in EvaluateBody.
        break;case 192: result = env.lookupVariable(SymbolNames.IsNull).apply(env.setVariable(SymbolNames.Ancestor,env.lookupVariable(SymbolNames.Eval).apply(env.lookupVariable(SymbolNames.ExternalGetAncestor).apply(env.lookupVariable(SymbolNames.ClassName).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolNames.ExtSymbolTableEnv).crossCons(Compound.nil)),null,globals)).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(188,187,this,env,globals));
        break;case 189: result = Globals.TRUE;
        break;case 190: result = Globals.FALSE;
        break;case 187: result = Globals.TRUE;
        break;case 188: result = Globals.FALSE;
        // The two NewClass cases are the branches of the IsBound test in ExecuteQuery. One uses
        // TyperLastEvaluatedType; the other asks Self's BoundTo for the entry under Id.
        break;case 185: result = env.setVariable(SymbolNames.NewClass,env.lookupVariable(SymbolNames.TyperLastEvaluatedType));
        break;case 186: result = env.setVariable(SymbolNames.NewClass,MUtils.the_sexecuting(SymbolNames.BoundTo,env.lookupVariable(SymbolNames.Self)).apply(env.lookupVariable(SymbolNames.Id).crossCons(Compound.nil),null,globals));
        break;
}
return result;
}
/// <summary>
/// Binds closure 3's arguments. It needs exactly two: the first becomes Member, the second
/// ClassName. Any other count yields the empty stream, which apply treats as a non-match.
/// </summary>
public Flowable BindTwoArguments(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp.Length() == 2) {
        frame = frame.addBinding(new Binding(SymbolNames.Member,exp.car));
        exp = exp.cdr;
        frame = frame.addBinding(new Binding(SymbolNames.ClassName,exp.car));
        exp = exp.cdr;
        return frame;
    }
    return KStream.theEmptyStream;
}
public Flowable EvaluateBody(Environment env, Globals globals) {
    // Ancestor is defined as nil here so it exists in this environment before branch 192 sets it
    // and RunSubgoals reads it.
    env.defineVariable(SymbolNames.Ancestor,Compound.nil).forceAllSolutions();
    // Chains three tests. ClassName is compared with EmptyStringAtom and mapped through 189/190 to
    // a constant. That constant selects 192/191, and the outcome selects 194/193: 194 runs
    // RunSubgoals, 193 returns Member unchanged.
    return env.lookupVariable(SymbolNames.IsEqual).apply(env.lookupVariable(SymbolNames.ClassName).crossCons(LiteralAtoms.EmptyStringAtom.crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(190,189,this,env,globals)).flatmap(new ifinternalfunction(192,191,this,env,globals)).flatmap(new ifinternalfunction(194,193,this,env,globals));
}
public Flowable RunSubgoals(Environment env, Globals globals) {
    // ExternalGetMemberType gets Member's Val, Ancestor and Member and is forced eagerly. Its
    // stream is discarded; the result is ConvertClass applied to ExtSymbolTableType.
    env.lookupVariable(SymbolNames.ExternalGetMemberType).apply(MUtils.the_sexecuting(SymbolNames.Val,env.lookupVariable(SymbolNames.Member)).crossCons(env.lookupVariable(SymbolNames.Ancestor).crossCons(env.lookupVariable(SymbolNames.Member).crossCons(Compound.nil))),null,globals).forceAllSolutions();
    return env.lookupVariable(SymbolNames.ConvertClass).apply(env.lookupVariable(SymbolNames.ExtSymbolTableType).crossCons(Compound.nil),null,globals);
}
/// <summary>
/// Closure 2 takes exactly one argument and matches it through MatchSchArgs with an
/// EnvironmentMatcher. SchMatcherInternalFunction then continues under SymbolS, which ExecuteQuery
/// reads.
/// </summary>
public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && exp.cdr == Compound.nil) return (new MatchSchArgs()).apply(
        new SchMatcherFuncList(new EnvironmentMatcher(env),null),
        exp.car,frame,env,globals).flatmap(
        new SchMatcherInternalFunction(SymbolNames.SymbolS,new SchMatcherFuncList(new EnvironmentMatcher(env),null),exp.car,env));
    return KStream.theEmptyStream;
}
public Flowable ExecuteQuery(Environment env, Globals globals) {
    // NewClass starts as nil so that either branch, 185 or 186, can set it.
    env.defineVariable(SymbolNames.NewClass,Compound.nil).forceAllSolutions();
    // IsBound on Self with Id picks branch 186 or 185. It is forced so NewClass is set before the
    // next line reads it.
    MUtils.the_sexecuting(SymbolNames.IsBound,env.lookupVariable(SymbolNames.Self)).apply(env.lookupVariable(SymbolNames.Id).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(186,185,this,env,globals)).forceAllSolutions();
    Flowable setConverted = MUtils.the_sexecuting(SymbolNames.SetConverted,env.lookupVariable(SymbolNames.NewClass));
    Compound oneArgument;
    // The one-element argument list holding OneAtom is built on first use and cached in
    // LiteralAtoms.CompoundSlotB. Later calls, from any closure, reuse that same list.
    if (LiteralAtoms.CompoundSlotB != null) oneArgument = LiteralAtoms.CompoundSlotB;
    else {
        oneArgument = new Compound(LiteralAtoms.OneAtom,Compound.nil);
        LiteralAtoms.CompoundSlotB = oneArgument;
    }
    setConverted.apply(oneArgument,null,globals).forceAllSolutions();
    // The result applies Caret to SymbolS and NewClass, then passes that value to ConvertClass.
    return env.lookupVariable(SymbolNames.ConvertClass).apply(env.lookupVariable(SymbolNames.Caret).apply(env.lookupVariable(SymbolNames.SymbolS).crossCons(env.lookupVariable(SymbolNames.NewClass).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
}
public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
        frame = frame.addBinding(new Binding(SymbolNames.SymbolX,exp.car));
        return frame;
    }
    return KStream.theEmptyStream;
}
/// <summary>
/// Closure 1 returns exactly the single argument bound to SymbolX.
/// </summary>
public Flowable ReturnBoundValue(Environment env, Globals globals) {
    return env.lookupVariable(SymbolNames.SymbolX);
}
public Flowable BindArgument(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
        frame = frame.addBinding(new Binding(SymbolNames.SymbolV,exp.car));
        return frame;
    }
    return KStream.theEmptyStream;
}
public Flowable ApplyGoal(Environment env, Globals globals) {
    // Closure 0 asks Local's IsBound about the single argument bound to SymbolV.
    return MUtils.the_sexecuting(SymbolNames.IsBound,env.lookupVariable(SymbolNames.Local)).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(Compound.nil),null,globals);
}
/// <summary>
/// Label 0 is the continuation when closure 2 runs under CallXOperator. Each solution frame is
/// adjoined to the closure environment, and ExecuteQuery runs once per frame. The adjoined
/// environment passes through the static InternalFunction.addjoinresult.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg) {
    Flowable result = null;
    switch(label) {
        case 0:
            InternalFunction.addjoinresult = env.adjoin(arg.getHead());
            result = ExecuteQuery(InternalFunction.addjoinresult,(Globals)state[0]);
            break;
    }
    return result;
}
/// <summary>
/// Set by the constructor, closureid decides which of the four bodies apply runs.
/// </summary>
private int closureid = 0;
public RelationClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
public override Flowable apply(Compound args, Flowable exp, Globals globals) {
    Flowable result = null;
    Flowable tmpexp = null;
    switch(closureid) {
    case 3: tmpexp = BindTwoArguments(args,env,globals);
    if (tmpexp != KStream.theEmptyStream) result = EvaluateBody(env.adjoin(tmpexp.getHead()),globals);
    break;
    case 2: tmpexp = MatchSingleArgument(args,env,globals);
    // Under CallXOperator every match solution is processed through call label 0; otherwise only
    // the first frame of the match stream is used.
    if (tmpexp != KStream.theEmptyStream) result = (exp == SymbolNames.CallXOperator)
        ? tmpexp.flatmap(new GenericInternalFunction(this,0,globals))
        : ExecuteQuery(env.adjoin(tmpexp.getHead()),globals);
    break;
    case 1: tmpexp = BindSingleArgument(args,env,globals);
    if (tmpexp != KStream.theEmptyStream) result = ReturnBoundValue(env.adjoin(tmpexp.getHead()),globals);
    break;
    case 0: tmpexp = BindArgument(args,env,globals);
    if (tmpexp != KStream.theEmptyStream) result = ApplyGoal(env.adjoin(tmpexp.getHead()),globals);
    break;
}
// When binding or matching fails, the outcome depends on exp. Under CallXOperator the result is
// the empty stream, a symbol is returned as is, and anything else raises
// OutOfTheLanguageException.
if (tmpexp == KStream.theEmptyStream)
    if (exp == SymbolNames.CallXOperator) result = KStream.theEmptyStream;
    else if (exp is SymbolAtom) result = exp;
    else throw new OutOfTheLanguageException(exp);
return result;
}
[Serializable]
public class EnvironmentMatcher: SchMatcherFunc {
    private Environment env = null;
    public EnvironmentMatcher(Environment e) { env = e; }
    /// <summary>
    /// Evaluates IsEqual on the Converted value of the expression bound to SymbolC and ZeroAtom, in
    /// an environment extended by the match frame.
    /// </summary>
    public Flowable ResolveGoal(Environment env, Globals globals) {
        return env.lookupVariable(SymbolNames.IsEqual).apply(MUtils.the_sexecuting(SymbolNames.Converted,env.lookupVariable(SymbolNames.SymbolC)).crossCons(LiteralAtoms.ZeroAtom.crossCons(Compound.nil)),null,globals);
    }
    public Flowable MatchWithFrame(Sexp exp, Frame cframe, Environment env, Globals globals) {
    return MatchAndContinue(exp,cframe,env,globals);
    }
    /// <summary>
    /// CheckFunctor yields candidate frames; label 0 then adds the whole expression under SymbolC
    /// to each one.
    /// </summary>
    public Flowable MatchAndContinue(Sexp exp, Frame cframe, Environment env, Globals globals) {
    Flowable result = null;
    result = CheckFunctor(exp,cframe,env,globals);
    return result.flatmap(new GenericInternalFunction(this,0,exp,env,globals));
    }
    public Flowable AddExpressionBinding(Sexp exp, Frame cframe, Environment env, Globals globals) {
    cframe = cframe.addBinding(new Binding(SymbolNames.SymbolC,exp));
    return cframe;
    }
    public Flowable CheckFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
    // wfeFunctorCheckExpression gives null for anything that is not a ClassKeyword form. Otherwise
    // the elements after the functor are matched.
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,SymbolNames.ClassKeyword)) != null) return MatchHeadAndRest(((Compound)exp).cdr,cframe,env,globals);
    return KStream.theEmptyStream;
    }
    public Flowable MatchHeadAndRest(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp != Compound.nil) {
        // The first element must pass the Tid type check to be bound as Id. An empty list or a
        // failed check yields the empty stream.
        if (AMHelper.isType(SymbolNames.Tid,exp.car,env,globals))
            cframe = cframe
            .addBinding(new Binding(SymbolNames.Id,exp.car));
        else return KStream.theEmptyStream;
        exp = exp.cdr;
    } else return KStream.theEmptyStream;
    return BindSegment(exp,exp,cframe,env,globals);
    }
    public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
    // Everything after Id is bound as one segment under SymbolP. For a form with elements k, t, a,
    // b where t passes Tid, Id is t and SymbolP is the segment (a b).
    cframe = cframe.addBinding(new Binding(SymbolNames.SymbolP,new SegmentAtom(exp,Compound.nil)));
    return cframe;
    }
    public override Flowable call(int label, object[] state, Sexp arg) {
        Flowable result = null;
        switch(label) {
            case 0:
                result = AddExpressionBinding((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
                break;
            case 1:
                // Label 1 filters one value of a multi-valued goal. Any value other than FALSE
                // keeps the frame held in state[0]; FALSE drops it.
                if (arg != Globals.FALSE)
                    result = (Flowable)state[0];
                else return KStream.theEmptyStream;
                break;
            case 2:
                Flowable tmp = null;
                tmp = ResolveGoal(((Environment)state[0]).adjoin(arg),(Globals)state[1]);
                // An empty goal stream rejects the frame. A single value keeps the frame unless it
                // is FALSE. Several values are each checked through label 1.
                if (tmp == KStream.theEmptyStream)
                result = KStream.theEmptyStream;
            else if (tmp.isSingletonStream()) {
                if (tmp != Globals.FALSE)
                    return arg;
                else return KStream.theEmptyStream;
            } else
                return tmp.flatmap(new GenericInternalFunction(this,1,arg));
        break;
    }
    return result;
    }
    /// <summary>
    /// Builds the candidate frame, then label 2 keeps it only if its Converted value equals
    /// ZeroAtom.
    /// </summary>
    public override Flowable match(Sexp exp, Frame cframe, Environment env, Globals globals) {
    return MatchWithFrame(exp,cframe,env,globals)
        .flatmap(new GenericInternalFunction(this,2,env,globals));
    }

}
}
}
