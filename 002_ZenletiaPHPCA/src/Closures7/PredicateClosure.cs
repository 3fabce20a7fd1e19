/*
 * Implements four small runtime procedures on one closure class, picked by the id given at
 * construction: three fetch a value with Get by a string key built from their arguments, and one
 * tests a name against the table stored under ConstantsName. Each call to apply runs the matching
 * Bind method, which checks the argument count and returns either a frame of bindings or
 * theEmptyStream. On a match the frame is adjoined to the closure's environment, and the matching
 * Expand method reads the bound symbols back with lookupVariable. ExpandFirstQuery passes its test
 * result to an ifinternalfunction that calls back into ifmethod with one of two labels. When the
 * arguments don't fit, the tail of apply decides between an empty stream, returning exp, or
 * throwing.
 */
namespace Zenletia.PHPCA.Closures7 {
using System;
[Serializable]
public class PredicateClosure:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{
/// <summary>
/// Callback target for the ifinternalfunction built in ExpandFirstQuery, which carries labels 1782
/// and 1781. Each of those labels maps to a fixed boolean, and any other label returns null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnv = null;
switch(label){
    case 1781:
        returnv = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;;
        break;
    case 1782:
        returnv = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;;
        break;
}
return returnv;
}
/// <summary>
/// Matches exactly two arguments, binding the first to Class and the second to Var in a fresh
/// PairFrame. Any other count returns theEmptyStream, which apply treats as no match. For args
/// (Foo, Bar) the frame holds Class=Foo and Var=Bar, which ExpandWithPredicate then looks up.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
Zenletia.Kablok.Runtime.evaluator.environments.Frame frameText = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((exp.Length() == 2)))
   { frameText = frameText.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Class,exp.car)); exp = exp.cdr;

// exp was moved past the first element just above, so exp.car here is the second argument.
frameText = frameText.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Var,exp.car)); exp = exp.cdr;

return frameText;

}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Class variable key: DollarCPrefix, the lowercased class, a dot and the variable, whose case is
/// kept.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandWithPredicate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Evaluates Get on StringAppend of four parts: DollarCPrefix, SecureDowncase of Class, DotString
// and Var. Each crossCons chain builds an argument list that ends in Compound.nil, and the inner
// calls run before the outer ones, so the key string exists before Get sees it.
return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Get)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.StringAppend)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.DollarCPrefix).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.SecureDowncase)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Class)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.DotString).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Var)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);;
}
/// <summary>
/// Matches exactly one argument: exp must be non-empty and its cdr empty. A one-element list binds
/// Fname to that element, while an empty list or two or more elements yield theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOperandFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
Zenletia.Kablok.Runtime.evaluator.environments.Frame frameText = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
   { frameText = frameText.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Fname,exp.car));

return frameText;

}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandOperandQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Gets the value whose key is StringAppend of FPrefix and SecureDowncase of Fname. Unlike
// ExpandWithPredicate, there is no DotString part, so the key has only two pieces.
return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Get)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.StringAppend)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.FPrefix).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.SecureDowncase)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Fname)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);;
}
/// <summary>
/// Same one-argument check as BindOperandFrame, but the argument is bound to Class for
/// ExpandPredicateQuery.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPredicateFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
Zenletia.Kablok.Runtime.evaluator.environments.Frame frameText = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
   { frameText = frameText.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Class,exp.car));

return frameText;

}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandPredicateQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Builds the key from CPrefix and SecureDowncase of Class and passes it to Get. It uses the same
// prefix as RelationClosure2's class-and-method key, but adds no DotString or member part.
return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Get)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.StringAppend)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.CPrefix).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.SecureDowncase)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Class)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);;
}
/// <summary>
/// One-argument check again, this time binding the argument to Name.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
Zenletia.Kablok.Runtime.evaluator.environments.Frame frameText = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
   { frameText = frameText.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Name,exp.car));

return frameText;

}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFirstQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Fetches the table stored under ConstantsName in WorkingSet, looks Name up in it with Gethash,
// and applies NullP to that entry. The result is flatmapped through an ifinternalfunction holding
// labels 1782 and 1781, this closure and the env that has Name bound. The final value therefore
// comes from ifmethod as FALSE or TRUE, not from NullP directly.
return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.NullP)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Gethash)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Name)).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.Gethash)).apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.ConstantsName).crossCons( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(PredefinedSymbols.WorkingSet)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1782,1781,this,env,globals));
;
}
/// <summary>
/// Selects which Bind/Expand pair apply runs. It is set only by the constructor, and the ids 0 to 3
/// are handled.
/// </summary>
int closureid = 0;
/// <summary>
/// The environment goes to the base class and becomes the env that apply extends; globals is not
/// kept.
/// </summary>
public PredicateClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env) { closureid = cid; }
/// <summary>
/// For the closure's id, the Bind method checks args. When it returns a frame, the head of that
/// result is cast to Frame and adjoined to env, so the Expand method can look up the bound symbols.
/// An id outside 0 to 3 leaves iterate null, so the fallback below is skipped and null is returned.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals){
Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnv = null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable iterate = null; 
switch(closureid){
    case 3:
        iterate = BindPairFrame(args, env, globals);
        if (iterate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnv = ExpandWithPredicate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)iterate.getHead()),globals); 
        break;
    case 2:
        iterate = BindOperandFrame(args, env, globals);
        if (iterate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnv = ExpandOperandQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)iterate.getHead()),globals); 
        break;
    case 1:
        iterate = BindPredicateFrame(args, env, globals);
        if (iterate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnv = ExpandPredicateQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)iterate.getHead()),globals); 
        break;
    case 0:
        iterate = BindFirstFrame(args, env, globals);
        if (iterate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnv = ExpandFirstQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)iterate.getHead()),globals); 
        break;
}
// Runs only when the argument count did not match. If exp is CallXOperator, the call yields
// theEmptyStream; a SymbolAtom exp is returned unchanged; anything else raises
// OutOfTheLanguageException carrying exp.
if (iterate == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
if (exp == PredefinedSymbols.CallXOperator) returnv = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) returnv = exp; 
else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
return returnv;
}
}
}
