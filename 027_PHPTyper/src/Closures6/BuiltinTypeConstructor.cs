/*
 * Defines closure atoms that pick one of several bodies by an integer id fixed at construction,
 * and a type constructor that fills an environment with such closures and values. In each apply, a
 * matcher turns the argument list into a Frame of bindings or returns KStream.theEmptyStream. On
 * success the frame is adjoined onto the closure's captured environment and the body reads or sets
 * variables there. On failure, the exp argument decides between the empty stream, returning exp,
 * or throwing. BuiltinTypeConstructor.execbody defines names in an order that later lines rely on,
 * because some definitions read or apply values defined earlier.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;

namespace PHPTyper.Closures6
{
	
	/// <summary>
	/// Cases 1 and 3 accept exactly one type-checked argument, while cases 0 and 2 accept only an
	/// empty argument list.
	/// </summary>
	[Serializable]
	public class ListPrimitives : ClosureAtom
	{
		/// <summary>
		/// execbody passes ids 0 to 3. Any other id matches no case, so preresult stays null, the
		/// fallback is skipped because null is not the empty-stream sentinel, and apply returns
		/// null.
		/// </summary>
		private int closureid = 0;
		public ListPrimitives (int cid, Environment env, Globals globals) : base (env)
		{
			closureid = cid;
		}
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{
			Flowable ret = null;
			Flowable preresult = null;
			switch (closureid) {
			case 3 : 
				preresult = MatchFirstArgument (args, this.env, globals);
				// Matchers signal failure with the shared KStream.theEmptyStream instance, so the
				// test compares by reference.
				if (preresult != KStream.theEmptyStream) {
					// The matched frame is layered over the environment captured at construction,
					// so the body sees the new binding first and the definition-time names behind
					// it.
					ret = SetFromFirstArgument (this.env.adjoin ((Frame)preresult.getHead ()), globals);
				}
				break;
			case 2 : 
				// With no arguments to bind, an empty PairFrame stands in as the match result so
				// that this case goes through the same adjoin and fallback path as the matched
				// cases.
				if ((args == Compound.nil)) {
					preresult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					ret = LookupEmptyList (this.env.adjoin ((Frame)preresult.getHead ()), globals);
				} else
					preresult = KStream.theEmptyStream;
				break;
			case 1 : 
				preresult = MatchSecondArgument (args, this.env, globals);
				if (preresult != KStream.theEmptyStream) {
					ret = ApplyLookupResult (this.env.adjoin ((Frame)preresult.getHead ()), globals);
				}
				break;
			case 0 : 
				if ((args == Compound.nil)) {
					preresult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					ret = LookupEmptyListResult (this.env.adjoin ((Frame)preresult.getHead ()), globals);
				} else
					preresult = KStream.theEmptyStream;
				break;
			}
			// When no body matched, the z12789 symbol yields the empty stream and any other symbol
			// is returned unchanged. Anything else throws, and that includes the null exp that
			// execbody and ExecuteTypeAction pass, so a failed match in those calls raises
			// OutOfTheLanguageException.
			if (preresult == KStream.theEmptyStream) {
				if (exp == KnownSymbols.z12789) {
					ret = KStream.theEmptyStream;
				} else if (exp is SymbolAtom)
					ret = exp;
				else
					throw new OutOfTheLanguageException (exp);
			}
			return ret;
		}
		/// <summary>
		/// A one-element list (x) whose x passes AMHelper.isType for z12689 gives a frame binding
		/// z12685 to x. An empty list (), a longer list (x y), or a failed type check each give the
		/// empty stream.
		/// </summary>
		public Flowable MatchFirstArgument (Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
				if ((AMHelper.isType (KnownSymbols.z12689, exp.car, env, globals)))
					frame = frame.addBinding (new Binding (KnownSymbols.z12685, exp.car));
				else
					return KStream.theEmptyStream;
				return frame;
			} else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Copies the argument bound by MatchFirstArgument into m2650 and returns whatever
		/// setVariable returns.
		/// </summary>
		public Flowable SetFromFirstArgument (Environment env, Globals globals)
		{
			return env.setVariable (KnownSymbols.m2650, env.lookupVariable (KnownSymbols.z12685));
		}
		/// <summary>
		/// Has the same body as LookupEmptyListResult, so cases 0 and 2 both return the current
		/// value of m2644.
		/// </summary>
		public Flowable LookupEmptyList (Environment env, Globals globals)
		{
			return env.lookupVariable (KnownSymbols.m2644);
		}
		public Flowable MatchSecondArgument (Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
				if ((AMHelper.isType (KnownSymbols.z12677, exp.car, env, globals)))
					frame = frame.addBinding (new Binding (KnownSymbols.z12675, exp.car));
				else
					return KStream.theEmptyStream;
				return frame;
			} else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Applies the value of m2672 to an empty argument list with a null exp, so a mismatch
		/// inside that value cannot fall back to returning a symbol.
		/// </summary>
		public Flowable ApplyLookupResult (Environment env, Globals globals)
		{
			return env.lookupVariable (KnownSymbols.m2672).apply (Compound.nil, null, globals);
		}
		public Flowable LookupEmptyListResult (Environment env, Globals globals)
		{
			return env.lookupVariable (KnownSymbols.m2644);
		}
	}
	
	/// <summary>
	/// Cases 0 and 3 store a single untyped argument into a variable, case 2 reads m2648, and case
	/// 1 ignores the environment and returns FALSE.
	/// </summary>
	[Serializable]
	public class VariablePrimitives : ClosureAtom
	{
		private int closureid = 0;
		public VariablePrimitives (int cid, Environment env, Globals globals) : base (env)
		{
			closureid = cid;
		}
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{
			Flowable ret = null;
			Flowable preresult = null;
			switch (closureid) {
			case 3 : 
				preresult = MatchValueArgument (args, this.env, globals);
				if (preresult != KStream.theEmptyStream) {
					ret = SetValueVariable (this.env.adjoin ((Frame)preresult.getHead ()), globals);
				}
				break;
			case 2 : 
				if ((args == Compound.nil)) {
					preresult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					ret = LookupValueVariable (this.env.adjoin ((Frame)preresult.getHead ()), globals);
				} else
					preresult = KStream.theEmptyStream;
				break;
			case 1 : 
				if ((args == Compound.nil)) {
					preresult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					ret = ReturnFalse (this.env.adjoin ((Frame)preresult.getHead ()), globals);
				} else
					preresult = KStream.theEmptyStream;
				break;
			case 0 : 
				preresult = MatchNameArgument (args, this.env, globals);
				if (preresult != KStream.theEmptyStream) {
					ret = SetNameVariable (this.env.adjoin ((Frame)preresult.getHead ()), globals);
				}
				break;
			}
			if (preresult == KStream.theEmptyStream) {
				if (exp == KnownSymbols.z12789) {
					ret = KStream.theEmptyStream;
				} else if (exp is SymbolAtom)
					ret = exp;
				else
					throw new OutOfTheLanguageException (exp);
			}
			return ret;
		}
		/// <summary>
		/// Unlike the ListPrimitives matchers, this one performs no type check: any single argument
		/// is bound to m2664.
		/// </summary>
		public Flowable MatchValueArgument (Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
				frame = frame.addBinding (new Binding (KnownSymbols.m2664, exp.car));
				
				return frame;
			} else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// The variable written here, m2648, is the one LookupValueVariable reads, so case 3 sets
		/// the value that case 2 returns.
		/// </summary>
		public Flowable SetValueVariable (Environment env, Globals globals)
		{
			return env.setVariable (KnownSymbols.m2648, env.lookupVariable (KnownSymbols.m2664));
		}
		public Flowable LookupValueVariable (Environment env, Globals globals)
		{
			return env.lookupVariable (KnownSymbols.m2648);
		}
		public Flowable ReturnFalse (Environment env, Globals globals)
		{
			return Globals.FALSE;
		}
		public Flowable MatchNameArgument (Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
				frame = frame.addBinding (new Binding (KnownSymbols.z12645, exp.car));
				
				return frame;
			} else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Writes m2644, which ListPrimitives cases 0 and 2 and the execbody calls read, so calling
		/// this closure changes what those see through the same environment chain.
		/// </summary>
		public Flowable SetNameVariable (Environment env, Globals globals)
		{
			return env.setVariable (KnownSymbols.m2644, env.lookupVariable (KnownSymbols.z12645));
		}
	}
	
	/// <summary>
	/// Constructing an instance already binds it into the given environment, under z12765.
	/// </summary>
	[Serializable]
	public class BuiltinTypeConstructor : TypeConstructor
	{
		public BuiltinTypeConstructor (Environment e, Globals g) : base (KnownSymbols.z13613)
		{
			env = e;
			globals = g;
			type = KnownSymbols.z12765;
			// The instance is reachable in e before the constructor returns.
			e.defineVariable (KnownSymbols.z12765, this);
		}
		/// <summary>
		/// The new instance is bound twice: under z12765 by its constructor and under functor here.
		/// </summary>
		public static Flowable DefineConstructor (SymbolAtom functor, Environment env, Globals globals)
		{
			return env.defineVariable (functor, new BuiltinTypeConstructor (env, globals));
		}
		public override void execbody (Environment env, Globals globals)
		{
			env.defineVariable (KnownSymbols.z12641, new VariablePrimitives (0, env, globals));
			env.defineVariable (KnownSymbols.m2648, env.lookupVariable (KnownSymbols.z12649));
			env.defineVariable (KnownSymbols.m2650, env.lookupVariable (KnownSymbols.z12651));
			env.defineVariable (KnownSymbols.m2652, env.lookupVariable (KnownSymbols.z12653));
			env.defineVariable (KnownSymbols.m2654, new VariablePrimitives (1, env, globals));
			env.defineVariable (KnownSymbols.z12657, new VariablePrimitives (2, env, globals));
			env.defineVariable (KnownSymbols.m2660, new VariablePrimitives (3, env, globals));
			env.defineVariable (KnownSymbols.z12667, new ListPrimitives (0, env, globals));
			env.defineVariable (KnownSymbols.m2670, new ListPrimitives (1, env, globals));
			env.defineVariable (KnownSymbols.m2678, new ListPrimitives (2, env, globals));
			env.defineVariable (KnownSymbols.z12681, new ListPrimitives (3, env, globals));
			env.defineVariable (KnownSymbols.m2690, new SubjectAccumulatorClosure (0, env, globals));
			env.defineVariable (KnownSymbols.z12693, new SubjectAccumulatorClosure (1, env, globals));
			env.defineVariable (KnownSymbols.z12699, new SubjectAccumulatorClosure (2, env, globals));
			env.defineVariable (KnownSymbols.m2702, new SubjectAccumulatorClosure (3, env, globals));
			env.defineVariable (KnownSymbols.z12709, new ValueBindingClosure (0, env, globals));
			env.defineVariable (KnownSymbols.z12719, new ValueBindingClosure (2, env, globals));
			env.defineVariable (KnownSymbols.m2722, new ValueBindingClosure (3, env, globals));
			env.defineVariable (KnownSymbols.m2722, new ListFilterClosure (0, env, globals));
			env.defineVariable (KnownSymbols.z12731, new ListFilterClosure (1, env, globals));
			env.defineVariable (KnownSymbols.z12735, Globals.FALSE);
			// Calls m2736 with no arguments and a null exp, then stores the result as m2644 for
			// the list closures and the forced call below.
			env.defineVariable (KnownSymbols.m2644, env.lookupVariable (KnownSymbols.m2736).apply (Compound.nil, null, globals));
			env.defineVariable (KnownSymbols.z12737, new ListFilterClosure (2, env, globals));
			env.defineVariable (KnownSymbols.z12741, Globals.TRUE);
			env.defineVariable (KnownSymbols.m2742, new ListFilterClosure (3, env, globals));
			env.defineVariable (KnownSymbols.m2756, new ControlFormClosure (0, env, globals));
			env.defineVariable (KnownSymbols.m2766, new ControlFormClosure (1, env, globals));
			env.defineVariable (KnownSymbols.m2766, new ControlFormClosure (2, env, globals));
			env.defineVariable (KnownSymbols.m2766, new ControlFormClosure (3, env, globals));
			env.defineVariable (KnownSymbols.m2766, new RuleQueryClosure (0, env, globals));
			env.defineVariable (KnownSymbols.m2766, new RuleQueryClosure (1, env, globals));
			env.defineVariable (KnownSymbols.z12819, new RuleQueryClosure (2, env, globals));
			Compound.nil.forceAllSolutions ();
			// Calls the closure defined under z12737 (ListFilterClosure id 2) with an argument
			// list built by crossCons of m2644's value onto nil, then forces all solutions of the
			// result here during setup.
			env.lookupVariable (KnownSymbols.z12737).apply (env.lookupVariable (KnownSymbols.m2644).crossCons (Compound.nil), null, globals).forceAllSolutions ();
			env.defineVariable (KnownSymbols.z12839, new RuleQueryClosure (3, env, globals));
			env.defineVariable (KnownSymbols.z12843, new SolverClosure (0, env, globals));
			env.defineVariable (KnownSymbols.z12759, new SolverClosure (1, env, globals));
			env.defineVariable (KnownSymbols.z12713, new SolverClosure (2, env, globals));
			env.defineVariable (KnownSymbols.z12713, new SolverClosure (3, env, globals));
			env.defineVariable (KnownSymbols.z12713, new ExecutingClosure2 (0, env, globals));
		}
		/// <summary>
		/// Accepts only an empty argument list, giving an empty frame; any argument at all gives
		/// the empty stream.
		/// </summary>
		public override Flowable match (Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp == Compound.nil))
				return frame;
			else
				return KStream.theEmptyStream;
		}
	}
	
	/// <summary>
	/// Has a single body, id 0. Any other id leaves preresult null, and apply then returns null.
	/// </summary>
	[Serializable]
	public class TypeExecutionAtom : ClosureAtom
	{
		private int closureid = 0;
		public TypeExecutionAtom (int cid, Environment env, Globals globals) : base (env)
		{
			closureid = cid;
		}
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{
			Flowable ret = null;
			Flowable preresult = null;
			switch (closureid) {
			case 0 : 
				preresult = MatchTypeArgument (args, this.env, globals);
				if (preresult != KStream.theEmptyStream) {
					ret = ExecuteTypeAction (this.env.adjoin ((Frame)preresult.getHead ()), globals);
				}
				break;
			}
			if (preresult == KStream.theEmptyStream) {
				if (exp == KnownSymbols.z12789) {
					ret = KStream.theEmptyStream;
				} else if (exp is SymbolAtom)
					ret = exp;
				else
					throw new OutOfTheLanguageException (exp);
			}
			return ret;
		}
		/// <summary>
		/// A single argument that passes the m2864 type check is bound to z12761; anything else
		/// gives the empty stream.
		/// </summary>
		public Flowable MatchTypeArgument (Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
				if ((AMHelper.isType (KnownSymbols.m2864, exp.car, env, globals)))
					frame = frame.addBinding (new Binding (KnownSymbols.z12761, exp.car));
				else
					return KStream.theEmptyStream;
				return frame;
			} else
				return KStream.theEmptyStream;
		}
		public Flowable ExecuteTypeAction (Environment env, Globals globals)
		{
			// Passes z12713 and the matched argument to MUtils.the_sexecuting, then applies the
			// result to a one-element list built from m2644's value, again with a null exp.
			return MUtils.the_sexecuting (KnownSymbols.z12713, env.lookupVariable (KnownSymbols.z12761)).apply (env.lookupVariable (KnownSymbols.m2644).crossCons (Compound.nil), null, globals);
		}
	}
}
