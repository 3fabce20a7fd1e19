/*
 * Runs one of four small closure bodies, picked by an integer id, in the captured environment
 * extended with any argument binding. Two bodies take exactly one argument. They first bind it in
 * a fresh frame (Classification or NewHandle) and then assign it with setVariable to
 * ContextClassification or Handle. One body calls the function held in DollarMapVariableParams on
 * Params, and one returns the empty string. When the arguments do not fit, apply falls back to a
 * rule driven by exp.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Closures6
{
    [Serializable]
    public class AssignmentClosure : ClosureAtom
    {
        /// <summary>
        /// Set once by the constructor and read only by apply to choose the body; an id other than
        /// 0 to 3 makes apply return null, because applyResult stays null and the fallback never
        /// runs.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// env goes to the base class and is the environment apply extends for every body.
        /// </summary>
        public AssignmentClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Succeeds only for a one-element list: for (x) it returns a frame binding Classification
        /// to x, while () or (x y) give the empty stream, which apply treats as a failed match. The
        /// nil test comes first so cdr is never read on the empty list.
        /// </summary>
        public Flowable BindAssignedName(Compound exp, Environment env, Globals globals)
        {
            Frame resultFrame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                resultFrame = resultFrame.addBinding(new Binding(WellKnownSymbols.Classification, (Flowable) exp.car));
                return resultFrame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        public Flowable AssignVariable(Environment env, Globals globals)
        {
            // Classification is found in the frame BindAssignedName produced, because apply
            // adjoins that frame before calling this.
            return env.setVariable(WellKnownSymbols.ContextClassification, env.lookupVariable(WellKnownSymbols.Classification));
        }

        public Flowable ApplyAppendedGoal(Environment env, Globals globals)
        {
            // Params is crossAppended with the empty list and the result becomes the argument list
            // for the function in DollarMapVariableParams; null is passed as exp.
            return env.lookupVariable(WellKnownSymbols.DollarMapVariableParams).apply(env.lookupVariable(WellKnownSymbols.Params).crossAppend(Compound.nil), null, globals);
        }

        public Flowable ReturnDefaultValue(Environment env, Globals globals)
        {
            return SexpLiterals.EmptyString;
        }

        /// <summary>
        /// Same one-element rule as BindAssignedName, binding NewHandle instead.
        /// </summary>
        public Flowable BindValueArgument(Compound exp, Environment env, Globals globals)
        {
            Frame resultFrame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                resultFrame = resultFrame.addBinding(new Binding(WellKnownSymbols.NewHandle, (Flowable) exp.car));
                return resultFrame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        public Flowable StoreValue(Environment env, Globals globals)
        {
            return env.setVariable(WellKnownSymbols.Handle, env.lookupVariable(WellKnownSymbols.NewHandle));
        }

        /// <summary>
        /// Bodies with parameters rely on their Bind method to check args, and bodies without
        /// parameters accept only the empty list. applyResult ends up holding either a frame or
        /// KStream.theEmptyStream, and only the latter triggers the fallback below.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable applyResult = null;
            switch (closureid)
            {
                case 3:
                    applyResult = this.BindAssignedName(args, env, globals);
                    if (applyResult != KStream.theEmptyStream)
                    {
                        result = this.AssignVariable(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    break;
                case 2:
                    // PairFrame.nil is the frame here, so the body runs with nothing new bound;
                    // any argument at all makes the call a mismatch.
                    if (args == Compound.nil)
                    {
                        applyResult = PairFrame.nil;
                        result = this.ApplyAppendedGoal(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    else
                    {
                        applyResult = KStream.theEmptyStream;
                    }
                    break;
                case 1:
                    if (args == Compound.nil)
                    {
                        applyResult = PairFrame.nil;
                        result = this.ReturnDefaultValue(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    else
                    {
                        applyResult = KStream.theEmptyStream;
                    }
                    break;
                case 0:
                    applyResult = this.BindValueArgument(args, env, globals);
                    if (applyResult != KStream.theEmptyStream)
                    {
                        result = this.StoreValue(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    break;
            }
            // On a mismatch exp decides the outcome: CallXOperator gives the empty stream, any
            // other symbol is returned unchanged, and anything else, null included, throws
            // OutOfTheLanguageException.
            if (applyResult == KStream.theEmptyStream)
            {
                    if (exp == WellKnownSymbols.CallXOperator)
                    {
                        result = KStream.theEmptyStream;
                    }
                    else
                    {
                        if(exp is SymbolAtom)
                        {
                            result = exp;
                        }
                        else
                        {
                            throw new OutOfTheLanguageException(exp);
                        }
                    }
            }
            return result;
        }
    }
}
