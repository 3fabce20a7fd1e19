/*
 * Implements a family of special-form closures for the Kablok evaluator in one class that switches
 * on an integer closure id. apply runs the matcher for that id against the argument list. A match
 * yields a binding frame, which is adjoined to the captured environment before the matching body
 * method runs; no match falls through to a shared fallback. Closure 0 runs a fixed sequence of
 * calls on variables such as Params, Body and VariableArgsFunc, and creates closures 1 to 5 along
 * the way, plus closure 6 when a NotFound error is caught. ifmethod and call resume that work when
 * ifinternalfunction, GenericInternalFunction or GenericPromise objects call back with a label,
 * and two nested SchMatcherFunc classes match the nested shapes that closures 2 and 4 accept.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq
{
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using System;

    /// <summary>
    /// Serializable closure whose behaviour is chosen by closureid. Ids 0 to 7 each pair one
    /// argument matcher with one body method; the matcher returns a frame on success or
    /// theEmptyStream on failure.
    /// </summary>
    [System.Serializable]
    public class SpecialFormClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {

        /// <summary>
        /// Branch bodies for the ifinternalfunction stages built in RegisterSpecialForms. Each
        /// stage names two labels: (296, 295), (298, 297), (300, 299) and (302, 301). The stage
        /// decides from the incoming value which of its two labels runs; this method only supplies
        /// the work for the chosen label.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // Label 301 pairs with 302 and gives TRUE without evaluating anything.
                case 301:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                // Label 302 runs the function-type update through TryEvaluateForm, which can yield
                // an interleaved stream or a caught NotFound error.
                case 302:
                    result = this.TryEvaluateForm(env, globals);
                    break;
                // Labels 299 and 300 map the HasReturn outcome onto TRUE or FALSE. The following
                // stage, (302, 301), then branches on that boolean.
                case 299:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 300:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // Label 297 is the alternative to 298 and leaves VariableArgsFunc untouched.
                case 297:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                // Applies Segment to NameSymbol as a one-element list and wraps that in another
                // one-element list. It cross-appends this after the current VariableArgsFunc,
                // applies Segment to the combined value, and stores the result back with
                // setVariable.
                case 298:
                    result = env.setVariable(SymbolRegistry.VariableArgsFunc, env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.VariableArgsFunc).crossAppend(env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Flowable)null, globals));
                    break;
                // Label 295 gives FALSE on the branch where IsVariableArgs is not consulted.
                case 295:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // Label 296 applies IsVariableArgs to Body as a one-element argument list; its
                // result feeds the (298, 297) stage.
                case 296:
                    result = env.lookupVariable(SymbolRegistry.IsVariableArgs).apply(env.lookupVariable(SymbolRegistry.Body).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals);
                    break;
            }
            // A label not listed above leaves result null.
            return result;
        }


        /// <summary>
        /// Matcher for closure 7. It accepts exactly one argument and binds nothing, returning the
        /// empty PairFrame. For (a) it matches; for () or (a b) it returns theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNotArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                return cframe;
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }




        /// <summary>
        /// Body of closure 7: FALSE whatever the argument was, since its matcher binds nothing.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable NotFormResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }




        /// <summary>
        /// Body of closure 0. Each statement is forced with forceAllSolutions before the next one
        /// starts, so the order below is the order of side effects. HasReturn is defined from
        /// closures 1 and 2. Closure 1 answers FALSE for any single argument. Closure 2 answers
        /// TRUE for a DollarReturn-shaped argument. PreProcessGlobal is defined from closures 3 and
        /// 4. Closure 3 yields nil for any single argument. Closure 4 handles the DollarFieldsDecl
        /// shape.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RegisterSpecialForms(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolRegistry.HasReturn, (new SpecialFormClosure(1, env, globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolRegistry.HasReturn, (new SpecialFormClosure(2, env, globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolRegistry.PreProcessGlobal, (new SpecialFormClosure(3, env, globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolRegistry.PreProcessGlobal, (new SpecialFormClosure(4, env, globals)))).forceAllSolutions();
            // Body is run through the PreProcessGlobal just defined; this has to come after both
            // defineVariable calls for it.
            env.lookupVariable(SymbolRegistry.PreProcessGlobal).apply(env.lookupVariable(SymbolRegistry.Body).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals).forceAllSolutions();
            // SetEnvironment here and RestoreEnvironment in the return statement are each called
            // with an empty argument list, and they bracket every step in between.
            env.lookupVariable(SymbolRegistry.SetEnvironment).apply(((Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals).forceAllSolutions();
            // MapSegment receives closure 5 and Params. Closure 5 accepts one item and binds it as
            // P. For an item shaped DollarParam(type, name, DoubleDollarInit(value)) it calls
            // SetVarInitValue(name, value). Items without that shape give nil and change nothing.
            env.lookupVariable(SymbolRegistry.MapSegment).apply((new SpecialFormClosure(5, env, globals)).crossCons(env.lookupVariable(SymbolRegistry.Params).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Flowable)null, globals).forceAllSolutions();
            // This is a two-stage conditional. IsEmptySegment(Params) is branched by
            // ifinternalfunction to label 296 (IsVariableArgs on Body) or 295 (FALSE). That value
            // is then branched to 298 (extend VariableArgsFunc with the current name) or 297
            // (TRUE). Because the stages are flatmapped, each solution of the first stream runs
            // through both.
            env.lookupVariable(SymbolRegistry.IsEmptySegment).apply(env.lookupVariable(SymbolRegistry.Params).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals).flatmap((InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(296, 295, ((Ifable)this), env, globals))).flatmap((InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(298, 297, ((Ifable)this), env, globals))).forceAllSolutions();
            // Passes CurrentFileName, VarArgsFuncHash and VariableArgsFunc to PutHash. This must
            // follow the previous statement, so that the value passed includes any segment added
            // by label 298.
            env.lookupVariable(SymbolRegistry.PutHash).apply(env.lookupVariable(SymbolRegistry.CurrentFileName).crossCons(env.lookupVariable(SymbolRegistry.VarArgsFuncHash).crossCons(env.lookupVariable(SymbolRegistry.VariableArgsFunc).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Flowable)null, globals).forceAllSolutions();
            // HasReturn(Body) goes through (300, 299), which turns its outcome into FALSE or TRUE.
            // It then goes through (302, 301). Label 302 sets the function's type to the
            // DollarVoid value via TryEvaluateForm; label 301 returns TRUE.
            env.lookupVariable(SymbolRegistry.HasReturn).apply(env.lookupVariable(SymbolRegistry.Body).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals).flatmap((InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(300, 299, ((Ifable)this), env, globals))).flatmap((InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(302, 301, ((Ifable)this), env, globals))).forceAllSolutions();
            // This stream is not forced here; it is handed to the caller of apply as the result of
            // closure 0.
            return env.lookupVariable(SymbolRegistry.RestoreEnvironment).apply(((Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals);
        }
        /// <summary>
        /// Handles only an exception whose type is equalp to the quoted NotFound atom. Any other
        /// exception is rethrown unchanged, so outer handlers still see it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable HandleUserThrow(Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {

            // CheckKeywordFrame returns theEmptyStream for every type other than the quoted
            // NotFound, and that result means rethrow.
            if ((this.CheckKeywordFrame(c.type, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals) == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                throw c;
            // A handled exception becomes a new closure 6, flatmapped through
            // KCatchInternalFunction with the exception. Closure 6 binds its single argument as
            // Error and yields nil.
            return (new SpecialFormClosure(6, env, globals)).flatmap((InternalFunction)(new Zenletia.Kablok.Runtime.utils.KCatchInternalFunction(c, globals)));
        }
        /// <summary>
        /// Matcher for closure 6. Exactly one argument is bound as Error in a fresh frame; any
        /// other argument count gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArg(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.Error, exp.car));
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }


        /// <summary>
        /// Body of closure 6: the bound Error value is ignored and nil is returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EmptyListResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
        }





        /// <summary>
        /// Interleaves the head of a result stream with the rest, which is computed lazily. Empty
        /// and single-element streams are returned as they are. Otherwise the GenericPromise with
        /// label 2 later calls back into call, which takes the tail and runs this method on it
        /// again. So a stream a, b, c becomes a interleaved with (b interleaved with c).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveResults(Zenletia.Kablok.Runtime.evaluator.streams.Flowable result, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The singleton check stops the recursion. Without it, call label 2 would keep taking
            // tails of an exhausted stream.
            if ((result == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream || result.isSingletonStream()))
                return result;
            return result.getHead().interleave((new GenericPromise(this, 2, new object[] { result, env, globals })));
        }
        /// <summary>
        /// Runs EvaluateLetBindings inside a guard for user-thrown errors. When it throws,
        /// HandleUserThrow either rethrows or turns the error into a catch stream. When it returns,
        /// its stream is passed through InterleaveResults.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryEvaluateForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable cbranch = null;
            try
            {
                result = this.EvaluateLetBindings(env, globals);
            }
            catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c)
            {
                cbranch = this.HandleUserThrow(c, env, globals);
            }
            // A null cbranch marks the path where no exception was caught, so only then is the
            // normal result interleaved.
            if ((cbranch == null))
                cbranch = this.InterleaveResults(result, env, globals);
            return cbranch;
        }


        /// <summary>
        /// Returns cframe unchanged only when exp is equalp to a QuotedAtom wrapping NotFound;
        /// otherwise it returns theEmptyStream. HandleUserThrow passes the thrown exception's type
        /// and the empty PairFrame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckKeywordFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            if ((!exp.equalp((new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom(SymbolRegistry.NotFound)))))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            result = cframe;
            return result;
        }


        /// <summary>
        /// Defines MethodHandle as the result of applying the_sexecuting(LookupFunctionDecl, value
        /// of St) to NameSymbol. The definition is forced first so that MethodHandle exists when
        /// the next line reads it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLetBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolRegistry.MethodHandle, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolRegistry.LookupFunctionDecl, env.lookupVariable(SymbolRegistry.St)).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals))).forceAllSolutions();
            // Calls SetFunctionType with MethodHandle and the value DollarVoid yields for an empty
            // argument list.
            env.lookupVariable(SymbolRegistry.SetFunctionType).apply(env.lookupVariable(SymbolRegistry.MethodHandle).crossCons(env.lookupVariable(SymbolRegistry.DollarVoid).apply(((Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Flowable)null, globals).forceAllSolutions();
            // Stores MethodHandle's own value back with setVariable; that call's result is what
            // TryEvaluateForm receives and interleaves.
            return env.setVariable(SymbolRegistry.MethodHandle, env.lookupVariable(SymbolRegistry.MethodHandle));
        }
        /// <summary>
        /// Matcher for closure 5, the function MapSegment receives with Params. Exactly one
        /// argument is bound as P; any other count gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.P, exp.car));
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 5; it passes the frame-adjoined environment straight to
        /// EvaluateCondClauses.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ForwardEvaluateClauses(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return (this.EvaluateCondClauses(env, globals));
        }


        /// <summary>
        /// Takes the head of P and matches it against DollarParam(TypeSymbol, NameSymbol,
        /// DoubleDollarInit(InitValue)). On a match, SetVarInitValue is called with the name and
        /// the initial value; otherwise nil is returned and nothing is called. For example,
        /// DollarParam(int, x, DoubleDollarInit(5)) binds int, x and 5 and calls SetVarInitValue(x,
        /// 5). DollarParam(int, x) has only two arguments, so it gives nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCondClauses(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp result = env.lookupVariable(SymbolRegistry.P).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable cframe = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame ccframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // cframe is assigned inside the condition, so the matcher result is both tested and
            // kept for the adjoin below.
            if (((cframe = this.MatchCondHead(result, ccframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
            {
                // The local env is replaced by the adjoined one, so the lookups on the next line
                // see NameSymbol and InitValue from this match.
                env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead())));
                return env.lookupVariable(SymbolRegistry.SetVarInitValue).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(env.lookupVariable(SymbolRegistry.InitValue).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Flowable)null, globals);
            }
            else
            {
                return (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
            }
        }
        /// <summary>
        /// First step of the DollarParam pattern. wfeFunctorCheckExpression must accept exp for
        /// DollarParam (a null return means it does not), and then its arguments (the cdr) go to
        /// MatchTwoThenRest.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCondHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DollarParam))) != (null)))
                return (this.MatchTwoThenRest(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals));
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds the first argument as TypeSymbol and the second as NameSymbol, then requires
        /// exactly one more argument, which MatchLastClause checks. Fewer or more than three
        /// arguments give theEmptyStream. Each addBinding result is assigned back to cframe, so the
        /// bindings accumulate.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTwoThenRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.TypeSymbol, exp.car));
                exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp.cdr));
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.NameSymbol, exp.car));
                exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp.cdr));
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // The third argument must also be the last: a fourth argument fails the cdr check.
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                return (this.MatchLastClause(exp.car, cframe, env, globals));
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// The third DollarParam argument must pass wfeFunctorCheckExpression for DoubleDollarInit;
        /// its own arguments go to MatchSingleClause.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLastClause(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DoubleDollarInit))) != (null)))
                return (this.MatchSingleClause(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals));
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// DoubleDollarInit must have exactly one argument, bound as InitValue. The frame that
        /// carries all three bindings is the match result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleClause(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.InitValue, exp.car));
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Matcher for closure 4. It requires exactly one argument and hands it to MatchSchArgs
        /// with a ListPatternMatcher over this env. Each resulting frame is flatmapped through
        /// SchMatcherInternalFunction, which is given the symbol S, a second ListPatternMatcher and
        /// the same argument. EvaluateSexecuting later reads G from the matcher's bindings and S.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSchemePattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                return (new Zenletia.Kablok.Runtime.matcher.MatchSchArgs().apply((new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList((new SpecialFormClosure.ListPatternMatcher(env)), null)), exp.car, cframe, env, globals).flatmap((InternalFunction)(new Zenletia.Kablok.Runtime.matcher.SchMatcherInternalFunction(SymbolRegistry.S, (new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList((new SpecialFormClosure.ListPatternMatcher(env)), null)), exp.car, env))));
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 4, and of call label 1 for every frame. It depends on G and S being
        /// bound by the closure 4 match in the environment it receives.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSexecuting(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // the_sexecuting is given PreProcess and the value of G; the result is applied with no
            // arguments and forced before the next step.
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolRegistry.PreProcess, env.lookupVariable(SymbolRegistry.G)).apply(((Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals).forceAllSolutions();
            // Applies Caret to S and the value DollarBlock yields for no arguments, then passes
            // the result to PreProcessGlobal. RegisterSpecialForms defines PreProcessGlobal from
            // closures 3 and 4, so a nested match can run this method again.
            return env.lookupVariable(SymbolRegistry.PreProcessGlobal).apply(env.lookupVariable(SymbolRegistry.Caret).apply(env.lookupVariable(SymbolRegistry.S).crossCons(env.lookupVariable(SymbolRegistry.DollarBlock).apply(((Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Flowable)null, globals).crossCons((Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals);
        }
        /// <summary>
        /// Matcher for closure 3. Exactly one argument is bound as XSymbol, the same shape as
        /// BindSingleTest.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleParam(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.XSymbol, exp.car));
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 3: nil, whatever argument was bound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EmptyListValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
        }
        /// <summary>
        /// Matcher for closure 2. It has the same structure as MatchSchemePattern but uses
        /// SegmentPatternMatcher and the symbol Sch, so the argument is checked against the
        /// DollarReturn shape.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSchemeHeadPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                return (new Zenletia.Kablok.Runtime.matcher.MatchSchArgs().apply((new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList((new SpecialFormClosure.SegmentPatternMatcher(env)), null)), exp.car, cframe, env, globals).flatmap((InternalFunction)(new Zenletia.Kablok.Runtime.matcher.SchMatcherInternalFunction(SymbolRegistry.Sch, (new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList((new SpecialFormClosure.SegmentPatternMatcher(env)), null)), exp.car, env))));
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 2 and of call label 0: TRUE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TrueResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
        }
        /// <summary>
        /// Matcher for closure 1. Exactly one argument is bound as XSymbol; any other count gives
        /// theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleTest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.XSymbol, exp.car));
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 1: FALSE for any single argument. By contrast, closure 2 gives TRUE only
        /// when its pattern matches.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FalseResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }

        /// <summary>
        /// Evaluates the strict function fullfilling the required information state
        /// </summary>
        /// <param name="label">Label that identifies the strict function</param>
        /// <param name="state">Information needed by the strict function</param>
        /// <param name="arg">Argument value</param>
        /// <returns>A flowable object, created by the evaluation of the specified strict function and the given information state</returns>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // Labels 0 and 1 come from the GenericInternalFunction objects that apply builds
                // for closures 2 and 4 when exp is CallXOperator. state holds only globals, arg is
                // one solution whose head is the match frame, and env is the closure's captured
                // environment.
                case 0:
                    // The adjoined environment goes through the shared static
                    // InternalFunction.addjoinresult and is read straight back on the next line.
                    InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    result = TrueResult(InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)state[0]));
                    break;
                case 1:
                    InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    result = EvaluateSexecuting(InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)state[0]));
                    break;
                // Label 2 comes from the GenericPromise in InterleaveResults; state is { stream,
                // environment, globals } in that order.
                case 2:
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable result2 = null;
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable cbranch = null;
                    try
                    {
                        // tail() is the guarded call. A user error raised while producing the rest
                        // of the stream is routed to HandleUserThrow, just as in TryEvaluateForm.
                        result2 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0]).tail();
                    }
                    catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c)
                    {
                        cbranch = HandleUserThrow(c, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[2]));
                    }
                    if ((cbranch == null))
                        cbranch = this.InterleaveResults(result2, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[2]));
                    result = cbranch;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Selects the matcher and body pair in apply; it is set once by the constructor.
        /// </summary>
        int closureid = 0;

        /// <summary>
        /// env goes to the ClosureAtom base and is read later as env in apply and call. globals is
        /// not stored; apply receives it as a parameter and call receives it in its state array.
        /// </summary>
        public SpecialFormClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }


        /// <summary>
        /// For the current closureid, runs the matcher on args. If the matcher gives a frame, the
        /// body runs in this.env adjoined with that frame's head. If it gives theEmptyStream, the
        /// fallback after the switch decides the result. The second parameter, exp, steers that
        /// fallback, and for closures 2 and 4 it also decides whether every solution is processed.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable cframe = null;
            switch (this.closureid)
            {
                // Closure 6 is built by HandleUserThrow for a caught NotFound error.
                case 6:
                    cframe = BindSingleArg(args, env, globals);
                    if ((cframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        result = EmptyListResult(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                    break;
                // Closure 5 is the per-item function given to MapSegment.
                case 5:
                    cframe = BindSingleBody(args, env, globals);
                    if ((cframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        result = ForwardEvaluateClauses(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                    break;
                // Closure 4 is one of the two PreProcessGlobal definitions.
                case 4:
                    cframe = MatchSchemePattern(args, env, globals);
                    if ((cframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    {
                        // Without CallXOperator, only the first frame (getHead) is used. With it,
                        // every frame is sent through call label 1, so each solution runs
                        // EvaluateSexecuting.
                        if ((exp != SymbolRegistry.CallXOperator))
                            result = (this.EvaluateSexecuting(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals));
                        else
                            result = cframe.flatmap((InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { globals })));
                    }
                    break;
                // Closure 3 is the other PreProcessGlobal definition.
                case 3:
                    cframe = BindSingleParam(args, env, globals);
                    if ((cframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        result = EmptyListValue(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                    break;
                // Closure 2 is one of the two HasReturn definitions.
                case 2:
                    cframe = MatchSchemeHeadPattern(args, env, globals);
                    if ((cframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    {
                        // Same split as closure 4, with call label 0 producing TRUE for every
                        // frame.
                        if ((exp != SymbolRegistry.CallXOperator))
                            result = (this.TrueResult(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals));
                        else
                            result = cframe.flatmap((InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { globals })));
                    }
                    break;
                // Closure 1 is the other HasReturn definition.
                case 1:
                    cframe = BindSingleTest(args, env, globals);
                    if ((cframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        result = FalseResult(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                    break;
                // Closure 7 matches one argument without binding it and answers FALSE.
                case 7:
                    cframe = MatchNotArgs(args, env, globals);
                    if ((cframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        result = NotFormResult(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                    break;
                // Closure 0 takes no arguments; a non-empty args list is treated as a failed
                // match.
                case 0:
                    if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    {
                        // The empty PairFrame is the match frame, so RegisterSpecialForms runs in
                        // this.env adjoined with no new bindings.
                        cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = RegisterSpecialForms(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                    }
                    else
                        cframe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
            }
            // Fallback for a failed match. With CallXOperator, the answer is the empty stream,
            // meaning no solutions. If exp is a SymbolAtom, it is returned unchanged. Anything
            // else raises OutOfTheLanguageException, including null, which every apply call
            // written in this class passes. A successful match does not reach this block, because
            // cframe then holds a frame.
            if ((cframe == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
            {
                if ((exp == SymbolRegistry.CallXOperator))
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
                    result = exp;
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            // For a closureid outside 0 to 7, neither cframe nor result is assigned, so this
            // returns null.
            return result;
        }
        /// <summary>
        /// Matcher given to MatchSchArgs for closure 4. It accepts DollarFieldsDecl whose first
        /// argument is exactly DoubleDollarModifiers(DollarGlobal()), followed by at least one more
        /// argument. It binds T to that next argument, DSymbol to a SegmentAtom of whatever
        /// follows, and G to the whole expression.
        /// </summary>
        [System.Serializable]
        public class ListPatternMatcher : Zenletia.Kablok.Runtime.matcher.SchMatcherFunc
        {

            Zenletia.Kablok.Runtime.evaluator.environments.Environment env = null;

            public ListPatternMatcher(Zenletia.Kablok.Runtime.evaluator.environments.Environment e)
            {
                this.env = e;
            }


            /// <summary>
            /// Runs the structural match; then, for every frame it yields, call label 1 adds G. exp
            /// is captured in the state array as passed in, so G is the original expression, not
            /// the value wfeFunctorCheckExpression returns.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWithContinuation(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
                result = MatchPatternList(exp, cframe, env, globals);
                return result.flatmap((InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { exp, env, globals })));
            }

            /// <summary>
            /// Label 1 step: binds G to the whole expression in a frame that has already matched.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindMatchedItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.G, exp));
                return cframe;
            }

            /// <summary>
            /// DollarFieldsDecl functor check; its arguments go to MatchListElements.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternList(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DollarFieldsDecl))) != (null)))
                    return (this.MatchListElements(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals));
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            /// <summary>
            /// Needs at least one argument. The first is matched by MatchCarPattern, and each
            /// resulting frame continues through call label 0 with the remaining arguments saved in
            /// state.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    return (MatchCarPattern(exp.car, cframe, env, globals).flatmap((InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }))));
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            /// <summary>
            /// Requires one more argument after the first, bound as T; whatever follows, possibly
            /// nothing, becomes the DSymbol segment. For example, arguments (m, t, a, b) bind T to
            /// t and DSymbol to a segment over (a b). Arguments (m) alone fail here.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLeadingElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                {
                    cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.T, exp.car));
                    exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp.cdr));
                }
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return (this.BindSegmentTail(exp, exp, cframe, env, globals));
            }
            /// <summary>
            /// Binds DSymbol to a SegmentAtom over exp ending at nil, which is the whole remaining
            /// list. An empty remainder gives a segment over nil rather than a failure.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.DSymbol, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            }
            /// <summary>
            /// The first DollarFieldsDecl argument must pass the DoubleDollarModifiers check.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCarPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DoubleDollarModifiers))) != (null)))
                    return (this.MatchSingleElement(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals));
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            /// <summary>
            /// DoubleDollarModifiers must have exactly one argument.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    return (this.MatchEmptyTail(exp.car, cframe, env, globals));
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            /// <summary>
            /// That argument must pass the DollarGlobal check.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DollarGlobal))) != (null)))
                    return (this.MatchEndOfList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals));
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            /// <summary>
            /// DollarGlobal must have no arguments at all; only then is the accumulated frame
            /// returned.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndOfList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                    return cframe;
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }


            /// <summary>
            /// Evaluates the name strict function node fullfilling the required information state
            /// </summary>
            /// <param name="label">Label that identifies the strict function node</param>
            /// <param name="state">Information needed by the strict function node</param>
            /// <param name="arg">Argument value</param>
            /// <returns>A flowable object, created by the evaluation of the specified strict function and the given information state.</returns>
            public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
                switch (label)
                {
                    // Label 0 continues after MatchCarPattern: arg is a frame it produced, and
                    // state holds the remaining arguments, env and globals.
                    case 0:
                        result = (this.MatchLeadingElement(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[2])));
                        break;
                    // Label 1 is the final step of MatchWithContinuation; state[0] is the whole
                    // expression to bind as G.
                    case 1:
                        result = (this.BindMatchedItem(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[2])));
                        break;
                }
                return result;
            }


            /// <summary>
            /// Entry point used by the matcher framework; it delegates to MatchWithContinuation.
            /// </summary>
            public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                return (this.MatchWithContinuation(exp, cframe, env, globals));
            }

        }

        /// <summary>
        /// Matcher given to MatchSchArgs for closure 2. It accepts DollarReturn with at least one
        /// argument, binding XSymbol to the first and S0 to a SegmentAtom over the rest. For
        /// example, DollarReturn(v) binds XSymbol to v and S0 to a segment over nil, while
        /// DollarReturn with no arguments fails. Unlike ListPatternMatcher, it does not bind G.
        /// </summary>
        [System.Serializable]
        public class SegmentPatternMatcher : Zenletia.Kablok.Runtime.matcher.SchMatcherFunc
        {

            Zenletia.Kablok.Runtime.evaluator.environments.Environment env = null;

            public SegmentPatternMatcher(Zenletia.Kablok.Runtime.evaluator.environments.Environment e)
            {
                this.env = e;
            }


            /// <summary>
            /// DollarReturn functor check; its arguments go to MatchFirstElement.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSchemeHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DollarReturn))) != (null)))
                    return (this.MatchFirstElement(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals));
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            /// <summary>
            /// Binds the first argument as XSymbol; an empty argument list gives theEmptyStream.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                {
                    cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.XSymbol, exp.car));
                    exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp.cdr));
                }
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return (this.BindRestSegment(exp, exp, cframe, env, globals));
            }
            /// <summary>
            /// Binds S0 to a SegmentAtom over the remaining arguments ending at nil; an empty
            /// remainder still matches.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.S0, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            }

            /// <summary>
            /// Entry point used by the matcher framework; it delegates to MatchSchemeHead.
            /// </summary>
            public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                return (this.MatchSchemeHead(exp, cframe, env, globals));
            }

        }
    }

}
