/*
 * Holds the matchers and bodies for the four RuleClosure5 variants, written as lazy searches. Each
 * matcher returns either KStream.theEmptyStream or a Frame of bindings. Further steps are chained
 * with flatmap through GenericInternalFunction, or offered lazily as alternatives with interleave
 * through GenericPromise. Those continuations come back through call, whose integer label selects
 * the method to resume with the captured state array; ifmethod holds the branch bodies chosen by
 * ifinternalfunction after a comparison. Variant 3 turns an assignment whose right side applies
 * one of seven operator markers to the assigned target into an expression passed to Eval, variant
 * 0 picks a result type from the types of two expressions, variant 1 declares a new variable as a
 * field before returning it, and variant 2 forces and returns a bound operation.
 */
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
	public partial class RuleClosure5 : ClosureAtom
	{
		/// <summary>
		/// Branch bodies for the nested comparisons started in DispatchPatternRules. Each
		/// ifinternalfunction names two labels, and the paths reached from 2268 and 2267 end in
		/// ExpType1, ExpType2, or a fresh DollarInteger() result.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable label_case_result = null;
			switch(label)
			{
				case 2268:
				{
					// Compares the handle of ExpType1 against Integer, then continues with 2266
					// (ExpType1 itself) or 2265 (DollarInteger applied to no arguments).
					label_case_result = env.lookupVariable(RuleSymbols.GreaterThanSymbol)
										.apply(MUtils.the_sexecuting(RuleSymbols.Handle,env.lookupVariable(RuleSymbols.ExpType1)).crossCons(env.lookupVariable(RuleSymbols.Integer).crossCons(Compound.nil)),null,globals)
										.flatmap(new ifinternalfunction(2266, 2265, this, env, globals));
				}
				break;
				case 2265:
				{
					label_case_result = env.lookupVariable(RuleSymbols.DollarInteger)
										.apply(Compound.nil,null,globals);
				}
				break;
				case 2266:
				{
					label_case_result = env.lookupVariable(RuleSymbols.ExpType1);
				}
				break;
				case 2263:
				{
					label_case_result = env.lookupVariable(RuleSymbols.DollarInteger)
										.apply(Compound.nil,null,globals);
				}
				break;
				case 2267:
				{
					// Runs the same test for ExpType2, continuing with 2264 (ExpType2) or 2263
					// (DollarInteger()). In both tests Integer is passed as looked up, without
					// Handle.
					label_case_result = env.lookupVariable(RuleSymbols.GreaterThanSymbol)
										.apply(MUtils.the_sexecuting(RuleSymbols.Handle,env.lookupVariable(RuleSymbols.ExpType2)).crossCons(env.lookupVariable(RuleSymbols.Integer).crossCons(Compound.nil)),null,globals)
										.flatmap(new ifinternalfunction(2264, 2263, this, env, globals));
				}
				break;
				case 2264:
				{
					label_case_result = env.lookupVariable(RuleSymbols.ExpType2);
				}
				break;
			}
			return label_case_result;
		}
		/// <summary>
		/// Entry matcher for variant 3. The argument list must start with CSharp, either bare or as
		/// the expression inside a typed expression. The next element goes to MatchFunctorBody,
		/// starting from an empty frame, and each frame it yields is passed with the remaining
		/// arguments to BindTwoVariables through call label 20. Worked case: (CSharp (AssignMarker
		/// a (ModuloMarker a b)) T1 T2) yields LeftSide=a, Operator=ModuloMarker, RightSide=b,
		/// LeftType=T1 and RightType=T2.
		/// </summary>
		public Flowable MatchPatternHead(Compound exp, Environment env, Globals globals)
		{
			//Environment for the rule variant definition
			Frame rframe = PairFrame.nil;
			if(exp != Compound.nil)
			{
				if(!exp.car.equalp(RuleSymbols.CSharp))
				{
					if(!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(RuleSymbols.CSharp)))
						return KStream.theEmptyStream;
				}
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;

			// With nothing after the CSharp marker there is no assignment form to match, so the
			// variant fails.
			if (exp!=Compound.nil)
				return MatchFunctorBody(exp.car,rframe,env,globals).flatmap(
					new GenericInternalFunction(this, 20, exp.cdr, env, globals));
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Continuation for label 20. The arguments after the assignment form must number exactly
		/// two; they are bound in order to LeftType and RightType, and any other count drops this
		/// frame.
		/// </summary>
		public Flowable BindTwoVariables(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(RuleSymbols.LeftType,exp.car));
				exp = exp.cdr;

				cframe = cframe.addBinding(new Binding(RuleSymbols.RightType,exp.car));
				exp = exp.cdr;
				
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchFunctorBody(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// Accepts only a functor expression headed by AssignMarker, as checked by WfeHelper,
			// and matches its argument list.
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.AssignMarker)) != null)
				return BindAndMatchTail(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// The assignment must have exactly two arguments. The first is bound as LeftSide; the
		/// second must pass WfeHelper.wfeCheckExpression and is matched as a compound by
		/// MatchExpressionSequence.
		/// </summary>
		public Flowable BindAndMatchTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(RuleSymbols.LeftSide, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
		
			// The exp.cdr == nil test rejects a third argument, and the nil test rejects a missing
			// second one.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return MatchExpressionSequence(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchExpressionSequence(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return MatchSegmentSequence((Compound)exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// The head of the right-hand expression must be one of the operator markers, which
		/// MatchAlternatives binds as Operator. Its remaining operands are then checked by
		/// MatchBoundValue through label 19. An empty expression fails.
		/// </summary>
		public Flowable MatchSegmentSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp!=Compound.nil)
				return MatchAlternatives(exp.car,cframe,env,globals).flatmap(
					new GenericInternalFunction(this, 19, exp.cdr, env, globals));
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires exactly two operands, with the first equalp to the LeftSide binding. So
		/// (AssignMarker a (ModuloMarker a b)) passes while (AssignMarker a (ModuloMarker c b))
		/// fails. The second operand is bound as RightSide.
		/// </summary>
		public Flowable MatchBoundValue(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp.Length() == 2)
			{
				var head = cframe.getBinding(RuleSymbols.LeftSide).firstValue();
				if(head.equalp(exp.car) == false)
					return KStream.theEmptyStream;
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(RuleSymbols.RightSide,exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchAlternatives(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable flow = null;
			flow = MatchInterleaved(exp, cframe, env, globals);
			// Every frame from the marker search is extended through label 18, which binds
			// Operator to the matched head element itself, so a marker wrapped in a typed
			// expression stays wrapped.
			return flow.flatmap(new GenericInternalFunction(this, 18, exp, env, globals));
		}
		public Flowable BindCurrentExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.Operator,exp));
			return cframe;
		}
		/// <summary>
		/// ModuloMarker is tried here; promise 17 lazily tries the six other markers through the
		/// chain of labels 17 down to 12 in call. Every alternative starts from the same unmodified
		/// frame.
		/// </summary>
		public Flowable MatchInterleaved(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Frame _icframe=cframe;
			Flowable flow = null;

			flow = MatchKeywordSeventh(exp, cframe, env, globals);

			return flow.interleave(new GenericPromise(this,17,exp, _icframe, env, globals));
		}
		/// <summary>
		/// Each MatchKeyword method accepts its marker either bare or wrapped as a typed expression
		/// and returns the frame unchanged; the methods differ only in the marker tested.
		/// </summary>
		public Flowable MatchKeywordFirst(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(RuleSymbols.BitXorMarker))
				if(!(exp.typedExpressionp() && exp.getExpression().equalp(RuleSymbols.BitXorMarker)))
					return KStream.theEmptyStream;
			return cframe;
		}
		public Flowable MatchKeywordSecond(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(RuleSymbols.BitOrMarker))
				if(!(exp.typedExpressionp() && exp.getExpression().equalp(RuleSymbols.BitOrMarker)))
					return KStream.theEmptyStream;
			return cframe;
		}
		public Flowable MatchKeywordThird(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(RuleSymbols.BitAndMarker))
				if(!(exp.typedExpressionp() && exp.getExpression().equalp(RuleSymbols.BitAndMarker)))
					return KStream.theEmptyStream;
			return cframe;
		}
		public Flowable MatchKeywordFourth(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(RuleSymbols.UnsignedShiftRightMarker))
				if(!(exp.typedExpressionp() && exp.getExpression().equalp(RuleSymbols.UnsignedShiftRightMarker)))
					return KStream.theEmptyStream;
			return cframe;
		}
		public Flowable MatchKeywordFifth(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(RuleSymbols.RightShiftMarker))
				if(!(exp.typedExpressionp() && exp.getExpression().equalp(RuleSymbols.RightShiftMarker)))
					return KStream.theEmptyStream;
			return cframe;
		}
		public Flowable MatchKeywordSixth(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(RuleSymbols.LeftShiftMarker))
				if(!(exp.typedExpressionp() && exp.getExpression().equalp(RuleSymbols.LeftShiftMarker)))
					return KStream.theEmptyStream;
			return cframe;
		}
		public Flowable MatchKeywordSeventh(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(RuleSymbols.ModuloMarker))
				if(!(exp.typedExpressionp() && exp.getExpression().equalp(RuleSymbols.ModuloMarker)))
					return KStream.theEmptyStream;
			return cframe;
		}
		/// <summary>
		/// Body for variant 3. It converts Operator to a string, appends AtomTable.EqualsString,
		/// and turns the result back into a symbol through StringToSymbol. All five variables bound
		/// by the variant 3 match must be visible in env.
		/// </summary>
		public Flowable BuildTemplateExpression(Environment env, Globals globals)
		{
			Flowable operator_function;

			operator_function = env.lookupVariable(RuleSymbols.StringToSymbol)
					.apply(
						env.lookupVariable(RuleSymbols.StringAppend)
						.apply(
							env.lookupVariable(RuleSymbols.SymbolToString)
							.apply(
								env.lookupVariable(RuleSymbols.Operator)
								.crossCons(Compound.nil),
								null,
								globals)
							.crossCons(AtomTable.EqualsString.crossCons(Compound.nil)),
							null,
							globals)
						.crossCons(Compound.nil),	
						null,
						globals);

			// Applies that symbol value to (LeftSide, GeneratedCastCsMarker(LeftType, RightType,
			// RightSide)) and hands the resulting expression, together with env.optimize(), to
			// Eval.
			return env.lookupVariable(RuleSymbols.Eval)
					.apply(
						operator_function
						.apply(
							env.lookupVariable(RuleSymbols.LeftSide)
							.crossCons(	
								env.lookupVariable(RuleSymbols.GeneratedCastCsMarker)
								.apply(
									env.lookupVariable(RuleSymbols.LeftType)
									.crossCons(env.lookupVariable(RuleSymbols.RightType)
									.crossCons(env.lookupVariable(RuleSymbols.RightSide)
									.crossCons(Compound.nil))), 
									null,
									globals)
								.crossCons(Compound.nil)
							),
							null,
							globals)
						.crossCons(env.optimize().crossCons(Compound.nil)),
						null,
						globals);
		}
		/// <summary>
		/// Variant 2 takes exactly four arguments. The first is skipped and the other three are
		/// bound to Operation, LeftType and RightType; ForceVariableSolutions reads only Operation.
		/// </summary>
		public Flowable BindFourPatternVariables(Compound exp, Environment env, Globals globals)
		{
			//Environment for the rule variant definition
			Frame rframe = PairFrame.nil;
		
			if(exp.Length() == 4)
			{
				exp = exp.cdr;
				rframe = rframe.addBinding(new Binding(RuleSymbols.Operation,exp.car));
				exp = exp.cdr;
				rframe = rframe.addBinding(new Binding(RuleSymbols.LeftType,exp.car));
				exp = exp.cdr;
				rframe = rframe.addBinding(new Binding(RuleSymbols.RightType,exp.car));
				exp = exp.cdr;
				return rframe;	
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable ForceVariableSolutions(Environment env,	Globals globals)
		{
			// Stores Operation's current value back into Operation and forces all solutions of
			// what setVariable returns, before Operation is looked up again and returned.
			env.setVariable(RuleSymbols.Operation, env.lookupVariable(RuleSymbols.Operation)).forceAllSolutions();
			return env.lookupVariable(RuleSymbols.Operation);
		}
		/// <summary>
		/// Variant 1 takes exactly two arguments, bound to Name and TargetType.
		/// </summary>
		public Flowable BindTwoPatternVariables(Compound exp, Environment env, Globals globals)
		{
			//Environment for the rule variant definition
			Frame rframe = PairFrame.nil;
			
			if(exp.Length() == 2)
			{
				rframe = rframe.addBinding(new Binding(RuleSymbols.Name,exp.car));
				exp = exp.cdr;
				
				rframe = rframe.addBinding(new Binding(RuleSymbols.TargetType,exp.car));
				exp = exp.cdr;
				
				return rframe;	
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable DefineMatchedVariable(Environment env, Globals globals)
		{
			Flowable core_pattern;
			
			// NewVar is defined as GetNewVar applied to Name, and all its solutions are forced
			// before the declaration below reads it.
			core_pattern = env.lookupVariable(RuleSymbols.GetNewVar)
				.apply(
					env.lookupVariable(RuleSymbols.Name)
					.crossCons(Compound.nil), 
					null, globals);

			env.defineVariable(RuleSymbols.NewVar, core_pattern).forceAllSolutions();

			// Builds FieldsDeclMarker(TargetType, FieldDeclMarker(Name of NewVar)) and passes it
			// to the AddPreStats member taken from StatementsControl through
			// MUtils.the_sexecuting. The call is forced here and its result is discarded.
			MUtils.the_sexecuting(RuleSymbols.AddPreStats, env.lookupVariable(RuleSymbols.StatementsControl))
					.apply(
						env.lookupVariable(RuleSymbols.FieldsDeclMarker)
						.apply(
							env.lookupVariable(
								RuleSymbols.TargetType)
							.crossCons(
								env.lookupVariable(RuleSymbols.FieldDeclMarker)
								.apply(
									MUtils.the_sexecuting(RuleSymbols.Name, env.lookupVariable(RuleSymbols.NewVar))
									.crossCons(Compound.nil), 
									null,
									globals)
							.crossCons(Compound.nil)),
							null,
							globals)
						.crossCons(Compound.nil),
						null, 
						globals)
						.forceAllSolutions();

			// The caller receives NewVar, not the declaration.
			return env.lookupVariable(RuleSymbols.NewVar);
		}
		/// <summary>
		/// Variant 0 takes exactly two expressions, bound to Exp1 and Exp2.
		/// </summary>
		public Flowable BindPairPatternVariables(Compound exp, Environment env, Globals globals)
		{
			//Environment for the rule variant definition
			Frame rframe = PairFrame.nil;
			
			if(exp.Length() == 2)
			{
				rframe = rframe.addBinding(new Binding(RuleSymbols.Exp1,exp.car));
				exp = exp.cdr;
				
				rframe = rframe.addBinding(new Binding(RuleSymbols.Exp2,exp.car));
				exp = exp.cdr;
				
				return rframe;	
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds ExpType1 and ExpType2 to GetType of Exp1 and Exp2, forcing each, then lets
		/// DispatchPatternRules pick a result from the pair.
		/// </summary>
		public Flowable DefineSegmentVariables(Environment env,	Globals globals)
		{
			Flowable core_pattern;
			Flowable result_skel;
			
			core_pattern = env.lookupVariable(RuleSymbols.GetType)
				.apply(
					env.lookupVariable(RuleSymbols.Exp1)
					.crossCons(Compound.nil), 
					null, globals);

			env.defineVariable(RuleSymbols.ExpType1, core_pattern).forceAllSolutions();

			result_skel = env.lookupVariable(RuleSymbols.GetType)
				.apply(
					env.lookupVariable(RuleSymbols.Exp2)
					.crossCons(Compound.nil), 
					null, globals);

			env.defineVariable(RuleSymbols.ExpType2, result_skel).forceAllSolutions();

			return DispatchPatternRules(env, globals);
		}
		/// <summary>
		/// Wraps the two types with Epair and tests the first result against six patterns in fixed
		/// order, returning on the first match. Both types numeric leads to the comparisons in
		/// ifmethod. Otherwise the leftmost numeric type is returned, then a DollarString() element
		/// gives a fresh DollarString(), then a BooleanSymbol() element gives BooleanSymbol(), then
		/// a DollarArray element or a DollarUnresolved() or DollarObject() element is returned as
		/// is. Failing all these, ExpType1 is returned. Example: for (numeric, DollarString()) the
		/// numeric type wins, because its pattern is tried first.
		/// </summary>
		public Flowable DispatchPatternRules(Environment env,	Globals globals)
		{
			Sexp core_sample;
			Flowable flow = null;
			Frame cframe = PairFrame.nil;
			
			core_sample = env.lookupVariable(RuleSymbols.Epair).apply(
					env.lookupVariable(RuleSymbols.ExpType1)
					.crossCons(env.lookupVariable(RuleSymbols.ExpType2).crossCons(Compound.nil)),
					null,
					globals)
				.getHead();

			// Only the first frame of each match is used (getHead). env is extended with it so the
			// bound names are visible to the returned expressions.
			if((flow = MatchSymbolFunctor(core_sample, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env=env.adjoin((Frame)flow.getHead());
				// The handles of both numeric types are compared with GreaterThanSymbol, and the
				// two outcomes continue in ifmethod at labels 2268 and 2267.
				return env.lookupVariable(RuleSymbols.GreaterThanSymbol).apply(
					MUtils.the_sexecuting(RuleSymbols.Handle, env.lookupVariable(RuleSymbols.ExpType1))
						.crossCons(MUtils.the_sexecuting(RuleSymbols.Handle, env.lookupVariable(RuleSymbols.ExpType2))
						.crossCons(Compound.nil)),
					null,
					globals).flatmap(new ifinternalfunction(2268, 2267, this, env, globals));
			}

			if((flow = MatchRepeatFunctor(core_sample, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env=env.adjoin((Frame)flow.getHead());	
				return env.lookupVariable(RuleSymbols.TypeSymbol);
			}
			
			if((flow = MatchNestedFunctor(core_sample, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env=env.adjoin((Frame)flow.getHead());
				return env.lookupVariable(RuleSymbols.DollarString).apply(Compound.nil,null,globals);
			}
			
			if((flow = MatchCaseFunctor(core_sample, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env=env.adjoin((Frame)flow.getHead());
				return env.lookupVariable(RuleSymbols.BooleanSymbol).apply(Compound.nil,null,globals);
			}
			
			if((flow = MatchDispatchFunctor(core_sample,cframe, env, globals)) != KStream.theEmptyStream)
			{
				env=env.adjoin((Frame)flow.getHead());
				return env.lookupVariable(RuleSymbols.ASymbol);
			}
		
			if((flow = MatchSegmentPattern(core_sample,cframe, env, globals)) != KStream.theEmptyStream)
			{
				env=env.adjoin((Frame)flow.getHead());
				return env.lookupVariable(RuleSymbols.TypeSymbol);
			}
			
			// No pattern matched, so PairFrame.nil serves as the flow and ExpType1 is returned
			// unchanged.
			flow = PairFrame.nil;
			env=env.adjoin((Frame)flow.getHead());
			return env.lookupVariable(RuleSymbols.ExpType1);
		}
		/// <summary>
		/// Pattern 6 scans the Epair arguments for an element that is a DollarUnresolved or
		/// DollarObject functor without arguments; TypeSymbol is bound to that element.
		/// </summary>
		public Flowable MatchSegmentPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.Epair))!=null)
				return MatchSegmentBody(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchSegmentBody(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchSegmentRest(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Scans positions from left to right. stopper is a segment starting at iseg whose end
		/// follows exp, and it is bound as S1, so S1 holds the elements before the current
		/// position. At the first position whose element matches, its frames are returned
		/// interleaved with promise 11, which restarts the scan one position later from _icframe,
		/// the frame saved before S1 was bound. Example: for (X Y) with only Y matching, S1 covers
		/// (X) and S2 the empty rest.
		/// </summary>
		public Flowable MatchSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame _icframe;
			Flowable flow = null;
			SegmentAtom stopper = new SegmentAtom(iseg,exp);

			_icframe = cframe;
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1, stopper));

			// exp advances first and setEnd then receives the new position, which keeps S1's end
			// at the element being tested. Each return leaves its stopper fixed, because a resumed
			// scan creates a new one.
			for(;exp != Compound.nil;exp=exp.cdr,stopper.setEnd(exp))
			{			
				if((flow = MatchSegmentItems(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return flow.interleave(new GenericPromise(this,11,exp, iseg, _icframe, env, globals));
			}
	
			// Reached only when the loop ends with exp at nil, so this call yields the empty
			// stream.
			return MatchSegmentItems(exp, cframe, env, globals);
		}
		/// <summary>
		/// Matches the element at the current position, then binds S2 to the elements after it
		/// through label 10.
		/// </summary>
		public Flowable MatchSegmentItems(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp!=Compound.nil)
				return MatchLeadingElement(exp.car,cframe,env,globals).flatmap(
					new GenericInternalFunction(this, 10, exp.cdr, env, globals));
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchSingleSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegmentAtom(exp, exp, cframe, env, globals);
		}
		public Flowable BindSegmentAtom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S2,new SegmentAtom(exp, Compound.nil)));
			return cframe;	
		} 
		/// <summary>
		/// Each frame from the element test gets TypeSymbol bound to the element itself through
		/// label 9.
		/// </summary>
		public Flowable MatchLeadingElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable flow = null;
			flow = MatchInterleavedElement(exp, cframe, env, globals);
			return flow.flatmap(new GenericInternalFunction(this,9, exp, env, globals));
		}
		public Flowable BindCurrentValue(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.TypeSymbol,exp));
			return cframe;
		}
		/// <summary>
		/// DollarUnresolved() is tried here and DollarObject() lazily through promise 8, both on
		/// the same incoming frame.
		/// </summary>
		public Flowable MatchInterleavedElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Frame _icframe=cframe;
			Flowable flow = null;

			flow = MatchEmptyFunctor(exp, cframe, env, globals);

			return flow.interleave(new GenericPromise(this,8,exp, _icframe, env, globals));
		}
		public Flowable MatchOptionalTail(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchOptionalPattern(exp, cframe, env, globals);
		}
		public Flowable MatchOptionalPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarObject))!=null)
				return MatchEndOfList(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// The DollarObject functor must carry no arguments.
		/// </summary>
		public Flowable MatchEndOfList(Compound exp, Frame cframe, Environment env, Globals globals)
		{	
			if(exp==Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchEmptyFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarUnresolved))!=null)
				return MatchNilTail(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// The DollarUnresolved functor must carry no arguments.
		/// </summary>
		public Flowable MatchNilTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{	
			if(exp==Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Pattern 5 scans for a DollarArray functor element with any arguments. ASymbol is bound
		/// to the element and RSymbol to its argument list.
		/// </summary>
		public Flowable MatchDispatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.Epair))!=null)
				return MatchSegmentFunctor(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchSegmentFunctor(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchSegmentChain(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Uses the same left-to-right segment scan as MatchSegmentRest, resumed through promise 7,
		/// with S2 bound by label 6.
		/// </summary>
		public Flowable MatchSegmentChain(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame _icframe = cframe;
			Flowable flow = null;			
			SegmentAtom stopper = new SegmentAtom(iseg,exp);

			cframe = cframe.addBinding(new Binding(RuleSymbols.S1, stopper));

			for(;exp != Compound.nil;exp=exp.cdr, stopper.setEnd(exp))
			{
				if((flow = MatchChainHead(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return flow.interleave(new GenericPromise(this,7,exp, iseg, _icframe, env, globals));
			}
			return MatchChainHead(exp, cframe, env, globals);
		}
		public Flowable MatchChainHead(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp!=Compound.nil)
				return MatchHeadElement(exp.car,cframe,env,globals).flatmap(
				new GenericInternalFunction(this, 6, exp.cdr, env, globals));
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchSegmentHead(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegmentRest(exp, exp, cframe, env, globals);
		}
		public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// S2 is a segment from exp to the end of the list, so it covers every element after
			// the matched one.
			cframe = cframe.addBinding(new Binding(RuleSymbols.S2,new SegmentAtom(exp, Compound.nil)));
			return cframe;	
		} 
		public Flowable MatchHeadElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable flow = null;
			flow = MatchHeadFunctor(exp, cframe, env, globals);
			// Label 5 binds ASymbol to the whole DollarArray element once its arguments are
			// captured.
			return flow.flatmap(new GenericInternalFunction(this, 5, exp, env, globals));
		}
		public Flowable BindHeadValue(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.ASymbol,exp));
			return cframe;
		}
		public Flowable MatchHeadFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarArray))!=null)
				return MatchHeadSegment(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchHeadSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindHeadSegment(exp, exp, cframe, env, globals);
		}
		public Flowable BindHeadSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// RSymbol covers the DollarArray arguments, from exp to the end of the list.
			cframe = cframe.addBinding(new Binding(RuleSymbols.RSymbol,new SegmentAtom(exp, Compound.nil)));
			return cframe;	
		} 
		/// <summary>
		/// Pattern 4 scans for a BooleanSymbol functor with no arguments. The scan resumes through
		/// promise 4 and binds the rest through label 3.
		/// </summary>
		public Flowable MatchCaseFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.Epair))!=null)
				return MatchCaseBody(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchCaseBody(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchCaseSegments(exp, exp, cframe, env, globals);
		}
		public Flowable MatchCaseSegments(Compound exp, Compound iseg,
				Frame cframe,	Environment env,
				Globals globals)
		{
			Frame _icframe;
			Flowable flow = null;		
			SegmentAtom stopper = new SegmentAtom(iseg,exp);
	
			_icframe=cframe;
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1, stopper));

			for(;exp!=Compound.nil;exp=exp.cdr, stopper.setEnd(exp))
			{
				if((flow = MatchCaseElement(exp, cframe, env, globals)) != KStream.theEmptyStream)	
					return flow.interleave(new GenericPromise(this,4,exp, iseg, _icframe, env, globals));
			}
			return MatchCaseElement(exp, cframe, env, globals);
		}
		public Flowable MatchCaseElement(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp!=Compound.nil)
				return MatchCaseTerminator(exp.car,cframe,env,globals).flatmap(
					new GenericInternalFunction(this, 3, exp.cdr, env, globals));
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchCaseChain(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindCaseSegment(exp, exp, cframe, env, globals);
		}
		public Flowable BindCaseSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S2,new SegmentAtom(exp, Compound.nil)));
			return cframe;	
		} 
		public Flowable MatchCaseTerminator(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.BooleanSymbol))!=null)
				return MatchCaseEnd(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchCaseEnd(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp==Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Pattern 3 scans for a DollarString functor with no arguments. The scan resumes through
		/// promise 2 and binds the rest through label 1.
		/// </summary>
		public Flowable MatchNestedFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.Epair))!=null)
				return MatchNestedBody(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchNestedBody(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchNestedSegments(exp, exp, cframe, env, globals);
		}
		public Flowable MatchNestedSegments(Compound exp, Compound iseg,
				Frame cframe,	Environment env,
				Globals globals)
		{
			Frame _icframe;
			Flowable flow = null;				
			SegmentAtom stopper = new SegmentAtom(iseg,exp);

			_icframe = cframe;
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1, stopper));

			for(;exp != Compound.nil;exp=exp.cdr, stopper.setEnd(exp))
			{
				if((flow = MatchNestedElement(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return flow.interleave(new GenericPromise(this, 2, exp, iseg, _icframe, env, globals));
			}
			return MatchNestedElement(exp, cframe, env, globals);
		}
		public Flowable MatchNestedElement(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp!=Compound.nil)
				return MatchNestedTerminator(exp.car,cframe,env,globals).flatmap(
					new GenericInternalFunction(this, 1, exp.cdr, env, globals));
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchNestedChain(
			Compound exp, Frame cframe,
			Environment env,	Globals globals)
		{
			return BindNestedSegment(exp, exp, cframe, env, globals);
		}
		public Flowable BindNestedSegment(
			Compound exp, Compound iseg, Frame cframe,
			Environment env,	Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S2,new SegmentAtom(exp, Compound.nil)));
			return cframe;	
		} 
		public Flowable MatchNestedTerminator(
			Sexp exp, Frame cframe,
			Environment env,	Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarString))!=null)
				return MatchNestedEnd(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchNestedEnd(
			Compound exp, Frame cframe,
			Environment env,	Globals globals)
		{
			if(exp==Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Pattern 2 scans for the leftmost element that AMHelper.isType reports as VjNumericType;
		/// that element is bound as TypeSymbol.
		/// </summary>
		public Flowable MatchRepeatFunctor(
			Sexp exp, Frame cframe,
			Environment env,	Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.Epair))!=null)
				return MatchRepeatBody(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchRepeatBody(
			Compound exp, Frame cframe,
			Environment env,
			Globals globals)
		{
			return MatchRepeatSegments(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Uses the same segment scan as MatchSegmentRest; promise 0 restarts it one position past
		/// the match.
		/// </summary>
		public Flowable MatchRepeatSegments(
				Compound exp, Compound iseg,
				Frame cframe,
				Environment env,
				Globals globals)
		{
			Frame _icframe;
			Flowable flow = null;
			SegmentAtom stopper = new SegmentAtom(iseg,exp);

			_icframe = cframe;
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1, stopper));
			
			for(;exp != Compound.nil;exp=exp.cdr, stopper.setEnd(exp))
			{
				if((flow = MatchRepeatElement(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return flow.interleave(new GenericPromise(this, 0, exp, iseg, _icframe, env, globals));
			}

			return MatchRepeatElement(exp, cframe, env, globals);
		}
		public Flowable MatchRepeatElement(
				Compound exp,
				Frame cframe,
				Environment env,
				Globals globals)
		{
			// Unlike the other scans, the type test and the TypeSymbol binding happen inline, and
			// S2 is bound to the rest directly, without a continuation.
			if (exp!=Compound.nil)
			{
				if(AMHelper.isType(RuleSymbols.VjNumericType, exp.car,env,globals))
					cframe = cframe.addBinding(new Binding(RuleSymbols.TypeSymbol,exp.car));
				else
					return KStream.theEmptyStream;
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
 
 			return BindRepeatSegment(exp, exp, cframe, env, globals);
		}
		public Flowable BindRepeatSegment(
				Compound exp,
				Compound iseg,
				Frame cframe,
				Environment env,
				Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S2,new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Pattern 1 requires the Epair to have exactly two arguments, both VjNumericType, and
		/// binds nothing new.
		/// </summary>
		public Flowable MatchSymbolFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.Epair))!=null)
				return MatchTypedPair(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchTypedPair(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp.Length() == 2)
			{
				if(!AMHelper.isType(RuleSymbols.VjNumericType, exp.car ,env,globals))
					return KStream.theEmptyStream;
		
				exp = exp.cdr;
				if(!AMHelper.isType(RuleSymbols.VjNumericType, exp.car ,env,globals))
					return KStream.theEmptyStream;
				exp = exp.cdr;
				return cframe;	
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Resumes the continuations created in this class. For flatmap steps arg is the frame from
		/// the previous step, and state holds the values captured after the label. For promise
		/// labels arg is not read, and state holds the expression, any segment start and the saved
		/// frame. Labels 0, 2, 4, 7 and 11 restart a segment scan at state[0].cdr, one position
		/// past the last match.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			switch(label)
			{
				case 0:
					result = MatchRepeatSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 1:
					result = MatchNestedChain((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 2:
					result = MatchNestedSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 3:
					result = MatchCaseChain((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 4:
					result = MatchCaseSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 5:
					result = BindHeadValue((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 6:
					result = MatchSegmentHead((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 7:
					result = MatchSegmentChain(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 8:
					result = MatchOptionalTail((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					break;
				case 9:
					result = BindCurrentValue((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 10:
					result = MatchSingleSegment((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 11:
					result = MatchSegmentRest(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 12:
					// Label 12 ends the marker chain. Labels 13 to 17 each test one marker and
					// interleave the next lower label, so the single promise from MatchInterleaved
					// lazily covers the six markers after ModuloMarker.
					result = MatchKeywordFirst((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					break;
				case 13:
					result = MatchKeywordSecond((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3])
						.interleave(new GenericPromise(this, 12, (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]));
					break;
				case 14:
					result = MatchKeywordThird((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3])
						.interleave(new GenericPromise(this, 13, (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]));
					break;
				case 15:
					result = MatchKeywordFourth((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3])
						.interleave(new GenericPromise(this, 14, (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]));
					break;
				case 16:
					result = MatchKeywordFifth((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3])
						.interleave(new GenericPromise(this, 15, (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]));
					break;
				case 17:
					result = MatchKeywordSixth((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3])
						.interleave(new GenericPromise(this, 16, (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]));
					break;
				case 18:
					result = BindCurrentExpression((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 19:
					result = MatchBoundValue((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 20:
					result = BindTwoVariables((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 21:
					// Label 21 serves variant 3 under CallXOperator. The head frame of arg is
					// adjoined to this closure's env field, and the result is kept in the static
					// InternalFunction.addjoinresult before the expression is built; state[0]
					// holds globals.
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = BuildTemplateExpression(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
			}
			return result;
		}
	}
}
