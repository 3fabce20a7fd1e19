/*
 * Dispatches apply on the id chosen at construction to one of four bodies over a shared
 * environment. Id 3 copies its single argument into ParametersList, and id 2 accepts a single
 * argument and returns the empty list. Id 1 snapshots IsFromUser into a newly defined Temp and
 * branches on an IsNull test of it. Id 0 reaches id 1 by building a fresh DefineClosure over the
 * same environment. The branch labels 403 and 404 are resolved by ifmethod when the callback
 * created in DefineAndIterate runs.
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
#region DefineClosure
#region Closure Declaration
[Serializable]
public class DefineClosure : ClosureAtom {

	#region Methods
	/// <summary>
	/// Label 403 yields the saved Temp value. Label 404 calls GetHandle with no arguments, passes
	/// that result to StIsFromUser and stores the outcome in IsFromUser.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals) {
		Flowable result = null;
		switch(label) {
		//Labels
		case 403 : {
			result = env.lookupVariable(WellKnownSymbols.Temp);
			break;
		}
		case 404 : {
			result = env.setVariable(WellKnownSymbols.IsFromUser, env.lookupVariable(WellKnownSymbols.StIsFromUser).apply (env.lookupVariable(WellKnownSymbols.GetHandle).apply (Compound.nil, null, globals).crossCons(Compound.nil), null, globals));
			break;
		}
		}
		return result;
	}
	#endregion

	#region applyImplementation
	/// <summary>
	/// Succeeds only for a one-element list, binding Params to its sole element. Any other length
	/// gives the empty stream.
	/// </summary>
	public Flowable BindTarget(Compound exp, Environment env, Globals globals) {
		Frame newframe = PairFrame.nil; 
		if(exp!=Compound.nil && exp.cdr==Compound.nil){
			newframe = newframe.addBinding(new Binding(WellKnownSymbols.Params, (Flowable) exp.car));
			return newframe;
		}
		else return KStream.theEmptyStream;
	}
	public Flowable StoreTarget(Environment env, Globals globals) {
		return env.setVariable(WellKnownSymbols.ParametersList, env.lookupVariable(WellKnownSymbols.Params));
	}
	public Flowable BindSource(Compound exp, Environment env, Globals globals) {
		Frame newframe = PairFrame.nil; 
		if(exp!=Compound.nil && exp.cdr==Compound.nil){
			newframe = newframe.addBinding(new Binding(WellKnownSymbols.Value, (Flowable) exp.car));
			return newframe;
		}
		else return KStream.theEmptyStream;
	}
	/// <summary>
	/// The Value bound by BindSource is not read here, so only the one-argument check decides
	/// between returning nil and the fallback in apply.
	/// </summary>
	public Flowable ReturnEmptyList(Environment env, Globals globals) {
		return Compound.nil;
	}
	/// <summary>
	/// Applying a new id-1 closure to the empty list sends control into DefineAndIterate, with the
	/// adjoined environment as that closure's captured env.
	/// </summary>
	public Flowable RunNestedClosure(Environment env, Globals globals) {
		return new DefineClosure(1, env, globals).apply (Compound.nil, null, globals);
	}
	/// <summary>
	/// Temp is defined first, and that definition is forced before Temp is looked up for the IsNull
	/// test. flatmap then hands each IsNull result to an ifinternalfunction carrying labels 404 and
	/// 403, which ifmethod resolves.
	/// </summary>
	public Flowable DefineAndIterate(Environment env, Globals globals) {
		((Sexp) env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.IsFromUser))).forceAllSolutions();
		return env.lookupVariable(WellKnownSymbols.IsNull).apply (env.lookupVariable(WellKnownSymbols.Temp).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(404, 403, this, env, globals));
	}

	#endregion

	#region Constructor
	private int closureid=0;
	public DefineClosure(int cid, Environment env, Globals globals) : base(env) { closureid=cid; }
	#endregion

	#region Apply

	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Flowable result=null;
		Flowable valdam = null;
		Frame cframe = null;
		switch(closureid) {
		case 1: {
			if(args==Compound.nil){
				valdam = PairFrame.nil;
				result = DefineAndIterate((env).adjoin((Frame) valdam.getHead()), globals);
			}
			else valdam = KStream.theEmptyStream;
			break;
		}
		case 3: {
			valdam = BindTarget(args, env, globals); if(valdam!=KStream.theEmptyStream)
				{ result = StoreTarget((env).adjoin((Frame) valdam.getHead()), globals); }
			break;
		}
		case 2: {
			valdam = BindSource(args, env, globals); if(valdam!=KStream.theEmptyStream)
				{ result = ReturnEmptyList((env).adjoin((Frame) valdam.getHead()), globals); }
			break;
		}
		case 0: {
			if(args==Compound.nil){
				valdam = PairFrame.nil;
				result = RunNestedClosure((env).adjoin((Frame) valdam.getHead()), globals);
			}
			else valdam = KStream.theEmptyStream;
			break;
		}
		}
		
		// On an arity mismatch, CallXOperator gives the empty stream and a symbol exp is returned
		// unchanged. Anything else throws OutOfTheLanguageException.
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
#endregion	// DefineClosure
}	// Closures6
