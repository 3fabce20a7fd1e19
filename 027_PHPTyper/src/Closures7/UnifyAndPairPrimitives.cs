/*
 * Two closure classes let the evaluator call primitives whose clause is chosen by an id. Each
 * instance stores that id, and apply uses it to pick one matcher and one body. A matcher checks
 * the argument list and returns either a binding frame or KStream.theEmptyStream. On success the
 * body runs in the closure environment extended with that frame; on failure apply returns the
 * empty stream or the unevaluated symbol, or throws. UnifyPrimitive handles segment arguments and
 * two nullary lookups, while PairPrimitive rebuilds the arguments of composed types by mapping one
 * of its own clauses over them.
 */
namespace PHPTyper.Closures7
{
	/// <summary>
	/// UnifyPrimitive clauses by closureid: 3 takes one empty segment and returns a fresh Segment()
	/// result, 2 takes any argument list and returns it as a segment, and 1 and 0 take no arguments
	/// and yield the Bottom result and the Plus value.
	/// </summary>
	[System.Serializable]
	public class UnifyPrimitive : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Succeeds only for a one-element list whose element is a SegmentAtom reporting isEmpty(),
		/// and then returns the empty PairFrame, since nothing needs binding. Example: a list
		/// holding one empty segment gives PairFrame.nil, while a list of two elements or one
		/// holding a non-empty segment gives theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptySegmentArg (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame pframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				if (!(exp.car is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) || !((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) exp.car).isEmpty())
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return pframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Calls whatever Segment is bound to with an empty argument list and a null call
		/// expression; that result is clause 3's value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalSegmentBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			return env.lookupVariable(SymbolConstants.Segment).apply(
				(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		}
		
		/// <summary>
		/// Never inspects exp and has no failure branch of its own: it starts from the empty frame
		/// and hands the whole argument list to BindSegment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentArgs (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame pframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			return BindSegment(exp, exp, pframe, env, globals);
		}
		
		/// <summary>
		/// S becomes a new SegmentAtom over exp with a nil tail, added to cframe, and the extended
		/// frame is returned.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			return cframe = 		cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		
		/// <summary>
		/// Returns S's value without applying it, so clause 2 yields the segment made by
		/// BindSegment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalSBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			return env.lookupVariable(SymbolConstants.S);
		}
		
		/// <summary>
		/// Applies BottomKeyword's value to no arguments, unlike EvalPlusBody, which returns
		/// PlusKeyword's value without calling it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalBottomBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			return env.lookupVariable(SymbolConstants.BottomKeyword).apply(
				(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalPlusBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			return env.lookupVariable(SymbolConstants.PlusKeyword);
		}
		
		/// <summary>
		/// Selects the clause apply runs and is set only by the constructor.
		/// </summary>
		private int closureid = 0;
		
		/// <summary>
		/// Callback for clause 2 in CallXOperator mode: label 0 and state[0] match the
		/// GenericInternalFunction built in apply, which carries globals in its state array.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call (int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable obj = null;
			
			switch (label)
			{
				
			case 0:
				// The adjoined environment passes through the InternalFunction.addjoinresult
				// field, which is reached through the type name and so is shared, and is read back
				// at once. env here is the closure's own environment held by ClosureAtom.
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult =
					env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead ());
				return EvalSBody(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
					 (Zenletia.Kablok.Runtime.evaluator.Globals) state [0]);
			}
			// Any other label returns null.
			return obj;
		}

		
		/// <summary>
		/// Only env is passed on to ClosureAtom; cid picks the clause.
		/// </summary>
		public UnifyPrimitive (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
				base (env)
		{
			closureid = cid;
		}
		//override
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable  apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable  exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
			
			// Each case leaves b as a frame on a match or as theEmptyStream on failure, and sets a
			// only after a match. Any other closureid leaves both null, so apply returns null.
			switch(closureid) {
			// Clause 3: one empty segment in, a fresh Segment() result out.
			case 3: 
				b = MatchEmptySegmentArg (args, env, globals);
				if (b != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				a =	EvalSegmentBody (
						env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) b.getHead()), globals);
break;
			// Clause 2 always reaches a body. Without CallXOperator the frame's head is adjoined
			// directly; with it, b is flatmapped through call with label 0, which does the same
			// adjoin and EvalSBody for each element, so the result stays a stream.
			case 2: 
				b = MatchSegmentArgs (args, env, globals);
				if (b != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if (exp != SymbolConstants.CallXOperator)
				a =	EvalSBody (
						env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) b.getHead()), globals);
else
				a =	b.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 0, new object[] { globals }));
