/*
 * Registers a type constructor in an environment. When its body runs, it binds a type keyword to
 * nil and defines four LogicClosure values, indexed 0 to 3, under named symbols. Matching binds
 * the whole expression, wrapped in a SegmentAtom, to the parameters symbol in a fresh empty frame.
 * Creating an instance also defines its statement-expression symbol in the given environment.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.streams.types;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.instruments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{
    [System.Serializable]
    public class SegmentPatternConstructor : TypeConstructor{

		public static Flowable RegisterConstructor(SymbolAtom functor, Environment env, Globals globals){
			return env.defineVariable(functor, new SegmentPatternConstructor(env, globals));
		}

        public override void execbody(Environment env, Globals globals) {
            // Forces the nil keyword and closure 0 to be defined before closures 1 to 3.
            BuildEmptyStream(env, globals).forceAllSolutions();
            env.defineVariable(SymbolConstants.ToType, new LogicClosure(1, env, globals));
            env.defineVariable(SymbolConstants.CalcType, new LogicClosure(2, env, globals));
            env.defineVariable(SymbolConstants.Trans, new LogicClosure(3, env, globals));
        }

        public Flowable BuildEmptyStream(Environment env, Globals globals) {
            env.defineVariable(SymbolConstants.TypeKeyword, Compound.nil).forceAllSolutions();
            return env.defineVariable(SymbolConstants.GetExpType, new LogicClosure(0, env, globals));
        }

        public override Flowable match(Compound exp, Environment env, Globals globals) {
			Frame af = PairFrame.nil;
			return BindSegment(exp, exp, af, env, globals);
        }

        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			// The result is the empty frame plus one binding, which pairs the full expression with
			// nil.
			return cframe = cframe.addBinding(new Binding(SymbolConstants.Params,
				new SegmentAtom(exp, Compound.nil)));
        }

		/// <summary>
		/// The instance is stored under its type symbol here, and RegisterConstructor stores it
		/// again under the functor.
		/// </summary>
		public SegmentPatternConstructor (Environment e, Globals g) : base(SymbolConstants.ExitMarker){
			env = e;
			globals = g;
			type = SymbolConstants.VjStatementExpression;
			e.defineVariable(SymbolConstants.VjStatementExpression, this);
		}
	}
}
