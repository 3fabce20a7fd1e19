/*
 * Implements a callable closure that binds its argument list to the pattern variable m8 in its
 * captured environment and then runs a single clause. That clause's matcher m11 performs no checks
 * and returns the frame it was given. When that result is not the empty stream, the frame is added
 * to the environment and the function bound to m12 is applied to a one-element list holding z113.
 */
using System;
using Zenletia.PHPCA.Maps;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
namespace Zenletia.PHPCA.Maps {
	[Serializable]
	public class dummypackage_dummyclass : ClosureAtom {
		public dummypackage_dummyclass(Environment env)
			: base(env) { }
		
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Environment env = null;
			//mmpat code:
			env = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, this.env); 
			//match code:
			return m10(env, globals);
		}

		public Flowable m10(Environment env, Globals globals) {
			Sexp exp_ = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
			Flowable result_ = null;
			Frame cframe = PairFrame.nil;
			if ((result_ = m11(exp_, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame)result_.getHead());
				Flowable f_ = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m12);
				// The one-element argument list is built on first use and cached in the shared
				// static slot m14, so later calls reuse the same Compound.
				Compound me_ = pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m14 ?? (pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m14 = new Compound(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z113, Compound.nil));
				return f_.apply(me_, null, globals);
			} else {
				result_ = PairFrame.nil;
				// No clause matched, so the closure yields the empty list.
				return Compound.nil;
			}
		}
		
		public Flowable m11(Sexp expr, Frame cframe, Environment env, Globals globals) {
			return cframe;
		}

		
	}
}
