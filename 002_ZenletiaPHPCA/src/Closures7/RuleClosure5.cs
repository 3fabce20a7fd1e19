/*
 * Implements a group of interpreter closures in one class, where closureid picks which lambda body
 * apply runs. apply binds the argument list into a frame by arity, then runs the chosen body in
 * the captured environment extended with that frame. Bodies create more RuleClosure5 instances:
 * closure 0 maps closure 1 over a constants table, closure 3 returns closure 4, which answers
 * messages about OwnerTable and Tables, and closure 4 maps closure 5 over Tables. Conditional
 * branches continue through integer labels in ifmethod, and value callbacks continue through small
 * labels in call.
 */
using Zenletia.Kablok.Runtime.evaluator ;
using Zenletia.Kablok.Runtime.exceptions ;
using Zenletia.Kablok.Runtime.evaluator.streams ;
using Zenletia.Kablok.Runtime.evaluator.environments ;
using Zenletia.Kablok.Runtime.parser.sexpressions ;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms ;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds ;
using Zenletia.Kablok.Runtime.utils ;
using compounds = Zenletia.Kablok.Runtime.parser.sexpressions.compounds ;
using environments = Zenletia.Kablok.Runtime.evaluator.environments ;
using streams = Zenletia.Kablok.Runtime.evaluator.streams ;
using atoms = Zenletia.Kablok.Runtime.parser.sexpressions.atoms ;


