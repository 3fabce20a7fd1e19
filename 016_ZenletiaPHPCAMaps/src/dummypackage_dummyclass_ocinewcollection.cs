/*
 * Maps a call of this closure onto one of two argument shapes. apply matches the incoming args
 * against the pattern keyed m8, then z1327 inspects the head of that match, which must carry
 * functor z127 followed by either three or four arguments. The matching rule binds those arguments
 * in order into a fresh frame. That frame is adjoined to the environment and the value of m52 is
 * returned from there, while any other shape gives Compound.nil.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.constants;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Maps
{
[Serializable]
public class dummypackage_dummyclass_ocinewcollection:ClosureAtom {
public dummypackage_dummyclass_ocinewcollection(Environment env):base(env) {}
/// <summary>
/// The environment returned by mmpat is the one z1327 reads m8 from, so this match has to run
/// before the rules are tried.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals) {
	Environment matchEnv;
	{
		matchEnv=MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8,args,env);
	}
	return z1327(matchEnv,globals);
}
public Flowable z1327(Environment env,Globals globals) {
	Sexp head;
	Flowable result;
	Frame frame;
	head=env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
	result=null;
	frame=PairFrame.nil;
	// The three-argument rule is tried first, but the rules require lengths 3 and 4, so at most
	// one can succeed and swapping them would not change the result; frame is never reassigned
	// here, so both attempts start from PairFrame.nil.
	if((result=z1329(head,frame,env,globals))!=KStream.theEmptyStream) {
		env=env.adjoin((Frame)result.getHead());
		return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
	}
	if((result=z1331(head,frame,env,globals))!=KStream.theEmptyStream) {
		env=env.adjoin((Frame)result.getHead());
		return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
	}
	// Reached when the head lacks functor z127 or has an argument count other than 3 or 4.
	return Compound.nil;
}
public Flowable z1331(Sexp exp,Frame cframe,Environment env,Globals globals) {
	if((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127))!=null) return m330(((Compound)exp).cdr,cframe,env,globals);
	return KStream.theEmptyStream;
}
/// <summary>
/// For four arguments (a b c d) this yields a frame binding m20=a, z121=b, m22=c, z123=d; each
/// addBinding result is kept because the next binding is added to it.
/// </summary>
public Flowable m330(Compound exp,Frame cframe,Environment env,Globals globals) {
	if(exp.Length()==4){
		cframe=cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20,(Flowable)exp.car));
		exp=exp.cdr;

		cframe=cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121,(Flowable)exp.car));
		exp=exp.cdr;

		cframe=cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22,(Flowable)exp.car));
		exp=exp.cdr;

		cframe=cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123,(Flowable)exp.car));
		exp=exp.cdr;

		return cframe;
	}
	return KStream.theEmptyStream;
}
public Flowable z1329(Sexp exp,Frame cframe,Environment env,Globals globals) {
	if((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127))!=null) return m328(((Compound)exp).cdr,cframe,env,globals);
	return KStream.theEmptyStream;
}
public Flowable m328(Compound exp,Frame cframe,Environment env,Globals globals) {
	if(exp.Length()==3){
		cframe=cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20,(Flowable)exp.car));
		exp=exp.cdr;

		cframe=cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121,(Flowable)exp.car));
		exp=exp.cdr;

		cframe=cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22,(Flowable)exp.car));
		exp=exp.cdr;

		return cframe;
	}
	return KStream.theEmptyStream;
}
}
}
