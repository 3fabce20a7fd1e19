/*
 * Three serializable closure types handle calls for the runtime's s-expression evaluator, and each
 * one picks its behaviour from the integer id given at construction. In every apply, the chosen
 * case first runs a matcher on the argument list. The matcher returns either a frame of bindings,
 * possibly empty, or theEmptyStream. On a match, the case body runs in the closure's environment
 * extended by that frame. Bodies read and write variables through that environment, so closures
 * built over the same environment see each other's changes, and VariableBindingClosure case 3
 * builds a case-4 closure of its own class over its current environment. When matching fails, all
 * three classes treat exp the same way: they return the empty stream for z12789, return exp itself
 * when it is a symbol, and otherwise throw OutOfTheLanguageException.
 */
namespace PHPTyper.Closures6
{
    /// <summary>
    /// Closure with four behaviours (ids 0 to 3), each a matcher paired with a body; ids 1 and 3
    /// also reach ifmethod through the ifinternalfunction objects that FlatmapInternalFunctions
    /// creates.
    /// </summary>
    [System.Serializable]

    public class FunctionTypeClosure
        : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {

        /// <summary>
        /// Evaluates one numbered branch on behalf of the ifinternalfunction objects built in
        /// FlatmapInternalFunctions, which receive this instance as an Ifable together with the
        /// label pairs 314/313 and 316/315; env is whatever environment that caller passes,
        /// normally one where MatchOperandType has bound m2614.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        ifmethod(
            int label,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals )
        {
            // Stays null for any label outside 313 to 316, so an unknown label returns null rather
            // than a stream.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable
            _result = null;

            switch (label)
            {

                // Yields the operand that MatchOperandType bound to m2614 in case 1 of apply,
                // unchanged.
                case 315:
                    _result =
                        env.lookupVariable
                                (KnownSymbols.m2614)
                        ;
                    break;

                case 316:
                    // Builds a four-element list and hands it to m2746: the result of z12747
                    // applied to (m2614), the label TypeLabels.m2748, the result of z12749 applied
                    // to (m2650), and the label TypeLabels.m2750; the inner calls are evaluated
                    // before the outer list is consed.
                    _result =
                        env.lookupVariable
                                (KnownSymbols.m2746).apply(
                            env.lookupVariable
                                     (KnownSymbols.z12747).apply(
                                env.lookupVariable
                                        (KnownSymbols.m2614).crossCons(
                                    (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                                ),
                                                                null,
                                globals).crossCons(
                                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TypeLabels.m2748).crossCons(
                                    env.lookupVariable
                                           (KnownSymbols.z12749).apply(
                                        env.lookupVariable
                                                (KnownSymbols.m2650).crossCons(
                                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                                        ),
                                                                                null,
                                        globals).crossCons(
                                        ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TypeLabels.m2750).crossCons(
                                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                                        )
                                    )
                                )
                            ),
                                                        null,
                            globals);
                    break;

                // Label 313 is the partner of 314 in the first ifinternalfunction and yields the
                // constant FALSE.
                case 313:
                    _result =
                        Zenletia.Kablok.Runtime.evaluator.Globals.FALSE
                        ;
                    break;

                case 314:
                    // Applies z12751 to the two-element list (m2650 z12651), both of which are
                    // read from env at call time.
                    _result =
                        env.lookupVariable
                                (KnownSymbols.z12751).apply(
                            env.lookupVariable
                                    (KnownSymbols.m2650).crossCons(
                                env.lookupVariable
                                        (KnownSymbols.z12651).crossCons(
                                    (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                                )
                            ),
                                                        null,
                            globals);
                    break;
            }
            // Every handled label assigns _result before breaking, so null comes back only for
            // labels outside 313 to 316.
            return _result;
        }

