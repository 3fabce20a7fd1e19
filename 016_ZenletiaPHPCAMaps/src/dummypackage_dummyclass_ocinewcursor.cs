/*
 * Handles the single argument shape this closure accepts. apply matches args against the pattern
 * keyed m8, and m336 checks that the head of that match has functor z127 followed by exactly two
 * arguments. Those arguments are bound to m20 and z149 in a new frame, which is adjoined to the
 * environment before m52 is looked up and returned; any other shape yields Compound.nil.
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
public class dummypackage_dummyclass_ocinewcursor:ClosureAtom {
public dummypackage_dummyclass_ocinewcursor(Environment env):base(env) {}
public override Flowable apply(Compound args,Flowable exp,Globals globals) {
	Environment matchEnv;
	{
		matchEnv=MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8,args,env);
	}
	return m336(matchEnv,globals);
}
public Flowable m336(Environment env,Globals globals) {
	Sexp head;
	Flowable result;
	Frame frame;
	head=env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
	result=null;
	frame=PairFrame.nil;
	// A non-empty result is the frame built by z1337; its head is cast to Frame and adjoined, so
	// the lookup below sees those bindings.
	if((result=m338(head,frame,env,globals))!=KStream.theEmptyStream) {
		env=env.adjoin((Frame)result.getHead());
		return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
	}
	return Compound.nil;
}
public Flowable m338(Sexp exp,Frame cframe,Environment env,Globals globals) {
	if((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127))!=null) return z1337(((Compound)exp).cdr,cframe,env,globals);
	return KStream.theEmptyStream;
}
/// <summary>
/// Arguments (a b) give m20=a and z149=b, while one or three arguments fall through to the empty
/// stream.
/// </summary>
public Flowable z1337(Compound exp,Frame cframe,Environment env,Globals globals) {
	if(exp.Length()==2){
		cframe=cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20,(Flowable)exp.car));
		exp=exp.cdr;

		cframe=cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149,(Flowable)exp.car));
		exp=exp.cdr;

		return cframe;
	}
	return KStream.theEmptyStream;
}
}
}
