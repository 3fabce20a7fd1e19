/*
 * Implements the procedures that DefinitionTypeConstructor installs, choosing a body by the
 * closure id: 0 computes and caches Type, 1 stores its argument in TSelf, 2 returns TSelf, and 3
 * renders the expression as a string. apply checks the argument list for each body, then runs that
 * body in the closure's environment extended by a new frame. When the arguments do not fit, a
 * shared fallback either returns the empty stream, returns the symbol passed as exp, or throws
 * OutOfTheLanguageException.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
    [System.Serializable()] 
    public class ClosureProcedure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Branch targets for the ifinternalfunction built in MapEachArgument. Label 963 returns
        /// Type as stored, and 964 fills Type from CalcType.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable __fresult = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
            switch (label)
            {
                case 963:
                    __fresult = env.lookupVariable(SymbolCatalog.TypeSymbol);
                    break;
                case 964:
                    // Calls CalcType with no arguments and writes the result into Type, so later
                    // GetExpType calls can reuse it.
                    __fresult = env.setVariable(SymbolCatalog.TypeSymbol, env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals));
                    break;
            }
            return __fresult;
        }
        
        /// <summary>
        /// Concatenates four parts: to-string* of LeftSide, ModuloSeparator, to-string* of
        /// RightSide, then SpaceSeparator. If the operands print as "x" and "y", the result is "x",
        /// the separator, "y", then the space literal. LeftSide and RightSide are the names that
        /// match binds.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildLookupCall(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(PhpLiterals.ModuloSeparator)).crossCons(env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(PhpLiterals.SpaceSeparator)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetStoredValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(SymbolCatalog.TSelfSymbol);
        }
        
        /// <summary>
        /// Accepts exactly one argument. For (a), it binds Me to a. Both nil and (a b) give the
        /// empty stream, which apply takes as a failed call.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.MeSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                return newframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Copies Me, bound by BindSingleArgument, into the TSelf slot that
        /// DefinitionTypeConstructor defined.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreBoundArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.setVariable(SymbolCatalog.TSelfSymbol, env.lookupVariable(SymbolCatalog.MeSymbol));
        }
        
        /// <summary>
        /// Tests Type with the null predicate and flat-maps the result through ifinternalfunction.
        /// The outcome picks label 964, which recomputes, or 963, which returns the cached value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MapEachArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.TypeSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction((964), (963), this, env, globals));
        }
        
        /// <summary>
        /// Selects the body that apply runs. The ids 0 to 3 are the ones DefinitionTypeConstructor
        /// passes in.
        /// </summary>
        private int closureid = 0;
        
        public ClosureProcedure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env)
        {
            this.closureid = cid;        }
        
        /// <summary>
        /// Cases 0, 2 and 3 take no arguments, and any non-nil args list marks the call as failed.
        /// Case 1 takes exactly one argument.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable __fresult = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
            switch (this.closureid)
            {
                case 3:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    {
                        // An empty frame is adjoined so each body runs in a fresh scope on top of
                        // the closure's environment.
                        res = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        __fresult = BuildLookupCall(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(res.getHead()))), globals);
                    }
                    else
                    {
                        res = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    break;
                case 2:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    {
                        res = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        __fresult = GetStoredValue(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(res.getHead()))), globals);
                    }
                    else
                    {
                        res = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    break;
                case 1:
                    // In this case res holds the binding frame for Me, or the empty stream when
                    // the argument count is wrong.
                    res = BindSingleArgument(args, env, globals);
                    if ((res != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    {
                        __fresult = StoreBoundArgument(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(res.getHead()))), globals);
                    }
                    break;
                case 0:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    {
                        res = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        __fresult = MapEachArgument(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(res.getHead()))), globals);
                    }
                    else
                    {
                        res = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    break;
            }
            // This fallback runs only when the arguments did not fit the selected body. The exp
            // parameter then decides what the caller gets back.
            if ((res == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
            {
                // When exp is CallXOperatorSymbol, the caller gets the empty stream, meaning no
                // result, rather than an exception.
                if ((exp == SymbolCatalog.CallXOperatorSymbol))
                {
                    __fresult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
                {
                    // Any other symbol is passed back unchanged as the result.
                    __fresult = exp;
                }
                else
                {
                    // When exp is not a symbol, the call cannot be resolved and an
                    // OutOfTheLanguageException reports exp.
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                }
            }
            return __fresult;
        }
    }
}
