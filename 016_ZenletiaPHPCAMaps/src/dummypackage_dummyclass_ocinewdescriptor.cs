/*
 * Accepts two argument shapes for one closure. apply matches args against the pattern keyed m8,
 * and z1343 tests the head of that match against functor z127, first with two arguments and then
 * with three. The matching rule binds the arguments in order into a frame started from
 * PairFrame.nil; that frame is adjoined to the environment and the value of m52 is returned from
 * it. Both shapes bind m20 first but differ after it: z149 for the short form, and z121 and m22
 * for the long one.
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
public class dummypackage_dummyclass_ocinewdescriptor:ClosureAtom {
public dummypackage_dummyclass_ocinewdescriptor(Environment env):base(env) {}
public override Flowable apply(Compound args,Flowable exp,Globals globals) {
	Environment matchEnv;
	{
		matchEnv=MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8,args,env);
	}
	return z1343(matchEnv,globals);
}
public Flowable z1343(Environment env,Globals globals) {
	Sexp head;
	Flowable result;
	Frame frame;
	head=env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
	result=null;
	frame=PairFrame.nil;
	// Lengths 2 and 3 exclude each other, so at most one rule matches, and the order of the two
	// tests only decides which one runs first.
	if((result=z1345(head,frame,env,globals))!=KStream.theEmptyStream) {
		env=env.adjoin((Frame)result.getHead());
		return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
	}
	if((result=z1347(head,frame,env,globals))!=KStream.theEmptyStream) {
		env=env.adjoin((Frame)result.getHead());
		return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
	}
	// Reached when the functor differs or the argument count is neither 2 nor 3.
	return Compound.nil;
}
public Flowable z1347(Sexp exp,Frame cframe,Environment env,Globals globals) {
	if((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127))!=null) return m346(((Compound)exp).cdr,cframe,env,globals);
	return KStream.theEmptyStream;
}
/// <summary>
/// For (a b c) the frame holds m20=a, z121=b and m22=c; a frame from this rule carries no z149
/// binding.
/// </summary>
public Flowable m346(Compound exp,Frame cframe,Environment env,Globals globals) {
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
public Flowable z1345(Sexp exp,Frame cframe,Environment env,Globals globals) {
	if((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127))!=null) return m344(((Compound)exp).cdr,cframe,env,globals);
	return KStream.theEmptyStream;
}
public Flowable m344(Compound exp,Frame cframe,Environment env,Globals globals) {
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
