/*
 * Implements six pattern-matching closures in one class, selected by the closure id given to the
 * constructor, which import symbol tables and add typed bindings to a scope. apply matches its
 * argument list against the pattern for that id and gets frames of bindings. The body then runs in
 * the captured environment extended by the first frame. When the caller passes Callxoperator, ids
 * 0, 1 and 5 instead send every frame to a GenericInternalFunction continuation that comes back
 * into call with a label. Id 4 maps a new id 5 closure over a table's loaded files, and id 2
 * clears Symbtype and maps a new id 3 closure over a segment file. Ids 0 and 1 match a prefixed
 * name string, derive a type from an info value and pass the resulting binding to the scope's
 * AddBinding.
 */
#pragma warning disable 109
using global::Zenletia.Kablok.Runtime.matcher;
using global::Zenletia.Kablok.Runtime.utils;
using global::Zenletia.Kablok.Runtime.evaluator;
using global::Zenletia.Kablok.Runtime.evaluator.environments;
using global::Zenletia.Kablok.Runtime.evaluator.operators;
using global::Zenletia.Kablok.Runtime.evaluator.streams;
using global::Zenletia.Kablok.Runtime.exceptions;
using global::Zenletia.Kablok.Runtime.parser.sexpressions;
using global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures
{
/// <summary>
/// One class serves all six clauses: closureid picks the clause in apply, and the env handed to the
/// ClosureAtom base is the environment every clause body extends.
/// </summary>
[System.Serializable]
public class EvaluationClosure:ClosureAtom{
	/// <summary>
	/// Runs the body for one branch label. The ifinternalfunction objects built in DefineRuleSet
	/// (618/617) and in label 618 here (616/615) re-enter this method with one of their two labels,
	/// depending on the boolean they test.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals){
		// Stays null for any label not listed.
		Flowable result=null;
		switch(label){
		case 617:
			// Keeps the type already resolved into Symtabletype.
			result=env.lookupVariable(TyperSymbols.Symtabletype);
		break;;
		case 618:
			// CheckHeadPredicate tests whether Origsymb begins with KeyChar then DotChar, and its
			// result routes to 616 (look ObjName up as a constant) or 615 (ask GetType).
			result=CheckHeadPredicate(env, globals).flatmap(new ifinternalfunction(616,615,this,env,globals));
		break;;
		case 615:
			// GetType of DollarId applied to ObjName; RunFunctorLookup falls back to the same
			// expression.
			result=env.lookupVariable(TyperSymbols.GetType).apply(env.lookupVariable(TyperSymbols.DollarId).apply(env.lookupVariable(TyperSymbols.ObjName).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);
		break;;
		case 616:
			result=RunFunctorLookup(env, globals);
		break;;
		}
		return result;
	}

/// <summary>
/// Clause pattern for id 4: exactly one argument, bound to Symboltable. Zero or several arguments
/// give the empty stream, which apply treats as no match.
/// </summary>
public Flowable BindSingleOperand(Compound exp, Environment env, Globals globals){
	Frame cframe=PairFrame.nil;
	if(exp!=Compound.nil&&exp.cdr==Compound.nil){
		cframe=cframe.addBinding(new Binding(TyperSymbols.Symboltable, exp.car));;
		return cframe;
	}else return KStream.theEmptyStream;
}

/// <summary>
/// Body of id 4: sends LoadedFiles to the Symboltable object and maps a new id 5 closure over the
/// result with MapSegment. The new closure captures this env, which now holds Symboltable.
/// </summary>
public Flowable ExpandOperator(Environment env, Globals globals){
return env.lookupVariable(TyperSymbols.MapSegment).apply(new EvaluationClosure(5, env, globals).crossCons(MUtils.the_sexecuting(TyperSymbols.LoadedFiles, env.lookupVariable(TyperSymbols.Symboltable)).crossCons(Compound.nil)),null,globals);
}

/// <summary>
/// Clause pattern for id 5: one argument that must be a list of at least three items. Example: for
/// ((f m t1 t2)), File is f, Modified is m, and Table is the tail after both, as produced by
/// withEndingAtomToKons.
/// </summary>
public Flowable BindSingleList(Compound exp, Environment env, Globals globals){
	Frame cframe=PairFrame.nil;
	if(exp!=Compound.nil&&exp.cdr==Compound.nil)
		return BindListElements(exp.car,cframe,env,globals);
	else return KStream.theEmptyStream;
}

public Flowable BindListElements(Sexp exp, Frame cframe, Environment env, Globals globals){
	// A non-list argument fails the match.
	if(exp is ListAtom)
		return BindElementsWithTail(((ListAtom)exp).getExpandedListContent(), cframe,env,globals);
	else return KStream.theEmptyStream;
}

public Flowable BindElementsWithTail(Compound exp, Frame cframe, Environment env, Globals globals){
	// An empty list fails.
	if(exp!=Compound.nil){
		cframe=cframe.addBinding(new Binding(TyperSymbols.File, exp.car));
		exp=exp.cdr;
	}else return KStream.theEmptyStream;
	// A one-item list fails here, since Modified still needs a value.
	if(exp!=Compound.nil)
		return BindTail(exp.withEndingAtomToKons(),cframe,env,globals);
	else return KStream.theEmptyStream;
}

public Flowable BindTail(Sexp exp, Frame cframe, Environment env, Globals globals){
return BindTailList(exp,cframe,env,globals);
}

public Flowable BindTailList(Sexp exp, Frame cframe, Environment env, Globals globals){
	// The tail must still be a list atom after withEndingAtomToKons, or the match fails.
	if(exp is ListAtom)
		return BindPairElements(((ListAtom)exp).getExpandedListContent(), cframe,env,globals);
	else return KStream.theEmptyStream;
}

public Flowable BindPairElements(Compound exp, Frame cframe, Environment env, Globals globals){
	if(exp!=Compound.nil){
		cframe=cframe.addBinding(new Binding(TyperSymbols.Modified, exp.car));
		exp=exp.cdr;
	}else return KStream.theEmptyStream;
	// With only two items in all, Table would have nothing to take, so the match fails.
	if(exp!=Compound.nil)
		return BindRemainder(exp.withEndingAtomToKons(),cframe,env,globals);
	else return KStream.theEmptyStream;
}

/// <summary>
/// Table takes the whole remaining tail as one value, not just its first item.
/// </summary>
public Flowable BindRemainder(Sexp exp, Frame cframe, Environment env, Globals globals){
	cframe=cframe.addBinding(new Binding(TyperSymbols.Table, exp));
	return cframe;
}

/// <summary>
/// Body of id 5: converts Table with HashtableToSegment and passes the result to
/// Importsymboltablefile. The File and Modified bindings are not read here.
/// </summary>
public Flowable ReturnJoinedList(Environment env, Globals globals){
return env.lookupVariable(TyperSymbols.Importsymboltablefile).apply(env.lookupVariable(TyperSymbols.HashtableToSegment).apply(env.lookupVariable(TyperSymbols.Table).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);
}

/// <summary>
/// Clause pattern for id 2: exactly one argument, bound to Segfile.
/// </summary>
public Flowable BindSingleResult(Compound exp, Environment env, Globals globals){
	Frame cframe=PairFrame.nil;
	if(exp!=Compound.nil&&exp.cdr==Compound.nil){
		cframe=cframe.addBinding(new Binding(TyperSymbols.Segfile, exp.car));;
		return cframe;
	}else return KStream.theEmptyStream;
}

/// <summary>
/// Body of id 2: defines Symbtype as nil before mapping a new id 3 closure over Segfile. The new
/// closures capture this environment, so the SetWord call in DefineSolutionPipeline finds a
/// Symbtype to look up.
/// </summary>
public Flowable RunSetupSequence(Environment env, Globals globals){
((Sexp)env.defineVariable(TyperSymbols.Symbtype,Compound.nil)).forceAllSolutions();;
return env.lookupVariable(TyperSymbols.MapSegment).apply(new EvaluationClosure(3, env, globals).crossCons(env.lookupVariable(TyperSymbols.Segfile).crossCons(Compound.nil)),null,globals);
}

/// <summary>
/// Clause pattern for id 3: exactly one argument, bound to FileSymbol.
/// </summary>
public Flowable BindSingleSelector(Compound exp, Environment env, Globals globals){
	Frame cframe=PairFrame.nil;
	if(exp!=Compound.nil&&exp.cdr==Compound.nil){
		cframe=cframe.addBinding(new Binding(TyperSymbols.FileSymbol, exp.car));;
		return cframe;
	}else return KStream.theEmptyStream;
}

public Flowable RunPipeline(Environment env, Globals globals){
return DefineSolutionPipeline(env, globals);
}

/// <summary>
/// Body of id 3: BindingName is the car of FileSymbol, and BindingNameType is AmpersandId applied
/// to it. The result is ImportOneSymbol on TyperProjectScope with the car and cdr of FileSymbol.
/// Each forceAllSolutions runs its step to completion before the next line looks the variable up.
/// </summary>
public Flowable DefineSolutionPipeline(Environment env, Globals globals){
((Sexp)env.defineVariable(TyperSymbols.BindingName,env.lookupVariable(TyperSymbols.Car).apply(env.lookupVariable(TyperSymbols.FileSymbol).crossCons(Compound.nil),null,globals))).forceAllSolutions();;
((Sexp)env.defineVariable(TyperSymbols.BindingNameType,env.lookupVariable(TyperSymbols.AmpersandId).apply(env.lookupVariable(TyperSymbols.BindingName).crossCons(Compound.nil),null,globals))).forceAllSolutions();;
// The value of this SetWord call is dropped; forcing it makes the call run before the import.
env.lookupVariable(TyperSymbols.SetWord).apply(env.lookupVariable(TyperSymbols.Symbtype).crossCons(env.lookupVariable(TyperSymbols.VariantValue).crossCons(Compound.nil)),null,globals).forceAllSolutions();;
return env.lookupVariable(TyperSymbols.ImportOneSymbol).apply(env.lookupVariable(TyperSymbols.TyperProjectScope).crossCons(env.lookupVariable(TyperSymbols.Car).apply(env.lookupVariable(TyperSymbols.FileSymbol).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Cdr).apply(env.lookupVariable(TyperSymbols.FileSymbol).crossCons(Compound.nil),null,globals).crossCons(Compound.nil))),null,globals);
}

/// <summary>
/// Clause pattern for id 1: Scope, then a string starting with FieldChar and DotChar, then Info as
/// the last argument. Example: (sc s i) with a matching s binds Scope to sc, BindingNameField to
/// the characters after the prefix and Info to i. A fourth argument fails in BindPairRest.
/// </summary>
public Flowable EvaluateSequenceHead(Compound exp, Environment env, Globals globals){
	Frame cframe=PairFrame.nil;
	if(exp!=Compound.nil){
		cframe=cframe.addBinding(new Binding(TyperSymbols.Scope, exp.car));
		exp=exp.cdr;
	}else return KStream.theEmptyStream;
	// flatmap carries each frame from the string match into label 4 of call, together with the
	// unmatched tail of the arguments.
	if(exp!=Compound.nil)
		return EvaluateStringHead(exp.car,cframe,env,globals)
		.flatmap(new GenericInternalFunction(this,4,exp.cdr,env,globals));
	else return KStream.theEmptyStream;
}

public Flowable BindPairRest(Compound exp, Frame cframe, Environment env, Globals globals){
	if(exp!=Compound.nil&&exp.cdr==Compound.nil){
		cframe=cframe.addBinding(new Binding(TyperSymbols.Info, exp.car));;
		return cframe;
	}else return KStream.theEmptyStream;
}

/// <summary>
/// Non-string values fail; a string is turned into a character list for prefix matching.
/// </summary>
public Flowable EvaluateStringHead(Sexp exp, Frame cframe, Environment env, Globals globals){
	if(exp is StringAtom)
		return MatchStringPrefix(((StringAtom)exp).toCharList(),cframe,env,globals);
	else return KStream.theEmptyStream;
}

/// <summary>
/// Consumes exactly two leading characters; BindSegment keeps the rest, which may be empty.
/// </summary>
public Flowable MatchStringPrefix(Compound exp, Frame cframe, Environment env, Globals globals){
	if(exp!=Compound.nil&&exp.car.equalp(ConstantAtoms.FieldChar))exp=exp.cdr;
	else return KStream.theEmptyStream;
	if(exp!=Compound.nil&&exp.car.equalp(ConstantAtoms.DotChar))exp=exp.cdr;
	else return KStream.theEmptyStream;
return BindSegment(exp, exp, cframe,env,globals);
}

/// <summary>
/// iseg is not read; the segment atom wraps the remaining characters with a nil end.
/// </summary>
public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
cframe=cframe.addBinding(new Binding(TyperSymbols.BindingNameField, new SegmentAtom(exp, Compound.nil)));;
return cframe;
}

/// <summary>
/// Body of id 1: after ModDefKey is reset to nil, ObjName is StringWord of the name characters and
/// ConvertedType is Converttype of Info. BindingType is RestKeyword of ConvertedType and its
/// GetInitial, and Binding is LeftArrow of AmpersandFunction(ObjName) and BindingType. Each define
/// is forced so the following lookups see it.
/// </summary>
public Flowable DefineRuleBindings(Environment env, Globals globals){
((Sexp)env.defineVariable(TyperSymbols.ModDefKey,Compound.nil)).forceAllSolutions();;
((Sexp)env.defineVariable(TyperSymbols.ObjName,env.lookupVariable(TyperSymbols.StringWord).apply(env.lookupVariable(TyperSymbols.BindingNameField).crossAppend(Compound.nil),null,globals))).forceAllSolutions();;
((Sexp)env.defineVariable(TyperSymbols.ConvertedType,env.lookupVariable(TyperSymbols.Converttype).apply(env.lookupVariable(TyperSymbols.Info).crossCons(Compound.nil),null,globals))).forceAllSolutions();;
((Sexp)env.defineVariable(TyperSymbols.BindingType, env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.ConvertedType).crossCons(env.lookupVariable(TyperSymbols.GetInitial).apply(env.lookupVariable(TyperSymbols.ConvertedType).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals))).forceAllSolutions();;
((Sexp)env.defineVariable(TyperSymbols.Binding,env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpersandFunction).apply(env.lookupVariable(TyperSymbols.ObjName).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.BindingType).crossCons(Compound.nil)),null,globals))).forceAllSolutions();;
// Sends AddBinding to the object in Scope with Binding as its only argument; that call's value is
// the clause result.
return MUtils.the_sexecuting(TyperSymbols.AddBinding,env.lookupVariable(TyperSymbols.Scope)).apply(env.lookupVariable(TyperSymbols.Binding).crossCons(Compound.nil),null,globals);
}

