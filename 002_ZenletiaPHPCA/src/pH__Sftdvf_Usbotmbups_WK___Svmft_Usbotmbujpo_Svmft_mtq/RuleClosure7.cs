/*
 * Implements four pattern-matching rules behind one closure type, selected by the closure id
 * passed at construction. apply matches the call's arguments into a frame of bindings, adjoins
 * that frame to the captured environment and builds a result expression by applying functions
 * looked up in that environment. When the operator is RuleSymbols.CallXOperator, every matching
 * frame is flat-mapped back through call with a numeric label; otherwise only the first frame is
 * used. A failed match makes apply return the empty stream under CallXOperator, return exp when it
 * is a symbol, and throw otherwise.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.enumerators;
using Zenletia.Kablok.Runtime.evaluator.enumerators.seq;
using Zenletia.Kablok.Runtime.evaluator.enumerators.enu;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.streams.lazy;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.reducers;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
	[Serializable]
	public class RuleClosure7 : ClosureAtom
		{
		/// <summary>
		/// Selects which rule apply runs: 0 condition, 1 define form, 2 single variable, 3 bound
		/// argument.
		/// </summary>
		private int closureid = 0;
		
		public RuleClosure7(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}  

		/// <summary>
		/// Each case first yields either KStream.theEmptyStream or a frame of bindings. Only an
		/// empty result reaches the fallback after the switch, because that block tests the same
		/// newEnv.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)	
		{ 
			Flowable nexp = null;
			Flowable newEnv = null;
			switch(closureid) 
			{
				case 3:
				newEnv= this.MatchSingleArgument (args, env, globals);
				if (newEnv == KStream.theEmptyStream)
				{
					nexp = KStream.theEmptyStream;
				}
				else
				{
					// Outside CallXOperator only the head frame is used, so any further solutions
					// are dropped.
					if (exp != RuleSymbols.CallXOperator)				
					{ 
						nexp= this.LookupBoundArgument(env.adjoin((Frame) newEnv.getHead()), globals);   
					} 
					else
					{
						// Label 3 in call redoes the adjoin-and-lookup for each frame; labels 2
						// and 0 do the same for cases 1 and 0.
						nexp = newEnv.flatmap(new GenericInternalFunction(this, 3, new Object[]{globals}));   
					}
				}
				break;
				// Case 2 never flat-maps: it always takes the head frame, even under
				// CallXOperator.
				case 2:
				newEnv= this.BindSingleVariable (args, env, globals);
				if (newEnv == KStream.theEmptyStream)
				{
					nexp = KStream.theEmptyStream;
				}
				else
				{
					nexp= this.LookupSingleVariable(env.adjoin((Frame) newEnv.getHead()), globals);   
				}
				break;
				case 1:
				newEnv= this.MatchSingleFlowable (args, env, globals);
				if (newEnv == KStream.theEmptyStream)
				{
					nexp = KStream.theEmptyStream;
				}
				else
				{
					if (exp != RuleSymbols.CallXOperator)				
					{ 
						nexp= this.BuildDefineForm(env.adjoin((Frame) newEnv.getHead()), globals);   
					} 
					else
					{
						nexp = newEnv.flatmap(new GenericInternalFunction(this, 2, new Object[]{globals}));   
					}
				}
				break;
				case 0:
				newEnv= this.MatchSingleCondition (args, env, globals);
				if (newEnv == KStream.theEmptyStream)
				{
					nexp = KStream.theEmptyStream;
				}
				else
				{
					if (exp != RuleSymbols.CallXOperator)				
					{ 
						nexp= this.BuildConditionCall(env.adjoin((Frame) newEnv.getHead()), globals);   
					} 
					else
					{
						nexp = newEnv.flatmap(new GenericInternalFunction(this, 0, new Object[]{globals}));   
					}
				}
				break;
			}
			// Example: under CallXOperator a failed match gives the empty stream. Otherwise a
			// symbol exp is returned unchanged, and any other exp raises
			// OutOfTheLanguageException.
			if (newEnv == KStream.theEmptyStream)
			{
					if (exp == RuleSymbols.CallXOperator)				
					{ 
						nexp = KStream.theEmptyStream;
					} 
					else
					{
						if (exp is SymbolAtom)
						{
							nexp = exp;
						}
						else
						{
							throw new OutOfTheLanguageException (exp);	
						}
					}
			}
			
			return nexp;
		}
		
		/// <summary>
		/// Callback target for GenericInternalFunction. Labels 0, 2 and 3 expect state[0] to be
		/// Globals and arg to be a stream whose head is a frame. Label 1 expects state {exp, env,
		/// globals} and arg to be the frame itself.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg) 
		{
			Flowable newExp = null;
			switch(label)
			{
				case 0: 
					// The adjoined environment is stored in the static
					// InternalFunction.addjoinresult before use, so that field is shared by all
					// instances.
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					newExp = this.BuildConditionCall(InternalFunction.addjoinresult , (Globals)state[0]);
					break;
				case 1: 
					newExp = this.BindExpression((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 2: 
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					newExp = this.BuildDefineForm(InternalFunction.addjoinresult , (Globals)state[0]);
					break;
				case 3: 
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					newExp = this.LookupBoundArgument(InternalFunction.addjoinresult , (Globals)state[0]);
					break;
			}
			return newExp;
		}
		
		 
		/// <summary>
		/// Case 3 pattern: exactly one argument, a ParenMarker form holding exactly one
		/// ValidStatement, bound to XSymbol. Example: ((ParenMarker s)) binds XSymbol to s, while
		/// ((ParenMarker s t)) yields the empty stream.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp,Environment env,Globals globals)  
		{
			Frame cframe =  PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return MatchFunctorArguments (exp.car, cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// wfeFunctorCheckExpression returns null when exp is not a form headed by the given
		/// marker; otherwise its cdr holds the arguments.
		/// </summary>
		public Flowable MatchFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals)  
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, RuleSymbols.ParenMarker)) != null)
			{ 
				return this.BindTypedArgument(((Compound)exp).cdr, cframe, env, globals);
			} 
			return KStream.theEmptyStream;
		}

		public Flowable BindTypedArgument(Compound exp, Frame cframe,Environment env,Globals globals)  
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				// Only the type check decides success; the frame is returned directly as the match
				// result.
				if (AMHelper.isType( RuleSymbols.ValidStatement, exp.car, env, globals))
				cframe = cframe.addBinding (new Binding(RuleSymbols.XSymbol, (Flowable) exp.car));
				else return KStream.theEmptyStream;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Case 3 result: the statement bound to XSymbol.
		/// </summary>
		public Flowable LookupBoundArgument(Environment env,Globals globals)   
		{
			return env.lookupVariable (RuleSymbols.XSymbol);
		}
 

		/// <summary>
		/// Case 2 accepts any single argument and binds it to Stat, which LookupSingleVariable
		/// returns as-is.
		/// </summary>
		public Flowable BindSingleVariable(Compound exp,Environment env,Globals globals)  
		{
			Frame cframe =  PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding (new Binding(RuleSymbols.Stat, (Flowable) exp.car));
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable LookupSingleVariable(Environment env,Globals globals) 
		{
			return env.lookupVariable (RuleSymbols.Stat);
		}

		/// <summary>
		/// Case 1 pattern: one argument of the shape (NewMarker (CallMarker ref rest...)).
		/// </summary>
		public Flowable MatchSingleFlowable(Compound exp,Environment env,Globals globals) 
		{
			Frame cframe =  PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return this.MatchFlatMapped(exp.car, cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable MatchFlatMapped(Sexp exp, Frame cframe,Environment env,Globals globals)
		{
			Flowable newIF = null;
			newIF = this.MatchFunctorSingle(exp, cframe, env, globals);
			// Label 1 sends each frame to BindExpression, which adds Self bound to the whole
			// NewMarker expression.
			Flowable theFlatMapResult = newIF.flatmap(new GenericInternalFunction(this,1,new Object[]{exp,env,globals}));  
			return theFlatMapResult;
			} 

		public Flowable BindExpression(Sexp exp,Frame cframe,Environment env,Globals globals)  
		{
			cframe = cframe.addBinding (new Binding(RuleSymbols.Self, (Flowable) exp));
			return cframe;
			}

		/// <summary>
		/// NewMarker must wrap exactly one argument, and that argument must be a CallMarker form.
		/// </summary>
		public Flowable MatchFunctorSingle(Sexp exp,Frame cframe,Environment env,Globals globals)  
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, RuleSymbols.NewMarker)) != null)
			{ 
				return this.MatchSingleNested(((Compound)exp).cdr, cframe, env, globals);
			} 
			return KStream.theEmptyStream;
		}

		public Flowable MatchSingleNested(Compound exp, Frame cframe,Environment env,Globals globals)  
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return this.MatchFunctorNested(exp.car, cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable MatchFunctorNested(Sexp exp, Frame cframe,Environment env,Globals globals)  
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, RuleSymbols.CallMarker)) != null)
			{ 
				return this.MatchHeadAndRest(((Compound)exp).cdr, cframe, env, globals);
			} 
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Needs at least one element: the first is bound to Ref and the remaining tail, possibly
		/// empty, to Rest.
		/// </summary>
		public Flowable MatchHeadAndRest(Compound exp, Frame cframe,Environment env,Globals globals)  
		{
			
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding (new Binding(RuleSymbols.Ref, (Flowable) exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return this.BindRestSegment(exp , exp, cframe, env, globals);
			}

		/// <summary>
		/// The segment runs from exp to the end of the list; iseg is not read.
		/// </summary>
		public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe,Environment env,Globals globals)  
		{
			return	cframe = cframe.addBinding (new Binding(RuleSymbols.Rest, (Flowable) new SegmentAtom (exp, (Compound) Compound.nil)));
			}

		/// <summary>
		/// Builds the define form for case 1 from Ref, Self and the current statement's body
		/// bindings.
		/// </summary>
		public Flowable BuildDefineForm(Environment env,Globals globals)  
		{ 
			Flowable newVarFunction = env.lookupVariable (RuleSymbols.GetNewVar);
			// The one-element argument list holding AtomTable.TempString is built once and cached
			// in the static AtomTable.CachedCompound06 for reuse by later calls.
			Compound tempArgs = AtomTable.CachedCompound06;
			if (tempArgs == null)
			{
				tempArgs = new Compound(AtomTable.TempString, (Compound) Compound.nil);
				AtomTable.CachedCompound06 = tempArgs;
			}
			// The fresh name must be defined as NewVarName in env, with all its solutions forced,
			// before the next step, because that step looks NewVarName up.
			Flowable asignNewEnv = newVarFunction.apply(tempArgs, null, globals);
			((Sexp) env.defineVariable (RuleSymbols.NewVarName, MUtils.the_sexecuting (RuleSymbols.Name, asignNewEnv))).forceAllSolutions();
			// Result shape, with each marker applied as a function from env:
			// Bag(FieldsDeclMarker(body bindings ++ [IdMarker([DotnetAddNames([Ref])]),
			// FieldDeclMarker([NewVarName, Self])]), IdMarker([NewVarName])).
			Flowable theNewEnv = env.lookupVariable (RuleSymbols.Bag).apply(env.lookupVariable (RuleSymbols.FieldsDeclMarker).apply((BuildBodyBindings (env, globals)).crossAppend(env.lookupVariable (RuleSymbols.IdMarker).apply((env.lookupVariable (RuleSymbols.DotnetAddNames).apply(env.lookupVariable (RuleSymbols.Ref).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable (RuleSymbols.FieldDeclMarker).apply((env.lookupVariable (RuleSymbols.NewVarName).crossCons((env.lookupVariable (RuleSymbols.Self).crossCons(Compound.nil)))), null, globals).crossCons(Compound.nil))), null, globals).crossCons(env.lookupVariable (RuleSymbols.IdMarker).apply((env.lookupVariable (RuleSymbols.NewVarName).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);	
			   return theNewEnv;
		}
		
		/// <summary>
		/// Reads the head of CurrentStatement and tests it for a DollarFieldsDecl form.
		/// </summary>
		public Flowable BuildBodyBindings(Environment env, Globals globals)  
		{
			Sexp aux = env.lookupVariable (RuleSymbols.CurrentStatement).getHead();
			Flowable newIF = null;
			Frame cframe =  PairFrame.nil;
			// On a match the Rest binding is adjoined. The result is Arrow applied to the
			// default-modified modifiers of the current statement followed by FieldSymbol.
			if ((newIF = this.MatchBodyForms(aux, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) newIF.getHead());
				return env.lookupVariable (RuleSymbols.Arrow).apply(env.lookupVariable (RuleSymbols.AddDefaultModifier).apply(MUtils.the_sexecuting (RuleSymbols.Modifiers, env.lookupVariable (RuleSymbols.CurrentStatement)).crossAppend(Compound.nil), null, globals).crossCons((RuleSymbols.FieldSymbol).crossCons(Compound.nil)), null, globals);   
			} 
			else
			{
				// Without a DollarFieldsDecl form, the result is the Segment function applied to
				// an empty list.
				newIF= PairFrame.nil;
				env = env.adjoin((Frame) newIF.getHead());
				return env.lookupVariable (RuleSymbols.Segment).apply(Compound.nil, null, globals);   
			} 
		}

		/// <summary>
		/// Binds Rest to the whole argument list of the DollarFieldsDecl form, so zero arguments
		/// still match.
		/// </summary>
		public Flowable MatchBodyForms(Sexp exp,Frame cframe,Environment env,Globals globals)
		{ 
			if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, RuleSymbols.DollarFieldsDecl)) != null)
			{ 
				return this.MatchBodySegment(((Compound)exp).cdr, cframe, env, globals);
			} 
			return KStream.theEmptyStream;}

		public Flowable MatchBodySegment(Compound exp, Frame cframe,Environment env,Globals globals)  
		{ 
			return this.BindBodySegment(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindBodySegment(Compound exp, Compound iseg, Frame cframe,Environment env,Globals globals)  
		{
			return	cframe = cframe.addBinding (new Binding(RuleSymbols.Rest, (Flowable) new SegmentAtom (exp, (Compound) Compound.nil)));
		}

		 
		/// <summary>
		/// Case 0 pattern: one argument, (DotMarker e rest...), where e must have the type
		/// DotnetNewExpression.
		/// </summary>
		public Flowable MatchSingleCondition(Compound exp,Environment env,Globals globals)  
		{
			Frame cframe =  PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return this.MatchFunctorCondition(exp.car, cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable MatchFunctorCondition(Sexp exp, Frame cframe,Environment env,Globals globals)  
		{ 
			if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, RuleSymbols.DotMarker)) != null)
			{ 
				return this.MatchConditionClauses(((Compound)exp).cdr, cframe, env, globals);
			} 
			return KStream.theEmptyStream;
		}

		public Flowable MatchConditionClauses(Compound exp, Frame cframe,Environment env,Globals globals)  
		{
			if (exp != Compound.nil)
			{
				// A first element of the wrong type fails the whole match; otherwise it is bound
				// to Exp and the tail goes to Rest.
				if (AMHelper.isType( RuleSymbols.DotnetNewExpression, exp.car, env, globals))
				cframe = cframe.addBinding (new Binding(RuleSymbols.Exp, (Flowable) exp.car));
				else return KStream.theEmptyStream;
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return this.BindConditionSegment(exp , exp, cframe, env, globals);
			}

		public Flowable BindConditionSegment(Compound exp, Compound iseg, Frame cframe,Environment env,Globals globals)  
		{
			return	cframe = cframe.addBinding (new Binding(RuleSymbols.Rest, (Flowable) new SegmentAtom (exp, (Compound) Compound.nil)));
			}

		/// <summary>
		/// Case 0 result builder; it delegates unchanged to BuildConditionForm.
		/// </summary>
		public Flowable BuildConditionCall(Environment env,Globals globals) 
		{
			return this.BuildConditionForm (env, globals);
		}
		
		public Flowable BuildConditionForm(Environment env,Globals globals)  
		{
			// SolveNewAsStat is applied to [Exp], and only the head of its result is inspected.
			Sexp aux = env.lookupVariable (RuleSymbols.SolveNewAsStat).apply(env.lookupVariable (RuleSymbols.Exp).crossCons(Compound.nil), null, globals).getHead();
			Flowable newIF = null;
			Frame cframe =  PairFrame.nil;
			if ((newIF = this.MatchConditionFunctor(aux, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) newIF.getHead());
				// Example: with Exp=e, Rest=(a b) and a solved form (Bag d n), the result is
				// Bag([d, DotMarker([n, a, b])]). Rest comes from the outer frame, not from the
				// newly adjoined one.
				return env.lookupVariable (RuleSymbols.Bag).apply(env.lookupVariable (RuleSymbols.Decl).crossCons(env.lookupVariable (RuleSymbols.DotMarker).apply(env.lookupVariable (RuleSymbols.NewExp).crossCons(env.lookupVariable (RuleSymbols.Rest).crossAppend(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);   
			} 
			else
			{
				// If the solved form is not a two-argument Bag, the result is Globals.FALSE rather
				// than the empty stream.
				return Globals.FALSE;
			} 
		}
		public Flowable MatchConditionFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
		{ 
			if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, RuleSymbols.Bag)) != null)
			{ 
				return this.MatchTwoArguments(((Compound)exp).cdr, cframe, env, globals);
			} 
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Exactly two arguments are required: the first is bound to Decl and the second to NewExp.
		/// </summary>
		public Flowable MatchTwoArguments(Compound exp, Frame cframe,Environment env,Globals globals)  
		{ 
			if (exp.Length() == 2)
			{
			cframe = cframe.addBinding (new Binding(RuleSymbols.Decl, (Flowable) exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding (new Binding(RuleSymbols.NewExp, (Flowable) exp.car));
			exp = exp.cdr;
			return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
	}
}
