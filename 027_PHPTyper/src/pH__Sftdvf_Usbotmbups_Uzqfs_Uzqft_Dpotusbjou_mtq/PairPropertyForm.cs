/*
 * Registers itself under Symbols.z19277 and matches expressions for that property. smatch starts
 * from the empty PairFrame, and WfeHelper checks that the functor is Symbols.m9250. The arguments
 * after the functor then decide the result: either the unchanged frame as one solution, or the
 * empty stream.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq {
	[System.Serializable]
	public class PairPropertyForm : Property {
		public PairPropertyForm(Environment e, Globals g) {
			((TypeConstructor)this).env = e;
			((TypeConstructor)this).globals = g;
			((TypeConstructor)this).type = Symbols.z19277;
			((TypeConstructor)this).env.defineVariable(Symbols.z19277, this);
		}

		public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
			return MatchPropertyHead(exp, PairFrame.nil, env, globals);
		}

		public Flowable MatchPropertyHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
			exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m9250);
			if (exp == null)
				return KStream.theEmptyStream;
			return MatchPairArguments(((Compound)exp).cdr, cframe, env, globals);
		}

		public Flowable MatchPairArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
			// Exactly two arguments are needed and nothing is bound, so (m9250 a b) succeeds while
			// one or three arguments fail.
			if (exp.Length() == 2)
				return cframe;
			return KStream.theEmptyStream;
		}
	}
}
