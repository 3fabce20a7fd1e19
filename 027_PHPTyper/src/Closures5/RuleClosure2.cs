/*
 * Implements five related rules of one closure class, chosen by the id given to the constructor.
 * apply runs a binder that checks the argument list's shape and builds a frame, then runs the
 * matching body in the closure's environment adjoined with that frame. A failed match yields the
 * empty stream; apply then returns the empty stream, returns the symbol exp unchanged, or throws,
 * depending on exp. Rules 3 and 4 work as a pair: rule 3 defines a Result variable and applies
 * MapHash with a fresh rule-4 closure, and each rule-4 call reassigns that variable. Rules 0, 1
 * and 2 share a G, F, Z prefix and differ by arity: three arguments give Z, four give F(X), five
 * or more combine F(X) with a PackSegment call on the rest.
 */
namespace PHPTyper.Closures5
{
using System;
using PHPTyper.Closures5;
using Zenletia.Kablok.Runtime.evaluator.streams;

	/// <summary>
	/// Marked serializable; closureid is the only field this class adds, while the captured
	/// environment is passed to and read from the base class.
	/// </summary>
	[Serializable]
	public class RuleClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Rule 3 binder: succeeds only for exactly one argument, bound to T. An empty list fails
		/// the first test and two or more arguments fail the cdr test, both returning the empty
		/// stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.TSymbol, (Flowable)exp.car));
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Rule 3 body. Defines Result in this adjoined environment as Segment applied to no
		/// arguments, then applies MapHash to a new rule-4 closure and T. That closure captures
		/// this same environment, so its setVariable calls reassign the Result defined here, which
		/// is why the definition must come first. Both calls are forced with forceAllSolutions, and
		/// Result is looked up only afterwards.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectResults(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TyperSymbols.ResultSymbol, env.lookupVariable(TyperSymbols.SegmentSymbol).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals))).forceAllSolutions();
			env.lookupVariable(TyperSymbols.MapHash).apply(new RuleClosure2(4, env, globals).crossCons(env.lookupVariable(TyperSymbols.TSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.ResultSymbol);
		}

		/// <summary>
		/// Rule 4 binder: exactly two arguments, bound to X and Y in order; any other length,
		/// including zero, returns the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPair(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.XSymbol, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.YSymbol, (Flowable)exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Rule 4 body: wraps ListStar of X and Y in Segment, passes that and the current Result to
		/// AppendSegment, and stores the outcome back in Result. If MapHash calls it with (a, b)
		/// and then (c, d), Result becomes AppendSegment(Segment(ListStar(c, d)),
		/// AppendSegment(Segment(ListStar(a, b)), initial)).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ComputeResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		=> env.setVariable(TyperSymbols.ResultSymbol, env.lookupVariable(TyperSymbols.AppendSegment).apply(env.lookupVariable(TyperSymbols.SegmentSymbol).apply(env.lookupVariable(TyperSymbols.ListStar).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(env.lookupVariable(TyperSymbols.YSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.ResultSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));

		/// <summary>
		/// Rule 2 binder: exactly three arguments, bound to G, F and Z in that order.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTriple(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp.Length() == 3)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.GSymbol, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.FSymbol, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ZSymbol, (Flowable)exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Rule 2 body: returns Z as is; G and F are bound but not read.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetThirdArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		=> env.lookupVariable(TyperSymbols.ZSymbol);

		/// <summary>
		/// Rule 1 binder: exactly four arguments, bound to G, F, Z and X, so the first three names
		/// line up by position with rules 0 and 2.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindQuad(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp.Length() == 4)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.GSymbol, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.FSymbol, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ZSymbol, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.XSymbol, (Flowable)exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Rule 1 body: applies F to the one-element list (X); G and Z are not read.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyToFirst(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		=> env.lookupVariable(TyperSymbols.FSymbol).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);

		/// <summary>
		/// Rule 0 binder: needs at least five arguments. Each of the first five is tested before it
		/// is taken, so a shorter list returns the empty stream at the first missing one. Whatever
		/// remains after G, F, Z, X and Y goes to AddSegmentBinding; for (g f z x y a b) that is (a
		/// b), and exactly five arguments leave the empty list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindLeadingArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.GSymbol, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.FSymbol, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ZSymbol, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.XSymbol, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.YSymbol, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return AddSegmentBinding(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Adds S, bound to a SegmentAtom over the remaining arguments and nil, to the frame and
		/// returns that frame as the match result. The iseg, env and globals parameters are not
		/// read.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		=> cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.SSymbol, (Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));

		/// <summary>
		/// Rule 0 body: computes G(F(X), PackSegment(G, F, Z, Y, S)). X is left out of the inner
		/// call because it is consumed by F(X). S is attached with crossAppend where every other
		/// argument uses crossCons.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildAppendResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		=> env.lookupVariable(TyperSymbols.GSymbol).apply(env.lookupVariable(TyperSymbols.FSymbol).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.PackSegment).apply(env.lookupVariable(TyperSymbols.GSymbol).crossCons(env.lookupVariable(TyperSymbols.FSymbol).crossCons(env.lookupVariable(TyperSymbols.ZSymbol).crossCons(env.lookupVariable(TyperSymbols.YSymbol).crossCons(env.lookupVariable(TyperSymbols.SSymbol).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);

		/// <summary>
		/// Continuation for the flatmap in rule 0. For label 0 it adjoins the frame at the head of
		/// arg to the closure's environment, stores that environment in the static
		/// InternalFunction.addjoinresult, and evaluates the rule 0 body there with the Globals
		/// taken from state[0]. Any other label returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			if (label == 0)
			{
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
				result = BuildAppendResult(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
			}
			return result;
		}

		/// <summary>
		/// The id picks which rule apply runs; globals is accepted but not stored.
		/// </summary>
		public RuleClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			: base(env)
		{
			this.closureid = cid;
		}
		/// <summary>
		/// Rule selector read by apply. Ids 0 to 4 have cases; any other id leaves both args_ok and
		/// result null, so apply returns null.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// Runs the binder for this closure's rule on args. When the binder does not return the
		/// empty stream, it evaluates the body in this.env adjoined with the head of the returned
		/// frame.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable args_ok = null;
			switch(closureid)
			{
				case 4:
					args_ok = BindPair(args, this.env, globals);
					if (args_ok != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						result = ComputeResult(this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args_ok.getHead()), globals);
					break;
				case 3:
					args_ok = MatchSingleArgument(args, this.env, globals);
					if (args_ok != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						result = CollectResults(this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args_ok.getHead()), globals);
					break;
				case 2:
					args_ok = BindTriple(args, this.env, globals);
					if (args_ok != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						result = GetThirdArgument(this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args_ok.getHead()), globals);
					break;
				case 1:
					args_ok = BindQuad(args, this.env, globals);
					if (args_ok != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						result = ApplyToFirst(this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args_ok.getHead()), globals);
					break;
				case 0:
					args_ok = BindLeadingArguments(args, this.env, globals);
					// When exp is the CallXOperator symbol, the rule 0 body runs through flatmap
					// instead of directly. The flatmap gets this closure, label 0 and the globals,
					// which match the parameters of call.
					if (args_ok != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if (exp == TyperSymbols.CallXOperator)
							result = args_ok.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { globals }));
						else
							result = BuildAppendResult(this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args_ok.getHead()), globals);
					break;
			}
			// Failed match: under CallXOperator the result is the empty stream, a symbol exp is
			// returned unchanged, and any other exp raises OutOfTheLanguageException.
			if (args_ok == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				if (exp == TyperSymbols.CallXOperator)
					result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					result = exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}
			return result;
		}
	}
}