/// <summary>
/// Clause pattern for id 0: Scope, then a name string with either of two prefixes, then Info as the
/// last argument.
/// </summary>
public Flowable EvaluateFirstArgument(Compound exp, Environment env, Globals globals){
	Frame cframe=PairFrame.nil;
	if(exp!=Compound.nil){
		cframe=cframe.addBinding(new Binding(TyperSymbols.Scope, exp.car));
		exp=exp.cdr;
	}else return KStream.theEmptyStream;
	// Each frame from the prefix alternatives goes to label 2 of call, which binds Info from what
	// is left of the arguments.
	if(exp!=Compound.nil)
		return EvaluateCombined(exp.car,cframe,env,globals)
		.flatmap(new GenericInternalFunction(this,2,exp.cdr,env,globals));
	else return KStream.theEmptyStream;
}

/// <summary>
/// Fails when no argument or more than one remains.
/// </summary>
public Flowable BindSingleRest(Compound exp, Frame cframe, Environment env, Globals globals){
	if(exp!=Compound.nil&&exp.cdr==Compound.nil){
		cframe=cframe.addBinding(new Binding(TyperSymbols.Info, exp.car));;
		return cframe;
	}else return KStream.theEmptyStream;
}

/// <summary>
/// Every alternative frame passes through label 1, which also binds Origsymb to the whole string.
/// DefineRuleSet later tests Origsymb in CheckHeadPredicate.
/// </summary>
public Flowable EvaluateCombined(Sexp exp, Frame cframe, Environment env, Globals globals){
Flowable result=null;
result=InterleaveAlternatives(exp,cframe,env,globals);
	return result.flatmap(new GenericInternalFunction(this,1,exp,env,globals));
}

