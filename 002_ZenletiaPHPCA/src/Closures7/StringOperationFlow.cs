/*
 * Implements four built-in closures for a pattern-matching evaluator, choosing one by the id
 * passed to the constructor. apply matches the argument list against that closure's pattern, which
 * builds a frame of bindings or yields the empty stream when the arguments do not fit. It then
 * runs the closure's body in the closure's environment extended with that frame. Matches that must
 * continue after a sub-match chain through flatmap with GenericInternalFunction continuations,
 * which come back into call with a numeric label and a saved state array. Each body forwards the
 * bound values to a function found through the environment.
 */
namespace Zenletia.PHPCA.Closures7
{
    using Frame = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    using Binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;
    using Flowable = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
    using KStream = Zenletia.Kablok.Runtime.evaluator.streams.KStream;
    using InternalFunction = Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction;
    using PairFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame;
    using OutOfTheLanguageException = Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException;
    using ClosureAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom;
    using MUtils = Zenletia.Kablok.Runtime.matcher.MUtils;
    using Sexp = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
    using Compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
    using SymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
    using GenericInternalFunction = Zenletia.Kablok.Runtime.utils.GenericInternalFunction;
    using DelayedCallInterface = Zenletia.Kablok.Runtime.utils.DelayedCallInterface;
    using Globals = Zenletia.Kablok.Runtime.evaluator.Globals;
    using StringAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom;
    using SegmentAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom;

    [System.Serializable]
    public class StringOperationFlow : ClosureAtom
    {
        /// <summary>
        /// Selects the closure apply runs: 3 is StRemove, 2 is RemoveVariable, 1 is ReturnNil and 0
        /// is AddGlobal.
        /// </summary>
        private int closureid = 0;

        public StringOperationFlow(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }

