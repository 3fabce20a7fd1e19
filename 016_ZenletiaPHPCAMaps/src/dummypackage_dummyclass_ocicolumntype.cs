/*
 * Implements a callable closure that matches a call headed by the functor in xxxx.z127 with
 * exactly three arguments and binds them to m20, z121 and m22. It then builds its answer by
 * applying procedures found in the environment. apply stores the arguments under m8, and evaluate
 * matches them and adjoins the resulting frame. translate then runs two stages: a call through
 * z129 whose result is forced and dropped, then a call through m34 whose result is returned. Two
 * argument lists are cached in shared xxxxx fields so later calls reuse them.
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
public class dummypackage_dummyclass_ocicolumntype : ClosureAtom {
		
public dummypackage_dummyclass_ocicolumntype(Environment env) : base(env) { }
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Environment env = null;
		env = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8,args,this.env);
		return this.evaluate(env,globals);
	}
	public Flowable evaluate (Environment env, Globals globals) {
		Sexp s = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
		Flowable patFlow = null;
		Frame cframe = PairFrame.nil;
		if((patFlow = this.matchCall(s,cframe,env,globals)) != KStream.theEmptyStream){
			env = env.adjoin(((Frame) patFlow.getHead()));
			// translate runs against the adjoined environment, so its lookups of z121 and m22 see
			// the second and third call arguments. A failed match returns Compound.nil without
			// running translate at all.
			return this.translate(env,globals);
		}else{
			return Compound.nil;
		
		}   
	}   
	public Flowable translate (Environment env, Globals globals) {
		Flowable FALSE = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
		Flowable to_oc_char = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
		Compound charArgs;
		// Lazily built one-element list holding xxxxx.z1113; once the first call stores it in
		// xxxxx.m114, later calls reuse that same list instead of building a new one.
		if(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 != null) charArgs = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114;
		else{
			charArgs = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113,Compound.nil);
			pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114 = charArgs;
		}
		// Applies z129 to a four-element list: to_oc_char's result on charArgs, z1115 applied to
		// m116, z1115 applied to z1117, and m30 applied to z1163. forceAllSolutions makes this
		// stage run completely before the return value is built, and its result is discarded, so
		// only its effects matter.
		FALSE.apply(to_oc_char.apply(charArgs,null,globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116).crossCons((Flowable) Compound.nil),null,globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117).crossCons((Flowable) Compound.nil),null,globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1163).crossCons((Flowable) Compound.nil),null,globals).crossCons((Flowable) Compound.nil)))),null,globals).forceAllSolutions();
		Flowable while1 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
		Flowable combine = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
		// prefix is z135 applied to two items: m12's result on whatever z1119 returns when called
		// with no arguments, followed by the constant xxxxx.z1131. combine holds the same z135
		// procedure for the return expression.
		Flowable prefix = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply((Compound) Compound.nil,null,globals).crossCons((Flowable) Compound.nil),null,globals).crossCons(((Sexp) pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131).crossCons((Flowable) Compound.nil)),null,globals);
		Flowable continue1 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
		Compound continueArgs;
		// Same lazy caching as charArgs, here for the one-element list of xxxxx.m164 that is
		// passed to continue1.
		if(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1165 != null) continueArgs = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1165;
		else{
			continueArgs = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m164,Compound.nil);
			pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1165 = continueArgs;
		}
		// Returns m34 applied to two items: combine over prefix and continue1's result, and z139
		// applied to the m36 results for the bound z121 and m22 values. For a call (f a b c), b
		// and c reach the two m36 calls; m20, which holds a, is not looked up in translate.
		return ((Flowable)  while1.apply((Compound) combine.apply(prefix.crossCons(continue1.apply(continueArgs,null,globals).crossCons((Flowable) Compound.nil)),null,globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121).crossCons((Flowable) Compound.nil),null,globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22).crossCons((Flowable) Compound.nil),null,globals).crossCons((Flowable) Compound.nil)),null,globals).crossCons((Flowable) Compound.nil)),null,globals));
	}   
	public Flowable matchCall (Sexp exp, Frame cframe, Environment env, Globals globals) {
		if((exp = WfeHelper.wfeFunctorCheckExpression(exp,pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null) return this.bindArguments(((Compound)exp).cdr,cframe,env,globals);
		else return KStream.theEmptyStream;
   	}   
	public Flowable bindArguments (Compound exp, Frame cframe, Environment env, Globals globals) {
		// Arity check: a call such as (f a b c) passes, while two or four arguments give the empty
		// stream. The frame variable is reassigned after each addBinding, so bindings accumulate
		// in argument order.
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
