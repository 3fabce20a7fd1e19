/*
 * Provides a closure whose `closureid` picks one of four entry behaviours in `apply`, each
 * matching its argument list against a fixed shape. A match binds the parts in a new frame and
 * runs a body on the adjoined environment. The bodies look up operator values by symbol, build
 * argument lists with `crossCons` ending in `Compound.nil`, and call them through `apply` with a
 * null expression. Several bodies define variables in the environment in a fixed order, because
 * later steps read what earlier ones defined. Conditional steps pass numbered labels to
 * `ifinternalfunction`, and those labels come back to `ifmethod`, which holds the code for each
 * branch. When no shape matches, `apply` returns the empty stream, returns the expression itself,
 * or throws, depending on the expression.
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
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
    /// <summary>
    /// Serializable closure atom. The field `closureid`, set by the constructor, chooses which of
    /// the four `apply` cases runs. The environment handed to the base class is the one every body
    /// looks up its operators in.
    /// </summary>
    [System.Serializable]
    public class
            PatternClosure
        : ClosureAtom {
        /// <summary>
        /// Branch table for the `ifinternalfunction` objects built in this class. Each label holds
        /// the code for one branch of a conditional step. Labels come in pairs created together:
        /// 955/956, 957/958, 959/960, 961/962, 951/952 and 953/954.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals) {
            // Stays null when the label matches no case, so an unknown label makes `ifmethod`
            // return null rather than throw.
            Flowable ___res = null;
            switch (label) {
                // Paired with 962 in the last step of `EvaluateClauseBody`. With LeftSide bound to
                // a and RightSide to b, the nested calls build Arrow(Assign(a, Divide(a, b))). The
                // inner argument list is a.crossCons(b.crossCons(nil)), giving (a b), and each
                // outer call wraps its single argument the same way.
                case 961:
                    ___res =
                            env.lookupVariable(
                                    SymbolCatalog.ArrowTokenSymbol
                            ).
                            apply(
                                    env.lookupVariable(
                                            SymbolCatalog.AssignOperatorSymbol
                                    ).
                                    apply(
                                            env.lookupVariable(
                                                    SymbolCatalog.LeftSideSymbol
                                            ).
                                            crossCons(
                                                    env.lookupVariable(
                                                            SymbolCatalog.DivideOperatorSymbol
                                                    ).
                                                    apply(
                                                            env.lookupVariable(
                                                                    SymbolCatalog.LeftSideSymbol
                                                            ).
                                                            crossCons(
                                                                    env.lookupVariable(
                                                                            SymbolCatalog.RightSideSymbol
                                                                    ).
                                                                    crossCons(
                                                                            Compound.nil
                                                                    )
                                                            ),
                                                            null,
                                                            globals
                                                    ).
                                                    crossCons(
                                                            Compound.nil
                                                    )
                                            ),
                                            null,
                                            globals
                                    ).
                                    crossCons(
                                            Compound.nil
                                    ),
                                    null,
                                    globals
                            );
                    break;
                // Other branch of the 961/962 pair. With LeftSide a, RightSide b and
                // LeftTypeDashed t, this builds PercentDivideAssign over the two-element list made
                // of Arrow(a) and ForceType(t, b). So the left operand's type is passed to
                // ForceType together with the right operand.
                case 962:
                    ___res =
                            env.lookupVariable(
                                    SymbolCatalog.PercentDivideAssignSymbol
                            ).
                            apply(
                                    env.lookupVariable(
                                            SymbolCatalog.ArrowTokenSymbol
                                    ).
                                    apply(
                                            env.lookupVariable(
                                                    SymbolCatalog.LeftSideSymbol
                                            ).
                                            crossCons(
                                                    Compound.nil
                                            ),
                                            null,
                                            globals
                                    ).
                                    crossCons(
                                            env.lookupVariable(
                                                    SymbolCatalog.ForceTypeSymbol
                                            ).
                                            apply(
                                                    env.lookupVariable(
                                                            SymbolCatalog.LeftTypeDashedSymbol
                                                    ).
                                                    crossCons(
                                                            env.lookupVariable(
                                                                    SymbolCatalog.RightSideSymbol
                                                            ).
                                                            crossCons(
                                                                    Compound.nil
                                                            )
                                                    ),
                                                    null,
                                                    globals
                                            ).
                                            crossCons(
                                                    Compound.nil
                                            )
                                    ),
                                    null,
                                    globals
                            );
                    break;
                // Paired with 960 in `EvaluateClauseBody`. This branch gives FALSE without looking
                // at the right-hand type.
                case 959:
                    ___res =
                            Globals.FALSE;
                    break;
                // Other branch of the 959/960 pair. It tests whether the head of RightType is the
                // VjNumeric type, so the combined step only reaches TRUE when both the head test
                // and this tail test succeed.
                case 960:
                    ___res =
                            CheckTailType(
                                    env,
                                    globals
                            );
                    break;
                // Paired with 958. This branch yields TRUE with no side effect.
                case 957:
                    ___res =
                            Globals.TRUE;
                    break;
                // Other branch of the 957/958 pair. It calls PrintWarning with the value of
                // LogDivReturnInt as its only argument. The result is forced in
                // `EvaluateClauseBody` and then discarded, so only the warning's effect matters.
                case 958:
                    ___res =
                            env.lookupVariable(
                                    SymbolCatalog.PrintWarningSymbol
                            ).
                            apply(
                                    env.lookupVariable(
                                            SymbolCatalog.LogDivReturnIntSymbol
                                    ).
                                    crossCons(
                                            Compound.nil
                                    ),
                                    null,
                                    globals
                            );
                    break;
                // Paired with 956 in the first chain of `EvaluateClauseBody`. This branch gives
                // FALSE, skipping the comparison of the right-hand type.
                case 955:
                    ___res =
                            Globals.FALSE;
                    break;
                // Other branch of the 955/956 pair. It compares RightType with the value returned
                // by calling IntegerType with no arguments, mirroring the left-hand comparison
                // that starts the chain.
                case 956:
                    ___res =
                            env.lookupVariable(
                                    SymbolCatalog.EqualPredicateSymbol
                            ).
                            apply(
                                    env.lookupVariable(
                                            SymbolCatalog.RightTypeSymbol
                                    ).
                                    crossCons(
                                            env.lookupVariable(
                                                    SymbolCatalog.IntegerTypeSymbol
                                            ).
                                            apply(
                                                    Compound.nil,
                                                    null,
                                                    globals
                                            ).
                                            crossCons(
                                                    Compound.nil
                                            )
                                    ),
                                    null,
                                    globals
                            );
                    break;
                // Paired with 954 in `ExecuteClauseChain`. This branch yields TRUE.
                case 953:
                    ___res =
                            Globals.TRUE;
                    break;
                // Other branch of the 953/954 pair. It sends the Joint message to the value bound
                // to OpType, passing the value of AddType as the only argument. Both variables
                // come from the four-argument match in `apply` case 0.
                case 954:
                    ___res =
                            MUtils.the_sexecuting(
                                    SymbolCatalog.JointSymbol,
                                    env.lookupVariable(
                                            SymbolCatalog.OpTypeSymbol
                                    )
                            ).
                            apply(
                                    env.lookupVariable(
                                            SymbolCatalog.AddTypeSymbol
                                    ).
                                    crossCons(
                                            Compound.nil
                                    ),
                                    null,
                                    globals
                            );
                    break;
                // Paired with 952 as the first step after `CheckSecondaryHead`. Because the two
                // branches yield TRUE and FALSE, this step turns the head test into a plain
                // boolean for the next `flatmap`.
                case 951:
                    ___res =
                            Globals.TRUE;
                    break;
                // Other branch of the 951/952 pair, giving FALSE.
                case 952:
                    ___res =
                            Globals.FALSE;
                    break;
            }
            return ___res;
        }

        /// <summary>
        /// Pattern used by `apply` case 3. It accepts an argument list of exactly one element and
        /// binds TlSymbol to that element in a fresh frame. For example, (x) yields the frame {Tl =
        /// x}, while () or (x y) yield the empty stream.
        /// </summary>
        public Flowable
        MatchSingleArgument(
                Compound
                        exp,
                Environment
                        env,
                Globals
                        globals
        ) {
            Frame
                    cframe =
                            PairFrame.nil;
            // The first test rejects the empty list. The second rejects any list with a second
            // element, so only single-element lists pass.
            if (exp !=
                Compound.nil && exp.cdr == Compound.nil)
            {
                cframe =
                        cframe.addBinding(
                                new Binding(
                                        SymbolCatalog.TlSymbol,
                                        exp.car
                                )
                        );
                return cframe;
            } else return
                    KStream.theEmptyStream;
        }

        /// <summary>
        /// Body for `apply` case 3. It first defines LeftTypeDashed and RightType as GetType of the
        /// LeftSide and RightSide values. These must be defined here, before the two chains below
        /// read them through `ifmethod` and `CheckHeadType`.
        /// </summary>
        public Flowable
        EvaluateClauseBody(
                Environment
                        env,
                Globals
                        globals
        ) {
            ((Sexp) env.defineVariable(
                    SymbolCatalog.LeftTypeDashedSymbol,
                    env.lookupVariable(
                            SymbolCatalog.GetTypeSymbol
                    ).
                    apply(
                            env.lookupVariable(
                                    SymbolCatalog.LeftSideSymbol
                            ).
                            crossCons(
                                    Compound.nil
                            ),
                            null,
                            globals
                    )
            )).forceAllSolutions();
            ((Sexp) env.defineVariable(
                    SymbolCatalog.RightTypeSymbol,
                    env.lookupVariable(
                            SymbolCatalog.GetTypeSymbol
                    ).
                    apply(
                            env.lookupVariable(
                                    SymbolCatalog.RightSideSymbol
                            ).
                            crossCons(
                                    Compound.nil
                            ),
                            null,
                            globals
                    )
            )).forceAllSolutions();
            // First chain: it compares LeftTypeDashed with IntegerType(). The 955/956 step then
            // either gives FALSE or compares RightType with IntegerType(), and the 957/958 step
            // either yields TRUE or prints the LogDivReturnInt warning. The chain's value is
            // forced and discarded, so it runs only for that effect.
            env.lookupVariable(
                    SymbolCatalog.EqualPredicateSymbol
            ).
            apply(
                    env.lookupVariable(
                            SymbolCatalog.LeftTypeDashedSymbol
                    ).
                    crossCons(
                            env.lookupVariable(
                                    SymbolCatalog.IntegerTypeSymbol
                            ).
                            apply(
                                    Compound.nil,
                                    null,
                                    globals
                            ).
                            crossCons(
                                    Compound.nil
                            )
                    ),
                    null,
                    globals
            ).flatmap(
                    new
                            ifinternalfunction(
                            956,
                            955,
                            this,
                            env,
                            globals
                    )
            ).flatmap(
                    new
                            ifinternalfunction(
                            958,
                            957,
                            this,
                            env,
                            globals
                    )
            ).forceAllSolutions();
            // The returned chain: the head test on LeftTypeDashed feeds the 959/960 step, which
            // adds the same test on RightType. The 961/962 step then picks between the
            // Arrow/Assign/Divide form and the PercentDivideAssign/ForceType form built in
            // `ifmethod`.
            return
                    CheckHeadType(env, globals).
                    flatmap(
                            new
                                    ifinternalfunction(
                                    960,
                                    959,
                                    this,
                                    env,
                                    globals
                            )
                    ).flatmap(
                    new
                            ifinternalfunction(
                            962,
                            961,
                            this,
                            env,
                            globals
                    )
            );
        }

        /// <summary>
        /// Reads the head of the LeftTypeDashed value and returns `Globals.TRUE` or `Globals.FALSE`
        /// according to `MatchHeadIsType`. The frame that the match returns is only compared with
        /// the empty stream, never used as bindings.
        /// </summary>
        public Flowable
        CheckHeadType(
                Environment
                        env,
                Globals
                        globals
        ) {
            Sexp
                    head =
                    env.lookupVariable(
                            SymbolCatalog.LeftTypeDashedSymbol
                    ).
                    getHead();
            Flowable
                    res =
                            null;
            // The match yields the empty stream on failure and the passed-in empty frame on
            // success, so this comparison is the whole test.
            if ((res =
                    MatchHeadIsType(
                            head,
                            PairFrame.nil,
                            env,
                            globals
                    )) != KStream.theEmptyStream) return
                    Globals.TRUE;
            else
            {
                res =
                        PairFrame.nil;
                return
                        Globals.FALSE;
            }
        }

        /// <summary>
        /// Succeeds, returning the given frame unchanged, only when `AMHelper.isType` accepts
        /// `expr` as the VjNumeric type. Otherwise it returns the empty stream. No bindings are
        /// added.
        /// </summary>
        public Flowable
        MatchHeadIsType(
                Sexp
                        expr,
                Frame
                        cframe,
                Environment
                        env,
                Globals
                        globals
        ) {
            if (!AMHelper.isType(
                    SymbolCatalog.VjNumericTypeSymbol,
                    expr,
                    env,
                    globals
            ))
                return
                        KStream.theEmptyStream;
            else
                return cframe;
        }

        /// <summary>
        /// Same test as `CheckHeadType`, but applied to the head of RightType. It is reached from
        /// `ifmethod` label 960.
        /// </summary>
        public Flowable
        CheckTailType(
                Environment
                        env,
                Globals
                        globals
        ) {
            Sexp
                    head =
                    env.lookupVariable(
                            SymbolCatalog.RightTypeSymbol
                    ).
                    getHead();
            Flowable
                    res =
                            null;
            if ((res =
                    MatchTailIsType(
                            head,
                            PairFrame.nil,
                            env,
                            globals
                    )) != KStream.theEmptyStream) return
                    Globals.TRUE;
            else
            {
                res =
                        PairFrame.nil;
                return
                        Globals.FALSE;
            }
        }

        /// <summary>
        /// Same VjNumeric type test as `MatchHeadIsType`, kept for the tail side. It returns the
        /// given frame on success and the empty stream on failure.
        /// </summary>
        public Flowable
        MatchTailIsType(
                Sexp
                        expr,
                Frame
                        cframe,
                Environment
                        env,
                Globals
                        globals
        ) {
            if (!AMHelper.isType(
                    SymbolCatalog.VjNumericTypeSymbol,
                    expr,
                    env,
                    globals
            ))
                return
                        KStream.theEmptyStream;
            else
                return cframe;
        }

        /// <summary>
        /// Body for `apply` case 2. It sends the GetExpType message to the LeftSide value with an
        /// empty argument list and returns that call's result directly.
        /// </summary>
        public Flowable
        ApplyPrimaryOperation(
                Environment
                        env,
                Globals
                        globals
        ) {
            return
                    MUtils.the_sexecuting(
                            SymbolCatalog.GetExpTypeSymbol,
                            env.lookupVariable(
                                    SymbolCatalog.LeftSideSymbol
                            )
                    ).
                    apply(
                            Compound.nil,
                            null,
                            globals
                    );
        }

        /// <summary>
        /// Pattern used by `apply` case 1. It accepts exactly one argument, and only when
        /// `AMHelper.isType` accepts it as the Scope type. On success it binds Sco to it, so (s)
        /// with s a scope gives {Sco = s}.
        /// </summary>
        public Flowable
        MatchSingleType(
                Compound
                        exp,
                Environment
                        env,
                Globals
                        globals
        ) {
            Frame
                    cframe =
                            PairFrame.nil;
            if (exp !=
                Compound.nil && exp.cdr == Compound.nil)
            {
                // A single argument that fails the Scope test returns the empty stream at once,
                // the same result as a wrong-length list. `apply` therefore treats both cases the
                // same way.
                if (AMHelper.isType(
                        SymbolCatalog.ScopeSymbol,
                        exp.car,
                        env,
                        globals
                ))
                    cframe =
                            cframe.addBinding(
                                    new Binding(
                                            SymbolCatalog.ScoSymbol,
                                            exp.car
                                    )
                            );
                else
                    return KStream.theEmptyStream;
                return cframe;
            } else return
                    KStream.theEmptyStream;
        }

        /// <summary>
        /// Body for `apply` case 1. It computes ToTypeStar of each side within the Sco scope and
        /// defines Op1Type, TmpOp1Type, Op2Type and TmpOp2Type in that order. Each Tmp step reads
        /// the Op variable defined just before it, so the order cannot be changed.
        /// </summary>
        public Flowable
        BuildCompiledClause(
                Environment
                        env,
                Globals
                        globals
        ) {
            ((Sexp) env.defineVariable(
                    SymbolCatalog.Op1TypeSymbol,
                    env.lookupVariable(
                            SymbolCatalog.ToTypeStarSymbol
                    ).
                    apply(
                            env.lookupVariable(
                                    SymbolCatalog.LeftSideSymbol
                            ).
                            crossCons(
                                    env.lookupVariable(
                                            SymbolCatalog.ScoSymbol
                                    ).
                                    crossCons(
                                            Compound.nil
                                    )
                            ),
                            null,
                            globals
                    )
            )).forceAllSolutions();
            ((Sexp) env.defineVariable(
                    SymbolCatalog.TmpOp1TypeSymbol,
                    BuildAlternativeClause(
                            env,
                            globals
                    )
            )).forceAllSolutions();
            ((Sexp) env.defineVariable(
                    SymbolCatalog.Op2TypeSymbol,
                    env.lookupVariable(
                            SymbolCatalog.ToTypeStarSymbol
                    ).
                    apply(
                            env.lookupVariable(
                                    SymbolCatalog.RightSideSymbol
                            ).
                            crossCons(
                                    env.lookupVariable(
                                            SymbolCatalog.ScoSymbol
                                    ).
                                    crossCons(
                                            Compound.nil
                                    )
                            ),
                            null,
                            globals
                    )
            )).forceAllSolutions();
            ((Sexp) env.defineVariable(
                    SymbolCatalog.TmpOp2TypeSymbol,
                    ResolveEnvironmentBranch(
                            env,
                            globals
                    )
            )).forceAllSolutions();
            // MyType is set, not defined, to the result of calling DoubleKeyword with no
            // arguments. The Deref step below and the return value both read it.
            env.setVariable(
                    SymbolCatalog.MyTypeSymbol,
                    env.lookupVariable(
                            SymbolCatalog.DoubleKeywordSymbol
                    ).
                    apply(
                            Compound.nil,
                            null,
                            globals
                    )
            ).forceAllSolutions();
            // Sends Joint to Op1Type with the dereferenced MyType as its one argument, so the left
            // operand's computed type takes part with the Double type before the updates below.
            MUtils.the_sexecuting(
                    SymbolCatalog.JointSymbol,
                    env.lookupVariable(
                            SymbolCatalog.Op1TypeSymbol
                    )
            ).
            apply(
                    MUtils.the_sexecuting(
                            SymbolCatalog.DerefSymbol,
                            env.lookupVariable(
                                    SymbolCatalog.MyTypeSymbol
                            )
                    ).
                    apply(
                            Compound.nil,
                            null,
                            globals
                    ).
                    crossCons(
                            Compound.nil
                    ),
                    null,
                    globals
            ).forceAllSolutions();
            // UpdateOper receives the four-element list (Sco, LeftSide, Op1Type, IntegerKeyword())
            // and records the left operand's type in the scope.
            env.lookupVariable(
                    SymbolCatalog.UpdateOperSymbol
            ).
            apply(
                    env.lookupVariable(
                            SymbolCatalog.ScoSymbol
                    ).
                    crossCons(
                            env.lookupVariable(
                                    SymbolCatalog.LeftSideSymbol
                            ).
                            crossCons(
                                    env.lookupVariable(
                                            SymbolCatalog.Op1TypeSymbol
                                    ).
                                    crossCons(
                                            env.lookupVariable(
                                                    SymbolCatalog.IntegerKeywordSymbol
                                            ).
                                            apply(
                                                    Compound.nil,
                                                    null,
                                                    globals
                                            ).
                                            crossCons(
                                                    Compound.nil
                                            )
                                    )
                            )
                    ),
                    null,
                    globals
            ).forceAllSolutions();
            // Same update for the right operand, using RightSide and Op2Type. The fourth argument
            // is again the IntegerKeyword() value.
            env.lookupVariable(
                    SymbolCatalog.UpdateOperSymbol
            ).
            apply(
                    env.lookupVariable(
                            SymbolCatalog.ScoSymbol
                    ).
                    crossCons(
                            env.lookupVariable(
                                    SymbolCatalog.RightSideSymbol
                            ).
                            crossCons(
                                    env.lookupVariable(
                                            SymbolCatalog.Op2TypeSymbol
                                    ).
                                    crossCons(
                                            env.lookupVariable(
                                                    SymbolCatalog.IntegerKeywordSymbol
                                            ).
                                            apply(
                                                    Compound.nil,
                                                    null,
                                                    globals
                                            ).
                                            crossCons(
                                                    Compound.nil
                                            )
                                    )
                            )
                    ),
                    null,
                    globals
            ).forceAllSolutions();
            // The method's result is the MyType value set above. The Tmp variables are only
            // defined, never returned.
            return
                    env.lookupVariable(
                            SymbolCatalog.MyTypeSymbol
                    );
        }

        /// <summary>
        /// Splits the head of Op1Type. If it is an Arrow functor with exactly two arguments, it
        /// binds X and Y and returns the second argument. Otherwise it binds Z to the whole head
        /// and returns that head.
        /// </summary>
        public Flowable
        BuildAlternativeClause(
                Environment
                        env,
                Globals
                        globals
        ) {
            Sexp
                    head =
                    env.lookupVariable(
                            SymbolCatalog.Op1TypeSymbol
                    ).
                    getHead();
            Flowable
                    res =
                            null;
            Frame
                    cframe =
                            PairFrame.nil;
            // Matching starts from an empty frame. Any frame the match returns is taken apart
            // through `getHead` and adjoined below.
            if ((res =
                    MatchFunctorArguments(
                            head,
                            cframe,
                            env,
                            globals
                    )) != KStream.theEmptyStream)
            {
                // The adjoined environment is assigned to the local `env` only. The Y lookup below
                // sees the new binding, and the caller's reference is left as it was.
                env =
                        env.adjoin(
                                (Frame) res.getHead()
                        );
                return
                        env.lookupVariable(
                                SymbolCatalog.YSymbol
                        );
            } else if ((res =
                    BindAlternativeExpression(
                            head,
                            PairFrame.nil,
                            env,
                            globals
                    )) != KStream.theEmptyStream)
            {
                // Fallback branch: Z is bound to the unsplit head, so the returned value is the
                // head itself.
                env =
                        env.adjoin(
                                (Frame) res.getHead()
                        );
                return
                        env.lookupVariable(
                                SymbolCatalog.ZSymbol
                        );
            } else return
                    Globals.FALSE;
        }

        /// <summary>
        /// Same logic as `BuildAlternativeClause`, applied to the head of Op2Type. It returns the
        /// second argument of an Arrow pair, or otherwise the head itself.
        /// </summary>
        public Flowable
        ResolveEnvironmentBranch(
                Environment
                        env,
                Globals
                        globals
        ) {
            Sexp
                    head =
                    env.lookupVariable(
                            SymbolCatalog.Op2TypeSymbol
                    ).
                    getHead();
            Flowable
                    res =
                            null;
            Frame
                    cframe =
                            PairFrame.nil;
            if ((res =
                    MatchWfeFunctor(
                            head,
                            cframe,
                            env,
                            globals
                    )) != KStream.theEmptyStream)
            {
                env =
                        env.adjoin(
                                (Frame) res.getHead()
                        );
                return
                        env.lookupVariable(
                                SymbolCatalog.YSymbol
                        );
            } else if ((res =
                    BindExpression(
                            head,
                            PairFrame.nil,
                            env,
                            globals
                    )) != KStream.theEmptyStream)
            {
                env =
                        env.adjoin(
                                (Frame) res.getHead()
                        );
                return
                        env.lookupVariable(
                                SymbolCatalog.ZSymbol
                        );
            } else return
                    Globals.FALSE;
        }

        /// <summary>
        /// Binds Z to the given expression without checking it, so the returned frame always holds
        /// exactly that one new binding.
        /// </summary>
        public Flowable
        BindExpression(
                Sexp
                        expr,
                Frame
                        cframe,
                Environment
                        env,
                Globals
                        globals
        ) {
            cframe =
                    cframe.addBinding(
                            new Binding(
                                    SymbolCatalog.ZSymbol,
                                    expr
                            )
                    );
            return cframe;
        }

        /// <summary>
        /// Uses `WfeHelper.wfeFunctorCheckExpression` with the Arrow operator symbol. A null result
        /// means no match. Otherwise the result is cast to `Compound`, and its cdr, the part after
        /// the functor, must hold exactly two arguments.
        /// </summary>
        public Flowable
        MatchWfeFunctor(
                Sexp
                        exp,
                Frame
                        cframe,
                Environment
                        env,
                Globals
                        globals
        ) {
            // The assignment replaces `exp` with the checked expression, so the cast and the cdr
            // apply to what the helper returned, not to the original head.
            if ((exp =
                    WfeHelper.wfeFunctorCheckExpression(
                            exp,
                            SymbolCatalog.ArrowOperatorSymbol
                    )) != null) return MatchTwoArguments(
                    ((Compound) exp).cdr,
                    cframe,
                    env,
                    globals
            );
            else return
                    KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds X to the first and Y to the second of exactly two elements. For (p q) it gives {X
        /// = p, Y = q}. Any other length returns the empty stream and adds no bindings.
        /// </summary>
        public Flowable
        MatchTwoArguments(
                Compound
                        exp,
                Frame
                        cframe,
                Environment
                        env,
                Globals
                        globals
        ) {
            // The length is checked before any car or cdr is taken, so a shorter list can never be
            // walked past its end.
            if (exp.Length() ==
                2)
            {
                cframe =
                        cframe.addBinding(
                                new Binding(
                                        SymbolCatalog.XSymbol,
                                        exp.car
                                )
                        );
                exp =
                        exp.cdr;
                cframe =
                        cframe.addBinding(
                                new Binding(
                                        SymbolCatalog.YSymbol,
                                        exp.car
                                )
                        );
                exp =
                        exp.cdr;
                return cframe;
            } else return
                    KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds Z to the given expression with no test, the same as `BindExpression`. It is the
        /// fallback used by `BuildAlternativeClause`.
        /// </summary>
        public Flowable
        BindAlternativeExpression(
                Sexp
                        expr,
                Frame
                        cframe,
                Environment
                        env,
                Globals
                        globals
        ) {
            cframe =
                    cframe.addBinding(
                            new Binding(
                                    SymbolCatalog.ZSymbol,
                                    expr
                            )
                    );
            return cframe;
        }

        /// <summary>
        /// Arrow functor match for the Op1Type side. It works like `MatchWfeFunctor`, delegating
        /// the two-argument split to `MatchPairArguments`.
        /// </summary>
        public Flowable
        MatchFunctorArguments(
                Sexp
                        exp,
                Frame
                        cframe,
                Environment
                        env,
                Globals
                        globals
        ) {
            if ((exp =
                    WfeHelper.wfeFunctorCheckExpression(
                            exp,
                            SymbolCatalog.ArrowOperatorSymbol
                    )) != null) return
                    MatchPairArguments(
                            ((Compound) exp).cdr,
                            cframe,
                            env,
                            globals
                    );
            else return
                    KStream.theEmptyStream;
        }

        /// <summary>
        /// Same two-element split as `MatchTwoArguments`, binding X and Y. It returns the empty
        /// stream for any other length.
        /// </summary>
        public Flowable
        MatchPairArguments(
                Compound
                        exp,
                Frame
                        cframe,
                Environment
                        env,
                Globals
                        globals
        ) {
            if (exp.Length() ==
                2)
            {
                cframe =
                        cframe.addBinding(
                                new Binding(
                                        SymbolCatalog.XSymbol,
                                        exp.car
                                )
                        );
                exp =
                        exp.cdr;
                cframe =
                        cframe.addBinding(
                                new Binding(
                                        SymbolCatalog.YSymbol,
                                        exp.car
                                )
                        );
                exp =
                        exp.cdr;
                return cframe;
            } else return
                    KStream.theEmptyStream;
        }

        /// <summary>
        /// Pattern used by `apply` case 0. It needs exactly four elements and binds them in order
        /// to Sco, Oper, OpType and AddType. For example, (s o t a) gives {Sco = s, Oper = o,
        /// OpType = t, AddType = a}.
        /// </summary>
        public Flowable
        MatchFourArguments(
                Compound
                        exp,
                Environment
                        env,
                Globals
                        globals
        ) {
            Frame
                    cframe =
                            PairFrame.nil;
            // Lists of any length other than four fail before anything is bound. A three-element
            // list therefore returns the empty stream, not a partial frame.
            if (exp.Length() ==
                4)
            {
                cframe =
                        cframe.addBinding(
                                new Binding(
                                        SymbolCatalog.ScoSymbol,
                                        exp.car
                                )
                        );
                exp =
                        exp.cdr;
                cframe =
                        cframe.addBinding(
                                new Binding(
                                        SymbolCatalog.OperSymbol,
                                        exp.car
                                )
                        );
                exp =
                        exp.cdr;
                cframe =
                        cframe.addBinding(
                                new Binding(
                                        SymbolCatalog.OpTypeSymbol,
                                        exp.car
                                )
                        );
                exp =
                        exp.cdr;
                cframe =
                        cframe.addBinding(
                                new Binding(
                                        SymbolCatalog.AddTypeSymbol,
                                        exp.car
                                )
                        );
                exp =
                        exp.cdr;
                return cframe;
            } else return
                    KStream.theEmptyStream;
        }

        /// <summary>
        /// Body for `apply` case 0. The head test on Oper feeds the 951/952 step, which yields TRUE
        /// or FALSE. The 953/954 step then either yields TRUE or sends Joint to OpType with
        /// AddType.
        /// </summary>
        public Flowable
        ExecuteClauseChain(
                Environment
                        env,
                Globals
                        globals
        ) {
            // `ifmethod` resolves the labels against this closure, so the branch code runs with
            // the environment that already holds Sco, Oper, OpType and AddType.
            return CheckSecondaryHead(env, globals).
                    flatmap(
                            new
                                    ifinternalfunction(
                                    952,
                                    951,
                                    this,
                                    env,
                                    globals
                            )
                    ).flatmap(
                    new
                            ifinternalfunction(
                            954,
                            953,
                            this,
                            env,
                            globals
                    )
            );
        }

        /// <summary>
        /// Reads the head of the Oper value and returns TRUE when `MatchSecondaryIsType` accepts
        /// it, and FALSE otherwise.
        /// </summary>
        public Flowable
        CheckSecondaryHead(
                Environment
                        env,
                Globals
                        globals
        ) {
            Sexp
                    head =
                    env.lookupVariable(
                            SymbolCatalog.OperSymbol
                    ).
                    getHead();
            Flowable
                    res =
                            null;
            if ((res =
                    MatchSecondaryIsType(
                            head,
                            PairFrame.nil,
                            env,
                            globals
                    )) != KStream.theEmptyStream) return
                    Globals.TRUE;
            else
            {
                res =
                        PairFrame.nil;
                return
                        Globals.FALSE;
            }
        }

        /// <summary>
        /// Succeeds, returning the given frame, only when `AMHelper.isType` accepts `expr` as the
        /// TLiteral type. On failure it returns the empty stream.
        /// </summary>
        public Flowable
        MatchSecondaryIsType(
                Sexp
                        expr,
                Frame
                        cframe,
                Environment
                        env,
                Globals
                        globals
        ) {
            if (!AMHelper.isType(
                    SymbolCatalog.TLiteralSymbol,
                    expr,
                    env,
                    globals
            ))
                return
                        KStream.theEmptyStream;
            else
                return cframe;
        }

        /// <summary>
        /// Entry point when this closure is called. The `closureid` picks a pattern, and a
        /// successful match adjoins the pattern's frame to the captured environment before running
        /// the body. `res` holds the match result and `fres` the final result.
        /// </summary>
        public override Flowable
        apply(
                Compound
                        args,
                Flowable
                        exp,
                Globals
                        globals
        ) {
            Flowable
                    fres =
                            null;
            Flowable
                    res =
                            null;
            // A `closureid` outside 0 to 3 runs no case, so `res` stays null rather than becoming
            // the empty stream. The fallback below is skipped, and null is returned.
            switch (closureid) {
                // One-argument call: bind Tl, then run `EvaluateClauseBody`. The body runs only
                // when the match did not return the empty stream.
                case 3:
                    res =
                            MatchSingleArgument(
                                    args,
                                    env,
                                    globals
                            );
                    // `getHead` on the match result supplies the frame to adjoin. The body
                    // therefore sees the pattern's bindings on top of the captured environment.
                    if (res !=
                        KStream.theEmptyStream) fres =
                            EvaluateClauseBody(
                                    env.adjoin(
                                            (Frame) res.getHead()
                                    ),
                                    globals
                            );
                    break;
                // Zero-argument call. Any non-empty argument list marks the match as failed, so
                // the fallback below handles it.
                case 2:
                    if (args ==
                        Compound.nil)
                    {
                        // An empty frame is used, so `ApplyPrimaryOperation` runs on the captured
                        // environment with nothing new bound.
                        res =
                                PairFrame.nil;
                        fres =
                                ApplyPrimaryOperation(
                                        env.adjoin(
                                                (Frame) res.getHead()
                                        ),
                                        globals
                                );
                    } else res =
                            KStream.theEmptyStream;
                    break;
                // One scope argument: bind Sco, then run `BuildCompiledClause`, whose result is
                // the MyType value.
                case 1:
                    res =
                            MatchSingleType(
                                    args,
                                    env,
                                    globals
                            );
                    if (res !=
                        KStream.theEmptyStream) fres =
                            BuildCompiledClause(
                                    env.adjoin(
                                            (Frame) res.getHead()
                                    ),
                                    globals
                            );
                    break;
                // Four arguments: bind Sco, Oper, OpType and AddType, then run
                // `ExecuteClauseChain`.
                case 0:
                    res =
                            MatchFourArguments(
                                    args,
                                    env,
                                    globals
                            );
                    if (res !=
                        KStream.theEmptyStream) fres =
                            ExecuteClauseChain(
                                    env.adjoin(
                                            (Frame) res.getHead()
                                    ),
                                    globals
                            );
                    break;
            }
            // Runs only when the chosen pattern did not match. The result then depends on `exp`,
            // not on the arguments.
            if (res ==
                KStream.theEmptyStream)
            {
                // A CallX operator expression gives the empty stream. Any other symbol atom is
                // returned unchanged. Any other kind of expression raises
                // `OutOfTheLanguageException` carrying `exp`.
                if (exp ==
                    SymbolCatalog.CallXOperatorSymbol) fres =
                        KStream.theEmptyStream;
                else if (exp is SymbolAtom) fres =
                        exp;
                else throw new
                        OutOfTheLanguageException(
                        exp
                );
            }
            // On a successful match this is the body's result. On a failed match it is the
            // fallback's result.
            return fres;
        }
        /// <summary>
        /// Selects the `apply` case. The constructor sets it, and only values 0 to 3 have a case.
        /// </summary>
        private int
                closureid =
                0;

        /// <summary>
        /// Stores `cid` as the case selector and passes `env` to the base class as the environment
        /// that every body looks up its symbols in.
        /// </summary>
        public
        PatternClosure(
                int
                        cid,
                Environment
                        env,
                Globals
                        globals
        ) : base(env) => closureid =
                cid;
    }
}
