/*
 * Implements a callable closure that accepts one call form. The call must be headed by the functor
 * in xxxx.z127 and carry exactly three arguments, which are bound to the names m20, z121 and m22.
 * It then answers the value of m52 seen through that extended environment. apply stores the
 * incoming arguments under m8 in the captured environment, evaluate reads them back and drives
 * matchCall, and matchCall hands the argument tail to bindArguments. Any mismatch yields
 * Compound.nil rather than an error.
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
public class dummypackage_dummyclass_ocicolumnsize : ClosureAtom {
		
public dummypackage_dummyclass_ocicolumnsize(Environment env) : base(env) { }
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Environment env = null;
		env = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8,args,this.env);
		return this.evaluate(env,globals);
	}
	public Flowable evaluate (Environment env, Globals globals) {
		Sexp s = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
		Flowable patFlow = null;
		Frame cframe = PairFrame.nil;
		// KStream.theEmptyStream is the shared no-match marker, compared by reference; any frame
		// returned from bindArguments counts as a match.
		if((patFlow = this.matchCall(s,cframe,env,globals)) != KStream.theEmptyStream){
			env = env.adjoin(((Frame) patFlow.getHead()));
			// m52 is not one of the three names bound here, so its value comes from the enclosing
			// environment and the call arguments do not change it.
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
