/*
 * Implements four runtime procedures on one closure class, picked by the id given at construction,
 * that look up methods of a class and its ancestors. apply runs the Bind method for the id to
 * check the argument count and bind symbols, adjoins that frame to the closure's environment, and
 * runs the matching Expand or Define method. The Define methods store intermediate values (Method,
 * MethodParams, Parent) in that environment with defineVariable. They then pass a NullP or EqualP
 * test to an ifinternalfunction, which calls back into ifmethod with one of two labels. The label
 * handlers read those stored variables, so each define must come before its test. Id 3 compares a
 * given list's length with a found method's parameter vector, id 2 searches for a method starting
 * at a class's parent, id 1 returns nil, and id 0 fetches a value by a class-and-method key.
 */
namespace Zenletia.PHPCA.Closures7 {
using System;
[Serializable]
public class RelationClosure2:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{
/// <summary>
/// Labels come in pairs, one pair per test: 1791/1792 from ExpandFlatQuery, 1789/1790 from
/// DefineAndExpandPairs, 1787/1788 from DefineAndCollectPairs, 1785/1786 from DefineAndExpandTail
/// and 1783/1784 from DefineAndQueryTail. env here is the one handed to the ifinternalfunction, so
/// variables defined before each test are visible to these handlers. Any label outside these ten
/// returns null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnv = null;
switch(label){
    case 1791:
        returnv = DefineAndExpandPairs(env, globals);;
        break;
    case 1792:
        returnv = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;;
        break;
    case 1789:
        returnv = DefineAndCollectPairs(env, globals);;
        break;
    case 1790:
        returnv = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;;
        break;
    case 1787:
        returnv = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;;
        break;
    case 1788:
        returnv = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;;
        break;
    case 1785:
        returnv = DefineAndQueryTail(env, globals);;
        break;
    case 1786:
        // The outcome of DefineAndExpandTail's Parent test that is not paired with
        // DefineAndQueryTail returns nil, and no method search is made.
        returnv = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;;
        break;
    case 1783:
        // Returns the Method that DefineAndQueryTail defined in this env just before its NullP
        // test.
        returnv = env.lookupVariable(PredefinedSymbols.Method);;
        break;
    case 1784:
        // Repeats the search with GetMethodInParentClass, starting from Parent with the same
        // MethodName.
        returnv = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.GetMethodInParentClass)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Parent)).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.MethodName)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);;
        break;
}
return returnv;
}
/// <summary>
/// Matches exactly two arguments, binding Name then ParamList. Length() is compared to 2, so one or
/// three arguments return theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindLeftAndRightFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
Zenletia.Kablok.Runtime.evaluator.environments.Frame frameText = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((exp.Length() == 2)))
   { frameText = frameText.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Name,exp.car)); exp = exp.cdr;

frameText = frameText.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.ParamList,exp.car)); exp = exp.cdr;

return frameText;

}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Tests ProcessingClass with NullP. No Bind method here binds ProcessingClass, so it must come
/// from the enclosing environment. One label returns FALSE and the other, 1791, goes on to
/// DefineAndExpandPairs, so no method search starts until this test is resolved.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFlatQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.NullP)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.ProcessingClass)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1792,1791,this,env,globals));
;
}
/// <summary>
/// Defines Method as GetMethodInParentClass of ProcessingClass and Name, and calls
/// forceAllSolutions on the result of defineVariable. Only then does the NullP test look Method up,
/// which routes to label 1790 (FALSE) or 1789 (DefineAndCollectPairs).
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndExpandPairs(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Method,((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.GetMethodInParentClass)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.ProcessingClass)).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Name)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals))).forceAllSolutions();
return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.NullP)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Method)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1790,1789,this,env,globals));
;
}
/// <summary>
/// Defines MethodParams as the Cadr of StGetEntryInfo of Method. It then compares SegmentLength of
/// ParamList with VectorLength of MethodParams using EqualP, and labels 1787 and 1788 turn the
/// outcome into TRUE or FALSE. For a two-element ParamList and a two-element MethodParams vector,
/// EqualP compares 2 with 2; with three against two, it compares 3 with 2.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndCollectPairs(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.MethodParams,((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Cadr)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.StGetEntryInfo)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Method)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals))).forceAllSolutions();
return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.EqualP)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.SegmentLength)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.ParamList)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.VectorLength)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.MethodParams)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1787,1788,this,env,globals));
;
}
/// <summary>
/// Two arguments, bound to ClassName then MethodName, for DefineAndExpandTail.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstAndSecondFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
Zenletia.Kablok.Runtime.evaluator.environments.Frame frameText = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((exp.Length() == 2)))
   { frameText = frameText.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.ClassName,exp.car)); exp = exp.cdr;

