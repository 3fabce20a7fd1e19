/*
 * Implements three closure types for the Kablok runtime; each instance runs the one numbered
 * clause that its closureid picks. Each clause first matches its argument list, producing either a
 * one-binding frame or KStream.theEmptyStream. On a match it runs a body method in the base
 * class's env extended with that frame. The bodies pass data through variables looked up and set
 * by KnownSymbols names, mainly m2644, m2650 and m2652, not through fields. RecursiveTypeRule's
 * clause 0 builds a fresh clause-1 instance over its own extended environment, and
 * ExpressionTypeRule2's clause 3 chains two ifinternalfunction stages that call back into its
 * ifmethod.
 */
using System;

using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;



namespace PHPTyper.Closures6 
{ 
	/// <summary>
	/// Closure with four clauses, 0 to 3, chosen by closureid in apply; clauses 0 and 1 share the
	/// same argument test but return different results, clause 2 records its argument in m2644
	/// before a call, and clause 3 delegates to the label-driven ifmethod.
	/// </summary>
	[Serializable]
	public class ExpressionTypeRule2:ClosureAtom
	{
		/// <summary>
		/// Callback entry for the ifinternalfunction objects built in ResolveDeferredType, which
		/// pass labels 265 to 268 here; each label evaluates one expression in the given env, and
		/// any other label leaves the result null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable __globalexpression__ = null;
			
