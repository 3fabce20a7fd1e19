/*
 * Implements a closure whose behaviour is fixed by the closureid given at construction. apply
 * sends the argument list to the matching MatchCaseN. That method accepts exactly one argument,
 * type-tested with AMHelper.isType in cases 1 to 3, and returns a frame binding it, or
 * KStream.theEmptyStream when the match fails. On a match, apply adjoins the frame to the captured
 * environment and runs RunCaseN, which looks up, defines or sets variables and applies procedures
 * found there. RunCase1 hands its two conditional steps to ifmethod through label pairs, and when
 * no case matches, apply derives the result from exp.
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
	public class ClauseProcedure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
	    /// <summary>
	    /// Holds the code for the labels carried by the two ifinternalfunction objects that
	    /// RunCase1 builds. Each of those objects also carries this closure, env and globals.
	    /// Because that env already holds MatchCase1's m2614 binding, cases 291 and 292 can read
	    /// m2614. A label with no case leaves result null, and null is returned.
	    /// </summary>
	    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
	        switch (label) {
	
	            case 291:
	                // Hands back the argument that MatchCase1 bound under m2614, unchanged.
	                result = env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2614);
	                break;
	            case 292:
	                // Applies m2746 to four entries: z12747 applied to (m2614), TypeLabels.m2748,
	                // z12749 applied to (m2650), and TypeLabels.m2750. Each inner crossCons chain
	                // ends in Compound.nil, so each inner call gets a one-element list.
	                result = (env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2746)).apply((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12747)).apply(((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2614)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(PHPTyper.Closures6.TypeLabels.m2748))).crossCons((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12749)).apply(((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2650)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(PHPTyper.Closures6.TypeLabels.m2750))).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
	                break;
	            case 289:
	                // Yields the runtime's shared FALSE value without calling anything.
	                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
	                break;
	            case 290:
	                // Applies z12751 to (m2650 z12651); both values are looked up in env at the
	                // moment this label runs.
	                result = (env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12751)).apply(((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2650)).crossCons((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12651)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
	                break;
	        }
	        return result;
	    }
	/// <summary>
	/// Succeeds only on a one-element list whose element passes the z12765 type test, and binds
	/// that element to z12761 for RunCase3. For example, (x) with x of that type gives a frame
	/// holding z12761 = x. (x y) fails the cdr check, and the empty list fails the nil check.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        // The match result is the frame value that addBinding returns, so it is reassigned to
	        // _ rather than discarded.
	        Zenletia.Kablok.Runtime.evaluator.environments.Frame _ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
	 if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(PHPTyper.Closures6.KnownSymbols.z12765, exp.car, env, globals)) _ = _.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures6.KnownSymbols.z12761, exp.car));
	 else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	 return _;
	}
	else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Applies z12617 to (m2644 z12761) and passes that result with the symbol m2678 to
	/// MUtils.the_sexecuting. It then applies what comes back to an empty argument list with a null
	/// exp.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase3(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        return (matcher.MUtils.the_sexecuting(PHPTyper.Closures6.KnownSymbols.m2678, ((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12617)).apply(((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2644)).crossCons(((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12761)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals)))).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),((Zenletia.Kablok.Runtime.evaluator.Globals)(globals)));}
	
	/// <summary>
	/// Uses the same test as MatchCase3: one argument of type z12765, bound to z12761, which
	/// RunCase2 reads.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.environments.Frame _ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
	 if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(PHPTyper.Closures6.KnownSymbols.z12765, exp.car, env, globals)) _ = _.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures6.KnownSymbols.z12761, exp.car));
	 else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	 return _;
	}
	else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Runs four forced steps in order, each result discarded. First it defines m2758 as z12759
	/// applied to no arguments, which must come first because every later step looks m2758 up. Next
	/// it applies the_sexecuting(z12681, m2758) to (m2650), then m2760 to (m2758 z12761). Last it
	/// applies the_sexecuting(z12693, m2758) to a one-element list holding the_sexecuting(m2690,
	/// z12761) applied to no arguments.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase2(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        (env.defineVariable(PHPTyper.Closures6.KnownSymbols.m2758, ((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12759)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),((Zenletia.Kablok.Runtime.evaluator.Globals)(globals)))))).forceAllSolutions();
	        (matcher.MUtils.the_sexecuting(PHPTyper.Closures6.KnownSymbols.z12681, env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2758))).apply(((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2650)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
	        (env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2760)).apply(((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2758)).crossCons(((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12761)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).forceAllSolutions();
	        (matcher.MUtils.the_sexecuting(PHPTyper.Closures6.KnownSymbols.z12693, env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2758))).apply(((matcher.MUtils.the_sexecuting(PHPTyper.Closures6.KnownSymbols.m2690, env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12761))).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
	          // Returns m2758 as it stands after those steps.
	          return env.lookupVariable(PHPTyper.Closures6.KnownSymbols.m2758);
	}
	/// <summary>
	/// Accepts one argument passing the z12755 type test and binds it to m2614, which ifmethod's
	/// cases 291 and 292 read later.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.environments.Frame _ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
	 if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(PHPTyper.Closures6.KnownSymbols.z12755, exp.car, env, globals)) _ = _.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures6.KnownSymbols.m2614, exp.car));
	 else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	 return _;
	}
	else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Flatmaps the value of z12741 through an ifinternalfunction holding labels 290 and 289, then
	/// flatmaps that output through one holding 292 and 291. ifmethod supplies the code for each
	/// label.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase1(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        return (env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12741)).flatmap(new utils.ifinternalfunction(290,289,this,env, globals)).flatmap(new utils.ifinternalfunction(292,291,this,env, globals));}
	
	/// <summary>
	/// The only case here with no type test: any single argument is bound to z12645, while an empty
	/// or longer list fails.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.environments.Frame _ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
	 _ = _.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures6.KnownSymbols.z12645, exp.car));
	 return _;
	}
	else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// First assigns the argument held in z12645 to m2644 through setVariable, forced so the
	/// assignment is made before the call; RunCase3 reads m2644 through its environment. Then it
	/// applies z12641 to a one-element list holding that same argument and returns the stream
	/// unforced.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCase0(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        (env.setVariable(PHPTyper.Closures6.KnownSymbols.m2644, env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12645))).forceAllSolutions();
	        return (env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12641)).apply((env.lookupVariable(PHPTyper.Closures6.KnownSymbols.z12645)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);}
	
	/// <summary>
	/// Selects the MatchCase and RunCase pair that apply uses; it is set only by the constructor.
	/// </summary>
	int closureid = 0;
	/// <summary>
	/// cid must be 0 to 3 to reach a case, and env goes to ClosureAtom.
	/// </summary>
	public ClauseProcedure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env) { closureid = cid; }
	/// <summary>
	/// env here is the member inherited from ClosureAtom, not a parameter. For a match, apply takes
	/// the frame from the match result's head and adjoins it to env. The case therefore sees its
	/// own bindings plus everything visible at construction. An id outside 0 to 3 leaves both
	/// locals null, skips the fallback and returns null.
	/// </summary>
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	        Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
	        Zenletia.Kablok.Runtime.evaluator.streams.Flowable try_result = null;
	        switch (closureid) {
	        
	 case 3: try_result = MatchCase3(args,env, globals); if(try_result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = RunCase3(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals); break;

	 case 2: try_result = MatchCase2(args,env, globals); if(try_result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = RunCase2(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals); break;

	 case 1: try_result = MatchCase1(args,env, globals); if(try_result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = RunCase1(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals); break;

	 case 0: try_result = MatchCase0(args,env, globals); if(try_result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = RunCase0(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(try_result.getHead())), globals); break;
	        }
	        // Fallback when the case fails to match. An exp that is the same object as
	        // KnownSymbols.z12789 yields an empty stream, and a SymbolAtom exp becomes the result.
	        // Anything else throws OutOfTheLanguageException carrying exp. A null exp, which the
	        // calls in these files pass, is not a SymbolAtom, so unless it equals z12789 it
	        // throws.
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
