/*
 * Builds and registers a type constructor that matches compound expressions and fills an
 * environment with the variables and goals for one instance. Install creates the constructor and
 * binds it under the given functor, and the constructor itself also binds it under VjExpression.
 * match splits an expression into a Reference head and an Indexes segment for the rest. execbody
 * then defines core variables, then state variables, and invokes Myself on Self. It defines the
 * ordinal, slot and clause goals and runs a type test on the Reference head. That test dispatches
 * through ifmethod with label 350 or 349.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.reduction;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.kenv;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.stdlib.primitives;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.Closures6{    [System.Serializable]
    public class PredicateConstructor : TypeConstructor {
        /// <summary>
        /// Binds a freshly built constructor under functor in env and returns whatever
        /// defineVariable yields.
        /// </summary>
        public static Flowable Install(SymbolAtom functor, Environment env,
                                     Globals globals) {
            return env.defineVariable(functor, new PredicateConstructor(env, globals));
        }

        /// <summary>
        /// Order matters here because Myself is only defined by DefineStateVariables, so the call
        /// that applies it to a one-element list holding Self must come after both define steps.
        /// Each step is forced with forceAllSolutions so its bindings exist before the next step
        /// reads them.
        /// </summary>
        public override void execbody(Environment env, Globals globals) {
            (DefineCoreVariables(env, globals)).forceAllSolutions();
            (DefineStateVariables(env, globals)).forceAllSolutions();
            (env.lookupVariable(WellKnownSymbols.Myself).apply(((Flowable) (env.lookupVariable(
                                                                     WellKnownSymbols.Self).crossCons(
                                                                     ((Flowable) (Compound
                                                                                     .nil))))),
                ((Flowable) (null)), globals)).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.CalcType, new OrdinalGoal(2, env, globals));
            env.defineVariable(WellKnownSymbols.CalcHandle, new OrdinalGoal(3, env, globals));
            env.defineVariable(WellKnownSymbols.IsConstant, new SlotGoal(0, env, globals));
            env.defineVariable(WellKnownSymbols.IsConstant, new SlotGoal(1, env, globals));
            env.defineVariable(WellKnownSymbols.GetConstant, new SlotGoal(2, env, globals));
            (HasSolution(env, globals)).flatmap(new ifinternalfunction(350, 349,
                                              this, env, globals)).forceAllSolutions();
            // This binding replaces the SelectionRule that DefineCoreVariables put under the same
            // symbol, and it is made only after the conditional above has run.
            env.defineVariable(WellKnownSymbols.SetContextClassification, new SlotGoal(3, env, globals));
            env.defineVariable(WellKnownSymbols.Trans, new ClauseClosure(0, env, globals));
            env.defineVariable(WellKnownSymbols.ToType, new ClauseClosure(3, env, globals));
        }

        /// <summary>
        /// Takes the head of the bound Reference and tests it with FilterByType. Any result other
        /// than the empty stream counts as success, so a VjReference-typed head yields TRUE and any
        /// other head yields FALSE.
        /// </summary>
        public Flowable HasSolution(Environment env, Globals globals) {
            Sexp action = env.lookupVariable(WellKnownSymbols.Reference).getHead();
            Flowable r_action = null;
            if ((r_action = FilterByType(action, PairFrame.nil, env, globals)) !=
                    KStream.theEmptyStream) {
                return Globals.TRUE;
            } else {
                return Globals.FALSE;
            }
        }

        /// <summary>
        /// Acts as a filter over frames: it passes cframe through unchanged when expr is of type
        /// VjReference. Otherwise it returns the empty stream, which means no match.
        /// </summary>
        public Flowable FilterByType(Sexp expr, Frame cframe, Environment env,
                              Globals globals) {
            if (!AMHelper.isType(WellKnownSymbols.VjReference, expr, env, globals)) {
                return KStream.theEmptyStream;
            }
            return cframe;
        }

        /// <summary>
        /// Starts TSelf and MyType as nil and binds Myself and Clone to ordinal goals 0 and 1. The
        /// defineVariable result for Clone is returned unforced, and the caller forces it.
        /// </summary>
        public Flowable DefineStateVariables(Environment env, Globals globals) {
            (((Sexp) (env.defineVariable(WellKnownSymbols.TSelf,
                                     ((Flowable) (Compound.nil)))))).forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.Myself, new OrdinalGoal(0, env, globals)))))
            .forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.MyType,
                                     ((Flowable) (Compound.nil)))))).forceAllSolutions();
            return (env.defineVariable(WellKnownSymbols.Clone, new OrdinalGoal(1, env, globals)));
        }

        /// <summary>
        /// Runs DefineHelperVariables first, then starts the data slots as nil.
        /// ContextClassification is copied from the current ExpressionName. ParametersList is the
        /// result of applying Segment to an empty list.
        /// </summary>
        public Flowable DefineCoreVariables(Environment env, Globals globals) {
            (DefineHelperVariables(env, globals)).forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.Handle,
                                     ((Flowable) (Compound.nil)))))).forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.CompleteName,
                                     ((Flowable) (Compound.nil)))))).forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.Parent,
                                     ((Flowable) (Compound.nil)))))).forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.Path,
                                     ((Flowable) (Compound.nil)))))).forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.IsFromUser,
                                     ((Flowable) (Compound.nil)))))).forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.ContextClassification, env.lookupVariable(WellKnownSymbols.ExpressionName))))).forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.ParametersList,
                                     env.lookupVariable(WellKnownSymbols.Segment).apply(((Compound) (Compound
                                                                                       .nil)), ((Flowable) (null)), globals))))).forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.GetHandle, new SequenceRule(1, env, globals)))))
            .forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.GetCompleteName, new SequenceRule(2, env, globals)))))
            .forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.GetParent, new SequenceRule(4, env, globals)))))
            .forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.IsFromUserCheck, new SelectionRule(0, env, globals)))))
            .forceAllSolutions();
            (((Sexp) (env.defineVariable(WellKnownSymbols.SetContextClassification, new SelectionRule(2, env, globals)))))
            .forceAllSolutions();
            return (env.defineVariable(WellKnownSymbols.SetParametersList, new SelectionRule(3, env, globals)));
        }

        /// <summary>
        /// Defines TypeKeyword as nil and GetExpType as sequence rule 0, which is the lowest index
        /// used among the sequence rules.
        /// </summary>
        public Flowable DefineHelperVariables(Environment env, Globals globals) {
            (((Sexp) (env.defineVariable(WellKnownSymbols.TypeKeyword,
                                     ((Flowable) (Compound.nil)))))).forceAllSolutions();
            return (env.defineVariable(WellKnownSymbols.GetExpType,
                        new SequenceRule(0, env, globals)));
        }

        /// <summary>
        /// Needs at least one element. For example, (a b c) binds Reference to a, and
        /// AddSegmentBinding then binds Indexes to a segment over (b c).
        /// </summary>
        public override Flowable match(Compound exp, Environment env,
                                      Globals globals) {
            Frame cframe = PairFrame.nil;
            // An empty expression has no head to bind, so it produces the empty stream and the
            // match fails.
            if (exp != Compound.nil) {
                cframe = cframe.addBinding(new Binding(WellKnownSymbols.Reference,
                                                      ((Flowable) ((exp).car))));
                exp = exp.cdr;
            } else {
                return KStream.theEmptyStream;
            }
            return AddSegmentBinding(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Returns the extended frame itself as the single-solution result, with Indexes covering
        /// exp up to nil.
        /// </summary>
        public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe,
                             Environment env, Globals globals) {
            return (cframe = cframe.addBinding(new Binding(WellKnownSymbols.Indexes,
                                new SegmentAtom(exp, Compound.nil))));
        }

        /// <summary>
        /// Handles the two branch labels from execbody. Label 349 yields TRUE. Label 350 applies
        /// SetContextClassification, as executed on the Reference value, to a one-element list of
        /// ExpressionName. Any other label leaves r_action null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env,
                                         Globals globals) {
            Flowable r_action = null;
            switch (label) {
            case 349: {
                r_action = Globals.TRUE;
                break;
            }
            case 350: {
                r_action = MUtils.the_sexecuting(WellKnownSymbols.SetContextClassification, env
                                                .lookupVariable(WellKnownSymbols.Reference)).apply(((Flowable) (env.lookupVariable(
                                                                                                 WellKnownSymbols.ExpressionName).crossCons(
                                                                                                 ((Flowable) (Compound
                                                                                                                 .nil))))),
                    ((Flowable) (null)), globals);
                break;
            }
            }
            return r_action;
        }

        /// <summary>
        /// Passes DollarArrayAccess to the base constructor and keeps env and globals for later
        /// goal construction. It sets the type to VjExpression and binds this instance under
        /// VjExpression in e.
        /// </summary>
        public PredicateConstructor(Environment e, Globals g)
            : base(WellKnownSymbols.DollarArrayAccess) {
            env = e;
            globals = g;
            type = WellKnownSymbols.VjExpression;
            e.defineVariable(WellKnownSymbols.VjExpression, this);
        }
    }
}
