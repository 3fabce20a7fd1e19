/*
 * Implements a set of rules for a Lisp-like evaluator, selected by `closureid`, that build
 * formatted error-message text. `apply` matches the argument list against a pattern and binds the
 * parts into a `Frame`, returning `KStream.theEmptyStream` when the pattern does not fit. On a
 * match, the rule body runs in the closure environment adjoined with that frame. When `exp` is
 * `RuleSymbols.CallXOperator`, the body is instead mapped lazily over the frame stream through
 * `GenericInternalFunction`, which calls back into `call` with a label. The message bodies call
 * `BeginErrorMsg`, then add each formatted argument, read `GetErrorMsg` and call `EndErrorMsg`, in
 * that order.
 */
namespace Zenletia.PHPCA.Closures2 {
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.utils;
    
    
    [System.Serializable()]
    public class SolverClosure : ClosureAtom {
        
        /// <summary>
        /// Selects which rule `apply` runs: 0, 1 and 3 are the top-level rules, while 2 and 4
        /// format one argument and are created inside the message bodies.
        /// </summary>
        private int closureid = 0;
        
        public SolverClosure(int cid, Environment env, Globals globals) : 
                base(env) {
            closureid = cid;
        }
        
        /// <summary>
        /// Binds `Index` to the first argument, `Key` to the second and `Params` to the rest, so
        /// `(7 k a b)` gives Index=7, Key=k, Params=(a b); fewer than two arguments gives the empty
        /// stream.
        /// </summary>
        public Flowable ExpandPairBindings(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil)) {
                cframe = cframe.addBinding(new Binding(RuleSymbols.Index, exp.car));
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            if ((exp != Compound.nil)) {
                cframe = cframe.addBinding(new Binding(RuleSymbols.Key, exp.car));
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            // Two arguments alone still match, with `Params` bound to an empty segment.
            return this.BindSegment(exp, ((Compound)(exp)), cframe, env, globals);
        }
        
        /// <summary>
        /// Wraps the remaining list, from `exp` up to nil, as a segment atom; the frame is returned
        /// as the result stream, and callers take its head as the bound frame.
        /// </summary>
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(RuleSymbols.Params, new SegmentAtom(exp, Compound.nil)));
          
