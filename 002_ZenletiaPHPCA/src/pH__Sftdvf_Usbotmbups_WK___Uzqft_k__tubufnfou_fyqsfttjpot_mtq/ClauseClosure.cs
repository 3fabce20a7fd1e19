/*
 * Implements four closures selected by the id given at construction. apply matches the argument
 * list against the arity pattern for that id, adjoins the matched frame to the captured
 * environment, and runs the corresponding body. Ids 3 and 0 run chains of type tests whose
 * branches are resolved through ifmethod by the numeric labels handed to ifinternalfunction. Id 1
 * derives operand types within a scope and combines them with TyperHighestNumericType. Id 2 calls
 * GetExpType on LeftSide. The bodies pass values through environment variables, each forced with
 * forceAllSolutions before a later step reads it.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;

using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.meta;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.patterns;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
    [System.SerializableAttribute()]
    public class ClauseClosure : ClosureAtom {
        /// <summary>
        /// Branch bodies for the ifinternalfunction steps built in RunSetupPhase (labels 935–938)
        /// and RunSecondaryRules (labels 931–934); each label maps to one branch, and an unknown
        /// label returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals) {
            Flowable ret = null;
            switch (label) {
                case 937:
                    // Applies Arrow to one argument, Assign(LeftSide, Minus(LeftSide, RightSide)),
                    // with every operator looked up in env; the innermost Minus is applied first
                    // and its result becomes Assign's second argument.
                    ret = env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.AssignOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.MinusOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
                    break;
                case 938:
                    // Applies PercentMinusAssign to two arguments: Arrow applied to LeftSide, and
                    // ForceType applied to LeftTypeDashed and RightSide. LeftTypeDashed is defined
                    // by RunSetupPhase, so this branch depends on that setup having run first.
                    ret = env.lookupVariable(SymbolCatalog.PercentMinusAssignSymbol).apply(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolCatalog.ForceTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
                    break;
                case 935:
                    ret = Globals.FALSE;
                    break;
                case 936:
                    // Label 936 goes on to the right-type test, while its partner 935 yields
                    // FALSE, so the pair combines the left and right type checks.
                    ret = CheckTailIsType(env, globals);
                    break;
                case 933:
                    ret = Globals.TRUE;
                    break;
                case 934:
                    // Calls the JointSymbol method on the OpType value through the_sexecuting,
                    // with AddType as its single argument.
                    ret = MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.OpTypeSymbol)).apply(env.lookupVariable(SymbolCatalog.AddTypeSymbol).crossCons(Compound.nil), null, globals);
                    break;
                case 931:
                    // RunSecondaryRules passes this pair as (932, 931), so the first label gives
                    // FALSE and the second gives TRUE. This is the reverse of the (936, 935) pair,
                    // where the first label continues.
                    ret = Globals.TRUE;
                    break;
                case 932:
                    ret = Globals.FALSE;
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Arity matcher for closure 3. It accepts exactly one argument; nil or a longer list
        /// yields theEmptyStream. The result is a frame that binds TlSymbol to that argument, and
        /// the frame itself stands as the single solution that apply compares against
        /// theEmptyStream.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                cframe = cframe.addBinding(new Binding(SymbolCatalog.TlSymbol, exp.car));
                return cframe;
            } else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 3. Both types are computed and forced before any test, because
        /// CheckHeadIsType reads LeftTypeDashed, CheckTailIsType reads RightType, and label 938
        /// reads LeftTypeDashed again.
        /// </summary>
        public Flowable RunSetupPhase(Environment env, Globals globals) {
            env.defineVariable(SymbolCatalog.LeftTypeDashedSymbol, env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            env.defineVariable(SymbolCatalog.RightTypeSymbol, env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            // Three steps chained with flatmap: the left-type test, then the 936/935 branch, then
            // the 938/937 branch, each consuming the previous step's result.
            return CheckHeadIsType(env, globals).flatmap(new ifinternalfunction(936, 935, this, env, globals)).flatmap(new ifinternalfunction(938, 937, this, env, globals));
        }
        /// <summary>
        /// Tests whether the first solution of LeftTypeDashed is a VjNumericType and returns
        /// Globals.TRUE or Globals.FALSE rather than frames; later solutions are ignored.
        /// </summary>
        public Flowable CheckHeadIsType(Environment env, Globals globals) {
            Sexp expr = env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).getHead();
            Flowable solutions = null;
            Frame cframe = PairFrame.nil;
            if ((solutions = MatchHeadType(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else {
                solutions = PairFrame.nil;
                return Globals.FALSE;
            }
        }
        /// <summary>
        /// A type pattern with no variables: a match returns the incoming frame unchanged, and a
        /// mismatch returns theEmptyStream.
        /// </summary>
        public Flowable MatchHeadType(Sexp expr, Frame cframe, Environment env, Globals globals) {
            if (!AMHelper.isType(SymbolCatalog.VjNumericTypeSymbol, expr, env, globals)) return KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// Same test as CheckHeadIsType, applied to the head of RightType.
        /// </summary>
        public Flowable CheckTailIsType(Environment env, Globals globals) {
            Sexp expr = env.lookupVariable(SymbolCatalog.RightTypeSymbol).getHead();
            Flowable solutions = null;
            Frame cframe = PairFrame.nil;
            if ((solutions = MatchTailType(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else {
                solutions = PairFrame.nil;
                return Globals.FALSE;
            }
        }
        public Flowable MatchTailType(Sexp expr, Frame cframe, Environment env, Globals globals) {
            if (!AMHelper.isType(SymbolCatalog.VjNumericTypeSymbol, expr, env, globals)) return KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// Body of closure 2: invokes GetExpType on the LeftSide value with an empty argument list.
        /// </summary>
        public Flowable ApplyEmptyCall(Environment env, Globals globals) => MUtils.the_sexecuting(SymbolCatalog.GetExpTypeSymbol, env.lookupVariable(SymbolCatalog.LeftSideSymbol)).apply(Compound.nil, null, globals);
        /// <summary>
        /// Arity matcher for closure 1. It needs exactly one argument that also passes
        /// AMHelper.isType against ScopeSymbol, and binds it as ScoSymbol; any other shape or type
        /// yields theEmptyStream.
        /// </summary>
        public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                if (AMHelper.isType(SymbolCatalog.ScopeSymbol, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol, exp.car)); else return KStream.theEmptyStream;
                return cframe;
            } else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 1. ResolveSecondBranch reads Op1Type and ResolveFirstBranch reads
        /// Op2Type, so each must run after its ToTypeStar definition. MyType must be set before the
        /// deref and both UpdateOper calls. setVariable, unlike defineVariable, updates a MyType
        /// binding that is already visible from env.
        /// </summary>
        public Flowable BuildRuleBody(Environment env, Globals globals) {
            env.defineVariable(SymbolCatalog.Op1TypeSymbol, env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            env.defineVariable(SymbolCatalog.TmpOp1TypeSymbol, ResolveSecondBranch(env, globals)).forceAllSolutions();
            env.defineVariable(SymbolCatalog.Op2TypeSymbol, env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            env.defineVariable(SymbolCatalog.TmpOp2TypeSymbol, ResolveFirstBranch(env, globals)).forceAllSolutions();
            // Combines the unwrapped operand types. For example, if Op1Type's head is an
            // ArrowOperatorSymbol term over A and B and Op2Type's head is C, the call receives B
            // and C.
            env.setVariable(SymbolCatalog.MyTypeSymbol, env.lookupVariable(SymbolCatalog.TyperHighestNumericTypeSymbol).apply(env.lookupVariable(SymbolCatalog.TmpOp1TypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.TmpOp2TypeSymbol).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            // Joins Op1Type with the dereferenced MyType; the call is forced for its effect and
            // its result is discarded.
            MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.Op1TypeSymbol)).apply(MUtils.the_sexecuting(SymbolCatalog.DerefSymbol, env.lookupVariable(SymbolCatalog.MyTypeSymbol)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // Records the left operand and its type in the scope Sco, passing as fourth argument
            // the result of calling IntegerKeyword with no arguments; the next line does the same
            // for the right operand.
            env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.Op1TypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();
            env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.Op2TypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();
            // Returns the MyType binding stored by setVariable above.
            return env.lookupVariable(SymbolCatalog.MyTypeSymbol);
        }
        /// <summary>
        /// Unwraps the first solution of Op2Type. An ArrowOperatorSymbol term with exactly two
        /// arguments gives its second argument (Y). Any other head, including such a term with a
        /// different argument count, is bound to Z and returned as it is. The adjoined env is
        /// local, so X, Y and Z do not reach the caller.
        /// </summary>
        public Flowable ResolveFirstBranch(Environment env, Globals globals) {
            Sexp expr = env.lookupVariable(SymbolCatalog.Op2TypeSymbol).getHead();
            Flowable solutions = null;
            Frame cframe = PairFrame.nil;
            if ((solutions = UnwrapFunctorPair(expr, cframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(solutions.getHead() as Frame);
                return env.lookupVariable(SymbolCatalog.YSymbol);
            } else if ((solutions = BindResultSymbol(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(solutions.getHead() as Frame);
                return env.lookupVariable(SymbolCatalog.ZSymbol);
            } else return Globals.FALSE;
        }
        /// <summary>
        /// Catch-all pattern: binds the whole expression to Z and does not fail.
        /// </summary>
        public Flowable BindResultSymbol(Sexp expr, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolCatalog.ZSymbol, expr));
            return cframe;
        }
        /// <summary>
        /// Matches only when wfeFunctorCheckExpression reports ArrowOperatorSymbol as the functor;
        /// the term's argument list (cdr) then goes to BindPairArguments.
        /// </summary>
        public Flowable UnwrapFunctorPair(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolCatalog.ArrowOperatorSymbol)) != null) return BindPairArguments(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds the first of exactly two arguments to X and the second to Y; a list of any other
        /// length yields theEmptyStream.
        /// </summary>
        public Flowable BindPairArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp.Length() == 2) {
                cframe = cframe.addBinding(new Binding(SymbolCatalog.XSymbol, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolCatalog.YSymbol, exp.car));
                exp = exp.cdr;
                return cframe;
            } else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Same unwrapping as ResolveFirstBranch, applied to Op1Type; its result becomes
        /// TmpOp1Type.
        /// </summary>
        public Flowable ResolveSecondBranch(Environment env, Globals globals) {
            Sexp expr = env.lookupVariable(SymbolCatalog.Op1TypeSymbol).getHead();
            Flowable solutions = null;
            Frame cframe = PairFrame.nil;
            if ((solutions = UnwrapFunctorPairAlt(expr, cframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(solutions.getHead() as Frame);
                return env.lookupVariable(SymbolCatalog.YSymbol);
            } else if ((solutions = BindFallbackResult(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(solutions.getHead() as Frame);
                return env.lookupVariable(SymbolCatalog.ZSymbol);
            } else return Globals.FALSE;
        }
        public Flowable BindFallbackResult(Sexp expr, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolCatalog.ZSymbol, expr));
            return cframe;
        }
        public Flowable UnwrapFunctorPairAlt(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolCatalog.ArrowOperatorSymbol)) != null) return BindPairArgumentsAlt(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
        }
        public Flowable BindPairArgumentsAlt(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp.Length() == 2) {
                cframe = cframe.addBinding(new Binding(SymbolCatalog.XSymbol, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolCatalog.YSymbol, exp.car));
                exp = exp.cdr;
                return cframe;
            } else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Arity matcher for closure 0. A four-element list binds, in order, Sco, Oper, OpType and
        /// AddType; for (s o t a) the frame maps Sco to s, Oper to o, OpType to t and AddType to a.
        /// Any other length yields theEmptyStream.
        /// </summary>
        public Flowable BindFourArguments(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (exp.Length() == 4) {
                cframe = cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolCatalog.OperSymbol, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolCatalog.OpTypeSymbol, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolCatalog.AddTypeSymbol, exp.car));
                exp = exp.cdr;
                return cframe;
            } else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 0. It tests whether Oper's head is a TLiteral type, passes that result
        /// through the (932, 931) branch, then through (934, 933), where 934 joins OpType with
        /// AddType and 933 yields TRUE.
        /// </summary>
        public Flowable RunSecondaryRules(Environment env, Globals globals) => CheckSecondaryHead(env, globals).flatmap(new ifinternalfunction(932, 931, this, env, globals)).flatmap(new ifinternalfunction(934, 933, this, env, globals));
        public Flowable CheckSecondaryHead(Environment env, Globals globals) {
            Sexp expr = env.lookupVariable(SymbolCatalog.OperSymbol).getHead();
            Flowable solutions = null;
            Frame cframe = PairFrame.nil;
            if ((solutions = MatchSecondaryType(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else {
                solutions = PairFrame.nil;
                return Globals.FALSE;
            }
        }
        public Flowable MatchSecondaryType(Sexp expr, Frame cframe, Environment env, Globals globals) {
            if (!AMHelper.isType(SymbolCatalog.TLiteralSymbol, expr, env, globals)) return KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// Selects which of the four bodies apply runs; it is set once by the constructor.
        /// </summary>
        int closureid = 0;
        public ClauseClosure(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
        /// <summary>
        /// Each case first matches args and runs its body, in env extended by the matched frame,
        /// only when the match succeeded. An id outside 0–3 leaves solutions and ret null, so null
        /// is returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable ret = null;
            Flowable solutions = null;
            switch (closureid) {
                case 3:
                    solutions = BindSingleArgument(args, env, globals);
                    if (solutions != KStream.theEmptyStream) ret = RunSetupPhase(env.adjoin(solutions.getHead() as Frame), globals);
                    break;
                case 2:
                    if (args == Compound.nil) {
                        // No arguments means no bindings, so an empty frame serves as the sole
                        // solution.
                        solutions = PairFrame.nil;
                        ret = ApplyEmptyCall(env.adjoin(solutions.getHead() as Frame), globals);
                    } else solutions = KStream.theEmptyStream;
                    break;
                case 1:
                    solutions = BindTypedArgument(args, env, globals);
                    if (solutions != KStream.theEmptyStream) ret = BuildRuleBody(env.adjoin(solutions.getHead() as Frame), globals);
                    break;
                case 0:
                    solutions = BindFourArguments(args, env, globals);
                    if (solutions != KStream.theEmptyStream) ret = RunSecondaryRules(env.adjoin(solutions.getHead() as Frame), globals);
                    break;
            }
            // Handles a failed match. If exp is CallXOperatorSymbol the call yields no solutions;
            // any other symbol atom is returned unchanged; anything else raises
            // OutOfTheLanguageException with exp.
            if (solutions == KStream.theEmptyStream) if (exp == SymbolCatalog.CallXOperatorSymbol) ret = KStream.theEmptyStream; else if (exp is SymbolAtom) ret = exp; else throw new OutOfTheLanguageException(exp);
            return ret;
        }
    }
}
