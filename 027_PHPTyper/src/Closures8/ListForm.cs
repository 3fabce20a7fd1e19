/*
 * Matches an expression against four functor shapes and streams every frame that fits.
 * MatchAlternatives tries the z17919 form at once and interleaves it with a promise for label 2.
 * That label runs the z17923 form and defers label 1 (m7926), which in turn defers label 0
 * (z17929). Each alternative starts from the same initial frame. The z17919 and z17923 forms bind
 * m7916 to their argument segment, while the other two only check the argument count.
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
	public class ListForm : Property {
			public Flowable MatchAlternatives(Sexp exp, Frame cframe, Environment env, Globals globals) {
				var initialFrame = cframe;
				Flowable __mresult = null;
				__mresult = MatchTailFunctor(exp, cframe, env, globals);
				// Later alternatives sit behind a GenericPromise, so they run only when the
				// interleaved stream is asked for more results. The state array order (exp, frame,
				// env, globals) must match the casts in call.
				return	 __mresult.interleave(new GenericPromise(this, 2, new object[] { exp, initialFrame, env, globals }));
			}
			public Flowable MatchSingleArgument(Sexp exp, Frame cframe, Environment env, Globals globals) => MatchSingleFunctor(exp, cframe, env, globals);
			public Flowable MatchPairArgument(Sexp exp, Frame cframe, Environment env, Globals globals) => MatchPairFunctor(exp, cframe, env, globals);
			public Flowable MatchRestArgument(Sexp exp, Frame cframe, Environment env, Globals globals) => MatchRestFunctor(exp, cframe, env, globals);
			public Flowable MatchSingleFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
				if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z17929)) != null)
					return RequireSingleArgument(((Compound)exp).cdr, cframe, env, globals);
				return KStream.theEmptyStream;
			}
			public Flowable RequireSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
				// Accepts exactly one argument. A list (x) passes with the frame unchanged, while
				// () or (x y) give the empty stream.
				if(exp != Compound.nil && exp.cdr == Compound.nil)
					return cframe;
				return KStream.theEmptyStream;
			}
			public Flowable MatchPairFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
				if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m7926)) != null)
					return RequirePairArguments(((Compound)exp).cdr, cframe, env, globals);
				return KStream.theEmptyStream;
			}
			/// <summary>
			/// This is the same test as RequireSingleArgument: only an argument list of length one
			/// passes.
			/// </summary>
			public Flowable RequirePairArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
				if(exp != Compound.nil && exp.cdr == Compound.nil)
					return cframe;
				return KStream.theEmptyStream;
			}
			public Flowable MatchRestFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
				if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z17923)) != null)
					return BindRestSegment(((Compound)exp).cdr, cframe, env, globals);
				return KStream.theEmptyStream;
			}
			public Flowable BindRestSegment(Compound exp, Frame cframe, Environment env, Globals globals) => AddRestBinding(exp, exp, cframe, env, globals);
			/// <summary>
			/// The expression body assigns and returns the extended frame, which serves as the
			/// single match. m7916 is bound to the whole argument list as a segment ending at nil,
			/// and no check precedes this, so an empty list also matches.
			/// </summary>
			public Flowable AddRestBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(SymbolTable2.m7916, new SegmentAtom(exp, Compound.nil)));
			public Flowable MatchTailFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
				if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z17919)) != null)
					return BindTailSegment(((Compound)exp).cdr, cframe, env, globals);
				return KStream.theEmptyStream;
			}
			public Flowable BindTailSegment(Compound exp, Frame cframe, Environment env, Globals globals) => AddTailBinding(exp, exp, cframe, env, globals);
			/// <summary>
			/// Binds the same m7916 name as AddRestBinding, so both forms yield frames of the same
			/// shape. For arguments (a b), the segment spans a and b.
			/// </summary>
			public Flowable AddTailBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(SymbolTable2.m7916, new SegmentAtom(exp, Compound.nil)));
	///////////////////////////////////////////////////////////////////////////////////////////////////
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable result = null;
			switch(label) {
			case 0:
				result = MatchSingleArgument((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
				break;
			case 1:
				// Label 1 runs the m7926 form and defers the z17929 form behind a label 0 promise,
				// which ends the chain started in MatchAlternatives.
				result = MatchPairArgument((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave(new GenericPromise(this, 0, new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }));
				break;
			case 2:
				// Label 2 is the first deferred step. It runs the z17923 form, interleaved with a
				// promise for label 1.
				result = MatchRestArgument((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave(new GenericPromise(this, 1, new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }));
				break;
			
			}
			return result;
		}
		public ListForm(Environment e, Globals g) {
			env = e;
			globals = g;
			type = SymbolTable2.z18805;
			// Registers the matcher in e under its type symbol z18805 so lookups of that name
			// reach it.
			this.env.defineVariable(SymbolTable2.z18805, this);
		}
		public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
			Flowable result = null;
			Frame cframe = PairFrame.nil;
			result = MatchAlternatives(exp, cframe, env, globals);
			return result;
		}
	}

}
