/*
 * Runtime closures share one captured environment, and the integer id given to the constructor
 * picks which body apply runs. Ids 0 and 1 set and read TSelf, id 2 passes one argument to
 * GeneralNameCorrection, and id 3 builds an argument list for StringAppend. Each body runs in env
 * adjoined with a frame that is empty or binds the one accepted argument.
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
#region AssignClosure
#region Closure Declaration
[Serializable]
public class AssignClosure : ClosureAtom {

	#region Methods
	#endregion

	#region applyImplementation

	/// <summary>
	/// Builds the three-element list (appendNamesResult Dot Name). AppendNames is invoked on the
	/// LeftSide value with no arguments, and its result comes first, followed by the Dot literal
	/// and the value of Name.
	/// </summary>
	public Flowable ApplyExtendedArgs(Environment env, Globals globals) {
		return env.lookupVariable(WellKnownSymbols.StringAppend).apply (/*MPropertyInvocation*/MUtils.the_sexecuting(WellKnownSymbols.AppendNames, env.lookupVariable(WellKnownSymbols.LeftSide)).apply (Compound.nil, null, globals).crossCons(((Sexp) SexpLiterals.Dot).crossCons(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil))), null, globals);
	}
	/// <summary>
	/// Accepts only a one-element list. For (x) it returns a frame binding Name to x. Both () and
	/// (x y) yield the empty stream, which apply treats as a failed match.
	/// </summary>
	public Flowable BindArgument(Compound exp, Environment env, Globals globals) {
		Frame newframe = PairFrame.nil; 
		if(exp!=Compound.nil && exp.cdr==Compound.nil){
			newframe = newframe.addBinding(new Binding(WellKnownSymbols.Name, (Flowable) exp.car));
			return newframe;
		}
		else return KStream.theEmptyStream;
	}
	public Flowable ApplyArgument(Environment env, Globals globals) {
		return env.lookupVariable(WellKnownSymbols.GeneralNameCorrection).apply (env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil), null, globals);
	}
	public Flowable GetResultValue(Environment env, Globals globals) {
		return env.lookupVariable(WellKnownSymbols.TSelf);
	}
	public Flowable BindValue(Compound exp, Environment env, Globals globals) {
		Frame newframe = PairFrame.nil; 
		if(exp!=Compound.nil && exp.cdr==Compound.nil){
			newframe = newframe.addBinding(new Binding(WellKnownSymbols.Me, (Flowable) exp.car));
			return newframe;
		}
		else return KStream.theEmptyStream;
	}
	/// <summary>
	/// The adjoined frame binds only Me, so TSelf has to be reachable from the captured environment
	/// for setVariable to reach it.
	/// </summary>
	public Flowable StoreValue(Environment env, Globals globals) {
		return env.setVariable(WellKnownSymbols.TSelf, env.lookupVariable(WellKnownSymbols.Me));
	}

	#endregion

	#region Constructor
	private int closureid=0;
	public AssignClosure(int cid, Environment env, Globals globals) : base(env) { closureid=cid; }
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
				result = ApplyExtendedArgs((env).adjoin((Frame) valdam.getHead()), globals);
			}
			else valdam = KStream.theEmptyStream;
			break;
		}
		case 2: {
			valdam = BindArgument(args, env, globals); if(valdam!=KStream.theEmptyStream)
				{ result = ApplyArgument((env).adjoin((Frame) valdam.getHead()), globals); }
			break;
		}
		case 1: {
			if(args==Compound.nil){
				valdam = PairFrame.nil;
				result = GetResultValue((env).adjoin((Frame) valdam.getHead()), globals);
			}
			else valdam = KStream.theEmptyStream;
			break;
		}
		case 0: {
			valdam = BindValue(args, env, globals); if(valdam!=KStream.theEmptyStream)
				{ result = StoreValue((env).adjoin((Frame) valdam.getHead()), globals); }
			break;
		}
		}
		
		// A failed arity check returns the empty stream when exp is CallXOperator and returns the
		// symbol itself when exp is a symbol. Any other exp raises OutOfTheLanguageException. An
		// id outside 0 to 3 leaves valdam and result null, so null is returned.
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
#endregion	// AssignClosure
}	// Closures6
