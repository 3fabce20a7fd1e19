/*
 * Builds the environment for a two-operand type form whose functor is the minus-assign symbol.
 * match splits an exact pair into LeftSide and RightSide, and execbody fills the environment with
 * the ClosureProcedure and ClauseClosure values that work on them. The definitions must run in a
 * fixed order, because DefineIterationForms calls MySelf, which DefineSequenceForms installs.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

	[System.Serializable()]
	public class ReduceTypeConstructor : TypeConstructor
	{
		/// <summary>
		/// Defines functor in env as a new constructor, whose own constructor also defines
		/// VjExpressionSymbol as that same instance.
		/// </summary>
		public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals){
		return ((Flowable) (env.defineVariable(functor, ((Flowable) (new ReduceTypeConstructor(env, globals))))));
		}

		/// <summary>
		/// Each group's stream is forced before the next group starts, and CalcType and Trans are
		/// defined last.
		/// </summary>
		public override void execbody(Environment env, Globals globals)
		{
			DefineBindingForms(env, globals).forceAllSolutions();
			DefineSequenceForms(env, globals).forceAllSolutions();
			DefineIterationForms(env, globals).forceAllSolutions();
			env.defineVariable(SymbolCatalog.CalcTypeSymbol, ((Flowable) (new ClauseClosure(2, env, globals))));
			env.defineVariable(SymbolCatalog.TransSymbol, ((Flowable) (new ClauseClosure(3, env, globals))));
		}

		public Flowable DefineIterationForms(Environment env, Globals globals){
		// Calls MySelf with Self as its only argument, which copies Self into TSelf. This needs
		// MySelf and TSelf, both defined by DefineSequenceForms, to exist already.
		env.lookupVariable(SymbolCatalog.MySelfSymbol).apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(((Flowable) (Compound.nil))), null, globals).forceAllSolutions();
		((Sexp) (env.defineVariable(SymbolCatalog.ToStringSymbol, ((Flowable) (new ClosureProcedure(3, env, globals)))))).forceAllSolutions();
		((Sexp) (env.defineVariable(SymbolCatalog.UpdateOperSymbol, ((Flowable) (new ClauseClosure(0, env, globals)))))).forceAllSolutions();
		return (env.defineVariable(SymbolCatalog.ToTypeSymbol, ((Flowable) (new ClauseClosure(1, env, globals)))));
		}
		public Flowable DefineSequenceForms(Environment env, Globals globals){
		((Sexp) (env.defineVariable(SymbolCatalog.TSelfSymbol, ((Flowable) (Compound.nil))))).forceAllSolutions();
		((Sexp) (env.defineVariable(SymbolCatalog.MySelfSymbol, ((Flowable) (new ClosureProcedure(1, env, globals)))))).forceAllSolutions();
		((Sexp) (env.defineVariable(SymbolCatalog.MyTypeSymbol, ((Flowable) (Compound.nil))))).forceAllSolutions();
		return (env.defineVariable(SymbolCatalog.CloneSymbol, ((Flowable) (new ClosureProcedure(2, env, globals)))));
		}
		public Flowable DefineBindingForms(Environment env, Globals globals){
		((Sexp) (env.defineVariable(SymbolCatalog.TypeSymbol, ((Flowable) (Compound.nil))))).forceAllSolutions();
		return (env.defineVariable(SymbolCatalog.GetExpTypeSymbol, ((Flowable) (new ClosureProcedure(0, env, globals)))));
		}
		/// <summary>
		/// Binds only two-element forms. (a b) gives LeftSide = a and RightSide = b, while (a) or
		/// (a b c) gives the empty stream, meaning no match.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp.Length() == 2)) {
				frame = frame.addBinding(new Binding(SymbolCatalog.LeftSideSymbol, ((Flowable) (exp.car))));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(SymbolCatalog.RightSideSymbol, ((Flowable) (exp.car))));
				exp = exp.cdr;
				return ((Flowable) (frame));
			}
			return ((Flowable) (KStream.theEmptyStream));
		}
		/// <summary>
		/// Also registers the new instance under VjExpressionSymbol in the environment passed in,
		/// and uses that symbol as its type.
		/// </summary>
		public ReduceTypeConstructor(Environment e, Globals g) : base(SymbolCatalog.MinusAssignSymbol)
			{
				env=e; globals=g;
				type=SymbolCatalog.VjExpressionSymbol;
				e.defineVariable(SymbolCatalog.VjExpressionSymbol, this);
			}
	}
}
