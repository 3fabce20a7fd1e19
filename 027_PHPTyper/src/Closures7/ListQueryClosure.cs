/*
 * Four closure classes run the bodies of small script-level functions, each instance choosing its
 * body by the integer id given at construction. Every apply call has the same shape: check the
 * argument list against the shape the body expects, bind any single argument in a fresh frame, run
 * the body in the captured environment with that frame adjoined, and return the body's value. When
 * the arguments don't match, apply returns the empty stream if exp is CallXOperator, returns exp
 * itself if it is any other symbol, and throws OutOfTheLanguageException otherwise. The bodies
 * share state only through variables they read and set in the captured environment, such as Self,
 * Strength, Source and Context.
 */
#region DEPENDENCIES
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.expressions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.factory;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
#endregion

namespace PHPTyper.Closures7
{
#region ListQueryClosure
/// <summary>
/// Holds four bodies: id 3 copies its one argument into Args, id 2 stores its argument in Self and
/// then calls MyselfUpper, and ids 1 and 0 take no arguments and return Self.
/// </summary>
[Serializable]
public class ListQueryClosure : ClosureAtom
{
	/// <summary>
	/// Accepts exactly one argument: for (a) it returns a frame binding SymbolA to a, while for ()
	/// or (a b) it returns KStream.theEmptyStream, which apply reads as a mismatch.
	/// </summary>
	public Flowable BindHeadVariable(Compound exp,Environment env,Globals globals)
	{
		Frame r1 = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{
			r1 = r1.addBinding(new Binding(SymbolConstants.SymbolA, (Flowable)exp.car));
return r1;
		}
		else
			return KStream.theEmptyStream;
	}
	public Flowable CopyHeadVariable(Environment env,Globals globals)
	{
return env.setVariable(SymbolConstants.Args, env.lookupVariable(SymbolConstants.SymbolA));
	}
	public Flowable BindListVariable(Compound exp,Environment env,Globals globals)
	{
		Frame r1 = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{
			r1 = r1.addBinding(new Binding(SymbolConstants.Me, (Flowable)exp.car));
return r1;
		}
		else
			return KStream.theEmptyStream;
	}
	public Flowable SolveListGoal(Environment env,Globals globals)
	{
// Self is set from Me and forced first, so Self already holds the argument when MyselfUpper runs;
// the argument is then passed on as a one-element list.
env.setVariable(SymbolConstants.Self, env.lookupVariable(SymbolConstants.Me)).forceAllSolutions();
	return env.lookupVariable(SymbolConstants.MyselfUpper).apply(env.lookupVariable(SymbolConstants.Me).crossCons(Compound.nil), null, globals);
	}
	/// <summary>
	/// Returns Self, the same lookup as ReturnResultVariable below, so ids 1 and 0 give the same
	/// result.
	/// </summary>
	public Flowable ReturnSolutionVariable(Environment env,Globals globals)
	{
return env.lookupVariable(SymbolConstants.Self);
	}
	public Flowable ReturnResultVariable(Environment env,Globals globals)
	{
return env.lookupVariable(SymbolConstants.Self);
	}
	/// <summary>
	/// Chosen by the creator and never changed; an id with no case leaves t0 and tResult null, so
	/// apply returns null without reaching the mismatch branch.
	/// </summary>
	private int closureid = 0;
	public ListQueryClosure(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
	/// <summary>
	/// The switch runs a binder or an empty-argument check, then the body in this.env extended by
	/// the new frame, and keeps the binder's result in t0 for the mismatch test below.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{ 
		Flowable tResult = null;
		Flowable t0 = null;
		switch(this.closureid)
		{
			case 3:
				t0 = BindHeadVariable(args, this.env, globals);
				if(t0 != KStream.theEmptyStream)
					tResult = CopyHeadVariable(this.env.adjoin((Frame)t0.getHead()), globals);
				break;
			case 2:
				t0 = BindListVariable(args, this.env, globals);
				if(t0 != KStream.theEmptyStream)
					tResult = SolveListGoal(this.env.adjoin((Frame)t0.getHead()), globals);
				break;
			case 1:
			// Zero-argument bodies accept only Compound.nil; setting t0 to PairFrame.nil instead
			// of the empty stream keeps the mismatch branch from firing.
			if(args == Compound.nil)
				{
					t0 = PairFrame.nil; tResult = ReturnSolutionVariable(this.env.adjoin((Frame)t0.getHead()), globals);
				}
				else
					t0 = KStream.theEmptyStream;
				break;
			case 0:
			if(args == Compound.nil)
				{
					t0 = PairFrame.nil; tResult = ReturnResultVariable(this.env.adjoin((Frame)t0.getHead()), globals);
				}
				else
					t0 = KStream.theEmptyStream;
				break;
		}
		// Only argument mismatches get here; with exp = CallXOperator the caller receives an empty
		// stream rather than an error, and a symbol exp is handed back unchanged.
		if(t0 == KStream.theEmptyStream)
		{
			if(exp == SymbolConstants.CallXOperator)
				tResult = KStream.theEmptyStream;
			else	if(exp is SymbolAtom)
				tResult = exp;
			else
				throw new OutOfTheLanguageException(exp);
		}
		return tResult; 
	} 
}
#endregion ListQueryClosure

#region SolveClosure
/// <summary>
/// Holds five bodies: id 4 applies BangKeyword to Self, id 2 binds S and calls IsSomeInSegment with
/// a new id 3 closure, id 3 runs an IsSame test on Self, id 1 stores its argument in Context and
/// returns Self, and id 0 returns Context.
/// </summary>
[Serializable]
public class SolveClosure : ClosureAtom
{
	public Flowable SolveWithCons(Environment env,Globals globals)
	{
return env.lookupVariable(SymbolConstants.BangKeyword).apply(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil), null, globals);
	}
	public Flowable BindFirstTerm(Compound exp,Environment env,Globals globals)
	{
		Frame r1 = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{
			r1 = r1.addBinding(new Binding(SymbolConstants.S, (Flowable)exp.car));
return r1;
		}
		else
			return KStream.theEmptyStream;
	}
	public Flowable InvokeWithCons(Environment env,Globals globals)
	{
// The new id 3 closure captures this adjoined environment, so it can see the S binding; it is
// passed first, followed by the value of S, giving the argument list (closure S).
return env.lookupVariable(SymbolConstants.IsSomeInSegment).apply(new SolveClosure(3, env, globals).crossCons(env.lookupVariable(SymbolConstants.S).crossCons(Compound.nil)), null, globals);
	}
	public Flowable BindSecondTerm(Compound exp,Environment env,Globals globals)
	{
		Frame r1 = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{
			r1 = r1.addBinding(new Binding(SymbolConstants.X, (Flowable)exp.car));
return r1;
		}
		else
			return KStream.theEmptyStream;
	}
	public Flowable ExecuteMatchedGoal(Environment env,Globals globals)
	{
// Builds a callable from IsSame and the bound X, then applies it to the one-element list holding
// the current Self.
return MUtils.the_sexecuting(SymbolConstants.IsSame, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil), null, globals);
	}
	public Flowable BindThirdTerm(Compound exp,Environment env,Globals globals)
	{
		Frame r1 = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{
			r1 = r1.addBinding(new Binding(SymbolConstants.V, (Flowable)exp.car));
return r1;
		}
		else
			return KStream.theEmptyStream;
	}
	public Flowable StoreAndReturnQuery(Environment env,Globals globals)
	{
// Context is set and forced before Self is looked up, so the returned Self is read after the
// store.
env.setVariable(SymbolConstants.Context, env.lookupVariable(SymbolConstants.V)).forceAllSolutions();
	return env.lookupVariable(SymbolConstants.Self);
	}
	public Flowable ReturnStoredVariable(Environment env,Globals globals)
	{
return env.lookupVariable(SymbolConstants.Context);
	}
	private int closureid = 0;
	public SolveClosure(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
	/// <summary>
	/// Ids 4 and 0 take no arguments, while ids 3, 2 and 1 each need exactly one.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{ 
		Flowable tResult = null;
		Flowable t0 = null;
		switch(this.closureid)
		{
			case 3:
				t0 = BindSecondTerm(args, this.env, globals);
				if(t0 != KStream.theEmptyStream)
					tResult = ExecuteMatchedGoal(this.env.adjoin((Frame)t0.getHead()), globals);
				break;
			case 4:
			if(args == Compound.nil)
				{
					t0 = PairFrame.nil; tResult = SolveWithCons(this.env.adjoin((Frame)t0.getHead()), globals);
				}
				else
					t0 = KStream.theEmptyStream;
				break;
			case 2:
				t0 = BindFirstTerm(args, this.env, globals);
				if(t0 != KStream.theEmptyStream)
					tResult = InvokeWithCons(this.env.adjoin((Frame)t0.getHead()), globals);
				break;
			case 1:
				t0 = BindThirdTerm(args, this.env, globals);
				if(t0 != KStream.theEmptyStream)
					tResult = StoreAndReturnQuery(this.env.adjoin((Frame)t0.getHead()), globals);
				break;
			case 0:
			if(args == Compound.nil)
				{
					t0 = PairFrame.nil; tResult = ReturnStoredVariable(this.env.adjoin((Frame)t0.getHead()), globals);
				}
				else
					t0 = KStream.theEmptyStream;
				break;
		}
		if(t0 == KStream.theEmptyStream)
		{
			if(exp == SymbolConstants.CallXOperator)
				tResult = KStream.theEmptyStream;
			else	if(exp is SymbolAtom)
				tResult = exp;
			else
				throw new OutOfTheLanguageException(exp);
		}
		return tResult; 
	} 
}
#endregion SolveClosure

