/*
 * Implements four one-argument closures, chosen by closureid: one hands back its argument, and
 * three build a prefixed key from the argument, look it up with the environment's Gethash in the
 * table that the_sexecuting yields for InitialSymbols and SymbolSource, and pass the IsNull result
 * to ifinternalfunction. apply binds the single argument in a new frame adjoined to the captured
 * environment and then runs the matching body. The KeyPrefix lookup (closure 2) continues through
 * call labels 1 and 0, so that a FALSE outcome leads to a second lookup under GlobalPrefix.
 * ifmethod turns the label numbers handed to ifinternalfunction into the TRUE or FALSE constants.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;


namespace PHPTyper.Closures
{
  [System.Serializable()]
	public class IfClosureAtom : ClosureAtom {

	/// <summary>
	/// Function body evaluation
	/// </summary>
	public override  Flowable ifmethod(int label, Environment env, Globals globals) {
	// Stays null for any label not listed below.
	Flowable result_ = null;
	switch(label)
	{
	// The odd labels 599, 597, 595 and 593 yield TRUE, and the even label one above each yields
	// FALSE. Every ifinternalfunction in this class is built as (even, odd); for example,
	// ReduceCondition passes 596 and 595.
	case 599 : 
		{ 
			result_ = Globals.TRUE ;
			break; 
		}
	case 600 : 
		{ 
			result_ = Globals.FALSE ;
			break; 
		}
	case 597 : 
		{ 
			result_ = Globals.TRUE ;
			break; 
		}
	case 598 : 
		{ 
			result_ = Globals.FALSE ;
			break; 
		}
	case 595 : 
		{ 
			result_ = Globals.TRUE ;
			break; 
		}
	case 596 : 
		{ 
			result_ = Globals.FALSE ;
			break; 
		}
	case 593 : 
		{ 
			result_ = Globals.TRUE ;
			break; 
		}
	case 594 : 
		{ 
			result_ = Globals.FALSE ;
			break; 
		}
	}; 
	return result_ ; 
	}

	/// <summary>
	/// Function body evaluation
	/// </summary>
	public Flowable BindTestArgument(Compound exp, Environment env, Globals globals){
	// Binds X only when exp is a one-element list, that is, non-nil with a nil cdr. An empty or
	// longer list returns theEmptyStream, which apply reads as a wrong argument count.
	Frame frame = PairFrame.nil;if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(((Compound)(exp)).cdr, Compound.nil)) {frame=frame.addBinding(new Binding(TyperSymbols.X,((Flowable)(exp.car))));; return frame;} else  return KStream.theEmptyStream ;

	}

	/// <summary>
	/// Function body evaluation
	/// </summary>
	public Flowable GetTestValue(Environment env, Globals globals){
	// Body of closure 3, which returns the bound argument unchanged.
	return env.lookupVariable(TyperSymbols.X); 

	}

	/// <summary>
	/// Function body evaluation
	/// </summary>
	public Flowable BindConsequentArgument(Compound exp, Environment env, Globals globals){
	// Same one-element check as BindTestArgument, but binds the argument to Idname.
	Frame frame = PairFrame.nil;if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(((Compound)(exp)).cdr, Compound.nil)) {frame=frame.addBinding(new Binding(TyperSymbols.Idname,((Flowable)(exp.car))));; return frame;} else  return KStream.theEmptyStream ;

	}

	/// <summary>
	/// Function body evaluation
	/// </summary>
	public Flowable ReduceTrueBranch(Environment env, Globals globals){
	// Appends KeyPrefix and Idname with StringAppend, looks the string up with Gethash in the
	// table from the_sexecuting, and applies IsNull to the result. That result flows through
	// ifinternalfunction(600, 599) and then through call label 1, which is ReduceFalseBranch, with
	// env and globals carried as state.
	return env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.Gethash).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)ConstantAtoms.KeyPrefix).crossCons(env.lookupVariable(TyperSymbols.Idname).crossCons(Compound.nil)),null,globals).crossCons(MUtils.the_sexecuting(TyperSymbols.InitialSymbols,env.lookupVariable(TyperSymbols.SymbolSource)).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(600,599,this,env,globals)).flatmap(new GenericInternalFunction(this,1,new object[] { env, globals })); 

	}

	/// <summary>
	/// Function body evaluation
	/// </summary>
	public Flowable ReduceFalseBranch(Sexp arg, Environment env, Globals globals){
	// A value that is still symbolic cannot be tested against FALSE, so evaluation stops with an
	// exception.
	if (arg.symbolicP())
         throw new UnknownErrorException("Condition not reducible to constant");
									
      // Only when the KeyPrefix stage produced Globals.FALSE is a second lookup tried, using
      // GlobalPrefix and the same Idname. Its result then goes through ifinternalfunction(598,
      // 597) and call label 0. Any other constant is returned as the final answer.
      if (ReferenceEquals(arg, Globals.FALSE)) {return env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.Gethash).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)ConstantAtoms.GlobalPrefix).crossCons(env.lookupVariable(TyperSymbols.Idname).crossCons(Compound.nil)),null,globals).crossCons(MUtils.the_sexecuting(TyperSymbols.InitialSymbols,env.lookupVariable(TyperSymbols.SymbolSource)).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(598,597,this,env,globals)).flatmap(new GenericInternalFunction(this,0,new object[] { env, globals }));; } else  return arg ;

	}

	/// <summary>
	/// Function body evaluation
	/// </summary>
	public Flowable ReduceConstantFalse(Sexp arg, Environment env, Globals globals){
	// Final stage of the GlobalPrefix fallback, and it has the same symbolic guard.
	if (arg.symbolicP())
         throw new UnknownErrorException("Condition not reducible to constant");
									
      // Both branches return the same object that came in, so once the guard passes the value
      // leaves unchanged.
      if (ReferenceEquals(arg, Globals.FALSE)) return Globals.FALSE; else  return arg ;

	}

	/// <summary>
	/// Function body evaluation
	/// </summary>
	public Flowable BindConditionArgument(Compound exp, Environment env, Globals globals){
	// One-element check that binds the argument to Fname for closure 1.
	Frame frame = PairFrame.nil;if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(((Compound)(exp)).cdr, Compound.nil)) {frame=frame.addBinding(new Binding(TyperSymbols.Fname,((Flowable)(exp.car))));; return frame;} else  return KStream.theEmptyStream ;

	}

	/// <summary>
	/// Function body evaluation
	/// </summary>
	public Flowable ReduceCondition(Environment env, Globals globals){
	// Downcases Fname with SecureDowncase before appending FieldPrefix, so names that differ only
	// in letter case map to one key. The result goes only through ifinternalfunction(596, 595),
	// with no later stage.
	return env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.Gethash).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)ConstantAtoms.FieldPrefix).crossCons(env.lookupVariable(TyperSymbols.SecureDowncase).apply(env.lookupVariable(TyperSymbols.Fname).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals).crossCons(MUtils.the_sexecuting(TyperSymbols.InitialSymbols,env.lookupVariable(TyperSymbols.SymbolSource)).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(596,595,this,env,globals)); 

	}

	/// <summary>
	/// Function body evaluation
	/// </summary>
	public Flowable BindTruthArgument(Compound exp, Environment env, Globals globals){
	// Also binds to Fname, here for closure 0.
	Frame frame = PairFrame.nil;if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(((Compound)(exp)).cdr, Compound.nil)) {frame=frame.addBinding(new Binding(TyperSymbols.Fname,((Flowable)(exp.car))));; return frame;} else  return KStream.theEmptyStream ;

	}

	/// <summary>
	/// Function body evaluation
	/// </summary>
	public Flowable ReduceBranchValue(Environment env, Globals globals){
	// Like ReduceCondition, but it uses ClassPrefix and keeps Fname's case as given.
	return env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.Gethash).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)ConstantAtoms.ClassPrefix).crossCons(env.lookupVariable(TyperSymbols.Fname).crossCons(Compound.nil)),null,globals).crossCons(MUtils.the_sexecuting(TyperSymbols.InitialSymbols,env.lookupVariable(TyperSymbols.SymbolSource)).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(594,593,this,env,globals)); 

	}

	  /// <summary>
	  /// Function dispatcher for same-arity functions
	  /// </summary>
      public override Flowable call(int label, object[] state, Sexp arg) {
		Flowable result_ = null;
		switch(label)
		{
			case 0:
		{ 
				// Label 0 comes from ReduceFalseBranch and label 1 from ReduceTrueBranch. Both
				// build state as [env, globals], which these casts rely on.
				result_ = ReduceConstantFalse( arg, (Environment)(state[0]),(Globals)(state[1])) ;
				break; 
			}
			case 1:
		{ 
				result_ = ReduceFalseBranch( arg, (Environment)(state[0]),(Globals)(state[1])) ;
				break; 
			}
		}; 
		// Null for any label other than 0 or 1.
		return result_ ; 
	}

	/// <summary>
	/// Chooses which body apply runs. It is set only by the constructor.
	/// </summary>
	private int closureid=0;
	public IfClosureAtom (int cid, Environment env, Globals globals) : base(env){

	closureid=cid;
	}


	/// <summary>
	/// Highlevel apply
	/// </summary>
	/// <param name="args">Compound with the literals passed at the function call</param>
	/// <param name="exp">The sexp being evaluated (useful for analysis, or not)</param>
	/// <returns>The LazyEvaluator monad that represents the expression evaluation</returns>

	public override Flowable apply(Compound args, Flowable exp, Globals globals){
	Flowable return_=null;
	Flowable bindings=null;
	// For a closureid outside 0 to 3, bindings stays null, neither branch of the tail runs, and
	// apply returns null.
	switch(closureid)
	{
	case 3 : 
		{
			bindings = BindTestArgument((Compound)args,env,globals);
			// The head of the bindings is cast to a Frame and adjoined to the captured env, so the
			// bound name hides any outer binding of the same symbol.
			if (!ReferenceEquals(bindings,KStream.theEmptyStream))
				return_ = GetTestValue((Environment)env.adjoin((Frame)(bindings.getHead())),globals);
			break;
		}
	case 2 : 
		{
			bindings = BindConsequentArgument((Compound)args,env,globals);
			if (!ReferenceEquals(bindings,KStream.theEmptyStream))
				return_ = ReduceTrueBranch((Environment)env.adjoin((Frame)(bindings.getHead())),globals);
			break;
		}
	case 1 : 
		{
			bindings = BindConditionArgument((Compound)args,env,globals);
			if (!ReferenceEquals(bindings,KStream.theEmptyStream))
				return_ = ReduceCondition((Environment)env.adjoin((Frame)(bindings.getHead())),globals);
			break;
		}
	case 0 : 
		{
			bindings = BindTruthArgument((Compound)args,env,globals);
			if (!ReferenceEquals(bindings,KStream.theEmptyStream))
				return_ = ReduceBranchValue((Environment)env.adjoin((Frame)(bindings.getHead())),globals);
			break;
		}
	}

	// Handles a wrong argument count. When exp is Callxoperator the result is the empty stream, a
	// symbol atom is returned as it stands, and any other expression raises
	// OutOfTheLanguageException.
	if (ReferenceEquals(bindings, KStream.theEmptyStream))
	if (ReferenceEquals(exp, TyperSymbols.Callxoperator))
				return_= KStream.theEmptyStream;
			else if (exp is SymbolAtom)
				return_ = exp;
			else throw new OutOfTheLanguageException(exp);;	return return_ ;
	}
		}
}
