/*
 * Runs one of four closure bodies, chosen by the id passed to the constructor. Ids 1 to 3 accept
 * only an empty argument list and apply a procedure looked up in the inherited environment. Id 0
 * accepts one argument that passes the m2624 functor check and has exactly one argument of its
 * own. It binds that argument to z12761, then defines and forces m2772 in the extended
 * environment. The lazy path resumes through call, so the labels given to GenericInternalFunction
 * must match the cases there.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.analyzers;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.io;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6
{
[System.Serializable]
public class ClauseClosure2 : ClosureAtom {
	public Flowable ApplyToNothing(Environment env, Globals globals) {
		return env.lookupVariable(KnownSymbols.z12809).apply(Compound.nil,null,globals);
	}
	public Flowable ApplyToCachedArgs(Environment env, Globals globals) {
		Flowable res_3 = env.lookupVariable(KnownSymbols.m2742) ;
		Compound arg_6;
		// The list (z12845) is built once and cached in TypeLabels.m2846, so later calls reuse the
		// same Compound instead of allocating a new one.
		if(TypeLabels.m2846 != null)
			arg_6 = TypeLabels.m2846;
		else {
			arg_6 = new Compound(TypeLabels.z12845,Compound.nil);
			TypeLabels.m2846 = arg_6;
		}
		Flowable res_4 = res_3.apply(arg_6,null,globals) ;
		return res_4;
	}
	public Flowable ApplyToNothingAlt(Environment env, Globals globals) {
		return env.lookupVariable(KnownSymbols.z12841).apply(Compound.nil,null,globals);
	}
	public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
		Frame cframe_7 = PairFrame.nil;
		// Only a list of exactly one element matches. Nil or a longer list gives the empty stream,
		// which apply treats as failure.
		if(!(exp == Compound.nil) && (exp.cdr == Compound.nil)) {
			Flowable res_8 = ResolveAndFlatMap(exp.car,cframe_7,env,globals);
			return res_8;
		} else {
			return KStream.theEmptyStream;
		}
	}
	public Flowable ResolveAndFlatMap(Sexp exp, Frame cframe, Environment env, Globals globals) {
		Flowable tmpl144 = null;
		tmpl144 = CheckFunctorExpression(exp,cframe,env,globals);
		Flowable res_8 = tmpl144.flatmap(new GenericInternalFunction(this,0,new object[] {exp,env,globals}));
		return res_8;
	}
	public Flowable AddBindingToFrame(Sexp exp, Frame cframe, Environment env, Globals globals) {
		// z12761 is bound to the whole matched expression, not only to its single argument.
		cframe = cframe.addBinding(new Binding(KnownSymbols.z12761,exp));
		return cframe;
	}
	public Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
		// A null result means the functor check failed. Otherwise the result is cast to Compound
		// and its cdr is taken as the argument list.
		exp = WfeHelper.wfeFunctorCheckExpression(exp,KnownSymbols.m2624);
		if(exp != null) {
			Flowable res_7 = ExpectSingleArgument(((Compound)exp).cdr,cframe,env,globals);
			return res_7;
		} else {
			return KStream.theEmptyStream;
		}
	}
	public Flowable ExpectSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
		if(!(exp == Compound.nil) && (exp.cdr == Compound.nil)) {
			return cframe;
		} else {
			return KStream.theEmptyStream;
		}
	}
	/// <summary>
	/// m2772 must be defined before the second step looks it up. Both applications are forced to
	/// all their solutions before the value of m2772 is returned.
	/// </summary>
	public Flowable DefineAndForceSolutions(Environment env, Globals globals) {
		((Sexp)env.defineVariable(KnownSymbols.m2772,MUtils.the_sexecuting(KnownSymbols.m2766,env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals))).forceAllSolutions();
		env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)),null,globals).forceAllSolutions();
		return env.lookupVariable(KnownSymbols.m2772);
	}
	/// <summary>
	/// Label 0 takes state {exp, env, globals} with the frame as arg. Label 1 takes state {globals}
	/// and adjoins the frame stream's head to the inherited env through the shared
	/// InternalFunction.addjoinresult.
	/// </summary>
	public override Flowable call(int label, Object[] state,Sexp arg) {
		Flowable result=null;
		switch(label){
			case 0:
				result = AddBindingToFrame((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 1:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = DefineAndForceSolutions(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
		}
		return result;
	}
	private int closureid = 0;
	public ClauseClosure2(int cid,Environment env, Globals globals): base(env){
		closureid = cid;
	}
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Flowable res_0 = null;
		Flowable evalPred_1 = null;
		switch(closureid) {
			case 3: 
				if(args == Compound.nil) {
					Frame cframe_7 = PairFrame.nil;
					// Adjoining the empty frame's head adds no bindings, so lookups resolve in the
					// closure's own environment.
					Flowable res_8 = ApplyToNothing(env.adjoin((Frame)cframe_7.getHead()),globals);
					res_0 = res_8;
				} else evalPred_1 = KStream.theEmptyStream;
				break;
			case 2: 
				if(args == Compound.nil) {
					Frame cframe_7 = PairFrame.nil;
					Flowable res_8 = ApplyToCachedArgs(env.adjoin((Frame)cframe_7.getHead()),globals);
					res_0 = res_8;
				} else evalPred_1 = KStream.theEmptyStream;
				break;
			case 1: 
				if(args == Compound.nil) {
					Frame cframe_7 = PairFrame.nil;
					Flowable res_8 = ApplyToNothingAlt(env.adjoin((Frame)cframe_7.getHead()),globals);
					res_0 = res_8;
				} else evalPred_1 = KStream.theEmptyStream;
				break;
			case 0: 
				evalPred_1 = MatchSingleArgument(args,env,globals);
				// When exp equals z12789, every solution frame is resumed lazily through call
				// label 1. Otherwise only the first frame is used, and it is evaluated at once.
				if(evalPred_1 != KStream.theEmptyStream) if(exp != KnownSymbols.z12789) {
					Flowable res_8 = DefineAndForceSolutions(env.adjoin(((Frame)evalPred_1.getHead())),globals);
					res_0 = res_8;
				} else {
					Flowable res_3 = evalPred_1.flatmap(new GenericInternalFunction(this,1,new object[] {globals})) ;
					res_0 = res_3;
				}
				break;
		}
		// On failure, z12789 gives the empty stream, a SymbolAtom exp is returned as the result,
		// and any other exp raises OutOfTheLanguageException.
		if(evalPred_1 == KStream.theEmptyStream) if(exp == KnownSymbols.z12789) res_0 = KStream.theEmptyStream; else if(exp is SymbolAtom) res_0 = exp; else throw new OutOfTheLanguageException(exp);
		return res_0;
	}
}
}
