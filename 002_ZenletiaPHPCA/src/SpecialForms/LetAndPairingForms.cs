/*
 * Defines two families of callable forms and the constructors that install them into an
 * environment. Each constructor's match accepts exactly one argument and binds it to m662. Its
 * execbody defines several closures under fixed symbols, and the LetForm and PairingForm instances
 * among them capture the given environment and carry an integer id that selects their argument
 * count. When such a closure is applied, it builds a fresh frame from the arguments and adjoins it
 * to the captured environment. It then calls the function found under a fixed symbol with m662's
 * value followed by the bound values. A wrong argument count falls back to an empty stream, the
 * expression itself, or an exception.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.SpecialForms
{
    /// <summary>
    /// closureid, fixed at construction, chooses one of four arities: 0 takes no arguments, 2 takes
    /// one, and 1 and 3 take two. Each Bind* method returns a frame on a count match or
    /// theEmptyStream otherwise, and the paired Apply* method runs in the environment extended by
    /// that frame.
    /// </summary>
    [Serializable()]
	public class LetForm : ClosureAtom
    {
		/// <summary>
		/// For exactly two arguments, e.g. (a b), builds a frame binding m690 to a and m1062 to b;
		/// any other length yields theEmptyStream, which apply reads as a failed match.
		/// </summary>
		public Flowable BindPairArguments(Compound exp, Environment env, Globals globals)
		{
			Frame formalResult = PairFrame.nil;
			if(/*check length*/exp.Length() == 2)
			{
				// addBinding's result is reassigned, so each binding goes into the frame returned
				// by the previous call.
				formalResult = formalResult.addBinding(new Binding(SymbolTable2.m690, exp.car));
				exp = exp.cdr;
				formalResult = formalResult.addBinding(new Binding(SymbolTable2.m1062, exp.car));
				exp = exp.cdr;
				return formalResult;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable ApplyWithTwoBindings(Environment env, Globals globals)
		{
			// Calls z11017 with three arguments: m662's value, then the two values bound by
			// BindPairArguments. m662 is not bound here and must resolve from the captured
			// environment; it is the name the constructors' match binds.
			return env.lookupVariable(SymbolTable2.z11017).apply(
				env.lookupVariable(SymbolTable2.m662).crossCons(
				env.lookupVariable(SymbolTable2.m690).crossCons(
				env.lookupVariable(SymbolTable2.m1062).crossCons(Compound.nil))), null, globals);
		}

		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame formalResult = PairFrame.nil;
			// Exactly one argument means a non-empty list with an empty tail: (x) binds m690 to x,
			// while () and (x y) both fail.
			if(exp != Compound.nil && /*check length*/exp.cdr == Compound.nil)
			{
				formalResult = formalResult.addBinding(new Binding(SymbolTable2.m690, exp.car));
				return formalResult;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable ApplySingleBinding(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolTable2.z11013).apply(
				env.lookupVariable(SymbolTable2.m662).crossCons(
				env.lookupVariable(SymbolTable2.m690).crossCons(Compound.nil)), null, globals);
		}

		/// <summary>
		/// Same shape as BindPairArguments but binds the first argument to z11051 and the second to
		/// m690, so (a b) gives z11051=a, m690=b.
		/// </summary>
		public Flowable BindReversedPair(Compound exp, Environment env, Globals globals)
		{
			Frame formalResult = PairFrame.nil;
			if(/*check length*/exp.Length() == 2)
			{
				formalResult = formalResult.addBinding(new Binding(SymbolTable2.z11051, exp.car));
				exp = exp.cdr;
				formalResult = formalResult.addBinding(new Binding(SymbolTable2.m690, exp.car));
				exp = exp.cdr;
				return formalResult;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable ApplyReversedPair(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolTable2.z11009).apply(
				env.lookupVariable(SymbolTable2.m662).crossCons(
				env.lookupVariable(SymbolTable2.z11051).crossCons(
				env.lookupVariable(SymbolTable2.m690).crossCons(Compound.nil))), null, globals);
		}

		/// <summary>
		/// Reached only for closureid 0 with no arguments, so z11005 receives just m662's value.
		/// </summary>
		public Flowable ApplyEmptyArguments(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolTable2.z11005).apply(
				env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil), null, globals);
		}

		/// <summary>
		/// The new frame is adjoined to the environment captured at construction rather than a
		/// caller's, so the Apply* lookups see what was visible where the closure was created plus
		/// the arguments.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable closureResult = null;
			Flowable formalResult = null;

			if (closureid == 3)
			{
				formalResult = BindPairArguments(args, env, globals);
			 	// getHead on the returned frame gives the Frame to adjoin; the cast is reached
			 	// only after this check rules out theEmptyStream.
			 	if (formalResult != KStream.theEmptyStream)
				closureResult = ApplyWithTwoBindings(env.adjoin((Frame)formalResult.getHead()), globals);
			}
			else
			{
				if (closureid == 2)
				{
					formalResult = BindSingleArgument(args, env, globals);
				 	if (formalResult != KStream.theEmptyStream)
					closureResult = ApplySingleBinding(env.adjoin((Frame)formalResult.getHead()), globals);
				}
				else
				{
					if (closureid == 1)
					{
						formalResult = BindReversedPair(args, env, globals);
					 	if (formalResult != KStream.theEmptyStream)
						closureResult = ApplyReversedPair(env.adjoin((Frame)formalResult.getHead()), globals);
					}
					else
					{
						if (closureid == 0)
						{
							// The zero-argument case has no Bind* method: an empty argument list
							// is matched inline and an empty PairFrame is adjoined so the call
							// takes the same shape as the other branches.
							if (args == Compound.nil)
							{
								formalResult = PairFrame.nil;
								closureResult = ApplyEmptyArguments(env.adjoin((Frame)formalResult.getHead()), globals);
							}
							else
							{
								formalResult = KStream.theEmptyStream;
							}
						}
					}
				}
			}

			// Count mismatch: if exp is z11089 the result is theEmptyStream, any other SymbolAtom
			// exp is returned unchanged, and anything else raises OutOfTheLanguageException
			// carrying exp.
			if (formalResult == KStream.theEmptyStream)
			{
				return (exp == SymbolTable2.z11089 ? KStream.theEmptyStream :
					(exp is SymbolAtom ? exp :
					 throw new OutOfTheLanguageException(exp)));
			}
			else
			{
				return closureResult;
			}
		}
