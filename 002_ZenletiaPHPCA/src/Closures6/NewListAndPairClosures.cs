/*
 * Implements rule closures and a type constructor for a stream-based evaluator, where each closure
 * matches its argument list into a frame of bindings and then runs a body in its captured
 * environment. Every closure class keeps an integer id, fixed at construction, that picks which
 * body apply runs. When the argument list fails to match, apply falls back on the same three-way
 * rule in every class. RuleTypeConstructor.execbody defines the shared variables (TSelf,
 * TypeKeyword and others) and the RuleClosure instances that read and write them, so it must run
 * before any of those closures is called. Calls whose outcome depends on a test go through
 * ifmethod, using the label pair passed to ifinternalfunction.
 */
using System;

namespace Zenletia.PHPCA.Closures6
{
	/// <summary>
	/// Closure with four bodies, chosen by closureid: id 0 fills TypeKeyword on demand, id 1 stores
	/// its one argument into TSelf, id 2 reads TSelf back, and id 3 builds a value from InitValues.
	/// </summary>
	[Serializable]
	public class RuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// RuleTypeConstructor creates instances with ids 0 to 3; no other id has a case in apply.
		/// </summary>
		private int closureid = 0;
		
		public RuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base (env)
		{
			closureid = cid;
		}
		
