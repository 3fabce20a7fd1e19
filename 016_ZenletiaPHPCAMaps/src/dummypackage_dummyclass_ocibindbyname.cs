/*
 * Implements a two-clause callable closure. apply binds the incoming arguments to the pattern
 * variable m8, and m21 takes the head of that binding and tries two matchers in turn. Both m26 and
 * m42 require the functor z127 and bind its arguments by position into a fresh frame. Five
 * arguments select body m28 and six select m44. Each body first forces a call to z129 for its
 * effects and then returns a nested call to m34 built from the bound variables. An expression
 * matching neither form yields the empty list.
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
	public class dummypackage_dummyclass_ocibindbyname : ClosureAtom {
		public dummypackage_dummyclass_ocibindbyname(Environment env)
			: base(env) { }
		
		/// <summary>
		/// Binding goes through MUtils.mmpat against the environment captured at construction, so
		/// the resulting env extends this.env. The exp parameter is not consulted.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Environment env = null;
			//mmpat code:
			env = MUtils.mmpat(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, this.env); 
			//match code:
			return m21(env, globals);
		}

		/// <summary>
		/// Both matchers start from the same empty PairFrame.nil, so a failed first attempt leaves
		/// nothing behind for the second. Any result other than KStream.theEmptyStream counts as a
		/// match.
		/// </summary>
		public Flowable m21(Environment env, Globals globals) {
			Sexp exp_ = env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
			Flowable result_ = null;
			Frame cframe = PairFrame.nil;
			// The five-argument form is tried first. Because the matchers demand lengths 5 and 6
			// of the same expression, at most one can succeed, so their order does not decide
			// which body runs.
			if ((result_ = m26(exp_, cframe, env, globals)) != KStream.theEmptyStream) {
				// The head of the match result is taken as the frame of positional bindings and
				// adjoined onto env, which lets the body look the arguments up by name.
				env = env.adjoin((Frame)result_.getHead());
				return m28(env, globals);
			} else if ((result_ = m42(exp_, cframe, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame)result_.getHead());
				return m44(env, globals);
			} else {
				result_ = PairFrame.nil;
				return Compound.nil;
			}
				
		}
		
		/// <summary>
		/// Body for the six-argument form. It is the same as m28 except that the effect call also
		/// receives z133 applied to m40, the sixth argument. The return value reads neither m24 nor
		/// m40.
		/// </summary>
		public Flowable m44(Environment env, Globals globals) {
			// Builds the list (m30 of (z131 m32), z133 of (m24), z133 of (m40)) by consing onto
			// Compound.nil and applies z129 to it. forceAllSolutions runs the call to completion
			// before the return value is built, and its result is discarded.
			env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z131).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m32).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z133).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m24).crossCons((Flowable)Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z133).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m40).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil))), null, globals).forceAllSolutions();
			// Returns m34 applied to two items: z135 of (z135 of (m36 of z121, z137), m38), and
			// z139 of (m36 of m22, m36 of z123). The same expression is repeated verbatim in m28.
			return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121).crossCons((Flowable)Compound.nil), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z137).crossCons((Flowable)Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m38).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22).crossCons((Flowable)Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Matcher for the six-argument form. A null answer from wfeFunctorCheckExpression for
		/// functor z127 means no match; otherwise the arguments after the functor (the cdr) go to
		/// L28.
		/// </summary>
		public Flowable m42(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Sexp exp_pg1 = WfeHelper.wfeFunctorCheckExpression(exp, pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127);
			if (exp_pg1 != null)
				return L28(((Compound)exp_pg1).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Binds six arguments in order. For example, (a b c d e f) gives m20=a, z121=b, m22=c,
		/// z123=d, m24=e and m40=f. Each addBinding result is kept in cframe, so the returned frame
		/// holds all six.
		/// </summary>
		public Flowable L28(Compound exp, Frame cframe, Environment env, Globals globals) {
			// The exact length check comes before any car/cdr walk, so a short list is never read
			// past its end and a longer one is rejected instead of being partly bound.
			if (exp.Length() == 6) {
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m24, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m40, (Flowable)exp.car));
				exp = exp.cdr;
				return (Flowable)cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Body for the five-argument form. It forces z129 over (m30 of (z131 m32), z133 of (m24))
		/// for its effects, then returns the same m34 expression as m44.
		/// </summary>
		public Flowable m28(Environment env, Globals globals) {
			env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z129).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z131).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m32).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z133).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m24).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m34).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121).crossCons((Flowable)Compound.nil), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.z137).crossCons((Flowable)Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx.m38).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z139).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22).crossCons((Flowable)Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m36).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Matcher for the five-argument form. It performs the same z127 functor check as m42 and
		/// hands the argument list to L23.
		/// </summary>
		public Flowable m26(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Sexp exp_pg1 = WfeHelper.wfeFunctorCheckExpression(exp, pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127);
			if (exp_pg1 != null)
				return L23(((Compound)exp_pg1).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Performs the same positional binding as L28 for exactly five arguments, so m40 stays
		/// unbound. For example, (a b c d e) gives m20=a, z121=b, m22=c, z123=d and m24=e. m28 does
		/// not read m40.
		/// </summary>
		public Flowable L23(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp.Length() == 5) {
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m24, (Flowable)exp.car));
				exp = exp.cdr;
				return (Flowable)cframe;
			}
			else
				return KStream.theEmptyStream;
		}
	}
}
