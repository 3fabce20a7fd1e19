/*
 * Kablok closure whose apply picks one of four bodies by closureid and runs it against the
 * closure's captured environment, adjoined with a frame built from the arguments. Ids 2 and 3 take
 * no arguments and work on the Local and Parent variables. Ids 0 and 1 bind SymbolS to a segment
 * over the arguments and open two nested scopes. They then loop, taking SymbolB from SymbolS on
 * each pass and applying AddBinding (id 0) or AddGlobalBinding (id 1) to it, and finally return
 * Self. Each loop step comes back through ifmethod, and lazy tails and per-frame runs come back
 * through call, all by number, so the labels in those switches must match the numbers passed to
 * ifinternalfunction, GenericPromise and GenericInternalFunction. The loop is left only by a
 * UserThrownKablokException: one typed as the quoted End ends it normally, and any other
 * propagates.
 */
namespace PHPTyper.Closures3 {
    using Zenletia.Kablok.Kernel;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.interpreter.racket;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.utils;
    using System;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    
    
    /// <summary>
    /// Holds closureid, fixed at construction; the environment used by apply and by call labels 1
    /// and 3 is the one kept by the base ClosureAtom.
    /// </summary>
    [Serializable()]
    public class SolverClosure : ClosureAtom {
        /// <summary>
        /// Target of the ifinternalfunction objects built in the two loops: labels 219–222 serve
        /// LoopWhileRunning and 223–226 serve LoopUntilFailure. In each group the lower pair turns
        /// the emptiness test into TRUE or FALSE, and the upper pair chooses between applying Break
        /// with no arguments and running the next step. An unknown label returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals) {
            Flowable result = null;
            switch (label) {
                case 225:
                    result = env.lookupVariable(SymbolNames.Break).apply(Compound.nil, null, globals);
                    break;
                case 226:
                    result = SetupAndApply(env, globals);
                    break;
                case 223:
                    result = Globals.TRUE;
                    break;
                case 224:
                    result = Globals.FALSE;
                    break;
                case 221:
                    result = env.lookupVariable(SymbolNames.Break).apply(Compound.nil, null, globals);
                    break;
                case 222:
                    result = SetupAndSelect(env, globals);
                    break;
                case 219:
                    result = Globals.TRUE;
                    break;
                case 220:
                    result = Globals.FALSE;
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Body of closureid 3. forceAllSolutions makes the Rehash call built on Local's value run
        /// to completion before the Clear call on Parent, whose stream is returned to the caller
        /// unforced.
        /// </summary>
        public Flowable ExhaustAndReturn(Environment env, Globals globals) {
            MUtils.the_sexecuting(SymbolNames.Rehash, env.lookupVariable(SymbolNames.Local)).apply(Compound.nil, null, globals).forceAllSolutions();
            return MUtils.the_sexecuting(SymbolNames.Clear, env.lookupVariable(SymbolNames.Parent)).apply(Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Body of closureid 2: runs Clear on Local's value to completion, replaces Local with nil,
        /// then hands off to TakeAndClear, so the result is Parent's value from before it was
        /// reset.
        /// </summary>
        public Flowable ExhaustThenReset(Environment env, Globals globals) {
            MUtils.the_sexecuting(SymbolNames.Clear, env.lookupVariable(SymbolNames.Local)).apply(Compound.nil, null, globals).forceAllSolutions();
            env.setVariable(SymbolNames.Local, Compound.nil).forceAllSolutions();
            return TakeAndClear(env, globals);
        }
        
        /// <summary>
        /// Parent is read before it is overwritten with nil, so the caller gets the old value;
        /// swapping the two steps would return the nil just stored.
        /// </summary>
        public Flowable TakeAndClear(Environment env, Globals globals) {
            Flowable previous = env.lookupVariable(SymbolNames.Parent);
            env.setVariable(SymbolNames.Parent, Compound.nil).forceAllSolutions();
            return previous;
        }
        
        /// <summary>
        /// Builds closureid 1's argument frame, starting from the empty PairFrame.
        /// </summary>
        public Flowable BindSegment(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            return AddSegmentBinding(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds SymbolS to a SegmentAtom over the whole argument list exp, with a nil rest. apply
        /// adjoins this frame to the closure environment, which is where DefineAndRun later reads
        /// SymbolS from.
        /// </summary>
        public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolNames.SymbolS, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// DefineAndRun and the scopes below it are children of env. After the run has been forced
        /// to completion, Self is read from env itself and not from those inner scopes.
        /// </summary>
        public Flowable RunAndFetch(Environment env, Globals globals) {
            DefineAndRun(env, globals).forceAllSolutions();
            return env.lookupVariable(SymbolNames.Self);
        }
        
        /// <summary>
        /// The child scope defines SymbolB as the result of applying Fail, and a new SymbolS
        /// holding SymbolS's current value. This gives the loop its own pair of bindings in a scope
        /// that is dropped when the run ends.
        /// </summary>
        public Flowable DefineAndRun(Environment env, Globals globals) {
            env = new Environment(env);
            env.defineVariable(SymbolNames.SymbolB, env.lookupVariable(SymbolNames.Fail).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.SymbolS, env.lookupVariable(SymbolNames.SymbolS)).forceAllSolutions();
            return RunScoped(env, globals);
        }
        
        /// <summary>
        /// Adds one more empty scope and discards the loop's result, returning nil. An exception
        /// rethrown by RunWithCatch passes straight through.
        /// </summary>
        public Flowable RunScoped(Environment env, Globals globals) {
            env = new Environment(env);
            RunWithCatch(env, globals).forceAllSolutions();
            return Compound.nil;
        }
        
        /// <summary>
        /// An exception whose type matches the quoted End yields its contents as the result. Every
        /// other user exception is rethrown unchanged, so End is the loop's only normal exit.
        /// </summary>
        public Flowable RethrowUnhandled(UserThrownKablokException c, Environment env, Globals globals) {
            if (this.MatchQuoted(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream) {
                throw c;
            }
            else {
                return c.getContents();
            }
        }
        
        /// <summary>
        /// Empty and single-item streams are returned as they are. Otherwise the head is
        /// interleaved with a GenericPromise on label 2, whose call case re-enters here with the
        /// tail under the same End handling. Each later tail is thus unpacked lazily, and a throw
        /// while taking it is handled like one from the loop.
        /// </summary>
        public Flowable InterleaveRest(Flowable result, Environment env, Globals globals) {
            if (result == KStream.theEmptyStream || result.isSingletonStream()) {
                return result;
            }
            else {
                Sexp arg1 = result.getHead();
                SolverClosure obj = this;
                int label = 2;
                return arg1.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(obj, label, result, env, globals));
            }
        }
        
        /// <summary>
        /// handled is set only in the catch, so when it is still null the loop returned normally
        /// and its outcome goes on to InterleaveRest.
        /// </summary>
        public Flowable RunWithCatch(Environment env, Globals globals) {
            Flowable outcome = null;
            Flowable handled = null;
            try {
                outcome = LoopUntilFailure(env, globals);
            }
            catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException ex) {
                handled = RethrowUnhandled(ex, env, globals);
            }
            if (handled == null) {
                handled = InterleaveRest(outcome, env, globals);
            }
            return handled;
        }
        
        /// <summary>
        /// Compares exp by equalp against a fresh QuotedAtom of End. A match returns the given
        /// frame; a miss returns the empty stream, which callers test by reference.
        /// </summary>
        public Flowable MatchQuoted(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Flowable result = null;
            if (!exp.equalp(new QuotedAtom(SymbolNames.End))) {
                return KStream.theEmptyStream;
            }
            else {
                result = cframe;
                return result;
            }
        }
        
        /// <summary>
        /// running is never cleared, so the loop ends only when something inside a pass throws.
        /// </summary>
        public Flowable LoopUntilFailure(Environment env, Globals globals) {
            bool running = true;
            while (running) {
                // Each pass applies IsEmptySegment to SymbolS and maps the answer through labels
                // 224/223 to FALSE or TRUE. It then maps that through labels 226/225 to either
                // SetupAndApply or applying Break, and forceAllSolutions finishes the pass before
                // the next test.
                env.lookupVariable(SymbolNames.IsEmptySegment).apply(env.lookupVariable(SymbolNames.SymbolS).crossCons(Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(224, 223, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(226, 225, this, env, globals)).forceAllSolutions();
            }
            return Globals.TRUE;
        }
        
        /// <summary>
        /// Works in a fresh empty scope, so setVariable acts on the SymbolB and SymbolS bindings
        /// found further out, such as the ones DefineAndRun defined. SymbolB is assigned first,
        /// from the old SymbolS, and only then is SymbolS replaced by SegmentRest of that same old
        /// value. Swapping the two steps would feed SegmentFirst the already-advanced SymbolS.
        /// </summary>
        public Flowable SetupAndApply(Environment env, Globals globals) {
            env = new Environment(env);
            env.setVariable(SymbolNames.SymbolB, env.lookupVariable(SymbolNames.SegmentFirst).apply(env.lookupVariable(SymbolNames.SymbolS).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            env.setVariable(SymbolNames.SymbolS, env.lookupVariable(SymbolNames.SegmentRest).apply(env.lookupVariable(SymbolNames.SymbolS).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            return env.lookupVariable(SymbolNames.AddGlobalBinding).apply(env.lookupVariable(SymbolNames.SymbolB).crossCons(Compound.nil), null, globals);
        }
        
        /// <summary>
        /// Builds closureid 0's argument frame in the same way BindSegment does for id 1.
        /// </summary>
        public Flowable BindArgs(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            return AddArgBinding(exp, exp, cframe, env, globals);
        }
        
        public Flowable AddArgBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolNames.SymbolS, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Counterpart of RunAndFetch for closureid 0; Self is again read from the caller's env
        /// after the run has been forced.
        /// </summary>
        public Flowable RunArgsAndFetch(Environment env, Globals globals) {
            RunScopedDefine(env, globals).forceAllSolutions();
            return env.lookupVariable(SymbolNames.Self);
        }
        
        /// <summary>
        /// Same scope setup as DefineAndRun, but it leads into the AddBinding loop instead of the
        /// AddGlobalBinding one.
        /// </summary>
        public Flowable RunScopedDefine(Environment env, Globals globals) {
            env = new Environment(env);
            env.defineVariable(SymbolNames.SymbolB, env.lookupVariable(SymbolNames.Fail).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.SymbolS, env.lookupVariable(SymbolNames.SymbolS)).forceAllSolutions();
            return RunScopedPlain(env, globals);
        }
        
        public Flowable RunScopedPlain(Environment env, Globals globals) {
            env = new Environment(env);
            RunGuarded(env, globals).forceAllSolutions();
            return Compound.nil;
        }
        
        /// <summary>
        /// Checks the type with MatchQuotedFrame, so End is again the only type that returns
        /// contents instead of rethrowing.
        /// </summary>
        public Flowable RethrowNonMatching(UserThrownKablokException c, Environment env, Globals globals) {
            if (MatchQuotedFrame(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream) {
                throw c;
            }
            else {
                return c.getContents();
            }
        }
        
        /// <summary>
        /// Same as InterleaveRest, except its promise uses label 0, so tails re-enter through
        /// RethrowNonMatching and InterleaveTail.
        /// </summary>
        public Flowable InterleaveTail(Flowable result, Environment env, Globals globals) {
            if (result == KStream.theEmptyStream || result.isSingletonStream()) {
                return result;
            }
            else {
                Sexp arg1 = result.getHead();
                SolverClosure obj = this;
                int label = 0;
                return arg1.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(obj, label, result, env, globals));
            }
        }
        
        /// <summary>
        /// Same shape as RunWithCatch, wrapped around LoopWhileRunning.
        /// </summary>
        public Flowable RunGuarded(Environment env, Globals globals) {
            Flowable outcome = null;
            Flowable handled = null;
            try {
                outcome = LoopWhileRunning(env, globals);
            }
            catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException ex) {
                handled = RethrowNonMatching(ex, env, globals);
            }
            if (handled == null) {
                handled = InterleaveTail(outcome, env, globals);
            }
            return handled;
        }
        
        public Flowable MatchQuotedFrame(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Flowable result = null;
            if (!exp.equalp(new QuotedAtom(SymbolNames.End))) {
                return KStream.theEmptyStream;
            }
            else {
                result = cframe;
                return result;
            }
        }
        
        public Flowable LoopWhileRunning(Environment env, Globals globals) {
            bool running = true;
            while (running) {
                // Same pass as in LoopUntilFailure, using labels 220/219 for the test and 222/221
                // to choose between SetupAndSelect and Break.
                env.lookupVariable(SymbolNames.IsEmptySegment).apply(env.lookupVariable(SymbolNames.SymbolS).crossCons(Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(220, 219, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(222, 221, this, env, globals)).forceAllSolutions();
            }
            return Globals.TRUE;
        }
        
        /// <summary>
        /// Mirrors SetupAndApply, with the same order of assignments, but passes SymbolB to
        /// AddBinding instead of AddGlobalBinding.
        /// </summary>
        public Flowable SetupAndSelect(Environment env, Globals globals) {
            env = new Environment(env);
            env.setVariable(SymbolNames.SymbolB, env.lookupVariable(SymbolNames.SegmentFirst).apply(env.lookupVariable(SymbolNames.SymbolS).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            env.setVariable(SymbolNames.SymbolS, env.lookupVariable(SymbolNames.SegmentRest).apply(env.lookupVariable(SymbolNames.SymbolS).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            return env.lookupVariable(SymbolNames.AddBinding).apply(env.lookupVariable(SymbolNames.SymbolB).crossCons(Compound.nil), null, globals);
        }
        
        /// <summary>
        /// Dispatch for deferred work. Labels 0 and 2 take the next tail of a stream that
        /// InterleaveTail or InterleaveRest saved in state as stream, environment and globals.
        /// Labels 1 and 3 run once for each frame handed over by the flatmap in apply, with state
        /// holding only globals.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable result = null;
            switch (label) {
                case 0:
                    Flowable tailA = null;
                    Flowable handledA = null;
                    try {
                        tailA = ((Flowable)(state[0])).tail();
                    }
                    catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException ex) {
                        handledA = RethrowNonMatching(ex, ((Environment)(state[1])), ((Globals)(state[2])));
                    }
                    if (handledA == null) {
                        handledA = InterleaveTail(tailA, ((Environment)(state[1])), ((Globals)(state[2])));
                    }
                    result = handledA;
                    break;
                case 1:
                    // The closure's captured env is adjoined with the incoming frame and stored in
                    // the static InternalFunction.addjoinresult, which every user of that field
                    // shares. The value is read straight back on the next line.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    result = RunArgsAndFetch(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
                case 2:
                    Flowable tailB = null;
                    Flowable handledB = null;
                    try {
                        tailB = ((Flowable)(state[0])).tail();
                    }
                    catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException ex) {
                        handledB = RethrowUnhandled(ex, ((Environment)(state[1])), ((Globals)(state[2])));
                    }
                    if (handledB == null) {
                        handledB = InterleaveRest(tailB, ((Environment)(state[1])), ((Globals)(state[2])));
                    }
                    result = handledB;
                    break;
                case 3:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    result = RunAndFetch(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Set by the constructor and read only by apply's switch; only the values 0 to 3 have
        /// bodies.
        /// </summary>
        private int closureid = 0;
        
        /// <summary>
        /// The environment goes to the base ClosureAtom; globals is not stored.
        /// </summary>
        public SolverClosure(int cid, Environment env, Globals globals) : 
                base(env) {
            this.closureid = cid;
        }
        
        /// <summary>
        /// frames records whether the arguments were accepted. Ids 2 and 3 accept only an empty
        /// argument list, while ids 0 and 1 take any list as a segment. Any other closureid leaves
        /// frames and result null, so apply returns null.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable result = null;
            Flowable frames = null;
            switch (closureid) {
                case 3:
                    if (args == Compound.nil) {
                        frames = PairFrame.nil;
                        result = ExhaustAndReturn(env.adjoin(((Frame)(frames.getHead()))), globals);
                    }
                    else {
                        frames = KStream.theEmptyStream;
                    }
                    break;
                case 2:
                    if (args == Compound.nil) {
                        frames = PairFrame.nil;
                        result = ExhaustThenReset(env.adjoin(((Frame)(frames.getHead()))), globals);
                    }
                    else {
                        frames = KStream.theEmptyStream;
                    }
                    break;
                case 1:
                    frames = BindSegment(args, env, globals);
                    if (frames != KStream.theEmptyStream) {
                        // Unless exp is CallXOperator, the single frame is used at once. With
                        // CallXOperator the frame stream is flatmapped through call label 3, so
                        // each frame runs in turn.
                        if (exp != SymbolNames.CallXOperator) {
                            result = RunAndFetch(env.adjoin(((Frame)(frames.getHead()))), globals);
                        }
                        else {
                            Flowable obj = frames;
                            SolverClosure arg = this;
                            int label = 3;
                            result = obj.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(arg, label, globals));
                        }
                    }
                    break;
                case 0:
                    frames = BindArgs(args, env, globals);
                    if (frames != KStream.theEmptyStream) {
                        // Same choice as for closureid 1, with call label 1 leading into
                        // RunArgsAndFetch.
                        if (exp != SymbolNames.CallXOperator) {
                            result = RunArgsAndFetch(env.adjoin(((Frame)(frames.getHead()))), globals);
                        }
                        else {
                            Flowable obj = frames;
                            SolverClosure arg = this;
                            int label = 1;
                            result = obj.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(arg, label, globals));
                        }
                    }
                    break;
            }
            // Handles rejected arguments. Under CallXOperator this is a failed match and gives the
            // empty stream; otherwise a symbol exp is returned as it stands and anything else
            // throws OutOfTheLanguageException. For example, closureid 2 applied to a one-item
            // list sets frames to the empty stream and lands here.
            if (frames == KStream.theEmptyStream) {
                if (exp == SymbolNames.CallXOperator) {
                    result = KStream.theEmptyStream;
                }
                else {
                    if (exp is SymbolAtom) {
                        result = exp;
                    }
                    else {
                        throw new OutOfTheLanguageException(exp);
                    }
                }
            }
            return result;
        }
    }
}
