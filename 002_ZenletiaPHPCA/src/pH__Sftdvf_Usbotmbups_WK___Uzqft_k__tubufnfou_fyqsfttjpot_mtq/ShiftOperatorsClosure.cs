/*
 * Implements the member closures of the shift-operator type, each chosen by the integer id given
 * at construction. Id 0 returns the expression type, 1 stores its argument as the self value, 2
 * returns that stored self, and 3 builds a string from both operands. Ids 0, 2 and 3 accept only
 * an empty argument list, and id 1 needs exactly one argument. Each body runs in the closure's
 * environment adjoined with the matched frame.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
	[Serializable]
	public class ShiftOperatorsClosure : ClosureAtom
	{
		/// <summary>
		/// Continuation labels that GetExpTypeBody hands to ifinternalfunction along with the null
		/// test on Type. Label 913 reads Type, and 914 computes it through CalcType and stores it.
		/// Any other label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable flowable = null;
			switch (label)
			{
				case 913:
					flowable = env.lookupVariable(SymbolCatalog.TypeSymbol);
					break;
				case 914:
					flowable = env.setVariable(SymbolCatalog.TypeSymbol, env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(Compound.nil, null, globals));
					break;
			}
			return flowable;
		}

		/// <summary>
		/// Applies StringAppend to four pieces in this order: ToString* of LeftSide, AddSeparator,
		/// ToString* of RightSide, and SpaceSeparator.
		/// </summary>
		public Flowable ToStringBody(Environment env, Globals globals) => env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil), null, globals).crossCons(((Sexp)PhpLiterals.AddSeparator).crossCons(env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil), null, globals).crossCons(((Sexp)PhpLiterals.SpaceSeparator).crossCons(Compound.nil)))), null, globals);
		public Flowable CloneBody(Environment env, Globals globals) => env.lookupVariable(SymbolCatalog.TSelfSymbol);
		/// <summary>
		/// For (x), binds Me to x. An empty list, or two or more arguments, gives the empty stream.
		/// </summary>
		public Flowable MatchMySelfArgs(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(SymbolCatalog.MeSymbol, exp.car));
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Stores the Me argument in TSelf, which CloneBody (id 2) returns later.
		/// </summary>
		public Flowable MySelfBody(Environment env, Globals globals) => env.setVariable(SymbolCatalog.TSelfSymbol, env.lookupVariable(SymbolCatalog.MeSymbol));
		public Flowable GetExpTypeBody(Environment env, Globals globals) => env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.TypeSymbol).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(914, 913, this, env, globals));
		/// <summary>
		/// Selects the body that apply runs. Ids outside 0 to 3 take the default case and return
		/// null.
		/// </summary>
		private int closureid = 0;
		public ShiftOperatorsClosure(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable flowable = null;
			Flowable tmpvar_411;
			switch (closureid)
			{
				case 3:
					// The empty frame marks a successful match with no bindings, and its head is
					// adjoined to env before the body runs.
					if (args == Compound.nil)
					{
						tmpvar_411 = PairFrame.nil;
						flowable = ToStringBody(env.adjoin((Frame)tmpvar_411.getHead()), globals);
					}
					else
						tmpvar_411 = KStream.theEmptyStream;
					break;
				case 2:
					if (args == Compound.nil)
					{
						tmpvar_411 = PairFrame.nil;
						flowable = CloneBody(env.adjoin((Frame)tmpvar_411.getHead()), globals);
					}
					else
						tmpvar_411 = KStream.theEmptyStream;
					break;
				case 1:
					tmpvar_411 = MatchMySelfArgs(args, env, globals);
					if (tmpvar_411 != KStream.theEmptyStream)
						flowable = MySelfBody(env.adjoin((Frame)tmpvar_411.getHead()), globals);
					break;
				case 0:
					if (args == Compound.nil)
					{
						tmpvar_411 = PairFrame.nil;
						flowable = GetExpTypeBody(env.adjoin((Frame)tmpvar_411.getHead()), globals);
					}
					else
						tmpvar_411 = KStream.theEmptyStream;
					break;
				default:
					tmpvar_411 = null;
					break;
			}
			// Reached only after a failed argument match. If exp is CallXOperator, the result is
			// the empty stream; if exp is any other symbol, exp itself is returned; otherwise
			// OutOfTheLanguageException is thrown.
			if (tmpvar_411 == KStream.theEmptyStream)
				if (exp == SymbolCatalog.CallXOperatorSymbol)
					flowable = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					flowable = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return flowable;
		}
	}
}
