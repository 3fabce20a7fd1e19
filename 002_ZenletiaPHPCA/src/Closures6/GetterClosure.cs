/*
 * Implements the zero-argument getters of the expression type as one closure class whose closureid
 * picks the body to run. Ids 0 and 1 test TypeKeyword and Handle directly, while 2 and 4 each
 * build a second closure (ids 3 and 5) that copies CompleteName or Parent into Temp before testing
 * it. Every body tests a stored field with IsNull and hands the result to ifinternalfunction with
 * a pair of labels that lead back into ifmethod: one label computes the value and stores it with
 * setVariable, the other returns what is already stored. Computing CompleteName or Parent calls
 * GetHandle first.
 */
using System;
namespace Zenletia.PHPCA.Closures6
{
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.streams.tabling;
using Zenletia.Kablok.Runtime.evaluator.environments;

[Serializable]
public class GetterClosure : ClosureAtom
{
/// <summary>
/// Selects the body in apply; an id outside 0 to 5 matches no case and apply returns null.
/// </summary>
private int closureid=0;
public  GetterClosure(int cid, Environment env, Globals globals): base(env){
	closureid = cid;
}
public Flowable
 GetParentBody(Environment env, Globals globals)
{
   return new GetterClosure(5,env,globals).apply(Compound.nil, null, globals);
}
/// <summary>
/// Copies Parent into Temp in the frame that apply adjoined, so the copy is local to this call,
/// then tests it; label 426 computes and stores a parent, label 425 returns Temp.
/// </summary>
public Flowable
 ComputeParent(Environment env, Globals globals)
{
   ((Sexp)env.defineVariable(WellKnownSymbols.Temp,env.lookupVariable(WellKnownSymbols.Parent))).forceAllSolutions();
   return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(426,425,this,env,globals));
}
public Flowable
 GetCompleteNameBody(Environment env, Globals globals)
{
   return new GetterClosure(3,env,globals).apply(Compound.nil, null, globals);
}
/// <summary>
/// Same pattern as ComputeParent, for CompleteName, with labels 424 and 423.
/// </summary>
public Flowable
 ComputeCompleteName(Environment env, Globals globals)
{
   ((Sexp)env.defineVariable(WellKnownSymbols.Temp,env.lookupVariable(WellKnownSymbols.CompleteName))).forceAllSolutions();
   return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(424,423,this,env,globals));
}
public Flowable
 GetHandleBody(Environment env, Globals globals)
{
   // The conditional is forced only for its effect of filling Handle; its own result, Globals.TRUE
   // or the setVariable result, is dropped and Handle is read again.
   env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Handle).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(422,421,this,env,globals)).forceAllSolutions();
   return env.lookupVariable(WellKnownSymbols.Handle);
}
public Flowable
 GetExpTypeBody(Environment env, Globals globals)
{
   return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(420,419,this,env,globals));
}
public override Flowable
 apply(Compound args, Flowable exp, Globals globals){
 Flowable value = null;Flowable bindings=null;
   switch(closureid){
     case 5:
       // Each getter takes no arguments; a non-empty list sets bindings to the empty stream and is
       // handled after the switch.
       if(args == Compound.nil){
        bindings = PairFrame.nil;
        value = ComputeParent(env.adjoin(bindings.getHead()),globals);
       }else bindings = KStream.theEmptyStream;
        break;
     case 3:
       if(args == Compound.nil){
        bindings = PairFrame.nil;
        value = ComputeCompleteName(env.adjoin(bindings.getHead()),globals);
       }else bindings = KStream.theEmptyStream;
        break;
     case 4:
       if(args == Compound.nil){
        bindings = PairFrame.nil;
        value = GetParentBody(env.adjoin(bindings.getHead()),globals);
       }else bindings = KStream.theEmptyStream;
        break;
     case 2:
       if(args == Compound.nil){
        bindings = PairFrame.nil;
        value = GetCompleteNameBody(env.adjoin(bindings.getHead()),globals);
       }else bindings = KStream.theEmptyStream;
        break;
     case 1:
       if(args == Compound.nil){
        bindings = PairFrame.nil;
        value = GetHandleBody(env.adjoin(bindings.getHead()),globals);
       }else bindings = KStream.theEmptyStream;
        break;
     case 0:
       if(args == Compound.nil){
        bindings = PairFrame.nil;
        value = GetExpTypeBody(env.adjoin(bindings.getHead()),globals);
       }else bindings = KStream.theEmptyStream;
        break;
   	}
    // On an argument mismatch, an exp equal to CallXOperator yields no solutions, a symbol exp is
    // returned unchanged, and any other exp throws OutOfTheLanguageException.
    if(bindings == KStream.theEmptyStream){
    	 if(exp == WellKnownSymbols.CallXOperator)value = KStream.theEmptyStream;
    	 else	if(exp is SymbolAtom) value = exp;
    	 else throw new OutOfTheLanguageException(exp);
    }
    return value;
}
public override Flowable ifmethod(int label,Environment env,Globals globals) {
 Flowable value = null;
	switch (label) {
		case 425: value = env.lookupVariable(WellKnownSymbols.Temp);break;
		// Parent becomes StGetParent applied to the one-element list holding the handle that
		// GetHandle returns.
		case 426: value = env.setVariable(WellKnownSymbols.Parent,env.lookupVariable(WellKnownSymbols.StGetParent).apply(env.lookupVariable(WellKnownSymbols.GetHandle).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals));break;
		case 423: value = env.lookupVariable(WellKnownSymbols.Temp);break;
		case 424: value = env.setVariable(WellKnownSymbols.CompleteName,env.lookupVariable(WellKnownSymbols.StGetCompleteName).apply(env.lookupVariable(WellKnownSymbols.GetHandle).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals));break;
		case 421: value = Globals.TRUE;break;
		// crossCons builds the two-element list (ContextClassification, result of CalcHandle) as
		// the MakeHandle arguments, and the result becomes the stored Handle.
		case 422: value = env.setVariable(WellKnownSymbols.Handle,env.lookupVariable(WellKnownSymbols.MakeHandle).apply(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(WellKnownSymbols.CalcHandle).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals));break;
		case 419: value = env.lookupVariable(WellKnownSymbols.TypeKeyword);break;
		case 420: value = env.setVariable(WellKnownSymbols.TypeKeyword,env.lookupVariable(WellKnownSymbols.CalcType).apply(Compound.nil,null,globals));break;
	}
	return value;
}
}
}
