/*
 * Defines three closure types whose apply method picks one clause by the integer id given at
 * construction, matches the argument list against that clause's pattern, and on a match runs the
 * clause body in the closure's environment extended with the new bindings. Each matcher returns
 * either a frame of bindings or the shared empty stream, and the empty stream sends apply to a
 * common fallback that returns the empty stream, returns the passed expression, or throws. Bodies
 * read and write variables through the environment, so symbols that recur across the classes, such
 * as m2644, m2650 and m2614, link clauses only when their environments share those bindings.
 * ConditionalClosure also serves labelled branches through ifmethod, using the labels its clause 3
 * body hands to ifinternalfunction.
 */
namespace PHPTyper.Closures6{
/// <summary>
/// Closure with four clauses: id 3 runs a conditional chain over the value of z12741, id 2 assigns
/// m2644 and applies z12641, id 1 yields FALSE and id 0 yields m2644. Ids 1 and 0 share the same
/// type-check pattern.
/// </summary>
[System.Serializable]
public class ConditionalClosure:
	Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{
	/// <summary>
	/// Branch bodies reached by label rather than by closure id; the labels 229 to 232 are the two
	/// pairs passed to ifinternalfunction in ApplyConditionalChain. Each case evaluates in the env
	/// it is given, not in the closure's own environment.
	/// </summary>
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable _dotreceive_=null;
		// A label outside 229 to 232 matches no case and the method returns null.
		switch(label){
		case 231:
			 _dotreceive_= env.lookupVariable(KnownSymbols.m2614); 
			break;
		case 232:
			 // Applies m2746 to a four-element list: z12747 applied to (m2614), the tag
			 // TypeLabels.m2748, z12749 applied to (m2650), and the tag TypeLabels.m2750, in that
			 // order.
			 _dotreceive_= env.lookupVariable(KnownSymbols.m2746).apply((env.lookupVariable(KnownSymbols.z12747).apply((env.lookupVariable(KnownSymbols.m2614).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(
		((TypeLabels.m2748)).crossCons((env.lookupVariable(KnownSymbols.z12749).apply((env.lookupVariable(KnownSymbols.m2650).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(
		((TypeLabels.m2750)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), null, globals);
			break;
		case 229:
			 _dotreceive_= Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; 
			break;
		case 230:
			 // Applies z12751 to the two-element list (m2650 z12651).
			 _dotreceive_= env.lookupVariable(KnownSymbols.z12751).apply((env.lookupVariable(KnownSymbols.m2650).crossCons((env.lookupVariable(KnownSymbols.z12651).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals); 
			break;
		}
		return _dotreceive_;
	}
	/// <summary>
	/// Pattern for clause 3: succeeds only for an argument list of exactly one element whose value
	/// passes the z12755 type check, binding that element to m2614. For example, (v) with a
	/// matching v yields a one-binding frame, while (), (v w) or a failing v yield the empty
	/// stream.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	// Frames start empty and grow by addBinding; the guard below rejects nil and any list whose
	// cdr is not nil, so only one-element lists get through.
	Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		//success_matching
		if(!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
		// The type check runs before binding, so a rejected value leaves no partial frame behind.
		if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12755,exp.car,env,globals))frame=frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614,exp.car));
			else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
		return frame;
		}
		else
		{
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
	
	}
	/// <summary>
	/// Clause 3 body: the value of z12741 is flat-mapped through two ifinternalfunction steps in
	/// sequence, the second applied to the output of the first. The first step carries labels 230
	/// and 229 and the second carries 232 and 231, all served by ifmethod.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyConditionalChain(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		return env.lookupVariable(KnownSymbols.z12741).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(230,229,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(232,231,this,env,globals));}
	/// <summary>
	/// Pattern for clause 2: any single-element list matches, and its element is bound to z12645
	/// with no type check.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		//success_matching
		if(!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
		frame=frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12645,exp.car));
		return frame;
		}
		else
		{
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
	
	}
	/// <summary>
	/// Clause 2 body: copies z12645 into m2644, then applies z12641 to the one-element list
	/// (z12645).
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveAndApply(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		// The stream returned by setVariable is fully forced before the call below, and its result
		// is discarded; the body's value comes only from the apply on the next line.
		env.setVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
		return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);}
	/// <summary>
	/// Pattern for clause 1: a single-element list whose element passes the m2730 type check.
	/// Nothing is bound, so the frame adjoined on success is empty.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpectNonType(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		//success_matching
		if(!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
		if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals))
			{
		return frame;
		}else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
		}
		else
		{
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
	
	}
	/// <summary>
	/// Clause 1 body: yields FALSE regardless of the matched argument.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;}
	/// <summary>
	/// Pattern for clause 0, identical in logic to ExpectNonType: one element that passes the m2730
	/// check, with no bindings.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireNonType(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		//success_matching
		if(!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
		if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals))
			{
		return frame;
		}else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
		}
		else
		{
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
	
	}
	/// <summary>
	/// Clause 0 body: returns whatever m2644 holds in the closure's environment, which
	/// SolveAndApply in clause 2 assigns if that assignment reaches the same binding.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupBoundValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		return env.lookupVariable(KnownSymbols.m2644);}
	/// <summary>
	/// Selects which clause apply runs; set once by the constructor.
	/// </summary>
	int closureid=0;
	public ConditionalClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)			:base(env) {closureid=cid;}
		/// <summary>
		/// Runs the clause chosen by closureid. On a match, the matched frame's head is adjoined to
		/// the captured env for the body. On a mismatch the fallback below applies: if exp is the
		/// very object KnownSymbols.z12789 the result is the empty stream; otherwise a SymbolAtom
		/// exp is returned unchanged; any other exp raises OutOfTheLanguageException.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _dotreceive_=null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame=null;
			switch(closureid)			{
			case 3:
			frame=MatchTypedArgument(args,env,globals);
			if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				_dotreceive_=ApplyConditionalChain(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
			break;
			case 2:
			frame=MatchSingleBinding(args,env,globals);
			if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				_dotreceive_=SolveAndApply(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
			break;
			case 1:
			frame=ExpectNonType(args,env,globals);
			if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				_dotreceive_=ReturnFalse(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
			break;
			case 0:
			frame=RequireNonType(args,env,globals);
			if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				_dotreceive_=LookupBoundValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
			break;
			}
		if(frame==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			if(exp==KnownSymbols.z12789)
				_dotreceive_=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
				_dotreceive_=exp;
			else
				throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			// An id outside 0 to 3 leaves frame null, so the fallback is skipped and null is
			// returned.
			return _dotreceive_;}
}}
namespace PHPTyper.Closures6{
/// <summary>
/// Closure with four clauses: id 0 binds one argument to m2614 and calls z12711 with a new id-1
/// closure, id 1 runs the_sexecuting on m2644, and ids 2 and 3 take no arguments and return m2644.
/// </summary>
[System.Serializable]
public class ExecutingClosure:
	Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{
	/// <summary>
	/// Clause 3 body, reached only with an empty argument list.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupSolution(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		return env.lookupVariable(KnownSymbols.m2644);}
	/// <summary>
	/// Clause 2 body; it does the same lookup as LookupSolution.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupCurrentSolution(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		return env.lookupVariable(KnownSymbols.m2644);}
	/// <summary>
	/// Pattern for clause 0: any single-element list, with its element bound to m2614.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		//success_matching
		if(!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
		frame=frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614,exp.car));
		return frame;
		}
		else
		{
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
	
	}
	/// <summary>
	/// Clause 0 body: applies z12711 to a two-element list, a new ExecutingClosure with id 1 and
	/// the value of m2614. The new closure captures this env, which already holds the m2614
	/// binding, so its later calls see that binding.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InvokeRecursiveRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		return env.lookupVariable(KnownSymbols.z12711).apply(new ExecutingClosure(1,env,globals).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);}
	/// <summary>
	/// Pattern for clause 1: any single-element list, with its element bound to m2714.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOperatorArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		//success_matching
		if(!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
		frame=frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2714,exp.car));
		return frame;
		}
		else
		{
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
	
	}
	/// <summary>
	/// Clause 1 body: builds a callable through MUtils.the_sexecuting from z12713 and the value of
	/// m2714, then applies it to the one-element list (m2644).
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteSexecuting(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12713,env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);}
	/// <summary>
	/// Selects which clause apply runs. Id 1 is the one InvokeRecursiveRule constructs.
	/// </summary>
	int closureid=0;
	public ExecutingClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)			:base(env) {closureid=cid;}
		/// <summary>
		/// Same dispatch and mismatch fallback as ConditionalClosure.apply. Clauses 2 and 3 have no
		/// matcher method and test for an empty argument list inline.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _dotreceive_=null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame=null;
			switch(closureid)			{
			case 1:
			frame=BindOperatorArgument(args,env,globals);
			if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				_dotreceive_=ExecuteSexecuting(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
			break;
			case 3:
		
		// Only a call with no arguments matches; any argument makes the clause fail into the
		// fallback. The empty PairFrame.nil adds no bindings when adjoined.
		if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
		frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			_dotreceive_=LookupSolution(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
		}
		else
		{
		frame= Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		break;
			case 2:
		
		if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
		frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			_dotreceive_=LookupCurrentSolution(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
		}
		else
		{
		frame= Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		break;
			case 0:
			frame=BindFirstArgument(args,env,globals);
			if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				_dotreceive_=InvokeRecursiveRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
			break;
			}
		if(frame==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			if(exp==KnownSymbols.z12789)
				_dotreceive_=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
				_dotreceive_=exp;
			else
				throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			// As in ConditionalClosure, an id outside 0 to 3 skips the fallback and returns null.
			return _dotreceive_;}
}}
namespace PHPTyper.Closures6{
/// <summary>
/// Closure with four clauses over shared variables: id 3 stores its argument in m2652 and returns
/// m2644, id 2 reads m2652, id 1 folds a type-checked argument into m2650 through z12695, and id 0
/// reads m2650.
/// </summary>
[System.Serializable]
public class BindingClosure3:
	Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{
	/// <summary>
	/// Pattern for clause 3: any single-element list, with its element bound to m2706.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchDefineArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		//success_matching
		if(!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
		frame=frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2706,exp.car));
		return frame;
		}
		else
		{
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
	
	}
	/// <summary>
	/// Clause 3 body: copies the argument into m2652 and then returns m2644, not the value just
	/// stored.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndLookup(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		// Forcing the setVariable stream before the lookup means the assignment has been evaluated
		// by the time this body returns.
		env.setVariable(KnownSymbols.m2652,env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
		return env.lookupVariable(KnownSymbols.m2644);}
	/// <summary>
	/// Clause 2 body, reached only with no arguments. It returns what clause 3 last stored if both
	/// use the same environment binding.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupDefinedValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		return env.lookupVariable(KnownSymbols.m2652);}
	/// <summary>
	/// Pattern for clause 1: one element that passes the z12689 type check, bound to z12685. A
	/// failed check or a wrong argument count gives the empty stream.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		//success_matching
		if(!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
		// The type check comes first, so a failing value adds no binding.
		if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12689,exp.car,env,globals))frame=frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12685,exp.car));
			else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
		return frame;
		}
		else
		{
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
	
	}
	/// <summary>
	/// Clause 1 body: replaces m2650 with z12695 applied to (old m2650, z12685). If z12695 combines
	/// two values, calling clause 1 with a then b leaves m2650 as z12695(z12695(m2650, a), b).
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable UpdateAccumulator(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		// The setVariable result itself is returned, not the new value of m2650; clause 0 is the
		// way to read it back.
		return env.setVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals));}
	/// <summary>
	/// Clause 0 body: reads the current m2650, taking no arguments.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupAccumulator(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		return env.lookupVariable(KnownSymbols.m2650);}
	int closureid=0;
	public BindingClosure3(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)			:base(env) {closureid=cid;}
		/// <summary>
		/// Same dispatch and mismatch fallback as the other closures. Clauses 2 and 0 check inline
		/// for an empty argument list instead of calling a matcher.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _dotreceive_=null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame=null;
			switch(closureid)			{
			case 3:
			frame=MatchDefineArgument(args,env,globals);
			if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				_dotreceive_=DefineAndLookup(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
			break;
			case 2:
		
		// Matches only zero arguments; otherwise frame becomes the empty stream and the fallback
		// decides the result.
		if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
		frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			_dotreceive_=LookupDefinedValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
		}
		else
		{
		frame= Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		break;
			case 1:
			frame=MatchTypedBinding(args,env,globals);
			if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				_dotreceive_=UpdateAccumulator(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
			break;
			case 0:
		
		// Same zero-argument rule as clause 2, guarding the read of m2650.
		if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
		frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			_dotreceive_=LookupAccumulator(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
		}
		else
		{
		frame= Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		break;
			}
		if(frame==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			if(exp==KnownSymbols.z12789)
				_dotreceive_=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
				_dotreceive_=exp;
			else
				throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			// An id outside 0 to 3 leaves frame null, so the fallback does not run and null is
			// returned.
			return _dotreceive_;}
}}