public Flowable BindAtomFrame(Sexp exp, Frame cframe, Environment env, Globals globals){
	cframe=cframe.addBinding(new Binding(TyperSymbols.Origsymb, exp));
	return cframe;
}

/// <summary>
/// Frames for the DollarChar/GlobalChar/DotChar prefix are interleaved with those for the
/// KeyChar/DotChar prefix, so both prefixes are tried. The second match is deferred in a
/// GenericPromise that call runs as label 0.
/// </summary>
public Flowable InterleaveAlternatives(Sexp exp, Frame cframe, Environment env, Globals globals){
Frame cframeCopy=cframe;
Flowable result=null;
result=DispatchStringMatch(exp,cframe,env,globals);
return result.interleave(new GenericPromise(this,0,exp,cframeCopy,(object)env,(object)globals));
}

/// <summary>
/// Run lazily by label 0 of call as the second alternative.
/// </summary>
public Flowable DispatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals){
return DispatchStringAtom(exp,cframe,env,globals);
}

public Flowable DispatchStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals){
	if(exp is StringAtom)
		return MatchPrefixPattern(((StringAtom)exp).toCharList(),cframe,env,globals);
	else return KStream.theEmptyStream;
}

/// <summary>
/// Accepts KeyChar followed by DotChar and binds BindingNameField to what follows.
/// </summary>
public Flowable MatchPrefixPattern(Compound exp, Frame cframe, Environment env, Globals globals){
	if(exp!=Compound.nil&&exp.car.equalp(ConstantAtoms.KeyChar))exp=exp.cdr;
	else return KStream.theEmptyStream;
	if(exp!=Compound.nil&&exp.car.equalp(ConstantAtoms.DotChar))exp=exp.cdr;
	else return KStream.theEmptyStream;
return BindSegmentTail(exp, exp, cframe,env,globals);
}

