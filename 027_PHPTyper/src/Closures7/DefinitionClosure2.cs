/*
 * Bundles five closures chosen by the id passed to the constructor, each pairing an argument
 * matcher with a body run in the environment extended by the matcher's frame. Id 0 stores its
 * single argument in ExpLastArray, id 1 accepts one argument and returns Self, and id 4 takes none
 * and returns StringStar. Id 2 binds one argument of a checked type as Other and rebuilds the
 * receiver's arguments. Id 3 binds X and Y and runs a three-stage conditional chain, and id 2
 * creates id-3 closures to hand to MapSegment.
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
	public class DefinitionClosure2 : ClosureAtom
	{
		 /// <summary>
		 /// Maps the numeric labels used by the stages in ChainInternalFunctions to values. 395
		 /// gives TRUE, 396 and 397 give FALSE, 398 gives IsEqual applied to X and Y, 399 gives X
		 /// itself, and 400 gives X's Add applied to Y. Any other label returns null.
		 /// </summary>
		 public override Flowable ifmethod(int label, Environment env, Globals globals)
      {

         Flowable aux = null ;
         switch(label)
         {
            case 399 :
               aux = env.lookupVariable(SymbolConstants.X);
               break;

            case 400 :
               aux = MUtils.the_sexecuting(SymbolConstants.Add, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.Y).crossCons((Flowable)Compound.nil), null, globals);
               break;

            case 397 :
               aux = Globals.FALSE;
               break;

            case 398 :
               aux = env.lookupVariable(SymbolConstants.IsEqual).apply(env.lookupVariable(SymbolConstants.X).crossCons(env.lookupVariable(SymbolConstants.Y).crossCons((Flowable)Compound.nil)), null, globals);
               break;

            case 395 :
               aux = Globals.TRUE;
               break;

            case 396 :
               aux = Globals.FALSE;
               break;

         }
         return aux;
      }
		public Flowable ReturnUnit(Environment env, Globals globals) 
		{ 
			return AtomConstants.StringStar ; 
		}
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame retFrame = PairFrame.nil ;
			// Succeeds only on a one-element list whose element passes the VbComposedTypeSon type
			// test. An empty list, two or more elements, or a failed test all yield the empty
			// stream.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				if (AMHelper.isType(SymbolConstants.VbComposedTypeSon, exp.car, env, globals))
					retFrame = retFrame.addBinding(new Binding(SymbolConstants.Other,(Flowable) exp.car));
				else return KStream.theEmptyStream;
				return retFrame;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Each definition is forced with forceAllSolutions before the next runs, because later
		/// steps read variables defined earlier. ArgsToIter is built from Args, Other's Args and an
		/// empty value; MyArgs is its first element and OtherArgs the first element of its rest.
		/// </summary>
		public Flowable DefineAndRunRules(Environment env, Globals globals) 
		{ 
			((Sexp)env.defineVariable(SymbolConstants.NewArgs, 
			env.lookupVariable(SymbolConstants.Segment).apply(
			(Compound)Compound.nil, null, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolConstants.ArgsToIter, 
			env.lookupVariable(SymbolConstants.SmallerSegFill).apply(
			env.lookupVariable(SymbolConstants.Args).crossCons(MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Other)).crossCons(
			env.lookupVariable(SymbolConstants.EmptyKeyword).apply(
			(Compound)Compound.nil, null, globals).crossCons((Flowable)Compound.nil)))
			, null, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolConstants.MyArgs, 
			env.lookupVariable(SymbolConstants.SegmentFirst).apply(
			env.lookupVariable(SymbolConstants.ArgsToIter).crossCons(
			(Flowable)Compound.nil), null, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolConstants.OtherArgs, 
			env.lookupVariable(SymbolConstants.SegmentFirst).apply(
			env.lookupVariable(SymbolConstants.SegmentRest).apply(
			env.lookupVariable(SymbolConstants.ArgsToIter).crossCons(
			(Flowable)Compound.nil), null, globals).crossCons(
			(Flowable)Compound.nil), null, globals))).forceAllSolutions();
			// NewArgs, first defined from Segment, is replaced here by the MapSegment result over
			// a new id-3 closure, MyArgs and OtherArgs, and is then passed to SetArgs before Self
			// is returned.
			env.setVariable(SymbolConstants.NewArgs, 
			env.lookupVariable(SymbolConstants.MapSegment).apply(
			new DefinitionClosure2(3, env, globals).crossCons((Flowable)env.lookupVariable(SymbolConstants.MyArgs).crossCons(
			env.lookupVariable(SymbolConstants.OtherArgs).crossCons((Flowable)Compound.nil))), null, globals)).forceAllSolutions();
			env.lookupVariable(SymbolConstants.SetArgs).apply(
			env.lookupVariable(SymbolConstants.NewArgs).crossCons((Flowable)Compound.nil), null, globals).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.Self) ; 
		}
		public Flowable BindTwoArguments(Compound exp, Environment env, Globals globals)
		{
			Frame retFrame = PairFrame.nil;
			// Binds the first of exactly two arguments to X and the second to Y, so (a b) gives
			// X=a and Y=b; any other length gives the empty stream.
			if(exp.Length() == 2)
			{	retFrame = retFrame.addBinding(new Binding(SymbolConstants.X, (Flowable) exp.car));
				exp = exp.cdr;
				retFrame = retFrame.addBinding(new Binding(SymbolConstants.Y, (Flowable) exp.car));
				exp = exp.cdr;
				return retFrame;
			}
			else return KStream.theEmptyStream;
		}
		public Flowable ChainInternalFunctions(Environment env, Globals globals)
		{
			// Starts from the TRUE or FALSE given by TestSolvableGoal and flatmaps it through
			// three ifinternalfunction stages in this order. Each stage carries a pair of labels
			// that ifmethod resolves.
			return  TestSolvableGoal(env, globals).flatmap(
				new ifinternalfunction(396, 395, this, env , globals)).flatmap(
				new ifinternalfunction(398, 397, this, env , globals)).flatmap(
				new ifinternalfunction(400, 399, this, env , globals));

		}
		public Flowable TestSolvableGoal(Environment env, Globals globals)
		{
			// Only the head of X's value is examined. The result is TRUE when it is a functor
			// expression on BangKeyword and FALSE otherwise, and the frame built by the check is
			// dropped.
			Sexp exp = env.lookupVariable(SymbolConstants.X).getHead();
			Flowable ret = null;
			Frame cframe = PairFrame.nil;
			if ((ret = CheckFunctorExpression(exp, cframe, env, globals)) != KStream.theEmptyStream)
				return Globals.TRUE;
			else
				{
				ret = PairFrame.nil;
				return Globals.FALSE;
			}
				
		}

		public Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		
			// A null result from WfeHelper means exp is not the expected functor form; otherwise
			// the operands after the functor are bound as a segment.
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.BangKeyword)) != null)
					return BindSegmentFromCdr(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Flowable BindSegmentFromCdr(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return AddSegmentBinding(exp, exp, cframe, env, globals);
		}
		public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			
	         // S becomes a SegmentAtom running from exp up to Compound.nil, covering every
	         // remaining operand.
	         cframe = cframe.addBinding(new Binding(SymbolConstants.S, (Flowable)new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		public Flowable MatchSingleItem(Compound exp, Environment env, Globals globals)
		{
			Frame retFrame = PairFrame.nil;
			// Accepts exactly one argument without binding it, so the frame stays empty.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return retFrame;
			else
				return KStream.theEmptyStream;
		}
		public Flowable ReturnNilResult(Environment env, Globals globals) 
		{ 
			return env.lookupVariable(SymbolConstants.Self) ; 
		}
		public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals)
		{
			Frame retFrame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				retFrame = retFrame.addBinding(new Binding(SymbolConstants.X, (Flowable) exp.car));
				return retFrame;
			}
			else return KStream.theEmptyStream;
		}
		public Flowable StoreFirstArgument(Environment env, Globals globals) 
		{ 
			// Stores X, the single argument bound by BindFirstArgument, in ExpLastArray and
			// returns what setVariable yields.
			return env.setVariable(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.X)) ; 
		}
		private int closureid = 0 ;
		public DefinitionClosure2(int cid, Environment env, Globals globals) : base(env) {closureid = cid ;	}
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable ret = null ;
			Flowable aux = null ;
			switch(closureid)
			{
				case 3 :
					aux = BindTwoArguments(args, env, globals);
					if (aux != KStream.theEmptyStream)
						ret = ChainInternalFunctions(env.adjoin((Frame)(aux.getHead())), globals);
					break;
				case 4 :
					if (args == Compound.nil)
					{
						aux = PairFrame.nil;
						ret = ReturnUnit(env.adjoin((Frame)(aux.getHead())), globals);
					}
					else
						aux = KStream.theEmptyStream;
					break;
				case 2 :
					aux = BindSingleArgument(args, env, globals);
					if (aux != KStream.theEmptyStream)
						ret = DefineAndRunRules(env.adjoin((Frame)(aux.getHead())), globals);
					break;
				case 1 :
					aux = MatchSingleItem(args, env, globals);
					if (aux != KStream.theEmptyStream)
						ret = ReturnNilResult(env.adjoin((Frame)(aux.getHead())), globals);
					break;
				case 0 :
					aux = BindFirstArgument(args, env, globals);
					if (aux != KStream.theEmptyStream)
						ret = StoreFirstArgument(env.adjoin((Frame)(aux.getHead())), globals);
					break;
			}
			// When the matcher fails, CallXOperator gives the empty stream, other symbols are
			// returned as they are, and any other exp throws.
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
