/*
 * Matches an expression against four alternative forms and merges their solutions into one stream,
 * starting from the empty frame. MatchSequenceAll tries the m9090 form at once and interleaves it
 * with a GenericPromise whose label call dispatches on. Label 2 tries the m9094 form and defers
 * label 1, label 1 tries the z19097 form and defers label 0, and label 0 tries the m9100 form
 * without deferring further. The two segment forms bind Symbols.z19087 to a SegmentAtom over their
 * arguments; the unary and single-argument forms only check arity and return the frame unchanged.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq {
	[System.Serializable]
	public class SequenceForm : Property {
		public SequenceForm(Environment e, Globals g) {
			((TypeConstructor)this).env = e;
			((TypeConstructor)this).globals = g;
			((TypeConstructor)this).type = Symbols.z19299;
			((TypeConstructor)this).env.defineVariable(Symbols.z19299, this);
		}

		public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
			return MatchSequenceAll(exp, PairFrame.nil, env, globals);
		}

		/// <summary>
		/// The four state slots are packed as expression, frame, environment and globals, and call
		/// casts state[0] to state[3] in that same order, so both sides must change together.
		/// </summary>
		private GenericPromise Defer(int label, Sexp exp, Frame cframe, Environment env, Globals globals) {
			return new GenericPromise(this, label, new object[] { exp, cframe, env, globals });
		}

		public Flowable MatchSequenceAll(Sexp exp, Frame cframe, Environment env, Globals globals) {
			return MatchSegmentOrNone(exp, cframe, env, globals).interleave(Defer(2, exp, cframe, env, globals));
		}

		public Flowable MatchSequenceHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
			return MatchSingleArgument(exp, cframe, env, globals);
		}

		public Flowable MatchSequenceRest(Sexp exp, Frame cframe, Environment env, Globals globals) {
			return MatchUnaryForm(exp, cframe, env, globals);
		}

		public Flowable MatchSequenceSingle(Sexp exp, Frame cframe, Environment env, Globals globals) {
			return MatchSegmentForm(exp, cframe, env, globals);
		}

		public Flowable MatchSingleArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
			exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m9100);
			if (exp == null)
				return KStream.theEmptyStream;
			return MatchSingleArgumentBody(((Compound)exp).cdr, cframe, env, globals);
		}

		public Flowable MatchSingleArgumentBody(Compound exp, Frame cframe, Environment env, Globals globals) {
			// A nonempty list whose cdr is nil has exactly one element: (m9100 x) matches, while
			// (m9100) and (m9100 x y) yield the empty stream.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}

		public Flowable MatchUnaryForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
			exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z19097);
			if (exp == null)
				return KStream.theEmptyStream;
			return MatchUnaryBody(((Compound)exp).cdr, cframe, env, globals);
		}

		public Flowable MatchUnaryBody(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}

		public Flowable MatchSegmentForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
			exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m9094);
			if (exp == null)
				return KStream.theEmptyStream;
			return MatchSegmentBody(((Compound)exp).cdr, cframe, env, globals);
		}

		public Flowable MatchSegmentBody(Compound exp, Frame cframe, Environment env, Globals globals) {
			return BindSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			// The segment is built from the whole argument list and Compound.nil, so any number of
			// arguments, including none, matches; (m9094 a b) binds z19087 to a segment made from
			// (a b).
			return cframe.addBinding(new Binding(Symbols.z19087, new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		public Flowable MatchSegmentOrNone(Sexp exp, Frame cframe, Environment env, Globals globals) {
			exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m9090);
			if (exp == null)
				return KStream.theEmptyStream;
			return MatchSegmentOrNoneBody(((Compound)exp).cdr, cframe, env, globals);
		}

		public Flowable MatchSegmentOrNoneBody(Compound exp, Frame cframe, Environment env, Globals globals) {
			return BindSegmentAtom(exp, exp, cframe, env, globals);
		}

		public Flowable BindSegmentAtom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe.addBinding(new Binding(Symbols.z19087, new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		public override Flowable call(int label, object[] state, Sexp arg) {
			// Labels outside 0 to 2 return null instead of a stream; Defer in this class only
			// passes 0, 1 and 2.
			if (label < 0 || label > 2)
				return null;
			Sexp exp = (Sexp)state[0];
			Frame cframe = (Frame)state[1];
			Environment env = (Environment)state[2];
			Globals globals = (Globals)state[3];
			// Each case evaluates its own form and, except label 0, chains the next deferred
			// alternative, giving the overall order m9090, m9094, z19097, m9100.
			switch (label) {
			case 0:
				return MatchSequenceHead(exp, cframe, env, globals);
			case 1:
				return MatchSequenceRest(exp, cframe, env, globals).interleave(Defer(0, exp, cframe, env, globals));
			default:
				return MatchSequenceSingle(exp, cframe, env, globals).interleave(Defer(1, exp, cframe, env, globals));
			}
		}
	}
}
