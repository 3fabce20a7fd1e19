/*
 * Implements four clause functions in one closure class, selected by the id fixed at construction
 * and dispatched by apply, plus an ifmethod table of labelled branch bodies. apply matches the
 * arguments for the chosen clause. On success it runs that clause's body in the captured
 * environment extended with the new bindings, and a failed match falls back on exp. Clause 0
 * stores its argument in m2644, which clause 3 reads later. Clause 2 builds a new value in m2758
 * through a fixed sequence of calls. Clause 1 runs two conditional stages built from ifmethod
 * labels.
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
	public class DefinitionClosure2 : ClosureAtom
	{
		/// <summary>
		/// Branch bodies called back by the ifinternalfunction objects built in evalClause1, which
		/// pair 318 with 317 and 320 with 319. An unlisted label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Env env, Globals globals){Flowable result = null;
	switch(label){
		case 319: result = env.lookupVariable(KnownSymbols.m2614);
			break;
		// Passes a four-element list to m2746: z12747 applied to m2614, the label m2748, z12749
		// applied to m2650, and the label m2750.
		case 320: result = env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil),null,globals).crossCons(((Sexp)TypeLabels.m2748).crossCons(env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil),null,globals).crossCons(((Sexp)TypeLabels.m2750).crossCons(Compound.nil)))),null,globals);
			break;
		case 317: result = Globals.FALSE;
			break;
		case 318: result = env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons(Compound.nil)),null,globals);
			break;
		}
		return result;}
		public Flowable matchClause3(Compound exp, Env env, Globals globals){BindingFrame restFrame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) { 
	// Clauses 2 and 3 share this match: exactly one argument that passes the z12765 type test,
	// bound to z12761.
	if(AMHelper.isType(KnownSymbols.z12765,exp.car, env, globals)){
		restFrame = restFrame.addBinding(new Binding(KnownSymbols.z12761,exp.car));
		}
	else
		return KStream.theEmptyStream;

	 return restFrame;}

			 return KStream.theEmptyStream;}
		/// <summary>
		/// Applies z12617 to the stored m2644 and the argument, takes m2678 of that result and
		/// calls it with no arguments.
		/// </summary>
		public Flowable evalClause3(Env env, Globals globals){return MUtils.the_sexecuting(KnownSymbols.m2678,env.lookupVariable(KnownSymbols.z12617).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)),null,globals)).apply(Compound.nil,null,globals);}
		public Flowable matchClause2(Compound exp, Env env, Globals globals){BindingFrame restFrame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) { 
	if(AMHelper.isType(KnownSymbols.z12765,exp.car, env, globals)){
		restFrame = restFrame.addBinding(new Binding(KnownSymbols.z12761,exp.car));
		}
	else
		return KStream.theEmptyStream;

	 return restFrame;}

			 return KStream.theEmptyStream;}
		/// <summary>
		/// Each step is forced in turn so the calls run in this order. m2758 must be defined first
		/// because the next three steps look it up.
		/// </summary>
		public Flowable evalClause2(Env env, Globals globals){((Sexp)env.defineVariable(KnownSymbols.m2758,env.lookupVariable(KnownSymbols.z12759).apply(Compound.nil,null,globals))).forceAllSolutions();
	MUtils.the_sexecuting(KnownSymbols.z12681,env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil),null,globals).forceAllSolutions();
	env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)),null,globals).forceAllSolutions();
	// The argument's m2690 is called with no arguments, and its result is passed as a one-element
	// list to z12693 of the new value.
	MUtils.the_sexecuting(KnownSymbols.z12693,env.lookupVariable(KnownSymbols.m2758)).apply(MUtils.the_sexecuting(KnownSymbols.m2690,env.lookupVariable(KnownSymbols.z12761)).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals).forceAllSolutions();
	return env.lookupVariable(KnownSymbols.m2758);}
		public Flowable matchClause1(Compound exp, Env env, Globals globals){BindingFrame restFrame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) { 
	if(AMHelper.isType(KnownSymbols.z12755,exp.car, env, globals)){
		restFrame = restFrame.addBinding(new Binding(KnownSymbols.m2614,exp.car));
		}
	else
		return KStream.theEmptyStream;

	 return restFrame;}

			 return KStream.theEmptyStream;}
		/// <summary>
		/// The value of z12741 flows through two stages: the first runs label 318 or 317 of
		/// ifmethod, and the second runs 320 or 319.
		/// </summary>
		public Flowable evalClause1(Env env, Globals globals){return env.lookupVariable(KnownSymbols.z12741).flatmap(new ifinternalfunction(318,317,this,env,globals)).flatmap(new ifinternalfunction(320,319,this,env,globals));}
		public Flowable matchClause0(Compound exp, Env env, Globals globals){BindingFrame restFrame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) { 
	restFrame = restFrame.addBinding(new Binding(KnownSymbols.z12645,exp.car));
	return restFrame;}

			return KStream.theEmptyStream;}
		/// <summary>
		/// Any single argument matches. It is stored in m2644, and the store is forced before
		/// z12641 is applied to the same argument.
		/// </summary>
		public Flowable evalClause0(Env env, Globals globals){env.setVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
	return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons(Compound.nil),null,globals);}
		private int closureid = 0;
		public DefinitionClosure2(int cid, Env env,Globals globals): base (env){closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals){Flowable result = null;  Flowable restFrame = null;; 
	switch(closureid){
		case 3: restFrame = matchClause3(args,env,globals);
			if (restFrame != KStream.theEmptyStream) result = evalClause3(env.adjoin((BindingFrame)restFrame.getHead()),globals);
			break;
		case 2: restFrame = matchClause2(args,env,globals);
			if (restFrame != KStream.theEmptyStream) result = evalClause2(env.adjoin((BindingFrame)restFrame.getHead()),globals);
			break;
		case 1: restFrame = matchClause1(args,env,globals);
			if (restFrame != KStream.theEmptyStream) result = evalClause1(env.adjoin((BindingFrame)restFrame.getHead()),globals);
			break;
		case 0: restFrame = matchClause0(args,env,globals);
			if (restFrame != KStream.theEmptyStream) result = evalClause0(env.adjoin((BindingFrame)restFrame.getHead()),globals);
			break;
		}
		// Failed matches fall back as in the other closures: z12789 gives the empty stream,
		// another symbol is returned, and anything else throws.
		if(restFrame == KStream.theEmptyStream)
			if(exp == KnownSymbols.z12789) result = KStream.theEmptyStream; else if(exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
		return result;		}
	}
}
