/*
 * Runs four separate rule bodies for the Kablok evaluator, and the id given to the constructor
 * chooses which one `apply` runs. Each body first checks the argument list and binds its parts
 * into a frame. That frame is joined to the captured environment, and the body then reads its
 * variables from it. Some bodies continue lazily through `flatmap` onto internal-function objects,
 * which call back into `call` (labels 0 and 1) or `ifmethod` (labels 673–678). When the arguments
 * don't match, `apply` returns an empty stream or the `exp` symbol, or throws, depending on `exp`.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    using System;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.matcher;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    /// <summary>
    /// One instance per closure id. The environment goes to `ClosureAtom` and is read back through
    /// the inherited `env` in `apply`.
    /// </summary>
    [Serializable]
    public class FormClosure : ClosureAtom
    {
        /// <summary>
        /// Branch bodies for the `ifinternalfunction` objects built in `EvaluateSequence` (678/677)
        /// and `EvaluateBranches` (674/673, 676/675). Each object carries two labels and comes back
        /// here with one of them. An unknown label returns null.
        /// </summary>
        public override Flowable ifmethod(System.Int32 label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                // Each side is passed to `ForceType` together with the result of calling
                // `DollarInteger` with no arguments. The two converted sides then go to
                // `PercentShiftRight` as a two-element list, which `crossCons` builds onto
                // `Compound.nil`.
                case 677: result = ((Flowable)(env.lookupVariable(KnownSymbols.PercentShiftRight))).apply(((Flowable)(env.lookupVariable(KnownSymbols.ForceType))).apply(((Flowable)(env.lookupVariable(KnownSymbols.DollarInteger))).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.LeftSide))).crossCons(((Compound)(Compound.nil)))), ((Flowable)(null)), globals).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.ForceType))).apply(((Flowable)(env.lookupVariable(KnownSymbols.DollarInteger))).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.RightSide))).crossCons(((Compound)(Compound.nil)))), ((Flowable)(null)), globals).crossCons(((Compound)(Compound.nil)))), ((Flowable)(null)), globals); break;
                // The other branch of the same condition. It logs a warning first, then applies
                // `Arrow` to each side instead of `ForceType`.
                case 678: result = ((Flowable)(RunMatchCheck(((Environment)(env)), globals))); break;
                case 675: result = ((Flowable)(Globals.TRUE)); break;
                // `MUtils.the_sexecuting` fetches the `Joint` operation for the current `OpType`
                // value, which is then applied to a one-element list holding `AddType`.
                case 676: result = MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(((Flowable)(env.lookupVariable(KnownSymbols.AddType))).crossCons(((Compound)(Compound.nil))), ((Flowable)(null)), globals); break;
                case 673: result = ((Flowable)(Globals.TRUE)); break;
                // Labels 674 and 673 turn `TestPredicate`'s result into a plain FALSE or TRUE for
                // the next `ifinternalfunction` step.
                case 674: result = ((Flowable)(Globals.FALSE)); break;
                default: break;
            }
            return ((Flowable)(result));
        }
        /// <summary>
        /// Matches exactly one argument. For example, `(x)` binds `Tl` to `x` and returns the
        /// frame, while `()` or `(x y)` return the empty stream, which `apply` treats as no match.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = ((Frame)(PairFrame.nil));
            if (((exp) != ((Compound)(Compound.nil))) && (((exp.cdr) == ((Compound)(Compound.nil)))))
            {
                cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.Tl, ((Flowable)(exp.car))))));
                return ((Frame)(cframe));
            }
            else
                return ((Flowable)(KStream.theEmptyStream));
        }
        /// <summary>
        /// Asks whether the type of `LeftSide` equals the `DollarString()` value. That result goes
        /// through label 1 (`ReduceCondition`) to become a constant, and the constant then picks
        /// between labels 678 and 677 in `ifmethod`.
        /// </summary>
        public Flowable EvaluateSequence(Environment env, Globals globals)
        {
            return ((Flowable)(env.lookupVariable(KnownSymbols.EqualQuestion))).apply(((Flowable)(env.lookupVariable(KnownSymbols.GetType))).apply(((Flowable)(env.lookupVariable(KnownSymbols.LeftSide))).crossCons(((Compound)(Compound.nil))), ((Flowable)(null)), globals).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.DollarString))).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals).crossCons(((Compound)(Compound.nil)))), ((Flowable)(null)), globals).flatmap(((InternalFunction)(new GenericInternalFunction(this, 1, new object[] { env, globals })))).flatmap(((InternalFunction)(new ifinternalfunction(678, 677, this, env, globals))));
        }
        /// <summary>
        /// Short-circuit second half of the condition. A non-FALSE constant is returned unchanged.
        /// FALSE leads to the same test on `RightSide`, whose result is passed through label 0
        /// (`ReduceConstant`).
        /// </summary>
        public Flowable ReduceCondition(Sexp arg, Environment env, Globals globals)
        {
            Flowable result = null;
            // A symbolic value can't decide the branch at this point, so evaluation stops with an
            // exception.
            if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
            else if ((arg) == ((Sexp)(Globals.FALSE)))
            {
                // Example: if the left type differs from the string type but the right type
                // matches, this yields the right-hand test's constant. If the left already
                // matched, the right side is never looked up.
                result = ((Flowable)(env.lookupVariable(KnownSymbols.EqualQuestion))).apply(((Flowable)(env.lookupVariable(KnownSymbols.GetType))).apply(((Flowable)(env.lookupVariable(KnownSymbols.RightSide))).crossCons(((Compound)(Compound.nil))), ((Flowable)(null)), globals).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.DollarString))).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals).crossCons(((Compound)(Compound.nil)))), ((Flowable)(null)), globals).flatmap(new GenericInternalFunction(this, 0, new object[] { env, globals }));
            }
            else
                result = ((Flowable)(arg));
            return ((Flowable)(result));
        }
        /// <summary>
        /// Final stage of the condition. It rejects symbolic values in the same way and otherwise
        /// passes the constant through, FALSE included.
        /// </summary>
        public Flowable ReduceConstant(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
            else if ((arg) == ((Sexp)(Globals.FALSE)))
                return ((Flowable)(Globals.FALSE));
            else
                return ((Flowable)(arg));
        }
        /// <summary>
        /// Has two effects in order: it registers a pre-statement warning with `StatementsControl`,
        /// then builds the `PercentShiftRight` call on the `Arrow` of each side.
        /// </summary>
        public Flowable RunMatchCheck(Environment env, Globals globals)
        {
            // The warning's result is thrown away, so `forceAllSolutions` runs it now, before the
            // return value is built.
            MUtils.the_sexecuting(KnownSymbols.AddPreStats, env.lookupVariable(KnownSymbols.StatementsControl)).apply(((Flowable)(env.lookupVariable(KnownSymbols.PrintWarning))).apply(((Flowable)(env.lookupVariable(KnownSymbols.LogmMemberNotSup))).crossCons(((Sexp)(OperatorTokens.BitwiseOnStringMessage)).crossCons(((Sexp)(OperatorTokens.ShiftRightToken)).crossCons(((Compound)(Compound.nil))))), ((Flowable)(null)), globals).crossCons(((Compound)(Compound.nil))), ((Flowable)(null)), globals).forceAllSolutions();
            return ((Flowable)(env.lookupVariable(KnownSymbols.PercentShiftRight))).apply(((Flowable)(env.lookupVariable(KnownSymbols.Arrow))).apply(((Flowable)(env.lookupVariable(KnownSymbols.LeftSide))).crossCons(((Compound)(Compound.nil))), ((Flowable)(null)), globals).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.Arrow))).apply(((Flowable)(env.lookupVariable(KnownSymbols.RightSide))).crossCons(((Compound)(Compound.nil))), ((Flowable)(null)), globals).crossCons(((Compound)(Compound.nil)))), ((Flowable)(null)), globals);
        }
        /// <summary>
        /// Body for closure id 2, reached only with an empty argument list. It returns the result
        /// of calling `DollarInteger` with no arguments.
        /// </summary>
        public Flowable InvokeNullary(Environment env, Globals globals)
        {
            return ((Flowable)(env.lookupVariable(KnownSymbols.DollarInteger))).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals);
        }
        /// <summary>
        /// Matches exactly one argument, and only if `AMHelper.isType` reports it as a `Scope`. The
        /// argument is then bound to `Sco`. A wrong count or a wrong type gives the empty stream.
        /// </summary>
        public Flowable MatchSingleTypedArg(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = ((Frame)(PairFrame.nil));
            if (((exp) != ((Compound)(Compound.nil))) && (((exp.cdr) == ((Compound)(Compound.nil)))))
            {
                if (((Boolean)(AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))))
                    cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.Sco, ((Flowable)(exp.car))))));
                else
                    return ((Flowable)(KStream.theEmptyStream));
                return ((Frame)(cframe));
            }
            else
                return ((Flowable)(KStream.theEmptyStream));
        }
        /// <summary>
        /// Works out each operand's type within `Sco` and stores it. `Op1Type` has to be defined
        /// before `ResolveSpecialHead` runs, and `Op2Type` before `ResolveHead`, because both read
        /// those variables back from `env`. Every step is forced immediately because only its
        /// effect on the environment is kept.
        /// </summary>
        public Flowable DefineAndSetup(Environment env, Globals globals)
        {
            ((Sexp)(env.defineVariable(KnownSymbols.Op1Type, ((Flowable)(env.lookupVariable(KnownSymbols.TotypeStar))).apply(((Flowable)(env.lookupVariable(KnownSymbols.LeftSide))).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.Sco))).crossCons(((Compound)(Compound.nil)))), ((Flowable)(null)), globals)))).forceAllSolutions();
            ((Sexp)(env.defineVariable(KnownSymbols.TmpOp1Type, ((Flowable)(ResolveSpecialHead(((Environment)(env)), globals)))))).forceAllSolutions();
            ((Sexp)(env.defineVariable(KnownSymbols.Op2Type, ((Flowable)(env.lookupVariable(KnownSymbols.TotypeStar))).apply(((Flowable)(env.lookupVariable(KnownSymbols.RightSide))).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.Sco))).crossCons(((Compound)(Compound.nil)))), ((Flowable)(null)), globals)))).forceAllSolutions();
            ((Sexp)(env.defineVariable(KnownSymbols.TmpOp2Type, ((Flowable)(ResolveHead(((Environment)(env)), globals)))))).forceAllSolutions();
            // `MyType` is assigned with `setVariable`, not defined, and takes the `ColonInteger()`
            // result that is returned at the end.
            env.setVariable(KnownSymbols.MyType, ((Flowable)(env.lookupVariable(KnownSymbols.ColonInteger))).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals)).forceAllSolutions();
            ((Sexp)(Compound.nil)).forceAllSolutions();
            ((Flowable)(env.lookupVariable(KnownSymbols.UpdateOper))).apply(((Flowable)(env.lookupVariable(KnownSymbols.Sco))).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.LeftSide))).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.Op1Type))).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.ColonInteger))).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals).crossCons(((Compound)(Compound.nil)))))), ((Flowable)(null)), globals).forceAllSolutions();
            ((Flowable)(env.lookupVariable(KnownSymbols.UpdateOper))).apply(((Flowable)(env.lookupVariable(KnownSymbols.Sco))).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.RightSide))).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.Op2Type))).crossCons(((Flowable)(env.lookupVariable(KnownSymbols.ColonInteger))).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals).crossCons(((Compound)(Compound.nil)))))), ((Flowable)(null)), globals).forceAllSolutions();
            // The two `UpdateOper` calls above each pass `Sco`, one side, that side's type and a
            // fresh `ColonInteger()` value.
            return ((Flowable)(env.lookupVariable(KnownSymbols.MyType)));
        }
        /// <summary>
        /// Picks a value out of the first solution of `Op2Type`. A `ColonArrow` form with two
        /// arguments yields its second argument. Any other head goes through `BindAlternative`,
        /// which binds `Z` to the head, so the head itself is returned.
        /// </summary>
        public Flowable ResolveHead(Environment env, Globals globals)
        {
            Sexp expr = ((Sexp)(((Flowable)(env.lookupVariable(KnownSymbols.Op2Type))).getHead()));
            Flowable found = null;
            Frame cframe = ((Frame)(PairFrame.nil));
            // The matched frame is joined onto `env` only for this lookup, so `Y` and `Z` never
            // leak to the caller's environment.
            if ((((found = ((Flowable)(CheckFunctorExpression(((Sexp)(expr)), ((Frame)(cframe)), env, globals)))) != ((Flowable)(KStream.theEmptyStream))))) { env = env.adjoin(((Frame)((object)(found.getHead())))); return ((Flowable)(env.lookupVariable(KnownSymbols.YVariable))); }
            else if (((found = ((Flowable)(BindAlternative(((Sexp)(expr)), ((Frame)(PairFrame.nil)), env, globals)))) != ((Flowable)(KStream.theEmptyStream)))) { env = env.adjoin(((Frame)((object)(found.getHead())))); return ((Flowable)(env.lookupVariable(KnownSymbols.ZVariable))); }
            else
                return ((Flowable)(Globals.FALSE));
        }
        /// <summary>
        /// Binds `Z` to the whole expression unconditionally and returns that frame.
        /// </summary>
        public Flowable BindAlternative(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.ZVariable, ((Flowable)(((Sexp)(expr))))))));
            return ((Frame)(cframe));
        }
        /// <summary>
        /// `wfeFunctorCheckExpression` returns null when `exp` is not a `ColonArrow` functor form.
        /// Otherwise it returns the form, and its argument list (the `cdr`) is then split by
        /// `BindTwoParts`.
        /// </summary>
        public Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (((exp = ((Sexp)(WfeHelper.wfeFunctorCheckExpression(((Sexp)(((Sexp)(exp)))), ((Sexp)(KnownSymbols.ColonArrow)))))) != ((Sexp)(null))))
                return BindTwoParts(((Compound)(((Sexp)(exp)))).cdr, cframe, env, globals);
            else
                return ((Flowable)(KStream.theEmptyStream));
        }
        /// <summary>
        /// Accepts exactly two elements, binding `X` to the first and `Y` to the second. For
        /// example, an argument list `(a b)` gives X=a and Y=b, while `(a)` or `(a b c)` give the
        /// empty stream.
        /// </summary>
        public Flowable BindTwoParts(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (((exp.Length()) == (2)))
            {
                cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.XVariable, ((Flowable)(exp.car))))));
                exp = ((Compound)(exp.cdr));
                cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.YVariable, ((Flowable)(exp.car))))));
                exp = ((Compound)(exp.cdr));
                return ((Frame)(cframe));
            }
            else
                return ((Flowable)(KStream.theEmptyStream));
        }
        /// <summary>
        /// Same selection as `ResolveHead`, but applied to the first solution of `Op1Type`. It uses
        /// its own helper chain: `CheckFunctorForPair`, then `BindFalseResult`.
        /// </summary>
        public Flowable ResolveSpecialHead(Environment env, Globals globals)
        {
            Sexp expr = ((Sexp)(((Flowable)(env.lookupVariable(KnownSymbols.Op1Type))).getHead()));
            Flowable found = null;
            Frame cframe = ((Frame)(PairFrame.nil));
            if ((((found = ((Flowable)(CheckFunctorForPair(((Sexp)(expr)), ((Frame)(cframe)), env, globals)))) != ((Flowable)(KStream.theEmptyStream))))) { env = env.adjoin(((Frame)((object)(found.getHead())))); return ((Flowable)(env.lookupVariable(KnownSymbols.YVariable))); }
            else if (((found = ((Flowable)(BindFalseResult(((Sexp)(expr)), ((Frame)(PairFrame.nil)), env, globals)))) != ((Flowable)(KStream.theEmptyStream)))) { env = env.adjoin(((Frame)((object)(found.getHead())))); return ((Flowable)(env.lookupVariable(KnownSymbols.ZVariable))); }
            else
                return ((Flowable)(Globals.FALSE));
        }
        /// <summary>
        /// Same as `BindAlternative`: it binds `Z` to the expression as given.
        /// </summary>
        public Flowable BindFalseResult(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.ZVariable, ((Flowable)(((Sexp)(expr))))))));
            return ((Frame)(cframe));
        }
        /// <summary>
        /// Same `ColonArrow` functor test as `CheckFunctorExpression`, but handing off to
        /// `BindPairParts`.
        /// </summary>
        public Flowable CheckFunctorForPair(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (((exp = ((Sexp)(WfeHelper.wfeFunctorCheckExpression(((Sexp)(((Sexp)(exp)))), ((Sexp)(KnownSymbols.ColonArrow)))))) != ((Sexp)(null))))
                return BindPairParts(((Compound)(((Sexp)(exp)))).cdr, cframe, env, globals);
            else
                return ((Flowable)(KStream.theEmptyStream));
        }
        /// <summary>
        /// Two-element split that binds `X` and `Y`, the same as `BindTwoParts`.
        /// </summary>
        public Flowable BindPairParts(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (((exp.Length()) == (2)))
            {
                cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.XVariable, ((Flowable)(exp.car))))));
                exp = ((Compound)(exp.cdr));
                cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.YVariable, ((Flowable)(exp.car))))));
                exp = ((Compound)(exp.cdr));
                return ((Frame)(cframe));
            }
            else
                return ((Flowable)(KStream.theEmptyStream));
        }
        /// <summary>
        /// Matches exactly four arguments, in this order: `Sco`, `Oper`, `OpType`, `AddType`. For
        /// example, `(s o t a)` binds all four, while a list of any other length gives the empty
        /// stream.
        /// </summary>
        public Flowable BindFourArguments(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = ((Frame)(PairFrame.nil));
            if (((exp.Length()) == (4)))
            {
                cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.Sco, ((Flowable)(exp.car))))));
                exp = ((Compound)(exp.cdr));
                cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.Oper, ((Flowable)(exp.car))))));
                exp = ((Compound)(exp.cdr));
                cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.OpType, ((Flowable)(exp.car))))));
                exp = ((Compound)(exp.cdr));
                cframe = ((Frame)(((Frame)(cframe)).addBinding(new Binding(KnownSymbols.AddType, ((Flowable)(exp.car))))));
                exp = ((Compound)(exp.cdr));
                return ((Frame)(cframe));
            }
            else
                return ((Flowable)(KStream.theEmptyStream));
        }
        /// <summary>
        /// `TestPredicate`'s boolean is first mapped to a constant by labels 674/673. That constant
        /// then chooses between label 676 (the `Joint` call) and label 675 (TRUE).
        /// </summary>
        public Flowable EvaluateBranches(Environment env, Globals globals)
        {
            return ((Flowable)(((Flowable)(TestPredicate(((Environment)(env)), globals))).flatmap(((InternalFunction)(new ifinternalfunction(674, 673, this, env, globals)))).flatmap(((InternalFunction)(new ifinternalfunction(676, 675, this, env, globals))))));
        }
        /// <summary>
        /// Returns TRUE or FALSE directly, not a frame. The decision depends only on whether the
        /// first solution of `Oper` has the `TLiteral` type.
        /// </summary>
        public Flowable TestPredicate(Environment env, Globals globals)
        {
            Sexp expr = ((Sexp)(((Flowable)(env.lookupVariable(KnownSymbols.Oper))).getHead()));
            Flowable found = null;
            Frame cframe = ((Frame)(PairFrame.nil));
            if ((((found = ((Flowable)(CheckNotType(((Sexp)(expr)), ((Frame)(PairFrame.nil)), env, globals)))) != ((Flowable)(KStream.theEmptyStream)))))
                return ((Flowable)(Globals.TRUE));
            else {
                found = ((Flowable)(PairFrame.nil)); 
                return ((Flowable)(Globals.FALSE));
            }
        }
        /// <summary>
        /// Succeeds, returning the given frame, only when `expr` is of type `TLiteral`. Every other
        /// value gives the empty stream.
        /// </summary>
        public Flowable CheckNotType(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!((Boolean)(AMHelper.isType(KnownSymbols.TLiteral, ((Flowable)(((Sexp)(expr)))), env, globals))))
                return ((Flowable)(KStream.theEmptyStream));
            else
                return ((Frame)(cframe));
        }
        /// <summary>
        /// Callback for `GenericInternalFunction`. `state` holds the environment at index 0 and the
        /// globals at index 1, the same order as the arrays built in `EvaluateSequence` and
        /// `ReduceCondition`.
        /// </summary>
        public override Flowable call(System.Int32 label, object[] state, Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                case 0: result = ((Flowable)(ReduceConstant(arg, ((Environment)(state[0])), ((Globals)(state[1]))))); break;
                case 1: result = ((Flowable)(ReduceCondition(arg, ((Environment)(state[0])), ((Globals)(state[1]))))); break;
                default: break;
            }
            return ((Flowable)(result));
        }
        /// <summary>
        /// Chooses which of the four bodies `apply` runs (0–3).
        /// </summary>
        private System.Int32 closureid = 0;
        public FormClosure(System.Int32 cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// Every case follows the same steps: match the arguments into a frame, and on success run
        /// the body in `env` joined with that frame. An id outside 0–3 leaves both `found` and
        /// `result` null, so null is returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable found = null;
            switch (closureid)
            {
                case 3:
                    found = ((Flowable)(BindSingleArgument(args, env, globals)));
                    // `getHead` takes the first solution of the match result, which is the frame
                    // built by the binder.
                    if (((found) != ((Flowable)(KStream.theEmptyStream)))) result = ((Flowable)(EvaluateSequence(env.adjoin(((Frame)((object)(found.getHead())))), globals)));
                    break;
                case 2:
                    // Closure 2 accepts only an empty argument list. The empty `PairFrame` stands
                    // for a match with no bindings and keeps `found` different from the empty
                    // stream.
                    if (((args) == ((Compound)(Compound.nil))))
                    {
                        found = ((Flowable)(PairFrame.nil));
                        result = ((Flowable)(InvokeNullary(env.adjoin(((Frame)((object)(found.getHead())))), globals)));
                    }
                    else
                        found = ((Flowable)(KStream.theEmptyStream));
                    break;
                case 1:
                    found = ((Flowable)(MatchSingleTypedArg(args, env, globals)));
                    if (((found) != ((Flowable)(KStream.theEmptyStream)))) result = ((Flowable)(DefineAndSetup(env.adjoin(((Frame)((object)(found.getHead())))), globals)));
                    break;
                case 0:
                    found = ((Flowable)(BindFourArguments(args, env, globals)));
                    if (((found) != ((Flowable)(KStream.theEmptyStream)))) result = ((Flowable)(EvaluateBranches(env.adjoin(((Frame)((object)(found.getHead())))), globals)));
                    break;
                default: break;
            }
            // When the arguments didn't match, the outcome depends on `exp`. `CallXOperator` gives
            // an empty stream, any other symbol is returned as the result, and anything else is
            // reported as out of the language.
            if (((found) == ((Flowable)(KStream.theEmptyStream))))
            {
                if (((object)(exp)) == ((object)(KnownSymbols.CallXOperator)))
                    result = ((Flowable)(KStream.theEmptyStream));
                else if (((object)(exp)) is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return ((Flowable)(result));
        }
    }
}
