/*
 * Three serializable closure types, each of which picks one behaviour by the integer id given to
 * its constructor and runs it in apply. For most ids, apply first matches the argument list
 * against a pattern, which yields either a frame of bindings or the empty stream. It then
 * evaluates a body in the closure's environment extended with that frame. Bodies read and write
 * variables such as m2644, m2650 and m2652 through that environment, so closures that share an
 * environment see each other's stores. IterationClosure builds a further IterationClosure with id
 * 1 and hands it to z12711, and all three apply methods handle a failed match by the same rule.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils.stringUtilities;

namespace PHPTyper.Closures6
{
		/// <summary>
		/// closureid selects one of four cases: 3 is function definition, 2 is assignment, 1
		/// answers false for a typed argument and 0 reads m2644. ifmethod supplies the labelled
		/// steps that EvaluateFunctionDefinition chains together.
		/// </summary>
		[System.Serializable]
public class FunctionDefinitionClosure : ClosureAtom {
	/// <summary>
	/// Returns the value for one label. Labels 241 and 242 are passed as a pair to one
	/// ifinternalfunction built in EvaluateFunctionDefinition, and 243 and 244 to the other. An
	/// unknown label leaves result null.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals)
	{
	Flowable result= null;
	switch(label)
	{
		case 243: result = env.lookupVariable(KnownSymbols.m2614);
			break;
		// Applies m2746 to a four-element list: z12747 applied to m2614, the label m2748, z12749
		// applied to m2650, and the label m2750.
		case 244: result = env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil),null,globals).crossCons(((Sexp)TypeLabels.m2748).crossCons(env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil),null,globals).crossCons(((Sexp)TypeLabels.m2750).crossCons(Compound.nil)))),null,globals);
			break;
		case 241:  result = Globals.FALSE;
			break;
		// Applies z12751 to the two-element list (m2650 z12651).
		case 242: result = env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons(Compound.nil)),null,globals);
			break;
	}
	return result;
	}
	
/// <summary>
/// Accepts only a one-element argument list whose element passes the z12755 type test, and binds
/// m2614 to it. For example, (x) with x of that type yields a frame, while (), (x y) or an untyped
/// x yield the empty stream.
/// </summary>
public Flowable MatchFunctionDefinition(Compound exp,Environment env,Globals globals)
			{
				Frame frame=PairFrame.nil;

					// Casting to object compares by reference, so these tests check for the shared
					// nil and empty-stream instances rather than going through any overloaded
					// equality.
					if ((object)exp != (object) Compound.nil && (object)exp.cdr == (object)Compound.nil)
					   {
						   if(AMHelper.isType(KnownSymbols.z12755,exp.car, env, globals))
							   frame=frame.addBinding(new Binding(KnownSymbols.m2614, exp.car));
						   else
							{
							
							return KStream.theEmptyStream;
							}
						return frame;
					   }
				return KStream.theEmptyStream;
			}
/// <summary>
/// Looks up z12741 and chains two flatmaps, the first over labels 242/241 and the second over
/// 244/243. The second step therefore runs over whatever the first one produces.
/// </summary>
public Flowable EvaluateFunctionDefinition(Environment env,Globals globals) => env.lookupVariable(KnownSymbols.z12741).flatmap(new ifinternalfunction(242,241,this,env,globals)).flatmap(new ifinternalfunction(244,243,this,env,globals));
/// <summary>
/// Binds z12645 to the single argument without any type test; any other list length fails.
/// </summary>
public Flowable MatchAssignment(Compound exp,Environment env,Globals globals)
			{
				Frame frame=PairFrame.nil;

					if ((object)exp != (object) Compound.nil && (object)exp.cdr == (object)Compound.nil)
					   {
						   frame=frame.addBinding(new Binding(KnownSymbols.z12645, exp.car));
						   return frame;

					   }
				return KStream.theEmptyStream;
			}
public Flowable EvaluateAssignment(Environment env,Globals globals) {
	// Stores the argument in m2644 and forces the stream returned by setVariable on the spot, so
	// the store has happened before z12641 is applied to the argument.
	env.setVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
	return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons(Compound.nil),null,globals);
				}
/// <summary>
/// Checks the single argument against type m2730 but binds nothing, so the body runs in the
/// closure's own environment with an empty frame added.
/// </summary>
public Flowable MatchTypedArgument(Compound exp,Environment env,Globals globals)
			{
				Frame frame=PairFrame.nil;

					 	if ((object)exp != (object) Compound.nil && (object)exp.cdr == (object)Compound.nil)
							{
								if(!(AMHelper.isType(KnownSymbols.m2730,exp.car, env, globals)))
									{
									return KStream.theEmptyStream;
									}
								
								return frame;
							}
				return KStream.theEmptyStream;
			}
/// <summary>
/// Answers false whatever argument was matched.
/// </summary>
public Flowable EvaluateFalse(Environment env,Globals globals) => Globals.FALSE;
/// <summary>
/// Performs the same check as MatchTypedArgument; a match leads to reading m2644.
/// </summary>
public Flowable MatchTypedValue(Compound exp,Environment env,Globals globals)
			{
				Frame frame=PairFrame.nil;

					 	if ((object)exp != (object) Compound.nil && (object)exp.cdr == (object)Compound.nil)
							{
								if(!(AMHelper.isType(KnownSymbols.m2730,exp.car, env, globals)))
									{
									return KStream.theEmptyStream;
									}
								
								return frame;
							}
				return KStream.theEmptyStream;
			}
public Flowable EvaluateCurrentValue(Environment env,Globals globals) => env.lookupVariable(KnownSymbols.m2644);
		private int closureid=0;
/// <summary>
/// cid selects the case in apply, and env is later extended with each match's frame.
/// </summary>
public FunctionDefinitionClosure(int cid,Environment env,Globals globals):base(env){this.closureid=cid;}
		/// <summary>
		/// exp decides the result when matching fails: a symbol is returned as it is, z12789 gives
		/// the empty stream, and anything else raises OutOfTheLanguageException. A closureid
		/// outside 0 to 3 leaves frame null, so neither branch runs and null is returned.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp,Globals globals)
		{
		Flowable result = null;
		Flowable frame=null;
		switch(closureid)
		{
		case 3:
			//level:3 function_definition_closure switch label:3
			frame=MatchFunctionDefinition( args, env,globals);
			if ((object)frame != (object)KStream.theEmptyStream)
				result = EvaluateFunctionDefinition(env.adjoin((Frame)frame.getHead()),globals);
			break;
		case 2:
			//level:2 #code closure switch label:2
			frame=MatchAssignment( args, env,globals);
			if ((object)frame != (object)KStream.theEmptyStream)
				result = EvaluateAssignment(env.adjoin((Frame)frame.getHead()),globals);
			break;
		case 1:
			//level:1 #code closure switch label:1
			frame=MatchTypedArgument( args, env,globals);
			if ((object)frame != (object)KStream.theEmptyStream)
				result = EvaluateFalse(env.adjoin((Frame)frame.getHead()),globals);
			break;
		case 0:
			//level:0 #code closure switch label:0
			frame=MatchTypedValue( args, env,globals);
			if ((object)frame != (object)KStream.theEmptyStream)
				result = EvaluateCurrentValue(env.adjoin((Frame)frame.getHead()),globals);
			break;
		
		}
		if ((object)frame == (object)KStream.theEmptyStream)
			if((object)exp == (object)KnownSymbols.z12789)
				result = KStream.theEmptyStream;
			else if (exp is SymbolAtom)
				result = exp;
			else
				throw new OutOfTheLanguageException(exp);

		return result;
	
		}
	}
		/// <summary>
		/// closureid 0 takes an item and passes it to z12711 together with a handler, 1 is that
		/// handler, and 2 and 3 take no arguments and both return m2644.
		/// </summary>
		[System.Serializable]
public class IterationClosure : ClosureAtom {
	public Flowable GetFinalValue(Environment env,Globals globals) => env.lookupVariable(KnownSymbols.m2644);
public Flowable GetCurrentValue(Environment env,Globals globals) => env.lookupVariable(KnownSymbols.m2644);
public Flowable MatchItem(Compound exp,Environment env,Globals globals)
			{
				Frame frame=PairFrame.nil;

					if ((object)exp != (object) Compound.nil && (object)exp.cdr == (object)Compound.nil)
					   {
						   frame=frame.addBinding(new Binding(KnownSymbols.m2614, exp.car));
						   return frame;
					   }
				return KStream.theEmptyStream;
			}
/// <summary>
/// The new IterationClosure has id 1 and captures this env, which already holds the m2614 binding.
/// z12711 therefore receives the list (handler item).
/// </summary>
public Flowable EvaluateItem(Environment env,Globals globals) => env.lookupVariable(KnownSymbols.z12711).apply((new IterationClosure(1,env,globals)).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil)),null,globals);
public Flowable MatchHandler(Compound exp,Environment env,Globals globals)
			{
				Frame frame=PairFrame.nil;

					if ((object)exp != (object) Compound.nil && (object)exp.cdr == (object)Compound.nil)
					   {
						   frame=frame.addBinding(new Binding(KnownSymbols.m2714, exp.car));
						   return frame;
					   }
				return KStream.theEmptyStream;
			}
/// <summary>
/// Wraps the handler bound to m2714 with MUtils.the_sexecuting under z12713, then applies the
/// result to the one-element list holding m2644.
/// </summary>
public Flowable EvaluateHandler(Environment env,Globals globals) => MUtils.the_sexecuting(KnownSymbols.z12713,env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals);
		private int closureid=0;
public IterationClosure(int cid,Environment env,Globals globals):base(env){this.closureid=cid;}
		public override Flowable apply(Compound args,Flowable exp,Globals globals)
		{
		Flowable result = null;
		Flowable frame=null;
		switch(closureid)
		{
		case 1:
			//level:1 function_definition_closure switch label:1
			frame=MatchHandler( args, env,globals);
			if ((object)frame != (object)KStream.theEmptyStream)
				result = EvaluateHandler(env.adjoin((Frame)frame.getHead()),globals);
			break;
		case 3:
			//level:3 #code closure switch label:3
			if ((object)args == (object) Compound.nil)
				{
					// A zero-argument case accepts only the empty list. Setting frame to the empty
					// frame keeps the failure rule below from running, while any argument sets
					// frame to the empty stream so that rule decides the result.
					frame=PairFrame.nil;
					result = GetFinalValue(env.adjoin((Frame)frame.getHead()),globals);
				}
			else
				frame = KStream.theEmptyStream;
			break;
		case 2:
			//level:2 #code closure switch label:2
			if ((object)args == (object) Compound.nil)
				{
					frame=PairFrame.nil;
					result = GetCurrentValue(env.adjoin((Frame)frame.getHead()),globals);
				}
			else
				frame = KStream.theEmptyStream;
			break;
		case 0:
			//level:0 #code closure switch label:0
			frame=MatchItem( args, env,globals);
			if ((object)frame != (object)KStream.theEmptyStream)
				result = EvaluateItem(env.adjoin((Frame)frame.getHead()),globals);
			break;
		
		}
		if ((object)frame == (object)KStream.theEmptyStream)
			if((object)exp == (object)KnownSymbols.z12789)
				result = KStream.theEmptyStream;
			else if (exp is SymbolAtom)
				result = exp;
			else
				throw new OutOfTheLanguageException(exp);

		return result;
	
		}
	}
		/// <summary>
		/// closureid 3 stores a state, 2 reads it back, 1 adds a typed element to the collection
		/// held in m2650, and 0 reads that collection.
		/// </summary>
		[System.Serializable]
public class AccumulatorClosure : ClosureAtom {
	public Flowable MatchState(Compound exp,Environment env,Globals globals)
			{
				Frame frame=PairFrame.nil;

					if ((object)exp != (object) Compound.nil && (object)exp.cdr == (object)Compound.nil)
					   {
						   frame=frame.addBinding(new Binding(KnownSymbols.m2706, exp.car));
						   return frame;
					   }
				return KStream.theEmptyStream;
			}
public Flowable EvaluateSetState(Environment env,Globals globals) {
	// Stores the argument in m2652 and forces the stream at once, but answers m2644 rather than
	// the value it stored.
	env.setVariable(KnownSymbols.m2652,env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
	return env.lookupVariable(KnownSymbols.m2644);
				}
public Flowable GetState(Environment env,Globals globals) => env.lookupVariable(KnownSymbols.m2652);
/// <summary>
/// Accepts exactly one element of type z12689 and binds it as z12685; any other type or list length
/// gives the empty stream.
/// </summary>
public Flowable MatchElement(Compound exp,Environment env,Globals globals)
			{
				Frame frame=PairFrame.nil;

					if ((object)exp != (object) Compound.nil && (object)exp.cdr == (object)Compound.nil)
					   {
						   if(AMHelper.isType(KnownSymbols.z12689,exp.car, env, globals))
							   frame=frame.addBinding(new Binding(KnownSymbols.z12685, exp.car));
						   else
							{
							
							return KStream.theEmptyStream;
							}
						return frame;
					   }
				return KStream.theEmptyStream;
			}
/// <summary>
/// Replaces m2650 with the result of applying z12695 to (m2650 z12685), and returns whatever
/// setVariable returns. For example, with m2650 holding c and element e, m2650 becomes z12695
/// applied to (c e).
/// </summary>
public Flowable EvaluateAddElement(Environment env,Globals globals) => env.setVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons(Compound.nil)),null,globals));
public Flowable GetElements(Environment env,Globals globals) => env.lookupVariable(KnownSymbols.m2650);
		private int closureid=0;
public AccumulatorClosure(int cid,Environment env,Globals globals):base(env){this.closureid=cid;}
		public override Flowable apply(Compound args,Flowable exp,Globals globals)
		{
		Flowable result = null;
		Flowable frame=null;
		switch(closureid)
		{
		case 3:
			//level:3 function_definition_closure switch label:3
			frame=MatchState( args, env,globals);
			if ((object)frame != (object)KStream.theEmptyStream)
				result = EvaluateSetState(env.adjoin((Frame)frame.getHead()),globals);
			break;
		case 2:
			//level:2 #code closure switch label:2
			if ((object)args == (object) Compound.nil)
				{
					// An empty argument list reads m2652; anything else falls through to the
					// failure rule.
					frame=PairFrame.nil;
					result = GetState(env.adjoin((Frame)frame.getHead()),globals);
				}
			else
				frame = KStream.theEmptyStream;
			break;
		case 1:
			//level:1 #code closure switch label:1
			frame=MatchElement( args, env,globals);
			if ((object)frame != (object)KStream.theEmptyStream)
				result = EvaluateAddElement(env.adjoin((Frame)frame.getHead()),globals);
			break;
		case 0:
			//level:0 #code closure switch label:0
			if ((object)args == (object) Compound.nil)
				{
					// Reads the collection in m2650 only when no arguments are given.
					frame=PairFrame.nil;
					result = GetElements(env.adjoin((Frame)frame.getHead()),globals);
				}
			else
				frame = KStream.theEmptyStream;
			break;
		
		}
		if ((object)frame == (object)KStream.theEmptyStream)
			if((object)exp == (object)KnownSymbols.z12789)
				result = KStream.theEmptyStream;
			else if (exp is SymbolAtom)
				result = exp;
			else
				throw new OutOfTheLanguageException(exp);

		return result;
	
		}
	}
}