            return cframe;
        }
        
        /// <summary>
        /// `forceAllSolutions` makes each lazy call run now, so the begin, argument, read and end
        /// steps happen in order.
        /// </summary>
        public Flowable RunDefinitionQuery(Environment env, Globals globals) {
            // Starts a message whose resource string comes from `GetStringResExt` applied to the
            // bound `Index` and `Key`.
            env.lookupVariable(RuleSymbols.BeginErrorMsg).apply(env.lookupVariable(RuleSymbols.GetStringResExt).apply(env.lookupVariable(RuleSymbols.Index).crossCons(env.lookupVariable(RuleSymbols.Key).crossCons((Flowable)Compound.nil)), (Flowable)null, globals).crossCons((Flowable)Compound.nil), (Flowable)null, globals).forceAllSolutions();
            // Maps a closure of rule 4 over the `Params` segment, so each extra argument is
            // formatted and appended to the open message.
            env.lookupVariable(RuleSymbols.MapSegment).apply(new SolverClosure(4, env, globals).crossCons(env.lookupVariable(RuleSymbols.Params).crossCons((Flowable)Compound.nil)), (Flowable)null, globals).forceAllSolutions();
            ((Sexp)(env.defineVariable(RuleSymbols.Text, env.lookupVariable(RuleSymbols.GetErrorMsg).apply((Compound)Compound.nil, (Flowable)null, globals)))).forceAllSolutions();
            // `Text` was defined from `GetErrorMsg` before this end call, so it holds the message
            // as it stood before `EndErrorMsg` runs.
            env.lookupVariable(RuleSymbols.EndErrorMsg).apply((Compound)Compound.nil, (Flowable)null, globals).forceAllSolutions();
            return env.lookupVariable(RuleSymbols.Text);
        }
        
        /// <summary>
        /// Matches exactly one argument and binds it to `OperandX`; an empty list or a list of two
        /// or more gives the empty stream.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (((exp != Compound.nil) 
                        && (exp.cdr == Compound.nil))) {
                cframe = cframe.addBinding(new Binding(RuleSymbols.OperandX, exp.car));
             
                return cframe;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Formats `OperandX` with `Format` applied to nil and `AnyFormat`, then passes the text to
        /// `AddErrorMsgArg`.
        /// </summary>
        public Flowable QueryWithSingleFrame(Environment env, Globals globals) {
            return env.lookupVariable(RuleSymbols.AddErrorMsgArg).apply(env.lookupVariable(RuleSymbols.Format).apply(((Sexp)(Compound.nil)).crossCons(((Sexp)(LispConstants.AnyFormat)).crossCons(env.lookupVariable(RuleSymbols.OperandX).crossCons((Flowable)Compound.nil))), (Flowable)null, globals).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
        }
        
        /// <summary>
        /// Matches a list whose first element is a pair term and whose rest becomes `Params`; for
        /// example `((EPair 3 m) x y)` gives Num=3, Message=m, Params=(x y).
        /// </summary>
        public Flowable ExpandSequence(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil)) {
                Flowable head = this.CheckFunctorExpression(((Sexp)(exp.car)), cframe, env, globals);
                // Each frame from the head match goes to `call` with label 1, with the remaining
                // list, environment and globals passed in `state` in that order.
                return head.flatmap(new GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Called back through label 1 with the frame that the head match produced, so `Params` is
        /// added to that frame.
        /// </summary>
        public Flowable BindSegmentFromExp(Compound exp, Frame cframe, Environment env, Globals globals) {
            return this.BindRestSegment(exp, ((Compound)(exp)), cframe, env, globals);
        }
        
        public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(RuleSymbols.Params, new SegmentAtom(exp, Compound.nil)));
          
            return cframe;
        }
        
        /// <summary>
        /// `wfeFunctorCheckExpression` returns null unless `exp` is a term whose functor is
        /// `RuleSymbols.EPair`; its `cdr` is the argument list of that term.
        /// </summary>
        public Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Sexp tmpTerm = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.EPair);
            if ((tmpTerm != null)) {
                return this.BindTwoArguments(((Compound)(tmpTerm)).cdr, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable BindTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            // Requires exactly two arguments, bound as `Num` then `Message`; `(EPair 3)` or
            // `(EPair 3 m z)` gives the empty stream.
            if ((exp.Length() == 2)) {
                cframe = cframe.addBinding(new Binding(RuleSymbols.Num, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(RuleSymbols.Message, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Works like `RunDefinitionQuery`, but the resource string comes from `GetStringRes`
        /// applied to `Message` alone, and each argument is formatted by rule 2.
        /// </summary>
        public Flowable RunLookupQuery(Environment env, Globals globals) {
            env.lookupVariable(RuleSymbols.BeginErrorMsg).apply(env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.Message).crossCons((Flowable)Compound.nil), (Flowable)null, globals).crossCons((Flowable)Compound.nil), (Flowable)null, globals).forceAllSolutions();
            env.lookupVariable(RuleSymbols.MapSegment).apply(new SolverClosure(2, env, globals).crossCons(env.lookupVariable(RuleSymbols.Params).crossCons((Flowable)Compound.nil)), (Flowable)null, globals).forceAllSolutions();
            ((Sexp)(env.defineVariable(RuleSymbols.Text, env.lookupVariable(RuleSymbols.GetErrorMsg).apply((Compound)Compound.nil, (Flowable)null, globals)))).forceAllSolutions();
            env.lookupVariable(RuleSymbols.EndErrorMsg).apply((Compound)Compound.nil, (Flowable)null, globals).forceAllSolutions();
            return env.lookupVariable(RuleSymbols.Text);
        }
        
        /// <summary>
        /// Same single-argument match as `BindSingleArgument`, used by rule 2.
        /// </summary>
        public Flowable BindSingleArgumentFrame(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (((exp != Compound.nil) 
                        && (exp.cdr == Compound.nil))) {
                cframe = cframe.addBinding(new Binding(RuleSymbols.OperandX, exp.car));
            
                return cframe;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable QueryWithSingleArgument(Environment env, Globals globals) {
            return env.lookupVariable(RuleSymbols.AddErrorMsgArg).apply(env.lookupVariable(RuleSymbols.Format).apply(((Sexp)(Compound.nil)).crossCons(((Sexp)(LispConstants.AnyFormat)).crossCons(env.lookupVariable(RuleSymbols.OperandX).crossCons((Flowable)Compound.nil))), (Flowable)null, globals).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
        }
        
        /// <summary>
        /// Binds the first argument to `InvalidError` and the rest to `Params`; an empty argument
        /// list gives the empty stream.
        /// </summary>
        public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil)) {
                cframe = cframe.addBinding(new Binding(RuleSymbols.InvalidError, exp.car));
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            return this.BindFirstRest(exp, ((Compound)(exp)), cframe, env, globals);
        }
        
        public Flowable BindFirstRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(RuleSymbols.Params, new SegmentAtom(exp, Compound.nil)));
          
            return cframe;
        }
        
        /// <summary>
        /// Body of rule 0: it always yields the empty list, whatever was bound.
        /// </summary>
        public Flowable EmptyList(Environment env, Globals globals) {
            return Compound.nil;
        }
        
        /// <summary>
        /// Callback target for `GenericInternalFunction`: label 1 continues the pattern match of
        /// rule 1, and labels 0, 2 and 3 run the body of the matching rule with the globals held in
        /// `state[0]`.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable outputflb = null;
            switch (label) {
                case 0:
                    // The adjoined environment is stored in the static
                    // `InternalFunction.addjoinresult` before the body runs, and it is built on
                    // this closure's own `env`.
                    InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    outputflb = this.EmptyList(InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
                case 1:
                    // Here `arg` is itself the frame, not a stream whose head is the frame.
                    outputflb = this.BindSegmentFromExp(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));
                    break;
                case 2:
                    InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    outputflb = this.RunLookupQuery(InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
                case 3:
                    InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    outputflb = this.RunDefinitionQuery(InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
            }
            return outputflb;
        }

        /// <summary>
        /// Rules 4 and 2 always run their body directly, while rules 3, 1 and 0 defer to `call`
        /// when `exp` is `CallXOperator`.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable result = null;
            Flowable inputflb = null;
            switch (closureid) {
                case 4:
                    inputflb = BindSingleArgument(args, env, globals);
                    // Only the first frame of the match is used here.
                    if ((inputflb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) result = QueryWithSingleFrame(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(inputflb.getHead()))), globals);
                    break;
                case 2:
                    inputflb = BindSingleArgumentFrame(args, env, globals);
                    if ((inputflb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) result = QueryWithSingleArgument(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(inputflb.getHead()))), globals);
                    break;
                case 3:
                    inputflb = ExpandPairBindings(args, env, globals);
                    // In the deferred path the body runs once for every frame in the stream,
                    // through label 3.
                    if (inputflb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((exp != RuleSymbols.CallXOperator)) result = RunDefinitionQuery(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(inputflb.getHead()))), globals); else result = inputflb.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] { globals }));
                    break;
                case 1:
                    inputflb = ExpandSequence(args, env, globals);
                    if (inputflb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((exp != RuleSymbols.CallXOperator)) result = RunLookupQuery(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(inputflb.getHead()))), globals); else result = inputflb.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] { globals }));
                    break;
                case 0:
                    inputflb = BindFirstArgument(args, env, globals);
                    if (inputflb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((exp != RuleSymbols.CallXOperator)) result = EmptyList(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(inputflb.getHead()))), globals); else result = inputflb.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { globals }));
                    break;
            }
            // Handles a failed match: under `CallXOperator` it yields no solutions, a symbol is
            // returned unchanged, and any other expression raises `OutOfTheLanguageException`.
            if (inputflb == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                if ((exp == RuleSymbols.CallXOperator)) {
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)) {
                    result = exp;
                }
                else {
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                }
            }
            return result;
        }
    }
}
