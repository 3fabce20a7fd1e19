/*
 * Implements zero-argument getters that compute a module object's slot on first use and keep it in
 * the environment. apply selects a body by closureid and adjoins an empty frame to the captured
 * env before calling it. Ids 2 and 4 build a new closure with id 3 or 5 over that scope, so those
 * bodies run two empty frames deep. Each body tests a slot with IsNull and flatmaps the answer
 * into ifinternalfunction with a pair of labels that lead back into ifmethod. One label computes
 * and stores the value with setVariable; the other returns the current value. Computing Parent or
 * CompleteName calls GetHandle, so Handle gets filled as a side effect.
 */
namespace Zenletia.PHPCA.Closures6
{
    using System;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.tokens;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    
    [Serializable()]
    public class ProcedureClosure2 : ClosureAtom
    {
        /// <summary>
        /// Only ids 0 to 5 have a body: 0 for TypeKeyword, 1 for Handle, 2 and 3 for CompleteName,
        /// 4 and 5 for Parent.
        /// </summary>
        private int closureid = 0;
        
        public ProcedureClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env)
        {
            this.closureid = cid;
        }
        
        /// <summary>
        /// Every case accepts only an empty argument list. On a match r_inter1 is PairFrame.nil,
        /// whose head is cast to Frame and adjoined to env, giving the body a fresh scope. Any
        /// argument sets r_inter1 to the empty stream instead and leaves the result to the fallback
        /// below.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r_inter1 = null;
            switch (closureid)
            {
                case 5:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    {
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        r = ExpandFive(env.adjoin(((Frame)(r_inter1.getHead()))), globals);
                    }
                    else
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    
                    break;
                case 3:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    {
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        r = ExpandThree(env.adjoin(((Frame)(r_inter1.getHead()))), globals);
                    }
                    else
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    
                    break;
                case 4:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    {
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        r = ProcessStepFive(env.adjoin(((Frame)(r_inter1.getHead()))), globals);
                    }
                    else
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    
                    break;
                case 2:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    {
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        r = ProcessStepThree(env.adjoin(((Frame)(r_inter1.getHead()))), globals);
                    }
                    else
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    
                    break;
                case 1:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    {
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        r = CollectPendingList(env.adjoin(((Frame)(r_inter1.getHead()))), globals);
                    }
                    else
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    
                    break;
                case 0:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    {
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        r = ProcessStepZero(env.adjoin(((Frame)(r_inter1.getHead()))), globals);
                    }
                    else
                        r_inter1 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    
                    break;
            }
            // Handles arguments that did not match. If exp is CallXOperator the call yields no
            // solutions, and a SymbolAtom exp is returned as itself. Any other exp raises
            // OutOfTheLanguageException, so (GetHandle 1) with a null exp ends in that exception.
            if ((r_inter1 == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
            {
                if ((exp == Closures6.WellKnownSymbols.CallXOperator))
                    r = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
                    r = exp;
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            return r;
        }
        
        /// <summary>
        /// Builds closure id 5 over the already-extended env and calls it with no arguments, so
        /// ExpandFive runs with a second empty frame on top.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessStepFive(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return new Closures6.ProcedureClosure2(5, env, globals).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Copies Parent into Temp in the scope apply built, then tests Temp with IsNull. Label 438
        /// stores StGetParent(GetHandle()) into Parent, and 437 returns Temp. For a new object
        /// Parent is nil, so the first call computes and stores it and later calls return the
        /// stored value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFive(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env.defineVariable(Closures6.WellKnownSymbols.Temp, env.lookupVariable(Closures6.WellKnownSymbols.Parent)).forceAllSolutions();
            return env.lookupVariable(Closures6.WellKnownSymbols.IsNull).apply(env.lookupVariable(Closures6.WellKnownSymbols.Temp).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(438, 437, this, env, globals));
        }
        
        /// <summary>
        /// Same two-frame route as ProcessStepFive, ending in ExpandThree.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessStepThree(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return new Closures6.ProcedureClosure2(3, env, globals).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Follows the ExpandFive pattern for CompleteName: Temp takes the current value, and
        /// IsNull chooses between label 436, which stores StGetCompleteName(GetHandle()), and 435,
        /// which returns Temp.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandThree(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env.defineVariable(Closures6.WellKnownSymbols.Temp, env.lookupVariable(Closures6.WellKnownSymbols.CompleteName)).forceAllSolutions();
            return env.lookupVariable(Closures6.WellKnownSymbols.IsNull).apply(env.lookupVariable(Closures6.WellKnownSymbols.Temp).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(436, 435, this, env, globals));
        }
        
        /// <summary>
        /// Forces the IsNull branch here, then looks Handle up afresh and returns it, so the caller
        /// gets Handle whichever branch ran. The TRUE from label 433 is discarded by
        /// forceAllSolutions.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectPendingList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env.lookupVariable(Closures6.WellKnownSymbols.IsNull).apply(env.lookupVariable(Closures6.WellKnownSymbols.Handle).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(434, 433, this, env, globals)).forceAllSolutions();
            return env.lookupVariable(Closures6.WellKnownSymbols.Handle);
        }
        
        /// <summary>
        /// Tests TypeKeyword directly with no Temp copy. Label 432 stores CalcType() into it and
        /// 431 returns it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessStepZero(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Closures6.WellKnownSymbols.IsNull).apply(env.lookupVariable(Closures6.WellKnownSymbols.TypeKeyword).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(432, 431, this, env, globals));
        }
        
        /// <summary>
        /// Branch bodies reached through ifinternalfunction, which passes back the env it was built
        /// with. Where a label stores a slot, its setVariable result becomes the getter's value.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = null;
            switch (label)
            {
                case 437:
                    r = env.lookupVariable(Closures6.WellKnownSymbols.Temp);
                    break;
                case 438:
                    // crossCons wraps the handle into a one-element list, so StGetParent receives
                    // (handle). Calling GetHandle here may compute Handle first.
                    r = env.setVariable(Closures6.WellKnownSymbols.Parent, env.lookupVariable(Closures6.WellKnownSymbols.StGetParent).apply(env.lookupVariable(Closures6.WellKnownSymbols.GetHandle).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));
                    break;
                case 435:
                    r = env.lookupVariable(Closures6.WellKnownSymbols.Temp);
                    break;
                case 436:
                    r = env.setVariable(Closures6.WellKnownSymbols.CompleteName, env.lookupVariable(Closures6.WellKnownSymbols.StGetCompleteName).apply(env.lookupVariable(Closures6.WellKnownSymbols.GetHandle).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));
                    break;
                case 433:
                    r = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 434:
                    // MakeHandle receives the two-element list (ContextClassification
                    // CalcHandle()). For example, with ContextClassification c and CalcHandle
                    // returning h, Handle becomes the result of MakeHandle applied to (c h).
                    r = env.setVariable(Closures6.WellKnownSymbols.Handle, env.lookupVariable(Closures6.WellKnownSymbols.MakeHandle).apply(env.lookupVariable(Closures6.WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(Closures6.WellKnownSymbols.CalcHandle).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));
                    break;
                case 431:
                    r = env.lookupVariable(Closures6.WellKnownSymbols.TypeKeyword);
                    break;
                case 432:
                    // CalcType takes no arguments and is bound in ModuleTypeConstructor.execbody,
                    // so this label fails if it runs before execbody.
                    r = env.setVariable(Closures6.WellKnownSymbols.TypeKeyword, env.lookupVariable(Closures6.WellKnownSymbols.CalcType).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals));
                    break;
            }
            return r;
        }
    }
}
