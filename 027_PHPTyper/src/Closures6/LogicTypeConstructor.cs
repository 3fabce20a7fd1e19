/*
 * Defines three closure types and a type constructor for the Kablok runtime. Each closure picks
 * one of up to four small pattern-and-body pairs, chosen by the id it was built with. A pair
 * matches the argument list (exactly one element, optionally type-checked with AMHelper.isType, or
 * exactly none), binds the argument into a one-binding frame, and runs its body in the captured
 * environment adjoined with that frame. LogicTypeConstructor.execbody creates these closures and
 * defines them under fixed symbols. Through the shared variables m2644, m2648 and m2650, one
 * closure's writes become another's reads, so execbody must define those variables before any
 * closure runs.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures6
{
	/// <summary>
	/// Closure whose behaviour depends on closureid. Cases 0 and 2 take no arguments and return
	/// m2644's value. Case 1 takes one argument of type z12677 and then calls the procedure in
	/// m2672. Case 3 takes one argument of type z12689 and stores it in m2650.
	/// </summary>
	[Serializable]
	public class  SolverAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Chooses the switch case in apply; it is set once by the constructor and never changed.
		/// </summary>
		private int closureid = 0;

		/// <summary>
		/// Matches an argument list of exactly one element whose value passes the z12689 type
		/// check. It returns a frame binding that element to z12685, or theEmptyStream on failure.
		/// For args (v) the cdr is nil, so v is checked; (v w) and () fail straight away.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			Zenletia.Kablok.Runtime.evaluator.environments.Frame  localFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// The (object) cast makes the cdr test a reference comparison with the shared nil
			// instance, not a call to any overloaded equality.
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				// A one-element list whose element fails the type check is rejected the same way
				// as a wrong argument count, by returning theEmptyStream.
				if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType( KnownSymbols.z12689, exp.car, env, globals))
					localFrame = localFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12685, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					
					return localFrame;
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for case 3: reads the argument bound to z12685 in the adjoined frame and assigns it
		/// to m2650 through setVariable. It returns whatever setVariable returns.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  AssignFromArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685));
		}

		/// <summary>
		/// Body for case 2: returns the current value of m2644. ConditionAtom case 0 writes that
		/// variable and execbody first defines it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  LookupEmptyValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			return env.lookupVariable(KnownSymbols.m2644);
		}

		/// <summary>
		/// Same shape as BindSingleArgument, but it checks the element against z12677 and binds it
		/// to z12675.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  BindOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			Zenletia.Kablok.Runtime.evaluator.environments.Frame  localFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType( KnownSymbols.z12677, exp.car, env, globals))
					localFrame = localFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12675, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					
					return localFrame;
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for case 1: looks up m2672 and applies it with an empty argument list and a null
		/// exp. The bound z12675 value is not passed along.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  ApplyProcedure(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			return env.lookupVariable(KnownSymbols.m2672).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		}

		/// <summary>
		/// Body for case 0: returns m2644's current value, the same as LookupEmptyValue.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  LookupEmptyList(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			return env.lookupVariable(KnownSymbols.m2644);
		}

		/// <summary>
		/// The environment goes to the ClosureAtom base, and every body later runs in it, adjoined
		/// with the match frame. The globals argument is not stored here.
		/// </summary>
		public  SolverAtom(int  cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals) : base(env)
		{
			this.closureid = cid;
		}

		/// <summary>
		/// Runs the case for closureid. If its pattern fails, tempFlow is left as theEmptyStream
		/// and the fallback below decides the result. If closureid is outside 0 to 3, no case runs,
		/// tempFlow stays null, the fallback is skipped and null is returned.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable  apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable  exp, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			Zenletia.Kablok.Runtime.evaluator.streams.Flowable  flowResult = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable  tempFlow = null;
			switch(closureid)
			{
				case 3:
					tempFlow = this.BindSingleArgument(args, env, globals);
					// The match frame is taken back out with getHead and adjoined to the captured
					// environment, so z12685 is visible only while the body runs.
					if(tempFlow != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						flowResult = this.AssignFromArgument(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) tempFlow.getHead())), globals);
					break;
				case 2:
					// Zero-argument pattern: only the nil compound matches, and the empty
					// PairFrame stands in as the match result so the fallback is not triggered.
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						tempFlow = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						flowResult = this.LookupEmptyValue(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) tempFlow.getHead())), globals);
					}
					else
						tempFlow = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 1:
					tempFlow = this.BindOperand(args, env, globals);
					if(tempFlow != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						flowResult = this.ApplyProcedure(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) tempFlow.getHead())), globals);
					break;
				case 0:
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						tempFlow = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						flowResult = this.LookupEmptyList(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) tempFlow.getHead())), globals);
					}
					else
						tempFlow = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
			}
			// Fallback after a failed match. If exp is the z12789 symbol, the failure stays
			// theEmptyStream. Any other symbol exp is returned unchanged as the result. Any
			// non-symbol exp throws OutOfTheLanguageException.
			if(tempFlow == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789)
					flowResult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
						flowResult = exp;
					else
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return flowResult;

		}

	}
}

namespace PHPTyper.Closures6
{
	/// <summary>
	/// Closure with four behaviours chosen by closureid. Case 0 stores one argument in m2644. Case
	/// 1 takes no arguments and returns FALSE. Case 2 takes no arguments and returns m2648. Case 3
	/// stores one argument in m2648. Cases 3 and 2 therefore act as a write/read pair over m2648.
	/// </summary>
	[Serializable]
	public class  ConditionAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Selects the case in apply; fixed at construction.
		/// </summary>
		private int closureid = 0;

		/// <summary>
		/// Matches exactly one argument of any value, since no type check is made, and binds it to
		/// m2664. Longer or empty lists give theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  BindSymbol(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			Zenletia.Kablok.Runtime.evaluator.environments.Frame  localFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
					 	localFrame = localFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2664, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
					
					return localFrame;
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for case 3: copies the value bound to m2664 into m2648 through setVariable. A later
		/// case-2 call reads that variable.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  SetVariableFromBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			return env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664));
		}

		/// <summary>
		/// Body for case 2: returns the current value of m2648. It is first set in execbody from
		/// z12649 and can be changed later by case 3.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  LookupVariableValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			return env.lookupVariable(KnownSymbols.m2648);
		}

		/// <summary>
		/// Body for case 1: always returns Globals.FALSE, whatever the environment holds.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}

		/// <summary>
		/// Matches exactly one argument of any value and binds it to z12645.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  BindValueOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			Zenletia.Kablok.Runtime.evaluator.environments.Frame  localFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
					 	localFrame = localFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12645, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
					
					return localFrame;
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for case 0: assigns the z12645 argument to m2644, the variable that SolverAtom
		/// cases 0 and 2 and ExecutionAtom read.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  SetValueVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			return env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645));
		}

		public  ConditionAtom(int  cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals) : base(env)
		{
			this.closureid = cid;
		}

		/// <summary>
		/// Same dispatch and fallback scheme as SolverAtom.apply. A pattern failure leaves tempFlow
		/// as theEmptyStream, and an unknown closureid returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable  apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable  exp, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			Zenletia.Kablok.Runtime.evaluator.streams.Flowable  flowResult = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable  tempFlow = null;
			switch(closureid)
			{
				case 3:
					tempFlow = BindSymbol(args, env, globals);
					if(tempFlow != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						flowResult = this.SetVariableFromBinding(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) tempFlow.getHead())), globals);
					break;
				case 2:
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						// Cases 1 and 2 accept only an empty argument list. Any argument makes
						// them fall through to the fallback.
						tempFlow = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						flowResult = this.LookupVariableValue(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) tempFlow.getHead())), globals);
					}
					else
						tempFlow = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 1:
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						tempFlow = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						flowResult = this.ReturnFalse(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) tempFlow.getHead())), globals);
					}
					else
						tempFlow = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 0:
					tempFlow = this.BindValueOperand(args, env, globals);
					if(tempFlow != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						flowResult = this.SetValueVariable(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) tempFlow.getHead())), globals);
					break;
			}
			// A failed match gives theEmptyStream for the z12789 symbol, or exp itself for any
			// other symbol, and throws OutOfTheLanguageException for a non-symbol exp.
			if(tempFlow == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789)
					flowResult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
						flowResult = exp;
					else
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return flowResult;

		}

	}
}

namespace PHPTyper.Closures6
{
	/// <summary>
	/// Type constructor that accepts only an empty argument list. It registers itself under z12765
	/// when built, and its execbody fills the environment with the closures and values listed
	/// below.
	/// </summary>
	[Serializable]
	public class LogicTypeConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
	{
		/// <summary>
		/// Order matters here. Each closure captures env when it is built. m2644 is defined at 258,
		/// before z12737 is applied at 273. That application runs inside execbody, after every
		/// definition above it.
		/// </summary>
		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Each closure gets the same env, so the variables they read and write (m2644, m2648,
			// m2650) resolve in this environment chain.
			env.defineVariable(KnownSymbols.z12641, new ConditionAtom(0,env, globals));
			// Binds m2648 to whatever z12649 resolves to at this moment. ConditionAtom cases 2 and
			// 3 later read and write this variable.
			env.defineVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.z12649));
			env.defineVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12651));
			env.defineVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.z12653));
			env.defineVariable(KnownSymbols.m2654, new ConditionAtom(1,env, globals));
			env.defineVariable(KnownSymbols.z12657, new ConditionAtom(2,env, globals));
			env.defineVariable(KnownSymbols.m2660, new ConditionAtom(3,env, globals));
			env.defineVariable(KnownSymbols.z12667, new SolverAtom(0,env, globals));
			env.defineVariable(KnownSymbols.m2670, new SolverAtom(1,env, globals));
			env.defineVariable(KnownSymbols.m2678, new SolverAtom(2,env, globals));
			env.defineVariable(KnownSymbols.z12681, new SolverAtom(3,env, globals));
			env.defineVariable(KnownSymbols.m2690, new PHPTyper.Closures6.AssignmentClosure2(0,env, globals));
			env.defineVariable(KnownSymbols.z12693, new PHPTyper.Closures6.AssignmentClosure2(1,env, globals));
			env.defineVariable(KnownSymbols.z12699, new PHPTyper.Closures6.AssignmentClosure2(2,env, globals));
			env.defineVariable(KnownSymbols.m2702, new PHPTyper.Closures6.AssignmentClosure2(3,env, globals));
			env.defineVariable(KnownSymbols.z12709, new PHPTyper.Closures6.RuleClosure4(0,env, globals));
			env.defineVariable(KnownSymbols.z12719, new PHPTyper.Closures6.RuleClosure4(2,env, globals));
			env.defineVariable(KnownSymbols.m2722, new PHPTyper.Closures6.RuleClosure4(3,env, globals));
			env.defineVariable(KnownSymbols.m2722, new ConditionalClosure3(0,env, globals));
			env.defineVariable(KnownSymbols.z12731, new ConditionalClosure3(1,env, globals));

			// z12735 holds the runtime's FALSE constant and z12741, at 261, holds TRUE.
			env.defineVariable(KnownSymbols.z12735, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
			// m2644 gets the result of applying m2736 to no arguments with a null exp.
			// ConditionAtom case 0 may replace it later, and several closures read it.
			env.defineVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.m2736).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals));
			env.defineVariable(KnownSymbols.z12737, new PHPTyper.Closures6.ConditionalClosure3(2,env, globals));

			env.defineVariable(KnownSymbols.z12741, Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
			env.defineVariable(KnownSymbols.m2742, new PHPTyper.Closures6.ConditionalClosure3(3,env, globals));
			env.defineVariable(KnownSymbols.m2756, new PHPTyper.Closures6.m4474(0,env, globals));
			env.defineVariable(KnownSymbols.m2766, new PHPTyper.Closures6.m4474(1,env, globals));
			env.defineVariable(KnownSymbols.m2766, new PHPTyper.Closures6.m4474(2,env, globals));
			env.defineVariable(KnownSymbols.m2766, new PHPTyper.Closures6.m4474(3,env, globals));
			env.defineVariable(KnownSymbols.m2766, new PHPTyper.Closures6.CollectClosure(0,env, globals));
			env.defineVariable(KnownSymbols.m2766, new PHPTyper.Closures6.CollectClosure(1,env, globals));
			env.defineVariable(KnownSymbols.z12819, new PHPTyper.Closures6.CollectClosure(2,env, globals));

			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil.forceAllSolutions();

			// Applies the closure defined at z12737 to a list built by crossCons of m2644's value
			// onto nil, then forces all its solutions so it runs now. Both lookups depend on the
			// definitions at 258 and 259 coming first.
			env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();

			env.defineVariable(KnownSymbols.z12839, new PHPTyper.Closures6.CollectClosure(3,env, globals));
			env.defineVariable(KnownSymbols.z12843, new PHPTyper.Closures6.MappedClosure(0,env, globals));
			env.defineVariable(KnownSymbols.z12759, new PHPTyper.Closures6.MappedClosure(1,env, globals));
			env.defineVariable(KnownSymbols.z12713, new PHPTyper.Closures6.MappedClosure(2,env, globals));
			env.defineVariable(KnownSymbols.z12713, new PHPTyper.Closures6.MappedClosure(3,env, globals));
			env.defineVariable(KnownSymbols.z12713, new PHPTyper.Closures6.ExecutingClosure3(0,env, globals));
		}

		/// <summary>
		/// Accepts only the nil compound and returns an empty frame for it. Any non-empty argument
		/// list fails with theEmptyStream.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable  match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			Zenletia.Kablok.Runtime.evaluator.environments.Frame  localFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return localFrame;
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Passes z14537 to the base, stores the environment and globals, and sets type to z12765.
		/// It then defines z12765 in the given environment as this instance, so every construction
		/// also rebinds that symbol.
		/// </summary>
		public LogicTypeConstructor (Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g)
			: base(KnownSymbols.z14537)
		{
			env = e;
			globals = g;
			type = KnownSymbols.z12765;
			e.defineVariable(KnownSymbols.z12765, this);
		}

		/// <summary>
		/// Builds a new constructor and binds it under functor, returning defineVariable's result.
		/// Because the constructor also defines z12765, one call binds two symbols to the same
		/// instance.
		/// </summary>
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypeConstructor(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.defineVariable(functor, new PHPTyper.Closures6.LogicTypeConstructor(env, globals));
		}

	}
}

namespace PHPTyper.Closures6
{
	/// <summary>
	/// Single-case closure: for one argument that passes the m2864 type check, it runs
	/// the_sexecuting on z12713 and that argument, then applies the result to a one-element list
	/// holding m2644's value.
	/// </summary>
	[Serializable]
	public class  ExecutionAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		private int closureid = 0;

		/// <summary>
		/// Matches exactly one element of type m2864 and binds it to z12761. A wrong count or
		/// failed check returns theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  BindTypeCheck(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			Zenletia.Kablok.Runtime.evaluator.environments.Frame  localFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType( KnownSymbols.m2864, exp.car, env, globals))
					localFrame = localFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					
					return localFrame;
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Gets an executable from MUtils.the_sexecuting using the z12713 symbol and the bound
		/// z12761 value. It then applies that executable to m2644's value, crossCons'ed onto nil,
		/// with a null exp.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  ExecuteProcedure(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
		}

		public  ExecutionAtom(int  cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals) : base(env)
		{
			this.closureid = cid;
		}

		/// <summary>
		/// Only closureid 0 has a case. Any other id leaves tempFlow null, skips the fallback and
		/// returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable  apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable  exp, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
 			Zenletia.Kablok.Runtime.evaluator.streams.Flowable  flowResult = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable  tempFlow = null;
			switch(closureid)
			{
				case 0:
					tempFlow = this.BindTypeCheck(args, env, globals);
					if(tempFlow != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						flowResult = this.ExecuteProcedure(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) tempFlow.getHead())), globals);
					break;
			}
			// On a failed match the result is theEmptyStream for the z12789 symbol or exp itself
			// for another symbol. A non-symbol exp throws OutOfTheLanguageException.
			if(tempFlow == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789)
					flowResult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
						flowResult = exp;
					else
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return flowResult;
		}

	}
}