namespace Zenletia.PHPCA.Closures7
{
    /// <summary>
    /// Each instance carries one closureid and the environment handed to the base constructor, so
    /// one class serves as every lambda body in this group.
    /// </summary>
    [System.Serializable]
    public class RuleClosure5 :	ClosureAtom
    {
        /// <summary>
        /// Runs the branch named by a conditional continuation. Each ifinternalfunction carries two
        /// labels, and these pairs chain into a cond. EvaluateHead tests Code against EtPropagate
        /// with 1872/1871, then 1871 tests EtAddTable with 1870/1869, 1869 tests EtGetOwner with
        /// 1868/1867, and 1867 tests EtGetTables with 1866/1865. A Code matching none of these ends
        /// at 1865, which yields FALSE.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        { 
            Flowable result = null;
            switch (label) {
                case 1871: result= env.lookupVariable(PredefinedSymbols.EqualSign).apply(env.lookupVariable(PredefinedSymbols.Code).crossCons(env.lookupVariable(PredefinedSymbols.EtAddTable).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new ifinternalfunction(1870, 1869,this,env,globals)) ; break;
                case 1872: result= FinishDefinitions(env,globals) ; break;
                case 1869: result= env.lookupVariable(PredefinedSymbols.EqualSign).apply(env.lookupVariable(PredefinedSymbols.Code).crossCons(env.lookupVariable(PredefinedSymbols.EtGetOwner).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new ifinternalfunction(1868, 1867,this,env,globals)) ; break;
                case 1870: result= SetAndForce(env,globals) ; break;
                case 1867: result= env.lookupVariable(PredefinedSymbols.EqualSign).apply(env.lookupVariable(PredefinedSymbols.Code).crossCons(env.lookupVariable(PredefinedSymbols.EtGetTables).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new ifinternalfunction(1866, 1865,this,env,globals)) ; break;
                case 1868: result= env.lookupVariable(PredefinedSymbols.OwnerTable) ; break;
                case 1865: result= Globals.FALSE ; break;
                case 1866: result= env.lookupVariable(PredefinedSymbols.Tables) ; break;
                case 1863: result= Globals.TRUE ; break;
                // Builds the pair (K . symbol type of the KPrefix/K lookup) with ListStar, puts it
                // at the front of GlobalVars with ConsSegment, and stores the new segment back
                // with setVariable.
                case 1864: result= env.setVariable(PredefinedSymbols.GlobalVars, env.lookupVariable(PredefinedSymbols.ConsSegment).apply(env.lookupVariable(PredefinedSymbols.ListStar).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(env.lookupVariable(PredefinedSymbols.StGetSymbolType).apply(env.lookupVariable(PredefinedSymbols.Lookup).apply(WellKnownAtoms.KPrefix.crossCons(env.lookupVariable(PredefinedSymbols.K).crossCons((Flowable)Compound.nil)),null,globals).crossCons((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil)),null,globals).crossCons(env.lookupVariable(PredefinedSymbols.GlobalVars).crossCons((Flowable)Compound.nil)),null,globals)) ; break;
                case 1861: result= Globals.FALSE ; break;
                // Evaluates IsDefinedP and picks V (1860) or FALSE (1859). The outcome then goes
                // through call label 3 (ReduceIfFalse), which tries again when that value is
                // FALSE.
                case 1862: result= env.lookupVariable(PredefinedSymbols.IsDefinedP).flatmap(new ifinternalfunction(1860, 1859,this,env,globals)).flatmap(new GenericInternalFunction(this, 3, env, globals)) ; break;
                case 1859: result= Globals.FALSE ; break;
                case 1860: result= env.lookupVariable(PredefinedSymbols.V) ; break;
                case 1857: result= Globals.TRUE ; break;
                case 1858: result= Globals.FALSE ; break;
             } return result;
        }
        
        /// <summary>
        /// Binds exactly three arguments, in order, to OwnerTable, Key and Value. Any other length
        /// returns the empty stream, which apply treats as a failed match.
        /// </summary>
        public Flowable BindThreeArgs(compounds.Compound exp, environments.Environment env, Globals globals){
            ;
            environments.Frame frame=environments.PairFrame.nil;if ((exp.Length()==3)){
            frame=frame.addBinding(new environments.Binding(PredefinedSymbols.OwnerTable, exp.car));
            exp=exp.cdr;
            frame=frame.addBinding(new environments.Binding(PredefinedSymbols.Key, exp.car));
            exp=exp.cdr;
            frame=frame.addBinding(new environments.Binding(PredefinedSymbols.Value, exp.car));
            exp=exp.cdr;
            return frame;} else return streams.KStream.theEmptyStream; }
        
        public Flowable RunBody(Environment env, Globals globals){
            // forceAllSolutions runs the definition to completion here, and its own value is
            // discarded.
            ;
                ((Sexp)env.defineVariable(PredefinedSymbols.Tables, env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.OwnerTable).crossCons((Flowable)Compound.nil),null,globals))).forceAllSolutions()
                    ;
            // Returns the pair (closure 4 . Value). The new closure shares this environment, so it
            // sees OwnerTable, Key, Value and the Tables just defined.
            return env.lookupVariable(PredefinedSymbols.ListStar).apply(new RuleClosure5(4,env,globals).crossCons(env.lookupVariable(PredefinedSymbols.Value).crossCons((Flowable)Compound.nil)),null,globals); }
        
        /// <summary>
        /// Needs a non-empty argument list. The first element becomes Code, the selector
        /// EvaluateHead tests, and the rest, possibly empty, becomes Params through
        /// AddSegmentBinding.
        /// </summary>
        public Flowable BindHeadAndRest(compounds.Compound exp, environments.Environment env, Globals globals){
            ;
            environments.Frame frame=environments.PairFrame.nil;if ((exp!=compounds.Compound.nil)){
            frame=frame.addBinding(new environments.Binding(PredefinedSymbols.Code, exp.car));
            exp=exp.cdr; } else return streams.KStream.theEmptyStream;
            return AddSegmentBinding(exp,exp,frame,env,globals); }
        
        /// <summary>
        /// Wraps the remaining argument list, from exp up to nil, as a SegmentAtom and binds it to
        /// Params.
        /// </summary>
        public Flowable AddSegmentBinding(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) { return cframe=cframe.addBinding(new environments.Binding(PredefinedSymbols.Params, new atoms.SegmentAtom(exp,compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Dispatches on Code: EtPropagate runs FinishDefinitions, EtAddTable runs SetAndForce,
        /// EtGetOwner returns OwnerTable, EtGetTables returns Tables, and anything else returns
        /// FALSE. The chain continues in ifmethod.
        /// </summary>
        public Flowable EvaluateHead(environments.Environment env, Globals globals){
            return env.lookupVariable(PredefinedSymbols.EqualSign).apply(env.lookupVariable(PredefinedSymbols.Code).crossCons(env.lookupVariable(PredefinedSymbols.EtPropagate).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new ifinternalfunction(1872, 1871,this,env,globals)); }
        
        /// <summary>
        /// Sets the car of OwnerTable to TRUE, then applies closure 5 to each element of Tables,
        /// which stores Key into that table and marks it the same way. Both steps are forced
        /// because only their side effects matter, and the method returns 0.
        /// </summary>
        public Flowable FinishDefinitions(environments.Environment env, Globals globals){
            ;
                env.lookupVariable(PredefinedSymbols.SetCarBang).apply(env.lookupVariable(PredefinedSymbols.OwnerTable).crossCons(Globals.TRUE.crossCons((Flowable)Compound.nil)),null,globals).forceAllSolutions()
                    ;
                env.lookupVariable(PredefinedSymbols.MapSegment).apply(new RuleClosure5(5,env,globals).crossCons(env.lookupVariable(PredefinedSymbols.Tables).crossCons((Flowable)Compound.nil)),null,globals).forceAllSolutions()
                    ;
            return WellKnownAtoms.ZeroInteger; }
        
        /// <summary>
        /// Binds the single argument to Tab. Zero arguments, or two or more, fail the match.
        /// </summary>
        public Flowable BindSingleArg(compounds.Compound exp, environments.Environment env, Globals globals){
            ;
            environments.Frame frame=environments.PairFrame.nil;if (((exp!=compounds.Compound.nil)&&(exp.cdr==compounds.Compound.nil))){
            frame=frame.addBinding(new environments.Binding(PredefinedSymbols.Tab, exp.car));
            return frame;} else return streams.KStream.theEmptyStream; }
        
        /// <summary>
        /// Calls Puthash with Key, the cdr of Tab, and then each element of Params spliced after
        /// them; for example, Params (x y) gives (puthash Key (cdr Tab) x y). Key and Params come
        /// from the closure 4 environment that created this closure 5.
        /// </summary>
        public Flowable AssertAndReturn(environments.Environment env, Globals globals){
            ;
                env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.Key).crossCons(env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.Tab).crossCons((Flowable)Compound.nil),null,globals).crossCons(env.lookupVariable(PredefinedSymbols.Params).crossAppend(Compound.nil))),null,globals).forceAllSolutions()
                    ;
            // Sets the car of Tab to TRUE and returns the result of that call.
            return env.lookupVariable(PredefinedSymbols.SetCarBang).apply(env.lookupVariable(PredefinedSymbols.Tab).crossCons(Globals.TRUE.crossCons((Flowable)Compound.nil)),null,globals); }
        
        /// <summary>
        /// Appends the Params segment to Tables and stores the result, so tables added with
        /// EtAddTable are visited by a later FinishDefinitions. Returns 0.
        /// </summary>
        public Flowable SetAndForce(environments.Environment env, Globals globals){
            ;
                env.setVariable(PredefinedSymbols.Tables, env.lookupVariable(PredefinedSymbols.AppendSegment).apply(env.lookupVariable(PredefinedSymbols.Tables).crossCons(env.lookupVariable(PredefinedSymbols.Params).crossCons((Flowable)Compound.nil)),null,globals)).forceAllSolutions()
                    ;
            return WellKnownAtoms.ZeroInteger; }
        
        /// <summary>
        /// Binds exactly one argument to Value.
        /// </summary>
        public Flowable BindSingleValue(compounds.Compound exp, environments.Environment env, Globals globals){
            ;
            environments.Frame frame=environments.PairFrame.nil;if (((exp!=compounds.Compound.nil)&&(exp.cdr==compounds.Compound.nil))){
            frame=frame.addBinding(new environments.Binding(PredefinedSymbols.Value, exp.car));
            return frame;} else return streams.KStream.theEmptyStream; }
        
        public Flowable ReturnNil(environments.Environment env, Globals globals){
            // Returns the pair (nil . Value).
            return env.lookupVariable(PredefinedSymbols.ListStar).apply(Compound.nil.crossCons(env.lookupVariable(PredefinedSymbols.Value).crossCons((Flowable)Compound.nil)),null,globals); }
        
        /// <summary>
        /// Binds exactly one argument to IsDefinedP, which ProcessConditional consults again for
        /// each constant.
        /// </summary>
        public Flowable BindNamedSingle(compounds.Compound exp, environments.Environment env, Globals globals){
            ;
            environments.Frame frame=environments.PairFrame.nil;if (((exp!=compounds.Compound.nil)&&(exp.cdr==compounds.Compound.nil))){
            frame=frame.addBinding(new environments.Binding(PredefinedSymbols.IsDefinedP, exp.car));
            return frame;} else return streams.KStream.theEmptyStream; }
        
        /// <summary>
        /// Starts GlobalVars as an empty segment and fetches the ConstantsName table from
        /// WorkingSet into Constants. It then runs closure 1 over each key/value pair, which may
        /// prepend entries to GlobalVars, and returns the collected segment.
        /// </summary>
        public Flowable InitializeEnvironment(environments.Environment env, Globals globals){
            ;
                ((Sexp)env.defineVariable(PredefinedSymbols.GlobalVars, env.lookupVariable(PredefinedSymbols.Segment).apply((Compound)Compound.nil,null,globals))).forceAllSolutions()
                    ;
                ((Sexp)env.defineVariable(PredefinedSymbols.Constants, env.lookupVariable(PredefinedSymbols.Gethash).apply(WellKnownAtoms.ConstantsName.crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons((Flowable)Compound.nil)),null,globals))).forceAllSolutions()
                    ;
                // Runs only after both definitions are forced, because closure 1 reads Constants'
                // entries and updates GlobalVars.
                env.lookupVariable(PredefinedSymbols.Maphash).apply(new RuleClosure5(1,env,globals).crossCons(env.lookupVariable(PredefinedSymbols.Constants).crossCons((Flowable)Compound.nil)),null,globals).forceAllSolutions()
                    ;
            return env.lookupVariable(PredefinedSymbols.GlobalVars); }
        
        /// <summary>
        /// Binds exactly two arguments to K and V, the key and value that Maphash passes to closure
        /// 1.
        /// </summary>
        public Flowable BindTwoArgs(compounds.Compound exp, environments.Environment env, Globals globals){
            ;
            environments.Frame frame=environments.PairFrame.nil;if ((exp.Length()==2)){
            frame=frame.addBinding(new environments.Binding(PredefinedSymbols.K, exp.car));
            exp=exp.cdr;
            frame=frame.addBinding(new environments.Binding(PredefinedSymbols.V, exp.car));
            exp=exp.cdr;
            return frame;} else return streams.KStream.theEmptyStream; }
        
        public Flowable ProcessConditional(environments.Environment env, Globals globals){
            // Appends KPrefix and K with StringAppend and checks with NullP whether InitialSymbols
            // has no entry for the result. That check chooses label 1862 or 1861 (FALSE), and the
            // outcome then chooses 1864 (prepend to GlobalVars) or 1863 (TRUE).
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(WellKnownAtoms.KPrefix.crossCons(env.lookupVariable(PredefinedSymbols.K).crossCons((Flowable)Compound.nil)),null,globals).crossCons(env.lookupVariable(PredefinedSymbols.InitialSymbols).crossCons((Flowable)Compound.nil)),null,globals).crossCons((Flowable)Compound.nil),null,globals).flatmap(new ifinternalfunction(1862, 1861,this,env,globals)).flatmap(new ifinternalfunction(1864, 1863,this,env,globals)); }
        
