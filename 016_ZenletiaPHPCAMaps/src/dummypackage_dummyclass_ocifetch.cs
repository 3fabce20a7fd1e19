/*
 * Checks that the call's argument is a compound headed by the z127 functor with exactly two parts,
 * binds those parts to m20 and z149, then evaluates a fixed chain of environment functions. apply
 * binds the args to m8 through MUtils.mmpat. z1225 reads m8 back and has z1227 and m226 check its
 * shape. m228 then runs the body in the environment extended with the new frame. Two constant
 * compounds are built on first use and cached in static fields of xxxxx, which every instance
 * shares.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
namespace Zenletia.PHPCA.Maps
{	[Serializable]
	public class dummypackage_dummyclass_ocifetch:ClosureAtom
	{	public dummypackage_dummyclass_ocifetch(Environment env):base(env) {}
		/// <summary>
		/// exp is ignored; only args is matched, and the resulting environment holds it under m8.
		/// </summary>
		public override Flowable apply (Compound args,Flowable exp,Globals globals) 
		{	Environment env = null;
					env = (Environment)MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8,args,this.env);return z1225(env,globals);}
		/// <summary>
		/// Matches the head of m8's value starting from an empty frame; a mismatch returns
		/// Compound.nil rather than failing.
		/// </summary>
		public Flowable z1225(Environment env,Globals globals) 
		{	Sexp exp = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
			Flowable stream23 = null;
			Frame frame35 = PairFrame.nil;
			if ((stream23 = z1227(exp,frame35,env,globals))!=KStream.theEmptyStream)
			{	env = env.adjoin((Frame)stream23.getHead());
				// Adjoining the frame makes m20 and z149 visible to every lookup in m228.
				return m228(env,globals);
			}
			else
			{	stream23 = PairFrame.nil;return Compound.nil;}
		}
		public Flowable m228(Environment env,Globals globals) {
			Flowable _cut9 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129);
			Flowable close4 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m112);
			Compound m120;
			// Lazy cache: the one-element compound holding z1113 is built on the first call and
			// reused afterwards.
			if(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114!=null)
				m120=pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114;
			else
			{	m120 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1113,Compound.nil);
				pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m114=m120;
			}
			// z129 receives three results: close4 on the cached compound, then z1115 applied to
			// m116 and to z1117. forceAllSolutions evaluates every solution, but the value is
			// discarded, so only its effects matter.
			_cut9.apply(close4.apply(m120,null,globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m116).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1115).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1117).crossCons(Compound.nil),null,globals).crossCons(Compound.nil))),null,globals).forceAllSolutions();
			Flowable stream25 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34);
			Flowable parse5 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135);
			Flowable stream24 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z1119).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1131).crossCons(Compound.nil)),null,globals);
			Flowable _branch20 = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
			Compound m232;
			// Same lazy caching for the compound holding z1229.
			if(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m230!=null)
				m232=pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m230;
			else
			{	m232 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z1229,Compound.nil);
				pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m230=m232;
			}
			// Returns m34 applied to two items: parse5 on stream24 plus m12 of the cached
			// compound, and z139 of m36 of the z149 binding from m226.
			return stream25.apply(parse5.apply(stream24.crossCons(_branch20.apply(m232,null,globals).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals);
		}
		public Flowable z1227(Sexp exp,Frame cframe,Environment env,Globals globals) 
		{	if((exp=WfeHelper.wfeFunctorCheckExpression(exp,pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127))!=null)
				return m226(((Compound)(exp)).cdr,cframe,env,globals);
			else return KStream.theEmptyStream;}
		/// <summary>
		/// Exactly two arguments are accepted, so three give the empty stream; the first is bound
		/// to m20, the second to z149.
		/// </summary>
		public Flowable m226(Compound exp,Frame cframe,Environment env,Globals globals) 
		{	if (exp.Length()==2)
			{	cframe = cframe.addBinding (new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20,(Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding (new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149,(Flowable)exp.car));
				exp = exp.cdr;
				// The frame itself is the success value; z1225 compares it to the empty stream and
				// casts its head to Frame.
				return cframe;
			}
			else return KStream.theEmptyStream;}
	}
}
