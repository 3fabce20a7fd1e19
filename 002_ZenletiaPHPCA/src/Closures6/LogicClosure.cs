/*
 * Implements a family of zero-argument runtime closures, chosen by closureid, that return lazily
 * computed values from the environment. Id 0 returns TypeKeyword, filling it from CalcType when it
 * is null. Id 1 fills Handle from MakeHandle when needed and returns it. Ids 2 and 4 build a fresh
 * id-3 or id-5 closure and apply it, which stores CompleteName or Parent by passing GetHandle's
 * result to StGetCompleteName or StGetParent. Each choice goes through IsNull and an
 * ifinternalfunction whose two labels call back into ifmethod. A non-empty argument list makes
 * apply fall back on exp.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;

namespace Zenletia.PHPCA.Closures6
{
    [Serializable]
    public class LogicClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Runs one branch of a conditional for ifinternalfunction. The labels come in pairs, one
        /// pair per IsNull test in this class: 441/442 for TypeKeyword, 443/444 for Handle, 445/446
        /// for CompleteName and 447/448 for Parent. In each pair the higher label computes and
        /// stores the value. The lower label yields the stored value, or TRUE for Handle, because
        /// RunNormalize reads Handle itself afterwards. An unknown label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returne = null;
            switch (label)
            {
                case 447:
                    returne = env.lookupVariable(WellKnownSymbols.Temp);
                    break;
                case 448:
                    // Parent is derived in two calls: GetHandle with no arguments yields the
                    // handle, and StGetParent receives that handle as a one-element list.
                    returne = env.setVariable(WellKnownSymbols.Parent, env.lookupVariable(WellKnownSymbols.StGetParent).apply(env.lookupVariable(WellKnownSymbols.GetHandle).apply(Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals));
                    break;
                case 445:
                    returne = env.lookupVariable(WellKnownSymbols.Temp);
                    break;
                case 446:
                    returne = env.setVariable(WellKnownSymbols.CompleteName, env.lookupVariable(WellKnownSymbols.StGetCompleteName).apply(env.lookupVariable(WellKnownSymbols.GetHandle).apply(Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals));
                    break;
                case 443:
                    returne = Globals.TRUE;
                    break;
                case 444:
                    // MakeHandle receives two arguments built by consing onto nil:
                    // ContextClassification first, then the result of calling CalcHandle with no
                    // arguments.
                    returne = env.setVariable(WellKnownSymbols.Handle, env.lookupVariable(WellKnownSymbols.MakeHandle).apply(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(WellKnownSymbols.CalcHandle).apply(Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(Compound.nil)),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals));
                    break;
                case 441:
                    returne = env.lookupVariable(WellKnownSymbols.TypeKeyword);
                    break;
                case 442:
                    returne = env.setVariable(WellKnownSymbols.TypeKeyword, env.lookupVariable(WellKnownSymbols.CalcType).apply(Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals));
                    break;
            }
            return returne;
        }

        /// <summary>
        /// Wraps CollectPhase in a new id-5 closure so that apply adjoins an empty frame first.
        /// CollectPhase then defines Temp in that frame rather than in env.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCollectPhase(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return new LogicClosure(5, env, globals).apply(Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectPhase(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Temp takes a snapshot of Parent. forceAllSolutions makes the definition happen now,
            // before IsNull reads Temp on the next line.
            env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.Parent)).forceAllSolutions();
            return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(448, 447, this, env, globals));
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunSortPhase(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return new LogicClosure(3, env, globals).apply(Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SortPhase(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.CompleteName)).forceAllSolutions();
            return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(446, 445, this, env, globals));
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunNormalize(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The branch stream is forced only for its side effect: when Handle is null, label 444
            // stores a new one. The value returned is whatever Handle holds afterwards, not the
            // branch result.
            env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Handle).crossCons(Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(444, 443, this, env, globals)).forceAllSolutions();
            return env.lookupVariable(WellKnownSymbols.Handle);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunInitialize(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Unlike RunNormalize, this returns the conditional's stream as it is, so the caller
            // gets TypeKeyword either computed now by CalcType (label 442) or already stored
            // (label 441).
            return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.TypeKeyword).crossCons(Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(442, 441, this, env, globals));
        }

        /// <summary>
        /// Selects the body that apply runs. Ids 0 to 5 are handled, and any other id makes apply
        /// return null.
        /// </summary>
        private int closureid = 0;

        public LogicClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Every id accepts only an empty argument list. On a match, apply adjoins the frame taken
        /// from PairFrame.nil's head to env and runs the body there. On a mismatch, exp decides the
        /// result: CallXOperator gives the empty stream, any other symbol is returned unchanged,
        /// and anything else raises OutOfTheLanguageException. For example, GetHandle applied to
        /// (x), with exp being a symbol s, yields s.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable ftr = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable fth = null;
            switch (closureid)
            {
                // ModuleConstructor binds ids 0, 1, 2 and 4 as GetExpType, GetHandle,
                // GetCompleteName and GetParent. Ids 3 and 5 are built by RunSortPhase and
                // RunCollectPhase.
                case 5:
                    if (args == Compound.nil)
                    {
                        fth = PairFrame.nil;
                        ftr = CollectPhase(env.adjoin((Frame)fth.getHead()),globals);
                    }
                    else
                        fth = KStream.theEmptyStream;
                    break;
                case 3:
                    if (args == Compound.nil)
                    {
                        fth = PairFrame.nil;
                        ftr = SortPhase(env.adjoin((Frame)fth.getHead()),globals);
                    }
                    else
                        fth = KStream.theEmptyStream;
                    break;
                case 4:
                    if (args == Compound.nil)
                    {
                        fth = PairFrame.nil;
                        ftr = RunCollectPhase(env.adjoin((Frame)fth.getHead()),globals);
                    }
                    else
                        fth = KStream.theEmptyStream;
                    break;
                case 2:
                    if (args == Compound.nil)
                    {
                        fth = PairFrame.nil;
                        ftr = RunSortPhase(env.adjoin((Frame)fth.getHead()),globals);
                    }
                    else
                        fth = KStream.theEmptyStream;
                    break;
                case 1:
                    if (args == Compound.nil)
                    {
                        fth = PairFrame.nil;
                        ftr = RunNormalize(env.adjoin((Frame)fth.getHead()),globals);
                    }
                    else
                        fth = KStream.theEmptyStream;
                    break;
                case 0:
                    if (args == Compound.nil)
                    {
                        fth = PairFrame.nil;
                        ftr = RunInitialize(env.adjoin((Frame)fth.getHead()),globals);
                    }
                    else
                        fth = KStream.theEmptyStream;
                    break;
            }
            if (fth == KStream.theEmptyStream)
                if (exp == WellKnownSymbols.CallXOperator)
                    ftr = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    ftr = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return ftr;
        }
    }
}
