/*
 * Gives each closure one of four behaviors, chosen by the id passed at construction. Id 0 returns
 * the object's type and computes it through CalcTypeSymbol when needed. Id 1 stores its single
 * argument in TSelfSymbol, id 2 returns that stored value, and id 3 renders the expression as
 * text. Each apply checks the arguments and adjoins the resulting frame to the closure's captured
 * environment. It then runs the matching helper.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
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

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
	[Serializable]
	public class NegationClosure: ClosureAtom {
		private int closureid = 0;
		/// <summary>
		/// cid picks the case apply runs; env goes to the base class and is the environment apply
		/// later extends.
		/// </summary>
		public NegationClosure(int cid, Environment env,  Globals globals): base(env){closureid = cid;}
		/// <summary>
		/// Branch targets used by ExpandClauses: label 971 reads the stored type, label 972 calls
		/// CalcTypeSymbol with no arguments and stores its result as the type; other labels give
		/// null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable returnValue = null;
			switch(label) {
			case 971: 
				returnValue = env.lookupVariable(SymbolCatalog.TypeSymbol);
				break;
			case 972: 
				returnValue = env.setVariable(SymbolCatalog.TypeSymbol, env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(Compound.nil, null, globals));
				break;
			}
			return returnValue;
		}
		/// <summary>
		/// LeftSide and RightSide are the names NegationOperators.match binds; each is stringified
		/// by ToStringStar as a one-element list.
		/// </summary>
		public Flowable BuildCompoundRule(Environment env, Globals globals)
		{
			// Renders as left text, the shift-left separator, right text, then a trailing space,
			// joined in that order.
			return env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(((Compound)(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil))), null, globals).crossCons(((Sexp)(PhpLiterals.ShiftLeftSeparator)).crossCons(env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(((Compound)(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil))), null, globals).crossCons(((Sexp)(PhpLiterals.SpaceSeparator)).crossCons(Compound.nil)))), null, globals);
		}
		public Flowable GetResultVariable(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolCatalog.TSelfSymbol);
		}
		/// <summary>
		/// Matches only a one-element list: (x) gives a frame binding MeSymbol to x, while () or (x
		/// y) give the empty stream, which apply treats as a failed match.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame1 = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame1 = frame1.addBinding(new Binding(SymbolCatalog.MeSymbol, ((Flowable)(exp.car))));
				return frame1;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Copies the argument bound by BindSingleArgument into TSelfSymbol, the slot
		/// GetResultVariable reads.
		/// </summary>
		public Flowable StoreSingleArgument(Environment env, Globals globals)
		{
			return env.setVariable(SymbolCatalog.TSelfSymbol, env.lookupVariable(SymbolCatalog.MeSymbol));
		}
		/// <summary>
		/// Tests whether the stored type is null and flat-maps the answer into ifinternalfunction
		/// with labels 972 and 971, so one ifmethod branch computes and stores the type and the
		/// other reads it.
		/// </summary>
		public Flowable ExpandClauses(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(((Compound)(env.lookupVariable(SymbolCatalog.TypeSymbol).crossCons(Compound.nil))), null, globals).flatmap(new ifinternalfunction(972, 971, this, env, globals));
		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable returnValue = null;
			Flowable b = null;
			switch(closureid)
			{
			case 3:
				if (args == Compound.nil)
				{
					// An empty frame in b keeps the failure check below from firing; returnValue
					// is then replaced by the helper's result.
					b = (returnValue = PairFrame.nil);
					returnValue = BuildCompoundRule(env.adjoin(b.getHead()), globals);
				}
				else
					b = KStream.theEmptyStream;
				break;
				case 2:
				if (args == Compound.nil)
				{
					b = (returnValue = PairFrame.nil);
					returnValue = GetResultVariable(env.adjoin(b.getHead()), globals);
				}
				else
					b = KStream.theEmptyStream;
				break;
				case 1:
					b = BindSingleArgument(args, env, globals);
				if (b != KStream.theEmptyStream)
					returnValue = StoreSingleArgument(env.adjoin(b.getHead()), globals);
				break;
				case 0:
				if (args == Compound.nil)
				{
					b = (returnValue = PairFrame.nil);
					returnValue = ExpandClauses(env.adjoin(b.getHead()), globals);
				}
				else
					b = KStream.theEmptyStream;
				break;
			}
			// Arguments did not fit: a CallXOperatorSymbol call yields the empty stream, any other
			// symbol is returned unchanged, and anything else raises OutOfTheLanguageException.
			if (b == KStream.theEmptyStream)
				if (exp == SymbolCatalog.CallXOperatorSymbol)
					returnValue = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					returnValue = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return returnValue;
		}
	}
}