			switch(label)
			{
			// Yields the value bound to m2614 itself, the argument that ExtractTypedArgument bound
			// for clause 3.
			case 267:
				{
					__globalexpression__ = env.lookupVariable(KnownSymbols.m2614);
					break;
				}
			// Calls m2746 with a four-element list: z12747 applied to (m2614), the atom
			// TypeLabels.m2748, z12749 applied to (m2650), then TypeLabels.m2750; the inner calls
			// are evaluated first because they build the argument list.
			case 268:
				{
					__globalexpression__ = env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TypeLabels.m2748).crossCons(env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TypeLabels.m2750).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals);
					break;
				}
			case 265:
				{
					__globalexpression__ = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				}
			// Calls z12751 with the two-element list (m2650, z12651), both read from env at call
			// time.
			case 266:
				{
					__globalexpression__ = env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
					break;
				}
			}
			
			// Null when the label is none of 265 to 268.
			return __globalexpression__;
		}
		
		/// <summary>
		/// Pattern for clause 3: exactly one argument, which must pass AMHelper.isType against
		/// z12755; on success it is bound to m2614 in a fresh frame. Zero arguments, two or more,
		/// or a failed type test all give KStream.theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtractTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame __globalexpression__ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				// A failed type test returns before any binding is added, so callers see either a
				// full frame or the empty stream, never a partial one.
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals))
					__globalexpression__ = __globalexpression__.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, exp.car));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return __globalexpression__;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Starts from the value of z12741 and threads it through two flatmap stages in order: the
		/// first carries labels 266 and 265, the second 268 and 267, and both hold this closure and
		/// env so they reach ifmethod in the same environment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveDeferredType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.z12741).flatmap(new ifinternalfunction(266, 265, this, env, globals)).flatmap(new ifinternalfunction(268, 267, this, env, globals));
		}
		
		/// <summary>
		/// Pattern for clause 2: exactly one argument of any kind, bound to z12645; the empty list
		/// or two or more arguments give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame __globalexpression__ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				__globalexpression__ = __globalexpression__.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12645, exp.car));
				return __globalexpression__;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Body of clause 2: copies the operand into m2644, then calls z12641 on a one-element list
		/// holding that same operand.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateOperandRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// The assignment runs before the call on the next line, so m2644 already holds the
			// operand while z12641 runs; the stream from setVariable is forced and its value
			// discarded.
			env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Pattern for clause 1: one argument that must pass isType against m2730; it binds
		/// nothing, so a match yields the empty PairFrame, which still differs from
		/// KStream.theEmptyStream and so counts as a match in apply.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckNotType(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame __globalexpression__ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)) 
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return __globalexpression__;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Body of clause 1: the matched argument is ignored and Globals.FALSE is returned.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		
		/// <summary>
		/// Pattern for clause 0, with the same test as CheckNotType: one argument that passes
		/// isType against m2730, and no bindings.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNonType(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame __globalexpression__ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)) 
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return __globalexpression__;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Body of clause 0: returns whatever m2644 holds at call time, for example a value last
		/// stored there by clause 2.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnCurrentValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
		/// <summary>
		/// Selects which clause apply runs; it is set once in the constructor.
		/// </summary>
		private int closureid = 0;
		
		/// <summary>
		/// The env is handed to the base class and is the one that every clause body later extends;
		/// the globals parameter is not stored.
		/// </summary>
		public ExpressionTypeRule2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
		{
			closureid = cid;
		}
		
		/// <summary>
		/// Runs the clause chosen by closureid: a pattern method builds a frame from args, and only
		/// when that frame is not KStream.theEmptyStream is its head adjoined to env and the body
		/// run.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable __globalexpression__ = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable __holder__=null;
			switch(closureid)
			{
			// For example, a one-element args list whose element passes the z12755 test gives a
			// frame binding m2614 to it; ResolveDeferredType then runs with m2614 visible to
			// ifmethod's labels 267 and 268.
			case 3:
				__holder__ = ExtractTypedArgument(args, env, globals);
				if(__holder__ != KStream.theEmptyStream)
					__globalexpression__ = ResolveDeferredType(env.adjoin(__holder__.getHead()), globals);
				break;
			
			case 2:
				__holder__ = BindOperand(args, env, globals);
				if(__holder__ != KStream.theEmptyStream)
					__globalexpression__ = EvaluateOperandRule(env.adjoin(__holder__.getHead()), globals);
				break;
			
			case 1:
				__holder__ = CheckNotType(args, env, globals);
				if(__holder__ != KStream.theEmptyStream)
					__globalexpression__ = ReturnFalse(env.adjoin(__holder__.getHead()), globals);
				break;
			
			case 0:
				__holder__ = MatchNonType(args, env, globals);
				if(__holder__ != KStream.theEmptyStream)
					__globalexpression__ = ReturnCurrentValue(env.adjoin(__holder__.getHead()), globals);
				break;
			}
			// No-match handling: if exp is z12789 the result is the empty stream; any other symbol
			// atom is returned as is; anything else raises OutOfTheLanguageException.
			if (__holder__ == KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789)
					__globalexpression__=KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
						__globalexpression__=exp;
					else
						throw new OutOfTheLanguageException(exp);
			// If closureid is outside 0 to 3, __holder__ stays null, the no-match branch is
			// skipped, and null is returned.
			return __globalexpression__;
		}
	}
	
	/// <summary>
	/// Closure with four clauses; clause 0 creates a clause-1 instance of this same class over its
	/// extended environment, and clauses 2 and 3 take no arguments.
	/// </summary>
	[Serializable]
	public class RecursiveTypeRule:ClosureAtom
	{
		/// <summary>
		/// Clauses 2 and 3 have identical bodies: each returns the current value of m2644.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadAccumulator(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadStateValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
		
		/// <summary>
		/// Pattern for clause 0: exactly one argument, bound to m2614.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindVariable(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame __globalexpression__ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				__globalexpression__ = __globalexpression__.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, exp.car));
				return __globalexpression__;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Builds a new RecursiveTypeRule fixed at clause 1 over the current env, which includes
		/// the m2614 binding, and calls z12711 on the list (that closure, m2614's value).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandRecursiveCall(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.z12711).apply(new RecursiveTypeRule(1, env, globals).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
		}
		
		/// <summary>
		/// Pattern for clause 1: exactly one argument, bound to m2714.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRecursiveName(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame __globalexpression__ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				__globalexpression__ = __globalexpression__.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2714, exp.car));
				return __globalexpression__;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Passes z12713 and the value of m2714 to MUtils.the_sexecuting and applies the callable
		/// it returns to a one-element list holding m2644's current value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InvokeRecursiveBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
		}
		private int closureid = 0;
		
		public RecursiveTypeRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
		{
			closureid = cid;
		}
		
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable __globalexpression__ = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable __holder__=null;
			switch(closureid)
			{
			// Clause 1 is the one built by ExpandRecursiveCall, so its env still carries the m2614
			// binding from the clause-0 call that created it.
			case 1:
				__holder__ = BindRecursiveName(args, env, globals);
				if(__holder__ != KStream.theEmptyStream)
					__globalexpression__ = InvokeRecursiveBody(env.adjoin(__holder__.getHead()), globals);
				break;
			
			case 3:
				// Zero-argument clause: an empty args list matches. __holder__ is set to the empty
				// PairFrame so the no-match test below does not fire; any argument leaves the
				// empty stream and falls through to that test.
				if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					__holder__=PairFrame.nil;
					__globalexpression__ = ReadAccumulator(env.adjoin(__holder__.getHead()), globals);
				}
				else
					__holder__ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			
			case 2:
				if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					__holder__=PairFrame.nil;
					__globalexpression__ = ReadStateValue(env.adjoin(__holder__.getHead()), globals);
				}
				else
					__holder__ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			
			// Clause 0 binds the single argument and hands off to z12711 with a new clause-1
			// closure.
			case 0:
				__holder__ = BindVariable(args, env, globals);
				if(__holder__ != KStream.theEmptyStream)
					__globalexpression__ = ExpandRecursiveCall(env.adjoin(__holder__.getHead()), globals);
				break;
			}
			// Same no-match rule as in ExpressionTypeRule2: z12789 gives the empty stream, other
			// symbol atoms are returned unchanged, and any other exp throws.
			if (__holder__ == KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789)
					__globalexpression__=KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
						__globalexpression__=exp;
					else
						throw new OutOfTheLanguageException(exp);
			return __globalexpression__;
		}
	}
	
	/// <summary>
	/// Closure with four clauses that manage two variables: clause 3 stores into m2652, clause 2
	/// reads it back, clause 1 extends m2650, and clause 0 reads it.
	/// </summary>
	[Serializable]
	public class DefinitionTypeRule:ClosureAtom
	{
		/// <summary>
		/// Pattern for clause 3: exactly one argument, bound to m2706.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindDefinitionName(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame __globalexpression__ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				__globalexpression__ = __globalexpression__.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2706, exp.car));
				return __globalexpression__;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Copies the bound argument into m2652 and forces that assignment before returning m2644's
		/// value; the returned value is m2644, not the stored one.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CommitDefinition(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2644);
		}
		
		/// <summary>
		/// Body of zero-argument clause 2: returns m2652, which holds whatever clause 3 last stored
		/// there.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadDefinedValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2652);
		}
		
		/// <summary>
		/// Pattern for clause 1: one argument that must pass isType against z12689; it is bound to
		/// z12685, and otherwise the empty stream is returned with no binding.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame __globalexpression__ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))
					__globalexpression__ = __globalexpression__.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12685, exp.car));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return __globalexpression__;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Calls z12695 with the list (current m2650, new operand) and stores the result back into
		/// m2650; the stream returned by setVariable is the clause result and is not forced here.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AppendOperand(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals));
		}
		
		/// <summary>
		/// Body of zero-argument clause 0: returns m2650, the same name that ExpressionTypeRule2's
		/// labels 266 and 268 read.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadOperandList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2650);
		}
		private int closureid = 0;
		
		public DefinitionTypeRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
		{
			closureid = cid;
		}
		
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable __globalexpression__ = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable __holder__=null;
			switch(closureid)
			{
			// A one-argument call stores its argument through m2706 into m2652; for example, after
			// clause 3 receives x, clause 2 called with no arguments returns x.
			case 3:
				__holder__ = BindDefinitionName(args, env, globals);
				if(__holder__ != KStream.theEmptyStream)
					__globalexpression__ = CommitDefinition(env.adjoin(__holder__.getHead()), globals);
				break;
			
			case 2:
				// The empty PairFrame stands in for a successful zero-argument match so the
				// fallback below is skipped.
				if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					__holder__=PairFrame.nil;
					__globalexpression__ = ReadDefinedValue(env.adjoin(__holder__.getHead()), globals);
				}
				else
					__holder__ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			
			case 0:
				if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					__holder__=PairFrame.nil;
					__globalexpression__ = ReadOperandList(env.adjoin(__holder__.getHead()), globals);
				}
				else
					__holder__ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			
			// Clause 1 appends only operands that pass the z12689 type test; others take the
			// no-match path below.
			case 1:
				__holder__ = BindTypedOperand(args, env, globals);
				if(__holder__ != KStream.theEmptyStream)
					__globalexpression__ = AppendOperand(env.adjoin(__holder__.getHead()), globals);
				break;
			}
			// As in the other closures, a failed match resolves through exp: the empty stream for
			// z12789, the symbol itself for other symbol atoms, and otherwise an
			// OutOfTheLanguageException.
			if (__holder__ == KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789)
					__globalexpression__=KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
						__globalexpression__=exp;
					else
						throw new OutOfTheLanguageException(exp);
			return __globalexpression__;
		}
	}
}
