/*
 * Builds a no-argument type constructor and a set of closures, and fills an environment with them,
 * for the Kablok runtime. SolutionClosure and BindingClosure each choose one of four behaviours
 * from an id fixed when they are built. Their apply first matches the argument list, which gives a
 * Frame or the shared empty stream, then runs a small body in the closure's environment extended
 * by that frame. TypeDefinitionConstructor.execbody defines these closures and several plain
 * values in one environment, runs BuildTypeEnvironment in a child scope, and then applies one of
 * the closures it has just defined. Each closure keeps the environment it was built with and looks
 * variables up in it only when applied.
 */
namespace PHPTyper.Closures6
{
	/// <summary>
	/// One closure type with four behaviours. The constructor's id picks the behaviour, and apply
	/// dispatches on it.
	/// </summary>
	[System.Serializable]public class SolutionClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Matches only a one-element argument list whose element passes AMHelper.isType against
		/// KnownSymbols.z12689. Any other shape, or a failed type test, gives
		/// KStream.theEmptyStream.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Starts from the empty frame, so a successful match yields a frame holding exactly
			// one binding.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Needs exp to be non-nil with a nil cdr. For (x) the test passes, while () and (x y)
			// both fall through to the empty stream.
			if ((!ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && (ReferenceEquals(exp.cdr,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
			{
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12689,exp.car,
						env,
						globals))
					newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12685,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				// Returning the Frame itself tells apply that the match succeeded. apply then
				// reads the frame back through getHead.
				return newframe;
			}
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Runs in the environment extended by MatchSingleArgument's frame, so z12685 resolves to
		/// the matched argument, and that value is written into m2650.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable CopyResultVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.setVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12685));
		}
		/// <summary>
		/// Takes no bindings of its own. It just yields whatever m2644 holds when the closure is
		/// applied.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupResultVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
		/// <summary>
		/// Has the same shape as MatchSingleArgument, but it tests against z12677 and binds the
		/// element to z12675.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleType(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((!ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && (ReferenceEquals(exp.cdr,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
			{
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12677,exp.car,
						env,
						globals))
					newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12675,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return newframe;
			}
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Ignores the matched binding. It applies the closure held in m2672 with an empty argument
		/// list and a null expression, and returns that call's result.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyEmptyArguments(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2672).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,
				null,
				globals);
		}
		/// <summary>
		/// Does the same as LookupResultVariable and reads m2644 at call time.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupSourceVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
		/// <summary>
		/// Set once by the constructor and read only by the switch in apply.
		/// </summary>
		private   int closureid = 0;
		/// <summary>
		/// The environment goes to the base class. apply later adjoins its match frames to it.
		/// </summary>
		public  SolutionClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env)
		{
			closureid = cid;
		}
		#pragma warning disable 162
		/// <summary>
		/// Each case sets aux to the match outcome, either a Frame or theEmptyStream. The case sets
		/// result only when the match succeeds. An id outside 0–3 leaves both aux and result null,
		/// so apply returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;Zenletia.Kablok.Runtime.evaluator.streams.Flowable aux=null;
			switch(closureid)
			{
				// Id 3: bind one argument of the z12689 type, then copy it into m2650.
				case 3:aux=MatchSingleArgument(args,env,globals);if (!ReferenceEquals(aux,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						result=CopyResultVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aux.getHead()),globals);break;
				// Ids 2 and 0 accept only an empty argument list. An empty frame stands in for the
				// match result, and the body runs in a scope that adds nothing.
				case 2:if (ReferenceEquals(args,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
						{
							aux=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
							result=LookupResultVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aux.getHead()),globals);
						}
						else aux=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;break;
				// Id 1: bind one argument of the z12677 type, then call m2672 with no arguments.
				case 1:aux=MatchSingleType(args,env,globals);if (!ReferenceEquals(aux,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						result=ApplyEmptyArguments(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aux.getHead()),globals);break;
				case 0:if (ReferenceEquals(args,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
						{
							aux=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
							result=LookupSourceVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aux.getHead()),globals);
						}
						else aux=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;break;
			}
			// A failed match is resolved from exp. If exp is z12789 the result is the empty
			// stream, any other SymbolAtom comes back unchanged, and anything else, null included,
			// throws OutOfTheLanguageException.
			if (ReferenceEquals(aux,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
				if (ReferenceEquals(exp,KnownSymbols.z12789)) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
				// This return is not under the if above, so it runs on both the matched and the
				// unmatched path.
				return result;
		}
		#pragma warning restore 162
	}
	/// <summary>
	/// Has the same four-way id dispatch and the same failure handling as SolutionClosure, but its
	/// patterns carry no type test.
	/// </summary>
	[System.Serializable]public class BindingClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Accepts any one-element list and binds its element to m2664 without checking its type.
		/// Any other length gives the empty stream.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((!ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && (ReferenceEquals(exp.cdr,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
			{
				newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2664,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				return newframe;
			}
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Reads m2664 from the matched frame and assigns it to m2648. This is what id 3 does in
		/// apply.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreBoundVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.setVariable(KnownSymbols.m2648,env.lookupVariable(KnownSymbols.m2664));
		}
		/// <summary>
		/// Id 2 returns the current m2648, which is the value that id 3 last stored.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupBoundVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2648);
		}
		/// <summary>
		/// Id 1 always yields Globals.FALSE when called with no arguments.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		/// <summary>
		/// Binds the single argument to z12645 for StoreBindingValue.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((!ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && (ReferenceEquals(exp.cdr,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
			{
				newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12645,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				return newframe;
			}
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Id 0 stores the matched argument into m2644, which SolutionClosure ids 0 and 2 read
		/// back.
		/// </summary>
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreBindingValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.setVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.z12645));
		}
		/// <summary>
		/// Selects the apply case and is fixed at construction.
		/// </summary>
		private   int closureid = 0;
		public  BindingClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env)
		{
			closureid = cid;
		}
		#pragma warning disable 162
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;Zenletia.Kablok.Runtime.evaluator.streams.Flowable aux=null;
			switch(closureid)
			{
				// Id 3 is MatchPairArgument followed by StoreBoundVariable. A non-matching
				// argument list leaves aux as theEmptyStream and goes to the fallback below.
				case 3:aux=MatchPairArgument(args,env,globals);if (!ReferenceEquals(aux,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						result=StoreBoundVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aux.getHead()),globals);break;
				case 2:if (ReferenceEquals(args,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
						{
							aux=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
							result=LookupBoundVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aux.getHead()),globals);
						}
						else aux=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;break;
				// Ids 2 and 1 need an empty argument list. Otherwise aux is set to theEmptyStream
				// so the fallback handles the call.
				case 1:if (ReferenceEquals(args,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
						{
							aux=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
							result=ReturnFalse(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aux.getHead()),globals);
						}
						else aux=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;break;
				case 0:aux=MatchSingleBinding(args,env,globals);if (!ReferenceEquals(aux,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						result=StoreBindingValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aux.getHead()),globals);break;
			}
			// The fallback matches SolutionClosure's. z12789 gives the empty stream, another
			// SymbolAtom is returned unchanged, and anything else throws.
			if (ReferenceEquals(aux,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
				if (ReferenceEquals(exp,KnownSymbols.z12789)) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
				return result;
		}
		#pragma warning restore 162
	}
	/// <summary>
	/// A type constructor that accepts no arguments. Building it registers it under z12765, and
	/// execbody populates its environment.
	/// </summary>
	[System.Serializable]public class TypeDefinitionConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
	{
		/// <summary>
		/// The new instance ends up bound to two names. Its constructor first defines it as z12765,
		/// and then this method defines it under functor.
		/// </summary>
		public static  Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypeConstructor(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{ 
			return env.defineVariable(functor,new TypeDefinitionConstructor(env,globals));
		}
		/// <summary>
		/// Order matters here. The lines that copy with lookupVariable take each value as it stands
		/// at that moment, and the calls to m2736 and z12737 run as soon as they are reached.
		/// </summary>
		public  override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Every closure below receives this same env, so a closure defined early can use names
			// defined later, provided it is applied after they exist.
			env.defineVariable(KnownSymbols.z12641,new BindingClosure(0,env,globals));
			// These three lines copy the current values of z12649, z12651 and z12653 rather than
			// creating aliases to them.
			env.defineVariable(KnownSymbols.m2648,env.lookupVariable(KnownSymbols.z12649));
			env.defineVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12651));
			env.defineVariable(KnownSymbols.m2652,env.lookupVariable(KnownSymbols.z12653));
			env.defineVariable(KnownSymbols.m2654,new BindingClosure(1,env,globals));
			env.defineVariable(KnownSymbols.z12657,new BindingClosure(2,env,globals));
			env.defineVariable(KnownSymbols.m2660,new BindingClosure(3,env,globals));
			env.defineVariable(KnownSymbols.z12667,new SolutionClosure(0,env,globals));
			env.defineVariable(KnownSymbols.m2670,new SolutionClosure(1,env,globals));
			env.defineVariable(KnownSymbols.m2678,new SolutionClosure(2,env,globals));
			env.defineVariable(KnownSymbols.z12681,new SolutionClosure(3,env,globals));
			env.defineVariable(KnownSymbols.m2690,new BindingClosure3(0,env,globals));
			env.defineVariable(KnownSymbols.z12693,new BindingClosure3(1,env,globals));
			env.defineVariable(KnownSymbols.z12699,new BindingClosure3(2,env,globals));
			env.defineVariable(KnownSymbols.m2702,new BindingClosure3(3,env,globals));
			env.defineVariable(KnownSymbols.z12709,new ExecutingClosure(0,env,globals));
			env.defineVariable(KnownSymbols.z12719,new ExecutingClosure(2,env,globals));
			env.defineVariable(KnownSymbols.m2722,new ExecutingClosure(3,env,globals));
			env.defineVariable(KnownSymbols.m2722,new ConditionalClosure(0,env,globals));
			env.defineVariable(KnownSymbols.z12731,new ConditionalClosure(1,env,globals));
			// z12735 starts as FALSE here. BuildTypeEnvironment later sets it to TRUE.
			env.defineVariable(KnownSymbols.z12735,Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
			// Calls m2736 now with no arguments and a null expression and stores the result in
			// m2644. m2736 must already be resolvable from env at this point.
			env.defineVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.m2736).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,
				null,
				globals));
			env.defineVariable(KnownSymbols.z12737,new ConditionalClosure(2,env,globals));
			env.defineVariable(KnownSymbols.z12741,Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
			env.defineVariable(KnownSymbols.m2742,new ConditionalClosure(3,env,globals));
			// m2766 receives several definitions in a row. BuildTypeEnvironment later reads and
			// reassigns m2766, so it depends on where these lines leave it.
			env.defineVariable(KnownSymbols.m2756,new TypeCheckClosure(0,env,globals));
			env.defineVariable(KnownSymbols.m2766,new TypeCheckClosure(1,env,globals));
			env.defineVariable(KnownSymbols.m2766,new TypeCheckClosure(2,env,globals));
			env.defineVariable(KnownSymbols.m2766,new TypeCheckClosure(3,env,globals));
			env.defineVariable(KnownSymbols.m2766,new QueryClosure(0,env,globals));
			env.defineVariable(KnownSymbols.m2766,new QueryClosure(1,env,globals));
			env.defineVariable(KnownSymbols.z12819,new QueryClosure(2,env,globals));
			// The stream it returns is forced here, so its assignments are done before z12737 is
			// applied below.
			BuildTypeEnvironment(env,globals).forceAllSolutions();
			// Applies ConditionalClosure 2 (defined as z12737 above) to m2644's value joined onto
			// nil with crossCons. Its stream is forced as well.
			env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
				null,
				globals).forceAllSolutions();
			// These definitions come after the forced calls, so the calls above run before these
			// names are bound in env.
			env.defineVariable(KnownSymbols.z12839,new ClauseClosure2(1,env,globals));
			env.defineVariable(KnownSymbols.z12843,new ClauseClosure2(2,env,globals));
			env.defineVariable(KnownSymbols.z12759,new ClauseClosure2(3,env,globals));
			env.defineVariable(KnownSymbols.z12713,new z12849(0,env,globals));
			env.defineVariable(KnownSymbols.z12713,new z12849(1,env,globals));
			env.defineVariable(KnownSymbols.z12713,new z12849(2,env,globals));
		}
		/// <summary>
		/// Works in a child scope of the given environment. The two closures built here capture
		/// that child scope, not the outer one.
		/// </summary>
		public   Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildTypeEnvironment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Replaces the parameter with a new Environment wrapping it. The caller's reference is
			// unaffected, and names defined below go into the child.
			env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
			// Each call's stream is forced straight away, so the assignments happen in order,
			// before the next line reads anything.
			env.setVariable(KnownSymbols.z12735,Zenletia.Kablok.Runtime.evaluator.Globals.TRUE).forceAllSolutions();
			// z12823 is first bound to m2766's value as it stands now. It then receives
			// definitions of a QueryClosure and a ClauseClosure2.
			env.defineVariable(KnownSymbols.z12823,env.lookupVariable(KnownSymbols.m2766)).forceAllSolutions();
			env.defineVariable(KnownSymbols.z12823,new QueryClosure(3,env,globals)).forceAllSolutions();
			env.defineVariable(KnownSymbols.z12823,new ClauseClosure2(0,env,globals)).forceAllSolutions();
			env.setVariable(KnownSymbols.m2652,Zenletia.Kablok.Runtime.evaluator.Globals.TRUE).forceAllSolutions();
			// Assigns m2766 from z12823 in the child scope and returns that stream unforced.
			// execbody forces it.
			return env.setVariable(KnownSymbols.m2766,env.lookupVariable(KnownSymbols.z12823));
		}
		/// <summary>
		/// Accepts only the empty argument list and returns an empty frame for it. Any argument
		/// gives the empty stream.
		/// </summary>
		public override  Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return newframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Passes z12809 to the base and sets env, globals and type before the self-registration
		/// below.
		/// </summary>
		public TypeDefinitionConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e,
			Zenletia.Kablok.Runtime.evaluator.Globals g) : base(KnownSymbols.z12809)
		{
			env = e;globals = g;
			type = KnownSymbols.z12765;
			// Building an instance defines it in e as z12765, so each new instance is bound to
			// z12765 in the environment it is given.
			e.defineVariable(KnownSymbols.z12765,this);
		}
	}
}
