/*
 * Implements a callable closure that checks one call for the functor in xxxx.z127 and exactly
 * three arguments. On a match it binds them to m20, z121 and m22 and returns m52 looked up through
 * the extended environment; otherwise it returns Compound.nil. apply stores the raw arguments
 * under m8, and evaluate reads them back before matchCall and bindArguments do the checking and
 * binding.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.constants;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.sys_macros.namespaces;
using Zenletia.Kablok.Runtime.util;
using Zenletia.PHPCA.Maps;

namespace Zenletia.PHPCA.Maps{
  [System.Serializable]
public class dummypackage_dummyclass_ocicolumntyperaw : ClosureAtom {
		
public dummypackage_dummyclass_ocicolumntyperaw(Environment env) : base(env) { }
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Environment env = null;
		env = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8,args,this.env);
		return this.evaluate(env,globals);
	}
	public Flowable evaluate (Environment env, Globals globals) {
		Sexp s = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
		Flowable patFlow = null;
		Frame cframe = PairFrame.nil;
		// A match is any result other than the shared KStream.theEmptyStream marker; its head is
		// cast to the Frame that evaluate adjoins to the environment.
		if((patFlow = this.matchCall(s,cframe,env,globals)) != KStream.theEmptyStream){
			env = env.adjoin(((Frame) patFlow.getHead()));
			// None of the three bindings is named m52, so this value comes from the enclosing
			// environment, whatever the call arguments were.
			return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
		}else{
			return Compound.nil;
		
		}   
	}   
	public Flowable matchCall (Sexp exp, Frame cframe, Environment env, Globals globals) {
		if((exp = WfeHelper.wfeFunctorCheckExpression(exp,pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null) return this.bindArguments(((Compound)exp).cdr,cframe,env,globals);
		else return KStream.theEmptyStream;
   	}   
	public Flowable bindArguments (Compound exp, Frame cframe, Environment env, Globals globals) {
		// For (f a b c), a, b and c are bound in that order; two or four arguments fail the length
		// check and return the empty stream.
		if(exp.Length()==3){
			cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20,(Flowable) exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121,(Flowable) exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22,(Flowable) exp.car));
			return cframe;	
		} else return KStream.theEmptyStream;
  	}
}
}
