/*
 * Implements a closure with five cases chosen by closureid. Cases 0, 2, 3 and 4 take exactly one
 * argument and bind it to a case-specific symbol, with case 0 also requiring the z12689 type; case
 * 1 takes no arguments. The cases share the variables m2650, m2652 and m2644 through the captured
 * environment. Case 0 folds its argument into m2650 through z12695, case 2 stores its argument in
 * m2652, and case 1 reads m2652 back. Case 3 creates a fresh case-4 closure over its own extended
 * environment and passes it to z12711.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;

using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils.Type;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

using utils = Zenletia.Kablok.Runtime.utils;
using matcher = Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures6 {
	[global::System.Serializable()]
	public class EqualityProcedure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
	/// <summary>
	/// Binds any single argument to m2614 without a type test; an empty or longer list fails.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.environments.Frame _ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
	 _ = _.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures6.KnownSymbols.m2614, exp.car));
	 return _;
	}
	else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Creates an EqualityProcedure with id 4 over this case's environment, which includes the
	/// m2614 binding, and applies z12711 to (that closure, m2614). Any later call of that closure
	/// runs MatchCase4 and RunCase4 through apply.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase3(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        return (env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12711)).apply((new EqualityProcedure(4,env, globals)).crossCons((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2614)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);}
	
	/// <summary>
	/// Binds the single argument to m2714 for RunCase4.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase4(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.environments.Frame _ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
	 _ = _.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures6.KnownSymbols.m2714, exp.car));
	 return _;
	}
	else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Passes z12713 and the argument in m2714 to MUtils.the_sexecuting. It applies the result to a
	/// one-element list holding m2644, as looked up in the environment that RunCase3 captured.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase4(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        return (matcher.MUtils.the_sexecuting(PHPTyper.Closures6.KnownSymbols.z12713, env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2714))).apply((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2644)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);}
	
	/// <summary>
	/// Binds the single argument to m2706 for RunCase2.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.environments.Frame _ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
	 _ = _.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures6.KnownSymbols.m2706, exp.car));
	 return _;
	}
	else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Stores the argument in m2652 through setVariable and forces that step, so the assignment is
	/// done before the current m2644 is returned. Case 1 later returns the stored value.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase2(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        (env.setVariable(PHPTyper.Closures6.KnownSymbols.m2652, env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2706))).forceAllSolutions();
	        return env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2644);}
	
	/// <summary>
	/// Returns m2652 as last set by case 2; apply runs this only for an empty argument list.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase1(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        return env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2652);}
	
	/// <summary>
	/// Requires one argument that passes the z12689 type test and binds it to z12685. A wrong type
	/// fails the match just as a wrong count does.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.environments.Frame _ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
	 if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(PHPTyper.Closures6.KnownSymbols.z12689, exp.car, env, globals)) _ = _.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures6.KnownSymbols.z12685, exp.car));
	 else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	 return _;
	}
	else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Replaces m2650 with z12695 applied to (old m2650, argument). The old value is read before
	/// setVariable runs, so each call builds on the previous result. setVariable's own stream is
	/// returned unforced.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase0(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        return env.setVariable(PHPTyper.Closures6.KnownSymbols.m2650, (env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12695)).apply((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2650)).crossCons((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12685)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));}
	
	int closureid = 0;
	/// <summary>
	/// cid 0 to 4 selects the case, and env is handed to ClosureAtom for apply to extend.
	/// </summary>
	public EqualityProcedure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env) { closureid = cid; }
	/// <summary>
	/// Dispatches on closureid. The match frame is adjoined to the inherited env before the RunCase
	/// method runs, and an id outside 0 to 4 leaves both locals null so the method returns null.
	/// </summary>
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
	        Zenletia.Kablok.Runtime.evaluator.streams.Flowable try_result = null;
	        switch (closureid) {
	        
	 case 4: try_result = MatchCase4(args,env, globals); if(try_result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = RunCase4(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals); break;

	 case 3: try_result = MatchCase3(args,env, globals); if(try_result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = RunCase3(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals); break;

	 case 2: try_result = MatchCase2(args,env, globals); if(try_result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = RunCase2(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals); break;

	 // Case 1 has no MatchCase method and matches only the empty argument list. PairFrame.nil
	 // serves as the frame, so RunCase1 runs with no added bindings. Any argument sets try_result
	 // to the empty stream and leads to the fallback.
	 case 1:
	 if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
	  {
	   try_result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	   result = RunCase1(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals);
	  }
	 else try_result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	 break;

	 case 0: try_result = MatchCase0(args,env, globals); if(try_result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = RunCase0(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals); break;
	        }
	        // Fallback when the case fails to match. The object z12789 gives an empty stream, a
	        // SymbolAtom exp is returned as the result, and any other exp, including a null one
	        // that is not z12789, throws OutOfTheLanguageException.
	        if (try_result == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
	            if (exp == PHPTyper.Closures6.KnownSymbols.z12789)
	                result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	            else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
	                result = exp;
	            else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
	        return result;
	    }
	}
}