public Flowable BindSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
cframe=cframe.addBinding(new Binding(TyperSymbols.BindingNameField, new SegmentAtom(exp, Compound.nil)));;
return cframe;
}

public Flowable DispatchStringMatch(Sexp exp, Frame cframe, Environment env, Globals globals){
	if(exp is StringAtom)
		return MatchTripleKeyword(((StringAtom)exp).toCharList(),cframe,env,globals);
	else return KStream.theEmptyStream;
}

/// <summary>
/// Accepts DollarChar, GlobalChar and DotChar in that order. Example: those three characters
/// followed by abc bind BindingNameField to a segment of a, b and c. A string shorter than three
/// characters fails at the first missing one.
/// </summary>
public Flowable MatchTripleKeyword(Compound exp, Frame cframe, Environment env, Globals globals){
	if(exp!=Compound.nil&&exp.car.equalp(ConstantAtoms.DollarChar))exp=exp.cdr;
	else return KStream.theEmptyStream;
	if(exp!=Compound.nil&&exp.car.equalp(ConstantAtoms.GlobalChar))exp=exp.cdr;
	else return KStream.theEmptyStream;
	if(exp!=Compound.nil&&exp.car.equalp(ConstantAtoms.DotChar))exp=exp.cdr;
	else return KStream.theEmptyStream;
return BindKeywordSegment(exp, exp, cframe,env,globals);
}

