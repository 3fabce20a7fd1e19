/*
 * Two closure classes serve as pattern-matching function bodies whose behaviour is fixed by the
 * integer id passed to the constructor. Each apply call looks the id up in a switch, runs a Match
 * method that checks the argument list's shape and returns either a binding frame or
 * theEmptyStream, and on success runs the paired Eval method in the closure environment extended
 * with that frame. A failed match falls back to a shared rule based on the exp argument. MacroFlow
 * also uses lazy promises and internal functions, which call back into its label-based call method
 * to interleave solution streams and catch user-thrown exceptions.
 */
using System;

namespace Zenletia.PHPCA.Closures7 {
    /// <summary>
    /// Covers four clause bodies: car of one argument, cdr of one argument, the literal empty list,
    /// and a keyword-conflict check with debug output. Which one runs depends only on closureid.
    /// </summary>
    [Serializable()]
    public class EvalFlow : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Turns a branch label back into a boolean result. Label 1607 gives Globals.TRUE, label
        /// 1608 gives Globals.FALSE, and any other label returns null. EvalKeywordInConflict hands
        /// these two labels to ifinternalfunction.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnfl = null;
            switch (label) {
            
            case (1607): {
            returnfl = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
        }
            break;
            
            case (1608): {
            returnfl = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }
            break;
        }
            return returnfl;
        }
        
        /// <summary>
        /// Accepts exactly one argument. For args (x) it returns a fresh frame binding Info to x.
        /// For (), (x y) or longer lists it returns theEmptyStream, which apply reads as no match.
        /// It has the same body as MatchCarInfo.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCdrInfo(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    var frlcl = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
