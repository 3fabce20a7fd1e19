/*
 * Matches two forms and streams the frame from each one that fits. MatchSequence first tries the
 * z18367 form, which binds m7916 to its whole argument list as a segment. It interleaves that with
 * a promise for label 0, which tries the m8502 form and accepts it only with no arguments, leaving
 * the frame unchanged.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.tokens;
using Zenletia.Kablok.Runtime.parser.sexpressions.terminals;
using Zenletia.Kablok.Runtime.parser.sexpressions.terminals.signs;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.plugs;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;

namespace PHPTyper.Closures8 {
	[System.Serializable]
	public class SequenceForm : Property {
			public Flowable MatchSequence(Sexp exp, Frame cframe, Environment env, Globals globals) {
				var initialFrame = cframe;
				Flowable __mresult = null;
				__mresult = MatchSequenceHead(exp, cframe, env, globals);
				// The m8502 alternative is deferred until the stream needs it and reuses
				// initialFrame. call unpacks state in exactly this order.
				return	 __mresult.interleave(new GenericPromise(this, 0, new object[] { exp, initialFrame, env, globals }));
			}
			public Flowable ApplySequenceMatch(Sexp exp, Frame cframe, Environment env, Globals globals) => MatchSequenceForm(exp, cframe, env, globals);
			public Flowable MatchSequenceForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
				if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8502)) != null)
					return RequireEmptyTail(((Compound)exp).cdr, cframe, env, globals);
				return KStream.theEmptyStream;
			}
			public Flowable RequireEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals) {
				// Only an empty argument list matches. A form with no arguments succeeds, and one
				// with any argument yields the empty stream.
				if(exp == Compound.nil)
					return cframe;
				return KStream.theEmptyStream;
			}
			public Flowable MatchSequenceHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
				if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18367)) != null)
					return BindSequenceSegment(((Compound)exp).cdr, cframe, env, globals);
				return KStream.theEmptyStream;
			}
			public Flowable BindSequenceSegment(Compound exp, Frame cframe, Environment env, Globals globals) => AddSequenceBinding(exp, exp, cframe, env, globals);
			/// <summary>
			/// Returns the extended frame as the single match. For arguments (a b c), m7916 is
			/// bound to a segment over all three, and with no arguments it is bound to an empty
			/// segment.
			/// </summary>
			public Flowable AddSequenceBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(SymbolTable2.m7916, new SegmentAtom(exp, Compound.nil)));
	///////////////////////////////////////////////////////////////////////////////////////////////////
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable result = null;
			switch(label) {
			// Label 0 is the deferred m8502 alternative created in MatchSequence.
			case 0:
				result = ApplySequenceMatch((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
				break;
			
			}
			return result;
		}
		public SequenceForm(Environment e, Globals g) {
			env = e;
			globals = g;
			type = SymbolTable2.m8334;
			// Registers the matcher in e under its type symbol m8334 so lookups of that name reach
			// it.
			this.env.defineVariable(SymbolTable2.m8334, this);
		}
		public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
			Flowable result = null;
			Frame cframe = PairFrame.nil;
			result = MatchSequence(exp, cframe, env, globals);
			return result;
		}
	}

}
