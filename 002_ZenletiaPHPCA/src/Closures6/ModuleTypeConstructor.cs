/*
 * Creates the object that sets up state and closures for one kind of expression. Creating it binds
 * it under VjExpression, and DefineTypeConstructor also binds it under a caller-given functor.
 * execbody first runs DefineBaseBindings, which runs DefineSeedBindings. Together they set the
 * value slots to nil and bind the lazy ProcedureClosure2 getters, and execbody then binds the
 * assignment, query and type-guard closures. The getters call CalcHandle and CalcType, which only
 * execbody binds, so no getter can succeed before execbody has run. match binds the whole argument
 * list to Params.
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
    
    /// <summary>
    /// Passes DollarMapVariableParams to the TypeConstructor base and uses VjExpression as its
    /// type.
    /// </summary>
    [Serializable()]
    public class ModuleTypeConstructor : TypeConstructor
    {
        
        /// <summary>
        /// Returns the defineVariable stream without forceAllSolutions, so the caller must force it
        /// if the binding is needed at once.
        /// </summary>
        public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypeConstructor(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.defineVariable(functor, new Closures6.ModuleTypeConstructor(env, globals));
        }
        
        public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Forced first so that every slot and getter defined there exists before the closures
            // below are bound.
            DefineBaseBindings(env, globals).forceAllSolutions();
            env.defineVariable(Closures6.WellKnownSymbols.SetHandle, new Closures6.AssignmentClosure(0, env, globals));
            env.defineVariable(Closures6.WellKnownSymbols.AppendNames, new Closures6.AssignmentClosure(1, env, globals));
            env.defineVariable(Closures6.WellKnownSymbols.Clone, new Closures6.AssignmentClosure(2, env, globals));
            env.defineVariable(Closures6.WellKnownSymbols.SetContextClassification, new Closures6.AssignmentClosure(3, env, globals));
            // GetCompleteName here, like SetContextClassification above, was already bound by
            // DefineBaseBindings. This define comes second, so the order of these calls decides
            // which closure a repeated name ends up with.
            env.defineVariable(Closures6.WellKnownSymbols.GetCompleteName, new Closures6.QueryClosure2(0, env, globals));
            // CalcHandle and CalcType are bound only here, yet GetHandle, GetCompleteName,
            // GetParent and GetExpType call them.
            env.defineVariable(Closures6.WellKnownSymbols.CalcHandle, new Closures6.QueryClosure2(1, env, globals));
            env.defineVariable(Closures6.WellKnownSymbols.CalcType, new Closures6.QueryClosure2(2, env, globals));
            env.defineVariable(Closures6.WellKnownSymbols.Trans, new Closures6.QueryClosure2(3, env, globals));
            env.defineVariable(Closures6.WellKnownSymbols.ToType, new Closures6.TypeGuardClosure(0, env, globals));
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineBaseBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            DefineSeedBindings(env, globals).forceAllSolutions();
            env.defineVariable(Closures6.WellKnownSymbols.Handle, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            env.defineVariable(Closures6.WellKnownSymbols.CompleteName, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            env.defineVariable(Closures6.WellKnownSymbols.Parent, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            env.defineVariable(Closures6.WellKnownSymbols.Path, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            env.defineVariable(Closures6.WellKnownSymbols.IsFromUser, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            // ContextClassification starts as whatever ExpressionName resolves to in env at this
            // moment, not nil.
            env.defineVariable(Closures6.WellKnownSymbols.ContextClassification, env.lookupVariable(Closures6.WellKnownSymbols.ExpressionName)).forceAllSolutions();
            // ParametersList starts as the result Segment gives for an empty argument list.
            env.defineVariable(Closures6.WellKnownSymbols.ParametersList, env.lookupVariable(Closures6.WellKnownSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)).forceAllSolutions();
            // The ids pick ProcedureClosure2 cases: 1 fills Handle, 2 reaches CompleteName through
            // id 3, and 4 reaches Parent through id 5. Those slots must start nil, as above, for
            // the first call to compute them.
            env.defineVariable(Closures6.WellKnownSymbols.GetHandle, new Closures6.ProcedureClosure2(1, env, globals)).forceAllSolutions();
            env.defineVariable(Closures6.WellKnownSymbols.GetCompleteName, new Closures6.ProcedureClosure2(2, env, globals)).forceAllSolutions();
            env.defineVariable(Closures6.WellKnownSymbols.GetParent, new Closures6.ProcedureClosure2(4, env, globals)).forceAllSolutions();
            env.defineVariable(Closures6.WellKnownSymbols.IsFromUserCheck, new Closures6.SolveClosure(0, env, globals)).forceAllSolutions();
            env.defineVariable(Closures6.WellKnownSymbols.SetContextClassification, new Closures6.SolveClosure(2, env, globals)).forceAllSolutions();
            return env.defineVariable(Closures6.WellKnownSymbols.SetParametersList, new Closures6.SolveClosure(3, env, globals));
        }
        
        /// <summary>
        /// TypeKeyword starts nil, and GetExpType (id 0) fills it from CalcType on first call. The
        /// second define is returned unforced.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineSeedBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env.defineVariable(Closures6.WellKnownSymbols.TypeKeyword, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            return env.defineVariable(Closures6.WellKnownSymbols.GetExpType, new Closures6.ProcedureClosure2(0, env, globals));
        }
        
        /// <summary>
        /// Does not check the shape of exp: it starts from the empty frame and adds one binding.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return AddSegmentBinding(exp, exp, cframe, env, globals);
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Params holds a SegmentAtom over the whole exp with nil as its second part, so for
            // exp (a b) Params wraps (a b).
            return cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Closures6.WellKnownSymbols.Params, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        public ModuleTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : 
                base(Closures6.WellKnownSymbols.DollarMapVariableParams)
        {
            // env and globals are stored before the self-registration, so creating an instance
            // changes e.
            env = e;
            globals = g;
            type = Closures6.WellKnownSymbols.VjExpression;
            e.defineVariable(Closures6.WellKnownSymbols.VjExpression, this);
        }
    }
}
