/*
 * Runs one of four closure bodies through apply, chosen by the constructor id. Id 3 returns its
 * single argument when that argument passes the AMHelper type check against z12765. Id 2, given no
 * arguments, applies m2624 to the value of m2644. Id 1 matches a single m2624 form and runs the
 * same define-and-force steps as ClauseClosure2. Id 0 matches a single z12809 form with no
 * arguments and returns the value of m2644. The lazy paths resume through call, whose labels must
 * agree with those passed to GenericInternalFunction.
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
public class QueryClosure : ClosureAtom {
	public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals) {
		Frame cframe_7 = PairFrame.nil;
		if(!(exp == Compound.nil) && (exp.cdr == Compound.nil)) {
			// The type test runs on the raw argument. On success z12761 is bound to it in a new
			// frame, so case 3 of apply just reads it back.
			if(AMHelper.isType(KnownSymbols.z12765,exp.car,env,globals)) cframe_7 = cframe_7.addBinding(new Binding(KnownSymbols.z12761,exp.car)); else{
				return KStream.theEmptyStream;
			}
			return cframe_7;
		} else {
			return KStream.theEmptyStream;
		}
	}
	public Flowable LookupBoundValue(Environment env, Globals globals) {
		return env.lookupVariable(KnownSymbols.z12761);
	}
	public Flowable ApplyToEmptyList(Environment env, Globals globals) {
		// Builds a one-element argument list from the current value of m2644 and applies the
		// procedure bound to m2624 to it.
		Flowable res_8 = env.lookupVariable(KnownSymbols.m2624).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals) ;
		return res_8;
	}
	/// <summary>
	/// Example: for args ((m2624 a)), if the functor check accepts (m2624 a), its argument list (a)
	/// has one element. That yields one frame binding z12761 to (m2624 a). By contrast, (m2624 a b)
	/// gives the empty stream.
	/// </summary>
	public Flowable MatchSingleExpression(Compound exp, Environment env, Globals globals) {
		Frame cframe_7 = PairFrame.nil;
		if(!(exp == Compound.nil) && (exp.cdr == Compound.nil)) {
			Flowable res_8 = ExpandAndFlatMap(exp.car,cframe_7,env,globals);
			return res_8;
		} else {
			return KStream.theEmptyStream;
		}
	}
	public Flowable ExpandAndFlatMap(Sexp exp, Frame cframe, Environment env, Globals globals) {
		Flowable tmpl160 = null;
		tmpl160 = CheckQueryFunctor(exp,cframe,env,globals);
		// Label 1 in call adds the binding for each frame. Its state holds exp, env and globals in
		// that order.
		Flowable res_8 = tmpl160.flatmap(new GenericInternalFunction(this,1,new object[] {exp,env,globals}));
		return res_8;
	}
	public Flowable AddValueBinding(Sexp exp, Frame cframe, Environment env, Globals globals) {
		cframe = cframe.addBinding(new Binding(KnownSymbols.z12761,exp));
		return cframe;
	}
	public Flowable CheckQueryFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
		exp = WfeHelper.wfeFunctorCheckExpression(exp,KnownSymbols.m2624);
		if(exp != null) {
			Flowable res_7 = ExpectSingleValue(((Compound)exp).cdr,cframe,env,globals);
			return res_7;
		} else {
			return KStream.theEmptyStream;
		}
	}
	public Flowable ExpectSingleValue(Compound exp, Frame cframe, Environment env, Globals globals) {
		if(!(exp == Compound.nil) && (exp.cdr == Compound.nil)) {
			return cframe;
		} else {
			return KStream.theEmptyStream;
		}
	}
	/// <summary>
	/// Same ordering rule as in ClauseClosure2: m2772 is defined and forced before m2760 is applied
	/// to it and to z12761.
	/// </summary>
	public Flowable DefineAndForceQuery(Environment env, Globals globals) {
		((Sexp)env.defineVariable(KnownSymbols.m2772,MUtils.the_sexecuting(KnownSymbols.m2766,env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals))).forceAllSolutions();
		env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)),null,globals).forceAllSolutions();
		return env.lookupVariable(KnownSymbols.m2772);
	}
	public Flowable MatchSingleTerm(Compound exp, Environment env, Globals globals) {
		Frame cframe_7 = PairFrame.nil;
		if(!(exp == Compound.nil) && (exp.cdr == Compound.nil)) {
			Flowable res_8 = CheckTermFunctor(exp.car,cframe_7,env,globals);
			return res_8;
		} else {
			return KStream.theEmptyStream;
		}
	}
	public Flowable CheckTermFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
		// Unlike CheckQueryFunctor, this checks against z12809 and requires an empty argument
		// list.
		exp = WfeHelper.wfeFunctorCheckExpression(exp,KnownSymbols.z12809);
		if(exp != null) {
			Flowable res_7 = ExpectEmptyArguments(((Compound)exp).cdr,cframe,env,globals);
			return res_7;
		} else {
			return KStream.theEmptyStream;
		}
	}
	public Flowable ExpectEmptyArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
		if(exp == Compound.nil) return cframe; else return KStream.theEmptyStream;
	}
	public Flowable LookupEmptyList(Environment env, Globals globals) {
		return env.lookupVariable(KnownSymbols.m2644);
	}
	/// <summary>
	/// Labels 0 and 2 take state {globals} and adjoin the frame stream's head to the inherited env
	/// via the shared InternalFunction.addjoinresult. Label 1 takes state {exp, env, globals} with
	/// the frame as arg.
	/// </summary>
	public override Flowable call(int label, Object[] state,Sexp arg) {
		Flowable result=null;
		switch(label){
			case 0:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = LookupEmptyList(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			case 1:
				result = AddValueBinding((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 2:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = DefineAndForceQuery(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
		}
		return result;
	}
	private int closureid = 0;
	public QueryClosure(int cid,Environment env, Globals globals): base(env){
		closureid = cid;
	}
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Flowable res_0 = null;
		Flowable evalPred_1 = null;
		switch(closureid) {
			case 3: 
				evalPred_1 = BindTypedArgument(args,env,globals);
				// Case 3 has no lazy branch. A successful type match yields one frame, and its
				// bound value is returned whatever exp is.
				if(evalPred_1 != KStream.theEmptyStream) {
					Flowable res_8 = LookupBoundValue(env.adjoin(((Frame)evalPred_1.getHead())),globals);
					res_0 = res_8;
				}
				break;
			case 2: 
				if(args == Compound.nil) {
					Frame cframe_7 = PairFrame.nil;
					Flowable res_8 = ApplyToEmptyList(env.adjoin((Frame)cframe_7.getHead()),globals);
					res_0 = res_8;
				} else evalPred_1 = KStream.theEmptyStream;
				break;
			case 1: 
				evalPred_1 = MatchSingleExpression(args,env,globals);
				// When exp equals z12789, each solution frame is resumed through call label 2.
				// Otherwise only the first frame is used.
				if(evalPred_1 != KStream.theEmptyStream) if(exp != KnownSymbols.z12789) {
					Flowable res_8 = DefineAndForceQuery(env.adjoin(((Frame)evalPred_1.getHead())),globals);
					res_0 = res_8;
				} else {
					Flowable res_3 = evalPred_1.flatmap(new GenericInternalFunction(this,2,new object[] {globals})) ;
					res_0 = res_3;
				}
				break;
			case 0: 
				evalPred_1 = MatchSingleTerm(args,env,globals);
				if(evalPred_1 != KStream.theEmptyStream) if(exp != KnownSymbols.z12789) {
					Flowable res_8 = LookupEmptyList(env.adjoin(((Frame)evalPred_1.getHead())),globals);
					res_0 = res_8;
				} else {
					Flowable res_3 = evalPred_1.flatmap(new GenericInternalFunction(this,0,new object[] {globals})) ;
					res_0 = res_3;
				}
				break;
		}
		// On failure, z12789 gives the empty stream, a SymbolAtom exp becomes the result, and
		// anything else raises OutOfTheLanguageException.
		if(evalPred_1 == KStream.theEmptyStream) if(exp == KnownSymbols.z12789) res_0 = KStream.theEmptyStream; else if(exp is SymbolAtom) res_0 = exp; else throw new OutOfTheLanguageException(exp);
		return res_0;
	}
}
}
