/*
 * Implements a closure whose behaviour is chosen by the integer id given to its constructor. apply
 * dispatches on that id to one of four argument patterns. A matched pattern yields a frame of
 * bindings, which is adjoined to the captured environment, and a body method is then evaluated
 * against it. The wrapper procedure found in the environment produces the result for id 3, either
 * directly or, when exp is the epsilon symbol, per solution through call with label 0. When no
 * pattern matches, apply falls back on exp: the empty stream for epsilon, exp itself for any other
 * symbol, and an OutOfTheLanguageException otherwise.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;



namespace PHPTyper.Closures2
{
#pragma warning disable 162

    [System.Serializable]
    public class PatternClosure : ClosureAtom
    {

        /// <summary>
        /// Continuation entered through GenericInternalFunction, where state[0] is the Globals
        /// given when apply built it. For label 0, arg is a stream element whose head is the
        /// binding frame. The adjoined environment is also written to the static field
        /// InternalFunction.addjoinresult, which every user of that class shares. Any other label
        /// returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;

            switch (label)
            {
                case 0:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = WrapResultList(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Selects the pattern in apply; only ids 0 to 3 are handled. With any other id, temp stays
        /// null, which differs from the empty stream, so apply returns null instead of reaching the
        /// fallback.
        /// </summary>
        private int closureid = 0;
        public PatternClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable temp = null;

            switch (closureid)
            {
                // temp is either a Frame holding the binding of ValueSymbol or the empty stream,
                // and each branch below reads the frame back through getHead.
                case 3: temp = BindSingleArgument(args, env, globals);
                    if (temp != KStream.theEmptyStream)
                        if (exp != TyperSymbols.EpsilonSymbol)
                            result = WrapResultList(env.adjoin((Frame)temp.getHead()), globals);
                        else
                            result = temp.flatmap(new GenericInternalFunction(this, 0, globals));
                    break;
                // Binds the single argument to ArgumentSymbol, then stores it as the result
                // variable.
                case 0: temp = BindFirstArgument(args, env, globals);
                    if (temp != KStream.theEmptyStream)
                        result = StoreArgument(env.adjoin((Frame)temp.getHead()), globals);
                    break;
                // A type check that binds nothing: if the single argument passes, the closure
                // returns FALSE.
                case 2: temp = CheckTypeArgument(args, env, globals);
                    if (temp != KStream.theEmptyStream)
                        result = ReturnFalse(env.adjoin((Frame)temp.getHead()), globals);
                    break;
                // Only an empty argument list matches. An empty frame is still adjoined, so the
                // body sees the captured environment under one fresh, empty frame.
                case 1: if (args == Compound.nil)
                    {
                        temp = PairFrame.nil;
                        result = LookupResultVariable(env.adjoin((Frame)temp.getHead()), globals);
                    }
                    else
                        temp = KStream.theEmptyStream;
                    break;
            }
            // Reached when the selected pattern did not match, including for case 1 with a
            // non-empty argument list.
            if (temp == KStream.theEmptyStream)
                if (exp == TyperSymbols.EpsilonSymbol)
                    result = KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return result;
        }

        /// <summary>
        /// Accepts exactly one argument: for (a), exp.car is a and exp.cdr is nil, while () or (a
        /// b) give the empty stream.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;

            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return CheckFunctorExpression(exp.car, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // The helper returns null when exp is not in the functor form. Otherwise the cdr of
            // its result, the functor's arguments, must itself hold exactly one value.
            if ((exp = (Sexp)WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.FunctorSymbol)) != null)
                return BindSingleValue(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Returns the extended frame itself, which callers treat as a one-solution result and read
        /// back through getHead.
        /// </summary>
        public Flowable BindSingleValue(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.ValueSymbol, exp.car));
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }


        public Flowable WrapResultList(Environment env, Globals globals)
        {
            // Calls the procedure bound to WrapperSymbol with the two-element list (context
            // value), built right to left by crossCons, and passes null as the expression.
            return env.lookupVariable(TyperSymbols.WrapperSymbol).apply(
                env.lookupVariable(TyperSymbols.ContextSymbol).crossCons(
                    env.lookupVariable(TyperSymbols.ValueSymbol).crossCons(Compound.nil)),
                null,
                globals);
        }

        /// <summary>
        /// Succeeds with an empty frame, adding no bindings, when the single argument is of the
        /// type named by TypeArgumentSymbol. Wrong arity or a failed check gives the empty stream.
        /// </summary>
        public Flowable CheckTypeArgument(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;

            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (!AMHelper.isType(TyperSymbols.TypeArgumentSymbol, exp.car, env, globals))
                    return KStream.theEmptyStream;
                else
                    return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable ReturnFalse(Environment env, Globals globals)
        {
            return Globals.FALSE;
        }

        public Flowable LookupResultVariable(Environment env, Globals globals)
        {
            return env.lookupVariable(TyperSymbols.ResultSymbol);
        }

        /// <summary>
        /// Same arity rule as BindSingleArgument, but binds the argument to ArgumentSymbol without
        /// any functor check.
        /// </summary>
        public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;

            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                cframe = (Frame)cframe.addBinding(new Binding(TyperSymbols.ArgumentSymbol, exp.car));
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Returns whatever setVariable returns after copying the bound argument into the result
        /// variable.
        /// </summary>
        public Flowable StoreArgument(Environment env, Globals globals)
        {
            return env.setVariable(TyperSymbols.ResultSymbol, env.lookupVariable(TyperSymbols.ArgumentSymbol));
        }
    }
#pragma warning restore 162
}
