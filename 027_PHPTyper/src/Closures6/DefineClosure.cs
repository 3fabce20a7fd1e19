/*
 * Implements a family of closures over a captured environment, with the closure id given at
 * construction choosing the behaviour in apply. Each case first matches the argument list against
 * a fixed shape, producing a frame with at most one binding. That frame is adjoined to the
 * environment, and the body reads those bindings together with the variable m6284, either
 * assigning to it or calling through it. Case 0 can also defer its body through flatmap, which
 * re-enters this object through call with label 0.
 */
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;

namespace PHPTyper.Closures6
{
    [System.Serializable]
    public class DefineClosure : ClosureAtom
    {
        /// <summary>
        /// Selects which switch case apply runs; only the values 0 to 3 match a case.
        /// </summary>
        private int closureid = 0;

        public DefineClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        public Flowable ExtendFrameWithArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Requires exactly one element. For (x), exp.cdr is nil and m2706 is bound to x. For
            // nil or (x y), the empty stream is returned to signal no match.
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
            {
                frame = frame.addBinding(new Binding(KnownSymbols.m2706, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ApplyWithArgumentList(Environment env, Globals globals)
        {
            // Gets the callable that the_sexecuting returns for z12731 on the m6284 value, then
            // applies it to an argument list made by crossCons of the m2706 value onto nil.
            return MUtils.the_sexecuting(KnownSymbols.z12731, env.lookupVariable(KnownSymbols.m6284))
                .apply(env.lookupVariable(KnownSymbols.m2706).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
        }

        public Flowable ApplyNestedCall(Environment env, Globals globals)
        {
            // The inner call takes no arguments and runs first, because its result becomes the
            // single argument passed to the z12627 value.
            Flowable inner = MUtils.the_sexecuting(KnownSymbols.m2722, env.lookupVariable(KnownSymbols.m6284))
                .apply((Compound)Compound.nil, (Flowable)null, globals);
            return env.lookupVariable(KnownSymbols.z12627).apply(inner.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
        }

        public Flowable ExtendFrameWithBinding(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Uses the same one-element rule as ExtendFrameWithArgument but binds z16391 instead.
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
            {
                frame = frame.addBinding(new Binding(KnownSymbols.z16391, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable StoreVariable(Environment env, Globals globals)
        {
            // Assigns the z16391 value from the adjoined frame to m6284; whatever setVariable
            // returns becomes the result of apply for case 1.
            return env.setVariable(KnownSymbols.m6284, env.lookupVariable(KnownSymbols.z16391));
        }

        public Flowable BindSingleValue(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Only a one-element list is checked further, starting from a fresh empty frame.
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
                return CheckFunctorAndBind(exp.car, frame, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable CheckFunctorAndBind(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // A null result from the functor check means no match. Otherwise the checked
            // expression is treated as a Compound, and its cdr must itself hold exactly one
            // element.
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.z12627);
            if ((object)exp != null)
                return AddBindingToFrame(((Compound)(object)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable AddBindingToFrame(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
            {
                // addBinding returns the extended frame, so it is reassigned; the frame itself
                // serves as the successful binding result.
                cframe = cframe.addBinding(new Binding(KnownSymbols.z16391, (Flowable)exp.car));
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ApplyBoundArguments(Environment env, Globals globals)
        {
            // Mirrors ApplyNestedCall, except the inner call receives the z16391 value as its only
            // argument.
            Flowable inner = MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.m6284))
                .apply(env.lookupVariable(KnownSymbols.z16391).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            return env.lookupVariable(KnownSymbols.z12627).apply(inner.crossCons((Flowable)Compound.nil), (Flowable)null, globals);
        }

        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            // Label 0 is the only label handled, and it is the one apply's case 0 passes when
            // deferring; any other label returns null.
            if (label == 0)
            {
                // The adjoined environment is kept in a static field of InternalFunction before it
                // is used, so that slot is shared by every caller.
                InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                result = ApplyBoundArguments(InternalFunction.addjoinresult, (Globals)state[0]);
            }
            return result;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable bindings = null;
            switch (closureid)
            {
                case 3:
                    bindings = ExtendFrameWithArgument(args, env, globals);
                    if ((object)bindings != (object)KStream.theEmptyStream)
                        result = ApplyWithArgumentList(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    break;
                // Case 2 accepts only an empty argument list and adjoins the empty PairFrame, so
                // its body runs in a new scope with no bindings.
                case 2:
                    if ((object)args == (object)Compound.nil)
                    {
                        bindings = PairFrame.nil;
                        result = ApplyNestedCall(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    }
                    else
                    {
                        bindings = KStream.theEmptyStream;
                    }
                    break;
                case 1:
                    bindings = ExtendFrameWithBinding(args, env, globals);
                    if ((object)bindings != (object)KStream.theEmptyStream)
                        result = StoreVariable(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    break;
                case 0:
                    bindings = BindSingleValue(args, env, globals);
                    if ((object)bindings != (object)KStream.theEmptyStream)
                    {
                        // If exp is anything other than z12789, the body runs immediately. If exp
                        // is z12789, the body is deferred by flatmapping over the bindings, with
                        // the Globals packed into state for call to unpack.
                        if ((object)exp != (object)KnownSymbols.z12789)
                        {
                            result = ApplyBoundArguments(env.adjoin((Frame)(object)bindings.getHead()), globals);
                        }
                        else
                        {
                            object[] state = new object[1];
                            state[0] = globals;
                            result = bindings.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 0, state));
                        }
                    }
                    break;
            }
            // Handles every failed match. With exp equal to z12789 the result is the empty stream,
            // a SymbolAtom exp is returned unchanged, and anything else raises
            // OutOfTheLanguageException.
            if ((object)bindings == (object)KStream.theEmptyStream)
            {
                if ((object)exp == (object)KnownSymbols.z12789)
                    result = KStream.theEmptyStream;
                else if ((object)exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
}
