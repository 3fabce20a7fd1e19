/*
 * Acts as a closure whose behaviour is fixed by the id given at construction. apply picks one of
 * four bodies, matches the arguments, and runs that body in the captured environment with a new
 * frame adjoined. The bodies read or write TSelf, build text from LeftSide and RightSide, or test
 * TypeKeyword with NullQuestion and continue through ifmethod labels 703 and 704. TypeKeyword is
 * shared state between those two labels.
 */
#pragma warning disable 109
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
  [Serializable]
	public class CellAccessClosure : ClosureAtom
	{
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable result = null;
			
			switch(label)
			{
				case 703:
					{
					result = env.lookupVariable(KnownSymbols.TypeKeyword);
					}
					break;
				case 704:
					{
					// Calls CalcType with no arguments and stores the result in TypeKeyword, so a
					// later read through label 703 returns that stored value.
					result = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));
					}
					break;
			}
			return result;
		}
		public Flowable BuildSetExpression(Environment env, Globals globals)
		{
			// StringAppend gets a four-element list in this order: the tostring* form of LeftSide,
			// the LogicalXorOp token, the tostring* form of RightSide, then SpaceText; changing
			// the order of the conses changes the produced text.
			return env.lookupVariable(KnownSymbols.StringAppend).apply(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(OperatorTokens.LogicalXorOp.crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(OperatorTokens.SpaceText.crossCons(Compound.nil)))), null, globals);
		}
		public Flowable GetCellValue(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.TSelf);
		}
		public Flowable BindCellArgument(Compound exp, Environment env, Globals globals)
		{
			// Accepts only a one-element argument list: for (v) it binds Me to v and returns the
			// frame, while an empty list or (v w) yields the empty stream, which apply treats as a
			// failed match.
			Frame cframe = PairFrame.nil;
			
			// Match the structure with the input expression.
			if(!(exp == Compound.nil) && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.Me, exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		public Flowable StoreCellValue(Environment env, Globals globals)
		{
			return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
		}
		public Flowable ReadCellThroughFunction(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap((InternalFunction)new ifinternalfunction(704, 703, (Ifable)this, env, globals));
		}

		private int closureid = 0;

		public CellAccessClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable bindings = null;
			
			// Ids 0, 2 and 3 take no arguments and fail on any non-empty list; id 1 takes exactly
			// one. An id outside 0 to 3 leaves bindings and result null, so null is returned.
			switch(closureid)
			{
				case 3:
					if(args == Compound.nil)
					{
						bindings = PairFrame.nil;
						result = BuildSetExpression(env.adjoin((Frame)bindings.getHead()), globals);
					}
					else
						bindings = KStream.theEmptyStream;
					break;
				case 2:
					if(args == Compound.nil)
					{
						bindings = PairFrame.nil;
						result = GetCellValue(env.adjoin((Frame)bindings.getHead()), globals);
					}
					else
						bindings = KStream.theEmptyStream;
					break;
				case 1:
					bindings = BindCellArgument(args, env, globals);
					if(bindings != KStream.theEmptyStream)
						result = StoreCellValue(env.adjoin((Frame)bindings.getHead()), globals);
					break;
				case 0:
					if(args == Compound.nil)
					{
						bindings = PairFrame.nil;
						result = ReadCellThroughFunction(env.adjoin((Frame)bindings.getHead()), globals);
					}
					else
						bindings = KStream.theEmptyStream;
					break;
			}
			// A failed match is not always an error: when the caller passed CallXOperator the
			// empty stream is returned, a symbol passed as exp is returned unchanged, and anything
			// else raises OutOfTheLanguageException.
			if(bindings == KStream.theEmptyStream)
			{
				if(exp == KnownSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			return result;
		}
    }

}
