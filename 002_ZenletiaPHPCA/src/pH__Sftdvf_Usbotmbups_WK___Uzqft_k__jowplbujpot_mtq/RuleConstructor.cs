/*
 * Matches a list-shaped statement expression and returns a lazy stream of binding frames, or the
 * empty stream when nothing matches. It also installs a set of named goals into an environment.
 * match chains the steps with flatmap: it checks the head form, binds the first argument, tests
 * the second argument three ways and checks it as a variable string, then handles one optional
 * trailing element. Each step resumes through GenericInternalFunction or GenericPromise objects
 * that carry a numeric label back into call, which dispatches to the next method. interleave
 * merges alternative branches, and promise branches run through call rather than at creation.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq {
    [Serializable]
    public class RuleConstructor : TypeConstructor {
        /// <summary>
        /// Binds the functor symbol to a new instance. The constructor also defines
        /// VjStatementExpression, so one call makes the instance reachable under both names. The
        /// returned flowable is the result of defining the functor.
        /// </summary>
        public static Flowable Install (SymbolAtom functor, Environment env, Globals globals) {
            return env.defineVariable (functor, new RuleConstructor (env, globals));
        }
        /// <summary>
        /// The order is fixed: the first relations, then the secondary ones, then Myself is applied
        /// to a one-element list holding Self's value. Myself is looked up only after
        /// DefineSecondaryRelations has bound it, so moving that call later would look up an
        /// unbound name. Each stream is forced so its definitions take effect before the next step.
        /// </summary>
        public override void execbody (Environment env, Globals globals) {
            ((Sexp)DefineFirstRelation (env, globals)).forceAllSolutions();
			((Sexp)DefineSecondaryRelations (env, globals)).forceAllSolutions();
			((Sexp)env.lookupVariable(SymbolConstants.Myself).apply(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil), null, globals)).forceAllSolutions();
			// ToType takes LabeledGoal label 3, following labels 0 to 2 used by GetExpType, Myself
			// and Clone.
			env.defineVariable(SymbolConstants.ToType, new LabeledGoal(3, env, globals));
			env.defineVariable(SymbolConstants.CalcType, new RuleClosure2(0, env, globals));
			env.defineVariable(SymbolConstants.PreProcess, new RuleClosure2(1, env, globals));
			env.defineVariable(SymbolConstants.Trans, new RuleClosure2(2, env, globals));
        }
        /// <summary>
        /// Binds TSelf and MyType to the empty list, and Myself and Clone to labeled goals 1 and 2.
        /// The first three streams are forced here, and Clone's is returned for execbody to force.
        /// </summary>
        public Flowable DefineSecondaryRelations (Environment env, Globals globals) {
            ((Sexp)env.defineVariable(SymbolConstants.TSelf, Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(SymbolConstants.Myself, new LabeledGoal(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(SymbolConstants.MyType, Compound.nil)).forceAllSolutions();
            return env.defineVariable(SymbolConstants.Clone, new LabeledGoal(2, env, globals));
        }
        /// <summary>
        /// Binds TypeKeyword to the empty list and GetExpType to labeled goal 0, returning the
        /// latter's stream.
        /// </summary>
        public Flowable DefineFirstRelation (Environment env, Globals globals) {
            ((Sexp)env.defineVariable(SymbolConstants.TypeKeyword, Compound.nil)).forceAllSolutions();
            return env.defineVariable(SymbolConstants.GetExpType, new LabeledGoal(0, env, globals));
        }
        /// <summary>
        /// Starts from the empty frame and fails on an empty list. Each frame produced by the head
        /// check resumes at label 7 with the remaining elements, which go to BindArgumentList.
        /// </summary>
        public override Flowable match (Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((Object) exp != Compound.nil) {
                return ParseHeadFunctor (exp.car, cframe, env, globals).flatmap (new GenericInternalFunction(this, 7, exp.cdr, env, globals));
            } else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Needs at least two remaining elements. The first is bound to ConstantId. The second goes
        /// through SolveWithContinuation. Whatever follows reaches SolveDisjunction through label
        /// 6. A list holding only the head and one argument yields the empty stream.
        /// </summary>
        public Flowable BindArgumentList (Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((Object) exp != Compound.nil) {
                cframe = cframe.addBinding(new Binding(SymbolConstants.ConstantId, exp.car));
                exp = exp.cdr;
            } else
                return KStream.theEmptyStream;
            if ((Object) exp != Compound.nil) {
                return SolveWithContinuation (exp.car, cframe, env, globals).flatmap (new GenericInternalFunction(this, 6, exp.cdr, env, globals));
            } else
                return KStream.theEmptyStream;
        }
        public Flowable SolveDisjunction (Compound exp, Frame cframe, Environment env, Globals globals) {
            return SolveDisjunctionBranches (exp, cframe, env, globals);
        }
        /// <summary>
        /// Accepts at most one trailing element. With none left, HasCaseSensitive becomes FALSE.
        /// With (x), IsCaseInsensitive becomes x and the (TRUE) list binds HasCaseSensitive to
        /// TRUE, while the interleaved (FALSE x) branch fails because its cdr is not nil. With (x
        /// y), both BindLastTerm calls see a non-nil cdr, so the result is empty.
        /// </summary>
        public Flowable SolveDisjunctionBranches (Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((Object) Compound.nil == (Object) exp)
                return BindLastTerm (new Compound(Globals.FALSE, exp), cframe, env, globals);
            else {
                Flowable matchresult = BindSingleTerm (exp.car, cframe, env, globals);
                if ((Object) matchresult != KStream.theEmptyStream)
                    return BindLastTerm (new Compound(Globals.TRUE, exp.cdr), (Frame) matchresult, env, globals).interleave ((Forzable) BindLastTerm (new Compound(Globals.FALSE, exp), cframe, env, globals));
                else
                    return BindLastTerm (new Compound(Globals.FALSE, exp), cframe, env, globals);
            }
        }
        public Flowable BindSingleTerm (Sexp exp, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.IsCaseInsensitive, exp));
            return cframe;
        }
        /// <summary>
        /// Succeeds only for a one-element list, binding that element to HasCaseSensitive. Callers
        /// cons a TRUE or FALSE flag onto what remains, so the flag is kept only when nothing
        /// followed it.
        /// </summary>
        public Flowable BindLastTerm (Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((Object) exp != Compound.nil && (Object) exp.cdr == Compound.nil) {
                cframe = cframe.addBinding(new Binding(SymbolConstants.HasCaseSensitive, exp.car));
                return cframe;
            } else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// For each frame from SolveOrDefer, label 5 runs SolveRuleBody and then, through label 4,
        /// BindRestTerm. The argument ends up bound to both XVariable and InitialValue only in
        /// frames that pass the variable-string check.
        /// </summary>
        public Flowable SolveWithContinuation (Sexp exp, Frame cframe, Environment env, Globals globals) {
            Flowable matchresult = null;
            matchresult = SolveOrDefer (exp, cframe, env, globals);
            return matchresult.flatmap (new GenericInternalFunction(this, 5, exp, env, globals));
        }
        public Flowable BindRestTerm (Sexp exp, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.InitialValue, exp));
            return cframe;
        }
        /// <summary>
        /// XVariable must be bound first, because RunCheckedGoal reads it from the environment
        /// adjoined with this frame.
        /// </summary>
        public Flowable SolveRuleBody (Sexp exp, Frame cframe, Environment env, Globals globals) {
            return CheckGoalResult (BindGoalFrame (exp, cframe, env, globals), env, globals);
        }
        /// <summary>
        /// An empty input stays empty. A single answer keeps the frame unless that answer is FALSE.
        /// With several answers, label 3 maps each one, yielding the frame for every non-FALSE
        /// answer and dropping FALSE ones, so one frame can appear once per accepting answer.
        /// </summary>
        public Flowable CheckGoalResult (Flowable matchresult, Environment env, Globals globals) {
            if ((Object) matchresult == KStream.theEmptyStream)
                return KStream.theEmptyStream;
            else {
                Flowable continuation = null;
                // Adjoining the frame exposes its bindings as variables for the lookups inside
                // RunCheckedGoal.
                continuation = RunCheckedGoal (env.adjoin((Frame) matchresult), globals);
                if ((Object) continuation == KStream.theEmptyStream)
                    continuation = KStream.theEmptyStream;
                else
                if (continuation.isSingletonStream())
                    if ((Object) continuation != Globals.FALSE)
                        continuation = matchresult;
                    else
                        continuation = KStream.theEmptyStream;
                else
                    continuation = continuation.flatmap (new GenericInternalFunction(this, 3, matchresult));
                return continuation;
            }
        }
        /// <summary>
        /// Applies IsVariableString's value to a one-element list holding XVariable's value. Each
        /// result is mapped through ifmethod labels 1110 and 1109, which produce FALSE and TRUE.
        /// </summary>
        public Flowable RunCheckedGoal (Environment env, Globals globals) {
            return env.lookupVariable(SymbolConstants.IsVariableString).apply(env.lookupVariable(SymbolConstants.XVariable).crossCons(Compound.nil), null, globals).flatmap (new ifinternalfunction(1110, 1109, this, env, globals));
        }
        public Flowable BindGoalFrame (Sexp exp, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.XVariable, exp));
            return cframe;
        }
        /// <summary>
        /// CheckIsType runs directly. The promise with label 2 defers the FloatValue functor form,
        /// which in turn interleaves the CharValue form behind the label 1 promise, giving three
        /// possible ways to match.
        /// </summary>
        public Flowable SolveOrDefer (Sexp exp, Frame cframe, Environment env, Globals globals) {
            Frame fp = cframe;
            Flowable matchresult = null;
            matchresult = CheckIsType (exp, cframe, env, globals);
            return matchresult.interleave ((Forzable) new GenericPromise(this, 2, exp, fp, env, globals));
        }
        public Flowable SolveFunctorGoal (Sexp exp, Frame cframe, Environment env, Globals globals) {
            return ParseFunctorSegment (exp, cframe, env, globals);
        }
        public Flowable SolveSegmentGoal (Sexp exp, Frame cframe, Environment env, Globals globals) {
            return ParseAlternateFunctor (exp, cframe, env, globals);
        }
        /// <summary>
        /// Returns the frame unchanged when the expression has type VjLiteral; otherwise it fails.
        /// No binding is added.
        /// </summary>
        public Flowable CheckIsType (Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (!AMHelper.isType(SymbolConstants.VjLiteral, exp, env, globals))
                return KStream.theEmptyStream;
            else
                return cframe;
        }
        /// <summary>
        /// A non-null result from the CharValue functor check means a match. Its cdr, the elements
        /// after the functor, is bound to Rest.
        /// </summary>
        public Flowable ParseFunctorSegment (Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.CharValue)) != null)
                return BindSegmentFrame (((Compound)(object) exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        public Flowable BindSegmentFrame (Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindSegmentArgument (exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Rest receives a SegmentAtom spanning exp up to the empty list. For arguments (a b), the
        /// segment covers a and b.
        /// </summary>
        public Flowable BindSegmentArgument (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.Rest, new SegmentAtom(exp, Compound.nil)));
			return cframe;
        }
        /// <summary>
        /// Mirrors ParseFunctorSegment but checks for FloatValue, so either form leaves its
        /// arguments in Rest.
        /// </summary>
        public Flowable ParseAlternateFunctor (Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.FloatValue)) != null)
                return BindAlternateSegmentFrame (((Compound)(object) exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        public Flowable BindAlternateSegmentFrame (Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindAlternateSegmentArgument (exp, exp, cframe, env, globals);
        }
        public Flowable BindAlternateSegmentArgument (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.Rest, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// The head must pass the IdMarker functor check and carry exactly one argument, which is
        /// then compared against the two markers.
        /// </summary>
        public Flowable ParseHeadFunctor (Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.IdMarker)) != null)
                return SolveSingleArgument (((Compound)(object) exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// An empty list, or two or more elements, gives the empty stream.
        /// </summary>
        public Flowable SolveSingleArgument (Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((Object) exp != Compound.nil && (Object) exp.cdr == Compound.nil)
                return SolveSingleArgumentBranches (exp.car, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Compares the argument with m11484 directly and, through the label 0 promise, with
        /// z111485. Each test that succeeds returns the frame unchanged.
        /// </summary>
        public Flowable SolveSingleArgumentBranches (Sexp exp, Frame cframe, Environment env, Globals globals) {
            Frame fp = cframe;
            Flowable matchresult = null;
            matchresult = MatchFirstKeyword (exp, cframe, env, globals);
            return matchresult.interleave ((Forzable) new GenericPromise(this, 0, exp, fp, env, globals));
        }
        public Flowable MatchSecondKeyword (Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (!exp.equalp(Markers.z111485))
                return KStream.theEmptyStream;
            else
                return cframe;
        }
        public Flowable MatchFirstKeyword (Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (!exp.equalp(Markers.m11484))
                return KStream.theEmptyStream;
            else
                return cframe;
        }
        /// <summary>
        /// Resumes every continuation and promise created in this class. Promises (labels 0 to 2)
        /// keep expression, frame, environment and globals in state. Continuations (3 to 7) keep
        /// their carried values in state and receive the produced frame or answer as arg. An
        /// unlisted label returns null.
        /// </summary>
        public override Flowable call (int label, Object[] state, Sexp arg) {
            Flowable k = null;
            switch (label) {
                case 0:
                    k = MatchSecondKeyword ((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
                      break;
                case 1:
                    k = SolveFunctorGoal ((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
                      break;
                case 2:
                    // Tries the FloatValue form first and defers the CharValue form behind another
                    // promise.
                    Flowable matchresult = SolveSegmentGoal ((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
                    k = matchresult.interleave ((Forzable) new GenericPromise(this, 1, (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]));
                      break;
                // state[0] holds the frame that CheckGoalResult is filtering. A FALSE answer drops
                // it.
                case 3:
                    if ((Object) arg != Globals.FALSE)
                        k = (Flowable) state[0];
                    else
                      return KStream.theEmptyStream;
                      break;
                case 4:
                    k = BindRestTerm ((Sexp) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
                      break;
                // Runs the variable-string check, then label 4 binds InitialValue in each
                // surviving frame.
                case 5:
                    Flowable continuation = SolveRuleBody ((Sexp) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
                    k = continuation.flatmap (new GenericInternalFunction(this, 4, (Sexp) state[0], env, (Globals) state[2]));
                      break;
                case 6:
                    k = SolveDisjunction ((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
                      break;
                case 7:
                    k = BindArgumentList ((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
                      break;
            }

            return k;
        }
        /// <summary>
        /// Serves the ifinternalfunction in RunCheckedGoal. 1109 gives TRUE, 1110 gives FALSE, and
        /// any other label gives null.
        /// </summary>
        public override Flowable ifmethod (int label, Environment env, Globals globals) {
            Flowable continuation = null;
            switch (label) {
                case 1109: continuation = Globals.TRUE;
                    break;
                case 1110: continuation = Globals.FALSE;
                    break;
            }

            return continuation;
        }
        /// <summary>
        /// Stores env and globals, and sets type to VjStatementExpression. It also registers this
        /// instance under that same symbol in e, with CallMarker passed to the base.
        /// </summary>
        public RuleConstructor(Environment e, Globals g) : base (SymbolConstants.CallMarker) { env = e; globals = g; type = SymbolConstants.VjStatementExpression; e.defineVariable(SymbolConstants.VjStatementExpression, this); }
    }

}