break;
			case 1: 
				// Clauses 1 and 0 match only an empty argument list and build their empty frame
				// themselves; any argument makes them fail.
				if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
    b = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				a = EvalBottomBody(
						env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) b.getHead()), globals);

    } else

				b = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;
			case 0: 
				if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
    b = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				a = EvalPlusBody(
						env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) b.getHead()), globals);

    } else

				b = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;
			}
			
			// Fallback for a failed match: under CallXOperator the empty stream reports no
			// solutions, a SymbolAtom call expression is returned as it stands, and any other
			// expression throws OutOfTheLanguageException. Example: clause 1 called with one
			// argument and a symbol as exp returns that symbol.
			if (b == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if (exp == SymbolConstants.CallXOperator)
					a =  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					a = exp;
				else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);

			return a;
		}
	}
}


namespace PHPTyper.Closures7
{
	/// <summary>
	/// PairPrimitive clauses by closureid: 3 pairs X with Y, 4 returns StringPipe for no arguments,
	/// 2 rebuilds the arguments of a VbComposedTypeSon value, 1 returns Self for one argument, and
	/// 0 stores its one argument in ExpLastArray.
	/// </summary>
	[System.Serializable]
	public class PairPrimitive : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Branch bodies for the ifinternalfunction stages in EvalPairBody, keyed by the labels
		/// passed there: 335 and 336 turn the bang test into TRUE or FALSE, 337 and 338 give FALSE
		/// or the IsEqual test on X and Y, and 339 and 340 give X unchanged or X combined with Y
		/// through Add. Unknown labels return null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod (int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;

