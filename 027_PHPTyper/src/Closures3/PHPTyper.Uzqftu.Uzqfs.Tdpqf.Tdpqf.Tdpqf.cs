/*
 * Sets up a typer scope and a pattern property that recognizes dominant-type forms.
 * ScopeFile.initialize first applies a segment procedure from the environment, then defines a type
 * constructor, a procedure and two execution rules numbered 0 and 1. DominantTypeFile.initialize
 * runs the same prerequisite step and then builds a DominantTypeProperty, which registers itself
 * under dominanttype. Matching tries the :+ form first and defers the :&, :! and :array forms in
 * promises whose labels route back through call. Forms :! and :array succeed with exactly one
 * argument, while :+ and :& bind s to their whole argument list.
 */
using Zenletia.Kablok;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures3
{
[System.Serializable]
public  class ScopeFile : FileBase
{
/// <summary>
/// Each definition's stream is forced to all solutions before the next step, so prerequisites and
/// earlier definitions are in env when later ones run. The library-scope and project-scope rules
/// differ only by their label, 0 and 1. Returns 1 once every step has run.
/// </summary>
public int initialize(Environment env,Globals globals)
{
LoadPrerequisites(env,globals).forceAllSolutions();
TypeDefinition.DefineTypeConstructor(SymbolNames.ArrowDoubleStar,env,globals).forceAllSolutions();
ProcedureDefiner.Define(SymbolNames.NullEnv,env,globals).forceAllSolutions();
env.defineVariable(SymbolNames.SetTyperLibraryScope,new ExecutionRuleAtom(0,env,globals)).forceAllSolutions();
env.defineVariable(SymbolNames.SetTyperProjectScope,new ExecutionRuleAtom(1,env,globals)).forceAllSolutions();
return 1;
}
/// <summary>
/// The result is the stream from applying the procedure bound to SymbolNames.Segment to an empty
/// argument list. That variable must already be defined in env, or the lookup has nothing to apply.
/// </summary>
public Flowable LoadPrerequisites(Environment env,Globals globals)
{
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
return env.lookupVariable(SymbolNames.Segment).apply(Compound.nil,null,globals);
}
public  ScopeFile()
{
}
}
}

