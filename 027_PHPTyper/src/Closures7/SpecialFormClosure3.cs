/*
 * Implements a closure atom whose behaviour is chosen by an integer id. apply matches the argument
 * list against one of five patterns, binds the matched values in a frame adjoined to the captured
 * environment, and runs the matching body. Bodies are chains of lazy streams. Where a step needs a
 * continuation, it hands this object and a numeric label to GenericInternalFunction, which comes
 * back through call, or a pair of labels to ifinternalfunction, which comes back through ifmethod.
 * Bodies share values through environment variables such as ProdRes, BaseArg, OtherArg and
 * ExtraArgsType, so the order in which those are defined and set matters.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using System;
using Zenletia.Kablok.Runtime.evaluator.evaluables;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.lists;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher.mcompiler;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.builtin;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures7
{
	/// <summary>
	/// Besides the environment passed to the base constructor, the only per-instance state is
	/// closureid.
	/// </summary>
	[Serializable()]
	public class SpecialFormClosure3 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Dispatch target for ifinternalfunction continuations. Each ifinternalfunction is built
		/// with two labels from this switch, and the stream value it receives selects which of the
		/// two cases runs. The labels come in pairs 429/430 up to 441/442; an unknown label returns
		/// null.
		/// </summary>
		public override Flowable ifmethod (int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch (label)
			{
			case 441:
				// Paired with 442 by EvaluateBodyClauses. The value of ExpLastArray is reduced
				// through label 3, falling back to Other's ExpLastArray through label 2, and the
				// resulting constant picks RunConditionalPipeline (440) or the Bottom call (439).
				result = env.lookupVariable (SymbolConstants.ExpLastArray).flatmap (new GenericInternalFunction (this, 3, new object[] { env, globals })).flatmap (new ifinternalfunction (440, 439, this, env, globals));
				return result;

			case 442:
				result = ExpandRecursiveRule (env, globals);
				return result;

			case 439:
				// Calls the value bound to Bottom with an empty argument list; this is the
				// alternative to RunConditionalPipeline.
				result = env.lookupVariable (SymbolConstants.BottomKeyword).apply (Compound.nil, null, globals);
				return result;

			case 440:
				result = RunConditionalPipeline (env, globals);
				return result;

			case 437:
				// ProdRes becomes the Multiply of BaseArg's elements alone. setVariable needs
				// ProdRes to exist already, and EvaluateBodyClauses defines it before this point.
				result = env.setVariable (SymbolConstants.ProdRes, env.lookupVariable (SymbolConstants.MultiplyKeyword).apply (env.lookupVariable (SymbolConstants.BaseArg).crossAppend(Compound.nil), null, globals));
				return result;

			case 438:
				result = BuildCombinedExpansion (env, globals);
				return result;

			case 435:
				// 435 yields FALSE directly, and 436 performs a second length comparison; the
				// constant produced here then chooses between 437 and 438.
				result = Globals.FALSE;
				return result;

			case 436:
				// Applies Greater to the lengths of OtherArg and BaseArg. Only when that gives
				// FALSE does label 1 go on to Equal over the same two lengths, reduced by label 0.
				// For example, lengths 3 and 3 make Greater FALSE, so the outcome comes from
				// Equal.
				result = env.lookupVariable (SymbolConstants.Greater).apply (env.lookupVariable (SymbolConstants.SegmentLength).apply (env.lookupVariable (SymbolConstants.OtherArg).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable (SymbolConstants.SegmentLength).apply (env.lookupVariable (SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap (new GenericInternalFunction (this, 1, new object[] { env, globals }));
				return result;

			case 433:
				// 433 and 434 are chosen by the constant that 431/432 produce from the ExcessArgs
				// emptiness test; 433 leaves ExtraArgsType untouched.
				result = Globals.TRUE;
				return result;

			case 434:
				// Rebuilds ExtraArgsType. ExcessArgs is spread into Plus, that result's Flat is
				// called with no arguments, the value is wrapped by Array, joined onto
				// ExtraArgsType through its Joint method, and wrapped by Segment. ExtraArgsType
				// must already have been defined by BuildCombinedExpansion.
				result = env.setVariable (SymbolConstants.ExtraArgsType, env.lookupVariable (SymbolConstants.Segment).apply (MUtils.the_sexecuting (SymbolConstants.Joint, env.lookupVariable (SymbolConstants.ExtraArgsType)).apply (env.lookupVariable (SymbolConstants.ArrayKeyword).apply (MUtils.the_sexecuting (SymbolConstants.Flat, env.lookupVariable (SymbolConstants.PlusKeyword).apply (env.lookupVariable (SymbolConstants.ExcessArgs).crossAppend(Compound.nil), null, globals)).apply (Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals));
				return result;

			case 431:
				// 431 and 432 turn the IsEmptySegment result on ExcessArgs into a plain TRUE or
				// FALSE, which then selects 433 or 434.
				result = Globals.TRUE;
				return result;

			case 432:
				result = Globals.FALSE;
				return result;

			case 429:
				// 429 and 430 decide, from ExpLastArray, which argument list becomes BaseArg and
				// which becomes OtherArg. Every later length test and expansion step reads these
				// two variables.
				result = DefineSegmentFromOperand (env, globals);
				return result;

			case 430:
				result = DefineOperandFromSegment (env, globals);
				return result;

			default:
				return result;
			}
		}

		/// <summary>
		/// Pattern for closure id 4. It accepts a list of exactly one element whose value passes
		/// AMHelper.isType for DominantType, and binds that value as Other. An empty list, a longer
		/// list or a value of another type all return the empty stream, which apply treats as no
		/// match.
		/// </summary>
		public Flowable BindSingleArgument (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (!object.ReferenceEquals (exp, Compound.nil) && object.ReferenceEquals (exp.cdr, Compound.nil))
			{
				if (AMHelper.isType (SymbolConstants.DominantType, exp.car, env, globals))
				{
					cframe = cframe.addBinding (new Binding (SymbolConstants.Other, exp.car));
				}

				else
				{
					return KStream.theEmptyStream;
				}

				return cframe;
			}

			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for id 4. R is set to Other.Joint(Self), then AdjustContext is called with R, Other
		/// and Self in that order. R is read back from the environment after both steps.
		/// </summary>
		public Flowable AssertPredicateClause (Environment env, Globals globals)
		{
			// defineVariable creates R in the adjoined frame and is forced, so R is bound before
			// the next line looks it up.
			env.defineVariable (SymbolConstants.R, MUtils.the_sexecuting (SymbolConstants.Joint, env.lookupVariable (SymbolConstants.Other)).apply (env.lookupVariable (SymbolConstants.Self).crossCons(Compound.nil), null, globals)).forceAllSolutions ();
			env.lookupVariable (SymbolConstants.AdjustContext).apply (env.lookupVariable (SymbolConstants.R).crossCons(env.lookupVariable (SymbolConstants.Other).crossCons(env.lookupVariable (SymbolConstants.Self).crossCons(Compound.nil))), null, globals).forceAllSolutions ();
			return env.lookupVariable (SymbolConstants.R);
		}

		/// <summary>
		/// Pattern for closure id 1. The single argument must pass the Multiply functor check. The
		/// resulting frame binds Args to its operands and Other to the whole expression.
		/// </summary>
		public Flowable ParseSingleClause (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (!object.ReferenceEquals (exp, Compound.nil) && object.ReferenceEquals (exp.cdr, Compound.nil))
			{
				return ExpandClauseAndBind (exp.car, cframe, env, globals);
			}

			return KStream.theEmptyStream;
		}

		public Flowable ExpandClauseAndBind (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable matched = null;
			// The functor is matched first; then label 6 runs on each resulting frame with the
			// original expression, so Other is added after Args.
			matched = MatchFunctorArguments (exp, cframe, env, globals);
			return matched.flatmap (new GenericInternalFunction (this, 6, new object[] { exp, env, globals }));
		}

		/// <summary>
		/// Continuation label 6 adds Other, bound to the full matched expression, to a frame that
		/// already carries Args.
		/// </summary>
		public Flowable BindClauseFrame (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding (new Binding (SymbolConstants.Other, exp));
			return cframe;
		}

		public Flowable MatchFunctorArguments (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// A null from wfeFunctorCheckExpression means exp is not accepted for MultiplyKeyword,
			// which gives no match. Otherwise, the cdr of the Compound is the operand list that
			// follows the functor.
			exp = WfeHelper.wfeFunctorCheckExpression (exp, SymbolConstants.MultiplyKeyword);
			if (exp != null)
			{
				return MatchArgumentList (((Compound)exp).cdr, cframe, env, globals);
			}

			return KStream.theEmptyStream;
		}

		public Flowable MatchArgumentList (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegmentArgument (exp, exp, cframe, env, globals);
		}

		public Flowable BindSegmentArgument (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// Binds the whole operand list as a single segment value under Args. The assignment is
			// also the return value, so the extended frame is the result.
			return cframe = cframe.addBinding (new Binding (SymbolConstants.Args, new SegmentAtom (exp, Compound.nil)));
		}

		/// <summary>
		/// Body for id 1. ProdRes is defined as nil first because every later path
		/// (ExpandRecursiveRule, 437, 438) updates it with setVariable. Then Other's Size is
		/// compared with the value bound to Size, and the outcome picks 442 (ExpandRecursiveRule)
		/// or 441.
		/// </summary>
		public Flowable EvaluateBodyClauses (Environment env, Globals globals)
		{
			env.defineVariable (SymbolConstants.ProdRes, Compound.nil).forceAllSolutions ();
			return env.lookupVariable (SymbolConstants.Equal).apply (MUtils.the_sexecuting (SymbolConstants.Size, env.lookupVariable (SymbolConstants.Other)).crossCons(env.lookupVariable (SymbolConstants.Size).crossCons(Compound.nil)), null, globals).flatmap (new ifinternalfunction (442, 441, this, env, globals));
		}

		/// <summary>
		/// Label 442. MapSegment applies a fresh id-3 closure, which computes X.Joint(Y) for each
		/// pair, over Self's Args and this call's Args, and Multiply is applied to the mapped
		/// elements. ExpLastArray on ProdRes is then set from Self's value, or from Other's when
		/// Self's reduces to FALSE (labels 5 and 4). Finally AdjustContext receives ProdRes, Self
		/// and Other.
		/// </summary>
		public Flowable ExpandRecursiveRule (Environment env, Globals globals)
		{
			env.setVariable (SymbolConstants.ProdRes, env.lookupVariable (SymbolConstants.MultiplyKeyword).apply (env.lookupVariable (SymbolConstants.MapSegment).apply (new SpecialFormClosure3 (3, env, globals).crossCons(MUtils.the_sexecuting (SymbolConstants.Args, env.lookupVariable (SymbolConstants.Self)).crossCons(env.lookupVariable (SymbolConstants.Args).crossCons(Compound.nil))), null, globals).crossAppend (Compound.nil), null, globals)).forceAllSolutions ();
			MUtils.the_sexecuting (SymbolConstants.SetExpLastArray, env.lookupVariable (SymbolConstants.ProdRes)).apply (MUtils.the_sexecuting (SymbolConstants.ExpLastArray, env.lookupVariable (SymbolConstants.Self)).flatmap (new GenericInternalFunction (this, 5, new object[] { env, globals })).crossCons(Compound.nil), null, globals).forceAllSolutions ();
			env.lookupVariable (SymbolConstants.AdjustContext).apply (env.lookupVariable (SymbolConstants.ProdRes).crossCons(env.lookupVariable (SymbolConstants.Self).crossCons(env.lookupVariable (SymbolConstants.Other).crossCons(Compound.nil))), null, globals).forceAllSolutions ();
			return env.lookupVariable (SymbolConstants.ProdRes);
		}

		/// <summary>
		/// Continuation label 5 works like a short-circuit or over constants. A symbolic arg throws
		/// UnknownErrorException, FALSE moves on to Other's ExpLastArray reduced by label 4, and
		/// any other value is returned unchanged.
		/// </summary>
		public Flowable ReduceConditionalBranch (Sexp arg, Environment env, Globals globals)
		{
			if (arg.symbolicP ())
			{
				throw new UnknownErrorException ("Condition not reducible to constant");
			}

			if (object.ReferenceEquals (arg, Globals.FALSE))
			{
				return MUtils.the_sexecuting (SymbolConstants.ExpLastArray, env.lookupVariable (SymbolConstants.Other)).flatmap (new GenericInternalFunction (this, 4, new object[] { env, globals }));
			}

			else
			{
				return arg;
			}
		}

		/// <summary>
		/// Continuation label 4 is the last operand of that chain. It makes the same symbolic
		/// check, then FALSE stays FALSE and any other value passes through.
		/// </summary>
		public Flowable ReduceConstantCondition (Sexp arg, Environment env, Globals globals)
		{
			if (arg.symbolicP ())
			{
				throw new UnknownErrorException ("Condition not reducible to constant");
			}

			if (object.ReferenceEquals (arg, Globals.FALSE))
			{
				return Globals.FALSE;
			}

			else
			{
				return arg;
			}
		}

		/// <summary>
		/// Pattern for closure id 3. Any two-element list, with no type checks, binds X to the
		/// first element and Y to the second; any other length returns the empty stream.
		/// </summary>
		public Flowable BindTwoArguments (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp.Length () == 2)
			{
				cframe = cframe.addBinding (new Binding (SymbolConstants.X, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding (new Binding (SymbolConstants.Y, exp.car));
				exp = exp.cdr;
				return cframe;
			}

			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for id 3, run by MapSegment in ExpandRecursiveRule for each element pair. R is set
		/// to X.Joint(Y), then AdjustContext is called with R, X and Y.
		/// </summary>
		public Flowable ExecuteBoundPredicate (Environment env, Globals globals)
		{
			env.defineVariable (SymbolConstants.R, MUtils.the_sexecuting (SymbolConstants.Joint, env.lookupVariable (SymbolConstants.X)).apply (env.lookupVariable (SymbolConstants.Y).crossCons(Compound.nil), null, globals)).forceAllSolutions ();
			env.lookupVariable (SymbolConstants.AdjustContext).apply (env.lookupVariable (SymbolConstants.R).crossCons(env.lookupVariable (SymbolConstants.X).crossCons(env.lookupVariable (SymbolConstants.Y).crossCons(Compound.nil))), null, globals).forceAllSolutions ();
			return env.lookupVariable (SymbolConstants.R);
		}

		/// <summary>
		/// Continuation label 3, used in case 441. It reduces the value of ExpLastArray, and FALSE
		/// falls through to Other's ExpLastArray, reduced by label 2.
		/// </summary>
		public Flowable ReduceConditionalFallback (Sexp arg, Environment env, Globals globals)
		{
			if (arg.symbolicP ())
			{
				throw new UnknownErrorException ("Condition not reducible to constant");
			}

			if (object.ReferenceEquals (arg, Globals.FALSE))
			{
				return MUtils.the_sexecuting (SymbolConstants.ExpLastArray, env.lookupVariable (SymbolConstants.Other)).flatmap (new GenericInternalFunction (this, 2, new object[] { env, globals }));
			}

			else
			{
				return arg;
			}
		}

		/// <summary>
		/// Label 2 is the final operand of the 441 chain. A symbolic value throws; otherwise the
		/// constant is returned.
		/// </summary>
		public Flowable ReduceConstantFallback (Sexp arg, Environment env, Globals globals)
		{
			if (arg.symbolicP ())
			{
				throw new UnknownErrorException ("Condition not reducible to constant");
			}

			if (object.ReferenceEquals (arg, Globals.FALSE))
			{
				return Globals.FALSE;
			}

			else
			{
				return arg;
			}
		}

		/// <summary>
		/// Label 440, whose steps must stay in this order. First 429/430 define BaseArg and
		/// OtherArg, which the length test and labels 435-438 read. ProdRes is then produced by 437
		/// or 438, and only after that is ExpLastArray set to TRUE and AdjustContext run.
		/// </summary>
		public Flowable RunConditionalPipeline (Environment env, Globals globals)
		{
			env.lookupVariable (SymbolConstants.ExpLastArray).flatmap (new ifinternalfunction (430, 429, this, env, globals)).forceAllSolutions ();
			// The outer test applies Greater to BaseArg's length and 1. Through 435/436 this gives
			// a constant that then selects 437 or 438.
			env.lookupVariable (SymbolConstants.Greater).apply (env.lookupVariable (SymbolConstants.SegmentLength).apply (env.lookupVariable (SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(AtomConstants.IntegerOne.crossCons(Compound.nil)), null, globals).flatmap (new ifinternalfunction (436, 435, this, env, globals)).flatmap (new ifinternalfunction (438, 437, this, env, globals)).forceAllSolutions ();
			// The one-element argument list holding TRUE is built once and cached in
			// AtomConstants.CachedCompound, so later calls reuse the same Compound.
			MUtils.the_sexecuting (SymbolConstants.SetExpLastArray, env.lookupVariable (SymbolConstants.ProdRes)).apply (AtomConstants.CachedCompound != null ? AtomConstants.CachedCompound : (AtomConstants.CachedCompound = new Compound (Globals.TRUE, Compound.nil)), null, globals).forceAllSolutions ();
			env.lookupVariable (SymbolConstants.AdjustContext).apply (env.lookupVariable (SymbolConstants.ProdRes).crossCons(env.lookupVariable (SymbolConstants.Self).crossCons(env.lookupVariable (SymbolConstants.Other).crossCons(Compound.nil))), null, globals).forceAllSolutions ();
			return env.lookupVariable (SymbolConstants.ProdRes);
		}

		/// <summary>
		/// Continuation label 1, after the Greater comparison in 436. FALSE leads to the Equal
		/// comparison of the same two lengths, reduced by label 0; a non-FALSE value is kept, and a
		/// symbolic value throws.
		/// </summary>
		public Flowable ReduceNegatedCondition (Sexp arg, Environment env, Globals globals)
		{
			if (arg.symbolicP ())
			{
				throw new UnknownErrorException ("Condition not reducible to constant");
			}

			if (object.ReferenceEquals (arg, Globals.FALSE))
			{
				return env.lookupVariable (SymbolConstants.Equal).apply (env.lookupVariable (SymbolConstants.SegmentLength).apply (env.lookupVariable (SymbolConstants.OtherArg).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable (SymbolConstants.SegmentLength).apply (env.lookupVariable (SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap (new GenericInternalFunction (this, 0, new object[] { env, globals }));
			}

			else
			{
				return arg;
			}
		}

		/// <summary>
		/// Label 0 closes that chain: FALSE stays FALSE, and any non-symbolic value passes through.
		/// </summary>
		public Flowable ReduceNegatedConstant (Sexp arg, Environment env, Globals globals)
		{
			if (arg.symbolicP ())
			{
				throw new UnknownErrorException ("Condition not reducible to constant");
			}

			if (object.ReferenceEquals (arg, Globals.FALSE))
			{
				return Globals.FALSE;
			}

			else
			{
				return arg;
			}
		}

		/// <summary>
		/// Label 438. With n = SegmentLength(BaseArg) minus 1 (length 4 gives 3), the first n
		/// elements of BaseArg and OtherArg are paired through an id-2 closure into ProdResArgs.
		/// SegmentNthRest with the same n gives ExcessArgs from OtherArg and ExtraArgsType from
		/// BaseArg.
		/// </summary>
		public Flowable BuildCombinedExpansion (Environment env, Globals globals)
		{
			env.defineVariable (SymbolConstants.ProdResArgs, env.lookupVariable (SymbolConstants.MapSegment).apply (new SpecialFormClosure3 (2, env, globals).crossCons(env.lookupVariable (SymbolConstants.SegmentNthFirst).apply (env.lookupVariable (SymbolConstants.Minus).apply (env.lookupVariable (SymbolConstants.SegmentLength).apply (env.lookupVariable (SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(AtomConstants.IntegerOne.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable (SymbolConstants.BaseArg).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable (SymbolConstants.SegmentNthFirst).apply (env.lookupVariable (SymbolConstants.Minus).apply (env.lookupVariable (SymbolConstants.SegmentLength).apply (env.lookupVariable (SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(AtomConstants.IntegerOne.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable (SymbolConstants.OtherArg).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals)).forceAllSolutions ();
			env.defineVariable (SymbolConstants.ExcessArgs, env.lookupVariable (SymbolConstants.SegmentNthRest).apply (env.lookupVariable (SymbolConstants.Minus).apply (env.lookupVariable (SymbolConstants.SegmentLength).apply (env.lookupVariable (SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(AtomConstants.IntegerOne.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable (SymbolConstants.OtherArg).crossCons(Compound.nil)), null, globals)).forceAllSolutions ();
			env.defineVariable (SymbolConstants.ExtraArgsType, env.lookupVariable (SymbolConstants.SegmentNthRest).apply (env.lookupVariable (SymbolConstants.Minus).apply (env.lookupVariable (SymbolConstants.SegmentLength).apply (env.lookupVariable (SymbolConstants.BaseArg).crossCons(Compound.nil), null, globals).crossCons(AtomConstants.IntegerOne.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable (SymbolConstants.BaseArg).crossCons(Compound.nil)), null, globals)).forceAllSolutions ();
			// The emptiness of ExcessArgs is routed through 431/432 and then 433/434. Only 434
			// changes ExtraArgsType, folding ExcessArgs into it, and it depends on the definition
			// made on the line above.
			env.lookupVariable (SymbolConstants.IsEmptySegment).apply (env.lookupVariable (SymbolConstants.ExcessArgs).crossCons(Compound.nil), null, globals).flatmap (new ifinternalfunction (432, 431, this, env, globals)).flatmap (new ifinternalfunction (434, 433, this, env, globals)).forceAllSolutions ();
			// ExtraArgsType, possibly rebuilt by 434, is appended after the paired elements, and
			// Multiply over the combined segment becomes ProdRes. The method returns the result of
			// setVariable.
			env.setVariable (SymbolConstants.ProdResArgs, env.lookupVariable (SymbolConstants.AppendSegment).apply (env.lookupVariable (SymbolConstants.ProdResArgs).crossCons(env.lookupVariable (SymbolConstants.ExtraArgsType).crossCons(Compound.nil)), null, globals)).forceAllSolutions ();
			return env.setVariable (SymbolConstants.ProdRes, env.lookupVariable (SymbolConstants.MultiplyKeyword).apply (env.lookupVariable (SymbolConstants.ProdResArgs).crossAppend (Compound.nil), null, globals));
		}

		/// <summary>
		/// Pattern for closure id 2, with the same shape as BindTwoArguments: exactly two elements,
		/// bound to X and Y.
		/// </summary>
		public Flowable ExtractPairBindings (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp.Length () == 2)
			{
				cframe = cframe.addBinding (new Binding (SymbolConstants.X, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding (new Binding (SymbolConstants.Y, exp.car));
				exp = exp.cdr;
				return cframe;
			}

			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for id 2, run by MapSegment in BuildCombinedExpansion on each pair taken from the
		/// first n elements of BaseArg and OtherArg.
		/// </summary>
		public Flowable ExecuteExtractedPredicate (Environment env, Globals globals)
		{
			env.defineVariable (SymbolConstants.R, MUtils.the_sexecuting (SymbolConstants.Joint, env.lookupVariable (SymbolConstants.X)).apply (env.lookupVariable (SymbolConstants.Y).crossCons(Compound.nil), null, globals)).forceAllSolutions ();
			env.lookupVariable (SymbolConstants.AdjustContext).apply (env.lookupVariable (SymbolConstants.R).crossCons(env.lookupVariable (SymbolConstants.X).crossCons(env.lookupVariable (SymbolConstants.Y).crossCons(Compound.nil))), null, globals).forceAllSolutions ();
			return env.lookupVariable (SymbolConstants.R);
		}

		/// <summary>
		/// Label 430 takes BaseArg from Self's Args and OtherArg from this call's Args. The first
		/// definition is forced before the second is returned.
		/// </summary>
		public Flowable DefineOperandFromSegment (Environment env, Globals globals)
		{
			env.defineVariable (SymbolConstants.BaseArg, MUtils.the_sexecuting (SymbolConstants.Args, env.lookupVariable (SymbolConstants.Self))).forceAllSolutions ();
			return env.defineVariable (SymbolConstants.OtherArg, env.lookupVariable (SymbolConstants.Args));
		}

		/// <summary>
		/// Label 429 is the mirror of 430: this call's Args becomes BaseArg and Self's Args becomes
		/// OtherArg.
		/// </summary>
		public Flowable DefineSegmentFromOperand (Environment env, Globals globals)
		{
			env.defineVariable (SymbolConstants.BaseArg, env.lookupVariable (SymbolConstants.Args)).forceAllSolutions ();
			return env.defineVariable (SymbolConstants.OtherArg, MUtils.the_sexecuting (SymbolConstants.Args, env.lookupVariable (SymbolConstants.Self)));
		}

		/// <summary>
		/// Pattern for closure id 0. One argument that passes isType for VbType is bound as Other;
		/// its body does not read the binding and only calls Bottom.
		/// </summary>
		public Flowable CheckTypeAndBind (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (!object.ReferenceEquals (exp, Compound.nil) && object.ReferenceEquals (exp.cdr, Compound.nil))
			{
				if (AMHelper.isType (SymbolConstants.VbType, exp.car, env, globals))
				{
					cframe = cframe.addBinding (new Binding (SymbolConstants.Other, exp.car));
				}

				else
				{
					return KStream.theEmptyStream;
				}

				return cframe;
			}

			return KStream.theEmptyStream;
		}

		public Flowable InvokeEmptyGoal (Environment env, Globals globals)
		{
			return env.lookupVariable (SymbolConstants.BottomKeyword).apply (Compound.nil, null, globals);
		}

		/// <summary>
		/// Receiver for GenericInternalFunction continuations. For labels 0-5 the state array is {
		/// env, globals } and arg is the value being reduced. For label 6 it is { exp, env, globals
		/// } and arg is the frame. For label 7 it is { globals } and arg is a stream whose head is
		/// a frame.
		/// </summary>
		public override Flowable call (int label, System.Object [] state, Sexp arg)
		{
			Flowable result = null;
			switch (label)
			{
			case 0:
				result = ReduceNegatedConstant (arg, (Environment)state [0], (Globals)state [1]);
				return result;

			case 1:
				result = ReduceNegatedCondition (arg, (Environment)state [0], (Globals)state [1]);
				return result;

			case 2:
				result = ReduceConstantFallback (arg, (Environment)state [0], (Globals)state [1]);
				return result;

			case 3:
				result = ReduceConditionalFallback (arg, (Environment)state [0], (Globals)state [1]);
				return result;

			case 4:
				result = ReduceConstantCondition (arg, (Environment)state [0], (Globals)state [1]);
				return result;

			case 5:
				result = ReduceConditionalBranch (arg, (Environment)state [0], (Globals)state [1]);
				return result;

			case 6:
				result = BindClauseFrame ((Sexp)state [0], (Frame)arg, (Environment)state [1], (Globals)state [2]);
				return result;

			case 7:
				// Label 7 serves apply's CallXOperator path for id 1. Each matched frame is
				// adjoined to the closure's captured env, stored in the static
				// InternalFunction.addjoinresult, and the body runs in that environment.
				InternalFunction.addjoinresult = env.adjoin ((Frame)arg.getHead ());
				result = EvaluateBodyClauses (InternalFunction.addjoinresult, (Globals)state [0]);
				return result;

			default:
				return result;
			}
		}

		/// <summary>
		/// Selects the pattern and body in apply; it is set only by the constructor.
		/// </summary>
		private int closureid = 0;

		/// <summary>
		/// Only env is passed to the base class; globals is not stored.
		/// </summary>
		public SpecialFormClosure3 (int cid, Environment env, Globals globals) : base (env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Matches args by closureid and runs the body in the captured env, extended by the first
		/// matching frame. A no-match result (the empty stream) is handled after the switch
		/// according to exp.
		/// </summary>
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable frame = null;
			switch (closureid)
			{
			case 3:
				frame = BindTwoArguments (args, env, globals);
				if (!object.ReferenceEquals (frame, KStream.theEmptyStream))
				{
					result = ExecuteBoundPredicate (env.adjoin ((Frame)frame.getHead ()), globals);
				}

				break;

			case 2:
				frame = ExtractPairBindings (args, env, globals);
				if (!object.ReferenceEquals (frame, KStream.theEmptyStream))
				{
					result = ExecuteExtractedPredicate (env.adjoin ((Frame)frame.getHead ()), globals);
				}

				break;

			case 4:
				frame = BindSingleArgument (args, env, globals);
				if (!object.ReferenceEquals (frame, KStream.theEmptyStream))
				{
					result = AssertPredicateClause (env.adjoin ((Frame)frame.getHead ()), globals);
				}

				break;

			case 1:
				frame = ParseSingleClause (args, env, globals);
				if (!object.ReferenceEquals (frame, KStream.theEmptyStream))
				{
					// Outside a CallXOperator call only the head frame is used; with
					// CallXOperator, label 7 runs the body for each frame in the stream.
					if (!object.ReferenceEquals (exp, SymbolConstants.CallXOperator))
					{
						result = EvaluateBodyClauses (env.adjoin ((Frame)frame.getHead ()), globals);
					}

					else
					{
						result = frame.flatmap (new GenericInternalFunction (this, 7, new object[] { globals }));
					}
				}

				break;

			case 0:
				frame = CheckTypeAndBind (args, env, globals);
				if (!object.ReferenceEquals (frame, KStream.theEmptyStream))
				{
					result = InvokeEmptyGoal (env.adjoin ((Frame)frame.getHead ()), globals);
				}

				break;
			}

			// When the pattern failed, CallXOperator yields the empty stream, a SymbolAtom exp is
			// returned as it is, and any other exp throws OutOfTheLanguageException.
			if (object.ReferenceEquals (frame, KStream.theEmptyStream))
			{
				if (object.ReferenceEquals (exp, SymbolConstants.CallXOperator))
				{
					result = KStream.theEmptyStream;
				}

				else if (exp is SymbolAtom)
				{
					result = exp;
				}

				else
				{
					throw new OutOfTheLanguageException (exp);
				}
			}

			return result;
		}
	}
}