			switch (label) {
	
case 339:  a = 					env.lookupVariable(SymbolConstants.X);
break;
// the_sexecuting receives Add and X's value, and its result is applied to a one-element list
// holding Y's value.
case 340:  a = 				Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.Add, 				env.lookupVariable(SymbolConstants.X)).apply(				env.lookupVariable(SymbolConstants.Y).crossCons(
					 (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
break;
case 337:  a = 			Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
break;
// The nested crossCons calls build the two-element argument list X, Y ending in nil.
case 338:  a = 				env.lookupVariable(SymbolConstants.IsEqual).apply(				env.lookupVariable(SymbolConstants.X).crossCons(				env.lookupVariable(SymbolConstants.Y).crossCons(
					 (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
break;
case 335:  a = 			Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
break;
case 336:  a = 			Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
break;
}
			return a;
		}
		
		/// <summary>
		/// Clause 4 returns the constant without touching env.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalStringPipeBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			return AtomConstants.StringPipe;
		}
		
		/// <summary>
		/// Matches exactly one argument that AMHelper.isType accepts as VbComposedTypeSon, binding
		/// it as Other. An empty list, two or more arguments, or a value of another type fail with
		/// theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchComposedTypeArg (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				if (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				
					if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(SymbolConstants.VbComposedTypeSon, exp.car, env, globals))
						cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Other, exp.car));
					else
						
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					
					return cframe;
				}
			}
			
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Rebuilds this object's arguments against those of Other. Every step ends in
		/// forceAllSolutions, so each variable is fully evaluated before the next step reads it;
		/// changing the order would make a lookup read a variable that isn't defined yet. Returns
		/// Self.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalComposedTypeBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			// NewArgs is defined first, holding Segment()'s result, so the setVariable further
			// down has a binding in this environment to replace.
			env
						.defineVariable(SymbolConstants.NewArgs, 
							 env.lookupVariable(SymbolConstants.Segment).apply(
					 (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)).forceAllSolutions();

    // SmallerSegFill gets three arguments: this object's Args, the value the_sexecuting yields for
    // Args and Other, and the result of calling Empty with no arguments.
    env
						.defineVariable(SymbolConstants.ArgsToIter, env.lookupVariable(SymbolConstants.SmallerSegFill).apply(				env.lookupVariable(SymbolConstants.Args).crossCons(				Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Other)).crossCons(				env.lookupVariable(SymbolConstants.EmptyKeyword).apply(
					 (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(
					 (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)).forceAllSolutions();

    // MyArgs is the first element of ArgsToIter.
    env
						.defineVariable(SymbolConstants.MyArgs, 
							 env.lookupVariable(SymbolConstants.SegmentFirst).apply(				env.lookupVariable(SymbolConstants.ArgsToIter).crossCons(
					 (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();

    // OtherArgs is the first element of SegmentRest(ArgsToIter), that is, the second element of
    // ArgsToIter.
    env
						.defineVariable(SymbolConstants.OtherArgs, 
							 env.lookupVariable(SymbolConstants.SegmentFirst).apply(				env.lookupVariable(SymbolConstants.SegmentRest).apply(				env.lookupVariable(SymbolConstants.ArgsToIter).crossCons(
					 (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(
					 (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();

    // The fresh PairPrimitive with closureid 3 is the X/Y clause, so MapSegment calls
    // MatchPairArgs and EvalPairBody on values drawn from MyArgs and OtherArgs. That closure is
    // built on this env.
    env.setVariable(SymbolConstants.NewArgs, 
							 env.lookupVariable(SymbolConstants.MapSegment).apply(				new PairPrimitive(3, env, globals).crossCons(				env.lookupVariable(SymbolConstants.MyArgs).crossCons(				env.lookupVariable(SymbolConstants.OtherArgs).crossCons(
					 (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)).forceAllSolutions();

    // SetArgs is applied to the final NewArgs, and its result is forced and discarded.
    env.lookupVariable(SymbolConstants.SetArgs).apply(				env.lookupVariable(SymbolConstants.NewArgs).crossCons(
					 (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();

    return env.lookupVariable(SymbolConstants.Self);
		}
		
		/// <summary>
		/// Matches exactly two arguments, binding X to the first and Y to the second. Example: (a
		/// b) binds X to a and Y to b, while (a) or (a b c) gives theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairArgs (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			if (exp.Length() == 2) {
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.X, 
					exp.car));
				exp = exp.cdr;

    cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Y, 
					exp.car));
				exp = exp.cdr;

    return cframe;
			} else
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Chains four stages with flatmap, and each ifinternalfunction runs one of its two
		/// labelled ifmethod branches in env, based on the previous value. The bang test on X
		/// decides between TRUE and FALSE. That value decides whether X and Y are compared with
		/// IsEqual or FALSE is used. The last value decides whether X is returned unchanged or
		/// combined with Y through Add.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalPairBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			return 
						TestBangX(env, globals).flatmap(
			new Zenletia.Kablok.Runtime.utils.ifinternalfunction(336, 335, this, env, globals)).flatmap(
			new Zenletia.Kablok.Runtime.utils.ifinternalfunction(338, 337, this, env, globals)).flatmap(
			new Zenletia.Kablok.Runtime.utils.ifinternalfunction(340, 339, this, env, globals));
		}
		
		/// <summary>
		/// Tests X's value against a Bang functor and returns TRUE or FALSE; only whether the match
		/// failed matters, and its bindings are dropped.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestBangX (Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp;
			// getHead takes the head of X's value, so only that is tested.
			exp = env.lookupVariable(SymbolConstants.X).getHead();
			
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			if ((res = MatchBangFunctor(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			else {
				res = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			}
		}
		
		/// <summary>
		/// When wfeFunctorCheckExpression gives a non-null result for BangKeyword, that result is
		/// treated as a Compound, and its cdr, the arguments after the functor, goes to
		/// MatchBangArgs. A null result fails with theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBangFunctor (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.BangKeyword))
			!= null)
				return MatchBangArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Binds the whole argument list to S as a segment, so any argument count matches, zero
		/// included.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBangArgs (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			return BindSegment(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Same binding as UnifyPrimitive.BindSegment: S becomes a SegmentAtom over exp with a nil
		/// tail, added to cframe.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			return cframe = 		cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		
		/// <summary>
		/// Exactly one argument; nothing is bound, so the body sees no X.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArg (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame pframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return pframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalSelfBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			return env.lookupVariable(SymbolConstants.Self);
		}
		
		/// <summary>
		/// Exactly one argument, bound to X; an empty list or more than one argument fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchXArg (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.X, exp.car));
				return cframe;
			} else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Returns whatever setVariable returns, not X itself.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalSetLastBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
		{
			return env.setVariable(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.X));
		}
		
		/// <summary>
		/// Chosen by the constructor and selects the clause apply runs; EvalComposedTypeBody builds
		/// one with id 3.
		/// </summary>
		private int closureid = 0;
		
		
		public PairPrimitive (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
				base (env)
		{
			closureid = cid;
		}
		//override
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable  apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable  exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
			
			// Same dispatch pattern as UnifyPrimitive.apply: each matcher leaves b as a frame or
			// theEmptyStream, and a is set only after a match. An id outside 0 to 4 leaves both
			// null and returns null.
			switch(closureid) {
			case 3: 
				b = MatchPairArgs (args, env, globals);
				if (b != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				a =	EvalPairBody (
						env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) b.getHead()), globals);
break;
			// Clause 4 builds PairFrame.nil itself and fails on any argument.
			case 4: 
				if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
    b = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				a = EvalStringPipeBody(
						env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) b.getHead()), globals);

    } else

				b = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;
			case 2: 
				b = MatchComposedTypeArg (args, env, globals);
				if (b != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				a =	EvalComposedTypeBody (
						env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) b.getHead()), globals);
break;
			case 1: 
				b = MatchSingleArg (args, env, globals);
				if (b != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				a =	EvalSelfBody (
						env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) b.getHead()), globals);
break;
			case 0: 
				b = MatchXArg (args, env, globals);
				if (b != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				a =	EvalSetLastBody (
						env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) b.getHead()), globals);
break;
			}
			
			
			// Same fallback as UnifyPrimitive: CallXOperator gets the empty stream, a SymbolAtom
			// call expression comes back unchanged, and anything else throws
			// OutOfTheLanguageException.
			if (b == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if (exp == SymbolConstants.CallXOperator)
					a =  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					a = exp;
				else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			

			return a;
		}
	}
}
