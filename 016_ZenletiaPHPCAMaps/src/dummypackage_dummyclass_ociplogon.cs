/*
 * Implements a callable closure that matches its arguments against a pattern, reads the value
 * bound to xxxx.m8 and dispatches on its shape. z1383 first tries z1385 with m384, which accepts a
 * z127-headed expression with exactly three arguments. It then falls back to m388 with z1387,
 * which accepts one with exactly four. Each binder puts the arguments, by position, into a frame
 * that z1383 adjoins to the environment before running m386 or z1389. Both bodies evaluate one
 * call for its effects and then return the result of a second call, and if neither shape matches
 * the result is Compound.nil.
 */
using System;

using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.symbols;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using xxxx = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx;
using xxxxx = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx;

namespace Zenletia.PHPCA.Maps
{
	[Serializable]
	public class dummypackage_dummyclass_ociplogon : ClosureAtom 
	{
		/// <summary>
		/// The base constructor keeps env, and apply matches incoming arguments on top of this
		/// captured environment rather than one supplied by the caller.
		/// </summary>
		public dummypackage_dummyclass_ociplogon(Environment env) : base(env) {}
			
		/// <summary>
		/// Binds the arguments to the pattern xxxx.m8 through MUtils.mmpat, then hands the
		/// resulting environment to z1383. The exp parameter is not used here.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Environment env = null;
			env = MUtils.mmpat(xxxx.m8, args, this.env);
			return z1383(env, globals);
		}
		
		public Flowable z1383(Environment env, Globals globals) 
		{
			// Takes the head of the value that apply bound to m8. This expression's shape decides
			// which branch runs.
			Sexp exp = (Sexp) env.lookupVariable((SymbolAtom) xxxx.m8).getHead();
			Flowable fenv = null;
			// Both matchers start from the empty PairFrame.nil and report failure with
			// KStream.theEmptyStream, not null.
			Frame frame = PairFrame.nil;
			// The three-argument shape is tried first. A four-argument expression fails it on
			// length and reaches the m388 branch.
			if ((fenv = z1385(exp, frame, env, globals)) != KStream.theEmptyStream)
			{
				// The matched frame comes back as a Flowable and is recovered with getHead before
				// adjoining. This makes m20, z121 and m22 visible to m386.
				env = env.adjoin((Frame) fenv.getHead());
				return m386(env, globals);
			}
			else if ((fenv = m388(exp, frame, env, globals)) != KStream.theEmptyStream)
			{
				// Same as above, but the adjoined frame also binds z123, which z1389 reads.
				env = env.adjoin((Frame) fenv.getHead());
				return z1389(env, globals);
			}
			else
			{
				fenv = PairFrame.nil;
				// No shape matched, so no calls are evaluated and Compound.nil is returned.
				return Compound.nil;
			}
		}

