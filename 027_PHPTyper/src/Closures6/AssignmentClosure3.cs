/*
 * Three closures are dispatched by pattern matching in the Kablok runtime. Each instance stores a
 * clause selector when it is built, and apply uses that selector to pick one matcher method and
 * one body method. A matcher checks the argument list, either for exactly one element (sometimes
 * with an AMHelper.isType test) or for no elements. It returns a Frame of new bindings on a match,
 * or KStream.theEmptyStream when there is none. On a match, the body runs in env.adjoin of that
 * frame and reads or writes variables named by KnownSymbols fields. On a mismatch, apply falls
 * back on its exp argument. The closures are chained at runtime in two ways: AssignmentClosure3
 * builds a fresh instance with selector 4, and ConditionalClosure2 passes itself to
 * ifinternalfunction with label pairs that its ifmethod maps to computations.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;


namespace PHPTyper.Closures6
{
    /// <summary>
    /// One closure class with five clauses, selected by count (0 to 4). Clauses 2 and 0 write
    /// variables in the environment, clause 1 reads one back, and clauses 3 and 4 together form a
    /// two-step call in which clause 3 builds a clause-4 closure and hands it on.
    /// </summary>
    [Serializable]
    public class AssignmentClosure3 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// This matcher is used by clause 3. It succeeds only for a one-element argument list and
        /// binds that element to KnownSymbols.m2614 in a fresh frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleExpression(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // A one-element check: exp must be a non-empty list whose tail is Compound.nil. For
            // example, (a) matches, while () and (a b) both fall through to the empty stream,
            // which apply reads as "no match".
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                // Starts from the empty PairFrame.nil, so the returned frame holds only this one
                // binding; apply later adjoins it onto the closure's environment.
                result = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));
                return result;
            }
            else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }
        /// <summary>
        /// This is the body of clause 3. It runs in an environment where m2614 has just been bound
        /// to the single argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRecursiveClosure(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            // A new AssignmentClosure3 with selector 4 is created over the current, already
            // extended env, so it still sees m2614. It is passed, together with m2614's value, as
            // a two-element list to the function stored at z12711. If the new closure is later
            // applied to one argument, it runs BindFirstSymbol and InvokeBoundSymbol.
            return env.lookupVariable(KnownSymbols.z12711).apply(((new AssignmentClosure3(4, env, globals)).crossCons((env.lookupVariable(KnownSymbols.m2614).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
        /// <summary>
        /// This matcher is used by clause 4 and has the same one-element rule as
        /// BindSingleExpression, but binds the element to KnownSymbols.m2714 instead.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstSymbol(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                result = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2714, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));
                return result;
            }
            else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InvokeBoundSymbol(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            // The_sexecuting receives the symbol z12713 and the value bound to m2714, and the
            // Flowable it returns is applied to a one-element list holding m2644's value. The null
            // second argument means the callee gets no original expression for its own fallback.
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
        /// <summary>
        /// This matcher is used by clause 2. It binds the single argument to KnownSymbols.m2706 and
        /// rejects argument lists of any other length.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTargetValue(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                result = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2706, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));
                return result;
            }
            else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }
        /// <summary>
        /// This is the body of clause 2. It copies the matched value into m2652 and returns the
        /// current value of m2644, not the value just stored.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AssignTargetValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            // The stream returned by setVariable is forced and its result discarded, so only the
            // change to m2652 is kept. The write happens here, before the method returns.
            env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2644);
        }
        /// <summary>
        /// This is the body of clause 1, which takes no arguments. It returns whatever m2652 holds,
        /// which is the value clause 2 last stored there through the shared environment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadTargetValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return env.lookupVariable(KnownSymbols.m2652);
        }
        /// <summary>
        /// This matcher is used by clause 0. It needs exactly one argument, and the argument must
        /// also pass AMHelper.isType against z12689. Only then is it bound to z12685.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAssignableType(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                // A one-element list whose element fails the type test is rejected with the empty
                // stream, just as a list of the wrong length would be.
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals)) {
            result = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12685, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));}
                else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
                return result;
            }
            else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable UpdateAccumulator(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            // The new value of m2650 is the result of applying z12695 to the pair (current m2650,
            // matched z12685), so m2650 works as a running accumulator across calls. The Sexp cast
            // is needed for crossCons on the looked-up value. The setVariable stream itself is
            // returned rather than forced here.
            return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12695).apply((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(KnownSymbols.m2650)).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
        }
        /// <summary>
        /// This is the clause selector read by apply's switch. It is set once from cid and never
        /// changed afterwards.
        /// </summary>
        int count = 0;
        /// <summary>
        /// Only env is passed to the ClosureAtom base. The bodies later look up and set variables
        /// through that captured environment.
        /// </summary>
        public AssignmentClosure3(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) 
        {
            this.count = cid;
        }

        /// <summary>
        /// This dispatches on count. A matcher either returns a frame, whose head is adjoined to
        /// env before the body runs, or returns theEmptyStream, which sends control to the fallback
        /// below. With args (v), for example, count 2 binds m2706 to v, stores v in m2652 and
        /// returns m2644.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Both variables start as null. A count outside 0 to 4 matches no case, so reduction
            // stays null, the fallback test fails, and apply returns null.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable reduction = null;
            switch (count)
            {
                // The clause-4 closure built by ApplyRecursiveClosure lands here. Its single
                // argument becomes m2714.
                case 4:
                    reduction = BindFirstSymbol(args, env, globals);
                    if ((reduction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
                        result = InvokeBoundSymbol(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);}
                    break;
                // ApplyRecursiveClosure runs only when BindSingleExpression matched, so m2614 is
                // always bound while it runs.
                case 3:
                    reduction = BindSingleExpression(args, env, globals);
                    if ((reduction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
                        result = ApplyRecursiveClosure(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);}
                    break;
                // The body runs only after a successful match, so AssignTargetValue can rely on
                // m2706 being bound.
                case 2:
                    reduction = BindTargetValue(args, env, globals);
                    if ((reduction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
                        result = AssignTargetValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);}
                    break;
                // This clause has no matcher and accepts only an empty argument list. Any argument
                // at all makes reduction the empty stream and triggers the fallback.
                case 1:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        // PairFrame.nil is the same empty starting frame the matchers build on, so
                        // adjoining its head adds no new bindings for ReadTargetValue.
                        reduction = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = ReadTargetValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);
                    }
                    else
                        reduction = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                // A single argument that passes the z12689 type check updates the accumulator.
                // Anything else goes to the fallback.
                case 0:
                    reduction = MatchAssignableType(args, env, globals);
                    if ((reduction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
                        result = UpdateAccumulator(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);}
                    break;
            }

            // This runs only when the chosen clause did not match. If exp is KnownSymbols.z12789,
            // the result is the empty stream. If exp is any other SymbolAtom, the result is exp
            // itself. Every other exp, including the null that the bodies here pass on their own
            // nested calls, raises OutOfTheLanguageException.
            if (reduction == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){if ((exp == KnownSymbols.z12789)){result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
            else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom){result = exp;}
            else{throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);}
            }
            // On a match, this is the body's result. On a mismatch, it is the value the fallback
            // chose.
            return result;
        }
    }
}

namespace PHPTyper.Closures6
{
    /// <summary>
    /// A closure with four clauses that returns either Globals.FALSE or the value of m2644. Clauses
    /// 3 and 2 take one argument that must pass an isType test against m2730, and clauses 1 and 0
    /// take no arguments.
    /// </summary>
    [Serializable]
    public class TypeGuardClosure3 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// This matcher is used by clause 3 and adds no bindings. A single argument passing the
        /// m2730 type test yields the bare empty frame, and anything else yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckNotTypeArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                // Returning the unmodified PairFrame.nil signals a match without binding anything,
                // so the body sees only the closure's own environment.
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)) {return result;}
                else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
            }
            else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }
        /// <summary>
        /// This is the body of clause 3. It ignores the environment and returns the runtime's FALSE
        /// constant.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }
        /// <summary>
        /// This matcher is used by clause 2 and has the same test as CheckNotTypeArgument: exactly
        /// one argument of type m2730, with no binding added.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNonType(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)) {return result;}
                else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
            }
            else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }
        /// <summary>
        /// This is the body of clause 2. It returns m2644 from the closure's environment, since the
        /// matcher bound nothing new.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadResultBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return env.lookupVariable(KnownSymbols.m2644);
        }
        /// <summary>
        /// This is the body of clause 1, reached only with no arguments. It returns m2644.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadPendingResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return env.lookupVariable(KnownSymbols.m2644);
        }
        /// <summary>
        /// This is the body of clause 0, reached only with no arguments. It also returns m2644.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadFinalResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return env.lookupVariable(KnownSymbols.m2644);
        }
        /// <summary>
        /// This is the clause selector for apply, fixed at construction.
        /// </summary>
        int count = 0;
        public TypeGuardClosure3(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) 
        {
            this.count = cid;
        }

        /// <summary>
        /// The dispatch has the same shape as AssignmentClosure3.apply, but with four clauses. With
        /// count 3 and args (t), where t passes the m2730 check, the result is FALSE. With count 0
        /// and args (), the result is m2644's value.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable reduction = null;
            switch (count)
            {
                case 3:
                    reduction = CheckNotTypeArgument(args, env, globals);
                    if ((reduction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
                        result = ReturnFalse(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);}
                    break;
                case 2:
                    reduction = MatchNonType(args, env, globals);
                    if ((reduction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
                        result = ReadResultBinding(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);}
                    break;
                // This clause accepts only an empty argument list. Its reduction is the empty
                // PairFrame.nil, so no bindings are added.
                case 1:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        reduction = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = ReadPendingResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);
                    }
                    else
                        reduction = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                // This clause has the same empty-argument rule as clause 1.
                case 0:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        reduction = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = ReadFinalResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);
                    }
                    else
                        reduction = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
            }

            // This is the mismatch fallback shared with the other closures: the empty stream for
            // z12789, the symbol itself for other SymbolAtoms, and OutOfTheLanguageException for
            // anything else. A count outside 0 to 3 leaves reduction null, which skips this test
            // and returns null.
            if (reduction == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){if ((exp == KnownSymbols.z12789)){result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
            else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom){result = exp;}
            else{throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);}
            }
            return result;
        }
    }
}

namespace PHPTyper.Closures6
{
    /// <summary>
    /// A closure with four clauses. It also overrides ifmethod so that it can be handed to
    /// ifinternalfunction. Clause 1 builds a two-stage flatmap chain through ifinternalfunction.
    /// Clauses 0, 2 and 3 call functions and set or define variables found in the shared
    /// environment.
    /// </summary>
    [Serializable]
    public class ConditionalClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// This maps each label to one computation in the current environment. Labels 305 to 308
        /// are the same numbers ChainInternalFunctions passes to ifinternalfunction along with this
        /// closure. Any other label leaves result null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            // This is a local empty list used as the tail when building argument lists with
            // crossCons.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable nil = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            switch (label)
            {
                case 305:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // Applies the function at z12751 to the two-element list (m2650, z12651).
                case 306:
                    result = env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons(nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                    break;
                // Returns the operand value bound to m2614. When this runs inside
                // ChainInternalFunctions, MatchOperandType has bound m2614.
                case 307:
                    result = env.lookupVariable(KnownSymbols.m2614);
                    break;
                // The operand (m2614) and the accumulated value (m2650) are each passed through a
                // separate one-argument function, z12747 and z12749 respectively.
                case 308:
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable operandText = env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons(nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable accumulatedText = env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                    // This builds a four-element list in this order: operandText,
                    // TypeLabels.m2748, accumulatedText, TypeLabels.m2750. The crossCons calls
                    // nest from the right, so the last one built ends up at the head.
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound parts = operandText.crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TypeLabels.m2748).crossCons(accumulatedText.crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TypeLabels.m2750).crossCons(nil))));
                    // The four-element list is passed as the argument list to the function bound
                    // to m2746, and that function's result becomes the label's result.
                    result = env.lookupVariable(KnownSymbols.m2746).apply(parts, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                    break;
            }
            return result;
        }
        /// <summary>
        /// This matcher is used by clause 3. It needs exactly one argument passing the z12765 type
        /// check, and binds it to z12761.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                // If the type check fails, the match is rejected even when the argument count is
                // right.
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)) {
            result = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));}
                else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
                return result;
            }
            else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }
        /// <summary>
        /// This is the body of clause 3. It first builds a value from m2644 and the matched
        /// argument, then runs it through the_sexecuting.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteMatchedBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            // Applies z12617 to the pair (m2644, z12761).
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable body = env.lookupVariable(KnownSymbols.z12617).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
            // The_sexecuting receives m2678 and the value just computed, and the Flowable it
            // returns is applied to an empty argument list. Its result is the clause's result.
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2678, body).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
        /// <summary>
        /// This matcher is used by clause 2. It has the same single-argument z12765 test and the
        /// same z12761 binding as MatchArgument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)) {
            result = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));}
                else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
                return result;
            }
            else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }
        /// <summary>
        /// This is the body of clause 2. Each step except the last is forced and its result
        /// discarded, so the steps run in the written order. It creates a value, defines it as
        /// m2758, configures it in three steps, and returns it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndRunBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable nil = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            // The function at z12759 is called with no arguments. Its result is what gets defined
            // as m2758 on the next line.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable created = env.lookupVariable(KnownSymbols.z12759).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.m2758, created)).forceAllSolutions();
            // The definition of m2758 must already be in place, because this line looks m2758 up.
            // The call passes m2650 as a single argument to the_sexecuting(z12681, m2758).
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            // Applies m2760 to the pair (m2758, z12761), linking the new value with the matched
            // argument. The call is forced so that it completes before the later steps.
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            // The Flowable that the_sexecuting returns for z12693 and m2758 is kept, and it is
            // applied two lines below.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable runner = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758));
            // The argument passed to the runner is derived from the matched z12761 through
            // the_sexecuting(m2690, …) with no arguments.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable argumentValue = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
            // Applies the runner to the single derived argument. The call is forced for its
            // effects only.
            runner.apply(argumentValue.crossCons(nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            // The result is the value defined as m2758, looked up again after every step has run.
            return env.lookupVariable(KnownSymbols.m2758);
        }
        /// <summary>
        /// This matcher is used by clause 1. It binds a single argument of type z12755 to m2614,
        /// which ifmethod labels 307 and 308 read.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOperandType(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals)) {
            result = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));}
                else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
                return result;
            }
            else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }
        /// <summary>
        /// This is the body of clause 1. It starts from the value of z12741 and feeds it through
        /// two stages with flatmap, so each result of the first stage becomes input to the second.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ChainInternalFunctions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            // The first stage passes labels 306 and 305 and the second passes 308 and 307, each
            // time with this closure and the current env. In that env m2614 is bound, so the
            // ifmethod cases can read it.
            return env.lookupVariable(KnownSymbols.z12741).flatmap((new Zenletia.Kablok.Runtime.utils.ifinternalfunction(306, 305, this, env, globals))).flatmap((new Zenletia.Kablok.Runtime.utils.ifinternalfunction(308, 307, this, env, globals)));
        }
        /// <summary>
        /// This matcher is used by clause 0. It binds the single argument to z12645, whatever its
        /// type, and rejects any other argument count.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleValue(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame result = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                result = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12645, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));
                return result;
            }
            else {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }
        /// <summary>
        /// This is the body of clause 0. It stores the argument in m2644 and then passes it on to
        /// the function at z12641.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
            // The setVariable stream is forced so that m2644 holds the new value before z12641 is
            // called. That value is what TypeGuardClosure3 and the other readers of m2644 will
            // see.
            env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
            // The result of applying z12641 to the one-element list (z12645) becomes the clause's
            // result.
            return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
        /// <summary>
        /// This is the selector for apply's switch, set once from cid.
        /// </summary>
        int count = 0;
        public ConditionalClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) 
        {
            this.count = cid;
        }

        /// <summary>
        /// This dispatch lists its cases as 2, 3, 1, 0, but each count still reaches only its own
        /// case. With count 0 and args (v), for example, m2644 becomes v and z12641 is applied to
        /// (v).
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable reduction = null;
            switch (count)
            {
                case 2:
                    reduction = MatchTypedArgument(args, env, globals);
                    if ((reduction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
                        result = DefineAndRunBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);}
                    break;
                case 3:
                    reduction = MatchArgument(args, env, globals);
                    if ((reduction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
                        result = ExecuteMatchedBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);}
                    break;
                // The matched operand is bound to m2614 before the flatmap chain starts.
                case 1:
                    reduction = MatchOperandType(args, env, globals);
                    if ((reduction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
                        result = ChainInternalFunctions(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);}
                    break;
                // Any one argument is accepted here, with no type check.
                case 0:
                    reduction = BindSingleValue(args, env, globals);
                    if ((reduction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
                        result = StoreBinding(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reduction.getHead()), globals);}
                    break;
            }

            // This fallback is identical to the one in the other two closures. A count outside 0
            // to 3 leaves reduction null, so this test is skipped and null is returned.
            if (reduction == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){if ((exp == KnownSymbols.z12789)){result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
            else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom){result = exp;}
            else{throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);}
            }
            // On a match, this is the body's value. On a mismatch, it is the fallback's value.
            return result;
        }
    }
}
