/*
 * Implements one family of type rules for an interpreted rule language, with four rule bodies
 * selected by a closure id fixed at construction. apply matches the incoming argument list against
 * the chosen rule's pattern, adjoins the resulting binding frame to the captured environment and
 * evaluates the rule body there. The bodies look up operands such as LeftSide and RightSide in
 * that environment and call functions also found there. Some steps branch through
 * ifinternalfunction objects, which call back into ifmethod with numeric labels. When a pattern
 * fails, apply falls back to returning nothing, returning the expression itself, or throwing.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
	[Serializable]
	public class RuleClosure4 : ClosureAtom
	{
		/// <summary>
		/// Selects the rule in apply: 0 is the call rule, 1 the scope rule, 2 the default rule and
		/// 3 the CSharp rule.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// Stores the rule selector; env is handed to the base class and later read through the
		/// inherited env field by apply.
		/// </summary>
		public RuleClosure4(int cid , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals):
			base(env)
		{
			closureid = cid;
		}
		/// <summary>
		/// A Match* method returns either a Frame of bindings or KStream.theEmptyStream when it
		/// fails, and only on success is the matching Apply* run in env extended by that frame.
		/// Afterwards, a failed match is resolved from exp rather than from args.
		/// </summary>
		public override Kablok.Runtime.evaluator.streams.Flowable apply(Kablok.Runtime.parser.sexpressions.compounds.Compound args , Kablok.Runtime.evaluator.streams.Flowable exp , Kablok.Runtime.evaluator.Globals globals) 
		{
			Kablok.Runtime.evaluator.streams.Flowable flowable = null;
			Kablok.Runtime.evaluator.streams.Flowable frameResult = null;
			// Each case leaves frameResult as theEmptyStream on mismatch, so the shared fallback
			// after the switch can detect failure uniformly.
			switch (closureid)
			{
					case 3: {
						frameResult = this.MatchCSharpArgs(args, env, globals);
						if (frameResult != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
							flowable = this.ApplyCSharpRule((Kablok.Runtime.evaluator.environments.Environment) env.adjoin(( Kablok.Runtime.evaluator.environments.Frame)(object) frameResult.getHead()), globals);
						}
						break;
					}
					case 2: {
						// The default rule takes no arguments: only the nil list matches, and it
						// binds nothing, so the body sees env plus an empty frame.
						if (args == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
							frameResult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

							flowable = this.ApplyDefaultRule((Kablok.Runtime.evaluator.environments.Environment) env.adjoin(( Kablok.Runtime.evaluator.environments.Frame)(object) frameResult.getHead()), globals);

						} else
						{
							// Any non-empty argument list fails the default rule and drops to the
							// fallback below.
							frameResult = Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
						}
						break;
					}
					case 1: {
						frameResult = this.MatchScopeArgs(args, env, globals);
						if (frameResult != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
							flowable = this.ApplyScopeRule((Kablok.Runtime.evaluator.environments.Environment) env.adjoin(( Kablok.Runtime.evaluator.environments.Frame)(object) frameResult.getHead()), globals);
						}
						break;
					}
					case 0: {
						frameResult = this.MatchCallArgs(args, env, globals);
						if (frameResult != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
							flowable = this.ApplyCallRule((Kablok.Runtime.evaluator.environments.Environment) env.adjoin(( Kablok.Runtime.evaluator.environments.Frame)(object) frameResult.getHead()), globals);
						}
						break;
					}
			}
			// Reached only on a failed match; in that case flowable is still null from its
			// initialisation.
			if (frameResult ==  Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				// When the expression being handled is the CallXOperator symbol itself, failure
				// yields the empty stream.
				if (exp == KnownSymbols.CallXOperator) {
					flowable =  Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				} else if (   exp is Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ) {
					// Any other symbol is returned unchanged.
					flowable = exp;
				} else {
					// A non-symbol expression that no rule accepts cannot be handled here, so
					// evaluation stops with an exception carrying that expression.
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
				}
			}
			return flowable;
		}

		/// <summary>
		/// Accepts exactly one argument that is either the CSharp symbol or a typed expression
		/// wrapping it, and binds no variables. For example (CSharp) matches, while nil, (CSharp x)
		/// or (other) return theEmptyStream.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable MatchCSharpArgs ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			Kablok.Runtime.evaluator.environments.Frame varframe = Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// The cdr being nil means the list has exactly one element; nil itself is excluded
			// first so that cdr is never read on it.
			if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
			{
			// A direct match skips both nested tests and reaches the empty-frame return.
			if (!(exp.car.equalp(( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) KnownSymbols.CSharp)))
			{
			// An argument that is neither the symbol nor a typed expression cannot match.
			if (!(exp.car.typedExpressionp()))
			{
			return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			// The typed expression matches only when the expression inside it equals CSharp.
			if (!(exp.car.getExpression().equalp(( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) KnownSymbols.CSharp)))
			{
			return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			}
			// Success is signalled by returning the still-empty frame rather than theEmptyStream.
			return varframe;
			}
			// Zero or two or more arguments.
			return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Runs a check for its side effect, then computes the result from the two operands
		/// converted with ForceType.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable ApplyCSharpRule ( Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			// The first flatmap pairs labels 654 and 653, which ifmethod maps to a test of whether
			// RightSide's type equals the DollarInteger value and to FALSE. The second pairs 656
			// (printing the LogmDivReturnInt warning) with 655 (TRUE). The chain starts from the
			// left-side type test, and forceAllSolutions makes the whole chain run here even
			// though its result is discarded.
			env.lookupVariable( KnownSymbols.EqualQuestion).apply(env.lookupVariable( KnownSymbols.GetType).apply(env.lookupVariable( KnownSymbols.LeftSide).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable( KnownSymbols.DollarInteger).apply(( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap((Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction(654, 653, (Zenletia.Kablok.Runtime.utils.Ifable)this ,env ,globals)).flatmap((Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction(656, 655, (Zenletia.Kablok.Runtime.utils.Ifable)this ,env ,globals)).forceAllSolutions();
			// Each operand is passed to ForceType together with the DollarDouble value, and the
			// two results are given to PercentSlash, whose value is the rule's result.
			return env.lookupVariable( KnownSymbols.PercentSlash).apply(env.lookupVariable( KnownSymbols.ForceType).apply(env.lookupVariable( KnownSymbols.DollarDouble).apply(( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(env.lookupVariable( KnownSymbols.LeftSide).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(env.lookupVariable( KnownSymbols.ForceType).apply(env.lookupVariable( KnownSymbols.DollarDouble).apply(( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(env.lookupVariable( KnownSymbols.RightSide).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
		}

		/// <summary>
		/// Calls TypeArithmeticExpQuestion with LeftSide, RightSide and FALSE as its third
		/// argument; it is reached only through closureid 2 with an empty argument list.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable ApplyDefaultRule ( Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{return env.lookupVariable( KnownSymbols.TypeArithmeticExpQuestion).apply(env.lookupVariable( KnownSymbols.LeftSide).crossCons(env.lookupVariable( KnownSymbols.RightSide).crossCons((( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Kablok.Runtime.evaluator.Globals.FALSE).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals) ;
		}

		/// <summary>
		/// Accepts exactly one argument, and only if AMHelper.isType classifies it as a Scope in
		/// this env; the argument is then bound to Sco for ApplyScopeRule.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable MatchScopeArgs ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			Kablok.Runtime.evaluator.environments.Frame varframe = Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// As in MatchCSharpArgs, this requires exactly one element; an empty list or a longer
			// one fails.
			if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
			{
			if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType( KnownSymbols.Scope,  exp.car,  env,  globals))
			{
			// addBinding returns the frame to keep, so the result is reassigned.
			varframe = varframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco ,  exp.car));
			}
			else
			{
			return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			return varframe;
			}
			return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// The steps depend on one another, so their order matters: Op1Type is defined from
		/// TotypeStar(LeftSide, Sco) before ResolveFirstType reads it into TmpOp1Type, and the
		/// right side follows the same steps for Op2Type and TmpOp2Type. MyType is then assigned
		/// with setVariable, unlike the others, which use defineVariable. Finally each operand is
		/// recorded through UpdateOper. Each step is forced with forceAllSolutions so its
		/// definitions exist before the next step reads them.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable ApplyScopeRule ( Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			(( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable( KnownSymbols.Op1Type,  env.lookupVariable( KnownSymbols.TotypeStar).apply(env.lookupVariable( KnownSymbols.LeftSide).crossCons(env.lookupVariable( KnownSymbols.Sco).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals))).forceAllSolutions();
			(( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable( KnownSymbols.TmpOp1Type,  ResolveFirstType( env,  globals))).forceAllSolutions();
			(( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable( KnownSymbols.Op2Type,  env.lookupVariable( KnownSymbols.TotypeStar).apply(env.lookupVariable( KnownSymbols.RightSide).crossCons(env.lookupVariable( KnownSymbols.Sco).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals))).forceAllSolutions();
			(( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable( KnownSymbols.TmpOp2Type,  ResolveSecondType( env,  globals))).forceAllSolutions();
			// MyType is set to the ColonDouble value before the operands are updated, and that
			// value is what the method returns.
			env.setVariable( KnownSymbols.MyType,  env.lookupVariable( KnownSymbols.ColonDouble).apply(( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals)).forceAllSolutions();
			(( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
			// UpdateOper receives the scope, the left operand, its computed type and the
			// ColonInteger value.
			env.lookupVariable( KnownSymbols.UpdateOper).apply(env.lookupVariable( KnownSymbols.Sco).crossCons(env.lookupVariable( KnownSymbols.LeftSide).crossCons(env.lookupVariable( KnownSymbols.Op1Type).crossCons(env.lookupVariable( KnownSymbols.ColonInteger).apply(( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),null,globals).forceAllSolutions();
			// Same update for the right operand with Op2Type.
			env.lookupVariable( KnownSymbols.UpdateOper).apply(env.lookupVariable( KnownSymbols.Sco).crossCons(env.lookupVariable( KnownSymbols.RightSide).crossCons(env.lookupVariable( KnownSymbols.Op2Type).crossCons(env.lookupVariable( KnownSymbols.ColonInteger).apply(( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),null,globals).forceAllSolutions();
			// Returns the MyType value set above, read back from env rather than held locally.
			return env.lookupVariable( KnownSymbols.MyType);
		}

		/// <summary>
		/// Takes the first value of Op2Type. If it is a ColonArrow form with exactly two arguments,
		/// the second argument is returned. Otherwise the value itself is returned. For example, a
		/// ColonArrow form with arguments A and B yields B, while a bare type T yields T.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable ResolveSecondType ( Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			// getHead takes the first solution from the stream bound to Op2Type, so ApplyScopeRule
			// must have defined Op2Type first.
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.lookupVariable( KnownSymbols.Op2Type).getHead());
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable varframe_or_emptystream_or_false = null;
			Kablok.Runtime.evaluator.environments.Frame varframe = Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// The functor pattern is tried first, so a ColonArrow form never reaches the default
			// binding.
			varframe_or_emptystream_or_false = MatchSecondFunctor( expr,  varframe,  env,  globals);
			if ((((varframe_or_emptystream_or_false !=  Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
			{
			// The local env is extended only inside this method, so the X and Y bindings are not
			// visible to the caller.
			env = env.adjoin((( Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)(varframe_or_emptystream_or_false.getHead())));
			return env.lookupVariable( KnownSymbols.YVariable);
			}
			// Fallback pattern: binds the whole expression to ZVariable.
			varframe_or_emptystream_or_false = BindSecondDefault( expr,  Kablok.Runtime.evaluator.environments.PairFrame.nil,  env,  globals);
			if ((((varframe_or_emptystream_or_false !=  Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
			{
			env = env.adjoin((( Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)(varframe_or_emptystream_or_false.getHead())));
			return env.lookupVariable( KnownSymbols.ZVariable);
			}
			return Kablok.Runtime.evaluator.Globals.FALSE;
		}

		/// <summary>
		/// Always succeeds, binding ZVariable to the whole expression in the given frame.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable BindSecondDefault ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr ,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable ,  expr));
			return cframe;
		}

		/// <summary>
		/// wfeFunctorCheckExpression returns null unless exp has ColonArrow as its functor.
		/// Otherwise its result is treated as a Compound whose cdr holds the arguments.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable MatchSecondFunctor ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp ,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) KnownSymbols.ColonArrow);
			if (exp != null)
			{
			return this.BindSecondFunctor((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,  cframe,  env,  globals);
			}
			return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Binds XVariable and YVariable to the two arguments in order; any other argument count
		/// returns theEmptyStream.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable BindSecondFunctor ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp ,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			// Length is checked first so that reading car after one cdr step stays within the
			// list.
			if ((((exp.Length() == 2))))
			{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable ,  exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable ,  exp.car));
			return cframe;
			}
			return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Same logic as ResolveSecondType but reads Op1Type, so it must run after Op1Type is
		/// defined; ApplyScopeRule stores its result in TmpOp1Type.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable ResolveFirstType ( Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.lookupVariable( KnownSymbols.Op1Type).getHead());
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable varframe_or_emptystream_or_false = null;
			Kablok.Runtime.evaluator.environments.Frame varframe = Kablok.Runtime.evaluator.environments.PairFrame.nil;
			varframe_or_emptystream_or_false = MatchFirstFunctor( expr,  varframe,  env,  globals);
			if ((((varframe_or_emptystream_or_false !=  Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
			{
			env = env.adjoin((( Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)(varframe_or_emptystream_or_false.getHead())));
			return env.lookupVariable( KnownSymbols.YVariable);
			}
			varframe_or_emptystream_or_false = BindFirstDefault( expr,  Kablok.Runtime.evaluator.environments.PairFrame.nil,  env,  globals);
			if ((((varframe_or_emptystream_or_false !=  Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
			{
			env = env.adjoin((( Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)(varframe_or_emptystream_or_false.getHead())));
			return env.lookupVariable( KnownSymbols.ZVariable);
			}
			return Kablok.Runtime.evaluator.Globals.FALSE;
		}

		/// <summary>
		/// Always-succeeding fallback that binds ZVariable to the whole first-operand type.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable BindFirstDefault ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr ,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable ,  expr));
			return cframe;
		}

		/// <summary>
		/// ColonArrow functor check for the first operand type, with the same rules as
		/// MatchSecondFunctor.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable MatchFirstFunctor ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp ,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) KnownSymbols.ColonArrow);
			if (exp != null)
			{
			return this.BindFirstFunctor((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,  cframe,  env,  globals);
			}
			return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Binds XVariable and YVariable from a two-argument list; any other length yields
		/// theEmptyStream.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable BindFirstFunctor ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp ,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			if ((((exp.Length() == 2))))
			{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable ,  exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable ,  exp.car));
			return cframe;
			}
			return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts exactly four arguments and binds them in order to Sco, Oper, OpType and AddType.
		/// For example (s o t a) binds Sco=s, Oper=o, OpType=t and AddType=a, while three or five
		/// arguments fail.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable MatchCallArgs ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			Kablok.Runtime.evaluator.environments.Frame varframe = Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Each cdr step below stays within the list only because the length is exactly four.
			if ((((exp.Length() == 4))))
			{
			varframe = varframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco ,  exp.car));
			exp = exp.cdr;
			varframe = varframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Oper ,  exp.car));
			exp = exp.cdr;
			varframe = varframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.OpType ,  exp.car));
			exp = exp.cdr;
			varframe = varframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.AddType ,  exp.car));
			return varframe;
			}
			return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Starts from the TRUE/FALSE result of CheckOperLiteral. The first flatmap pairs labels
		/// 650 (FALSE) and 649 (TRUE). The second pairs 652, which applies the Joint operation of
		/// OpType to AddType, with 651 (TRUE). Unlike ApplyCSharpRule, nothing is forced here, and
		/// the chained stream itself is returned.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable ApplyCallRule ( Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{return CheckOperLiteral( env,  globals).flatmap((Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction(650, 649, (Zenletia.Kablok.Runtime.utils.Ifable)this ,env ,globals)).flatmap((Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction(652, 651, (Zenletia.Kablok.Runtime.utils.Ifable)this ,env ,globals)) ;
		}

		/// <summary>
		/// Turns the frame-or-empty result of MatchLiteralType into TRUE or FALSE for the flatmap
		/// chain in ApplyCallRule.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable CheckOperLiteral ( Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			// Only the first solution bound to Oper is checked.
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = (( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.lookupVariable( KnownSymbols.Oper).getHead());
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable varframe_or_emptystream_or_false = null;
			varframe_or_emptystream_or_false = MatchLiteralType( expr,  Kablok.Runtime.evaluator.environments.PairFrame.nil,  env,  globals);
			if ((((varframe_or_emptystream_or_false !=  Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
			{
			return Kablok.Runtime.evaluator.Globals.TRUE;
			}
			return Kablok.Runtime.evaluator.Globals.FALSE;
		}

		/// <summary>
		/// Succeeds, returning cframe unchanged, when AMHelper.isType classifies expr as TLiteral
		/// in env; otherwise it returns theEmptyStream.
		/// </summary>
		public  Kablok.Runtime.evaluator.streams.Flowable MatchLiteralType ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr ,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env ,  Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{ 
			if ((((Zenletia.Kablok.Runtime.matcher.AMHelper.isType( KnownSymbols.TLiteral,  expr,  env,  globals) == false))))
			{
			return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			return cframe;
		}

		/// <summary>
		/// Callback target for the ifinternalfunction objects built above. Each label yields the
		/// value or evaluation for one branch, using the env passed in.
		/// </summary>
		public override Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
			Kablok.Runtime.evaluator.streams.Flowable returnvalue=null;
			switch (label)
			{
				// Branch of the second step in ApplyCSharpRule that produces no warning.
				case 655 :  returnvalue=  Kablok.Runtime.evaluator.Globals.TRUE; break;
				// Prints the LogmDivReturnInt warning by applying PrintWarning to a one-element
				// list.
				case 656 :  returnvalue= env.lookupVariable( KnownSymbols.PrintWarning).apply(( env.lookupVariable( KnownSymbols.LogmDivReturnInt).crossCons((( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals); break;
				// Branch of the first step in ApplyCSharpRule that skips the right-side test.
				case 653 :  returnvalue=  Kablok.Runtime.evaluator.Globals.FALSE; break;
				// Compares RightSide's type with the DollarInteger value, mirroring the left-side
				// test in ApplyCSharpRule.
				case 654 :  returnvalue= env.lookupVariable( KnownSymbols.EqualQuestion).apply(env.lookupVariable( KnownSymbols.GetType).apply(env.lookupVariable( KnownSymbols.RightSide).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable( KnownSymbols.DollarInteger).apply(( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals); break;
				case 651 :  returnvalue=  Kablok.Runtime.evaluator.Globals.TRUE; break;
				// the_sexecuting gets the Joint operation associated with OpType, which is then
				// applied to a one-element list holding AddType.
				case 652 :  returnvalue=  Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting( KnownSymbols.Joint,  env.lookupVariable( KnownSymbols.OpType)).apply((( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) env.lookupVariable( KnownSymbols.AddType).crossCons((( Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals); break;
				case 649 :  returnvalue=  Kablok.Runtime.evaluator.Globals.TRUE; break;
				case 650 :  returnvalue=  Kablok.Runtime.evaluator.Globals.FALSE; break;
			}
			// A label not listed above leaves returnvalue null.
			return returnvalue; 
		}
	}
}
