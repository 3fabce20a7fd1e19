/*
 * Implements five small functions in one closure class, picked by the id given to the constructor
 * and run through apply. Each call matches the argument list against that id's clause, which gives
 * a binding frame or the empty stream. On a match, the clause body runs in the captured
 * environment extended by that frame. Clause 3 builds a fresh id-4 closure over the same
 * environment and hands it, with its own argument, to z12711. Clause 2 stores into m2652, which
 * clause 1 returns, and clause 0 replaces m2650 with a combined value.
 */
using System;
using Zenletia.Kablok.Runtime.kernel;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.types.metatypes;
using Zenletia.Kablok.Runtime.exceptions;
using BindingFrame = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
using Env = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.pattern;
using Zenletia.Kablok.Runtime.parser.pprinter;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures6
{
	[Serializable]
	public class AssignmentClosure4 : ClosureAtom
	{
		/// <summary>
		/// Accepts exactly one argument. For args (x) it binds m2614 to x; for () or (x y) the test
		/// fails and the empty stream signals no match.
		/// </summary>
		public Flowable matchClause3(Compound exp, Env env, Globals globals){BindingFrame restFrame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) { 
	restFrame = restFrame.addBinding(new Binding(KnownSymbols.m2614,exp.car));
	return restFrame;}

			return KStream.theEmptyStream;}
		/// <summary>
		/// The new closure has id 4, so when z12711 calls it with one value, matchClause4 and
		/// evalClause4 run in this same environment.
		/// </summary>
		public Flowable evalClause3(Env env, Globals globals){return env.lookupVariable(KnownSymbols.z12711).apply(new AssignmentClosure4(4,env,globals).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil)),null,globals);}
		public Flowable matchClause4(Compound exp, Env env, Globals globals){BindingFrame restFrame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) { 
	restFrame = restFrame.addBinding(new Binding(KnownSymbols.m2714,exp.car));
	return restFrame;}

			return KStream.theEmptyStream;}
		public Flowable evalClause4(Env env, Globals globals){return MUtils.the_sexecuting(KnownSymbols.z12713,env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals);}
		public Flowable matchClause2(Compound exp, Env env, Globals globals){BindingFrame restFrame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) { 
	restFrame = restFrame.addBinding(new Binding(KnownSymbols.m2706,exp.car));
	return restFrame;}

			return KStream.theEmptyStream;}
		/// <summary>
		/// The assignment is forced so it has taken effect before m2644 is read and returned.
		/// </summary>
		public Flowable evalClause2(Env env, Globals globals){env.setVariable(KnownSymbols.m2652,env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
	return env.lookupVariable(KnownSymbols.m2644);}
		public Flowable evalClause1(Env env, Globals globals){return env.lookupVariable(KnownSymbols.m2652);}
		public Flowable matchClause0(Compound exp, Env env, Globals globals){BindingFrame restFrame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) { 
	// The single argument must also pass the z12689 type test; otherwise no frame is made and
	// apply falls back.
	if(AMHelper.isType(KnownSymbols.z12689,exp.car, env, globals)){
		restFrame = restFrame.addBinding(new Binding(KnownSymbols.z12685,exp.car));
		}
	else
		return KStream.theEmptyStream;

	 return restFrame;}

			 return KStream.theEmptyStream;}
		/// <summary>
		/// Calls z12695 on the current m2650 and the matched argument, then stores that result back
		/// into m2650.
		/// </summary>
		public Flowable evalClause0(Env env, Globals globals){return env.setVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons(Compound.nil)),null,globals));}
		private int closureid = 0;
		public AssignmentClosure4(int cid, Env env,Globals globals): base (env){closureid = cid; }
		/// <summary>
		/// For ids other than 0 to 4, both locals stay null, so apply returns null without reaching
		/// the fallback.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals){Flowable result = null;  Flowable restFrame = null;; 
	switch(closureid){
		case 4: restFrame = matchClause4(args,env,globals);
			if (restFrame != KStream.theEmptyStream) result = evalClause4(env.adjoin((BindingFrame)restFrame.getHead()),globals);
			break;
		case 3: restFrame = matchClause3(args,env,globals);
			if (restFrame != KStream.theEmptyStream) result = evalClause3(env.adjoin((BindingFrame)restFrame.getHead()),globals);
			break;
		case 2: restFrame = matchClause2(args,env,globals);
			if (restFrame != KStream.theEmptyStream) result = evalClause2(env.adjoin((BindingFrame)restFrame.getHead()),globals);
			break;
		// Clause 1 takes no arguments: an empty list runs it with an empty frame, and anything
		// else counts as a failed match.
		case 1: if(args == Compound.nil){restFrame = PairFrame.nil; result = evalClause1(env.adjoin((BindingFrame)restFrame.getHead()),globals); }
			else restFrame = KStream.theEmptyStream;
			break;
		case 0: restFrame = matchClause0(args,env,globals);
			if (restFrame != KStream.theEmptyStream) result = evalClause0(env.adjoin((BindingFrame)restFrame.getHead()),globals);
			break;
		}
		// On a failed match exp decides the outcome: the z12789 symbol yields the empty stream,
		// any other symbol is returned as is, and a non-symbol raises OutOfTheLanguageException.
		if(restFrame == KStream.theEmptyStream)
			if(exp == KnownSymbols.z12789) result = KStream.theEmptyStream; else if(exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
		return result;		}
	}

}
