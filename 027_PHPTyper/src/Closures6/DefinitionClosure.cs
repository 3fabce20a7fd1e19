/*
 * Implements four small procedures behind one closure type, picked by the id given to the
 * constructor. apply matches the argument list against a pattern, runs a body in the captured
 * environment extended with the match's frame, and falls back to exp when the pattern fails. Ids 3
 * and 2 form a pair that writes a single value into m2652 and reads it back. Ids 1 and 0 form a
 * pair that folds a type-checked argument into m2650 through the procedure held in z12695, and
 * reads m2650 back.
 */
namespace PHPTyper.Closures6 {
    
    #pragma warning disable 219
    /// <summary>
    /// Serializable closure atom whose behaviour is fixed by closureid. Its methods come in
    /// matcher/body pairs: a matcher returns a Frame of bindings on success, or
    /// KStream.theEmptyStream as the no-match marker, and apply runs the body only after a match.
    /// </summary>
    [System.Serializable]
    public  class DefinitionClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Matcher for id 3: accepts an argument list of exactly one element and binds that element
        /// to m2706 in a fresh frame. For (x) the frame holds m2706 = x, while () or (x y) give
        /// theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindDefinitionName(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The object casts make these reference comparisons with Compound.nil, whatever
            // operators Compound defines. A non-nil list whose cdr is nil has exactly one element.
            if ((((object) (exp)) != ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                frame = frame.addBinding(((Zenletia.Kablok.Runtime.evaluator.environments.Binding) (new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2706, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))))));
                return frame;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
     }
        /// <summary>
        /// Body for id 3: copies the matched value from m2706 into m2652, then returns the current
        /// value of m2644 rather than the value just stored. forceAllSolutions is called on the
        /// stream that setVariable returns, so that stream is run before m2644 is read.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreDefinition(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2644);
     }
        /// <summary>
        /// Body for id 2, which takes no arguments: returns m2652, the variable id 3 writes to.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadStoredValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(KnownSymbols.m2652);
     }
        /// <summary>
        /// Matcher for id 1, like BindDefinitionName, but the one element must also pass
        /// AMHelper.isType with z12689 before it is bound to z12685. A failed type test gives the
        /// same theEmptyStream as a list of the wrong length, so apply handles both in the same
        /// way.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((object) (exp)) != ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                if ((Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))) {
                    frame = frame.addBinding(((Zenletia.Kablok.Runtime.evaluator.environments.Binding) (new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12685, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))))));
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                return frame;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
     }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable UpdateEnvironmentList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Calls the procedure in z12695 with the two-element list (old m2650 value, z12685
            // value), stores its result back into m2650 and returns what setVariable returns. If
            // m2650 holds L and z12685 holds t, m2650 becomes the value of z12695 applied to (L
            // t). Unlike StoreDefinition, the setVariable stream is returned here, not forced.
            return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(KnownSymbols.z12685).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (null)), globals));
     }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadEnvironmentValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(KnownSymbols.m2650);
     }
    /// <summary>
    /// Selects the matcher/body pair that apply runs. The constructor sets it, and apply handles
    /// the values 0 to 3.
    /// </summary>
    int closureid=0;
    public DefinitionClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env){
        closureid = cid;
    }
    /// <summary>
    /// Dispatches on closureid. The matcher runs against args, and only if it did not return
    /// theEmptyStream is its frame's head adjoined to the captured env and the body evaluated
    /// there. frame is shared by all cases so that the fallback below can test for a failed match.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null; 
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null; 
        switch(closureid){
            case 3: frame = BindDefinitionName(args, env, globals);        
            if ( frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) res = StoreDefinition(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);  break;
            case 2: {
                // Ids 2 and 0 take no arguments. An empty list matches with PairFrame.nil, adding
                // no bindings, and any other list counts as a failed match.
                if ( args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                    frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    res = ReadStoredValue(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);
                } else frame = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            }
            case 1: frame = BindTypedArgument(args, env, globals);        
            if ( frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) res = UpdateEnvironmentList(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);  break;
            case 0: {
                if ( args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                    frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    res = ReadEnvironmentValue(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);
                } else frame = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            }
        }
        // On a failed match: if exp is z12789 the result is the empty stream, if exp is any other
        // symbol it is returned as the result, and anything else raises OutOfTheLanguageException.
        if ( frame == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) {
            if ( exp == KnownSymbols.z12789 ) {
                res = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } else if ( exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ) {
                res = exp;
            } else {
                throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
        }
            // An id outside 0 to 3 leaves frame null, so the fallback is skipped and null is
            // returned.
            return res;
      }
 }
    #pragma warning restore 219
}
