/*
 * Implements several argument-matching closures in one class, with the integer id given at
 * construction choosing which branch apply runs. Id 3 succeeds on exactly two arguments and yields
 * FALSE. Ids 2 and 1 succeed only on an empty argument list and yield the environment's Self
 * value. Id 0 also needs no arguments and yields the value bound to MultiplyKeyword. On success,
 * the body runs in the environment extended by the empty frame the matcher produced.
 */
namespace PHPTyper.Closures7
{
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.evaluator.closures;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.utils;
	
	[System.Serializable]
	public class ArgumentMatchClosure : ClosureAtom
	{
		public Flowable ExpectTwoArguments(Compound exp, Environment env, Globals globals)
		{
			Frame retFrame = PairFrame.nil;
			
			// Only the count is tested and neither argument is bound, so (a b) succeeds with an
			// empty frame, while one or three arguments give the empty stream.
			if (exp.Length() == 2)
			{
				exp = exp.cdr;
				exp = exp.cdr;
				return(retFrame);
			}
			else return KStream.theEmptyStream;
		}
		public Flowable ReturnFalse(Environment env, Globals globals) 
		{ 
			return Globals.FALSE ; 
		}
		public Flowable SucceedWithRoot(Environment env, Globals globals) 
		{ 
			return env.lookupVariable(SymbolConstants.Self) ; 
		}
		public Flowable SucceedWithDefault(Environment env, Globals globals) 
		{ 
			return env.lookupVariable(SymbolConstants.Self) ; 
		}
		public Flowable SucceedWithTail(Environment env, Globals globals) 
		{ 
			return env.lookupVariable(SymbolConstants.MultiplyKeyword) ; 
		}
		private int closureid = 0 ;
		public ArgumentMatchClosure(int cid, Environment env, Globals globals) : base(env) {closureid = cid ;	}
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable ret = null ;
			Flowable aux = null ;
			switch(closureid)
			{
				case 3 :
					// The matcher returns either a frame or the empty stream, and the body runs
					// only for a frame.
					aux = ExpectTwoArguments(args, env, globals);
					if (aux != KStream.theEmptyStream)
						ret = ReturnFalse(env.adjoin((Frame)(aux.getHead())), globals);
					break;
				case 2 :
					if (args == Compound.nil)
					{
						aux = PairFrame.nil;
						ret = SucceedWithRoot(env.adjoin((Frame)(aux.getHead())), globals);
					}
					else
						aux = KStream.theEmptyStream;
					break;
				case 1 :
					if (args == Compound.nil)
					{
						aux = PairFrame.nil;
						ret = SucceedWithDefault(env.adjoin((Frame)(aux.getHead())), globals);
					}
					else
						aux = KStream.theEmptyStream;
					break;
				case 0 :
					if (args == Compound.nil)
					{
						aux = PairFrame.nil;
						ret = SucceedWithTail(env.adjoin((Frame)(aux.getHead())), globals);
					}
					else
						aux = KStream.theEmptyStream;
					break;
			}
			// A failed match leaves aux as the empty stream, and exp then picks the result: the
			// empty stream for CallXOperator, the symbol itself for any other symbol, and an
			// exception for anything else.
			if (aux == KStream.theEmptyStream)
				if (exp == SymbolConstants.CallXOperator)
					ret = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					ret = exp;
				else throw new OutOfTheLanguageException(exp) ;
			return ret;
		}
	}
}
