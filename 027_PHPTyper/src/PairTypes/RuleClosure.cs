/*
 * Implements four closures chosen by the id given at construction, plus a pattern matcher they
 * use. Id 0 stores its single argument in Self, id 1 returns Self, id 2 returns the second of
 * exactly two arguments, and id 3 matches a (scope, class-expression) pair before building and
 * converting a new class. For id 3, MatchExpression binds the arguments through
 * EnvironmentMatcher. ProcessMatches then reads the bindings back from the adjoined environment.
 * It works through the NewClass variable, each step forcing its solutions so the next step reads
 * an up-to-date value.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.PairTypes
{
	[Serializable()]
	public class RuleClosure:ClosureAtom
	{
		 
		/// <summary>
		/// Branch bodies handed to ifinternalfunction by ProcessMatches under labels 670 and 669;
		/// both write NewClass and return what setVariable returns, and any other label returns
		/// null.
		/// </summary>
		public override Flowable ifmethod (int label, Environment env, Globals globals)
		{
			Flowable retval = null;
			
			switch (label)
			{
				case 669: 
					// Falls back to the last evaluated type as the new class.
					retval = env.setVariable(KnownSymbols.NewClassSymbol, env.lookupVariable(KnownSymbols.LastEvaluatedTypeSymbol));
					break;
				
				case 670: 
					// Calls BoundTo on the bound scope with the matched Id as its only argument
					// and stores the result as the new class.
					retval = env.setVariable(KnownSymbols.NewClassSymbol, MUtils.the_sexecuting(KnownSymbols.BoundToSymbol, env.lookupVariable(KnownSymbols.ScopeAbbrevSymbol)).apply(env.lookupVariable(KnownSymbols.IdSymbol).crossCons(Compound.nil), null, globals));
					break;
				
			}
			return retval;
		}
		
		/// <summary>
		/// Selects which behaviour apply runs; ids 0 to 3 have cases, and any other id leaves the
		/// frame null so apply returns null.
		/// </summary>
		private int closureid = 0;
		public RuleClosure(int cid, Environment env, Globals globals):base(env)
		{
			closureid = cid;
		}
		/// <summary>
		/// Requires exactly two arguments: the first is bound to ScopeAbbrev and the second is
		/// matched by EnvironmentMatcher, with a State binding added to each resulting frame. For
		/// (s e), ScopeAbbrev = s and e must be a class expression; zero, one or three arguments
		/// give the empty stream.
		/// </summary>
		public virtual Flowable  MatchExpression (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.ScopeAbbrevSymbol, exp.car));
				exp = exp.cdr;
			}
			else{
				return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return new MatchSchArgs().apply(new SchMatcherFuncList(new EnvironmentMatcher(env), null), exp.car, cframe, env, globals).flatmap(new SchMatcherInternalFunction(KnownSymbols.StateSymbol, new SchMatcherFuncList(new EnvironmentMatcher(env), null), exp.car, env));
			}
			else{
				return KStream.theEmptyStream;
			}
		}
		public virtual Flowable  ProcessMatches (Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(KnownSymbols.NewClassSymbol, Compound.nil)).forceAllSolutions();
			var auxiliar_5 = MUtils.the_sexecuting(KnownSymbols.BoundQuerySymbol, env.lookupVariable(KnownSymbols.ScopeAbbrevSymbol)).apply(env.lookupVariable(KnownSymbols.IdSymbol).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(670, 669, this, env, globals));
			// Forcing here makes the branch assignments to NewClass happen before SetConverted
			// reads it below.
			auxiliar_5.forceAllSolutions();
			Flowable setConverted = MUtils.the_sexecuting(KnownSymbols.SetConvertedSymbol, env.lookupVariable(KnownSymbols.NewClassSymbol));
			Compound setConvertedArgs;
			// The argument list (1) is built once and cached in the shared
			// CommonAtoms.DeferredCompound, so every later call reuses the same compound.
			if (CommonAtoms.DeferredCompound != null)
			{
				setConvertedArgs = CommonAtoms.DeferredCompound;
			}
			else
			{
				setConvertedArgs = new Compound(CommonAtoms.OneAtom, Compound.nil);
				CommonAtoms.DeferredCompound = setConvertedArgs;
			}
			setConverted.apply(setConvertedArgs, null, globals).forceAllSolutions();
			// Result is ConvertClass applied to the scope and to Caret(State, NewClass), which is
			// the two-argument form served by closure id 2.
			return env.lookupVariable(KnownSymbols.ConvertClassSymbol).apply(env.lookupVariable(KnownSymbols.ScopeAbbrevSymbol).crossCons(env.lookupVariable(KnownSymbols.CaretSymbol).apply(env.lookupVariable(KnownSymbols.StateSymbol).crossCons(env.lookupVariable(KnownSymbols.NewClassSymbol).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
		}
		public virtual Flowable  BindTwoArguments (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			// Only an exact length of 2 binds; the frame is returned directly as the Flowable that
			// apply takes the head of.
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.ScopeAbbrevSymbol, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.FrameVariableSymbol, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else{
				return KStream.theEmptyStream;
			}
		}
		public virtual Flowable  GetResult (Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.FrameVariableSymbol);
		}
		public virtual Flowable  GetCollection (Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.SelfSymbol);
		}
		public virtual Flowable  BindSingleArgument (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.MeSymbol, exp.car));
				return cframe;
			}
			else{
				return KStream.theEmptyStream;
			}
		}
		public virtual Flowable  StoreSingleArgument (Environment env, Globals globals)
		{
			// Returns the result of assigning the bound argument to Self, which execbody relies on
			// when it calls MySelf with Self.
			return env.setVariable(KnownSymbols.SelfSymbol, env.lookupVariable(KnownSymbols.MeSymbol));
		}
		public override Flowable call(int label, Object[] state, Sexp arg)
		{
			Flowable retval = null;
			
			switch (label)
			{
				
				case 0: 
					// The adjoined environment passes through the static
					// InternalFunction.addjoinresult before ProcessMatches receives it, so this
					// label shares that field with other users.
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					retval = ProcessMatches(InternalFunction.addjoinresult, (Globals) state[0]);
					break;
				
			}
			return retval;
		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable retval = null, frame = null;
			
			switch (closureid)
			{
				
				case 3: 
					frame = MatchExpression(args, env, globals);
					// The else belongs to the inner if: a normal call processes only the first
					// matching frame, while a CallX call runs ProcessMatches for every frame
					// through call label 0.
					if (frame != KStream.theEmptyStream)
					if (exp != KnownSymbols.CallXOperatorSymbol)
					{
						retval = ProcessMatches(env.adjoin((Frame) frame.getHead()), globals);
					}
					else
					{
						retval = frame.flatmap(new GenericInternalFunction(this, 0, globals));
					}

					break;
				
				case 2: 
					frame = BindTwoArguments(args, env, globals);
					if (frame != KStream.theEmptyStream)
					retval = GetResult(env.adjoin((Frame) frame.getHead()), globals);
					break;
				
				
				case 1: 
					// Only an empty argument list succeeds; any argument makes the call fail.
					if (args == Compound.nil)
					{
						frame = PairFrame.nil;
						retval = GetCollection(env.adjoin((Frame) frame.getHead()), globals);
					}
					else
					{
						frame = KStream.theEmptyStream;
					}

					break;
				
				case 0: 
					frame = BindSingleArgument(args, env, globals);
					if (frame != KStream.theEmptyStream)
					retval = StoreSingleArgument(env.adjoin((Frame) frame.getHead()), globals);
					break;
				
			}
			
			// Runs only when binding failed. Under CallX the failure is an empty stream, a symbol
			// exp is returned as the result, and anything else throws OutOfTheLanguageException.
			if (frame == KStream.theEmptyStream)
			if (exp == KnownSymbols.CallXOperatorSymbol)
			{
				retval = KStream.theEmptyStream;
			}
			else 
			if (exp is SymbolAtom)
			{
				retval = exp;
			}
			else
			{
				throw new OutOfTheLanguageException(exp);
			}
			return retval;
		}
		
		/// <summary>
		/// Accepts an expression only if its functor is ClassKeyword, its first element is of type
		/// TypeId and Converted of the whole expression equals 0.
		/// </summary>
		[Serializable()]
		public class EnvironmentMatcher:SchMatcherFunc
		{
			private Environment env = null;
			public EnvironmentMatcher(Environment e)
			{
				env = e;
			}
			
			public virtual Flowable  TestPredicate (Environment env, Globals globals)
			{
				// Evaluates EqualQuery(Converted(Case), 0), where Case is the whole matched
				// expression bound by BindExpression.
				return env.lookupVariable(KnownSymbols.EqualQuerySymbol).apply(MUtils.the_sexecuting(KnownSymbols.ConvertedSymbol, env.lookupVariable(KnownSymbols.CaseSymbol)).crossCons(((Sexp)((CommonAtoms.ZeroAtom))).crossCons(Compound.nil)), null, globals);
			}
			public virtual Flowable  MatchFrame (Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				return MatchWithContinuation(exp, cframe, env, globals);
			}
			/// <summary>
			/// The structural match runs first, and label 0 then adds the Case binding to each
			/// frame it yields.
			/// </summary>
			public virtual Flowable  MatchWithContinuation (Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				Flowable retval = null;
				retval = CheckFunctorThenMatch(exp, cframe, env, globals);
				Flowable auxiliar_7 = retval;
				return auxiliar_7.flatmap(new GenericInternalFunction(this, 0, exp, env, globals));
			}
			public virtual Flowable  BindExpression (Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.CaseSymbol, exp));
				return cframe;
			}
			public virtual Flowable  CheckFunctorThenMatch (Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				
				if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ClassKeywordSymbol)) != null)
				{
					// The functor is stripped with cdr, so only its arguments are matched. For
					// (class T a b) the elements are T a b.
					return MatchTypedElements(((Compound) exp).cdr, cframe, env, globals);
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
			public virtual Flowable  MatchTypedElements (Compound exp, Frame cframe, Environment env, Globals globals)
			{
				
				if (exp != Compound.nil)
				{
					// With (class T a b), T must pass the TypeId check and is bound to Id;
					// otherwise the match fails.
					if (AMHelper.isType(KnownSymbols.TypeIdSymbol, exp.car, env, globals))
					{
						cframe = cframe.addBinding(new Binding(KnownSymbols.IdSymbol, exp.car));
					}
					else
					{
						return KStream.theEmptyStream;
					}

					exp = exp.cdr;
				}
				else
				{
					return KStream.theEmptyStream;
				}

				return BindRemainingSegment(exp, exp, cframe, env, globals);
			}
			public virtual Flowable  BindRemainingSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
			{
				// Whatever follows Id, possibly nothing, is bound to Pair as one segment, e.g. (a
				// b) for (class T a b).
				return cframe = cframe.addBinding(new Binding(KnownSymbols.PairSymbol, new SegmentAtom(exp, Compound.nil)));
			}
			
			public override Flowable call(int label, Object[] state, Sexp arg)
			{
				Flowable retval = null;
				
				switch (label)
				{
					
					case 0: 
						retval = BindExpression((Sexp) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
						break;
					
					
					case 1: 
						// Keeps the frame held in state[0] only for results other than FALSE.
						if (arg != Globals.FALSE)
						{
							retval = (Flowable) state[0];
						}
						else
						{
							return KStream.theEmptyStream;
						}

						break;
					
					case 2: 
						
						Flowable frame;
						frame = TestPredicate(((Environment) state[0]).adjoin((Frame) arg), (Globals) state[1]);
						// An empty predicate result drops the frame. A singleton keeps the frame
						// unless it is FALSE. A multi-valued result is filtered element by element
						// through label 1, keeping the frame once for each non-FALSE value.
						if (frame == KStream.theEmptyStream)
						{
							retval = KStream.theEmptyStream;
						}
						else
						if (frame.isSingletonStream())
						{
							if (frame != Globals.FALSE)
							{
								return arg;
							}
							else
							{
								retval = KStream.theEmptyStream;
							}
						}
						else
						{
							return frame.flatmap(new GenericInternalFunction(this, 1, arg));
						}

						break;
					
				}
				return retval;
			}
			
			public override Flowable match(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				Flowable exp_auxiliar_8 = MatchFrame(exp, cframe, env, globals);
				// Each structurally matched frame is filtered by TestPredicate through label 2.
				return exp_auxiliar_8.flatmap(new GenericInternalFunction(this, 2, env, globals));
			}
		}
	}
	
}