frameText = frameText.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.MethodName,exp.car)); exp = exp.cdr;

return frameText;

}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Defines Parent as StGetParentClass of GetClass of ClassName, then tests Parent with NullP; the
/// outcomes are label 1786 (nil) and 1785 (DefineAndQueryTail). The method search that follows
/// begins at Parent, not at the class named by ClassName.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndExpandTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Parent,((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.StGetParentClass)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.GetClass)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.ClassName)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals))).forceAllSolutions();
return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.NullP)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Parent)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1786,1785,this,env,globals));
;
}
/// <summary>
/// Defines Method as GetMethodInClass of Parent and MethodName, then tests it with NullP. Label
/// 1783 returns that Method, and label 1784 falls back to GetMethodInParentClass on Parent.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndQueryTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Method,((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.GetMethodInClass)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Parent)).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.MethodName)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals))).forceAllSolutions();
return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.NullP)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Method)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1784,1783,this,env,globals));
;
}
/// <summary>
/// Accepts exactly two arguments but binds none. It returns an empty PairFrame, so apply still
/// treats the call as a match; any other count yields theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SkipPairFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
Zenletia.Kablok.Runtime.evaluator.environments.Frame frameText = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((exp.Length() == 2)))
   { exp = exp.cdr; exp = exp.cdr;

return frameText;

}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Result for id 1: Compound.nil, whatever the two arguments were.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnNil(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
;
}
/// <summary>
/// Two arguments, bound to Class then Method, for ExpandKeyValueQuery.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindKeyAndValueFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
Zenletia.Kablok.Runtime.evaluator.environments.Frame frameText = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((exp.Length() == 2)))
   { frameText = frameText.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Class,exp.car)); exp = exp.cdr;

frameText = frameText.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Method,exp.car)); exp = exp.cdr;

return frameText;

}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandKeyValueQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Builds the key from CPrefix, SecureDowncase of Class, DotString and SecureDowncase of Method,
// then fetches it with Get. Unlike PredicateClosure's class-and-variable key, both the class and
// the member part pass through SecureDowncase. So for Class Foo and Method BAR, the four parts are
// CPrefix, SecureDowncase(Foo), DotString and SecureDowncase(BAR).
return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Get)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.StringAppend)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.CPrefix).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.SecureDowncase)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Class)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.DotString).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.SecureDowncase)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Method)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);;
}
/// <summary>
/// Picks the procedure apply runs. It is set only by the constructor, and ids 0 to 3 are handled.
/// </summary>
int closureid = 0;
/// <summary>
/// The environment goes to the base class and is the env that apply adjoins frames to; globals is
/// not kept.
/// </summary>
public RelationClosure2(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env) { closureid = cid; }
/// <summary>
/// Runs the Bind method for closureid. On a frame, it adjoins the cast head to env and runs the
/// matching Expand or Define method with that env, so defineVariable calls there work on the
/// adjoined environment. An id outside 0 to 3 leaves iterate null, so the fallback below is skipped
/// and null is returned.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals){
Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnv = null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable iterate = null; 
switch(closureid){
    case 3:
        iterate = BindLeftAndRightFrame(args, env, globals);
        if (iterate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnv = ExpandFlatQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)iterate.getHead()),globals); 
        break;
    case 2:
        iterate = BindFirstAndSecondFrame(args, env, globals);
        if (iterate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnv = DefineAndExpandTail(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)iterate.getHead()),globals); 
        break;
    case 1:
        iterate = SkipPairFrame(args, env, globals);
        if (iterate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnv = ReturnNil(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)iterate.getHead()),globals); 
        break;
    case 0:
        iterate = BindKeyAndValueFrame(args, env, globals);
        if (iterate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnv = ExpandKeyValueQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)iterate.getHead()),globals); 
        break;
}
// Runs only on an argument-count mismatch. CallXOperator as exp gives theEmptyStream, a SymbolAtom
// exp is returned as is, and any other exp raises OutOfTheLanguageException.
if (iterate == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
if (exp == PredefinedSymbols.CallXOperator) returnv = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) returnv = exp; 
else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
return returnv;
}
}
}