		/// <summary>
		/// Four-argument body. It differs from m386 only in the last argument given to z139, which
		/// here is m36 applied to the bound z123 value.
		/// </summary>
		public Flowable z1389(Environment env, Globals globals) 
		{
			// Evaluated only for effect: forceAllSolutions forces the z129 call and its result is
			// dropped. This must complete before the return expression below is evaluated.
			env.lookupVariable(xxxx.z129).apply(
			  env.lookupVariable(xxxx.m30).apply(
			    env.lookupVariable(xxxx.z131).crossCons(env.lookupVariable(xxxx.z1211).apply(
			      env.lookupVariable(xxxx.z1119).apply(
			        Compound.nil,
			        null,
			        globals).crossCons(((Sexp)xxxxx.m314).crossCons(Compound.nil)),
			      null,
			      globals).crossCons(Compound.nil)),
			    null,
			    globals)
			  .crossCons(env.lookupVariable(xxxx.m30).apply(
			    env.lookupVariable(xxxx.z1315).crossCons(Compound.nil),
			    null,
			    globals).crossCons(env.lookupVariable(xxxx.m112).apply(
			    xxxxx.m114 ?? (xxxxx.m114 = new Compound((Sexp) xxxxx.z1113,Compound.nil)),
			    null,
			    globals).crossCons(env.lookupVariable(xxxx.z1115).apply(
			      env.lookupVariable(xxxx.m116).crossCons(Compound.nil),
			      null,
			      globals).crossCons(env.lookupVariable(xxxx.z1115).apply(
			    env.lookupVariable(xxxx.z1117).crossCons(Compound.nil),
			    null,
			    globals).crossCons(Compound.nil))))),
			  null,
			  globals).forceAllSolutions();
			// Returns m34 applied to two arguments. The first is a nested z135 combination of m12
			// calls, and the second is a z139 call over the z121, m22 and z123 values, each passed
			// through m36.
			return env.lookupVariable(xxxx.m34).apply(
			  env.lookupVariable(xxxx.z135).apply(
			    env.lookupVariable(xxxx.z135).apply(
			      env.lookupVariable(xxxx.m12).apply(
			        env.lookupVariable(xxxx.z1119).apply(
			          Compound.nil,
			          null,
			          globals).crossCons(Compound.nil),
			        null,
			        globals).crossCons(((Sexp)xxxxx.z1131).crossCons(Compound.nil)),
			      null,
			      globals).crossCons(
			      env.lookupVariable(xxxx.m12).apply(
			        xxxxx.z1317 ?? (xxxxx.z1317 = new Compound((Sexp) xxxxx.m316,Compound.nil)),
			        null,
			        globals).crossCons(Compound.nil)),
			    null,
			    globals).crossCons(
			    env.lookupVariable(xxxx.z139).apply(
			      env.lookupVariable(xxxx.m36).apply(
			        env.lookupVariable(xxxx.z121).crossCons(Compound.nil),
			        null,
			        globals).crossCons(env.lookupVariable(xxxx.m36).apply(
			        env.lookupVariable(xxxx.m22).crossCons(Compound.nil),
			        null,
			        globals).crossCons(env.lookupVariable(xxxx.m36).apply(
			        env.lookupVariable(xxxx.z123).crossCons(Compound.nil),
			        null,
			        globals).crossCons(Compound.nil))),
			      null,
			      globals).crossCons(Compound.nil)),
			  null,
			  globals);
		}
		
