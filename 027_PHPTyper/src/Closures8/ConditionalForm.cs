/*
 * Matches an expression only when it passes a type check and a guard evaluated with it bound.
 * BindMatchedValue tests the expression against z18193 and binds it to m8120 in a fresh frame.
 * FilterMatchResult then runs EvaluateBranch in env adjoined with that frame and keeps the frame
 * for each result that is not Globals.FALSE.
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
	public class ConditionalForm : Property {
			public Flowable FilterMatchResult(Flowable matchresult, Environment env, Globals globals) {
				// A failed type check yields the empty stream, which is not a Frame, so it must
				// return here before the cast below.
				if(matchresult == KStream.theEmptyStream)
					return KStream.theEmptyStream;
				Flowable result = null;
				result = EvaluateBranch(env.adjoin((Frame)matchresult), globals);
				// An empty guard output rejects the match, and a single value other than
				// Globals.FALSE keeps the frame. A longer stream goes through call label 0, so
				// guard results (true, FALSE, 1) yield the frame twice.
				if(result == KStream.theEmptyStream)
					result = KStream.theEmptyStream;
				else if(result.isSingletonStream())
					if(result != Globals.FALSE)
						result = matchresult;
					else
						result = KStream.theEmptyStream;
				else
					result = result.flatmap(new GenericInternalFunction(this, 0, new object[] { matchresult }));
				return result;
			}
			/// <summary>
			/// Applies the value of m8172 to a call built from m8194 and the m8120 binding, which
			/// is reachable here because env was adjoined with the match frame.
			/// </summary>
			public Flowable EvaluateBranch(Environment env, Globals globals) => env.lookupVariable(SymbolTable2.m8172).apply(MUtils.the_sexecuting(SymbolTable2.m8194, env.lookupVariable(SymbolTable2.m8120)).apply(Compound.nil, null, globals).crossAppend(Compound.nil), null, globals);
			public Flowable BindMatchedValue(Sexp exp, Frame cframe, Environment env, Globals globals) {
				if(AMHelper.isType(SymbolTable2.z18193, exp, env, globals))
					cframe = cframe.addBinding(new Binding(SymbolTable2.m8120, exp));
				else
					return KStream.theEmptyStream;
				return cframe;
			}
	///////////////////////////////////////////////////////////////////////////////////////////////////
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable result = null;
			switch(label) {
			// state[0] is the frame captured by the flatmap in FilterMatchResult.
			case 0:
				if(arg == Globals.FALSE)
					return KStream.theEmptyStream;
				result = (Flowable)state[0];
				break;
			
			}
			return result;
		}
		public ConditionalForm(Environment e, Globals g) {
			env = e;
			globals = g;
			type = SymbolTable2.m8212;
			this.env.defineVariable(SymbolTable2.m8212, this);
		}
		public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
			Flowable result = null;
			Frame cframe = PairFrame.nil;
			result = FilterMatchResult(BindMatchedValue(exp, cframe, env, globals), env, globals);
			return result;
		}
	}

}