	    /// <summary>
	    /// Matcher for id 3: accepts exactly one argument of type z12765 and binds it to z12761 in
	    /// a fresh frame; any other shape or type gives theEmptyStream.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		MatchTypedOperand(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,               
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{   

			// Starts from the empty frame, so the returned frame holds at most the single binding
			// added below.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame  _frame_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

			// The inner else pairs with the cdr test and the outer else with the nil test; for
			// args (a) the cdr is nil and matching proceeds, for (a b) the cdr is (b) and for ()
			// the first test fails, and both of those return theEmptyStream.
			if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) if (exp.cdr== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
            {
				// The type check runs only after the one-argument shape is confirmed, so exp.car
				// is never read on an empty list.
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765,exp.car,env,globals)) _frame_ = _frame_.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761,exp.car)); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

                return _frame_;

			}  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 

		} //end of MatchTypedOperand

	    /// <summary>
	    /// Body for id 3: applies z12617 to (m2644, z12761), passes that result with m2678 through
	    /// MUtils.the_sexecuting, and calls what comes back with an empty argument list.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		ApplyTypedOperand(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

            // The inner apply runs first; only its result goes to the_sexecuting, and the trailing
            // apply with Compound.nil supplies zero arguments.
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2678      ,env.lookupVariable(KnownSymbols.z12617).apply(
            	env.lookupVariable(KnownSymbols.m2644).crossCons(
                	env.lookupVariable(KnownSymbols.z12761).crossCons(
                    	(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            		)
            	),
            	null,globals
            ))    .apply( 

            	(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals );

		} //end of ApplyTypedOperand

	    /// <summary>
	    /// Matcher for id 2, same test as MatchTypedOperand: one argument of type z12765, bound to
	    /// z12761, otherwise theEmptyStream.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		MatchTypedOperandChecked(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,               
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{   

			Zenletia.Kablok.Runtime.evaluator.environments.Frame  _frame_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

			if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) if (exp.cdr== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
            {
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765,exp.car,env,globals)) _frame_ = _frame_.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761,exp.car)); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

                return _frame_;

			}  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 

		} //end of MatchTypedOperandChecked

	    /// <summary>
	    /// Body for id 2: creates m2758 from z12759, puts it through three setup calls that use
	    /// m2650 and the z12761 operand, and returns m2758; the order matters because each later
	    /// step reads the m2758 defined first.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		BindResultVariable(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

        ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable   (KnownSymbols.m2758,env.lookupVariable(KnownSymbols.z12759).apply(

            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)    
            							   ,null,globals 
        ))).forceAllSolutions( );

        // Applies what the_sexecuting gives for z12681 on m2758 to (m2650); the result is
        // discarded and only forced.
        Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12681      , env.lookupVariable(KnownSymbols.m2758) ).apply(
            	env.lookupVariable(KnownSymbols.m2650).crossCons(
            	(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            	),
            	null,globals
            ).forceAllSolutions( );

		// Applies m2760 to (m2758 z12761), linking the new value with the matched operand; forced
		// and discarded like the step above.
		env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals).forceAllSolutions( );
		// Calls the_sexecuting(m2690, z12761) with no arguments, then passes that single result to
		// the_sexecuting(z12693, m2758); the inner call is evaluated first.
		Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12693,env.lookupVariable(KnownSymbols.m2758)).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2690,env.lookupVariable(KnownSymbols.z12761)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).forceAllSolutions();

		// Returns m2758 as it stands after the three forced steps, not the results of those steps.
		return env.lookupVariable(KnownSymbols.m2758);

		} //end of BindResultVariable

	    /// <summary>
	    /// Matcher for id 1: one argument of type z12755, bound to m2614, which ifmethod labels 315
	    /// and 316 read later.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		MatchOperandType(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,               
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{   

			Zenletia.Kablok.Runtime.evaluator.environments.Frame  _frame_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

			if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) if (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
            {
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12755,exp.car,env,globals)) _frame_ = _frame_.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614,exp.car)); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

                return _frame_;

			}  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 

		} //end of MatchOperandType

	    /// <summary>
	    /// Body for id 1: takes the stream in z12741 and flatmaps it twice, first through labels
	    /// 314/313, then pushes the resulting stream through labels 316/315, with both stages
	    /// evaluated by ifmethod on this closure.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		FlatmapInternalFunctions(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

	        // The second flatmap works on the output of the first, so reversing them would change
	        // which elements reach labels 316/315.
	        return         
                env.lookupVariable(KnownSymbols.z12741)
                .flatmap( 
                    new Zenletia.Kablok.Runtime.utils.ifinternalfunction(314, 313,
                        (Zenletia.Kablok.Runtime.utils.Ifable)this,
                        env, globals
                    ))
                .flatmap( 
                    new Zenletia.Kablok.Runtime.utils.ifinternalfunction(316, 315,
                        (Zenletia.Kablok.Runtime.utils.Ifable)this,
                        env, globals
                    ))
                ;

		} //end of FlatmapInternalFunctions

	    /// <summary>
	    /// Matcher for id 0: accepts any single argument without a type check and binds it to
	    /// z12645; zero or several arguments give theEmptyStream.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		MatchSingleSymbol(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,               
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{   

			Zenletia.Kablok.Runtime.evaluator.environments.Frame  _frame_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

			if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) if (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
            {

                _frame_ = _frame_.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12645,exp.car));

                return _frame_;

			}  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 

		} //end of MatchSingleSymbol

	    /// <summary>
	    /// Body for id 0: copies the argument into m2644, then returns z12641 applied to that same
	    /// argument.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		BindAndEvaluateSymbol(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

            // The assignment is forced before the call below, so z12641 runs after m2644 already
            // holds the new value.
            env.setVariable    (KnownSymbols.m2644   ,env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions( );

            return         env.lookupVariable(KnownSymbols.z12641).apply(
                env.lookupVariable(KnownSymbols.z12645).crossCons(
                    (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                ),
                null,
                globals);

		} //end of BindAndEvaluateSymbol

		/// <summary>
		/// Selects the case that apply runs; set once in the constructor and not changed
		/// afterwards.
		/// </summary>
		private int closureid = 0;

        /// <summary>
        /// Stores the id; env is handed to the ClosureAtom base, and apply later uses it as the
        /// environment to extend.
        /// </summary>
        public FunctionTypeClosure(
        	int cid,
        	Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
        	Zenletia.Kablok.Runtime.evaluator.Globals globals
        )
        : 
            base( env )
        {      

    	closureid = cid;
        }

        /// <summary>
        /// Dispatches on closureid: runs that case's matcher on args and, on success, runs its body
        /// in env adjoined with the head of the matched frame; env here is the environment member
        /// inherited from ClosureAtom, not a parameter.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        apply( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
               Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
               Zenletia.Kablok.Runtime.evaluator.Globals globals )
        {
        	// Stays null when the matcher fails or closureid has no case.
        	Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
        	// Null in the default case, which then skips the fallback below and returns null.
        	Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null;  		
    	
			switch (closureid) 
			{

                case 3:
                	frame = MatchTypedOperand(args,env,globals);
                	// Reference comparison against the shared theEmptyStream instance is how a
                	// failed match is recognised, and the body runs only when it does not match.
                	if(!object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                	_result = ApplyTypedOperand(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
			
                    break;
                    
                case 2:
                	frame = MatchTypedOperandChecked(args,env,globals);
                	if(!object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                	_result = BindResultVariable(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
			
                    break;
                    
                case 1:
                	frame = MatchOperandType(args,env,globals);
                	if(!object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                	_result = FlatmapInternalFunctions(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
			
                    break;
                    
                case 0:
                	frame = MatchSingleSymbol(args,env,globals);
                	if(!object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                	_result = BindAndEvaluateSymbol(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
			
                    break;
                    
			    default: break; 
			}
    
			// Reached after any failed match: exp equal to z12789 gives the empty stream, a
			// SymbolAtom exp is returned as the result, and any other exp raises
			// OutOfTheLanguageException.
			if(object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
			    if( exp == KnownSymbols.z12789)
			        _result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	            else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
	                _result = exp;
	            else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);

        	// Either the body's result, the fallback's result, or null for an unknown id.
        	return _result;

        } //end of apply

    } // end of class FunctionTypeClosure

    /// <summary>
    /// Closure with four behaviours (ids 0 to 3) that answer with either FALSE or the value of
    /// m2644, depending on the id and on whether the single argument has type m2730.
    /// </summary>
    [System.Serializable]

    public class TypeCheckClosure5
        : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {

	    /// <summary>
	    /// Matcher for id 3: succeeds with an empty frame when there is exactly one argument and it
	    /// has type m2730, and gives theEmptyStream otherwise; it binds nothing.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		MatchNonTypeArgument(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,               
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{   

			Zenletia.Kablok.Runtime.evaluator.environments.Frame  _frame_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

			// The return that follows the negated isType is the failure branch; a single
			// m2730-typed argument reaches the else and returns the empty frame.
			if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) if (exp.cdr== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;  else return _frame_; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 

		} //end of MatchNonTypeArgument

	    /// <summary>
	    /// Body for id 3, returning the constant FALSE regardless of the matched argument.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		ReturnFalse(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;

		} //end of ReturnFalse

	    /// <summary>
	    /// Matcher for id 2, same test as MatchNonTypeArgument: one argument of type m2730, an
	    /// empty frame on success.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		MatchNonTypeArgumentChecked(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,               
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{   

			Zenletia.Kablok.Runtime.evaluator.environments.Frame  _frame_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

			if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) if (exp.cdr== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;  else return _frame_; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 

		} //end of MatchNonTypeArgumentChecked

	    /// <summary>
	    /// Body for id 2: returns the current value of m2644 from the closure's environment, since
	    /// the matched frame adds no bindings.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		LookupSubject(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

			return env.lookupVariable    (KnownSymbols.m2644   );

		} //end of LookupSubject

	    /// <summary>
	    /// Body for id 1, reached only with zero arguments; returns m2644.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		LookupSubjectFallback(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

			return env.lookupVariable    (KnownSymbols.m2644   );

		} //end of LookupSubjectFallback

	    /// <summary>
	    /// Body for id 0, reached only with zero arguments; returns m2644.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		LookupSubjectDefault(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

			return env.lookupVariable    (KnownSymbols.m2644   );

		} //end of LookupSubjectDefault

		/// <summary>
		/// Selects the case that apply runs; set once in the constructor.
		/// </summary>
		private int closureid = 0;

        public TypeCheckClosure5(
        	int cid,
        	Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
        	Zenletia.Kablok.Runtime.evaluator.Globals globals
        )
        : 
            base( env )
        {      

    	closureid = cid;
        }

        /// <summary>
        /// Same dispatch and failure handling as FunctionTypeClosure.apply, except that ids 0 and 1
        /// accept only an empty argument list and have no matcher method.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        apply( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
               Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
               Zenletia.Kablok.Runtime.evaluator.Globals globals )
        {
        	Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
        	Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null;  		
    	
			switch (closureid) 
			{

                // Ids 3 and 2 share a matcher test but differ in result: id 3 yields FALSE, id 2
                // yields m2644.
                case 3:
                	frame = MatchNonTypeArgument(args,env,globals);
                	if(!object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                	_result = ReturnFalse(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
			
                    break;
                    
                case 2:
                	frame = MatchNonTypeArgumentChecked(args,env,globals);
                	if(!object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                	_result = LookupSubject(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
			
                    break;
                    
                case 1:
                	// A reference check against Compound.nil replaces a matcher here: () runs the
                	// body with the empty frame, and any argument sets frame to theEmptyStream so
                	// the fallback below handles exp.
                	if(object.ReferenceEquals(args, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                	frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                	_result = LookupSubjectFallback(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
                	} else
                		frame = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                    
                case 0:
                	if(object.ReferenceEquals(args, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                	frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                	_result = LookupSubjectDefault(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
                	} else
                		frame = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                    
			    default: break; 
			}
    
			// Same fallback as in FunctionTypeClosure: z12789 gives the empty stream, a symbol exp
			// is returned, anything else throws.
			if(object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
			    if( exp == KnownSymbols.z12789)
			        _result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	            else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
	                _result = exp;
	            else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);

        	return _result;

        } //end of apply

    } // end of class TypeCheckClosure5

    /// <summary>
    /// Closure with five behaviours (ids 0 to 4) that store, read and update variables in its
    /// environment; id 3 passes a new id-4 instance to z12711.
    /// </summary>
    [System.Serializable]

    public class VariableBindingClosure
        : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {

	    /// <summary>
	    /// Matcher for id 3: binds any single argument to m2614 with no type check.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		MatchVariableName(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,               
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{   

			Zenletia.Kablok.Runtime.evaluator.environments.Frame  _frame_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

			if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) if (exp.cdr== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
            {

                _frame_ = _frame_.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614,exp.car));

                return _frame_;

			}  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 

		} //end of MatchVariableName

	    /// <summary>
	    /// Body for id 3: applies z12711 to a two-element list whose first item is a new id-4
	    /// closure over the current environment and whose second is the m2614 argument.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		ApplyClosureCall(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

            // The new closure captures env after m2614 is adjoined, so when z12711 calls it, its
            // body runs in an environment that still sees that binding.
            return         env.lookupVariable(KnownSymbols.z12711).apply(
                new VariableBindingClosure(4, env,globals).crossCons(
    				env.lookupVariable(KnownSymbols.m2614).crossCons(
        				(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    )
                ),
                                null,
                globals);

		} //end of ApplyClosureCall

	    /// <summary>
	    /// Matcher for id 4: binds any single argument to m2714.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		MatchLabelArgument(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,               
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{   

			Zenletia.Kablok.Runtime.evaluator.environments.Frame  _frame_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

			if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) if (exp.cdr== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
            {

                _frame_ = _frame_.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2714,exp.car));

                return _frame_;

			}  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 

		} //end of MatchLabelArgument

	    /// <summary>
	    /// Body for id 4: passes m2714 with z12713 through MUtils.the_sexecuting and applies the
	    /// result to (m2644).
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		ExecuteLabel(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12713      ,env.lookupVariable(KnownSymbols.m2714)).apply(
            	env.lookupVariable(KnownSymbols.m2644).crossCons(
            	(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            	),
            	null,globals
            )   ;

		} //end of ExecuteLabel

	    /// <summary>
	    /// Matcher for id 2: binds any single argument to m2706.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		MatchValueArgument(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,               
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{   

			Zenletia.Kablok.Runtime.evaluator.environments.Frame  _frame_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

			if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) if (exp.cdr== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
            {

                _frame_ = _frame_.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2706,exp.car));

                return _frame_;

			}  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 

		} //end of MatchValueArgument

	    /// <summary>
	    /// Body for id 2: stores the argument in m2652, then returns m2644 rather than the stored
	    /// value.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		StoreValueArgument(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

            // m2652 is the variable ReadStoredValue returns for id 1, so a closure with id 1 over
            // the same environment can read what is stored here; the set is forced before the
            // lookup below.
            env.setVariable    (KnownSymbols.m2652   ,env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions( );

            return         env.lookupVariable(KnownSymbols.m2644);

		} //end of StoreValueArgument

	    /// <summary>
	    /// Body for id 1, reached only with zero arguments; returns the current m2652.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		ReadStoredValue(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

            return         env.lookupVariable(KnownSymbols.m2652);

		} //end of ReadStoredValue

	    /// <summary>
	    /// Matcher for id 0: one argument of type z12689, bound to z12685, otherwise
	    /// theEmptyStream.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		MatchTypeArgument(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,               
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{   

			Zenletia.Kablok.Runtime.evaluator.environments.Frame  _frame_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

			if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) if (exp.cdr== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
            {
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12689,exp.car,env,globals)) _frame_ = _frame_.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12685,exp.car)); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

                return _frame_;

			}  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;  else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 

		} //end of MatchTypeArgument

	    /// <summary>
	    /// Body for id 0: replaces m2650 with the result of z12695 applied to (old m2650, z12685)
	    /// and returns what setVariable returns, without forcing it.
	    /// </summary>
	    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		ReassignVariable(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,                   
			Zenletia.Kablok.Runtime.evaluator.Globals globals ) 
		{ 

            // The old m2650 is read while the argument list is built, before setVariable runs, so
            // the new value is derived from the previous one.
            return env.setVariable    (KnownSymbols.m2650   ,env.lookupVariable(KnownSymbols.z12695).apply(
                env.lookupVariable(KnownSymbols.m2650).crossCons(
                    env.lookupVariable(KnownSymbols.z12685).crossCons(
                        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    )
                ),
                null,globals
            ));

        }//end of ReassignVariable

		/// <summary>
		/// Selects the case that apply runs; ids 0 to 4 are handled, and ApplyClosureCall creates
		/// instances with id 4.
		/// </summary>
		private int closureid = 0;

        public VariableBindingClosure(
        	int cid,
        	Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
        	Zenletia.Kablok.Runtime.evaluator.Globals globals
        )
        : 
            base( env )
        {      

    	closureid = cid;
        }

        /// <summary>
        /// Same dispatch and failure handling as the other two classes; id 1 alone takes an empty
        /// argument list instead of a matcher.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        apply( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
               Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
               Zenletia.Kablok.Runtime.evaluator.Globals globals )
        {
        	Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
        	Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null;  		
    	
			switch (closureid) 
			{

                case 4:
                	frame = MatchLabelArgument(args,env,globals);
                	if(!object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                	_result = ExecuteLabel(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
			
                    break;
                    
                case 3:
                	frame = MatchVariableName(args,env,globals);
                	if(!object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                	_result = ApplyClosureCall(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
			
                    break;
                    
                case 2:
                	frame = MatchValueArgument(args,env,globals);
                	if(!object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                	_result = StoreValueArgument(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
			
                    break;
                    
                // With args () the body runs in env adjoined with the empty frame; any argument
                // sets frame to theEmptyStream so the fallback handles exp.
                case 1:
                	if(object.ReferenceEquals(args, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                	frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                	_result = ReadStoredValue(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
                	} else
                		frame = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                    
                case 0:
                	frame = MatchTypeArgument(args,env,globals);
                	if(!object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                	_result = ReassignVariable(
                        env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())
                    ,globals);
			
                    break;
                    
			    default: break; 
			}
    
			// Same fallback as the other classes: z12789 gives the empty stream, a symbol exp is
			// returned as is, and any other exp throws OutOfTheLanguageException.
			if(object.ReferenceEquals(frame, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
			    if( exp == KnownSymbols.z12789)
			        _result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	            else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
	                _result = exp;
	            else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);

        	return _result;

        } //end of apply

    } // end of class VariableBindingClosure
}