		/// <summary>
		/// Ids 0, 2 and 3 accept only an empty argument list and adjoin an empty frame, while id 1
		/// binds its single argument first; any body's result is returned as the closure's stream.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _returning_value = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable flow_matches = null;
			switch (closureid)
			{
				// For a zero-argument call, the empty PairFrame is adjoined so that the body gets
				// a fresh scope, just as the argument-binding case does.
				case 3:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						flow_matches = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						_returning_value = this.Rewrite(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) flow_matches.getHead()), globals);
					}
					else
						flow_matches = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 2:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						flow_matches = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						_returning_value = this.FetchPending(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) flow_matches.getHead()), globals);
					}
					else
						flow_matches = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 1:
					// For example, calling with (x) yields a frame binding Me to x, and
					// StoreSingle then runs in that frame; calling with () or (x y) yields the
					// empty stream and drops to the fallback.
					flow_matches = this.BindSingle(args, env, globals);
					if (flow_matches != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						_returning_value = this.StoreSingle(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)flow_matches.getHead()), globals);
					break;
				case 0:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						flow_matches = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						_returning_value = this.ExpandAll(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)flow_matches.getHead()), globals);
					}
					else
						flow_matches = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
			}
			// On a failed match, a CallXOperator caller gets the empty stream (no solutions), a
			// symbol caller gets that symbol back unchanged, and any other exp raises
			// OutOfTheLanguageException.
			if (flow_matches == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if (exp == WellKnownSymbols.CallXOperator)
					_returning_value = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					_returning_value = exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return _returning_value;
		}
		
		/// <summary>
		/// Applies DollarArray to two arguments built in order: the result of calling
		/// DollarUnresolved with no arguments, then SegmentLength applied to the InitValues
		/// segment. InitValues is the segment that RuleTypeConstructor.match binds, so for a match
		/// on (a b c) SegmentLength receives the segment over (a b c).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable Rewrite(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(WellKnownSymbols.DollarArray).apply(env.lookupVariable(WellKnownSymbols.DollarUnresolved).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(WellKnownSymbols.SegmentLength).apply(env.lookupVariable(WellKnownSymbols.InitValues).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Returns whatever StoreSingle last wrote into TSelf, or the nil that RegisterRuleSet put
		/// there first.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FetchPending(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(WellKnownSymbols.TSelf);
		}
		
		/// <summary>
		/// Matches exactly one argument: the list must be non-empty and its cdr nil, and then Me is
		/// bound to its car.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.Me, exp.car));
				return frame;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Copies the Me binding from the adjoined frame into TSelf, so a later FetchPending call
		/// sees it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreSingle(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.setVariable(WellKnownSymbols.TSelf, env.lookupVariable(WellKnownSymbols.Me));
		}
		
		/// <summary>
		/// Passes TypeKeyword to IsNull and flatmaps the result into ifmethod, with labels 502 and
		/// 501 as the two branches. Label 502 computes the type through CalcType and stores it, and
		/// label 501 returns the stored value, so the type is computed on demand and then kept in
		/// TypeKeyword.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandAll(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.TypeKeyword).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(502, 501, this, env, globals));
		}
		
		/// <summary>
		/// Branch bodies for ExpandAll; the labels must match the pair given to ifinternalfunction
		/// there.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _returning_value = null;
			switch (label)
			{
				case 501:
					_returning_value = env.lookupVariable(WellKnownSymbols.TypeKeyword);
					break;
				case 502:
					// CalcType is looked up at call time, so it only has to exist by the time this
					// branch runs, not when the closure is created.
					_returning_value = env.setVariable(WellKnownSymbols.TypeKeyword, env.lookupVariable(WellKnownSymbols.CalcType).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals));
					break;
			}
			return _returning_value;
		}
	}
	
	
	/// <summary>
	/// Type constructor named by DollarNewList whose body installs the variables and RuleClosure
	/// instances that those closures share through its environment.
	/// </summary>
	[Serializable]
	public class RuleTypeConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
	{
		/// <summary>
		/// Binds functor in env to a new constructor; the constructor also defines VjExpression in
		/// that same env.
		/// </summary>
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineType(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.defineVariable(functor, new Zenletia.PHPCA.Closures6.RuleTypeConstructor(env, globals));
		}
		
		/// <summary>
		/// Order matters: RegisterRuleSet must define Myself before the next statement looks it up
		/// and calls it. Each defining call's stream is forced so that the binding is in place
		/// before the next step.
		/// </summary>
		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			this.RegisterPrimary(env, globals).forceAllSolutions();
			this.RegisterRuleSet(env, globals).forceAllSolutions();
			// Calls Myself (RuleClosure id 1) with the value of Self, which stores that value into
			// TSelf through StoreSingle.
			env.lookupVariable(WellKnownSymbols.Myself).apply(env.lookupVariable(WellKnownSymbols.Self).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).forceAllSolutions();
			// CalcType is defined after GetExpType, but GetExpType's body looks it up only when it
			// runs, so the order is sufficient.
			env.defineVariable(WellKnownSymbols.CalcType, new RuleClosure(3, env, globals));
			env.defineVariable(WellKnownSymbols.CalcHandle, new DefineClosure3(0, env, globals));
			env.defineVariable(WellKnownSymbols.Trans, new DefineClosure3(1, env, globals));
			env.defineVariable(WellKnownSymbols.ToType, new DefineClosure3(2, env, globals));
		}
		
		/// <summary>
		/// Sets TSelf and MyType to nil, then defines Myself (id 1) and Clone (id 2) over the same
		/// env, so both closures operate on this TSelf.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RegisterRuleSet(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			env.defineVariable(WellKnownSymbols.TSelf, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.Myself, new RuleClosure(1, env, globals)).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.MyType, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
			return env.defineVariable(WellKnownSymbols.Clone, new RuleClosure(2, env, globals));
		}
		
		/// <summary>
		/// Starts TypeKeyword as nil so that the first GetExpType call takes the compute-and-store
		/// branch through CalcType.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RegisterPrimary(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			env.defineVariable(WellKnownSymbols.TypeKeyword, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
			return env.defineVariable(WellKnownSymbols.GetExpType, new RuleClosure(0, env, globals));
		}
		
		/// <summary>
		/// Accepts any argument list, including an empty one; the frame it returns always holds the
		/// InitValues binding and never the empty stream.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return this.AddSegmentBinding(exp, exp, frame, env, globals);
		}
		
		/// <summary>
		/// Wraps the whole argument list exp in a SegmentAtom bound to InitValues; for (a b c) the
		/// segment covers all three elements.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.InitValues, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Records env and globals for execbody, sets the constructor's type to VjExpression and
		/// defines VjExpression in e as this instance.
		/// </summary>
		public RuleTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : base (WellKnownSymbols.DollarNewList)
		{
			this.env = e;
			this.globals = g;
			this.type = WellKnownSymbols.VjExpression;
			e.defineVariable(WellKnownSymbols.VjExpression, this);
		}
	}
	
	
	/// <summary>
	/// Single-body closure (id 0) that accepts one argument of type Scope and then calls EmptyTag
	/// with no arguments.
	/// </summary>
	[Serializable]
	public class TypeCheckClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		private int closureid = 0;
		
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _returning_value = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable flow_matches = null;
			switch (closureid)
			{
				case 0:
					flow_matches = this.BindTypedArgument(args, env, globals);
					if (flow_matches != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						_returning_value = this.EvaluateRest(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)flow_matches.getHead()), globals);
					break;
			}
			if (flow_matches == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if (exp == WellKnownSymbols.CallXOperator)
					_returning_value = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					_returning_value = exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return _returning_value;
		}
		
		/// <summary>
		/// Requires exactly one argument, and AMHelper.isType must accept it as a Scope; either
		/// failure returns the empty stream so that apply takes the fallback, otherwise Sco is
		/// bound to the argument.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(WellKnownSymbols.Scope, exp.car, env, globals))
					frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.Sco, exp.car));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return frame;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Calls EmptyTag with an empty argument list and returns its stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateRest(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(WellKnownSymbols.EmptyTag).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		}
		
		public TypeCheckClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base (env)
		{
			closureid = cid;
		}
	}
	
	
	/// <summary>
	/// Closure with four bodies: ids 0 to 2 take no arguments, while id 3 binds a head and the
	/// remaining segment, then builds a value through PercentNew.
	/// </summary>
	[Serializable]
	public class MatchClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		private int closureid = 0;
		
		/// <summary>
		/// Callback for the GenericInternalFunction that id 3 creates: label 0 adjoins the frame at
		/// the head of arg and runs CollectSolutions with the Globals stored in state[0].
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = null;
			int __default_state__ = label;
			if (__default_state__ == 0)
			{
				// The adjoined environment goes through the static InternalFunction.addjoinresult,
				// which is shared by every caller, before being passed on.
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
				stream = this.CollectSolutions(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
			}
			return stream;
		}
		
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _returning_value = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable flow_matches = null;
			switch (closureid)
			{
				case 0:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						flow_matches = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						_returning_value = this.ExpandHead(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) flow_matches.getHead()), globals);
					}
					else
						flow_matches = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 1:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						flow_matches = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						_returning_value = this.ExpandTail(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) flow_matches.getHead()), globals);
					}
					else
						flow_matches = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 2:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						flow_matches = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						_returning_value = this.ApplyExecuting(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) flow_matches.getHead()), globals);
					}
					else
						flow_matches = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				// After a successful BindHead, a CallXOperator caller gets the match stream
				// flatmapped through call with label 0; any other caller gets CollectSolutions run
				// once on the first frame.
				case 3:
					flow_matches = this.BindHead(args, env, globals);
					if (flow_matches != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						
						if (exp != WellKnownSymbols.CallXOperator)
							_returning_value = this.CollectSolutions(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)flow_matches.getHead()), globals);
						else
							_returning_value = flow_matches.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { globals }));
					break;
			}
			if (flow_matches == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if (exp == WellKnownSymbols.CallXOperator)
					_returning_value = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					_returning_value = exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return _returning_value;
		}
		
		/// <summary>
		/// Needs at least one argument and binds Tl to the first; the rest becomes the Params
		/// segment. For (p q r), Tl is p and Params covers (q r); for (p), Params is the empty
		/// segment; for (), the empty stream is returned.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.Tl, exp.car));
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return this.AddSegmentFrame(exp, exp, frame, env, globals);
		}
		
		/// <summary>
		/// Binds Params to a SegmentAtom over exp, which at this point is the tail left after the
		/// head was removed.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.Params, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Builds PercentNew applied to two arguments: PercentId on a one-element list holding
		/// ObjectArrayTag, and PercentCurly over Arrow(A) and Arrow(B). A and B are read from the
		/// environment when this method runs.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectSolutions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable percent_new = env.lookupVariable(WellKnownSymbols.PercentNew);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable percent_id = env.lookupVariable(WellKnownSymbols.PercentId);
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound tag_list;
			// The one-element tag list is built on first use and stored in
			// SexpLiterals.CachedCompound5, so later calls reuse the same Compound.
			if (SexpLiterals.CachedCompound5 != null)
				tag_list = SexpLiterals.CachedCompound5;
			else
			{
				tag_list = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(SexpLiterals.ObjectArrayTag, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
				SexpLiterals.CachedCompound5 = tag_list;
			}
			return percent_new.apply(percent_id.apply(tag_list, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(env.lookupVariable(WellKnownSymbols.PercentCurly).apply(env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.A).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.B).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
		}
		
		/// <summary>
		/// Builds an executing form from CalcHandle and the current value of A through
		/// MUtils.the_sexecuting, then applies it with no arguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyExecuting(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(WellKnownSymbols.CalcHandle, env.lookupVariable(WellKnownSymbols.A)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
		}
		
		/// <summary>
		/// Calls GetType with the value of A as its only argument.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(WellKnownSymbols.GetType).apply(env.lookupVariable(WellKnownSymbols.A).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
		}
		
		/// <summary>
		/// Same pattern as RuleClosure.ExpandAll, using labels 500 and 499. If IsNull selects label
		/// 500, CalcType runs and its result is stored in TypeKeyword; label 499 returns what is
		/// already stored.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandHead(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.TypeKeyword).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(500, 499, this, env, globals));
		}
		
		/// <summary>
		/// Branch bodies for ExpandHead; labels 499 and 500 must match the pair passed to
		/// ifinternalfunction there.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _returning_value = null;
			switch (label)
			{
				case 499:
					_returning_value = env.lookupVariable(WellKnownSymbols.TypeKeyword);
					break;
				case 500:
					// Writes the computed type back into TypeKeyword, so the shared variable holds
					// the new value for later readers.
					_returning_value = env.setVariable(WellKnownSymbols.TypeKeyword, env.lookupVariable(WellKnownSymbols.CalcType).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals));
					break;
			}
			return _returning_value;
		}
		
		public MatchClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base (env)
		{
			closureid = cid;
		}
	}
}
