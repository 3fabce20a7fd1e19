/*
 * Defines two binary-operator node types, each a TypeConstructor paired with a ClosureAtom
 * subclass that carries its member procedures. ListRuleConstructor is built on DollarAnd; its text
 * joins both operands around the LogicalAndOp token and its TypeKeyword is set from DollarBoolean.
 * TypeCheckConstructor is built on DollarUnsignedShiftRight; its type comes from DollarInteger,
 * and its translation for a CSharp target is a call to a support class method. Each constructor's
 * match binds two operands as LeftSide and RightSide, and execbody defines closures in the node
 * environment that read those bindings. Each closure's apply picks a body by closureid and shares
 * one fallback for arguments that fail to match.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    /// <summary>
    /// Holds the four member procedures that ListRuleConstructor installs. closureid (0 to 3) picks
    /// which one apply runs, and ifmethod serves the two branches of the conditional built in
    /// FlatMapOverArgument.
    /// </summary>
    [System.Serializable]
    public class ListRuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Runs one branch of the conditional from FlatMapOverArgument. Label 681 returns the
        /// current TypeKeyword value. Label 682 calls CalcType with no arguments and stores the
        /// result in TypeKeyword. Any other label yields null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                case 681:
                    result = env.lookupVariable(KnownSymbols.TypeKeyword);
                    break;
                case 682:
                    result = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Builds the operator's text by passing a four-element list to StringAppend: TostringStar
        /// of LeftSide, the LogicalAndOp token, TostringStar of RightSide, then the SpaceText
        /// token. For operands x and y the list is (text of x, LogicalAndOp, text of y, SpaceText).
        /// Both operands come from the frame bound by ListRuleConstructor.match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandPairRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.lookupVariable(KnownSymbols.StringAppend).apply(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.LogicalAndOp).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.SpaceText).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals); }

        /// <summary>
        /// Returns the value in TSelf. InstallStepRules starts it at nil and StoreSingleArgument
        /// overwrites it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadResultVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.lookupVariable(KnownSymbols.TSelf); }

        /// <summary>
        /// Accepts exactly one argument. For (a) it returns a frame binding Me to a. For an empty
        /// list, or for two or more arguments, it returns theEmptyStream, which apply treats as a
        /// failed match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Me, exp.car));
                return frame;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Copies the argument that MatchSingleArgument bound to Me into TSelf. InstallFinishRules
        /// reaches this through Myself to record Self.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreSingleArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me)); }

        /// <summary>
        /// Tests TypeKeyword with NullQuestion and flat-maps each result through an
        /// ifinternalfunction that carries labels 682 and 681. The branch work is therefore done by
        /// ifmethod on this same closure, using this environment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapOverArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(682, 681, this, env, globals)); }

        /// <summary>
        /// Selects the body that apply runs. It is set once, by the constructor.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// The environment is passed to the base closure, where apply reads it as env. cid must be
        /// 0 to 3: with any other value no switch case runs, and apply returns null.
        /// </summary>
        public ListRuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Ids 0, 2 and 3 take no arguments and run their body in env adjoined with an empty frame.
        /// Id 1 needs exactly one argument and runs with the frame from MatchSingleArgument. A
        /// failed match leaves partial as theEmptyStream, which triggers the fallback at the end.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable partial = null;
            switch (this.closureid)
            {
                case 3:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        // An empty PairFrame marks a successful match with nothing to bind, so the
                        // fallback is skipped.
                        partial = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = ExpandPairRule(env.adjoin(partial.getHead()), globals);
                    }
                    else partial = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 2:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        partial = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = ReadResultVariable(env.adjoin(partial.getHead()), globals);
                    }
                    else partial = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 1:
                    partial = MatchSingleArgument(args, env, globals);
                    // TSelf is written only when the match succeeded. Otherwise result stays null
                    // here and the fallback decides it.
                    if (partial != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = StoreSingleArgument(env.adjoin(partial.getHead()), globals);
                break;
                case 0:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        partial = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = FlatMapOverArgument(env.adjoin(partial.getHead()), globals);
                    }
                    else partial = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
            }
            // On a failed match the outcome depends on exp. The CallXOperator symbol gives
            // theEmptyStream, any other SymbolAtom is returned unchanged, and anything else, null
            // included, raises OutOfTheLanguageException.
            if (partial == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                if (exp == KnownSymbols.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
                else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
    /// <summary>
    /// Type constructor for the DollarAnd node. Its match takes two operands, and its execbody
    /// fills the node environment with the ListRuleClosure members.
    /// </summary>
    [System.Serializable]
    public class ListRuleConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {

        /// <summary>
        /// Binds functor to a new constructor. That constructor also binds VjExpression to itself
        /// in the same environment.
        /// </summary>
        public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineConstructor(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.defineVariable(functor, new ListRuleConstructor(env, globals)); }

        /// <summary>
        /// Runs the three install steps in order, then replaces the nil TypeKeyword from
        /// InstallInitRules with the result of DollarBoolean, then defines Trans.
        /// InstallFinishRules must come after InstallStepRules, because it calls Myself, which that
        /// step defines.
        /// </summary>
        public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Each install step returns a stream. Forcing it here makes the step's definitions
            // before the next step looks them up.
            InstallInitRules(env, globals).forceAllSolutions();
            InstallStepRules(env, globals).forceAllSolutions();
            InstallFinishRules(env, globals).forceAllSolutions();
            env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.DollarBoolean).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(KnownSymbols.Trans, new RuleClosureAtom(2, env, globals));
        }

        /// <summary>
        /// Calls Myself (ListRuleClosure 1) with the value of Self, so TSelf holds that value. It
        /// then defines TostringName as ListRuleClosure 3, and UpdateOper and ToType as
        /// RuleClosureAtom instances. Only the stream of the last definition is returned, for
        /// execbody to force.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InstallFinishRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            (env.defineVariable(KnownSymbols.TostringName, new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq.ListRuleClosure(3, env, globals))).forceAllSolutions();
            (env.defineVariable(KnownSymbols.UpdateOper, new RuleClosureAtom(0, env, globals))).forceAllSolutions();
            return env.defineVariable(KnownSymbols.ToType, new RuleClosureAtom(1, env, globals));
        }

        /// <summary>
        /// Starts TSelf and MyType at nil. It defines Myself as ListRuleClosure 1, which stores
        /// into TSelf, and Clone as ListRuleClosure 2, which reads TSelf back.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InstallStepRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            (env.defineVariable(KnownSymbols.TSelf, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            (env.defineVariable(KnownSymbols.Myself, new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq.ListRuleClosure(1, env, globals))).forceAllSolutions();
            (env.defineVariable(KnownSymbols.MyType, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            return env.defineVariable(KnownSymbols.Clone, new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq.ListRuleClosure(2, env, globals));
        }

        /// <summary>
        /// Starts TypeKeyword at nil and defines GetExpType as ListRuleClosure 0, which either
        /// returns that value or computes it through CalcType.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InstallInitRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            (env.defineVariable(KnownSymbols.TypeKeyword, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            return env.defineVariable(KnownSymbols.GetExpType, new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq.ListRuleClosure(0, env, globals));
        }

        /// <summary>
        /// Succeeds only for exactly two operands. For (a b) it binds LeftSide to a and RightSide
        /// to b; any other length returns theEmptyStream. ExpandPairRule and ExpandTypeCheck read
        /// these two bindings.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp.Length() == 2)
            {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.LeftSide, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.RightSide, exp.car));
                exp = exp.cdr;
                return frame;
            }

            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Passes DollarAnd to the base constructor and stores e and g in the inherited env and
        /// globals fields. It tags the node type as VjExpression and binds VjExpression to this
        /// instance in e.
        /// </summary>
        public ListRuleConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g)
            : base(KnownSymbols.DollarAnd)
        {
            this.env = e;
            this.globals = g;
            this.type = KnownSymbols.VjExpression;
            e.defineVariable(KnownSymbols.VjExpression, this);
        }
    }
    /// <summary>
    /// Holds the four member procedures that TypeCheckConstructor installs. closureid selects one
    /// in apply, with the same matching and fallback scheme as ListRuleClosure.
    /// </summary>
    [System.Serializable]
    public class TypeCheckClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Branches for FlatMapTypeArgument. Label 679 returns TypeKeyword as stored. Label 680
        /// stores the result of CalcType, which TypeCheckConstructor binds in the same environment
        /// to TypeCheckClosure 1; that closure returns DollarInteger().
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                case 679:
                    result = env.lookupVariable(KnownSymbols.TypeKeyword);
                    break;
                case 680:
                    result = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Needs exactly one argument that AMHelper.isType accepts as Scope; that argument is bound
        /// to Sco. No arguments, two or more, or an argument of another type returns
        /// theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals)) frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, exp.car));
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return frame;
            }

            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Returns the result of calling ColonEmpty with no arguments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyEmptyList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.lookupVariable(KnownSymbols.ColonEmpty).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals); }

        /// <summary>
        /// Accepts one argument that either equals CSharp or is a typed expression whose inner
        /// expression equals CSharp. Nothing is bound, so success returns an empty frame. Any other
        /// value, or an empty list or a list longer than one, returns theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEqualsSymbol(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                if (!exp.car.equalp(KnownSymbols.CSharp)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(KnownSymbols.CSharp)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return frame;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// For operands x and y, it builds PercentCall(PercentDot(PercentId(GetSupportClassname()),
        /// UnsignedShiftName), PercentParam(Arrow(x), Arrow(y))). This is a call to the support
        /// class's UnsignedShiftName member, with both operands passed through Arrow.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandTypeCheck(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Registers SuppUrshift through AddSupport and forces that call before the call
            // expression is built; its result is discarded.
            env.lookupVariable(KnownSymbols.AddSupport).apply(env.lookupVariable(KnownSymbols.SuppUrshift).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.PercentCall).apply(env.lookupVariable(KnownSymbols.PercentDot).apply(env.lookupVariable(KnownSymbols.PercentId).apply(env.lookupVariable(KnownSymbols.GetSupportClassname).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.UnsignedShiftName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(KnownSymbols.PercentParam).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }

        /// <summary>
        /// Returns DollarInteger called with no arguments. Because this closure is installed as
        /// CalcType, this is the value GetExpType stores in TypeKeyword.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRecordedList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.lookupVariable(KnownSymbols.DollarInteger).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals); }

        /// <summary>
        /// Uses the same NullQuestion test on TypeKeyword as ListRuleClosure, with labels 680 and
        /// 679 routed back to ifmethod on this closure.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapTypeArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(680, 679, this, env, globals)); }

        private int closureid = 0;

        /// <summary>
        /// The environment goes to the base closure, where apply reads it as env. cid is expected
        /// to be 0 to 3.
        /// </summary>
        public TypeCheckClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Ids 3 and 2 need exactly one argument that passes MatchTypedArgument or
        /// MatchEqualsSymbol. Ids 1 and 0 need no arguments and adjoin an empty frame. Failed
        /// matches reach the same fallback as in ListRuleClosure.apply.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable partial = null;
            switch (this.closureid)
            {
                case 3:
                    partial = MatchTypedArgument(args, env, globals);
                    if (partial != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = ApplyEmptyList(env.adjoin(partial.getHead()), globals);
                break;
                case 2:
                    partial = MatchEqualsSymbol(args, env, globals);
                    if (partial != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = ExpandTypeCheck(env.adjoin(partial.getHead()), globals);
                break;
                case 1:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        partial = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = ApplyRecordedList(env.adjoin(partial.getHead()), globals);
                    }
                    else partial = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 0:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        partial = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = FlatMapTypeArgument(env.adjoin(partial.getHead()), globals);
                    }
                    else partial = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
            }
            if (partial == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                if (exp == KnownSymbols.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
                else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
    /// <summary>
    /// Type constructor for the DollarUnsignedShiftRight node. Like ListRuleConstructor, it matches
    /// two operands and fills the node environment in execbody.
    /// </summary>
    [System.Serializable]
    public class TypeCheckConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {

        /// <summary>
        /// Binds functor to a new constructor, which also binds VjExpression to itself in env.
        /// </summary>
        public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypeCheck(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.defineVariable(functor, new TypeCheckConstructor(env, globals)); }

        /// <summary>
        /// Sets up TypeKeyword and GetExpType first, then binds CalcType, Trans and ToType to
        /// TypeCheckClosure 1, 2 and 3. Defining CalcType after GetExpType works, because
        /// GetExpType looks up CalcType only when its branch runs.
        /// </summary>
        public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            InstallTypeCheckCore(env, globals).forceAllSolutions();
            env.defineVariable(KnownSymbols.CalcType, new TypeCheckClosure(1, env, globals));
            env.defineVariable(KnownSymbols.Trans, new TypeCheckClosure(2, env, globals));
            env.defineVariable(KnownSymbols.ToType, new TypeCheckClosure(3, env, globals));
        }

        /// <summary>
        /// Starts TypeKeyword at nil and defines GetExpType as TypeCheckClosure 0. Only the second
        /// definition's stream is returned for execbody to force.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InstallTypeCheckCore(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            (env.defineVariable(KnownSymbols.TypeKeyword, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            return env.defineVariable(KnownSymbols.GetExpType, new TypeCheckClosure(0, env, globals));
        }

        /// <summary>
        /// Binds LeftSide and RightSide exactly as ListRuleConstructor.match does. For (a b) they
        /// are a and b; any other operand count returns theEmptyStream.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp.Length() == 2)
            {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.LeftSide, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.RightSide, exp.car));
                exp = exp.cdr;
                return frame;
            }

            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Passes DollarUnsignedShiftRight to the base constructor and stores e and g in the
        /// inherited fields. It tags the type as VjExpression and binds VjExpression to this
        /// instance in e.
        /// </summary>
        public TypeCheckConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g)
            : base(KnownSymbols.DollarUnsignedShiftRight)
        {
            this.env = e;
            this.globals = g;
            this.type = KnownSymbols.VjExpression;
            e.defineVariable(KnownSymbols.VjExpression, this);
        }
    }
}
