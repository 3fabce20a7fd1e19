/*
 * Four closure bodies are selected by the constructor id, and all of them read LeftSide or Name
 * from the captured environment. Ids 0, 2 and 3 take no arguments and forward computed lists to
 * DollarDot, to Segment, or to the procedure returned by GetHandle. Id 1 takes one classification
 * and tests whether the head of LeftSide is a VjReference. On a match it compares the
 * classification with TypeName to choose which name becomes LeftSide's context classification,
 * then stores the classification in ContextClassification. Labels 407 to 410 in ifmethod are the
 * branches of that two-level conditional.
 */
using System;
using Kabloq = Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.Closures6 {
#region ForEachClosure
#region Closure Declaration
[Serializable]
public class ForEachClosure : ClosureAtom {

	#region Methods
	/// <summary>
	/// Label 409 returns nil. Label 410 runs the IsEqual test of Classification against TypeName
	/// and chains to 408 or 407. Those two differ only in passing TypeName or ExpressionName to
	/// SetContextClassification on LeftSide.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals) {
		Flowable result = null;
		switch(label) {
		//Labels
		case 409 : {
			result = Compound.nil;
			break;
		}
		case 410 : {
			result = env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.Classification).crossCons(env.lookupVariable(WellKnownSymbols.TypeName).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(408, 407, this, env, globals));
			break;
		}
		case 407 : {
			result = /*MPropertyInvocation*/MUtils.the_sexecuting(WellKnownSymbols.SetContextClassification, env.lookupVariable(WellKnownSymbols.LeftSide)).apply(env.lookupVariable(WellKnownSymbols.ExpressionName).crossCons(Compound.nil), null, globals);
			break;
		}
		case 408 : {
			result = /*MPropertyInvocation*/MUtils.the_sexecuting(WellKnownSymbols.SetContextClassification, env.lookupVariable(WellKnownSymbols.LeftSide)).apply(env.lookupVariable(WellKnownSymbols.TypeName).crossCons(Compound.nil), null, globals);
			break;
		}
		}
		return result;
	}
	#endregion

	#region applyImplementation

	/// <summary>
	/// GetHandle is called with no arguments, and its result is itself applied as a procedure to
	/// the one-element list (StType).
	/// </summary>
	public Flowable ApplyNamedProcedure(Environment env, Globals globals) {
		return env.lookupVariable(WellKnownSymbols.GetHandle).apply (Compound.nil, null, globals).apply (env.lookupVariable(WellKnownSymbols.StType).crossCons(Compound.nil), null, globals);
	}
	/// <summary>
	/// crossAppend is used here, where ApplyEvaluatedArgs uses crossCons, so the CalcHandle result
	/// is joined with (Name) rather than placed as a single leading element.
	/// </summary>
	public Flowable ApplyAppendedArgs(Environment env, Globals globals) {
		return env.lookupVariable(WellKnownSymbols.Segment).apply (/*MPropertyInvocation*/MUtils.the_sexecuting(WellKnownSymbols.CalcHandle, env.lookupVariable(WellKnownSymbols.LeftSide)).apply (Compound.nil, null, globals).crossAppend(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil)), null, globals);
	}
	/// <summary>
	/// Binds Classification only when args is a one-element list. Otherwise it returns the empty
	/// stream, and apply takes its fallback.
	/// </summary>
	public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
		Frame newframe = PairFrame.nil; 
		if(exp!=Compound.nil && exp.cdr==Compound.nil){
			newframe = newframe.addBinding(new Binding(WellKnownSymbols.Classification, (Flowable) exp.car));
			return newframe;
		}
		else return KStream.theEmptyStream;
	}
	public Flowable RunAndStoreResult(Environment env, Globals globals) {
		// The conditional chain is forced to run before ContextClassification is assigned, and the
		// chain's value is discarded. RunAndStoreResult returns only the result of setVariable.
		HasMatch(env, globals).flatmap(new ifinternalfunction(410, 409, this, env, globals)).forceAllSolutions();
		return env.setVariable(WellKnownSymbols.ContextClassification, env.lookupVariable(WellKnownSymbols.Classification));
	}
	public Flowable HasMatch(Environment env, Globals globals) {
		// Only the head of the LeftSide value is tested.
		Sexp vars = env.lookupVariable(WellKnownSymbols.LeftSide).getHead();
		Flowable valdam = null; Frame cframe = PairFrame.nil; 
		// CheckTypeMatch is given the empty frame and returns it on success, so the outcome
		// collapses to Globals.TRUE or Globals.FALSE.
		if((valdam = CheckTypeMatch(vars, PairFrame.nil, env, globals))!=KStream.theEmptyStream)
			{ return Globals.TRUE; }
		else {valdam = PairFrame.nil; return Globals.FALSE;}
	}
	public Flowable CheckTypeMatch(Sexp expr, Frame cframe, Environment env, Globals globals) {
		if(!AMHelper.isType(WellKnownSymbols.VjReference, expr, env, globals))
			return KStream.theEmptyStream;
		return cframe;
	}
	public Flowable ApplyEvaluatedArgs(Environment env, Globals globals) {
		// Passes a two-element list: first the result of invoking Clone on LeftSide with no
		// arguments, then the value of Name.
		return env.lookupVariable(WellKnownSymbols.DollarDot).apply (/*MPropertyInvocation*/MUtils.the_sexecuting(WellKnownSymbols.Clone, env.lookupVariable(WellKnownSymbols.LeftSide)).apply (Compound.nil, null, globals).crossCons(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil)), null, globals);
	}

	#endregion

	#region Constructor
	private int closureid=0;
	public ForEachClosure(int cid, Environment env, Globals globals) : base(env) { closureid=cid; }
	#endregion

	#region Apply

	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Flowable result=null;
		Flowable valdam = null;
		Frame cframe = null;
		switch(closureid) {
		case 3: {
			if(args==Compound.nil){
				valdam = PairFrame.nil;
				result = ApplyNamedProcedure((env).adjoin((Frame) valdam.getHead()), globals);
			}
			else valdam = KStream.theEmptyStream;
			break;
		}
		case 2: {
			if(args==Compound.nil){
				valdam = PairFrame.nil;
				result = ApplyAppendedArgs((env).adjoin((Frame) valdam.getHead()), globals);
			}
			else valdam = KStream.theEmptyStream;
			break;
		}
		case 1: {
			valdam = BindSingleArgument(args, env, globals); if(valdam!=KStream.theEmptyStream)
				{ result = RunAndStoreResult((env).adjoin((Frame) valdam.getHead()), globals); }
			break;
		}
		case 0: {
			if(args==Compound.nil){
				valdam = PairFrame.nil;
				result = ApplyEvaluatedArgs((env).adjoin((Frame) valdam.getHead()), globals);
			}
			else valdam = KStream.theEmptyStream;
			break;
		}
		}
		
		// On an arity mismatch, CallXOperator gives the empty stream and a symbol exp is returned
		// as is. Any other exp throws OutOfTheLanguageException.
		if(valdam == KStream.theEmptyStream){
			if(exp == WellKnownSymbols.CallXOperator) result = KStream.theEmptyStream;
			else if(exp is SymbolAtom) result = exp;
			else throw new OutOfTheLanguageException(exp);
		}
		return result;
	}
	#endregion
}
#endregion 	// Closure Declaration
#endregion	// ForEachClosure
}	// Closures6
