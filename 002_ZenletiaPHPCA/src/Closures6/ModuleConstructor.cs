/*
 * Defines a type constructor that, once matched against a term, sets up an object's slots and
 * methods in an environment. match splits the term into a Name bound to its first element and a
 * NewName segment holding the rest. execbody then fills the environment in a fixed order:
 * InitializeLists (which starts with InitializeRootClosure), then InitializeCore, then a call to
 * Myself with the normalized name, and finally the remaining method closures. Each step forces its
 * stream so that its definitions exist before later steps look them up.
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
    public class ModuleConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {
        /// <summary>
        /// Binds functor in env to a new constructor. The constructor itself also binds VjReference
        /// in the same env, so one call adds two bindings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineConstructor(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.defineVariable(functor, new ModuleConstructor(env, globals));
        }

        public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Order matters here. InitializeLists binds GetExpType, GetHandle and the nil slots
            // that LogicClosure reads, and InitializeCore binds Myself, which the next statement
            // calls.
            InitializeLists(env, globals).forceAllSolutions();
            InitializeCore(env, globals).forceAllSolutions();
            // The name passed to Myself comes from three chained conditionals over Name. Labels
            // 451/452 turn IsNull into its negation, labels 453/454 test IsString only for a
            // non-null Name, and labels 455/456 pick either Name or the empty string. A string
            // Name therefore passes through, while a null or non-string Name becomes the empty
            // string. That value goes through AmpersandId before reaching Myself as its single
            // argument.
            env.lookupVariable(WellKnownSymbols.Myself).apply(env.lookupVariable(WellKnownSymbols.AmpersandId).apply(env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(452, 451, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(454, 453, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(456, 455, this, env, globals)).crossCons(Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).forceAllSolutions();
            // InitializeCore and InitializeLists already defined Clone and
            // SetContextClassification. These later definitions bind them again, this time to
            // ForEachClosure2 instances.
            env.defineVariable(WellKnownSymbols.IsVariableFunction, Globals.FALSE);
            env.defineVariable(WellKnownSymbols.SetVariableFunction, new SequenceClosure(2, env, globals));
            env.defineVariable(WellKnownSymbols.SetHandle, new SequenceClosure(3, env, globals));
            env.defineVariable(WellKnownSymbols.AppendNames, new ForEachClosure2(0, env, globals));
            env.defineVariable(WellKnownSymbols.Clone, new ForEachClosure2(1, env, globals));
            env.defineVariable(WellKnownSymbols.SetContextClassification, new ForEachClosure2(2, env, globals));
            env.defineVariable(WellKnownSymbols.IdNameCorrection, new ForEachClosure2(3, env, globals));
            // GetHandle and GetExpType look up CalcHandle and CalcType only when invoked, so these
            // must be bound before either getter is first called.
            env.defineVariable(WellKnownSymbols.CalcHandle, new RuleClosure7(0, env, globals));
            env.defineVariable(WellKnownSymbols.CalcType, new RuleClosure7(1, env, globals));
            env.defineVariable(WellKnownSymbols.Trans, new RuleClosure7(2, env, globals));
            env.defineVariable(WellKnownSymbols.GetTyperKey, new RuleClosure7(4, env, globals));
            env.defineVariable(WellKnownSymbols.ToType, new IfClosure(0, env, globals));
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InitializeCore(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env.defineVariable(WellKnownSymbols.TSelf, Compound.nil).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.Myself, new SequenceClosure(0, env, globals)).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.MyType, Compound.nil).forceAllSolutions();
            return env.defineVariable(WellKnownSymbols.Clone, new SequenceClosure(1, env, globals));
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InitializeLists(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            InitializeRootClosure(env, globals).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.Handle, Compound.nil).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.CompleteName, Compound.nil).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.Parent, Compound.nil).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.Path, Compound.nil).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.IsFromUser, Compound.nil).forceAllSolutions();
            // ContextClassification starts with the current value of ExpressionName, and
            // ParametersList starts with the result of calling Segment with no arguments. Both are
            // evaluated once, at initialization.
            env.defineVariable(WellKnownSymbols.ContextClassification, env.lookupVariable(WellKnownSymbols.ExpressionName)).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.ParametersList, env.lookupVariable(WellKnownSymbols.Segment).apply(Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals)).forceAllSolutions();
            // The three getters share this env, so the cached Handle, CompleteName and Parent they
            // fill are the nil slots defined just above.
            env.defineVariable(WellKnownSymbols.GetHandle, new LogicClosure(1, env, globals)).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.GetCompleteName, new LogicClosure(2, env, globals)).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.GetParent, new LogicClosure(4, env, globals)).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.IsFromUserCheck, new RecursiveLoopClosure(0, env, globals)).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.SetContextClassification, new RecursiveLoopClosure(2, env, globals)).forceAllSolutions();
            return env.defineVariable(WellKnownSymbols.SetParametersList, new RecursiveLoopClosure(3, env, globals));
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InitializeRootClosure(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // TypeKeyword starts as nil, so the first GetExpType call computes it through
            // CalcType.
            env.defineVariable(WellKnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
            return env.defineVariable(WellKnownSymbols.GetExpType, new LogicClosure(0, env, globals));
        }

        /// <summary>
        /// Needs at least one element: an empty term yields the empty stream, meaning no match. For
        /// a term (n a b), the frame binds Name to n and NewName to a segment over (a b). For (n),
        /// NewName gets a segment over nil.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Compound.nil)
            {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.Name, exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            return BindSegment(exp, exp, frame, env, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Builds the segment from exp alone and returns the extended frame as the match
            // result.
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.NewName, new SegmentAtom(exp, Compound.nil)));
        }

        /// <summary>
        /// The label pairs 451/452, 453/454 and 455/456 are the branches of execbody's name
        /// normalization. Unknown labels return null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returne = null;
            switch (label)
            {
                case 455:
                    returne = SexpLiterals.EmptyString;
                    break;
                case 456:
                    returne = env.lookupVariable(WellKnownSymbols.Name);
                    break;
                case 453:
                    returne = Globals.FALSE;
                    break;
                case 454:
                    returne = env.lookupVariable(WellKnownSymbols.IsString).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
                    break;
                case 451:
                    returne = Globals.TRUE;
                    break;
                case 452:
                    returne = Globals.FALSE;
                    break;
            }
            return returne;
        }

        /// <summary>
        /// The functor is always DollarId. Registering this instance under VjReference in e makes
        /// the constructor reachable by that type symbol.
        /// </summary>
        public ModuleConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : base(WellKnownSymbols.DollarId)
        {
            env = e;
            globals = g;
            type = WellKnownSymbols.VjReference;
            e.defineVariable(WellKnownSymbols.VjReference, this);
        }
    }
}