public Flowable BindKeywordSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
cframe=cframe.addBinding(new Binding(TyperSymbols.BindingNameField, new SegmentAtom(exp, Compound.nil)));;
return cframe;
}

/// <summary>
/// Body of id 0. After ObjName is built as in DefineRuleBindings, ResolveHeadPattern derives
/// Symtabletype from Info. Symbtype comes from a branch on CheckHeadMatches: ifmethod runs label
/// 617, which keeps Symtabletype, or label 618, which tries ObjName as a constant or falls back to
/// GetType. Binding is then built with AmpersandId instead of AmpersandFunction.
/// </summary>
public Flowable DefineRuleSet(Environment env, Globals globals){
((Sexp)env.defineVariable(TyperSymbols.ModDefKey,Compound.nil)).forceAllSolutions();;
((Sexp)env.defineVariable(TyperSymbols.ObjName,env.lookupVariable(TyperSymbols.StringWord).apply(env.lookupVariable(TyperSymbols.BindingNameField).crossAppend(Compound.nil),null,globals))).forceAllSolutions();;
((Sexp)env.defineVariable(TyperSymbols.Symtabletype,ResolveHeadPattern(env, globals))).forceAllSolutions();;
((Sexp)env.defineVariable(TyperSymbols.Symbtype, CheckHeadMatches(env, globals)
.flatmap(new ifinternalfunction(618,617,this,env,globals)))).forceAllSolutions();;
// setVariable, not defineVariable, so the Symbtype just defined is overwritten with its converted
// form before BindingType reads it.
env.setVariable(TyperSymbols.Symbtype,env.lookupVariable(TyperSymbols.Converttype).apply(env.lookupVariable(TyperSymbols.Symbtype).crossCons(Compound.nil),null,globals)).forceAllSolutions();;
((Sexp)env.defineVariable(TyperSymbols.BindingType, env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.Symbtype).crossCons(env.lookupVariable(TyperSymbols.GetInitial).apply(env.lookupVariable(TyperSymbols.Symbtype).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals))).forceAllSolutions();;
((Sexp)env.defineVariable(TyperSymbols.Binding,env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpersandId).apply(env.lookupVariable(TyperSymbols.ObjName).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.BindingType).crossCons(Compound.nil)),null,globals))).forceAllSolutions();;
// As in DefineRuleBindings, the binding is handed to the AddBinding of the scope object.
return MUtils.the_sexecuting(TyperSymbols.AddBinding,env.lookupVariable(TyperSymbols.Scope)).apply(env.lookupVariable(TyperSymbols.Binding).crossCons(Compound.nil),null,globals);
}

/// <summary>
/// Tests only the first value of Symtabletype and answers with Globals.TRUE or Globals.FALSE rather
/// than a frame; the frame from the match is dropped.
/// </summary>
public Flowable CheckHeadMatches(Environment env, Globals globals){
Sexp exp=env.lookupVariable(TyperSymbols.Symtabletype).getHead();
Flowable results=null;
Frame cframe=PairFrame.nil;
if((results=MatchHeadFunctor(exp, cframe,env,globals))!=KStream.theEmptyStream)
	return Globals.TRUE;
else {results=PairFrame.nil; return Globals.FALSE;}
}