var info = ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).car);
// The `as Flowable` cast yields null if the argument is not a Flowable, so the binding can hold
// null rather than fail here.
frlcl = frlcl.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info, info as Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
        return frlcl;
    }
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Calls whatever Cdr is bound to in the environment with the one-element list (Info). For Info
/// bound to (a b) this evaluates (cdr (a b)).
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalCdrInfo(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
}
/// <summary>
/// Matches only the exact argument list (()), a single element that is itself nil. An empty args
/// list, a non-nil single element, or two or more elements all give theEmptyStream. A match binds
/// nothing, so the empty PairFrame.nil is returned.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    var frlcl = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).car == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
        return frlcl;
    }
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// The clause result is the empty list itself, with no lookup or call.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalEmptyList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
}
/// <summary>
/// Same shape test and binding as MatchCdrInfo: one argument, bound to Info.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCarInfo(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    var frlcl = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
var info = ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).car);
frlcl = frlcl.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info, info as Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
        return frlcl;
    }
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Same call shape as EvalCdrInfo but through the Car binding. For Info bound to (a b) this
/// evaluates (car (a b)).
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalCarInfo(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return env.lookupVariable(PredefinedSymbols.Car).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
}
/// <summary>
/// One-argument match that binds the single element to Keyword. Any other argument count fails with
/// theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    var frlcl = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
var keyword = ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).car);
frlcl = frlcl.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Keyword, keyword as Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
        return frlcl;
    }
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Runs two calls in sequence. First it writes a debug message built from a fixed prefix and the
/// keyword. Then it asks the project whether the keyword is in conflict and writes that boolean to
/// debug as well, returning the result of that second WriteDebug call.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalKeywordInConflict(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // Builds (IsKeywordInConflictPrefix keyword), joins it through StringAppend and passes the
    // one-element list of the joined string to WriteDebug. forceAllSolutions makes the lazy stream
    // run now, so this message is written before the check below starts.
    env.lookupVariable(PredefinedSymbols.WriteDebug).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(  WellKnownAtoms.IsKeywordInConflictPrefix  .crossCons(env.lookupVariable(PredefinedSymbols.Keyword).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)  null,  globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)  null,  globals).forceAllSolutions();
    // Read from the inside out: GetProject is applied to no arguments.
    // CrsProjectInfoIsKeywordInConflict is applied to (project keyword ZeroInteger). EqualP
    // compares that result with ZeroInteger. flatmap passes each comparison result through
    // ifinternalfunction with labels 1608 and 1607, which ifmethod turns into FALSE and TRUE. The
    // resulting stream, wrapped as a one-element list, goes to WriteDebug.
    return env.lookupVariable(PredefinedSymbols.WriteDebug).apply(env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.CrsProjectInfoIsKeywordInConflict).apply(env.lookupVariable(PredefinedSymbols.GetProject).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,  null,  globals).crossCons(env.lookupVariable(PredefinedSymbols.Keyword).crossCons(  WellKnownAtoms.ZeroInteger  .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)  null,  globals).crossCons(  WellKnownAtoms.ZeroInteger  .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)  null,  globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction((1608),(1607),this,env,globals)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)  null,  globals);
}
/// <summary>
/// Chooses the case in apply. It is set once in the constructor and not changed afterwards.
/// </summary>
private int closureid = 0;
        public EvalFlow(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            : base(env) {
            closureid = cid;
        }
        /// <summary>
        /// Dispatches on closureid (0 keyword check, 1 car, 2 empty list, 3 cdr). Each case matches
        /// args and, only when the match succeeds, evaluates its body. The evaluation uses env, the
        /// environment held by the closure, extended with the first frame of the match result. If
        /// closureid has no case, frlcl stays null, the fallback below is skipped, and null is
        /// returned.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnclfl = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frlcl = null;
            
            switch (closureid) {
            
            case (3): {
            frlcl = MatchCdrInfo(args, env, globals);
        // getHead takes the first frame from the match result. Adjoining it makes the bound name,
        // such as Info, visible to lookupVariable in the Eval method.
        if (frlcl != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnclfl = EvalCdrInfo(env.adjoin(frlcl.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
            }
            break;
            
            case (2): {
            frlcl = MatchEmptyList(args, env, globals);
        if (frlcl != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnclfl = EvalEmptyList(env.adjoin(frlcl.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
            }
            break;
            
            case (1): {
            frlcl = MatchCarInfo(args, env, globals);
        if (frlcl != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnclfl = EvalCarInfo(env.adjoin(frlcl.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
            }
            break;
            
            case (0): {
            frlcl = MatchKeyword(args, env, globals);
        if (frlcl != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnclfl = EvalKeywordInConflict(env.adjoin(frlcl.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
            }
            break;
        }
            // Runs only when the chosen case's match failed. If exp is the CallXOperator symbol,
            // the result is an empty solution stream. Any other symbol is returned unchanged.
            // Every other exp raises OutOfTheLanguageException.
            if (frlcl == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    if (exp == PredefinedSymbols.CallXOperator) returnclfl = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) returnclfl = exp;
                    else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                }
            return returnclfl;
        }
    }
    /// <summary>
    /// Covers four clause bodies: a handler call guarded by a NotFound catch, a failed clause, a
    /// zero clause, and a zero-or-nil clause with lazy alternatives. Promises and internal
    /// functions created here re-enter through call, using labels 0 to 2 together with a state
    /// array.
    /// </summary>
    [Serializable()]
    public class MacroFlow : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Continuation entry point. The label picks the deferred step, and the state array carries
        /// the values captured when the promise or internal function was created, always in the
        /// positions listed under each case.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnfl = null;
            switch (label) {
            
            // Label 0 comes from InterleaveSolutions. state holds the pending stream, its
            // environment and globals, and this step produces the interleaving of the stream's
            // remaining elements.
            case (0): {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable rest = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable restfl = null;
            try {
                // Forcing the tail can run user code. A user exception goes through
                // HandleUserException, which either rethrows it or returns a replacement stream.
                rest = (state[0] as Zenletia.Kablok.Runtime.evaluator.streams.Flowable).tail();
            } catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c) {
                restfl = this.HandleUserException(c, ( state[1]) as Zenletia.Kablok.Runtime.evaluator.environments.Environment, ( state[2]) as Zenletia.Kablok.Runtime.evaluator.Globals);
            }
            // restfl is still null only when no exception was caught. In that case the tail is
            // interleaved recursively in the same way as the head.
            if (restfl == null)
                restfl = this.InterleaveSolutions(rest, ( state[1]) as Zenletia.Kablok.Runtime.evaluator.environments.Environment, ( state[2]) as Zenletia.Kablok.Runtime.evaluator.Globals);
            returnfl = restfl;
        }
            break;
            
            // Label 1 is the deferred second alternative of MatchZeroOrNilPattern. state holds the
            // pattern, the saved frame, the environment and globals, in that order.
            case (1): {
            returnfl = this.MatchNilPattern(( state[0]) as Zenletia.Kablok.Runtime.parser.sexpressions.Sexp, ( state[1]) as Zenletia.Kablok.Runtime.evaluator.environments.Frame, ( state[2]) as Zenletia.Kablok.Runtime.evaluator.environments.Environment, ( state[3]) as Zenletia.Kablok.Runtime.evaluator.Globals);
            }
            break;
            
            case (2): {
            // Label 2 comes from the flatmap in apply's zero-or-nil case and runs once per matched
            // frame arg. The adjoined environment is stored in the static
            // InternalFunction.addjoinresult before evaluation, and state[0] holds globals.
            Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(arg.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame);
        returnfl = EvalZeroOrNilSegment(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ( state[0]) as Zenletia.Kablok.Runtime.evaluator.Globals);
            }
            break;
        }
            return returnfl;
        }
        
        /// <summary>
        /// Matches only a one-element list whose element is equalp to ZeroInteger. It binds nothing
        /// and returns the empty frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchZero(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    var frlcl = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).car.equalp(  WellKnownAtoms.ZeroInteger  ))) {
        return frlcl;
    }
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Applies whatever Segment is bound to in the environment to an empty argument list.
/// EvalZeroOrNilSegment and EvalFailedSegment have the same body.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalZeroSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return env.lookupVariable(PredefinedSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
}
/// <summary>
/// Checks for exactly one argument, then leaves the choice between zero and nil to
/// MatchZeroOrNilPattern, starting from an empty frame. For args (x y) it fails at once with
/// theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchZeroOrNil(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    var frlcl = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
        return MatchZeroOrNilPattern((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).car, frlcl, env, globals);
    }
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Tries the zero pattern first and interleaves its result with a promise for the nil pattern. The
/// nil test therefore runs only when the combined stream is forced past the zero result.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchZeroOrNilPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // The frame captured here is the one placed in the promise's state, so the later nil test
    // starts from the same frame as the zero test.
    Zenletia.Kablok.Runtime.evaluator.environments.Frame savedFrame = cframe;
    
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable zeroMatches = null;   zeroMatches = MatchZeroPattern(exp, cframe, env, globals);
    return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) zeroMatches).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1,  new object[]  {exp, savedFrame, env, globals}));
}
/// <summary>
/// Succeeds, returning the incoming frame unchanged, only when exp is the nil compound. Anything
/// else gives theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNilPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    else return cframe;
}
/// <summary>
/// Succeeds with the incoming frame only when exp is equalp to ZeroInteger. No binding is added in
/// either outcome.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchZeroPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(WellKnownAtoms.ZeroInteger)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    else return cframe;
}
/// <summary>
/// Shared by both paths of the zero-or-nil case: apply's direct evaluation and call label 2.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalZeroOrNilSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return env.lookupVariable(PredefinedSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
}
/// <summary>
/// One-argument match that binds the single element to Handle.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHandle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    var frlcl = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
var handle = ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).car);
frlcl = frlcl.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Handle, handle as Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
        return frlcl;
    }
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Delegates to EvalHandleWithCatch so that user exceptions from the handler call are intercepted.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalHandle(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.EvalHandleWithCatch(env, globals);
}
/// <summary>
/// Recovers only from exceptions whose type matches the quoted NotFound symbol. For any other type
/// the original exception is rethrown.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable HandleUserException(Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (this.MatchNotFoundPattern(c.type, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals) == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) throw c;
    // On recovery it builds a new MacroFlow with id 1, the failed clause, in the same environment.
    // It then flatmaps that closure through KCatchInternalFunction together with the caught
    // exception.
    return new MacroFlow(1,env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.KCatchInternalFunction(c, globals));
}
/// <summary>
/// One-argument match that binds the single element to Failed. The bound value is not read by
/// EvalFailedSegment.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFailed(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    var frlcl = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
var failed = ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).car);
frlcl = frlcl.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Failed, failed as Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
        return frlcl;
    }
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalFailedSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return env.lookupVariable(PredefinedSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
}
/// <summary>
/// Flattens a stream of solution streams fairly. An empty or single-element stream is returned as
/// it is. Otherwise the first element is interleaved with a promise (label 0) that, when forced,
/// computes the tail and repeats this step, so later streams are reached without first draining
/// earlier ones.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveSolutions(Zenletia.Kablok.Runtime.evaluator.streams.Flowable result, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ((result == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) || result.isSingletonStream()) return result;
    return result.getHead().interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise (this,0,new object[] {result, env, globals}));
}
/// <summary>
/// Applies the handler bound to Handle to the one-element list (StNamesParams). The try covers only
/// the first, synchronous part of the call, and call label 0 guards each later tail step in the
/// same way.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalHandleWithCatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnclfl = null;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frlcl = null;
    try{
// frlcl stays null unless a NotFound exception was caught, so only a normal result goes on to
// InterleaveSolutions.
returnclfl = env.lookupVariable(PredefinedSymbols.Handle).apply(env.lookupVariable(PredefinedSymbols.StNamesParams).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)  null,  globals);} catch(Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c){ frlcl = this.HandleUserException(c, env, globals);} if (frlcl == null)
            frlcl = InterleaveSolutions(returnclfl, env, globals);
    return frlcl;
}
/// <summary>
/// Compares exp with a freshly built quoted NotFound atom using equalp, not reference equality. A
/// match returns the incoming frame and anything else returns theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNotFoundPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnpifl = null;
if (!exp.equalp(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom(PredefinedSymbols.NotFound))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else {
        returnpifl = cframe;
        return returnpifl;
    }
}
/// <summary>
/// Selects the clause in MacroFlow.apply. HandleUserException creates instances with id 1.
/// </summary>
private int closureid = 0;
        public MacroFlow(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            : base(env) {
            closureid = cid;
        }
        /// <summary>
        /// Dispatches on closureid (0 handle, 1 failed, 2 zero-or-nil, 3 zero). On a failed match
        /// it uses the same fallback as EvalFlow.apply. An id with no case returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnclfl = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frlcl = null;
            
            switch (closureid) {
            
            case (1): {
            frlcl = MatchFailed(args, env, globals);
        if (frlcl != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnclfl = EvalFailedSegment(env.adjoin(frlcl.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
            }
            break;
            
            case (3): {
            frlcl = MatchZero(args, env, globals);
        if (frlcl != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnclfl = EvalZeroSegment(env.adjoin(frlcl.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
            }
            break;
            
            case (2): {
            frlcl = MatchZeroOrNil(args, env, globals);
        if (frlcl != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
        // A caller that is not CallXOperator gets a single evaluation using only the first matched
        // frame.
        if (exp != PredefinedSymbols.CallXOperator) returnclfl = EvalZeroOrNilSegment(env.adjoin(frlcl.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
else {
                // Under CallXOperator every matched frame is evaluated, each through call label 2,
                // and the results are joined by flatmap.
                returnclfl = frlcl.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2,  new object[]  {globals}));
            }
        }
            }
            break;
            
            case (0): {
            frlcl = MatchHandle(args, env, globals);
        if (frlcl != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) returnclfl = EvalHandle(env.adjoin(frlcl.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
            }
            break;
        }
            // The fallback checks only frlcl, so a successful match that still produces an empty
            // result does not reach it.
            if (frlcl == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    if (exp == PredefinedSymbols.CallXOperator) returnclfl = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) returnclfl = exp;
                    else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                }
            return returnclfl;
        }
    }
}