namespace PHPTyper.Pattern
{
[System.Serializable]
public  class DominantTypeProperty : Property
{
/// <summary>
/// The deferred alternatives get the incoming frame, not a frame extended by the plus match. Label
/// 2 runs the ampersand match and defers label 1, which runs the bang match and defers label 0 for
/// array. The alternatives are therefore tried in the order +, &amp;, !, array, with their result
/// streams interleaved.
/// </summary>
public Flowable MatchDominantType(Sexp exp,Frame cframe,Environment env,Globals globals)
{
Frame startFrame = cframe;
Flowable result = null;
result = MatchPlusForm(exp,cframe,env,globals);
return result.interleave(new GenericPromise(this,2,new object[]{exp,startFrame,env,globals}));
}
public Flowable MatchArrayAlternative(Sexp exp,Frame cframe,Environment env,Globals globals)
{
return MatchArrayForm(exp,cframe,env,globals);
}
public Flowable MatchBangAlternative(Sexp exp,Frame cframe,Environment env,Globals globals)
{
return MatchBangForm(exp,cframe,env,globals);
}
public Flowable MatchAmpersandAlternative(Sexp exp,Frame cframe,Environment env,Globals globals)
{
return MatchAmpersandForm(exp,cframe,env,globals);
}
public Flowable MatchArrayForm(Sexp exp,Frame cframe,Environment env,Globals globals)
{
// A non-null result from the functor check is used as a Compound whose cdr is the argument list. A
// null result means the head is not :array, and the match yields no frames.
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,DominantTypeSymbols.ArrayKey))!=null)
return MatchArrayArgs((exp as Compound).cdr,cframe,env,globals);
else
return KStream.theEmptyStream;
}
public Flowable MatchArrayArgs(Compound exp,Frame cframe,Environment env,Globals globals)
{
// Succeeds only for exactly one argument, and returns the frame unchanged as a one-solution
// stream. For example, (:array x) gives the list (x), which is non-nil with a nil cdr, so it
// matches. (:array) and (:array x y) yield the empty stream.
if(exp!=Compound.nil&&exp.cdr==Compound.nil)
return cframe;
else
return KStream.theEmptyStream;
}
public Flowable MatchBangForm(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,DominantTypeSymbols.BangKey))!=null)
return MatchBangArgs((exp as Compound).cdr,cframe,env,globals);
else
return KStream.theEmptyStream;
}
public Flowable MatchBangArgs(Compound exp,Frame cframe,Environment env,Globals globals)
{
// Same one-argument rule as for :array, for example (:! t) matches.
if(exp!=Compound.nil&&exp.cdr==Compound.nil)
return cframe;
else
return KStream.theEmptyStream;
}
public Flowable MatchAmpersandForm(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,DominantTypeSymbols.AmpersandKey))!=null)
return MatchAmpersandArgs((exp as Compound).cdr,cframe,env,globals);
else
return KStream.theEmptyStream;
}
public Flowable MatchAmpersandArgs(Compound exp,Frame cframe,Environment env,Globals globals)
{
return BindAmpersandSegment(exp,exp,cframe,env,globals);
}
public Flowable BindAmpersandSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
// Binds s to a segment spanning the whole argument list with no length check. (:& a b) binds s to
// (a b), and (:&) binds s to an empty segment.
return cframe = cframe.addBinding(new Binding(DominantTypeSymbols.SegmentVariable,new SegmentAtom(exp,Compound.nil)));
}
public Flowable MatchPlusForm(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,DominantTypeSymbols.PlusKey))!=null)
return MatchPlusArgs((exp as Compound).cdr,cframe,env,globals);
else
return KStream.theEmptyStream;
}
public Flowable MatchPlusArgs(Compound exp,Frame cframe,Environment env,Globals globals)
{
return BindPlusSegment(exp,exp,cframe,env,globals);
}
public Flowable BindPlusSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
// As with :&, s covers every argument, so (:+ a b) binds s to (a b).
return cframe = cframe.addBinding(new Binding(DominantTypeSymbols.SegmentVariable,new SegmentAtom(exp,Compound.nil)));
}
/// <summary>
/// Resumes a deferred alternative. The state array must hold the expression, frame, environment and
/// globals in that order, because each case casts by position. A label outside 0 to 2 returns null.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg)
{
Flowable result = null;
switch(label)
{
case 0:
result = MatchArrayAlternative((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);
break;
case 1:
// Label 1 chains on to label 0, passing the same state along.
Flowable bangResult = MatchBangAlternative((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);
result = bangResult.interleave(new GenericPromise(this,0,new object[]{(Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]}));
break;
case 2:
Flowable ampersandResult = MatchAmpersandAlternative((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);
result = ampersandResult.interleave(new GenericPromise(this,1,new object[]{(Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]}));
break;
}
return
result
;
}
/// <summary>
/// Registers the instance under dominanttype in the given environment as soon as it is constructed,
/// so creating it is what defines the property.
/// </summary>
public  DominantTypeProperty(Environment e,Globals g)
{
env = e;
globals = g;
type = DominantTypeSymbols.DominantType;
env.defineVariable(DominantTypeSymbols.DominantType,this);
}
/// <summary>
/// Each top-level match starts from the empty PairFrame, so bindings from earlier matches never
/// carry over.
/// </summary>
public override Flowable smatch(Sexp exp,Environment env,Globals globals)
{
Flowable result = null;
Frame topLevelFrame = PairFrame.nil;
result = MatchDominantType(exp,topLevelFrame,env,globals);
return result;
}
}

[System.Serializable]
public  class DominantTypeSymbols
{
/// <summary>
/// Symbols come from SymbolTable, and these fields are compared against expression heads and used
/// as binding names.
/// </summary>
public static SymbolAtom PlusKey = SymbolTable.getSymbol(":+");
public static SymbolAtom AmpersandKey = SymbolTable.getSymbol(":&");
public static SymbolAtom BangKey = SymbolTable.getSymbol(":!");
public static SymbolAtom DominantType = SymbolTable.getSymbol("dominanttype");
public static SymbolAtom SegmentVariable = SymbolTable.getSymbol("s");
public static SymbolAtom Segment = SymbolTable.getSymbol("segment");
public static SymbolAtom ArrayKey = SymbolTable.getSymbol(":array");
public  DominantTypeSymbols()
{
}
}

[System.Serializable]
public  class CachedConstants
{
public  CachedConstants()
{
}
}

[System.Serializable]
public  class DominantTypeFile : FileBase
{
public int initialize(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// Prerequisites must be loaded before the property is constructed. Constructing it defines
// dominanttype in env, and forceAllSolutions is called on the new instance itself.
LoadPrerequisites(env,globals).forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
new DominantTypeProperty(env,globals).forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
return 1;
}
/// <summary>
/// Returns the stream from applying the segment variable to an empty argument list. It fails if
/// segment is not yet bound in env.
/// </summary>
public Flowable LoadPrerequisites(Environment env,Globals globals)
{
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
return env.lookupVariable(DominantTypeSymbols.Segment).apply(Compound.nil,null,globals);
}
public  DominantTypeFile()
{
}
}
}