#region TypeCheckClosure
/// <summary>
/// Ids 3 and 1 accept one argument only when it passes the TInteger test: id 3 adds it to Strength
/// and id 1 replaces Strength with it; id 2 returns Strength and id 0 returns Self.
/// </summary>
[Serializable]
public class TypeCheckClosure : ClosureAtom
{
	public Flowable BindTypedArgument(Compound exp,Environment env,Globals globals)
	{
		Frame r1 = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{
			// A single argument that fails the TInteger test is treated like a wrong argument
			// count, so it reaches the mismatch handling in apply rather than raising an error
			// here.
			if(AMHelper.isType(SymbolConstants.TInteger, exp.car, env, globals))
				r1 = r1.addBinding(new Binding(SymbolConstants.N, (Flowable)exp.car));
			else
				return KStream.theEmptyStream;
return r1;
		}
		else
			return KStream.theEmptyStream;
	}
	public Flowable ApplyTypedGoal(Environment env,Globals globals)
	{
// Plus receives the list (Strength N), and its result becomes the new Strength; with Strength at 5
// and argument 3, Plus is called with (5 3) and its return value is stored.
return env.setVariable(SymbolConstants.Strength, env.lookupVariable(SymbolConstants.Plus).apply(env.lookupVariable(SymbolConstants.Strength).crossCons(env.lookupVariable(SymbolConstants.N).crossCons(Compound.nil)), null, globals));
	}
	public Flowable ReturnTypedVariable(Environment env,Globals globals)
	{
return env.lookupVariable(SymbolConstants.Strength);
	}
	public Flowable BindTypeCheckedArgument(Compound exp,Environment env,Globals globals)
	{
		Frame r1 = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{
			if(AMHelper.isType(SymbolConstants.TInteger, exp.car, env, globals))
				r1 = r1.addBinding(new Binding(SymbolConstants.N, (Flowable)exp.car));
			else
				return KStream.theEmptyStream;
return r1;
		}
		else
			return KStream.theEmptyStream;
	}
	public Flowable StoreTypedArgument(Environment env,Globals globals)
	{
// Unlike ApplyTypedGoal, this overwrites Strength with N without reading the old value.
return env.setVariable(SymbolConstants.Strength, env.lookupVariable(SymbolConstants.N));
	}
	public Flowable ReturnQueryVariable(Environment env,Globals globals)
	{
return env.lookupVariable(SymbolConstants.Self);
	}
	private int closureid = 0;
	public TypeCheckClosure(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{ 
		Flowable tResult = null;
		Flowable t0 = null;
		switch(this.closureid)
		{
			case 3:
				t0 = BindTypedArgument(args, this.env, globals);
				if(t0 != KStream.theEmptyStream)
					tResult = ApplyTypedGoal(this.env.adjoin((Frame)t0.getHead()), globals);
				break;
			case 2:
			if(args == Compound.nil)
				{
					t0 = PairFrame.nil; tResult = ReturnTypedVariable(this.env.adjoin((Frame)t0.getHead()), globals);
				}
				else
					t0 = KStream.theEmptyStream;
				break;
			case 1:
				t0 = BindTypeCheckedArgument(args, this.env, globals);
				if(t0 != KStream.theEmptyStream)
					tResult = StoreTypedArgument(this.env.adjoin((Frame)t0.getHead()), globals);
				break;
			case 0:
			if(args == Compound.nil)
				{
					t0 = PairFrame.nil; tResult = ReturnQueryVariable(this.env.adjoin((Frame)t0.getHead()), globals);
				}
				else
					t0 = KStream.theEmptyStream;
				break;
		}
		if(t0 == KStream.theEmptyStream)
		{
			if(exp == SymbolConstants.CallXOperator)
				tResult = KStream.theEmptyStream;
			else	if(exp is SymbolAtom)
				tResult = exp;
			else
				throw new OutOfTheLanguageException(exp);
		}
		return tResult; 
	} 
}
#endregion TypeCheckClosure

#region AssertClosure
/// <summary>
/// Ids 3 and 2 set and read Source, id 1 returns Globals.FALSE, and id 0 stores its single argument
/// in Self; ids 2 and 1 take no arguments.
/// </summary>
[Serializable]
public class AssertClosure : ClosureAtom
{
	public Flowable BindSingleVariable(Compound exp,Environment env,Globals globals)
	{
		Frame r1 = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{
			// The argument is bound as NewSource, not Source, so StoreSingleVariable can copy it
			// into the Source variable already in the captured environment.
			r1 = r1.addBinding(new Binding(SymbolConstants.NewSource, (Flowable)exp.car));
return r1;
		}
		else
			return KStream.theEmptyStream;
	}
	public Flowable StoreSingleVariable(Environment env,Globals globals)
	{
return env.setVariable(SymbolConstants.Source, env.lookupVariable(SymbolConstants.NewSource));
	}
	public Flowable ReturnSingleVariable(Environment env,Globals globals)
	{
return env.lookupVariable(SymbolConstants.Source);
	}
	public Flowable ReturnFalse(Environment env,Globals globals)
	{
// Ignores the environment and returns the shared Globals.FALSE value; apply reaches it only with
// an empty argument list.
return Globals.FALSE;
	}
	public Flowable BindNamedVariable(Compound exp,Environment env,Globals globals)
	{
		Frame r1 = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{
			r1 = r1.addBinding(new Binding(SymbolConstants.Me, (Flowable)exp.car));
return r1;
		}
		else
			return KStream.theEmptyStream;
	}
	public Flowable StoreNamedVariable(Environment env,Globals globals)
	{
// Setting Self in the captured environment makes the new value visible to the other closures built
// on that environment that read Self.
return env.setVariable(SymbolConstants.Self, env.lookupVariable(SymbolConstants.Me));
	}
	private int closureid = 0;
	public AssertClosure(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{ 
		Flowable tResult = null;
		Flowable t0 = null;
		switch(this.closureid)
		{
			case 3:
				t0 = BindSingleVariable(args, this.env, globals);
				if(t0 != KStream.theEmptyStream)
					tResult = StoreSingleVariable(this.env.adjoin((Frame)t0.getHead()), globals);
				break;
			case 2:
			if(args == Compound.nil)
				{
					t0 = PairFrame.nil; tResult = ReturnSingleVariable(this.env.adjoin((Frame)t0.getHead()), globals);
				}
				else
					t0 = KStream.theEmptyStream;
				break;
			case 1:
			if(args == Compound.nil)
				{
					t0 = PairFrame.nil; tResult = ReturnFalse(this.env.adjoin((Frame)t0.getHead()), globals);
				}
				else
					t0 = KStream.theEmptyStream;
				break;
			case 0:
				t0 = BindNamedVariable(args, this.env, globals);
				if(t0 != KStream.theEmptyStream)
					tResult = StoreNamedVariable(this.env.adjoin((Frame)t0.getHead()), globals);
				break;
		}
		if(t0 == KStream.theEmptyStream)
		{
			if(exp == SymbolConstants.CallXOperator)
				tResult = KStream.theEmptyStream;
			else	if(exp is SymbolAtom)
				tResult = exp;
			else
				throw new OutOfTheLanguageException(exp);
		}
		return tResult; 
	} 
}
#endregion AssertClosure
}
