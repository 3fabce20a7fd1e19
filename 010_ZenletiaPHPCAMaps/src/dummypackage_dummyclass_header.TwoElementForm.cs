/*
 * Supplies the bodies and head matcher for a closure. Four body methods each run one call chain
 * for its effects and then return the result of a nested call chain. A matcher pair checks an
 * expression's functor and binds its two arguments into a frame. Every callee is looked up in the
 * environment by key just before it is applied, so which functions run depends on the bindings
 * present at call time. Two fields, z175 and m70, cache one-element constant lists; each is built
 * on first use and reused by every later call of any method that reads it.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.Maps
{
	public partial class dummypackage_dummyclass_header : ClosureAtom
	{
		/// <summary>
		/// Its body is the same as z173's. It evaluates the m12 result through three m30 calls and
		/// one z129 call.
		/// </summary>
		public Flowable z179(Environment env, Globals globals)
		{
			// The result is discarded: forceAllSolutions drains every solution of the m26 call so
			// its effects happen before the returned chain is built. The m26 call takes one
			// argument, the m66 result for z167 and the constant m68.
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			// All callees are fetched before the constant list is prepared. thirdCall and
			// fourthCall resolve the same m30 key as secondCall.
			Flowable outerCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129);
			Flowable secondCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable thirdCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable fourthCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable innerCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12);
			// Holds the cached one-element list passed as the only argument to m12.
			Compound constantList;
			// On the first call z175 is null, so the else branch builds the list and stores it.
			// Later calls of z179 or z173 reuse that same Compound.
			if ((object)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 != null)
			{
				constantList = pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175;
			}
			else
			{
				// The list holds m74 as its single element, with Compound.nil as the tail.
				constantList = new Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m74, (Compound)Compound.nil);
				pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 = constantList;
			}
			// Evaluation runs from the inside out. m12 takes the constant list, fourthCall pairs
			// that result with m76, thirdCall pairs it with z169 and secondCall with z171. z129
			// then takes two arguments: that chain's result, and m34 applied to the z135 result
			// for z121 together with m72.
			return outerCall.apply(secondCall.apply(thirdCall.apply(fourthCall.apply(innerCall.apply(constantList, null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m76).crossCons(Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169).crossCons(Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z121).crossCons(Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Its body is the same as z165's. It is the shorter form, with one m30 step between m12
		/// and z129.
		/// </summary>
		public Flowable m78(Environment env, Globals globals)
		{
			// Runs the same discarded m26 call as the other body methods, forcing all its
			// solutions first.
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			Flowable outerCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129);
			Flowable secondCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable innerCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12);
			Compound constantList;
			// Caches its list in m70, separate from z175, so the two forms never share an argument
			// list.
			if ((object)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 != null)
			{
				constantList = pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70;
			}
			else
			{
				// The cached list holds z169 as its only element.
				constantList = new Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169, (Compound)Compound.nil);
				pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 = constantList;
			}
			// m12 takes the single-element list, m30 pairs that result with z171, and z129 takes
			// it plus the same m34 argument the longer form builds.
			return outerCall.apply(secondCall.apply(innerCall.apply(constantList, null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z121).crossCons(Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Its body is the same as z179's. It reads and fills the same z175 cache.
		/// </summary>
		public Flowable z173(Environment env, Globals globals)
		{
			// Its effect-only m26 call comes first, as in every body method here.
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			Flowable outerCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129);
			Flowable secondCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable thirdCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable fourthCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable innerCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12);
			Compound constantList;
			// A list cached by z179 is reused here, and the reverse also holds.
			if ((object)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 != null)
			{
				constantList = pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175;
			}
			else
			{
				constantList = new Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m74, (Compound)Compound.nil);
				pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 = constantList;
			}
			// Nests m12, then three m30 steps with m76, z169 and z171, then z129. The order is the
			// same as in z179.
			return outerCall.apply(secondCall.apply(thirdCall.apply(fourthCall.apply(innerCall.apply(constantList, null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m76).crossCons(Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169).crossCons(Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z121).crossCons(Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Its body is the same as m78's. It shares the m70 cache with it.
		/// </summary>
		public Flowable z165(Environment env, Globals globals)
		{
			// All solutions of the m26 call are forced and dropped before anything else runs.
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			Flowable outerCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129);
			Flowable secondCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable innerCall = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12);
			Compound constantList;
			// This is the first use from either m78 or z165 when m70 is still null.
			if ((object)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 != null)
			{
				constantList = pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70;
			}
			else
			{
				constantList = new Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169, (Compound)Compound.nil);
				pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 = constantList;
			}
			// It returns the z129 result directly as the method's Flowable.
			return outerCall.apply(secondCall.apply(innerCall.apply(constantList, null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z121).crossCons(Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Matches an expression against this closure's head.
		/// </summary>
		public Flowable z163(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// wfeFunctorCheckExpression returns null unless exp passes the check against m24. Its
			// result replaces exp, so the cdr taken below comes from the checked expression.
			if ((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m24)) != null)
			{
				// The cdr drops the functor, so m62 sees only the argument list.
				return m62(((Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				// Returning the empty stream signals no match rather than throwing.
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Binds exactly two arguments into cframe. Any other count yields the empty stream. For
		/// example, (a b) binds m20 to a and z121 to b, while (a b c) or (a) fails.
		/// </summary>
		public Flowable m62(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// The length check guarantees that the two car reads below find an element.
			if (exp.Length() == 2)
			{
				// Each addBinding result is assigned back to cframe, so the second binding builds
				// on the frame holding the first.
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m20, (Flowable)exp.car));
				exp = exp.cdr;
				// z121 is the same key the body methods pass to env.lookupVariable.
				cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z121, (Flowable)exp.car));
				exp = exp.cdr;
				// The extended frame is itself returned as the Flowable result of a successful
				// match.
				return cframe;
			}
			else
			{
				// An arity mismatch produces no frame.
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

	}
}