        /// <summary>
        /// Runs as call label 3 after label 1862. A symbolic value throws, and a non-FALSE value
        /// passes through. On FALSE it evaluates IsDefinedP through label 1, maps the outcome to
        /// 1858 (FALSE) or 1857 (TRUE), and checks that through label 2.
        /// </summary>
        public Flowable ReduceIfFalse(Sexp arg, Environment env, Globals globals){
            if (arg.symbolicP())
            	throw new UnknownErrorException("Condition not reducible to constant");
            else {
            	if ((arg==Globals.FALSE))
            	    return env.lookupVariable(PredefinedSymbols.IsDefinedP).flatmap(new GenericInternalFunction(this, 1, env, globals)).flatmap(new ifinternalfunction(1858, 1857,this,env,globals)).flatmap(new GenericInternalFunction(this, 2, env, globals))
            	        ;
            	else return arg;
            	;
            };
        }
        
        /// <summary>
        /// Runs as call label 1. A non-FALSE value is returned as is; on FALSE it evaluates V and
        /// checks it through label 2.
        /// </summary>
        public Flowable ReduceFalseToZero(Sexp arg, Environment env, Globals globals){
            if (arg.symbolicP())
            	throw new UnknownErrorException("Condition not reducible to constant");
            else {
            	if ((arg==Globals.FALSE))
            	    return env.lookupVariable(PredefinedSymbols.V).flatmap(new GenericInternalFunction(this, 2, env, globals))
            	        ;
            	else return arg;
            	;
            };
        }
        