/// <summary>
/// Succeeds only when WfeHelper returns a non-null compound for the DollarUnresolved functor whose
/// cdr is nil. A form with anything after the functor fails.
/// </summary>
public Flowable MatchHeadFunctor(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.DollarUnresolved))!=null)
return ReturnEmptyFrame(((Compound)exp).cdr, cframe,env,globals);
else return KStream.theEmptyStream;
}

public Flowable ReturnEmptyFrame(Compound exp, Frame cframe, Environment env, Globals globals){
if(exp==Compound.nil)return cframe;
else return KStream.theEmptyStream;
}

/// <summary>
/// Same shape as CheckHeadMatches, but tests whether Origsymb begins with KeyChar then DotChar; the
/// S binding made on success is discarded.
/// </summary>
public Flowable CheckHeadPredicate(Environment env, Globals globals){
Sexp exp=env.lookupVariable(TyperSymbols.Origsymb).getHead();
Flowable results=null;
Frame cframe=PairFrame.nil;
if((results=MatchPredicateString(exp, cframe,env,globals))!=KStream.theEmptyStream)
	return Globals.TRUE;
else {results=PairFrame.nil; return Globals.FALSE;}
}

public Flowable MatchPredicateString(Sexp exp, Frame cframe, Environment env, Globals globals){
	if(exp is StringAtom)
		return MatchPredicatePrefix(((StringAtom)exp).toCharList(),cframe,env,globals);
	else return KStream.theEmptyStream;
}

public Flowable MatchPredicatePrefix(Compound exp, Frame cframe, Environment env, Globals globals){
	if(exp!=Compound.nil&&exp.car.equalp(ConstantAtoms.KeyChar))exp=exp.cdr;
	else return KStream.theEmptyStream;
	if(exp!=Compound.nil&&exp.car.equalp(ConstantAtoms.DotChar))exp=exp.cdr;
	else return KStream.theEmptyStream;
return BindPredicateSegment(exp, exp, cframe,env,globals);
}

public Flowable BindPredicateSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
cframe=cframe.addBinding(new Binding(TyperSymbols.S, new SegmentAtom(exp, Compound.nil)));;
return cframe;
}

/// <summary>
/// Looks ObjName up with LookupConstant on StValue. If the first result is a proper list of two or
/// more items, its second item is returned through T. Example: a result (h t x) yields t, with S
/// bound to a segment of x. Otherwise, including nil or a one-item list, the value is GetType of
/// DollarId(ObjName).
/// </summary>
public Flowable RunFunctorLookup(Environment env, Globals globals){
Sexp exp=MUtils.the_sexecuting(TyperSymbols.LookupConstant, env.lookupVariable(TyperSymbols.StValue)).apply(env.lookupVariable(TyperSymbols.ObjName).crossCons(Compound.nil),null,globals).getHead();
Flowable results=null;
Frame cframe=PairFrame.nil;
// Adjoining the matched frame is what lets T resolve to the second item.
if((results=MatchFunctorPair(exp, cframe,env,globals))!=KStream.theEmptyStream)
	{env=env.adjoin((Frame)results.getHead()); return env.lookupVariable(TyperSymbols.T);}
else {results=PairFrame.nil; env=env.adjoin((Frame)results.getHead()); return env.lookupVariable(TyperSymbols.GetType).apply(env.lookupVariable(TyperSymbols.DollarId).apply(env.lookupVariable(TyperSymbols.ObjName).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);}
}

/// <summary>
/// Nil is passed through so that BindFunctorArgs rejects it; improper lists fail here.
/// </summary>
public Flowable MatchFunctorPair(Sexp exp, Frame cframe, Environment env, Globals globals){
	if(exp is ListAtom && ((ListAtom)exp).isProper())
		return BindFunctorArgs(((ListAtom)exp).toCons(), cframe,env,globals);
	else if(exp==Compound.nil)
		return BindFunctorArgs((Compound)exp, cframe,env,globals);
	else return KStream.theEmptyStream;
}

/// <summary>
/// The first two items are required; anything left becomes the S segment.
/// </summary>
public Flowable BindFunctorArgs(Compound exp, Frame cframe, Environment env, Globals globals){
	if(exp!=Compound.nil){
		cframe=cframe.addBinding(new Binding(TyperSymbols.H, exp.car));
		exp=exp.cdr;
	}else return KStream.theEmptyStream;
	if(exp!=Compound.nil){
		cframe=cframe.addBinding(new Binding(TyperSymbols.T, exp.car));
		exp=exp.cdr;
	}else return KStream.theEmptyStream;
	return BindFunctorSegment(exp, exp, cframe,env,globals);
}

public Flowable BindFunctorSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
cframe=cframe.addBinding(new Binding(TyperSymbols.S, new SegmentAtom(exp, Compound.nil)));;
return cframe;
}

