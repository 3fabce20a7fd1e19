/*
 * Implements four compiled closure bodies for the Kablok evaluator, and the id given to the
 * constructor chooses which one apply runs. Each body first pattern-matches the argument list into
 * a Frame of bindings. It then runs in the closure environment adjoined with that frame, calling
 * functions looked up by symbol. When matching yields the empty stream, apply falls back to the
 * exp argument, as described at its fallback step. Deferred work re-enters the object through call
 * and ifmethod by integer label, with environment and globals carried in a state array.
 */
namespace PHPTyper.Closures2
{
	using System;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.utils;
	[Serializable]
	public class LogicClosure:ClosureAtom
	{
	
	    /// <summary>
	    /// Dispatch target for the two ifinternalfunction stages built in RunLoopUntilStable: 167
	    /// and 168 give the TRUE and FALSE constants, 169 calls m1864 with no arguments, and 170
	    /// runs one RunIterationStep. Any other label returns null.
	    /// </summary>
	    public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			var result = ((Flowable)null);
			switch (label)
			{
case 169: result = 
    env.lookupVariable(TyperSymbols.m1864).apply(((Compound)(Compound.nil)),((Flowable)null),globals);
	break;
case 170: result = 
    RunIterationStep(env,globals);
	break;
case 167: result = 
    Globals.TRUE;
	break;
case 168: result = 
    Globals.FALSE;
	break;
			}
			return result;
		}
	