        /// <summary>
        /// Runs as call label 0. It returns any constant value unchanged, FALSE included, and
        /// throws when the condition is still symbolic.
        /// </summary>
        public Flowable ReduceConstant(Sexp arg, Environment env, Globals globals){
            if (arg.symbolicP())
            	throw new UnknownErrorException("Condition not reducible to constant");
            else {
            	if ((arg==Globals.FALSE))
            	    return Globals.FALSE;
            	else return arg;
            	;
            };
        }
        
        /// <summary>
        /// Runs as call label 2 and applies the same check as ReduceConstant.
        /// </summary>
        public Flowable ReduceTruthValue(Sexp arg, Environment env, Globals globals){
            if (arg.symbolicP())
            	throw new UnknownErrorException("Condition not reducible to constant");
            else {
            	if ((arg==Globals.FALSE))
            	    return Globals.FALSE;
            	else return arg;
            	;
            };
        }
        
        /// <summary>
        /// Selects which binder and body apply runs; it is set once, in the constructor.
        /// </summary>
        private int closureid=0 ;
        /// <summary>
        /// Dispatches value callbacks by label. For labels 0 to 3, state holds the environment and
        /// then globals. For label 4, state holds only globals, and the frame comes from arg.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) { 
            Flowable result = null;
            switch (label) {
                case 0 : result= ReduceConstant(arg, (Environment)state[0], (Globals)state[1]) ; break;
                case 1 : result= ReduceFalseToZero(arg, (Environment)state[0], (Globals)state[1]) ; break;
                case 2 : result= ReduceTruthValue(arg, (Environment)state[0], (Globals)state[1]) ; break;
                case 3 : result= ReduceIfFalse(arg, (Environment)state[0], (Globals)state[1]) ; break;
                // Serves closure 4 when it is called through CallXOperator. It extends the
                // captured env with the frame in arg and keeps it in the shared
                // InternalFunction.addjoinresult before evaluating the head there.
                case 4 : InternalFunction.addjoinresult = env.adjoin((environments.Frame)(object)arg.getHead()); result= EvaluateHead(InternalFunction.addjoinresult, (Globals)state[0]) ; break;
            } return result;
        }
    	
    	/// <summary>
    	/// The environment goes to the base class as env, and each body extends it with its own
    	/// argument frame.
    	/// </summary>
    	public RuleClosure5(int cid,environments.Environment env, Globals globals): base(env) { closureid = cid; }
    	/// <summary>
    	/// Binds args according to closureid and, when the binder matches, runs the body in env
    	/// extended with the new frame. exp stands for the calling operator or expression and
    	/// decides what happens on a mismatch.
    	/// </summary>
    	public override Flowable apply (Compound args,Flowable exp,Globals globals) {
    		Flowable result = null;
    		Flowable frames = null;
    		switch(closureid){
        case 5: frames = BindSingleArg(args,env,globals);
        	if (frames != KStream.theEmptyStream) result = AssertAndReturn(env.adjoin((environments.Frame)(object)frames.getHead()),globals);
        	break;
        case 4: frames = BindHeadAndRest(args,env,globals);
        	if (frames != KStream.theEmptyStream)
				if (exp != PredefinedSymbols.CallXOperator) result = EvaluateHead(env.adjoin((environments.Frame)(object)frames.getHead()),globals);
        		else result = frames.flatmap(new GenericInternalFunction(this,4,globals));
        	break;
        case 1: frames = BindTwoArgs(args,env,globals);
        	if (frames != KStream.theEmptyStream) result = ProcessConditional(env.adjoin((environments.Frame)(object)frames.getHead()),globals);
        	break;
        case 3: frames = BindThreeArgs(args,env,globals);
        	if (frames != KStream.theEmptyStream) result = RunBody(env.adjoin((environments.Frame)(object)frames.getHead()),globals);
        	break;
        case 2: frames = BindSingleValue(args,env,globals);
        	if (frames != KStream.theEmptyStream) result = ReturnNil(env.adjoin((environments.Frame)(object)frames.getHead()),globals);
        	break;
        case 0: frames = BindNamedSingle(args,env,globals);
        	if (frames != KStream.theEmptyStream) result = InitializeEnvironment(env.adjoin((environments.Frame)(object)frames.getHead()),globals);
        	break;

			};
			// On an arity mismatch, a CallXOperator call yields no solutions and a symbol exp is
			// returned unchanged. Any other exp throws OutOfTheLanguageException.
			if (frames == KStream.theEmptyStream)
				if (exp == PredefinedSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else if (exp is atoms.SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException(exp);
    		return result;
    	}
    }
}
