/*
 * Implements one closure type with three argument patterns, each paired with a body, and closureid
 * picks which pair runs. apply matches the argument list against the pattern for its id and
 * adjoins the resulting frame to the captured env. It then runs the body there. If the match
 * fails, control goes to a shared fallback instead. The bodies do one of three things: build a
 * nested call, compute an operand type and report it through UpdateOper, or test for a TLiteral
 * and branch through the labels that ifmethod answers.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds ;
using Zenletia.Kablok.Runtime.worldstate;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using evaluator = Zenletia.Kablok.Runtime.evaluator;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
[System.Serializable]
public class GuardClosure : ClosureAtom
{
	/// <summary>
	/// Answers the labels passed to ifinternalfunction in EvaluateOperandChain. Labels 711 and 713
	/// give TRUE and 712 gives FALSE. Label 714 calls the Joint member that MUtils.the_sexecuting
	/// yields for OpType, passing AddType as the only argument. Any other label returns null.
	/// </summary>
	public override evaluator.streams.Flowable ifmethod(int label, Environment env, Globals globals)
	{
		evaluator.streams.Flowable result = null;
		switch(label)
		{
			case 713:
				result = Globals.TRUE;
				break;

			case 714:
			{
				result = MUtils.the_sexecuting(KnownSymbols.Joint,env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
				break;
			}

			case 711:
				result = Globals.TRUE;
				break;

			case 712:
				result = Globals.FALSE;
				break;
		}

		return result;
	}

	/// <summary>
	/// Pattern for closureid 2. It matches only a one-element list: (x) binds Tl to x, while () or
	/// (x y) give the empty stream, which apply reads as no match.
	/// </summary>
	public evaluator.streams.Flowable BindSingleOperand(Compound exp, Environment env, Globals globals) // BODY
	{
		evaluator.environments.Frame newFrame = evaluator.environments.PairFrame.nil;

		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{

			newFrame = newFrame.addBinding(new Binding(KnownSymbols.Tl, exp.car));
			return newFrame;
		}

		return KStream.theEmptyStream;
	} // BODY END

	/// <summary>
	/// Body for closureid 2. It builds the call innermost first: DollarBoolean(), then
	/// ForceType(that result, Expression), then PercentBang(that result).
	/// </summary>
	public evaluator.streams.Flowable BuildOperandExpression(Environment env, Globals globals)
	{
		return env.lookupVariable(KnownSymbols.PercentBang).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(KnownSymbols.Expression).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
	}

	/// <summary>
	/// Pattern for closureid 1. A one-element list whose element AMHelper.isType accepts as a Scope
	/// binds Sco. A wrong type or a wrong length gives the empty stream.
	/// </summary>
	public evaluator.streams.Flowable MatchTypedOperand(Compound exp, Environment env, Globals globals) // BODY
	{
		evaluator.environments.Frame newFrame = evaluator.environments.PairFrame.nil;

		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{

			if( AMHelper.isType(KnownSymbols.Scope,exp.car, env, globals) )
				newFrame = newFrame.addBinding(new Binding(KnownSymbols.Sco, exp.car));
			else
				return KStream.theEmptyStream;
			return newFrame;
		}

		return KStream.theEmptyStream;
	} // BODY END

	/// <summary>
	/// Body for closureid 1. Each step is forced before the next, because ResolveOperandForm reads
	/// the Op1Type defined just above it. MyType is overwritten with ColonBoolean(). UpdateOper
	/// then receives Sco, Op1Type and a fresh ColonBoolean() result, and the MyType binding is
	/// returned.
	/// </summary>
	public evaluator.streams.Flowable ApplyOperandRule(Environment env, Globals globals)
	{
		env.defineVariable(KnownSymbols.Op1Type,env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.Expression).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.TmpOp1Type,ResolveOperandForm(env, globals)).forceAllSolutions();
		env.setVariable(KnownSymbols.MyType,env.lookupVariable(KnownSymbols.ColonBoolean).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)).forceAllSolutions();
		Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil.forceAllSolutions();
		env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(env.lookupVariable(KnownSymbols.ColonBoolean).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).forceAllSolutions();
		return env.lookupVariable(KnownSymbols.MyType);
	}

	/// <summary>
	/// Reads the head of Op1Type. If it is a ColonArrow form with exactly two operands x and y, the
	/// result is y. Otherwise BindFalseBranch binds Z to the head itself, so the head comes back
	/// unchanged.
	/// </summary>
	public evaluator.streams.Flowable ResolveOperandForm(Environment env, Globals globals) // COND
	{
		Sexp proc = env.lookupVariable(KnownSymbols.Op1Type).getHead();

		evaluator.streams.Flowable myGrammarResult = null;
		evaluator.environments.Frame cframe = evaluator.environments.PairFrame.nil;
			if((myGrammarResult = MatchWfeFunctor(proc, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((evaluator.environments.Frame)myGrammarResult.getHead());
				return env.lookupVariable(KnownSymbols.YVariable);
			}
			else
			if((myGrammarResult = BindFalseBranch(proc, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((evaluator.environments.Frame)myGrammarResult.getHead());
				return env.lookupVariable(KnownSymbols.ZVariable);
			}
			else
				return Globals.FALSE;
	} // COND END

	/// <summary>
	/// Binds Z to expr whatever its shape, so this clause never yields the empty stream.
	/// </summary>
	public evaluator.streams.Flowable BindFalseBranch(Sexp expr, evaluator.environments.Frame cframe, Environment env, Globals globals) // CLAUSE
	{
		cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, expr));
		return cframe;
	} // CLAUSE END

	/// <summary>
	/// Succeeds only when WfeHelper.wfeFunctorCheckExpression recognises expr as a ColonArrow form
	/// and its cdr passes MatchPairElements.
	/// </summary>
	public evaluator.streams.Flowable MatchWfeFunctor(Sexp exp, evaluator.environments.Frame cframe, Environment env, Globals globals) // CLAUSE
	{
		if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
			return MatchPairElements(((Compound) exp).cdr, cframe, env, globals);					
		else
			return KStream.theEmptyStream;
	} // CLAUSE END

	/// <summary>
	/// For (a b), X = a and Y = b. Any other length gives the empty stream.
	/// </summary>
	public evaluator.streams.Flowable MatchPairElements(Compound exp, evaluator.environments.Frame cframe, Environment env, Globals globals) // BODY
	{

		if(exp.Length() == 2)
		{
			cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable, exp.car));
			exp = exp.cdr;
			return cframe;
		}

		return KStream.theEmptyStream;
	} // BODY END

	/// <summary>
	/// Pattern for closureid 0. The list (s o a) binds Sco = s, OpType = o and AddType = a.
	/// </summary>
	public evaluator.streams.Flowable MatchTripleElements(Compound exp, Environment env, Globals globals) // BODY
	{
		evaluator.environments.Frame newFrame = evaluator.environments.PairFrame.nil;

		if (exp.Length() == 3)
		{
			newFrame = newFrame.addBinding(new Binding(KnownSymbols.Sco, exp.car));
			exp = exp.cdr;
			newFrame = newFrame.addBinding(new Binding(KnownSymbols.OpType, exp.car));
			exp = exp.cdr;
			newFrame = newFrame.addBinding(new Binding(KnownSymbols.AddType, exp.car));
			exp = exp.cdr;
			return newFrame;
		}

		return KStream.theEmptyStream;
	} // BODY END

	/// <summary>
	/// Body for closureid 0. The truth value from CheckBooleanOperand goes through labels 712/711,
	/// which give FALSE or TRUE. That result then goes through labels 714/713, which give either
	/// the Joint call or TRUE.
	/// </summary>
	public evaluator.streams.Flowable EvaluateOperandChain(Environment env, Globals globals)
	{
		return CheckBooleanOperand(env, globals).flatmap(new ifinternalfunction(712, 711, this, env, globals)).flatmap(new ifinternalfunction(714, 713, this, env, globals));
	}

	/// <summary>
	/// Returns TRUE when the head of Expression is a TLiteral according to MatchTypeOperand, and
	/// FALSE otherwise.
	/// </summary>
	public evaluator.streams.Flowable CheckBooleanOperand(Environment env, Globals globals)
	{
		Sexp type = (Sexp) env.lookupVariable(KnownSymbols.Expression).getHead();

		evaluator.streams.Flowable myGrammarResult = null;
		evaluator.environments.Frame cframe = evaluator.environments.PairFrame.nil;
			if( (myGrammarResult = MatchTypeOperand(type,evaluator.environments.PairFrame.nil,env, globals)) != KStream.theEmptyStream )
				return Globals.TRUE;
			else
				cframe = evaluator.environments.PairFrame.nil;
				return Globals.FALSE;
	}

	public evaluator.streams.Flowable MatchTypeOperand(Sexp expr, evaluator.environments.Frame cframe, Environment env, Globals globals) // CLAUSE
	{
		if(!AMHelper.isType(KnownSymbols.TLiteral,expr, env, globals) )
			return KStream.theEmptyStream;
		else
			return cframe;
	} // CLAUSE END


		int closureid = 0;

		public GuardClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override evaluator.streams.Flowable apply(Compound args, evaluator.streams.Flowable exp, Globals globals)
		{
			evaluator.streams.Flowable result = null;
			evaluator.streams.Flowable myGrammarResult = null;
			switch(closureid)
			{
				case 2:
				{
					myGrammarResult = BindSingleOperand(args, env, globals);
					if(myGrammarResult != KStream.theEmptyStream)
						result = BuildOperandExpression(env.adjoin((evaluator.environments.Frame)myGrammarResult.getHead()), globals);
				break;
				}

				case 1:
				{
					myGrammarResult = MatchTypedOperand(args, env, globals);
					if(myGrammarResult != KStream.theEmptyStream)
						result = ApplyOperandRule(env.adjoin((evaluator.environments.Frame)myGrammarResult.getHead()), globals);
				break;
				}

				case 0:
				{
					myGrammarResult = MatchTripleElements(args, env, globals);
					if(myGrammarResult != KStream.theEmptyStream)
						result = EvaluateOperandChain(env.adjoin((evaluator.environments.Frame)myGrammarResult.getHead()), globals);
				break;
				}
			}


			// Runs only when no pattern matched. A CallXOperator exp gives the empty stream, a
			// SymbolAtom exp is returned as the result, and anything else throws. For an id
			// outside 0 to 2, myGrammarResult stays null, so this block is skipped and null is
			// returned.
			if(myGrammarResult == KStream.theEmptyStream)
				if (exp == KnownSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else
					if(exp is SymbolAtom)
						result = exp;
					else
						throw new OutOfTheLanguageException(exp);
			return result;
		}	
}
}
