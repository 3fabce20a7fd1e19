/*
 * Implements a closure whose four cases, chosen by closureid, bind nothing and only select a
 * result. Cases 0 and 1 accept just the empty argument list and return m2644. Case 2 accepts one
 * argument of type m2730 and returns m2644, while case 3 accepts the same shape and returns
 * Globals.FALSE. Every other argument shape goes to the fallback on exp in apply.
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
	public class ListProcedure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
	    /// <summary>
	    /// Checks only shape and type, so the frame returned on success is the empty PairFrame.nil.
	    /// With no braces, the inner if/else forms the whole body of the outer if, and the final
	    /// else belongs to the outer test. For example, (x) with x of type m2730 succeeds, (x) of
	    /// another type fails the inner test, and () or (x y) reaches the final else.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.environments.Frame _ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
	 if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(PHPTyper.Closures6.KnownSymbols.m2730, exp.car, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	 else return _;
	 else
	  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Returns the shared FALSE value; the argument was never bound and plays no part in the
	/// result.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase3(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;}
	
	/// <summary>
	/// Uses the same shape and m2730 type test as MatchCase3 and also adds no binding.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.environments.Frame _ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
	 if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(PHPTyper.Closures6.KnownSymbols.m2730, exp.car, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	 else return _;
	 else
	  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Returns m2644 as seen through the captured environment; RunCase1 and RunCase0 do the same.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase2(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        return env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2644);}
	
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase1(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        return env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2644);}
	
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase0(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        return env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2644);}
	
	/// <summary>
	/// Selects the case that apply runs; it is set only by the constructor.
	/// </summary>
	int closureid = 0;
	/// <summary>
	/// cid 0 to 3 selects a case, and env is handed to ClosureAtom for apply to extend.
	/// </summary>
	public ListProcedure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env) { closureid = cid; }
	/// <summary>
	/// Dispatches on closureid against the inherited env. An id outside 0 to 3 leaves both locals
	/// null and the method returns null.
	/// </summary>
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
	        Zenletia.Kablok.Runtime.evaluator.streams.Flowable try_result = null;
	        switch (closureid) {
	        
	 case 3: try_result = MatchCase3(args,env, globals); if(try_result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = RunCase3(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals); break;

	 case 2: try_result = MatchCase2(args,env, globals); if(try_result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = RunCase2(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals); break;

	 // Cases 1 and 0 have no MatchCase method and match only the empty argument list, with
	 // PairFrame.nil as the frame. Passing any argument sets try_result to the empty stream and
	 // leads to the fallback.
	 case 1:
	 if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
	  {
	   try_result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	   result = RunCase1(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals);
	  }
	 else try_result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	 break;

	 case 0:
	 if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
	  {
	   try_result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	   result = RunCase0(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals);
	  }
	 else try_result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	 break;
	        }
	        // For example, calling case 2 with two arguments fails the match. The call then yields
	        // an empty stream when exp is z12789, returns exp when it is a SymbolAtom, and
	        // otherwise throws OutOfTheLanguageException.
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