/// <summary>
/// Computes Symtabletype from the first value of Info. A proper list is tried first, then any list
/// atom through its expanded content. In both cases the first item must not be an
/// AmpersandUnresolved form with nothing after it, and that first item, bound to T, is returned. If
/// neither pattern matches, including for nil, the result is AmpersandUnresolved called with no
/// arguments.
/// </summary>
public Flowable ResolveHeadPattern(Environment env, Globals globals){
Sexp exp=env.lookupVariable(TyperSymbols.Info).getHead();
Flowable results=null;
Frame cframe=PairFrame.nil;
// The first matching frame is adjoined so T can be looked up.
if((results=MatchPatternSequence(exp, cframe,env,globals))!=KStream.theEmptyStream)
	{env=env.adjoin((Frame)results.getHead()); return env.lookupVariable(TyperSymbols.T);}
else if((results=MatchListPattern(exp, cframe,env,globals))!=KStream.theEmptyStream)
	{env=env.adjoin((Frame)results.getHead()); return env.lookupVariable(TyperSymbols.T);}
else {results=PairFrame.nil; env=env.adjoin((Frame)results.getHead()); return env.lookupVariable(TyperSymbols.AmpersandUnresolved).apply(Compound.nil,null,globals);}
}

public Flowable MatchListPattern(Sexp exp, Frame cframe, Environment env, Globals globals){
	if(exp is ListAtom)
		return MatchRestPattern(((ListAtom)exp).getExpandedListContent(), cframe,env,globals);
	else return KStream.theEmptyStream;
}

public Flowable MatchRestPattern(Compound exp, Frame cframe, Environment env, Globals globals){
	if(exp!=Compound.nil){
		// A non-empty result from CheckFunctorHead means the first item is an AmpersandUnresolved
		// form, which rejects the match.
		if(CheckFunctorHead(exp.car,cframe,env,globals)!=KStream.theEmptyStream)
			return KStream.theEmptyStream;
		cframe=cframe.addBinding(new Binding(TyperSymbols.T, exp.car));
		exp=exp.cdr;
	}else return KStream.theEmptyStream;
return BindRestSegment(exp, exp, cframe,env,globals);
}

public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
cframe=cframe.addBinding(new Binding(TyperSymbols.S, new SegmentAtom(exp, Compound.nil)));;
return cframe;
}

/// <summary>
/// Non-empty only for an AmpersandUnresolved form with nothing after the functor.
/// </summary>
public Flowable CheckFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.AmpersandUnresolved))!=null)
return ReturnEndFrame(((Compound)exp).cdr, cframe,env,globals);
else return KStream.theEmptyStream;
}

public Flowable ReturnEndFrame(Compound exp, Frame cframe, Environment env, Globals globals){
if(exp==Compound.nil)return cframe;
else return KStream.theEmptyStream;
}

/// <summary>
/// Same test as MatchListPattern, but limited to proper lists and reading items through toCons
/// instead of expanded content.
/// </summary>
public Flowable MatchPatternSequence(Sexp exp, Frame cframe, Environment env, Globals globals){
	if(exp is ListAtom && ((ListAtom)exp).isProper())
		return MatchSequenceItems(((ListAtom)exp).toCons(), cframe,env,globals);
	else if(exp==Compound.nil)
		return MatchSequenceItems((Compound)exp, cframe,env,globals);
	else return KStream.theEmptyStream;
}

public Flowable MatchSequenceItems(Compound exp, Frame cframe, Environment env, Globals globals){
	if(exp!=Compound.nil){
		if(CheckSequenceFunctor(exp.car,cframe,env,globals)!=KStream.theEmptyStream)
			return KStream.theEmptyStream;
		cframe=cframe.addBinding(new Binding(TyperSymbols.T, exp.car));
		exp=exp.cdr;
	}else return KStream.theEmptyStream;
return BindSequenceSegment(exp, exp, cframe,env,globals);
}

public Flowable BindSequenceSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
cframe=cframe.addBinding(new Binding(TyperSymbols.S, new SegmentAtom(exp, Compound.nil)));;
return cframe;
}

public Flowable CheckSequenceFunctor(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.AmpersandUnresolved))!=null)
return ReturnSequenceEnd(((Compound)exp).cdr, cframe,env,globals);
else return KStream.theEmptyStream;
}

