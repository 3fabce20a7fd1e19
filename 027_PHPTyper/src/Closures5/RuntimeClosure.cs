/*
 * Implements several compiled closures in one class and picks the body by an integer id fixed at
 * construction. apply first binds the incoming argument list with one of the Bind methods. When
 * binding succeeds, it adjoins the resulting frame to the captured environment and runs the
 * matching body. When binding fails, the expression passed in decides the result. The bodies read
 * and define variables through the shared Environment and force each side-effecting step with
 * forceAllSolutions, so the order of those steps is significant. RunSetupSequence also overwrites
 * TyperLastEvaluatedType, which its next run reads back. Literal argument lists are built once and
 * kept in AtomConstants cache fields.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using MUtils = Zenletia.Kablok.Runtime.matcher.MUtils;
namespace PHPTyper.Closures5
{
    /// <summary>
    /// Closure atom whose behaviour depends on closureid. The environment given to the constructor
    /// is handed to the base class, and it is the env that apply uses as the parent scope for each
    /// call.
    /// </summary>
    [System.Serializable]
    public class RuntimeClosure : ClosureAtom
    {
        /// <summary>
        /// Chooses the binder and body that apply runs: 0 takes three arguments, 1 takes two, 2
        /// takes none and 3 takes exactly one.
        /// </summary>
        private int closureid = 0;

        public RuntimeClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Returns the body's result when the argument list fits the binder. When it does not fit,
        /// args_binding is the empty stream and the fallback after the switch decides the result
        /// from exp.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable the_result = null;
            Flowable args_binding = null;

            // For an id outside 0 to 3 no case matches, so both the_result and args_binding stay
            // null.
            switch (closureid)
            {
                case 3:
                    // Deconstruct operations
                    //  args -> body_of_lambda

                    if ((args_binding = (Flowable)BindOneArgument(args, env, globals)) != KStream.theEmptyStream)
                    {
                        // The head of the bound frame is adjoined on top of the captured env, so
                        // the body sees the single argument under ArrayType alongside the captured
                        // names.
                        the_result = RunSetupSequence(env.adjoin((Frame)(object)args_binding.getHead()), globals);
                    }

                    break;
                // Only an empty argument list is accepted here; no Bind method is used because
                // there is nothing to bind.
                case 2:
                    // Deconstruct operations
                    //  args -> body_of_lambda

                    if (args == Compound.nil)
                    {
                        // With no parameters, PairFrame.nil stands as the binding, and its head is
                        // adjoined the same way as in the other cases.
                        args_binding = PairFrame.nil;
                        the_result = RunMainProcedure(env.adjoin((Frame)(object)args_binding.getHead()), globals);
                    }
                    else
                    {
                        // Any non-empty list is a mismatch, so the fallback below handles it.
                        args_binding = KStream.theEmptyStream;
                    }

                    break;
                case 1:
                    // Deconstruct operations
                    //  args -> body_of_lambda

                    if ((args_binding = (Flowable)BindTwoArguments(args, env, globals)) != KStream.theEmptyStream)
                    {
                        // For args (x y), ASymbol is bound to x and BSymbol to y before
                        // ExecuteLookup reads them.
                        the_result = ExecuteLookup(env.adjoin((Frame)(object)args_binding.getHead()), globals);
                    }

                    break;
                case 0:
                    // Deconstruct operations
                    //  args -> body_of_lambda

                    if ((args_binding = (Flowable)BindThreeArguments(args, env, globals)) != KStream.theEmptyStream)
                    {
                        // The three arguments are bound to ESymbol, ScoSymbol and OrigType in that
                        // order, and DefineAndExecute then reads all three.
                        the_result = DefineAndExecute(env.adjoin((Frame)(object)args_binding.getHead()), globals);
                    }

                    break;
            }

            // Fallback for an argument count that did not fit: what apply returns depends only on
            // exp.
            if (args_binding == KStream.theEmptyStream)
            {
                // This check runs before the symbol test, so CallXOperator yields the empty stream
                // even if it is itself a SymbolAtom.
                if (exp == TyperSymbols.CallXOperator)
                {
                    the_result = KStream.theEmptyStream;
                }
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                {
                    // Any other symbol is returned unchanged as the result.
                    the_result = exp as Flowable;
                }
                else
                {
                    // Anything else is outside what this closure accepts and raises
                    // OutOfTheLanguageException carrying exp.
                    throw new OutOfTheLanguageException(exp);
                }
            }

            return the_result;
        }

        /// <summary>
        /// Accepts exactly one argument by testing car and cdr rather than calling Length: the list
        /// must be non-nil and its cdr must be nil. For (x) the frame binds ArrayType to x; for ()
        /// or (x y) the empty stream is returned and apply falls back.
        /// </summary>
        public Flowable BindOneArgument(Compound exp, Environment env, Globals globals)
        {
            // The frame we are going to fill in
            Frame env_frame = PairFrame.nil;

            if (exp != Compound.nil)
            {
                // For each variable create a new binding

                if (exp.cdr == Compound.nil)
                {
                    env_frame = env_frame.addBinding(new Binding(TyperSymbols.ArrayType, (Flowable)exp.car));
                    return env_frame;
                }
            }
            // The length restriction did not fulfill, fail!

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// First defines VirtualControl as the BoundTo of the library-scope value applied to
        /// (AmpType of ControlArrayVirtualName). It then defines InstanceSymbol as InstanceKeyword
        /// applied to (VirtualControl, GenerateVbtableControlArray of TyperLastEvaluatedType).
        /// VirtualControl must exist before the instance is built from it. The method returns the
        /// instance.
        /// </summary>
        public Flowable RunSetupSequence(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(TyperSymbols.VirtualControl, MUtils.the_sexecuting(TyperSymbols.BoundTo, env.lookupVariable(TyperSymbols.TyperLibraryScope)).apply(env.lookupVariable(TyperSymbols.AmpType).apply(AtomConstants.CachedCompound03 ?? (AtomConstants.CachedCompound03 = new Compound(AtomConstants.ControlArrayVirtualName, Compound.nil)), null, globals).crossCons(Compound.nil), null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TyperSymbols.InstanceSymbol, env.lookupVariable(TyperSymbols.InstanceKeyword).apply(env.lookupVariable(TyperSymbols.VirtualControl).crossCons(env.lookupVariable(TyperSymbols.GenerateVbtableControlArray).apply(env.lookupVariable(TyperSymbols.TyperLastEvaluatedType).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
            // SetIsLibraryClassP gets FALSE for the instance and TRUE for VirtualControl. The
            // one-element (FALSE) list is cached in CachedCompound14, and RunMainProcedure reuses
            // it.
            MUtils.the_sexecuting(TyperSymbols.SetIsLibraryClassP, env.lookupVariable(TyperSymbols.InstanceSymbol)).apply(AtomConstants.CachedCompound14 ?? (AtomConstants.CachedCompound14 = new Compound((Sexp)Globals.FALSE, Compound.nil)), null, globals).forceAllSolutions();
            MUtils.the_sexecuting(TyperSymbols.SetIsLibraryClassP, env.lookupVariable(TyperSymbols.VirtualControl)).apply(AtomConstants.CachedCompound10 ?? (AtomConstants.CachedCompound10 = new Compound((Sexp)Globals.TRUE, Compound.nil)), null, globals).forceAllSolutions();
            // The instance's default value is set to AmpId applied to ItemName.
            MUtils.the_sexecuting(TyperSymbols.SetDefaultValue, env.lookupVariable(TyperSymbols.InstanceSymbol)).apply(env.lookupVariable(TyperSymbols.AmpId).apply(AtomConstants.CachedCompound05 ?? (AtomConstants.CachedCompound05 = new Compound(AtomConstants.ItemName, Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // TyperLastEvaluatedType is overwritten only after it was read to build the instance.
            // Each run therefore builds from the previous run's instance and leaves its own for
            // the next run.
            env.setVariable(TyperSymbols.TyperLastEvaluatedType, env.lookupVariable(TyperSymbols.InstanceSymbol)).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.InstanceSymbol);
        }

        /// <summary>
        /// Defines Vbtable as LeftArrowStar applied to no arguments. It then adds five entries
        /// keyed by AmpId of ElementTypeAttribute, AddName, CountName, RemoveName and ItemName,
        /// forcing each one at once, and returns Vbtable. Throughout,
        /// a.crossCons(b.crossCons(Compound.nil)) builds the list (a b). Each entry value is
        /// LeftArrow of (key, Rest of its shapes).
        /// </summary>
        public Flowable RunMainProcedure(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(TyperSymbols.Vbtable, env.lookupVariable(TyperSymbols.LeftArrowStar).apply(Compound.nil, null, globals))).forceAllSolutions();
            // Element-type entry, whose value is Rest of (Variant, Bang of Empty). It is added and
            // forced first because the Add and Item entries query Vbtable through BoundTo with the
            // same ElementTypeAttribute key while being built.
            MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpId).apply(AtomConstants.CachedCompound09 ?? (AtomConstants.CachedCompound09 = new Compound(AtomConstants.ElementTypeAttribute, Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.BangKeyword).apply(env.lookupVariable(TyperSymbols.EmptyKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // Add entry, made of Rest of two Arrow values. The first maps Star(Variant, Variant,
            // Variant, Variant, FALSE) to Variant. The second maps Star(Bang of the Dynamic
            // element type read from Vbtable, Bang Empty three times, FALSE) to Bang Empty. Every
            // Star list in these entries ends with FALSE.
            MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpId).apply(AtomConstants.CachedCompound06 ?? (AtomConstants.CachedCompound06 = new Compound(AtomConstants.AddName, Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.ArrowKeyword).apply(env.lookupVariable(TyperSymbols.StarKeyword).apply(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil))))), null, globals).crossCons(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.ArrowKeyword).apply(env.lookupVariable(TyperSymbols.StarKeyword).apply(env.lookupVariable(TyperSymbols.BangKeyword).apply(MUtils.the_sexecuting(TyperSymbols.Dynamic, MUtils.the_sexecuting(TyperSymbols.BoundTo, env.lookupVariable(TyperSymbols.Vbtable)).apply(env.lookupVariable(TyperSymbols.AmpId).apply(AtomConstants.CachedCompound09 ?? (AtomConstants.CachedCompound09 = new Compound(AtomConstants.ElementTypeAttribute, Compound.nil)), null, globals).crossCons(Compound.nil), null, globals)).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.BangKeyword).apply(env.lookupVariable(TyperSymbols.EmptyKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.BangKeyword).apply(env.lookupVariable(TyperSymbols.EmptyKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.BangKeyword).apply(env.lookupVariable(TyperSymbols.EmptyKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil))))), null, globals).crossCons(env.lookupVariable(TyperSymbols.BangKeyword).apply(env.lookupVariable(TyperSymbols.EmptyKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // Count entry: both Arrow values map Star of the cached (FALSE) list, which has no
            // other parameters, to Long.
            MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpId).apply(AtomConstants.CachedCompound02 ?? (AtomConstants.CachedCompound02 = new Compound(AtomConstants.CountName, Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.ArrowKeyword).apply(env.lookupVariable(TyperSymbols.StarKeyword).apply(AtomConstants.CachedCompound14 ?? (AtomConstants.CachedCompound14 = new Compound((Sexp)Globals.FALSE, Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.ArrowKeyword).apply(env.lookupVariable(TyperSymbols.StarKeyword).apply(AtomConstants.CachedCompound14 ?? (AtomConstants.CachedCompound14 = new Compound((Sexp)Globals.FALSE, Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // Remove entry: Star(Variant, FALSE) maps to Variant, and Star(Bang Empty, FALSE) maps
            // to Bang Empty.
            MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpId).apply(AtomConstants.CachedCompound07 ?? (AtomConstants.CachedCompound07 = new Compound(AtomConstants.RemoveName, Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.ArrowKeyword).apply(env.lookupVariable(TyperSymbols.StarKeyword).apply(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.ArrowKeyword).apply(env.lookupVariable(TyperSymbols.StarKeyword).apply(env.lookupVariable(TyperSymbols.BangKeyword).apply(env.lookupVariable(TyperSymbols.EmptyKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.BangKeyword).apply(env.lookupVariable(TyperSymbols.EmptyKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // Item entry: it takes the same argument shapes as Remove. The second Arrow, however,
            // returns Bang of the Dynamic element type looked up from Vbtable rather than Bang
            // Empty.
            MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpId).apply(AtomConstants.CachedCompound05 ?? (AtomConstants.CachedCompound05 = new Compound(AtomConstants.ItemName, Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.ArrowKeyword).apply(env.lookupVariable(TyperSymbols.StarKeyword).apply(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.ArrowKeyword).apply(env.lookupVariable(TyperSymbols.StarKeyword).apply(env.lookupVariable(TyperSymbols.BangKeyword).apply(env.lookupVariable(TyperSymbols.EmptyKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.BangKeyword).apply(MUtils.the_sexecuting(TyperSymbols.Dynamic, MUtils.the_sexecuting(TyperSymbols.BoundTo, env.lookupVariable(TyperSymbols.Vbtable)).apply(env.lookupVariable(TyperSymbols.AmpId).apply(AtomConstants.CachedCompound09 ?? (AtomConstants.CachedCompound09 = new Compound(AtomConstants.ElementTypeAttribute, Compound.nil)), null, globals).crossCons(Compound.nil), null, globals)).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.Vbtable);
        }

        /// <summary>
        /// Requires a Length() of exactly 2. The first element is bound to ASymbol and the second
        /// to BSymbol; any other length returns the empty stream, and apply then falls back.
        /// </summary>
        public Flowable BindTwoArguments(Compound exp, Environment env, Globals globals)
        {
            // The frame we are going to fill in
            Frame env_frame = PairFrame.nil;

            if (exp.Length() == 2)
            {
                // For each variable create a new binding
                // OnlyVar creation
                env_frame = env_frame.addBinding(new Binding(TyperSymbols.ASymbol, (Flowable)exp.car));
                exp = exp.cdr;

                // OnlyVar creation
                env_frame = env_frame.addBinding(new Binding(TyperSymbols.BSymbol, (Flowable)exp.car));
                exp = exp.cdr;
                return env_frame;
            }
            // The length restriction did not fulfill, fail!
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Hands MUtils.the_sexecuting the symbol BSymbol itself, together with the value bound to
        /// ASymbol. The result is returned as is, neither applied to arguments nor forced, unlike
        /// the calls in the other bodies.
        /// </summary>
        public Flowable ExecuteLookup(Environment env, Globals globals)
        {
            return MUtils.the_sexecuting(TyperSymbols.BSymbol, env.lookupVariable(TyperSymbols.ASymbol));
        }

        /// <summary>
        /// Requires a Length() of exactly 3 and binds the elements in order. For (e s t) the frame
        /// holds ESymbol=e, ScoSymbol=s and OrigType=t. A two- or four-element list returns the
        /// empty stream instead.
        /// </summary>
        public Flowable BindThreeArguments(Compound exp, Environment env, Globals globals)
        {
            // The frame we are going to fill in
            Frame env_frame = PairFrame.nil;

            if (exp.Length() == 3)
            {
                // For each variable create a new binding
                // OnlyVar creation
                env_frame = env_frame.addBinding(new Binding(TyperSymbols.ESymbol, (Flowable)exp.car));
                exp = exp.cdr;

                // OnlyVar creation
                env_frame = env_frame.addBinding(new Binding(TyperSymbols.ScoSymbol, (Flowable)exp.car));
                exp = exp.cdr;

                // OnlyVar creation
                env_frame = env_frame.addBinding(new Binding(TyperSymbols.OrigType, (Flowable)exp.car));
                exp = exp.cdr;
                return env_frame;
            }
            // The length restriction did not fulfill, fail!
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Defines EType as TotypeStar applied to (ESymbol, ScoSymbol) and forces it at once, so
        /// EType is bound before the Joint call reads it.
        /// </summary>
        public Flowable DefineAndExecute(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(TyperSymbols.EType, env.lookupVariable(TyperSymbols.TotypeStar).apply(env.lookupVariable(TyperSymbols.ESymbol).crossCons(env.lookupVariable(TyperSymbols.ScoSymbol).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
            // Joint on EType is applied to TotypeStar of (OrigType, ScoSymbol), so both
            // conversions share the same ScoSymbol value. The result is returned unforced, leaving
            // it to the caller when its solutions are produced.
            return MUtils.the_sexecuting(TyperSymbols.Joint, env.lookupVariable(TyperSymbols.EType)).apply(env.lookupVariable(TyperSymbols.TotypeStar).apply(env.lookupVariable(TyperSymbols.OrigType).crossCons(env.lookupVariable(TyperSymbols.ScoSymbol).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
        }
    }
}
