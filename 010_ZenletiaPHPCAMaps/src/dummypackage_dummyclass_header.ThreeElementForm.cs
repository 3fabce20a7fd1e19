/*
 * Evaluator methods for a partial ClosureAtom class. Values are fetched by key from an
 * Environment, applied as InternalFunction objects to argument lists built by chaining crossCons
 * onto Compound.nil, and passed on as Flowable streams. m90, m88 and z189 each run one forced step
 * through the values under m26 and m66, then hand a nested chain of output calls and a second
 * computed argument to the value under z129. z185 and m84 form a matcher that accepts an
 * expression with exactly three arguments and binds them in a new frame. m80 and m64 flatmap the
 * stream under z177 through ifinternalfunction wrappers around this object, force one pass, and
 * return a second pass unforced.
 */
namespace Zenletia.PHPCA.Maps
{
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.utils;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.matcher;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.utils;


	public partial class dummypackage_dummyclass_header : ClosureAtom
	{
		/// <summary>
		/// Applies m66 to the list (z167 value, m68), applies m26 to a one-element list holding
		/// that result, and forces all solutions and discards them. This makes that work finish
		/// before any of the lookups and the returned stream below.
		/// </summary>
		public Flowable m90 (Environment env, Globals globals)
		{
			((Flowable)(((InternalFunction)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26)))).apply (
			((InternalFunction)(InternalFunction)(InternalFunction)env.lookupVariable (
			      pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66)).apply (
			((Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167)).crossCons (
			((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68).crossCons (
			Compound.nil)), null,
			globals).crossCons (
			Compound.nil), null,
			globals).forceAllSolutions ();
			// The three callees are looked up only after the forced step above, so they see any
			// bindings it left in env.
			Flowable class_header_file = (Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129);
			Flowable print_ln = (Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable PrintEnter = (Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12);
			Compound var210;
			// Lazily builds and caches a one-element list in the shared field m70, so every later
			// call reuses the same Compound instance. m88 reads and fills the same field, so
			// whichever method runs first creates it.
			if (pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70!=
			    null)
				var210 = pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70;
			else {
				// Built only when the cache is still null: the list holds just z169, ending in
				// Compound.nil.
				var210 = new Compound ((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169,
				                       (Compound)Compound.nil);
				pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 = var210;
			}
			// Builds the result inside out. PrintEnter is applied to the cached list, and its
			// result is paired with z171 for print_ln. m36's value goes to z135, and that result
			// is paired with m72 for m34. The print_ln result and the m34 result then form the
			// two-element list passed to class_header_file. The return value is whatever Flowable
			// that call yields.
			return (Flowable)class_header_file.apply (
			((InternalFunction)(InternalFunction)print_ln).apply (
			((InternalFunction)PrintEnter).apply (
			var210, null,
			globals).crossCons (
			((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171).crossCons (
			Compound.nil)), null,
			globals).crossCons (
			((Flowable)(((InternalFunction)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34)))).apply (
			((InternalFunction)(InternalFunction)(InternalFunction)env.lookupVariable (
			      pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135)).apply (
			((InternalFunction)(InternalFunction)(InternalFunction)env.lookupVariable (
			      pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36)).crossCons (
			Compound.nil), null,
			globals).crossCons (
			((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72).crossCons (
			Compound.nil)), null,
			globals).crossCons (
			Compound.nil)), null,
			globals);
		}

		/// <summary>
		/// Runs the same forced m26/m66 preamble as m90, then builds a deeper output chain before
		/// calling class_header_file.
		/// </summary>
		public Flowable z189 (Environment env, Globals globals)
		{
			((Flowable)(((InternalFunction)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26)))).apply (
			((InternalFunction)(InternalFunction)(InternalFunction)env.lookupVariable (
			      pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66)).apply (
			((Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167)).crossCons (
			((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68).crossCons (
			Compound.nil)), null,
			globals).crossCons (
			Compound.nil), null,
			globals).forceAllSolutions ();
			// print_ln, PrintLine and Print all come from key m30, so each nesting level below
			// applies that one value again.
			Flowable class_header_file = (Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129);
			Flowable print_ln = (Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable PrintLine = (Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable Print = (Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable PrintEnter = (Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12);
			Compound var197;
			// Caches its own one-element list in z175, built from m74, separately from the m70
			// cache that m90 and m88 share.
			if (pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175!=
			    null)
				var197 = pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175;
			else {
				var197 = new Compound ((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m74,
				                       (Compound)Compound.nil);
				pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 = var197;
			}
			// Nests four applications. PrintEnter gets the cached list. Its result goes with m76
			// to Print, that result goes with z169 to PrintLine, and that result goes with z171 to
			// print_ln. The second argument to class_header_file is the same m34(z135(m36), m72)
			// value built in m90.
			return (Flowable)class_header_file.apply (
			((InternalFunction)(InternalFunction)(InternalFunction)print_ln).apply (
			((InternalFunction)(InternalFunction)PrintLine).apply (
			((InternalFunction)(InternalFunction)Print).apply (
			((InternalFunction)PrintEnter).apply (
			var197, null,
			globals).crossCons (
			((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m76).crossCons (
			Compound.nil)), null,
			globals).crossCons (
			((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169).crossCons (
			Compound.nil)), null,
			globals).crossCons (
			((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171).crossCons (
			Compound.nil)), null,
			globals).crossCons (
			((Flowable)(((InternalFunction)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34)))).apply (
			((InternalFunction)(InternalFunction)(InternalFunction)env.lookupVariable (
			      pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135)).apply (
			((InternalFunction)(InternalFunction)(InternalFunction)env.lookupVariable (
			      pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36)).crossCons (
			Compound.nil), null,
			globals).crossCons (
			((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72).crossCons (
			Compound.nil)), null,
			globals).crossCons (
			Compound.nil)), null,
			globals);
		}

		/// <summary>
		/// Same steps as m90, with the same keys and the same m70 cache. Changes to the output
		/// built here have to be matched in m90 if the two are to stay identical.
		/// </summary>
		public Flowable m88 (Environment env, Globals globals)
		{
			((Flowable)(((InternalFunction)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26)))).apply (
			((InternalFunction)(InternalFunction)(InternalFunction)env.lookupVariable (
			      pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66)).apply (
			((Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167)).crossCons (
			((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68).crossCons (
			Compound.nil)), null,
			globals).crossCons (
			Compound.nil), null,
			globals).forceAllSolutions ();
			Flowable class_header_file = (Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129);
			Flowable print_ln = (Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30);
			Flowable PrintEnter = (Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12);
			Compound var206;
			if (pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70!=
			    null)
				var206 = pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70;
			else {
				var206 = new Compound ((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169,
				                       (Compound)Compound.nil);
				pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 = var206;
			}
			return (Flowable)class_header_file.apply (
			((InternalFunction)(InternalFunction)print_ln).apply (
			((InternalFunction)PrintEnter).apply (
			var206, null,
			globals).crossCons (
			((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171).crossCons (
			Compound.nil)), null,
			globals).crossCons (
			((Flowable)(((InternalFunction)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34)))).apply (
			((InternalFunction)(InternalFunction)(InternalFunction)env.lookupVariable (
			      pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135)).apply (
			((InternalFunction)(InternalFunction)(InternalFunction)env.lookupVariable (
			      pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36)).crossCons (
			Compound.nil), null,
			globals).crossCons (
			((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72).crossCons (
			Compound.nil)), null,
			globals).crossCons (
			Compound.nil)), null,
			globals);
		}

		/// <summary>
		/// Matcher entry point: checks exp against the functor key m24 and, on success, matches its
		/// argument list.
		/// </summary>
		public Flowable z185 (Sexp exp, Frame cframe, Environment env,
		                      Globals globals)
		{
			// The check's result replaces exp. A non-null result is treated as a Compound whose
			// cdr is the argument list. Null means no match, and the empty stream is returned as
			// zero solutions.
			if ((exp = WfeHelper.wfeFunctorCheckExpression (
			                   exp, 
			                   pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m24))!=
			    null)
				return m84 (((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts only an argument list of exactly three elements, binding them in order to m20,
		/// m36 and z137. Any other length yields the empty stream. For example, (a b c) gives a
		/// frame with m20=a, m36=b, z137=c, while (a b) or (a b c d) gives no solution.
		/// </summary>
		public Flowable m84 (Compound exp, Frame cframe, Environment env,
		                     Globals globals)
		{
			if (exp.Length () == 3) {
				// Each addBinding result is reassigned to cframe, so the three bindings accumulate
				// on one frame. Each element is cast to Flowable, so a non-Flowable element throws
				// InvalidCastException.
				cframe = cframe.addBinding (
				         new Binding (
				         pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m20, 
				         (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding (
				         new Binding (
				         pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36, 
				         (Flowable)exp.car));
				exp = exp.cdr;
				// The key m36 bound here is the same key that m90, m88 and z189 look up in env as
				// a variable.
				cframe = cframe.addBinding (
				         new Binding (
				         pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z137, 
				         (Flowable)exp.car));
				exp = exp.cdr;
				// The extended frame itself is returned as the single matching result.
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Flatmaps the z177 stream through this object with branch pair 6/5 and forces that pass
		/// for its effects. It then applies m26 to an empty list and forces it.
		/// </summary>
		public Flowable m80 (Environment env, Globals globals)
		{
			((Flowable)env.lookupVariable (
			 	    pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177)).flatmap (
			 	    (InternalFunction)new ifinternalfunction (6, 5,
			 	                                              (Ifable)this, env, globals)
			 	    ).forceAllSolutions ();
			((Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26)).apply (
			((Compound)Compound.nil), null,
			globals).forceAllSolutions ();
			// The final flatmap (pair 8/7) is returned lazily, so its work happens only as the
			// caller consumes the stream, after both forced steps above.
			return 
			((Flowable)env.lookupVariable (
			 	   pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177)).flatmap (
			 	   (InternalFunction)new ifinternalfunction (8, 7,
			 	                                             (Ifable)this, env, globals)
			 	   );
		}

		/// <summary>
		/// Same three-step order as m80, differing only in the pairs passed to ifinternalfunction:
		/// 2/1 is forced first, then m26 runs on an empty list.
		/// </summary>
		public Flowable m64 (Environment env, Globals globals)
		{
			((Flowable)env.lookupVariable (
			 	    pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177)).flatmap (
			 	    (InternalFunction)new ifinternalfunction (2, 1,
			 	                                              (Ifable)this, env, globals)
			 	    ).forceAllSolutions ();
			((Flowable)env.lookupVariable (
			       pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26)).apply (
			((Compound)Compound.nil), null,
			globals).forceAllSolutions ();
			// Returns the unforced flatmap with pair 4/3. Evaluation is left to the consumer.
			return 
			((Flowable)env.lookupVariable (
			 	   pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177)).flatmap (
			 	   (InternalFunction)new ifinternalfunction (4, 3,
			 	                                             (Ifable)this, env, globals)
			 	   );
		}



	}

}
