/*
 * Sets up two translator type constructors, ListRegistrar and FunctionRegistrar, and the closures
 * they install. Each constructor's match splits a two-element compound into AType and Expression
 * bindings. execbody then fills the environment in a fixed order: TypeSymbol starts as nil, a
 * GetExpType closure is defined, TypeSymbol is set to AType, SetContextClassification runs on
 * AType with TypeName, and the ToType and Trans closures are defined. Each closure picks its body
 * from its closureid inside apply. The bodies share state only through environment variables such
 * as TypeSymbol, ExpressionType, ExprType and NewExpr.
 */
namespace Zenletia.PHPCA.Closures5 {
    /// <summary>
    /// Closure installed by ListRegistrar under one of three ids: 0 for GetExpType, 1 for ToType
    /// and 2 for Trans. One class serves all three, and apply dispatches on closureid.
    /// </summary>
    [System.Serializable]
    public class ListClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Callback target for the ifinternalfunction built in GetExpTypeBody, which passes labels
        /// 506 and 505 with this closure as the Ifable. Label 505 returns the current TypeSymbol
        /// unchanged. Label 506 calls CalcType with no arguments and stores the result in
        /// TypeSymbol through setVariable.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            // Any label other than 505 or 506 falls through, and the method returns null.
            switch (label) {
            case 505:
                result = env.lookupVariable(TranslatorSymbols.TypeSymbol);
                break;
            case 506:
                result = env.setVariable(TranslatorSymbols.TypeSymbol, env.lookupVariable(TranslatorSymbols.CalcType).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
                break;
            }
            return result;
        }
        /// <summary>
        /// Accepts exactly one argument equal to CSharp, either as a bare value or as the
        /// expression inside a typed expression. On success it returns PairFrame.nil, a frame with
        /// no bindings. On failure it returns KStream.theEmptyStream, which apply detects by
        /// reference. For example, (CSharp) matches, while () and (CSharp x) do not.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCSharpArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // A non-nil list whose cdr is nil has exactly one element, so longer lists and the
            // empty list are rejected here.
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The typed-expression check runs only when the raw car is not CSharp. The second
                // condition short-circuits, so getExpression is called only when typedExpressionp
                // is true.
                if (!exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TranslatorSymbols.CSharp)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TranslatorSymbols.CSharp)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return frame;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of Trans (id 2). It first stores the result of GetTypeName on Expression as
        /// ExpressionType and forces that result. TranslateCast later reads ExpressionType, so it
        /// must be defined before the call below.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TranslateBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.ExpressionType, env.lookupVariable(TranslatorSymbols.GetTypeName).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            return TranslateListBody(env, globals);
        }
        /// <summary>
        /// Applies ListSymbol to the two-element list (AType Expression) and keeps only the head of
        /// its result. It then extends env with the head of PairFrame.nil and hands the extended
        /// environment to TranslateCast.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TranslateListBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The argument list is built with crossCons from right to left and ends in
            // Compound.nil, giving (AType Expression) in that order.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp listHead = env.lookupVariable(TranslatorSymbols.ListSymbol).apply(env.lookupVariable(TranslatorSymbols.AType).crossCons(env.lookupVariable(TranslatorSymbols.Expression).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = null;
            frames = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The adjoined environment replaces the local env, so every lookup and definition in
            // TranslateCast goes through it.
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)frames.getHead());
            return TranslateCast(env, globals);
        }
        /// <summary>
        /// Wraps three values with ArrowOperator and defines each one: AType as TypeSymbol,
        /// ExpressionType as ExprType, and Expression as NewExpr. Each definition is forced before
        /// the next step. ExprType depends on the ExpressionType that TranslateBody defined
        /// earlier, so TranslateCast cannot be called on its own unless that variable is already
        /// bound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TranslateCast(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.TypeSymbol, env.lookupVariable(TranslatorSymbols.ArrowOperator).apply(env.lookupVariable(TranslatorSymbols.AType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.ExprType, env.lookupVariable(TranslatorSymbols.ArrowOperator).apply(env.lookupVariable(TranslatorSymbols.ExpressionType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.NewExpr, env.lookupVariable(TranslatorSymbols.ArrowOperator).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            // GeneratedCastCs receives the three wrapped values in the order TypeSymbol, ExprType,
            // NewExpr, and its result is the result of Trans.
            return env.lookupVariable(TranslatorSymbols.GeneratedCastCs).apply(env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons(env.lookupVariable(TranslatorSymbols.ExprType).crossCons(env.lookupVariable(TranslatorSymbols.NewExpr).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
        /// <summary>
        /// Accepts exactly one argument for which AMHelper.isType reports type Scope. It binds that
        /// argument to ScopeSymbol in a fresh frame. An empty list, a longer list or a non-Scope
        /// argument returns KStream.theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchScopeArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The binding is added only in the success branch, so a failed type check never
                // yields a partial frame.
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslatorSymbols.Scope, exp.car, env, globals)) frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.ScopeSymbol, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return frame;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of ToType (id 1) for lists: the result is EmptyKeyword applied to an empty argument
        /// list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ToTypeBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(TranslatorSymbols.EmptyKeyword).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Body of GetExpType (id 0). NullQuery is applied to the current TypeSymbol, and its
        /// result is flat-mapped through an ifinternalfunction that calls back into ifmethod with
        /// labels 506 and 505 and this closure's env. Depending on that path, the cached TypeSymbol
        /// is returned or recomputed through CalcType and stored.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetExpTypeBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(506, 505, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
        /// <summary>
        /// Chosen at construction and read only by apply to pick the match and body pair. Ids
        /// outside 0 to 2 match nothing in the switch.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The env is passed to the ClosureAtom base. apply reads the inherited env and not a
        /// parameter.
        /// </summary>
        public ListClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
        /// <summary>
        /// Dispatches on closureid, matches args with the matching helper, and on success runs the
        /// body in the inherited env extended with the matched frame. Match failure is signalled by
        /// reference equality with KStream.theEmptyStream. If closureid has no case, matched stays
        /// null, the fallback below is skipped, and null is returned.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched = null;
            switch (closureid) {
            // Trans: args must be the single CSharp marker. The body then produces the generated
            // cast.
            case 2:
                matched = MatchCSharpArgs(args, env, globals);
                if ((object)matched != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = TranslateBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matched.getHead()), globals);
                break;
            // ToType: args must be a single Scope value, which becomes ScopeSymbol for the body.
            case 1:
                matched = MatchScopeArgs(args, env, globals);
                if ((object)matched != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = ToTypeBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matched.getHead()), globals);
                break;
            // GetExpType takes no arguments. Any non-empty args counts as a match failure.
            case 0:
                if ((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                    // An empty PairFrame is used as the matched frame, so the body runs in an
                    // environment with one extra, empty frame.
                    matched = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    result = GetExpTypeBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matched.getHead()), globals);
                } else matched = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            }
            // Fallback when args did not match. If exp is the same object as CallXOperator, the
            // result is the empty stream. If exp is a SymbolAtom, exp itself is returned. Any
            // other exp raises OutOfTheLanguageException carrying exp.
            if ((object)matched == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp == (object)TranslatorSymbols.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
    }
    /// <summary>
    /// Type constructor named by GeneratedCast, with type VjExpression. Building one also binds it
    /// to VjExpression in the given environment.
    /// </summary>
    [System.Serializable]
    public class ListRegistrar : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
        /// <summary>
        /// Binds functor to a new ListRegistrar in env. The constructor also defines VjExpression
        /// in the same env, so one call creates two bindings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Define(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.defineVariable(functor, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ListRegistrar(env, globals));
        /// <summary>
        /// Runs when the type is built. DefineFields must come first, because it creates the
        /// TypeSymbol binding that setVariable then overwrites with AType. Each step is forced so
        /// its effect happens before the next line reads the environment. ToType and Trans are
        /// defined last, capturing this env.
        /// </summary>
        public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            DefineFields(env, globals).forceAllSolutions();
            env.setVariable(TranslatorSymbols.TypeSymbol, env.lookupVariable(TranslatorSymbols.AType)).forceAllSolutions();
            // SetContextClassification is run against the AType value and called with TypeName as
            // its only argument.
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TranslatorSymbols.SetContextClassification, env.lookupVariable(TranslatorSymbols.AType)).apply(env.lookupVariable(TranslatorSymbols.TypeName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            env.defineVariable(TranslatorSymbols.ToType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ListClosure(1, env, globals));
            env.defineVariable(TranslatorSymbols.Trans, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ListClosure(2, env, globals));
        }
        /// <summary>
        /// Gives TypeSymbol an initial value of Compound.nil and defines GetExpType as closure id
        /// 0. The value returned is the result of the GetExpType definition, which execbody forces.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineFields(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.TypeSymbol, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            return env.defineVariable(TranslatorSymbols.GetExpType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new ListClosure(0, env, globals));
        }
        /// <summary>
        /// Matches only a compound of exactly two elements, binding the first to AType and the
        /// second to Expression. For example, a pair (T e) yields AType = T and Expression = e. Any
        /// other length returns KStream.theEmptyStream.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp.Length() == 2) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.AType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                // Advancing to cdr moves the second element into car for the next binding.
                exp = exp.cdr;
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Expression, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return frame;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Stores e and g in inherited members and sets type to VjExpression. It then defines
        /// VjExpression in e as this registrar, which makes the registrar visible under that name
        /// as soon as it exists.
        /// </summary>
        public ListRegistrar(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : base(TranslatorSymbols.GeneratedCast) {
            env = e;
            globals = g;
            type = TranslatorSymbols.VjExpression;
            e.defineVariable(TranslatorSymbols.VjExpression, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)this);
        }
    }
    /// <summary>
    /// Closure installed by FunctionRegistrar under one of four ids: 0 for GetExpType, 1 for
    /// GetCompleteName, 2 for ToType and 3 for Trans. apply dispatches on closureid in the same way
    /// as ListClosure.
    /// </summary>
    [System.Serializable]
    public class FunctionClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Callback target for the ifinternalfunction in GetExpTypeBody, using labels 504 and 503
        /// instead of ListClosure's 506 and 505. Label 503 returns TypeSymbol. Label 504 recomputes
        /// it by calling CalcType with no arguments and stores it with setVariable. Other labels
        /// return null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
            case 503:
                result = env.lookupVariable(TranslatorSymbols.TypeSymbol);
                break;
            case 504:
                result = env.setVariable(TranslatorSymbols.TypeSymbol, env.lookupVariable(TranslatorSymbols.CalcType).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
                break;
            }
            return result;
        }
        /// <summary>
        /// Same test as ListClosure.MatchCSharpArgs: exactly one argument equal to CSharp, bare or
        /// inside a typed expression. Success returns an empty frame, and failure returns
        /// KStream.theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCSharpArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TranslatorSymbols.CSharp)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TranslatorSymbols.CSharp)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return frame;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of Trans (id 3). It performs the same sequence as ListClosure's TranslateBody and
        /// TranslateCast, but in one method. There is no ListSymbol step and no extra frame, so all
        /// four definitions are made directly in the environment apply built.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TranslateBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.ExpressionType, env.lookupVariable(TranslatorSymbols.GetTypeName).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.TypeSymbol, env.lookupVariable(TranslatorSymbols.ArrowOperator).apply(env.lookupVariable(TranslatorSymbols.AType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.ExprType, env.lookupVariable(TranslatorSymbols.ArrowOperator).apply(env.lookupVariable(TranslatorSymbols.ExpressionType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.NewExpr, env.lookupVariable(TranslatorSymbols.ArrowOperator).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            // GeneratedCastCs receives TypeSymbol, ExprType and NewExpr in that order. These are
            // the ArrowOperator-wrapped AType, ExpressionType and Expression defined just above.
            return env.lookupVariable(TranslatorSymbols.GeneratedCastCs).apply(env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons(env.lookupVariable(TranslatorSymbols.ExprType).crossCons(env.lookupVariable(TranslatorSymbols.NewExpr).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
        /// <summary>
        /// Accepts one argument of type Scope, as checked by AMHelper.isType, and binds it to
        /// ScopeSymbol. Any other argument list returns KStream.theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchScopeArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslatorSymbols.Scope, exp.car, env, globals)) frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.ScopeSymbol, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return frame;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of ToType (id 2) for functions: applies ToTypeStar to the two-element list (AType
        /// Scope), where Scope is the value MatchScopeArgs bound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ToTypeBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(TranslatorSymbols.ToTypeStar).apply(env.lookupVariable(TranslatorSymbols.AType).crossCons(env.lookupVariable(TranslatorSymbols.ScopeSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Body of GetCompleteName (id 1): runs GetCompleteName through the_sexecuting on the
        /// current Expression value, with an empty argument list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetCompleteNameBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TranslatorSymbols.GetCompleteName, env.lookupVariable(TranslatorSymbols.Expression)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Body of GetExpType (id 0). NullQuery is applied to TypeSymbol, and the result is
        /// flat-mapped through an ifinternalfunction that calls back into ifmethod with labels 504
        /// and 503.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetExpTypeBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(504, 503, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
        /// <summary>
        /// Chosen at construction, and selects one of four match and body pairs in apply. Ids
        /// outside 0 to 3 leave the result null.
        /// </summary>
        private int closureid = 0;
        public FunctionClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
        /// <summary>
        /// Same dispatch and fallback scheme as ListClosure.apply, extended with case 1 for
        /// GetCompleteName.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched = null;
            switch (closureid) {
            // Trans: requires the single CSharp marker before generating the cast.
            case 3:
                matched = MatchCSharpArgs(args, env, globals);
                if ((object)matched != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = TranslateBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matched.getHead()), globals);
                break;
            // ToType: requires a single Scope value.
            case 2:
                matched = MatchScopeArgs(args, env, globals);
                if ((object)matched != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = ToTypeBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matched.getHead()), globals);
                break;
            // GetCompleteName takes no arguments, and it runs in an environment extended with an
            // empty frame.
            case 1:
                if ((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                    matched = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    result = GetCompleteNameBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matched.getHead()), globals);
                } else matched = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            // GetExpType also takes no arguments. Any supplied args make this a match failure.
            case 0:
                if ((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                    matched = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    result = GetExpTypeBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matched.getHead()), globals);
                } else matched = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            }
            // Fallback when nothing matched. A CallXOperator exp gives the empty stream, a
            // SymbolAtom exp is returned as is, and anything else throws
            // OutOfTheLanguageException.
            if ((object)matched == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp == (object)TranslatorSymbols.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
    }
    /// <summary>
    /// Type constructor named by CastDollar. It uses the same two-element match as ListRegistrar
    /// but installs FunctionClosure instances, including an extra GetCompleteName.
    /// </summary>
    [System.Serializable]
    public class FunctionRegistrar : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
        /// <summary>
        /// Binds functor to a new FunctionRegistrar. The constructor also binds VjExpression to it
        /// in env.
        /// </summary>
        public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Define(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.defineVariable(functor, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FunctionRegistrar(env, globals));
        /// <summary>
        /// Same order as ListRegistrar.execbody, with GetCompleteName (id 1) defined right after
        /// DefineFields. TypeSymbol must already exist from DefineFields before setVariable assigns
        /// AType to it, and each step is forced so the next one sees its effect.
        /// </summary>
        public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            DefineFields(env, globals).forceAllSolutions();
            env.defineVariable(TranslatorSymbols.GetCompleteName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FunctionClosure(1, env, globals));
            env.setVariable(TranslatorSymbols.TypeSymbol, env.lookupVariable(TranslatorSymbols.AType)).forceAllSolutions();
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TranslatorSymbols.SetContextClassification, env.lookupVariable(TranslatorSymbols.AType)).apply(env.lookupVariable(TranslatorSymbols.TypeName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            env.defineVariable(TranslatorSymbols.ToType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FunctionClosure(2, env, globals));
            env.defineVariable(TranslatorSymbols.Trans, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FunctionClosure(3, env, globals));
        }
        /// <summary>
        /// Initializes TypeSymbol to Compound.nil and defines GetExpType as closure id 0. execbody
        /// forces the returned definition.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineFields(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.TypeSymbol, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            return env.defineVariable(TranslatorSymbols.GetExpType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new FunctionClosure(0, env, globals));
        }
        /// <summary>
        /// Requires exactly two elements. The first is bound to AType and the second to Expression,
        /// and any other length returns KStream.theEmptyStream.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp.Length() == 2) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.AType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Expression, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return frame;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Fills the inherited env, globals and type members, using VjExpression as the type. It
        /// then binds VjExpression in e to this instance.
        /// </summary>
        public FunctionRegistrar(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : base(TranslatorSymbols.CastDollar) {
            env = e;
            globals = g;
            type = TranslatorSymbols.VjExpression;
            e.defineVariable(TranslatorSymbols.VjExpression, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)this);
        }
    }
}