#region private
		/// <summary>
		/// Selects the arity branch in apply; set only by the constructor.
		/// </summary>
		private int closureid = 0;
		public LetForm(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
#endregion
    }

    [Serializable()]
	public class OperatorConstructor: TypeConstructor
	{
		public override void execbody(Environment env, Globals globals)
		{
			// Ids 0 to 3 here correspond to the branches of LetForm.apply, each bound under its
			// own symbol.
			env.defineVariable(SymbolTable2.z11045, new LetForm (0, env, globals));
			env.defineVariable(SymbolTable2.z11049, new LetForm (1, env, globals));
			env.defineVariable(SymbolTable2.m1054, new LetForm (2, env, globals));
			env.defineVariable(SymbolTable2.m1058, new LetForm (3, env, globals));
			env.defineVariable(SymbolTable2.z11065, new m1060 (0, env, globals));
			env.defineVariable(SymbolTable2.m1070, new m1060 (1, env, globals));
			env.defineVariable(SymbolTable2.z11073, new m1060 (2, env, globals));
			env.defineVariable(SymbolTable2.m1078, new m1060 (3, env, globals));
			env.defineVariable(SymbolTable2.z11083, new m1080 (0, env, globals));
		}
		/// <summary>
		/// Binds the new constructor under functor; its own constructor has already bound it under
		/// m1090, so afterwards it is reachable by both names.
		/// </summary>
		public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals)
		{
			return env.defineVariable(functor, new OperatorConstructor(env, globals));
		}
		public OperatorConstructor(Environment e, Globals g) : base(SymbolTable2.m1088)
		{
            env = e;
            globals = g;
			type = SymbolTable2.m1090;
            // Registration is a side effect of construction, so creating an OperatorConstructor
            // adds m1090 to e.
            e.defineVariable(SymbolTable2.m1090, this);
		}

		/// <summary>
		/// Accepts exactly one argument and binds it to m662, the name the installed forms' Apply*
		/// methods look up.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals)
		{
			Frame formalResult = PairFrame.nil;
			if(exp != Compound.nil && /*check length*/exp.cdr == Compound.nil)
			{
				formalResult = formalResult.addBinding(new Binding(SymbolTable2.m662, exp.car));
				return formalResult;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
    }

    /// <summary>
    /// Two-argument forms chosen by closureid: 0 binds m774 and m690 then calls m566, and 1 binds
    /// m996 and z1997 then calls m570, each passing m662's value first.
    /// </summary>
    [Serializable()]
	public class PairingForm : ClosureAtom
    {
		public Flowable BindTwoArguments(Compound exp, Environment env, Globals globals)
		{
			Frame formalResult = PairFrame.nil;
			if(/*check length*/exp.Length() == 2)
			{
				formalResult = formalResult.addBinding(new Binding(SymbolTable2.m996, exp.car));
				exp = exp.cdr;
				formalResult = formalResult.addBinding(new Binding(SymbolTable2.z1997, exp.car));
				exp = exp.cdr;
				return formalResult;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable ApplyTwoBindings(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolTable2.m570).apply(
				env.lookupVariable(SymbolTable2.m662).crossCons(
				env.lookupVariable(SymbolTable2.m996).crossCons(
				env.lookupVariable(SymbolTable2.z1997).crossCons(Compound.nil))), null, globals);
		}

		public Flowable BindHeadAndTail(Compound exp, Environment env, Globals globals)
		{
			Frame formalResult = PairFrame.nil;
			if(/*check length*/exp.Length() == 2)
			{
				formalResult = formalResult.addBinding(new Binding(SymbolTable2.m774, exp.car));
				exp = exp.cdr;
				formalResult = formalResult.addBinding(new Binding(SymbolTable2.m690, exp.car));
				exp = exp.cdr;
				return formalResult;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// For (h t), calls m566 with m662's value, h, t in that order.
		/// </summary>
		public Flowable ApplyHeadAndTail(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolTable2.m566).apply(
				env.lookupVariable(SymbolTable2.m662).crossCons(
				env.lookupVariable(SymbolTable2.m774).crossCons(
				env.lookupVariable(SymbolTable2.m690).crossCons(Compound.nil))), null, globals);
		}

		/// <summary>
		/// Same dispatch and count-mismatch handling as LetForm.apply, with two branches instead of
		/// four.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable closureResult = null;
			Flowable formalResult = null;

			if (closureid == 1)
			{
				formalResult = BindTwoArguments(args, env, globals);
			 	if (formalResult != KStream.theEmptyStream)
				closureResult = ApplyTwoBindings(env.adjoin((Frame)formalResult.getHead()), globals);
			}
			else
			{
				if (closureid == 0)
				{
					formalResult = BindHeadAndTail(args, env, globals);
				 	if (formalResult != KStream.theEmptyStream)
					closureResult = ApplyHeadAndTail(env.adjoin((Frame)formalResult.getHead()), globals);
				}
			}

			if (formalResult == KStream.theEmptyStream)
			{
				return (exp == SymbolTable2.z11089 ? KStream.theEmptyStream :
					(exp is SymbolAtom ? exp :
					 throw new OutOfTheLanguageException(exp)));
			}
			else
			{
				return closureResult;
			}
		}
#region private
		private int closureid = 0;
		public PairingForm(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
#endregion
    }

    [Serializable()]
	public class PairConstructor: TypeConstructor
	{
		public override void execbody(Environment env, Globals globals)
		{
			// Ids 0 and 1 match the two branches of PairingForm.apply.
			env.defineVariable(SymbolTable2.z1989, new PairingForm (0, env, globals));
			env.defineVariable(SymbolTable2.m994, new PairingForm (1, env, globals));
		}
		public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals)
		{
			return env.defineVariable(functor, new PairConstructor(env, globals));
		}
		public PairConstructor(Environment e, Globals g) : base(SymbolTable2.m1000)
		{
            env = e;
            globals = g;
			type = SymbolTable2.z11091;
            // As with OperatorConstructor, construction itself binds z11091 to this instance in e.
            e.defineVariable(SymbolTable2.z11091, this);
		}

		/// <summary>
		/// Same single-argument rule as OperatorConstructor.match, binding m662.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals)
		{
			Frame formalResult = PairFrame.nil;
			if(exp != Compound.nil && /*check length*/exp.cdr == Compound.nil)
			{
				formalResult = formalResult.addBinding(new Binding(SymbolTable2.m662, exp.car));
				return formalResult;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
    }

}
