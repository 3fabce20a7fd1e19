/*
 * Registers a type constructor for the ShiftLeftAssignSymbol functor, which binds itself under
 * VjExpressionSymbol when built. execbody fills the environment with the definitions instances
 * use: three installers run in a fixed order, then CalcTypeSymbol and TransSymbol are bound to
 * ControlClosure instances. match accepts a two-element expression and binds its parts as the left
 * and right sides.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.errorhandling;
using Zenletia.Kablok.Runtime.evaluator.prologHandling.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.prologHandling.engine;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.prologHandling.messages;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
	[Serializable]
	public class NegationOperators: TypeConstructor {
		public NegationOperators(Environment e, Globals g): base(SymbolCatalog.ShiftLeftAssignSymbol)
		{
			env = e;
			globals = g;
			type = SymbolCatalog.VjExpressionSymbol;
			e.defineVariable(SymbolCatalog.VjExpressionSymbol, this);
		}

		/// <summary>
		/// The new instance also binds itself under VjExpressionSymbol in its constructor, so two
		/// bindings result.
		/// </summary>
		public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals)
		{
			return env.defineVariable(functor, new NegationOperators(env, globals));
		}

		public override void execbody(Environment env, Globals globals)
		{
			// Order matters: InstallMemberRules calls the MySelfSymbol closure that
			// InstallAppendRules defines, and the GetExpTypeSymbol closure later needs
			// CalcTypeSymbol, bound only after these calls.
			InstallHeadRules(env, globals).forceAllSolutions();
			InstallAppendRules(env, globals).forceAllSolutions();
			InstallMemberRules(env, globals).forceAllSolutions();
			env.defineVariable(SymbolCatalog.CalcTypeSymbol, new ControlClosure(2, env, globals));
			env.defineVariable(SymbolCatalog.TransSymbol, new ControlClosure(3, env, globals));
		}

		public Flowable InstallMemberRules(Environment env, Globals globals)
		{
			// Applies MySelf (NegationClosure id 1) to SelfSymbol's value, storing it in
			// TSelfSymbol; SelfSymbol must already resolve in env.
			env.lookupVariable(SymbolCatalog.MySelfSymbol).apply(((Compound)(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Compound.nil))), null, globals).forceAllSolutions();
			((Sexp)(env.defineVariable(SymbolCatalog.ToStringSymbol, new NegationClosure(3, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(SymbolCatalog.UpdateOperSymbol, new ControlClosure(0, env, globals)))).forceAllSolutions();
			return env.defineVariable(SymbolCatalog.ToTypeSymbol, new ControlClosure(1, env, globals));
		}

		/// <summary>
		/// TSelf and MyType start as nil; MySelf stores one argument (id 1) and Clone returns the
		/// stored value (id 2).
		/// </summary>
		public Flowable InstallAppendRules(Environment env, Globals globals)
		{
			((Sexp)(env.defineVariable(SymbolCatalog.TSelfSymbol, Compound.nil))).forceAllSolutions();
			((Sexp)(env.defineVariable(SymbolCatalog.MySelfSymbol, new NegationClosure(1, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(SymbolCatalog.MyTypeSymbol, Compound.nil))).forceAllSolutions();
			return env.defineVariable(SymbolCatalog.CloneSymbol, new NegationClosure(2, env, globals));
		}

		/// <summary>
		/// TypeSymbol starts as nil, the state NegationClosure id 0 tests before computing a type.
		/// </summary>
		public Flowable InstallHeadRules(Environment env, Globals globals)
		{
			((Sexp)(env.defineVariable(SymbolCatalog.TypeSymbol, Compound.nil))).forceAllSolutions();
			return env.defineVariable(SymbolCatalog.GetExpTypeSymbol, new NegationClosure(0, env, globals));
		}

		/// <summary>
		/// For (a b) the frame binds LeftSide to a and RightSide to b, the names NegationClosure id
		/// 3 renders; any other length gives the empty stream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals) {
			Frame frame1 = PairFrame.nil;
			if (exp.Length() == 2)
			{
				frame1 = frame1.addBinding(new Binding(SymbolCatalog.LeftSideSymbol, ((Flowable)(exp.car))));
				exp = exp.cdr;
				frame1 = frame1.addBinding(new Binding(SymbolCatalog.RightSideSymbol, ((Flowable)(exp.car))));
				exp = exp.cdr;
				return frame1;
			}
			return KStream.theEmptyStream;
		}
	}
}
