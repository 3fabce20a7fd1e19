/*
 * Implements a two-step application through closures of one type. Id 0 binds its single argument
 * to m2614 and calls the procedure in z12711 with a list made of a new id-1 closure and that
 * argument, so z12711 can call back into the id-1 closure. Called with one argument, the id-1
 * closure binds it to m2714. It then applies the procedure that MUtils.the_sexecuting builds from
 * z12713 and that argument to a list holding m2644's value. Ids 2 and 3 take no arguments and both
 * return m2644.
 */
namespace PHPTyper.Closures6 {
    
    #pragma warning disable 219
    /// <summary>
    /// Serializable closure atom whose closureid picks one of four matcher/body pairs.
    /// ApplyWrappedProcedure creates the id-1 instances itself.
    /// </summary>
    [System.Serializable]
    public  class SequenceClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Body for id 3. It matches ReadCurrentResult, the body for id 2: both return the value of
        /// m2644 and have no other effect.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadResultValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(KnownSymbols.m2644);
     }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadCurrentResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(KnownSymbols.m2644);
     }
        /// <summary>
        /// Matcher for id 0: accepts exactly one argument and binds it to m2614 in a new frame. Any
        /// other length gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindHeadArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((object) (exp)) != ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                frame = frame.addBinding(((Zenletia.Kablok.Runtime.evaluator.environments.Binding) (new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))))));
                return frame;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
     }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyWrappedProcedure(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The new id-1 closure captures env, the environment already extended with m2614, so
            // its later calls can look up m2614 as well as the outer variables. z12711 receives
            // the two-element list (closure, m2614 value). For argument a that is (closure a), and
            // whatever z12711 returns becomes the result of id 0.
            return env.lookupVariable(KnownSymbols.z12711).apply(new SequenceClosure2(1, env, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(KnownSymbols.m2614).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (null)), globals);
     }
        /// <summary>
        /// Matcher for id 1: the same one-element rule as BindHeadArgument, but the argument is
        /// bound to m2714.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTailArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((object) (exp)) != ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                frame = frame.addBinding(((Zenletia.Kablok.Runtime.evaluator.environments.Binding) (new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2714, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))))));
                return frame;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
     }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateExecutingProcedure(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // the_sexecuting receives z12713 and the value bound to m2714, and the procedure it
            // returns is applied to the one-element list (m2644 value). With m2714 = p and m2644 =
            // r, the call is that procedure applied to (r).
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (null)), globals);
     }
    /// <summary>
    /// Chooses the case in apply. The constructor sets it, and apply handles the values 0 to 3.
    /// </summary>
    int closureid=0;
    public SequenceClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env){
        closureid = cid;
    }
    /// <summary>
    /// Runs the matcher for closureid and evaluates the matching body in the captured env extended
    /// with the frame's head. theEmptyStream from a matcher sends control to the fallback below.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null; 
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null; 
        switch(closureid){
            case 1: frame = BindTailArgument(args, env, globals);        
            if ( frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) res = EvaluateExecutingProcedure(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);  break;
            case 3: {
                // Ids 3 and 2 accept only an empty argument list. It matches with PairFrame.nil
                // and adds no bindings, and anything else is a failed match.
                if ( args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                    frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    res = ReadResultValue(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);
                } else frame = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            }
            case 2: {
                if ( args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                    frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    res = ReadCurrentResult(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);
                } else frame = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            }
            case 0: frame = BindHeadArgument(args, env, globals);        
            if ( frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) res = ApplyWrappedProcedure(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);  break;
        }
        // On a failed match, z12789 yields the empty stream, any other symbol is returned as is,
        // and any other exp raises OutOfTheLanguageException.
        if ( frame == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) {
            if ( exp == KnownSymbols.z12789 ) {
                res = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } else if ( exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ) {
                res = exp;
            } else {
                throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
        }
            // An id outside 0 to 3 leaves frame null, so neither a body nor the fallback runs and
            // null is returned.
            return res;
      }
 }
    #pragma warning restore 219
}