public Flowable ReturnSequenceEnd(Compound exp, Frame cframe, Environment env, Globals globals){
if(exp==Compound.nil)return cframe;
else return KStream.theEmptyStream;
}

		/// <summary>
		/// Continuation dispatcher. Label 0 is the deferred second prefix match, and labels 1, 2
		/// and 4 finish clause patterns using the frame that arrives as arg. Labels 3, 5 and 6 run
		/// clause bodies for the all-frames mode of apply. state holds the values captured when the
		/// GenericPromise or GenericInternalFunction was built, in constructor order.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp  arg) {
		Flowable res=null;
		switch(label){
case 0: res=DispatchExpression((Sexp)state[0], 
	(Frame)state[1], 
	(Environment)state[2], 
	(Globals)state[3]); 
		break;;
case 1: res=BindAtomFrame((Sexp)state[0], 
	(Frame)arg, 
	(Environment)state[1], 
	(Globals)state[2]); 
		break;;
case 2: res=BindSingleRest((Compound)state[0], 
	(Frame)arg, 
	(Environment)state[1], 
	(Globals)state[2]); 
		break;;
// arg is a frame stream; only its head is adjoined to the closure's env. The extended environment
// passes through the static InternalFunction.addjoinresult before DefineRuleSet receives it.
case 3: Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead()); 
	
	res=DefineRuleSet(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, 
	(Globals)state[0]); 
		break;;
case 4: res=BindPairRest((Compound)state[0], 
	(Frame)arg, 
	(Environment)state[1], 
	(Globals)state[2]); 
		break;;
// Runs DefineRuleBindings, the id 1 body, in the same way.
case 5: Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead()); 
	
	res=DefineRuleBindings(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, 
	(Globals)state[0]); 
		break;;
// Runs ReturnJoinedList, the id 5 body, in the same way.
case 6: Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead()); 
	
	res=ReturnJoinedList(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, 
	(Globals)state[0]); 
		break;;
		}
		return res;
	}

/// <summary>
/// Selects the clause that apply runs and is set once by the constructor. Ids outside 0 to 5 match
/// no case, which leaves both result and consFrame null.
/// </summary>
private int closureid=0;
/// <summary>
/// The globals argument is not stored; env goes to the ClosureAtom base.
/// </summary>
public EvaluationClosure(int cid, Environment env, Globals globals):base(env){closureid=cid;
}
	
	/// <summary>
	/// Matches args against the clause for closureid, then runs its body. When exp is not
	/// Callxoperator, only the first frame is used. When it is, ids 0, 1 and 5 flatmap every frame
	/// into labels 3, 5 and 6 of call, while ids 2, 3 and 4 still use only the first frame.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals){
		Flowable result=null;
		Flowable consFrame=null;
switch(closureid){
case 5: consFrame=BindSingleList(args, env, globals);
		if(consFrame!=KStream.theEmptyStream){
		if(exp!=TyperSymbols.Callxoperator)
		result=ReturnJoinedList(env.adjoin((Frame)consFrame.getHead()),globals); else
		result=consFrame.flatmap(new GenericInternalFunction(this,6, globals));}
		break;;
case 3: consFrame=BindSingleSelector(args, env, globals);
		if(consFrame!=KStream.theEmptyStream)
		result=RunPipeline(env.adjoin((Frame)consFrame.getHead()),globals);
		break;;
case 4: consFrame=BindSingleOperand(args, env, globals);
		if(consFrame!=KStream.theEmptyStream)
		result=ExpandOperator(env.adjoin((Frame)consFrame.getHead()),globals);
		break;;
case 2: consFrame=BindSingleResult(args, env, globals);
		if(consFrame!=KStream.theEmptyStream)
		result=RunSetupSequence(env.adjoin((Frame)consFrame.getHead()),globals);
		break;;
case 1: consFrame=EvaluateSequenceHead(args, env, globals);
		if(consFrame!=KStream.theEmptyStream)
		if(exp!=TyperSymbols.Callxoperator)
		result=DefineRuleBindings(env.adjoin((Frame)consFrame.getHead()),globals); else
		result=consFrame.flatmap(new GenericInternalFunction(this,5, globals));
		break;;
case 0: consFrame=EvaluateFirstArgument(args, env, globals);
		if(consFrame!=KStream.theEmptyStream)
		if(exp!=TyperSymbols.Callxoperator)
		result=DefineRuleSet(env.adjoin((Frame)consFrame.getHead()),globals); else
		result=consFrame.flatmap(new GenericInternalFunction(this,3, globals));
		break;;
		}
			// On no match, Callxoperator gets the empty stream, a symbol atom in exp is returned
			// as the value, and any other exp raises OutOfTheLanguageException.
			if(consFrame==KStream.theEmptyStream)
		if(exp==TyperSymbols.Callxoperator)return KStream.theEmptyStream;
		else if(exp is SymbolAtom)return exp;else throw new OutOfTheLanguageException(exp);
	
		// Null when closureid has no case, since consFrame is then null rather than the empty
		// stream.
		return result;
	}
}

}
