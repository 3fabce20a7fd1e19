/*
 * Builds the runtime type for a modulo-assign expression, whose match binds the left operand to
 * LeftSide and the right operand to RightSide. The constructor registers the instance under
 * VjExpressionSymbol in the given environment. DefineConstructor binds a fresh instance to a
 * functor. execbody then fills the environment with Type, TSelf and MyType slots and with
 * ClosureProcedure2 and RuleClosure2 procedures. The steps must run in the order execbody calls
 * them, because DefineRuleSet invokes MySelf, which DefineGoalProcedures defines.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
    #region Type Constructors
    
    [System.Serializable()]
    public class DefinitionTypeConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
		
        #region Type Definition
        /// <summary>
        /// Binds the functor symbol to a new constructor that captures env and globals, and returns
        /// the stream that defineVariable produces.
        /// </summary>
        public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineConstructor(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.defineVariable(functor, new DefinitionTypeConstructor(env, globals));
        }
        
        /// <summary>
        /// Each defining step is forced with forceAllSolutions before the next one starts, so later
        /// steps can look up names that earlier steps defined.
        /// </summary>
        public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            this.DefineBaseGoal(env, globals).forceAllSolutions();
            this.DefineGoalProcedures(env, globals).forceAllSolutions();
            this.DefineRuleSet(env, globals).forceAllSolutions();
            // CalcType is the procedure that GetExpType (ClosureProcedure2 id 0) calls when Type
            // is still nil, so it must be defined before GetExpType is applied.
            env.defineVariable(SymbolCatalog.CalcTypeSymbol, (new RuleClosure2((2), env, globals)));
            env.defineVariable(SymbolCatalog.TransSymbol, (new RuleClosure2((3), env, globals)));
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineBaseGoal(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Type starts as nil and acts as a cache that GetExpType fills on its first call. The
            // GetExpType definition is returned unforced and is forced by execbody.
            env.defineVariable(SymbolCatalog.TypeSymbol, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            return env.defineVariable(SymbolCatalog.GetExpTypeSymbol, (new ClosureProcedure2((0), env, globals)));
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineGoalProcedures(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // TSelf and MyType start as nil slots. MySelf (id 1) stores its single argument into
            // TSelf, and Clone (id 2) reads TSelf back.
            env.defineVariable(SymbolCatalog.TSelfSymbol, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            env.defineVariable(SymbolCatalog.MySelfSymbol, (new ClosureProcedure2((1), env, globals))).forceAllSolutions();
            env.defineVariable(SymbolCatalog.MyTypeSymbol, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            return env.defineVariable(SymbolCatalog.CloneSymbol, (new ClosureProcedure2((2), env, globals)));
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineRuleSet(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Applies MySelf to a one-element list holding the current Self, so TSelf holds Self
            // from here on. This would fail if MySelf were not already defined.
            env.lookupVariable(SymbolCatalog.MySelfSymbol).apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            env.defineVariable(SymbolCatalog.ToStringSymbol, (new ClosureProcedure2((3), env, globals))).forceAllSolutions();
            env.defineVariable(SymbolCatalog.UpdateOperSymbol, (new RuleClosure2((0), env, globals))).forceAllSolutions();
            return env.defineVariable(SymbolCatalog.ToTypeSymbol, (new RuleClosure2((1), env, globals)));
        }
        #endregion
        
        #region Type Match Method
        /// <summary>
        /// Succeeds only for exactly two operands. For example, (a b) gives a frame with LeftSide=a
        /// and RightSide=b. Any other length gives the empty stream, which callers treat as no
        /// match.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp.Length() == 2))
            {
                newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.LeftSideSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.RightSideSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                return newframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        #endregion
        
        /// <summary>
        /// Registers the modulo-assign symbol with the base class and records VjExpressionSymbol as
        /// this type's tag. It also defines that symbol as this instance, so constructing one
        /// changes env as a side effect.
        /// </summary>
        public DefinitionTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : 
                base(SymbolCatalog.ModuloAssignSymbol)
        {
            this.env = e;
            this.globals = g;
            type = SymbolCatalog.VjExpressionSymbol;
            e.defineVariable(SymbolCatalog.VjExpressionSymbol, this);
        }
    }
    
    #endregion
}