	    /// <summary>
	    /// Matches a list of exactly one element, such as (x), that also passes AMHelper.isType
	    /// against z11635, and binds z11575 to that element. An empty list, a longer list or a
	    /// failed type check gives the empty stream, so apply takes its fallback.
	    /// </summary>
	    public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			{
	if (((object)(exp)!= (object)(Compound.nil)) && ((object)(exp.cdr)== (object)(Compound.nil))) {
			
				if (AMHelper.isType(TyperSymbols.z11635,((Sexp)exp.car),env,globals)) frame = frame.addBinding(new Binding(TyperSymbols.z11575,((Flowable)exp.car))); else return KStream.theEmptyStream;
				return frame;
			} else return KStream.theEmptyStream;
	}
		}
	    /// <summary>
	    /// Body of closure 3: stores in m1872 the fully forced result of m1766 applied to z11575,
	    /// then returns m1742 applied to the two-element list of z11575 and m1872.
	    /// </summary>
	    public Flowable CollectAllSolutions(Environment env, Globals globals)
		{
			env.setVariable(TyperSymbols.m1872, env.lookupVariable(TyperSymbols.m1766).apply(((env.lookupVariable(TyperSymbols.z11575)).crossCons(((Flowable)(((Flowable)(Compound.nil))))))
					,(Flowable)null,globals)).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.m1742).apply(((env.lookupVariable(TyperSymbols.z11575)).crossCons(((env.lookupVariable(TyperSymbols.m1872)).crossCons(((Flowable)(((Flowable)(Compound.nil))))))))
					,(Flowable)null,globals);
		}
	    /// <summary>
	    /// Matching for body 2 cannot fail: the whole argument list, empty or not, becomes one
	    /// segment binding.
	    /// </summary>
	    public Flowable StartMatch(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			return AddSegmentBinding(exp,exp,frame,env,globals);
		}
	    /// <summary>
	    /// Binds m1856 to a SegmentAtom running from exp to the end of the list; iseg is not read.
	    /// </summary>
	    public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{{cframe = cframe.addBinding(new Binding(TyperSymbols.m1856, ((Flowable)new SegmentAtom(exp,((Compound)Compound.nil)))));return cframe;}
		}
	    /// <summary>
	    /// Forces every solution of the loop so its effects happen now, then returns z11639 looked
	    /// up in this method's own env, not in the loop scopes.
	    /// </summary>
	    public Flowable RunBody(Environment env, Globals globals)
		{
			DefineLoopEnvironment(env,globals).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.z11639);
		}
	    /// <summary>
	    /// Opens a child scope for the loop state: z11575 starts as m1640 called with no arguments,
	    /// and z11683 starts as the argument segment bound to m1856.
	    /// </summary>
	    public Flowable DefineLoopEnvironment(Environment env, Globals globals)
		{env=new Environment(env);
			((Sexp)env.defineVariable(TyperSymbols.z11575, env.lookupVariable(TyperSymbols.m1640).apply(((Compound)(Compound.nil)),(Flowable)null,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TyperSymbols.z11683, env.lookupVariable(TyperSymbols.m1856))).forceAllSolutions();
			return RunScopedBody(env,globals);
		}
	    /// <summary>
	    /// Adds one more scope and forces the guarded loop to completion; the loop's value is
	    /// discarded and nil is returned.
	    /// </summary>
	    public Flowable RunScopedBody(Environment env, Globals globals)
		{env=new Environment(env);RunWithCatch(env,globals).forceAllSolutions();return ((Flowable)(Compound.nil));
		}
	    /// <summary>
	    /// A throw whose type matches the m1862 tag becomes the result through its contents; any
	    /// other throw is rethrown unchanged to outer handlers.
	    /// </summary>
	    public Flowable HandleThrow(UserThrownKablokException thrown, Environment env, Globals globals)
		{
			if ((object)(MatchCatchTag(thrown.type, PairFrame.nil,env,globals))== (object)(KStream.theEmptyStream)) throw thrown;
			return thrown.getContents();
		}
	    /// <summary>
	    /// Keeps exception handling in force over a lazy stream. The empty stream and
	    /// single-element streams are returned as they are. Otherwise the head is interleaved with
	    /// a promise whose call label 2 takes the tail under the same catch and recurses, so throws
	    /// raised while later elements are computed are handled too.
	    /// </summary>
	    public Flowable InterleaveRest(Flowable result, Environment env, Globals globals)
		{
			if (((object)result== (object)KStream.theEmptyStream) || (result.isSingletonStream())) return result; else {
				var head = result.getHead();
				return head.interleave(unchecked((Forzable)new GenericPromise(this,2, new object [] {result,env,globals})));
			}
		}
	    /// <summary>
	    /// result stays null only when no exception escaped, which tells the normal path apart from
	    /// a handled throw before InterleaveRest runs.
	    /// </summary>
	    public Flowable RunWithCatch(Environment env, Globals globals)
		{
			Flowable loopResult = null;
			Flowable result = null;
			try{
				loopResult = RunLoopUntilStable(env,globals);}
				catch(UserThrownKablokException e){
			result = HandleThrow(e,env,globals);}
			if ((object)result == null) result = InterleaveRest(loopResult,env,globals);
			return result;
		}
	    /// <summary>
	    /// Succeeds, returning the given frame unchanged, only when exp is equalp to the quoted
	    /// symbol m1862.
	    /// </summary>
	    public Flowable MatchCatchTag(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((!exp.equalp(((Sexp)new QuotedAtom(TyperSymbols.m1862))))) return KStream.theEmptyStream; else {
				return cframe;
			}
		}
	    public Flowable RunLoopUntilStable(Environment env, Globals globals)
		{
			// running is never cleared, so the loop exits only by an exception, which RunWithCatch
			// either handles or lets propagate.
			bool running = true;
			// Each pass applies m1868 to the current z11683, maps that through the 168/167 label
			// pair and then the 170/169 pair, and forces every solution so the step's updates
			// happen before the next test.
			while (running)
				env.lookupVariable(TyperSymbols.m1868).apply(((env.lookupVariable(TyperSymbols.z11683)).crossCons(((Flowable)(((Flowable)(Compound.nil))))))
					,(Flowable)null,globals)
					.flatmap(unchecked((InternalFunction)new ifinternalfunction(168, 167,this,env,globals)))
						.flatmap(unchecked((InternalFunction)new ifinternalfunction(170, 169,this,env,globals))).forceAllSolutions();
			return Globals.TRUE;
		}
	    /// <summary>
	    /// One loop step in a fresh scope: z11575 becomes m1866 of the current z11683, z11683
	    /// becomes z11867 of its old value, and the result is z11825 applied to the new z11575. The
	    /// order matters, since the first update reads z11683 before the second replaces it.
	    /// </summary>
	    public Flowable RunIterationStep(Environment env, Globals globals)
		{env=new Environment(env);
			env.setVariable(TyperSymbols.z11575, env.lookupVariable(TyperSymbols.m1866).apply(((env.lookupVariable(TyperSymbols.z11683)).crossCons(((Flowable)(((Flowable)(Compound.nil))))))
					,(Flowable)null,globals)).forceAllSolutions();
			env.setVariable(TyperSymbols.z11683, env.lookupVariable(TyperSymbols.z11867).apply(((env.lookupVariable(TyperSymbols.z11683)).crossCons(((Flowable)(((Flowable)(Compound.nil))))))
					,(Flowable)null,globals)).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.z11825).apply(((env.lookupVariable(TyperSymbols.z11575)).crossCons(((Flowable)(((Flowable)(Compound.nil)))))),(Flowable)null,globals);
		}
	    /// <summary>
	    /// Body 1 accepts exactly one argument, the clause, and hands it to MatchClauseHead;
	    /// anything else yields the empty stream.
	    /// </summary>
	    public Flowable MatchSingleClause(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (((object)(exp)!= (object)(Compound.nil)) && ((object)(exp.cdr)== (object)(Compound.nil))) return MatchClauseHead(exp.car,frame,env,globals); else return KStream.theEmptyStream;
		}
	    /// <summary>
	    /// The frame from the functor match is extended through call label 0, which adds m1812
	    /// bound to the whole matched expression.
	    /// </summary>
	    public Flowable MatchClauseHead(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable result = null;
			result = MatchFunctorExpression(exp,cframe,env,globals);
			return ((result)
					.flatmap(unchecked((InternalFunction)new GenericInternalFunction(this,0, new object [] {exp,env,globals}))));
		}
	    public Flowable AddTermBinding(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			{
					cframe = cframe.addBinding(new Binding(TyperSymbols.m1812, ((Flowable)exp)));
				return cframe;
			}
		}
	    public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			{
	// A null from the z11661 functor check means no match; otherwise the checked expression's cdr,
	// its argument list, goes to MatchTwoArguments.
	if (((object)(exp= WfeHelper.wfeFunctorCheckExpression(((Sexp)exp),((Sexp)TyperSymbols.z11661)) )!= null)) return MatchTwoArguments(((Compound)(object)(exp)).cdr,cframe,env,globals); else return KStream.theEmptyStream;
			}
		}
	    /// <summary>
	    /// Exactly two elements bind m1768 and m1832 in order: (a b) gives m1768=a and m1832=b,
	    /// while (a) or (a b c) give the empty stream.
	    /// </summary>
	    public Flowable MatchTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp.Length()==(2))) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.m1768, ((Flowable)exp.car))); exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.m1832, ((Flowable)exp.car))); exp = exp.cdr;
				return cframe;
			} else return KStream.theEmptyStream;
		}
	    /// <summary>
	    /// Calls z11841 with m1768, m1756 and m1832, where m1756 is not bound by the match and must
	    /// come from the adjoined environment. Then runs m1784 for its effects and returns z11639.
	    /// </summary>
	    public Flowable ExecuteAssertion(Environment env, Globals globals)
		{
			(env.lookupVariable(TyperSymbols.z11841).apply(((env.lookupVariable(TyperSymbols.m1768)).crossCons(((env.lookupVariable(TyperSymbols.m1756)).crossCons(((env.lookupVariable(TyperSymbols.m1832)).crossCons(((Flowable)(((Flowable)(Compound.nil))))))))))
					,(Flowable)null,globals)).forceAllSolutions();
			(env.lookupVariable(TyperSymbols.m1784).apply(((Compound)(((Compound)(Compound.nil)))),(Flowable)null,globals)).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.z11639);
		}
	    /// <summary>
	    /// Same two-argument binding as MatchTwoArguments, starting from an empty frame, for body
	    /// 0.
	    /// </summary>
	    public Flowable BindTwoArguments(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp.Length()==(2))) {
				frame = frame.addBinding(new Binding(TyperSymbols.m1768, ((Flowable)exp.car))); exp = exp.cdr;
				frame = frame.addBinding(new Binding(TyperSymbols.m1832, ((Flowable)exp.car))); exp = exp.cdr;
				return frame;
			} else return KStream.theEmptyStream;
		}
	    /// <summary>
	    /// Like ExecuteAssertion, but returns the stream m1784 produces instead of forcing it and
	    /// returning z11639.
	    /// </summary>
	    public Flowable ExecuteAndGetStream(Environment env, Globals globals)
		{
			(env.lookupVariable(TyperSymbols.z11841).apply(((env.lookupVariable(TyperSymbols.m1768)).crossCons(((env.lookupVariable(TyperSymbols.m1756)).crossCons(((env.lookupVariable(TyperSymbols.m1832)).crossCons(((Flowable)(((Flowable)(Compound.nil))))))))))
					,(Flowable)null,globals)).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.m1784).apply(((Compound)(((Compound)(Compound.nil)))),(Flowable)null,globals);
		}
		
		/// <summary>
		/// Resumes deferred work by label: 0 comes from MatchClauseHead, 1 and 3 from the streaming
		/// branches of apply, and 2 from InterleaveRest's promise. Labels 1 and 3 adjoin the head
		/// of arg to the closure's own env field and pass it through the static
		/// InternalFunction.addjoinresult.
		/// </summary>
		public override Flowable call(int label, object [] state, Sexp arg)
		{
			var result=((Flowable)null);
			switch (label)
			{
	case 0:
			result=AddTermBinding(((Sexp)state[0]),((Frame)(object)(arg)),((Environment)state[1]),((Globals)state[2]));
			break;
	case 1:
			InternalFunction.addjoinresult = env.adjoin(((Frame)(object)arg.getHead()));
			result=ExecuteAssertion(InternalFunction.addjoinresult,((Globals)state[0]));
			break;
	case 2:
		{
				Flowable rest = null;
				Flowable handled = null;
				// The tail is taken inside the try because forcing it can run more of the loop and
				// raise the throw.
				try {rest=((Flowable)state[0]).tail();
}
				catch (UserThrownKablokException e)
				{handled = HandleThrow(e,((Environment)state[1]),((Globals)state[2]));
				}
				if ((object)handled == null)
				handled = InterleaveRest(rest,((Environment)state[1]),((Globals)state[2]));
				result = handled;
		}
			break;
	case 3:
			InternalFunction.addjoinresult = env.adjoin(((Frame)(object)arg.getHead()));
			result=RunBody(InternalFunction.addjoinresult,((Globals)state[0]));
			break;
			}
			return result;
		}
		
		/// <summary>
		/// Chooses which body apply runs; an id other than 0 to 3 matches no case, so apply returns
		/// null.
		/// </summary>
		private int closureid = 0;
		public LogicClosure(int cid, Environment env, Globals globals):base(env) {closureid=cid;}
		
		/// <summary>
		/// When exp is z11821, bodies 1 and 2 return a flatmapped stream over the match result; any
		/// other exp runs them once on its head. Bodies 0 and 3 always run once.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable res=null;
			Flowable migration=null;
			switch (closureid)
			{
	case 3:
				migration = MatchSingleArgument(args,env,globals);
				if ((object)migration != (object)KStream.theEmptyStream) res = CollectAllSolutions(env.adjoin((Frame)(object)migration.getHead()),globals);
				break;
	case 2:
				migration = StartMatch(args,env,globals);
				if ((object)migration != (object)KStream.theEmptyStream) if ((object)exp != (object)TyperSymbols.z11821) res = RunBody(env.adjoin((Frame)(object)migration.getHead()),globals); else res = migration.flatmap(unchecked((InternalFunction)new GenericInternalFunction(this,3, new object [] {globals})));
				break;
	case 1:
				migration = MatchSingleClause(args,env,globals);
				if ((object)migration != (object)KStream.theEmptyStream) if ((object)exp != (object)TyperSymbols.z11821) res = ExecuteAssertion(env.adjoin((Frame)(object)migration.getHead()),globals); else res = migration.flatmap(unchecked((InternalFunction)new GenericInternalFunction(this,1, new object [] {globals})));
				break;
	case 0:
				migration = BindTwoArguments(args,env,globals);
				if ((object)migration != (object)KStream.theEmptyStream) res = ExecuteAndGetStream(env.adjoin((Frame)(object)migration.getHead()),globals);
				break;
			}
			// Reached when matching failed: in z11821 mode this is plain failure, a symbol exp is
			// returned as it is, and any other exp raises OutOfTheLanguageException.
			if ((object)migration==(object)KStream.theEmptyStream) {
	if ((object)exp == (object)TyperSymbols.z11821) res = KStream.theEmptyStream;
	else if (exp is SymbolAtom) res = exp;
	else throw new OutOfTheLanguageException(exp);
}
			return res;
		}
	}
}