        public Flowable MatchStRemoveArgs(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Accepts exactly one argument, so the list must be non-nil with a nil tail. For (a),
            // O is bound to a; for () or (a b), the empty stream reports no match.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(PredefinedSymbols.O, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable StRemove(Environment env, Globals globals)
        {
            // Calls the function bound to StRemoveVar with the two-element list (O TRUE), where O
            // comes from the frame that apply adjoined.
            return env.lookupVariable(PredefinedSymbols.StRemoveVar).apply(
                env.lookupVariable(PredefinedSymbols.O).crossCons(((Sexp)Globals.TRUE).crossCons((Flowable)Compound.nil)),
                (Flowable)null, globals);
        }

        public Flowable MatchRemoveArgs(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil)
            {
                // The first argument must be a string atom. Each frame it produces, holding S and
                // Name, is continued with label 3 so that MatchRemoveDecl checks the rest. For
                // ("x" d) this binds S, Name to "x" and RemoveDeclP to d. For ("x") or ("x" d e),
                // the rest check fails.
                Flowable frames = this.MatchRemoveName(exp.car, frame, env, globals);
                // The order must match how call unpacks label 3: the remaining list, then env,
                // then globals.
                object[] state = new object[] { exp.cdr, env, globals };
                return frames.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 3, state));
            }
            return KStream.theEmptyStream;
        }

        public Flowable MatchRemoveDecl(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // What remains after the name must be exactly one element, the declaration.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(PredefinedSymbols.RemoveDeclP, (Flowable)exp.car));
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        public Flowable MatchRemoveName(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // The string match binds S first. Label 2 then binds Name to the whole string atom,
            // not to its characters.
            Flowable frames = this.MatchRemoveString(exp, cframe, env, globals);
            object[] state = new object[] { exp, env, globals };
            return frames.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 2, state));
        }

        public Flowable BindRemoveName(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(PredefinedSymbols.Name, (Flowable)exp));
            return cframe;
        }

        public Flowable MatchRemoveString(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Any argument that is not a string atom fails with the empty stream, so no Name or S
            // binding is made.
            if (exp is StringAtom)
            {
                return this.MatchRemoveChars(((StringAtom)exp).toCharList(), cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }

        public Flowable MatchRemoveChars(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Passes the character list twice. BindRemoveSegment ignores iseg and binds S to the
            // whole list as a segment ending at nil.
            return this.BindRemoveSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindRemoveSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(PredefinedSymbols.S, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        public Flowable RemoveVariable(Environment env, Globals globals)
        {
            // The function to call is chosen by the_sexecuting from RemoveVar and the current
            // value of StarSt. It receives the list (Name RemoveDeclP).
            return MUtils.the_sexecuting(PredefinedSymbols.RemoveVar, env.lookupVariable(PredefinedSymbols.StarSt)).apply(
                env.lookupVariable(PredefinedSymbols.Name).crossCons(env.lookupVariable(PredefinedSymbols.RemoveDeclP).crossCons((Flowable)Compound.nil)),
                (Flowable)null, globals);
        }

        public Flowable MatchIgnoredArgs(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Requires exactly two arguments and binds O, then RemoveDeclP. The body that follows
            // ignores both and returns nil.
            if (exp.Length() == 2)
            {
                frame = frame.addBinding(new Binding(PredefinedSymbols.O, (Flowable)exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(PredefinedSymbols.RemoveDeclP, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ReturnNil(Environment env, Globals globals)
        {
            return Compound.nil;
        }

        public Flowable MatchAddGlobalArgs(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Requires exactly one argument, which must be a string. S gets its character segment
            // first, then label 0 binds P to the atom itself.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                return this.MatchAddGlobalName(exp.car, frame, env, globals);
            }
            return KStream.theEmptyStream;
        }

        public Flowable MatchAddGlobalName(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Flowable frames = this.MatchAddGlobalString(exp, cframe, env, globals);
            object[] state = new object[] { exp, env, globals };
            return frames.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 0, state));
        }

        public Flowable BindAddGlobalP(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(PredefinedSymbols.P, (Flowable)exp));
            return cframe;
        }

        public Flowable MatchAddGlobalString(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp is StringAtom)
            {
                return this.MatchAddGlobalChars(((StringAtom)exp).toCharList(), cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }

        public Flowable MatchAddGlobalChars(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return this.BindAddGlobalSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindAddGlobalSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(PredefinedSymbols.S, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        public Flowable AddGlobal(Environment env, Globals globals)
        {
            // Calls the function chosen by the_sexecuting with three elements: P, the result of
            // calling DollarUnresolved with an empty argument list, and FALSE.
            return MUtils.the_sexecuting(PredefinedSymbols.AddGlobalVar, env.lookupVariable(PredefinedSymbols.StarSt)).apply(
                env.lookupVariable(PredefinedSymbols.P).crossCons(
                    env.lookupVariable(PredefinedSymbols.DollarUnresolved).apply((Compound)Compound.nil, (Flowable)null, globals).crossCons(
                        ((Sexp)Globals.FALSE).crossCons((Flowable)Compound.nil))),
                (Flowable)null, globals);
        }

        /// <summary>
        /// Dispatches the continuations created above. The state layout depends on the label:
        /// labels 0 and 2 carry [atom, env, globals], label 3 carries [rest list, env, globals],
        /// and labels 1 and 4 carry [globals]. An unknown label returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable returnValue = null;
            switch (label)
            {
                case 0:
                    returnValue = this.BindAddGlobalP((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 1:
                    // Labels 1 and 4 extend the closure's own env field rather than an environment
                    // from state. They store the result in the static
                    // InternalFunction.addjoinresult before the body reads it.
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    returnValue = this.AddGlobal(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 2:
                    returnValue = this.BindRemoveName((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 3:
                    returnValue = this.MatchRemoveDecl((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 4:
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    returnValue = this.RemoveVariable(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }
            return returnValue;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable returnValue = null;
            Flowable frames = null;
            // An id outside 0 to 3 runs no case. frames then stays null, which is not the empty
            // stream, so apply returns null.
            switch (this.closureid)
            {
                case 3:
                    frames = this.MatchStRemoveArgs(args, this.env, globals);
                    {
                        // Only the head frame is used, giving one result for the (O TRUE) call.
                        if (frames != KStream.theEmptyStream)
                        {
                            returnValue =  this.StRemove(env.adjoin((Frame)(object)frames.getHead()), globals);
                        }
                    }
                    break;
                case 2:
                    frames = this.MatchRemoveArgs(args, this.env, globals);
                    {
                        if (frames != KStream.theEmptyStream)
                        {
                            // With CallXOperator, the body runs for every matched frame through
                            // flatmap with label 4 and returns a stream. Otherwise only the head
                            // frame is adjoined and a single result is returned.
                            if (exp != PredefinedSymbols.CallXOperator)
                            {
                                returnValue =  this.RemoveVariable(env.adjoin((Frame)(object)frames.getHead()), globals);
                            }
                            else
                            {
                                returnValue =  frames.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 4, new object[] { globals }));
                            }
                        }
                    }
                    break;
                case 1:
                    frames = this.MatchIgnoredArgs(args, this.env, globals);
                    {
                        if (frames != KStream.theEmptyStream)
                        {
                            // The frame is adjoined only to satisfy the body's signature; the
                            // result is always nil once two arguments match.
                            returnValue =  this.ReturnNil(env.adjoin((Frame)(object)frames.getHead()), globals);
                        }
                    }
                    break;
                case 0:
                    frames = this.MatchAddGlobalArgs(args, this.env, globals);
                    {
                        if (frames != KStream.theEmptyStream)
                        {
                            // This follows the same split as case 2, except that the continuation
                            // label is 1 and the body is AddGlobal.
                            if (exp != PredefinedSymbols.CallXOperator)
                            {
                                returnValue =  this.AddGlobal(env.adjoin((Frame)(object)frames.getHead()), globals);
                            }
                            else
                            {
                                returnValue =  frames.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 1, new object[] { globals }));
                            }
                        }
                    }
                    break;
            } 
            // On a mismatch the result depends on exp. A CallXOperator caller gets the empty
            // stream, and a symbol is returned unchanged. Anything else raises
            // OutOfTheLanguageException carrying exp.
            if (frames == KStream.theEmptyStream)
            {
                if (exp == PredefinedSymbols.CallXOperator)
                {
                    returnValue = KStream.theEmptyStream;
                }
                else if (exp is SymbolAtom)
                {
                    returnValue = exp;
                }
                else
                {
                    throw new OutOfTheLanguageException(exp);
                }
            } 
            return returnValue;
        }
    }
}
