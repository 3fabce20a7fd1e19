/*
 * Implements four closure procedures built around type tests, chosen by closureid, plus the branch
 * bodies for two conditional stream steps. Id 3 accepts one argument of type z12755 and binds it
 * to m2614. It then passes the stream in z12741 through two flatmap steps, each an
 * ifinternalfunction given a pair of ifmethod labels and this closure. Id 2 stores its single
 * argument into m2644 and then applies z12641 to it. Ids 1 and 0 accept the same arguments, those
 * passing the m2730 type test, and add no binding. Id 1 returns FALSE and id 0 returns the value
 * of m2644.
 */
namespace PHPTyper.Closures6 {
    
    #pragma warning disable 219
    /// <summary>
    /// Serializable closure atom that has two roles. apply dispatches on closureid, and the object
    /// is also passed as the Ifable to the ifinternalfunction instances built in
    /// ChainInternalFunctions, so ifmethod must keep handling labels 253 to 256.
    /// </summary>
    [System.Serializable]
    public  class TypeGuardClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Returns the value for a branch label, using the environment the caller passes in. Labels
        /// outside 253 to 256 leave result null. ChainInternalFunctions gives labels 254 and 253 to
        /// the first flatmap step and 256 and 255 to the second, so renumbering a case here means
        /// changing those constructor arguments too.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
                   case 255: {
                        // Label 255 returns the value bound to m2614 unchanged.
                        result = env.lookupVariable(KnownSymbols.m2614);
                        break;
                   }
                   case 256: {
                        // Label 256 builds a four-element list and applies m2746 to it: (z12747
                        // applied to (m2614), TypeLabels.m2748, z12749 applied to (m2650),
                        // TypeLabels.m2750). With m2614 = a and m2650 = L, this is m2746 called on
                        // (z12747(a), m2748, z12749(L), m2750). Both inner calls are made while
                        // the list is built, before m2746 runs.
                        result = env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (null)), globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (TypeLabels.m2748)))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (null)), globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (TypeLabels.m2750)))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (null)), globals);
                        break;
                   }
                case 253: {
                    // Label 253 yields the constant Globals.FALSE.
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                }
                case 254: {
                    // Label 254 applies z12751 to the two-element list (m2650 value, z12651
                    // value).
                    result = env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(KnownSymbols.z12651).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (null)), globals);
                    break;
                }
     }
            return result;
     }
        /// <summary>
        /// Matcher for id 3: accepts a one-element list whose element passes AMHelper.isType with
        /// z12755, and binds that element to m2614. A wrong length and a failed type test both give
        /// theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((object) (exp)) != ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                if ((Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals))) {
                    frame = frame.addBinding(((Zenletia.Kablok.Runtime.evaluator.environments.Binding) (new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))))));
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
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ChainInternalFunctions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The value of z12741 is flatmapped first through an ifinternalfunction with labels
            // 254 and 253. The resulting stream is then flatmapped through one with labels 256 and
            // 255. Both capture env, which holds the m2614 binding, so labels 255 and 256 can read
            // it. The order matters, because the second step works on what the first step
            // produced, not on z12741 directly.
            return env.lookupVariable(KnownSymbols.z12741).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) (new Zenletia.Kablok.Runtime.utils.ifinternalfunction(254, 253, ((Zenletia.Kablok.Runtime.utils.Ifable) (this)), env, globals)))).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) (new Zenletia.Kablok.Runtime.utils.ifinternalfunction(256, 255, ((Zenletia.Kablok.Runtime.utils.Ifable) (this)), env, globals))));
     }
        /// <summary>
        /// Matcher for id 2: accepts exactly one argument with no type test and binds it to z12645.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((object) (exp)) != ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                frame = frame.addBinding(((Zenletia.Kablok.Runtime.evaluator.environments.Binding) (new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12645, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))))));
                return frame;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
     }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndApply(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The argument is stored in m2644 first, and the setVariable stream is forced before
            // z12641 is looked up and applied to the one-element list (argument). With argument v,
            // m2644 becomes v and the result is z12641 applied to (v).
            env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (null)), globals);
     }
        /// <summary>
        /// Matcher for id 1: accepts only a one-element list whose element passes the m2730 type
        /// test, and every other list fails. On success it returns PairFrame.nil without adding a
        /// binding, so the body runs with no new names.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RejectNonTypeArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((object) (exp)) != ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                if ((!(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                return (frame);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
     }
        /// <summary>
        /// Body for id 1: yields Globals.FALSE whatever the matched argument was.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
     }
        /// <summary>
        /// Matcher for id 0: the same test and result as RejectNonTypeArgument. Ids 1 and 0
        /// therefore accept the same arguments and differ only in their bodies.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireNonTypeArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((object) (exp)) != ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                if ((!(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                return (frame);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
     }
        /// <summary>
        /// Body for id 0: returns m2644, the variable that id 2 stores into.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(KnownSymbols.m2644);
     }
    /// <summary>
    /// Selects the matcher/body pair in apply. The constructor sets it, and apply handles 0 to 3.
    /// </summary>
    int closureid=0;
    public TypeGuardClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env){
        closureid = cid;
    }
    /// <summary>
    /// Each case runs its matcher and evaluates the body only when the matcher did not return
    /// theEmptyStream. For ids 1 and 0 the adjoined frame carries no bindings, so their bodies see
    /// only what the captured env already holds.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null; 
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null; 
        switch(closureid){
            case 3: frame = MatchSingleArgument(args, env, globals);        
            if ( frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) res = ChainInternalFunctions(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);  break;
            case 2: frame = BindSingleArgument(args, env, globals);        
            if ( frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) res = DefineAndApply(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);  break;
            case 1: frame = RejectNonTypeArgument(args, env, globals);        
            if ( frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) res = ReturnFalse(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);  break;
            case 0: frame = RequireNonTypeArgument(args, env, globals);        
            if ( frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) res = LookupResult(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frame.getHead()))), globals);  break;
        }
        // On a failed match: z12789 gives the empty stream, any other symbol is returned as the
        // result, and any other exp raises OutOfTheLanguageException.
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
