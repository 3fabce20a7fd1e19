/*
 * Runs one of four small routines, picked by the id given to the constructor, that read and write
 * variables in the closure's environment. apply checks the argument list against the chosen id's
 * arity or pattern and binds any parameter in a fresh frame. It adjoins that frame to env before
 * the body method runs. Ids 1 and 2 write a single argument into TSelf through Me and read TSelf
 * back. Id 3 accepts one Scope-typed argument and sets MyType; id 0 tests TypeKeyword with IsNull
 * and continues through ifmethod. When the arguments do not fit, the result depends on exp.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{
    [Serializable]
    public class BindingClosure : ClosureAtom
    {
        /// <summary>
        /// Callback for the ifinternalfunction built in IterateVariableValues, which is handed
        /// labels 1128 and 1127. Label 1127 returns the current TypeKeyword value; label 1128
        /// stores into TypeKeyword the result of calling CalcType with no arguments. Any other
        /// label returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                case 1127:
                    result = env.lookupVariable(SymbolConstants.TypeKeyword);
                    break;

                case 1128:
                    result = env.setVariable(SymbolConstants.TypeKeyword, env.lookupVariable(SymbolConstants.CalcType).apply(Compound.nil, null, globals));
                    break;

                default:
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Succeeds only for a one-element list whose element passes AMHelper.isType for Scope. For
        /// example, (s) with s a Scope yields a frame binding Sco to s. An empty list, a
        /// Scope-failing element or two or more elements all yield the empty stream. On success the
        /// frame itself is returned and apply reads it back with getHead.
        /// </summary>
        public Flowable MatchTypeBinding(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(SymbolConstants.Scope, exp.car, env, globals)) result = result.addBinding(new Binding(SymbolConstants.Sco, exp.car));
                else return KStream.theEmptyStream;
                return result;
            }
            return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Runs BooleanMarker with an empty argument list and stores its result in MyType. The Sco
        /// binding adjoined by apply is visible here but not read.
        /// </summary>
        public Flowable AssignFromLookup(Environment env, Globals globals)
        {
            return env.setVariable(SymbolConstants.MyType, env.lookupVariable(SymbolConstants.BooleanMarker).apply(Compound.nil, null, globals));
        }
        
        public Flowable LookupPrimaryVariable(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolConstants.TSelf);
        }
        
        /// <summary>
        /// Binds Me to the only argument of a one-element list and returns that frame; any other
        /// length yields the empty stream.
        /// </summary>
        public Flowable BindSingleAtom(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                result = result.addBinding(new Binding(SymbolConstants.Me, exp.car));
                return result;
            }
            return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Copies Me, bound by BindSingleAtom, into TSelf, where id 2 later reads it.
        /// </summary>
        public Flowable StoreAtomVariable(Environment env, Globals globals)
        {
            return env.setVariable(SymbolConstants.TSelf, env.lookupVariable(SymbolConstants.Me));
        }
        
        /// <summary>
        /// Calls IsNull on a one-element list holding TypeKeyword's value, then flatmaps each
        /// result into ifmethod via labels 1128 and 1127.
        /// </summary>
        public Flowable IterateVariableValues(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolConstants.IsNull).apply(env.lookupVariable(SymbolConstants.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1128, 1127, this, env, globals));
        }
        
        /// <summary>
        /// Selects which routine apply runs; fixed at construction.
        /// </summary>
        private int closureid = 0;
        
        public BindingClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
        
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable f = null;
            switch (closureid)
            {
                case 3:
                    f = MatchTypeBinding(args, env, globals);
                    // A failed match skips the body and leaves result null; the check after the
                    // switch then decides the return value.
                    if (f != KStream.theEmptyStream)
                    {
                        result = AssignFromLookup(env.adjoin((Frame) f.getHead()), globals);
                    }
                    break;

                case 2:
                    // Ids 2 and 0 take no arguments, so any argument marks the call as failed. An
                    // empty frame is still adjoined so the body runs in a fresh scope.
                    if (args == Compound.nil)
                    {
                        Frame frame = PairFrame.nil;
                        result = LookupPrimaryVariable(env.adjoin((Frame) frame.getHead()), globals);
                    }
                    else
                    {
                        f = KStream.theEmptyStream;
                    }
                    break;

                case 1:
                    f = BindSingleAtom(args, env, globals);
                    if (f != KStream.theEmptyStream)
                    {
                        result = StoreAtomVariable(env.adjoin((Frame) f.getHead()), globals);
                    }
                    break;

                case 0:
                    if (args == Compound.nil)
                    {
                        Frame frame = PairFrame.nil;
                        result = IterateVariableValues(env.adjoin((Frame) frame.getHead()), globals);
                    }
                    else
                    {
                        f = KStream.theEmptyStream;
                    }
                    break;

                default:
                    break;
            }
            // On a failed match a CallXOperator caller gets the empty stream and a symbol exp is
            // returned unchanged. Any other exp raises OutOfTheLanguageException.
            if (f == KStream.theEmptyStream)
            {
                if (exp == SymbolConstants.CallXOperator) return KStream.theEmptyStream;
                else if (exp is SymbolAtom) return exp;
                else throw new OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
}
