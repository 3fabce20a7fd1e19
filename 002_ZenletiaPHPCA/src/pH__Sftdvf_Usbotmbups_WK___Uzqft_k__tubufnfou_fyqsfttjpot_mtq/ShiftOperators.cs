/*
 * Sets up a type constructor that matches a two-element expression into left-side and right-side
 * bindings, and installs that type's members in an environment. The constructor stores the
 * environment and globals, sets the type, and defines the instance under the VjExpression symbol.
 * execbody then defines the type members and the self members. Next it calls the closure bound to
 * MySelf with the Self value, and finally binds the to-string closure and four conditional
 * closures. The self members must exist before that call, because the call looks up the MySelf
 * binding that InitSelfMembers creates.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
	[System.Serializable]
	public class ShiftOperators : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
	{
		/// <summary>
		/// Defines a new instance under functor. The constructor has already defined the same
		/// instance under VjExpression in env.
		/// </summary>
		public static Flowable Define(SymbolAtom functor, Environment env, Globals globals) => env.defineVariable(functor, new ShiftOperators(env, globals));
		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Type members are forced before self members, and both are forced before the MySelf
			// lookup below, so each binding exists when it is read.
			InitTypeMembers(env, globals).forceAllSolutions();
			InitSelfMembers(env, globals).forceAllSolutions();
			// Wraps the Self value in a one-element argument list. MySelf is closure id 1, which
			// binds that element to Me and copies it into TSelf.
			env.lookupVariable(SymbolCatalog.MySelfSymbol).apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Compound.nil), null, globals).forceAllSolutions();
			// Id 3 of ShiftOperatorsClosure is the body that joins the two operands into a string.
			env.defineVariable(SymbolCatalog.ToStringSymbol, new ShiftOperatorsClosure(3, env, globals));
			env.defineVariable(SymbolCatalog.UpdateOperSymbol, new ConditionalClosure(0, env, globals));
			env.defineVariable(SymbolCatalog.ToTypeSymbol, new ConditionalClosure(1, env, globals));
			env.defineVariable(SymbolCatalog.CalcTypeSymbol, new ConditionalClosure(2, env, globals));
			env.defineVariable(SymbolCatalog.TransSymbol, new ConditionalClosure(3, env, globals));
		}

		public Flowable InitSelfMembers(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// TSelf and MyType start as the empty list; the MySelf call in execbody later
			// overwrites TSelf.
			env.defineVariable(SymbolCatalog.TSelfSymbol, Compound.nil).forceAllSolutions();
			env.defineVariable(SymbolCatalog.MySelfSymbol, new ShiftOperatorsClosure(1, env, globals)).forceAllSolutions();
			env.defineVariable(SymbolCatalog.MyTypeSymbol, Compound.nil).forceAllSolutions();
			return env.defineVariable(SymbolCatalog.CloneSymbol, new ShiftOperatorsClosure(2, env, globals));
		}

		public Flowable InitTypeMembers(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			env.defineVariable(SymbolCatalog.TypeSymbol, Compound.nil).forceAllSolutions();
			// Type starts empty, and the GetExpType closure (id 0) fills it on demand.
			return env.defineVariable(SymbolCatalog.GetExpTypeSymbol, new ShiftOperatorsClosure(0, env, globals));
		}

		/// <summary>
		/// Succeeds only for exactly two elements. For (a b), LeftSide is bound to a and RightSide
		/// to b, and the frame is returned. Any other length returns the empty stream, meaning no
		/// match.
		/// </summary>
		public override Flowable match(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame output = PairFrame.nil;
			if (exp.Length() == 2)
			{
				output = output.addBinding(new Binding(SymbolCatalog.LeftSideSymbol, exp.car));
				exp = exp.cdr;
				output = output.addBinding(new Binding(SymbolCatalog.RightSideSymbol, exp.car));
				exp = exp.cdr;
				return output;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// The base is given PlusAssign, while type is set to VjExpression. Creating an instance
		/// also defines it in e under VjExpression.
		/// </summary>
		public ShiftOperators(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : base(SymbolCatalog.PlusAssignSymbol)
		{
			env = e;
			globals = g;
			type = SymbolCatalog.VjExpressionSymbol;
			e.defineVariable(SymbolCatalog.VjExpressionSymbol, this);
		}
	}
}
