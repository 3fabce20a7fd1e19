/*
 * Picks one of two operations by a closure id fixed at construction. Id 0 accepts exactly one
 * argument, binds it to the key symbol and calls the environment's get-hash function on it. Id 1
 * binds the whole argument list as a segment under the state symbol and then clears and reloads
 * the table from that state. Each match frame is adjoined to the closure environment before the
 * work runs. When exp is the call-x-operator symbol, id 1 defers the reload through flatmap, which
 * re-enters call with label 0.
 */
namespace PHPTyper.Bootstrap {
    using System;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.operators;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.errors;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.translator;
    using Zenletia.Kablok.Runtime.translator.runtycs;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.exceptions;
    using System.Resources;
    using Zenletia.Kablok.Runtime.evaluator.streams.parallels;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.operators.specials.easters;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    [Serializable]
    public class FindHashOperation : ClosureAtom
    {
        /// <summary>
        /// Selects the branch in apply: 1 for segment and reload, 0 for key and hash. For any other
        /// value, match and result both stay null, so apply returns null.
        /// </summary>
        int closureid = 0;
        public Flowable MatchSegment(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            return this.BindSegment(exp, exp, frame, env, globals);
        }

        /// <summary>
        /// Builds one binding of the state symbol to a SegmentAtom that wraps the full argument
        /// list with an empty tail. The assignment to cframe only changes the local parameter; the
        /// new frame is what is returned.
        /// </summary>
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(Symbols.StateSymbol, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        public Flowable ReloadTable(Environment env, Globals globals)
        {
            // The clear function is applied with no arguments and forced to completion first, so
            // the table is emptied before the load below starts.
            env.lookupVariable(Symbols.ClearTableSymbol).apply((Compound)Compound.nil, (Flowable)null, globals).forceAllSolutions();
            // The load function's argument list is the state value appended to the empty list
            // through crossAppend.
            return env.lookupVariable(Symbols.LoadTableSymbol).apply(env.lookupVariable(Symbols.StateSymbol).crossAppend((Flowable)Compound.nil), (Flowable)null, globals);
        }

        public Flowable MatchKey(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Accepts exactly one argument. For (k) the frame binds the key symbol to k, while ()
            // or (a b) yield the empty stream.
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
            {
                frame = frame.addBinding(new Binding(Symbols.KeySymbol, (Flowable)exp.car));
                return frame;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Calls the get-hash function with the two-element list (key primitives), built by consing
        /// both looked-up values onto the empty list.
        /// </summary>
        public Flowable GetHash(Environment env, Globals globals) => env.lookupVariable(Symbols.GetHashSymbol).apply(env.lookupVariable(Symbols.KeySymbol).crossCons(env.lookupVariable(Symbols.PrimitivesSymbol).crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            int labelValue = label;
            // Only label 0, the one apply hands to flatmap, does any work; any other label returns
            // null.
            if (labelValue != 0)
            {
            }
            else
            {
                // The head of arg is the match frame for one flatmap element. The extended
                // environment is also stored in the static InternalFunction.addjoinresult, which
                // every instance shares.
                InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                // Slot 0 of state holds the globals that apply placed in callState.
                result = ReloadTable(InternalFunction.addjoinresult, (Globals)state[0]);
            }
            return result;
        }

        /// <summary>
        /// The environment goes to the ClosureAtom base, and apply reads it back through the
        /// inherited env.
        /// </summary>
        public FindHashOperation(int cid, Environment env, Globals globals) : base(env) => this.closureid = cid;
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable match = null;
            switch (this.closureid)
            {
                case 1:
                    match = MatchSegment(args, env, globals);
                    // exp is compared by reference, so only this exact CallXOperatorSymbol atom
                    // selects the deferred path. Any other exp uses the first frame of the match
                    // directly.
                    if ((object)match != (object)KStream.theEmptyStream)
                        if ((object)exp != (object)Symbols.CallXOperatorSymbol)
                            result = ReloadTable(env.adjoin((Frame)(object)match.getHead()), globals);
                        else
                        {
                            Flowable stream = match;
                            FindHashOperation closure = this;
                            int callLabel = 0;
                            object[] callState = new object[1];
                            callState[0] = globals;
                            // Each element of the match stream is passed to call(0, callState,
                            // element), and the resulting streams are joined.
                            result = stream.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)closure, callLabel, callState));
                        }
                    break;
                case 0:
                    match = MatchKey(args, env, globals);
                    if ((object)match != (object)KStream.theEmptyStream)
                        result = GetHash(env.adjoin((Frame)(object)match.getHead()), globals);
                    break;
            }
            // Fallback for a failed match: the call-x-operator marker gets an empty stream, any
            // other symbol is returned unchanged, and any other expression throws
            // OutOfTheLanguageException.
            if ((object)match == (object)KStream.theEmptyStream)
                if ((object)exp == (object)Symbols.CallXOperatorSymbol)
                    result = KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
