/*
 * Pattern tests and continuations for a typer's conditional forms, written as one part of the
 * partial ConditionalForms class. Each Match method checks an s-expression's functor with
 * WfeHelper.wfeFunctorCheckExpression and passes its argument list (the cdr) to a Check or Bind
 * method. That method returns the frame, possibly with one added binding, as a one-solution
 * stream, or KStream.theEmptyStream to mean no match. The Is and Has predicates read a variable's
 * head from the environment, run one matcher and turn the outcome into Globals.TRUE or
 * Globals.FALSE. EvaluateAlternatives, ReduceConditional and ApplyAllRules continue through
 * numbered ifinternalfunction continuations on looked-up values.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper
{
		public partial class ConditionalForms : ClosureAtom
				{
						/// <summary>
						/// Succeeds only when exp is exactly Compound.nil, and then returns cframe
						/// unchanged; any other expression yields the empty stream.
						/// </summary>
						public Flowable MatchEmptyList (Compound exp, Frame cframe, Environment env, Globals globals)
								{
										if (exp == Compound.nil)
												return cframe;				
										else
												return KStream.theEmptyStream;
								}
						/// <summary>
						/// Matches a form headed by OptionalMarker with no arguments:
						/// (OptionalMarker) succeeds, while (OptionalMarker a) fails in
						/// CheckSingleFormEnd because the cdr is not nil.
						/// </summary>
						public Flowable MatchSingleForm (Sexp exp, Frame cframe, Environment env, Globals globals)
								{
										if (((exp = WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.OptionalMarker)) != null))
return CheckSingleFormEnd (((Compound)exp).cdr,cframe,env,globals);										else
												return KStream.theEmptyStream;
								}
						public Flowable CheckSingleFormEnd (Compound exp, Frame cframe, Environment env, Globals globals)
								{
										if (exp == Compound.nil)
												return cframe;				
										else
												return KStream.theEmptyStream;
								}
						/// <summary>
						/// Builds a subject by applying GetAstType to a one-element argument list
						/// and taking the first solution. That element is MUtils.theexecuting of
						/// (Dynamic (Obj)) together with the value of TAtom. Four patterns are then
						/// tried in order, and the first success is adjoined to env so that its
						/// continuation sees the bindings. BindExpression matches anything, so it
						/// must stay last or it would hide the marker cases.
						/// </summary>
						public Flowable EvaluateAlternatives (Environment env, Globals globals)
								{
										Sexp tempGenSymVar1 = env.lookupVariable (TyperSymbols.GetAstType).apply (Zenletia.Kablok.Runtime.matcher.MUtils.theexecuting (new Compound (TyperSymbols.Dynamic, (new Compound (TyperSymbols.Obj, Compound.nil))), env.lookupVariable (TyperSymbols.TAtom)).crossCons (Compound.nil), null, globals).getHead ();
Flowable tempGenSymVar2 = null;
Frame tempGenSymVar3 = PairFrame.nil;

// Case (VoidMarker) with no arguments; the continuation is chained on the value of IsType.
if (((tempGenSymVar2 = MatchCompletedForm (tempGenSymVar1, tempGenSymVar3, env, globals)) != KStream.theEmptyStream))
{
env = (env.adjoin (tempGenSymVar2.getHead ()));return env.lookupVariable (TyperSymbols.IsType).flatmap (new ifinternalfunction (992, 991, this, env, globals));}

								else if (((tempGenSymVar2 = MatchListEnd (tempGenSymVar1, tempGenSymVar3, env, globals)) != KStream.theEmptyStream))
{
// Case (VariantMarker) with no arguments, also continued through IsType.
env = (env.adjoin (tempGenSymVar2.getHead ()));return env.lookupVariable (TyperSymbols.IsType).flatmap (new ifinternalfunction (994, 993, this, env, globals));}

								else if (((tempGenSymVar2 = MatchNilTail (tempGenSymVar1, tempGenSymVar3, env, globals)) != KStream.theEmptyStream))
{
// Case (ObjectMarker) answers directly: it calls the ObjectMarker function with no arguments and
// applies Segment to a one-element list holding that result.
env = (env.adjoin (tempGenSymVar2.getHead ()));return env.lookupVariable (TyperSymbols.Segment).apply (env.lookupVariable (TyperSymbols.ObjectMarker).apply (Compound.nil, null, globals).crossCons (Compound.nil), null, globals);}

								else if (((tempGenSymVar2 = BindExpression (tempGenSymVar1, PairFrame.nil, env, globals)) != KStream.theEmptyStream))
{
// Catch-all: Nt is bound to the whole subject, and three continuations run in sequence over
// IsType.
env = (env.adjoin (tempGenSymVar2.getHead ()));return env.lookupVariable (TyperSymbols.IsType).flatmap (new ifinternalfunction (1028, 1027, this, env, globals)).flatmap (new ifinternalfunction (1030, 1029, this, env, globals)).flatmap (new ifinternalfunction (1032, 1031, this, env, globals));}

								else
										return Globals.FALSE;
						}
						/// <summary>
						/// Tests whether the head of StaticRetType has the shape (BangKeyword x).
						/// The frame that binds X is only checked against the empty stream and
						/// never adjoined, so callers get TRUE or FALSE and no binding.
						/// </summary>
						public Flowable IsMatchingForm (Environment env, Globals globals)
								{
										Sexp tempGenSymVar0 = env.lookupVariable (TyperSymbols.StaticRetType).getHead ();
Flowable tempGenSymVar1 = null;
Frame tempGenSymVar2 = PairFrame.nil;

if (((tempGenSymVar1 = MatchBindingForm (tempGenSymVar0, tempGenSymVar2, env, globals)) != KStream.theEmptyStream))
return Globals.TRUE;







								else{
tempGenSymVar1 = (PairFrame.nil);
return Globals.FALSE;}
								}
						public Flowable MatchBindingForm (Sexp exp, Frame cframe, Environment env, Globals globals)
								{
										if (((exp = WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.BangKeyword)) != null))
return BindSingleVariable (((Compound)exp).cdr,cframe,env,globals);										else
												return KStream.theEmptyStream;
								}
						/// <summary>
						/// Requires exactly one argument, meaning a non-nil list whose cdr is nil.
						/// For (a), X is bound to a; for () or (a b), the result is the empty
						/// stream. The returned frame is the one from addBinding, not the frame
						/// passed in.
						/// </summary>
						public Flowable BindSingleVariable (Compound exp, Frame cframe, Environment env, Globals globals)
								{
										if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
{
cframe = cframe.addBinding (new Binding (TyperSymbols.XAtom, exp.car));
return cframe;}
else
												return KStream.theEmptyStream;
								}
						/// <summary>
						/// Answers TRUE when InterleaveMatches, applied to the head of TypeSymbol,
						/// returns anything other than the empty-stream instance.
						/// </summary>
						public Flowable IsSingleBinding (Environment env, Globals globals)
								{
										Sexp tempGenSymVar0 = env.lookupVariable (TyperSymbols.TypeSymbol).getHead ();
Flowable tempGenSymVar1 = null;
Frame tempGenSymVar2 = PairFrame.nil;

if (((tempGenSymVar1 = InterleaveMatches (tempGenSymVar0, tempGenSymVar2, env, globals)) != KStream.theEmptyStream))
return Globals.TRUE;







								else{
tempGenSymVar1 = (PairFrame.nil);
return Globals.FALSE;}
								}
						/// <summary>
						/// The incoming frame is kept before any matching so that the deferred
						/// alternative starts from the same frame.
						/// </summary>
						public Flowable InterleaveMatches (Sexp exp, Frame cframe, Environment env, Globals globals)
								{
										Frame tempGenSymVar0 = cframe;
Flowable tempGenSymVar1 = null;

// The first stream comes from the (VariantMarker) match, computed right away.
tempGenSymVar1 = (MatchEmptyForm (exp, cframe, env, globals));Flowable tempGenSymVar2 = tempGenSymVar1;
ConditionalForms tempGenSymVar3 = this;
int tempGenSymVar4 = 1;
object [] tempGenSymVar5 = new object[]{exp,tempGenSymVar0,env,globals};

		// The second alternative is wrapped in a GenericPromise with selector 1 and the captured
		// arguments, so it is computed only when interleave asks for it; the two solution streams
		// are merged.
		return tempGenSymVar2.interleave(new GenericPromise (tempGenSymVar3, tempGenSymVar4, tempGenSymVar5));

						}
						/// <summary>
						/// Pass-through entry point that forwards unchanged to MatchNilForm.
						/// </summary>
						public Flowable MatchNilFormEntry (Sexp exp, Frame cframe, Environment env, Globals globals) => MatchNilForm(exp,cframe,env,globals);
						public Flowable MatchNilForm (Sexp exp, Frame cframe, Environment env, Globals globals)
								{
										if (((exp = WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.ObjectMarker)) != null))
return CheckNilFormEnd (((Compound)exp).cdr,cframe,env,globals);										else
												return KStream.theEmptyStream;
								}
						public Flowable CheckNilFormEnd (Compound exp, Frame cframe, Environment env, Globals globals)
								{
										if (exp == Compound.nil)
												return cframe;				
										else
												return KStream.theEmptyStream;
								}
						public Flowable MatchEmptyForm (Sexp exp, Frame cframe, Environment env, Globals globals)
								{
										if (((exp = WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.VariantMarker)) != null))
return CheckEmptyFormEnd (((Compound)exp).cdr,cframe,env,globals);										else
												return KStream.theEmptyStream;
								}
						public Flowable CheckEmptyFormEnd (Compound exp, Frame cframe, Environment env, Globals globals)
								{
										if (exp == Compound.nil)
												return cframe;				
										else
												return KStream.theEmptyStream;
								}
						/// <summary>
						/// A symbolic argument cannot be reduced to a constant, so it raises
						/// UnknownErrorException.
						/// </summary>
						public Flowable ReduceConditional (Sexp arg, Environment env, Globals globals)
								{
										// Only the Globals.FALSE object, compared by reference,
										// starts further evaluation; any other non-symbolic value
										// is returned as is.
										if (arg.symbolicP ())
throw new UnknownErrorException ("Condition not reducible to constant");										if (arg == Globals.FALSE)
{
// For FALSE, the IsFalseCondition result goes through one continuation and is then flat-mapped
// through a GenericInternalFunction with selector 0 over env and globals.
Flowable tempGenSymVar7 = IsFalseCondition(env,globals).flatmap (new ifinternalfunction (1018, 1017, this, env, globals));
ConditionalForms tempGenSymVar8 = this;
int tempGenSymVar9 = 0;
object [] tempGenSymVar10 = new object[]{env,globals};
								
return tempGenSymVar7.flatmap (new GenericInternalFunction (tempGenSymVar8, tempGenSymVar9, tempGenSymVar10));}
else{
										return arg;}
						}
						/// <summary>
						/// Same test as IsMatchingForm: it answers whether StaticRetType's head is
						/// (BangKeyword x), and the binding is dropped.
						/// </summary>
						public Flowable IsFalseCondition (Environment env, Globals globals)
								{
										Sexp tempGenSymVar0 = env.lookupVariable (TyperSymbols.StaticRetType).getHead ();
Flowable tempGenSymVar1 = null;
Frame tempGenSymVar2 = PairFrame.nil;

if (((tempGenSymVar1 = MatchSingleBinding (tempGenSymVar0, tempGenSymVar2, env, globals)) != KStream.theEmptyStream))
return Globals.TRUE;







								else{
tempGenSymVar1 = (PairFrame.nil);
return Globals.FALSE;}
								}
						public Flowable MatchSingleBinding (Sexp exp, Frame cframe, Environment env, Globals globals)
								{
										if (((exp = WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.BangKeyword)) != null))
return BindSingleCondition (((Compound)exp).cdr,cframe,env,globals);										else
												return KStream.theEmptyStream;
								}
						/// <summary>
						/// Matches exactly one argument and binds XAtom to it, failing on zero or
						/// more than one element.
						/// </summary>
						public Flowable BindSingleCondition (Compound exp, Frame cframe, Environment env, Globals globals)
								{
										if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
{
cframe = cframe.addBinding (new Binding (TyperSymbols.XAtom, exp.car));
return cframe;}
else
												return KStream.theEmptyStream;
								}
						/// <summary>
						/// Rejects symbolic input with the same exception as ReduceConditional;
						/// otherwise the value comes back unchanged, FALSE included.
						/// </summary>
						public Flowable ReduceConstant (Sexp arg, Environment env, Globals globals)
								{
										if (arg.symbolicP ())
throw new UnknownErrorException ("Condition not reducible to constant");										if (arg == Globals.FALSE)
return Globals.FALSE;										else
												return arg;
						}
						public Flowable ApplyAllRules (Environment env, Globals globals)
								{
// Two chains, each starting at IsProcessingSkeleton, are forced with forceAllSolutions so that
// every solution is produced eagerly and the first chain finishes before the second begins. Their
// results are discarded, so only their effects matter. The returned value is Segment applied to a
// one-element list holding Nt's value.
env.lookupVariable (TyperSymbols.IsProcessingSkeleton).flatmap (new ifinternalfunction (1000, 999, this, env, globals)).flatmap (new ifinternalfunction (1002, 1001, this, env, globals)).flatmap (new ifinternalfunction (1004, 1003, this, env, globals)).forceAllSolutions ();env.lookupVariable (TyperSymbols.IsProcessingSkeleton).flatmap (new ifinternalfunction (1012, 1011, this, env, globals)).flatmap (new ifinternalfunction (1014, 1013, this, env, globals)).flatmap (new ifinternalfunction (1016, 1015, this, env, globals)).forceAllSolutions ();										return env.lookupVariable (TyperSymbols.Segment).apply (env.lookupVariable (TyperSymbols.Nt).crossCons (Compound.nil), null, globals);

								}
						/// <summary>
						/// Answers whether the head of TypeSymbol has the shape (ArrayMarker t);
						/// the frame binding TAtom is not kept.
						/// </summary>
						public Flowable HasLeadingEntry (Environment env, Globals globals)
								{
										Sexp tempGenSymVar0 = env.lookupVariable (TyperSymbols.TypeSymbol).getHead ();
Flowable tempGenSymVar1 = null;
Frame tempGenSymVar2 = PairFrame.nil;

if (((tempGenSymVar1 = MatchNamedBinding (tempGenSymVar0, tempGenSymVar2, env, globals)) != KStream.theEmptyStream))
return Globals.TRUE;







								else{
tempGenSymVar1 = (PairFrame.nil);
return Globals.FALSE;}
								}
						public Flowable MatchNamedBinding (Sexp exp, Frame cframe, Environment env, Globals globals)
								{
										if (((exp = WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.ArrayMarker)) != null))
return BindNamedVariable (((Compound)exp).cdr,cframe,env,globals);										else
												return KStream.theEmptyStream;
								}
						/// <summary>
						/// Accepts exactly one argument and binds TAtom to it; an empty or longer
						/// list fails.
						/// </summary>
						public Flowable BindNamedVariable (Compound exp, Frame cframe, Environment env, Globals globals)
								{
										if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
{
cframe = cframe.addBinding (new Binding (TyperSymbols.TAtom, exp.car));
return cframe;}
else
												return KStream.theEmptyStream;
								}
						/// <summary>
						/// Never fails: it binds Nt to the whole expression, whatever its shape,
						/// and returns the extended frame.
						/// </summary>
						public Flowable BindExpression (Sexp expr, Frame cframe, Environment env, Globals globals)
								{
										cframe = cframe.addBinding (new Binding (TyperSymbols.Nt, expr));
										return cframe;
						}
						/// <summary>
						/// Matches only the nullary form (ObjectMarker); any extra argument makes
						/// CheckNilTail return the empty stream.
						/// </summary>
						public Flowable MatchNilTail (Sexp exp, Frame cframe, Environment env, Globals globals)
								{
										if (((exp = WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.ObjectMarker)) != null))
return CheckNilTail (((Compound)exp).cdr,cframe,env,globals);										else
												return KStream.theEmptyStream;
								}
						public Flowable CheckNilTail (Compound exp, Frame cframe, Environment env, Globals globals)
								{
										if (exp == Compound.nil)
												return cframe;				
										else
												return KStream.theEmptyStream;
								}
						/// <summary>
						/// Matches only the nullary form (VariantMarker).
						/// </summary>
						public Flowable MatchListEnd (Sexp exp, Frame cframe, Environment env, Globals globals)
								{
										if (((exp = WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.VariantMarker)) != null))
return CheckListEnd (((Compound)exp).cdr,cframe,env,globals);										else
												return KStream.theEmptyStream;
								}
						public Flowable CheckListEnd (Compound exp, Frame cframe, Environment env, Globals globals)
								{
										if (exp == Compound.nil)
												return cframe;				
										else
												return KStream.theEmptyStream;
								}
						/// <summary>
						/// Matches only the nullary form (VoidMarker), the first case that
						/// EvaluateAlternatives tries.
						/// </summary>
						public Flowable MatchCompletedForm (Sexp exp, Frame cframe, Environment env, Globals globals)
								{
										if (((exp = WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.VoidMarker)) != null))
return CheckCompletedForm (((Compound)exp).cdr,cframe,env,globals);										else
												return KStream.theEmptyStream;
								}
						public Flowable CheckCompletedForm (Compound exp, Frame cframe, Environment env, Globals globals)
								{
										if (exp == Compound.nil)
												return cframe;				
										else
												return KStream.theEmptyStream;
								}
		}
}
