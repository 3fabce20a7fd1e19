/*
 * Rewrites argument lists of PHP syntax-tree forms using four pattern rules, picked by the id
 * given to the constructor. Each rule first matches the arguments and yields a stream of frames
 * that bind pattern variables. It then builds a new expression by applying forms looked up in the
 * closure's environment, adjoined with a matching frame. Some matchers finish their work later:
 * they pass an integer label and a state array to GenericInternalFunction or GenericPromise, and
 * `call` uses that label to resume the right step. When nothing matches, `apply` returns the empty
 * stream, returns `exp` when it is a symbol, or throws.
 */
using System;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;

using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.vectors;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{
#pragma warning disable 168

	/// <summary>
	/// Rules by closureid: 3 puts a cast that is followed by an index into parentheses, 2 caps a
	/// blank-line count at BlankLineLimit, 1 merges two adjacent blank-line forms, and 0 unwraps a
	/// single argument.
	/// </summary>
	[Serializable]
	public class QueryClosure2 : ClosureAtom 
	{
		/// <summary>
		/// The first argument must be a cast form. Label 6 then checks each resulting frame against
		/// the rest, so the whole pattern is (CastForm Type Elem) Dim. An empty argument list gives
		/// the empty stream.
		/// </summary>
		public Flowable ProcessFirstGoal (Compound exp, Environment env, Globals globals){
			Frame startFrame = PairFrame.nil ;
			
			if (exp != Compound.nil)
			{
				Flowable matches = ProcessFunctorRest(exp.car, startFrame, env, globals);
				object [] state = new object [3];
				state [0] = exp.cdr;
				state [1] = env;
				state [2] = globals;
				return matches.flatmap(new GenericInternalFunction(this, 6, state));
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable BindSingleGoal (Compound exp, Frame cframe, Environment env, Globals globals){
			// Exactly one element must remain. Zero elements or two or more fail the match.
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
			{
				cframe = cframe.addBinding(new Binding(CommonSymbols.Dim, exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable ProcessFunctorRest (Sexp exp, Frame cframe, Environment env, Globals globals){
			// wfeFunctorCheckExpression returns null when exp is not headed by the cast form.
			// Otherwise the cdr of the result holds the operands.
			exp = WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CastForm);
			if (exp != null)
			{
				return BindTwoGoals(((Compound) exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable BindTwoGoals (Compound exp, Frame cframe, Environment env, Globals globals){
			// Only a two-operand cast matches. Type is bound to the first operand and Elem to the
			// second.
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(CommonSymbols.Type, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(CommonSymbols.Elem, exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Builds ArrayAccessForm(ParenForm(CastForm(Type, Elem)), Dim). For example, a cast of x
		/// indexed by 0 becomes the parenthesized cast indexed by 0, so the index applies to the
		/// cast result.
		/// </summary>
		public Flowable BuildQueryExpression (Environment env, Globals globals){
			Flowable castExpression = env.lookupVariable(CommonSymbols.CastForm).apply(env.lookupVariable(CommonSymbols.Type).crossCons(env.lookupVariable(CommonSymbols.Elem).crossCons(Compound.nil)), null, globals);
			Flowable parenExpression = env.lookupVariable(CommonSymbols.ParenForm).apply(castExpression.crossCons(Compound.nil), null, globals);
			return env.lookupVariable(CommonSymbols.ArrayAccessForm).apply(parenExpression.crossCons(env.lookupVariable(CommonSymbols.Dim).crossCons(Compound.nil)), null, globals);
		}
		
		public Flowable ProcessSingleQuery (Compound exp, Environment env, Globals globals){
			Frame startFrame = PairFrame.nil ;
			// Takes exactly one argument, binds it to N, and keeps the match only if the limit
			// check passes.
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
			{
				return FilterMatchResult(BindSymbolGoal(exp.car, startFrame, env, globals), env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable FilterMatchResult (Flowable matchresult, Environment env, Globals globals){
			// With no match there is nothing to test. Otherwise the check runs against the
			// environment extended with the single match frame.
			if (matchresult == KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			
			Flowable result = ApplyCheckRule(env.adjoin((Frame) matchresult), globals);
			if (result == KStream.theEmptyStream)
			{
				result = KStream.theEmptyStream;
			}
			else if (result.isSingletonStream())
			{
				// A single result is compared by reference with Globals.FALSE. Any other value
				// keeps the match frame.
				if (result != Globals.FALSE)
				{
					result = matchresult;
				}
				else
				{
					result = KStream.theEmptyStream;
				}
			}
			else
			{
				// With several results, label 4 emits the match frame once for each result that is
				// not FALSE.
				object [] state = new object [1];
				state [0] = matchresult;
				result = result.flatmap(new GenericInternalFunction(this, 4, state));
			}
			return result;
		}
		
		public Flowable ApplyCheckRule (Environment env, Globals globals){
			// Applies the environment's GreaterSymbol function to N and BlankLineLimit.
			return env.lookupVariable(CommonSymbols.GreaterSymbol).apply(env.lookupVariable(CommonSymbols.N).crossCons(PhpSymbolTable.BlankLineLimit.crossCons(Compound.nil)), null, globals);
		}
		
		public Flowable BindSymbolGoal (Sexp exp, Frame cframe, Environment env, Globals globals){
			cframe = cframe.addBinding(new Binding(CommonSymbols.N, exp));
			return cframe;
		}
		
		public Flowable ApplyBaseRule (Environment env, Globals globals){
			Flowable blankLineForm = env.lookupVariable(CommonSymbols.BlankLineForm);
			Compound limitArgs;
			// The one-element argument list is built on the first call and stored in a static
			// field. Every later call reuses that same Compound.
			if (PhpSymbolTable.BlankLineLimitArgs != null)
			{
				limitArgs = PhpSymbolTable.BlankLineLimitArgs;
			}
			else
			{
				limitArgs = new Compound(PhpSymbolTable.BlankLineLimit, Compound.nil);
				PhpSymbolTable.BlankLineLimitArgs = limitArgs;
			}
			// Produces BlankLineForm(BlankLineLimit). Case 2 therefore replaces a count above the
			// limit with the limit itself.
			return blankLineForm.apply(limitArgs, null, globals);
		}
		
		public Flowable StartAlternatives (Compound exp, Environment env, Globals globals){
			Frame startFrame = PairFrame.nil ;
			// The full list is both the first scan position and the start of the prefix segment.
			return InterleaveGoals(exp, exp, startFrame, env, globals);
		}
		
		public Flowable InterleaveGoals (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
			Frame startFrame = cframe;
			Flowable matches = null;
			// A single SegmentAtom is bound once as Section1. The loop update calls setEnd, so the
			// segment always spans from iseg up to, but not including, the current position.
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section1, segment));
			// Tries each start position in turn. For (A (BL 1) (BL 2) C), A fails, then the next
			// position matches with Section1 = (A).
			for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
			{
				matches = ProcessGoalsFlat(exp, cframe, env, globals);
				if (matches != KStream.theEmptyStream)
				{
					object [] state = new object [5];
					state [0] = exp;
					state [1] = iseg;
					state [2] = startFrame;
					state [3] = env;
					state [4] = globals;
					// Returns at the first position that has matches. The label 2 promise later
					// resumes from exp.cdr with the original frame, so matches at later positions
					// are interleaved lazily.
					return matches.interleave(new GenericPromise(this, 2, state));
				}
			}
			// Reached only after the loop ends with exp equal to nil, so this yields the empty
			// stream.
			return ProcessGoalsFlat(exp, cframe, env, globals);
		}
		
		/// <summary>
		/// The head must be a one-operand blank-line form, bound to FirstN. Label 1 then requires
		/// the very next element to match too.
		/// </summary>
		public Flowable ProcessGoalsFlat (Compound exp, Frame cframe, Environment env, Globals globals){
			if (exp != Compound.nil)
			{
				Flowable matches = ProcessNamedAlternatives(exp.car, cframe, env, globals);
				object [] state = new object [3];
				state [0] = exp.cdr;
				state [1] = env;
				state [2] = globals;
				return matches.flatmap(new GenericInternalFunction(this, 1, state));
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// The element must be a one-operand blank-line form, bound to SecondN. Label 0 then binds
		/// whatever follows as Section2.
		/// </summary>
		public Flowable ProcessGoalsAll (Compound exp, Frame cframe, Environment env, Globals globals){
			if (exp != Compound.nil)
			{
				Flowable matches = ProcessNamedGoal(exp.car, cframe, env, globals);
				object [] state = new object [3];
				state [0] = exp.cdr;
				state [1] = env;
				state [2] = globals;
				return matches.flatmap(new GenericInternalFunction(this, 0, state));
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable ProcessSegmentGoals (Compound exp, Frame cframe, Environment env, Globals globals){
			return BindSegmentAtom(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindSegmentAtom (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
			// Section2 runs from exp to the end of the list, and may be empty.
			cframe = cframe.addBinding(new Binding(CommonSymbols.Section2, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		public Flowable ProcessNamedGoal (Sexp exp, Frame cframe, Environment env, Globals globals){
			exp = WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.BlankLineForm);
			if (exp != null)
			{
				return BindNamedGoal(((Compound) exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable BindNamedGoal (Compound exp, Frame cframe, Environment env, Globals globals){
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
			{
				cframe = cframe.addBinding(new Binding(CommonSymbols.SecondN, exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable ProcessNamedAlternatives (Sexp exp, Frame cframe, Environment env, Globals globals){
			exp = WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.BlankLineForm);
			if (exp != null)
			{
				return BindAlternativeGoal(((Compound) exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable BindAlternativeGoal (Compound exp, Frame cframe, Environment env, Globals globals){
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
			{
				cframe = cframe.addBinding(new Binding(CommonSymbols.FirstN, exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable ApplyAlternativeRule (Environment env, Globals globals){
			// Adds FirstN and SecondN, then splices Section1, one BlankLineForm of the sum, and
			// Section2 into SeqForm. In the earlier example this gives Seq(A, BL(1+2), C).
			Flowable sum = env.lookupVariable(CommonSymbols.PlusSymbol).apply(env.lookupVariable(CommonSymbols.FirstN).crossCons(env.lookupVariable(CommonSymbols.SecondN).crossCons(Compound.nil)), null, globals);
			Flowable blankLine = env.lookupVariable(CommonSymbols.BlankLineForm).apply(sum.crossCons(Compound.nil), null, globals);
			return env.lookupVariable(CommonSymbols.SeqForm).apply(env.lookupVariable(CommonSymbols.Section1).crossAppend(blankLine.crossCons(env.lookupVariable(CommonSymbols.Section2).crossAppend(Compound.nil))), null, globals);
		}
		
		public Flowable BindFirstGoal (Compound exp, Environment env, Globals globals){
			Frame startFrame = PairFrame.nil ;
			// Exactly one argument is bound to Sum. LookupFirstGoal returns it unchanged, so case
			// 0 unwraps a one-element list.
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
			{
				startFrame = startFrame.addBinding(new Binding(CommonSymbols.Sum, exp.car));
				return startFrame;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable LookupFirstGoal (Environment env, Globals globals){
			return env.lookupVariable(CommonSymbols.Sum);
		}
		
		/// <summary>
		/// Resumes steps deferred by the matchers. State layouts follow the arrays built at each
		/// label's call site. Labels 3, 5 and 7 adjoin the closure's own env with the head of arg,
		/// store it in the static InternalFunction.addjoinresult, and build the output.
		/// </summary>
		public override Flowable call (int label, object [] state, Sexp arg){
			Flowable result = null;
			switch (label) {

				case 0:
				{
					result = ProcessSegmentGoals((Compound) state [0], (Frame) arg, (Environment) state [1], (Globals) state [2]);
					break;
				}

				case 1:
				{
					result = ProcessGoalsAll((Compound) state [0], (Frame) arg, (Environment) state [1], (Globals) state [2]);
					break;
				}

				case 2:
				{
					result = InterleaveGoals(((Compound) state [0]).cdr, (Compound) state [1], (Frame) state [2], (Environment) state [3], (Globals) state [4]);
					break;
				}

				case 3:
				{
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = ApplyAlternativeRule(InternalFunction.addjoinresult, (Globals) state [0]);
					break;
				}

				case 4:
				{
					// arg is one result of the greater-than check. FALSE drops this branch.
					if (arg != Globals.FALSE)
					{
						result = (Flowable) state [0];
					}
					else
					{
						return KStream.theEmptyStream;
					}
					break;
				}

				case 5:
				{
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = ApplyBaseRule(InternalFunction.addjoinresult, (Globals) state [0]);
					break;
				}

				case 6:
				{
					result = BindSingleGoal((Compound) state [0], (Frame) arg, (Environment) state [1], (Globals) state [2]);
					break;
				}

				case 7:
				{
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = BuildQueryExpression(InternalFunction.addjoinresult, (Globals) state [0]);
					break;
				}
			}
			
			return result;
		}
		
		int closureid = 0;
		/// <summary>
		/// cid is kept in closureid, and values 0 to 3 select the rule used in apply.
		/// </summary>
		public QueryClosure2(int cid, Environment env, Globals globals) : base(env)=>closureid = cid;
		
		public override Flowable apply (Compound args, Flowable exp, Globals globals){
			
			Flowable resultado = null;
			Flowable matchResult = null;
			object [] state ;
			
			switch (closureid) {

				case 3:
					matchResult = ProcessFirstGoal(args, env, globals);
					if (matchResult != KStream.theEmptyStream)
					{
						// Unless exp is CallXOperator, only the first match frame is used. With
						// CallXOperator, every match is mapped through label 7, 5 or 3 into a
						// stream of results.
						if (exp != CommonSymbols.CallXOperator)
						{
							resultado = BuildQueryExpression(env.adjoin((Frame) matchResult.getHead()), globals);
						}
						else
						{
							state = new object [1];
							state [0] = globals;
							resultado = matchResult.flatmap(new GenericInternalFunction(this, 7, state));
						}
					}
					break;
				case 2:
					matchResult = ProcessSingleQuery(args, env, globals);
					if (matchResult != KStream.theEmptyStream)
					{
						if (exp != CommonSymbols.CallXOperator)
						{
							resultado = ApplyBaseRule(env.adjoin((Frame) matchResult.getHead()), globals);
						}
						else
						{
							state = new object [1];
							state [0] = globals;
							resultado = matchResult.flatmap(new GenericInternalFunction(this, 5, state));
						}
					}
					break;
				case 1:
					matchResult = StartAlternatives(args, env, globals);
					if (matchResult != KStream.theEmptyStream)
					{
						if (exp != CommonSymbols.CallXOperator)
						{
							resultado = ApplyAlternativeRule(env.adjoin((Frame) matchResult.getHead()), globals);
						}
						else
						{
							state = new object [1];
							state [0] = globals;
							resultado = matchResult.flatmap(new GenericInternalFunction(this, 3, state));
						}
					}
					break;
				case 0:
					matchResult = BindFirstGoal(args, env, globals);
					if (matchResult != KStream.theEmptyStream)
					{
						resultado = LookupFirstGoal(env.adjoin((Frame) matchResult.getHead()), globals);
					}
					break;
			}
			
			// On no match, CallXOperator gets the empty stream, a symbol exp is returned as is,
			// and anything else raises OutOfTheLanguageException.
			if (matchResult == KStream.theEmptyStream)
			{
				if (exp == CommonSymbols.CallXOperator)
				{
					resultado = KStream.theEmptyStream;
				}
				else
				{
					if (exp is SymbolAtom)
					{
						resultado = exp;
					}
					else
					{
						throw new OutOfTheLanguageException(exp);
					}
					
				}
				
			}
			
			return resultado;
		}
	}
	#pragma warning restore 168
}