		/// <summary>
		/// Second matcher: after the z127 functor check, the non-null result is cast to Compound
		/// and its cdr, the arguments after the head, goes to z1387.
		/// </summary>
		public Flowable m388(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)xxxx.z127)) != null)
				return z1387(((Compound) exp).cdr, cframe, env, globals);
			else 
				return KStream.theEmptyStream;
		}
		
		public Flowable z1387(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			// Only a list of exactly four elements matches. For (a b c d), walking it with car and
			// cdr gives m20=a, z121=b, m22=c and z123=d.
			if (exp.Length() == 4)
			{
				 cframe = cframe.addBinding(new Binding(xxxx.m20 ,exp.car));
				 exp = exp.cdr;
				 cframe = cframe.addBinding(new Binding(xxxx.z121 ,exp.car));
				 exp = exp.cdr;
				 cframe = cframe.addBinding(new Binding(xxxx.m22 ,exp.car));
				 exp = exp.cdr;
				 cframe = cframe.addBinding(new Binding(xxxx.z123 ,exp.car));
				 exp = exp.cdr;
				 return cframe;
			}
			else 
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Three-argument body, run with m20, z121 and m22 bound. Its first statement is the same
		/// as in z1389, and the return differs only where z1389 uses the fourth argument.
		/// </summary>
		public Flowable m386(Environment env, Globals globals) 
		{
			// m114, z1317 and z1319 are one-element lists built on first use and stored in static
			// fields of xxxxx. Later calls reuse those instances, and m114 and z1317 are shared
			// with z1389.
			env.lookupVariable(xxxx.z129).apply(
			  env.lookupVariable(xxxx.m30).apply(
			    env.lookupVariable(xxxx.z131).crossCons(env.lookupVariable(xxxx.z1211).apply(
			      env.lookupVariable(xxxx.z1119).apply(
			        Compound.nil,
			        null,
			        globals).crossCons(((Sexp)xxxxx.m314).crossCons(Compound.nil)),
			      null,
			      globals).crossCons(Compound.nil)),
			    null,
			    globals)
			  .crossCons(env.lookupVariable(xxxx.m30).apply(
			    env.lookupVariable(xxxx.z1315).crossCons(Compound.nil),
			    null,
			    globals).crossCons(env.lookupVariable(xxxx.m112).apply(
			    xxxxx.m114 ?? (xxxxx.m114 = new Compound((Sexp) xxxxx.z1113,Compound.nil)),
			    null,
			    globals).crossCons(env.lookupVariable(xxxx.z1115).apply(
			      env.lookupVariable(xxxx.m116).crossCons(Compound.nil),
			      null,
			      globals).crossCons(env.lookupVariable(xxxx.z1115).apply(
			    env.lookupVariable(xxxx.z1117).crossCons(Compound.nil),
			    null,
			    globals).crossCons(Compound.nil))))),
			  null,
			  globals).forceAllSolutions();
			// Because z123 is not bound on this path, the third z139 argument is m12 applied to
			// the stored list built from m318.
			return env.lookupVariable(xxxx.m34).apply(
			  env.lookupVariable(xxxx.z135).apply(
			    env.lookupVariable(xxxx.z135).apply(
			      env.lookupVariable(xxxx.m12).apply(
			        env.lookupVariable(xxxx.z1119).apply(
			          Compound.nil,
			          null,
			          globals).crossCons(Compound.nil),
			        null,
			        globals).crossCons(((Sexp)xxxxx.z1131).crossCons(Compound.nil)),
			      null,
			      globals).crossCons(
			      env.lookupVariable(xxxx.m12).apply(
			        xxxxx.z1317 ?? (xxxxx.z1317 = new Compound((Sexp) xxxxx.m316,Compound.nil)),
			        null,
			        globals).crossCons(Compound.nil)),
			    null,
			    globals).crossCons(
			    env.lookupVariable(xxxx.z139).apply(
			      env.lookupVariable(xxxx.m36).apply(
			        env.lookupVariable(xxxx.z121).crossCons(Compound.nil),
			        null,
			        globals).crossCons(env.lookupVariable(xxxx.m36).apply(
			        env.lookupVariable(xxxx.m22).crossCons(Compound.nil),
			        null,
			        globals).crossCons(env.lookupVariable(xxxx.m12).apply(
			        xxxxx.z1319 ?? (xxxxx.z1319 = new Compound((Sexp) xxxxx.m318,Compound.nil)),
			        null,
			        globals).crossCons(Compound.nil))),
			      null,
			      globals).crossCons(Compound.nil)),
			  null,
			  globals);
		}
		
		/// <summary>
		/// Positional binder for the three-argument shape: (a b c) gives m20=a, z121=b and m22=c.
		/// Any other length, including an empty list, yields the empty stream so that z1383 tries
		/// the next shape.
		/// </summary>
		public Flowable m384(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp.Length() == 3)
			{
				 cframe = cframe.addBinding(new Binding(xxxx.m20 ,exp.car));
				 exp = exp.cdr;
				 cframe = cframe.addBinding(new Binding(xxxx.z121 ,exp.car));
				 exp = exp.cdr;
				 cframe = cframe.addBinding(new Binding(xxxx.m22 ,exp.car));
				 exp = exp.cdr;
				 return cframe;
			}
			else 
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// First matcher. It runs the same z127 functor check as m388 and differs only in
		/// delegating to m384.
		/// </summary>
		public Flowable z1385(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)xxxx.z127)) != null)
				return m384(((Compound) exp).cdr, cframe, env, globals);
			else 
				return KStream.theEmptyStream;
		}
	}
}
