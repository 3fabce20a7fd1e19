/*
 * Builds a module value that registers itself in an environment and, when its body runs, fills
 * that environment with closure objects and constants. Define creates the module and binds it
 * under the given functor, and the constructor also binds it under z12765, the type that
 * TypeCheckClosure later tests arguments against with AMHelper.isType. execbody defines its
 * symbols in a fixed order, pairing each closure class with a closureid from 0 to 3 that picks the
 * branch its apply runs. Along the way it evaluates an expression that reads symbols bound just
 * before it. match accepts only an empty argument list.
 */
namespace PHPTyper.Closures6
{
  /// <summary>
  /// execbody reads z12649, z12651, z12653 and m2736 without defining them itself, so their values
  /// come from the environment passed in. Every closure it creates receives that same env in its
  /// constructor, so the closures share the bindings made here.
  /// </summary>
  [System.Serializable]
  public class BasicTypesModule : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
  {
		 /// <summary>
		 /// Creates a new module over env and globals, binds it to functor, and returns what
		 /// defineVariable returns. The constructor has already bound the same object under z12765,
		 /// so after Define the module can be reached under both names.
		 /// </summary>
		 public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Define( Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		  return   env.defineVariable( functor,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.BasicTypesModule(  env,  globals));
		}
		
		
		/// <summary>
		/// The order of definitions matters: later lines look up or apply symbols that earlier
		/// lines bound, such as m2644 and z12737 in the evaluation near the end. Each closure keeps
		/// env, so StateClosure and TypedStateClosure read and write m2644, m2648 and m2650 in this
		/// environment.
		/// </summary>
		public override void execbody( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		   // StateClosure id 0 takes one argument and stores it into m2644 through setVariable, so
		   // z12641 acts as the setter for the value defined further down under m2644.
		   env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12641,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.StateClosure(  0,  env,  globals));
		  // m2648, m2650 and m2652 start out with the current values of z12649, z12651 and z12653.
		  // StateClosure ids 2 and 3 later read and set m2648, and TypedStateClosure id 3 sets
		  // m2650.
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2648,  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.z12649));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2650,  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.z12651));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2652,  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.z12653));
		  // StateClosure id 1 takes no arguments and returns FALSE. Id 2 takes none and returns
		  // m2648. Id 3 takes one argument and sets m2648 to it.
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2654,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.StateClosure(  1,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12657,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.StateClosure(  2,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2660,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.StateClosure(  3,  env,  globals));
		  // TypedStateClosure ids 0 and 2 return m2644 when given no arguments. Ids 1 and 3 accept
		  // one argument only when AMHelper.isType accepts it, against z12677 and z12689
		  // respectively; id 3 then stores that argument in m2650.
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12667,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.TypedStateClosure(  0,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2670,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.TypedStateClosure(  1,  env,  globals));
		  // m2678 and z12681 are the symbols that TypeCheckClosure passes to MUtils.the_sexecuting
		  // in ApplyPredicate and EvaluateTypeRule.
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2678,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.TypedStateClosure(  2,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12681,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.TypedStateClosure(  3,  env,  globals));
		  // m2690 and z12693 are also passed to MUtils.the_sexecuting by
		  // TypeCheckClosure.EvaluateTypeRule.
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2690,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.VariableClosure(  0,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12693,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.VariableClosure(  1,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12699,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.VariableClosure(  2,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2702,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.VariableClosure(  3,  env,  globals));
		  // ChainClosure is registered with ids 0, 2 and 3 here.
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12709,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.ChainClosure(  0,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12719,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.ChainClosure(  2,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2722,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.ChainClosure(  3,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2722,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.ListTypeClosure(  0,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12731,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.ListTypeClosure(  1,  env,  globals));
		  // z12735 is bound to the Globals.FALSE object and z12741, below, to Globals.TRUE. The
		  // closures compare results with these objects by reference.
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12735,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
		  // m2644 gets the result of applying m2736 to an empty argument list with a null
		  // expression. StateClosure id 0 and TypedStateClosure ids 0 and 2 later set and return
		  // this value, and the evaluation below reads it, so it must be bound first.
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2644,  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.m2736).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null,  globals));
		  // ListTypeClosure id 2 is bound to z12737 here, before the evaluation below applies
		  // z12737.
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12737,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.ListTypeClosure(  2,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12741,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2742,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.ListTypeClosure(  3,  env,  globals));
		  // m2756 is the symbol TypeCheckClosure.RunExecution hands to MUtils.the_sexecuting, and
		  // m2766 the one EvaluateDefinition hands to it.
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2756,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.RuleClosure(  0,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2766,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.RuleClosure(  1,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2766,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.RuleClosure(  2,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2766,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.RuleClosure(  3,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2766,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.QueryClosure2(  0,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.m2766,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.QueryClosure2(  1,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12819,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.QueryClosure2(  2,  env,  globals));
		  ( ( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
		  // Applies z12737 to a one-element list holding the current m2644 value and forces all
		  // its solutions at this point. At this point m2644 and z12737 are bound, and
		  // QueryClosure2 id 3 and the MatchClosure3 entries are not yet defined.
		  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.z12737).apply( env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.m2644).crossCons( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null,  globals).forceAllSolutions();
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12839,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.QueryClosure2(  3,  env,  globals));
		  // z12759 holds MatchClosure3 id 1, which TypeCheckClosure.EvaluateTypeRule applies with
		  // no arguments to produce m2758. z12713 is the symbol that ApplyToEmptyArguments looks
		  // up.
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12843,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.MatchClosure3(  0,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12759,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.MatchClosure3(  1,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12713,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.MatchClosure3(  2,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12713,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.MatchClosure3(  3,  env,  globals));
		  env.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12713,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new  global::PHPTyper.Closures6.ValuePrimitive(  0,  env,  globals));
		}
		
		
		/// <summary>
		/// Succeeds only for an empty argument list, returning the empty PairFrame as a single
		/// solution with no bindings. Any argument gives theEmptyStream, meaning no match. For
		/// example, nil gives PairFrame.nil and (x) gives the empty stream.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe15 =  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		  if(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      return  cframe15;
		    }
		  else
		    {
		      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		    }
		}
		
		/// <summary>
		/// Passes z12997 to the base TypeConstructor and stores e and g in the inherited env and
		/// globals fields. It sets type to z12765 and binds z12765 to this object in e, so that
		/// binding exists as soon as the module is built, before Define binds the functor.
		/// </summary>
		public BasicTypesModule( Zenletia.Kablok.Runtime.evaluator.environments.Environment e,  Zenletia.Kablok.Runtime.evaluator.Globals g) : base( global::PHPTyper.Closures6.KnownSymbols.z12997)
		{
		   this.env =  e;
		   this.globals =  g;
		  this.type =  global::PHPTyper.Closures6.KnownSymbols.z12765;
		  e.defineVariable( global::PHPTyper.Closures6.KnownSymbols.z12765,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) this);
		}
  }

}
