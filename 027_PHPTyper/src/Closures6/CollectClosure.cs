/*
 * Implements four closures, chosen by the id given at construction. Each one matches its argument
 * list against a pattern and then runs a body in the closure's environment extended by the matched
 * frame. The pattern helpers return a Frame on success and KStream.theEmptyStream on failure, and
 * apply treats that exact empty-stream reference as no match. When the caller passes
 * KnownSymbols.z12789 as exp, the body runs through flatmap for every matched frame via call;
 * otherwise only the first frame is used. Closure 1 binds the matched expression to z12761 and
 * then defines and forces m2772 through DefineAndForceResults.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6 {
    [Serializable]
    public class CollectClosure : ClosureAtom {
        /// <summary>
        /// Closure 3 body: applies the value bound to z14537 to an empty argument list.
        /// </summary>
        public Flowable InvokeSymbolWithNoArgs(Environment env, Globals globals) => (env.lookupVariable(KnownSymbols.z14537).apply(Compound.nil, null, globals));
        /// <summary>
        /// Closure 2 body: applies the value of m2624 to a one-element list holding the value of
        /// m2644, built by crossCons onto nil.
        /// </summary>
        public Flowable InvokeWithCrossedArgs(Environment env, Globals globals) => (env.lookupVariable(KnownSymbols.m2624).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals));
        /// <summary>
        /// Accepts only a list of exactly one element; for example (x) goes on to EvaluateFunctor
        /// with x, while () or (x y) gives the empty stream.
        /// </summary>
        public Flowable ValidateSingleExpression(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((((object)exp) != ((object)Compound.nil)) && (((object)exp.cdr) == ((object)Compound.nil))) return EvaluateFunctor(exp.car, cframe, env, globals); else return KStream.theEmptyStream;
        }
        /// <summary>
        /// The original exp is kept in the state array because CheckFunctorMatch overwrites its own
        /// copy; label 1 of call then binds that whole expression for every frame the match yields.
        /// </summary>
        public Flowable EvaluateFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return CheckFunctorMatch(exp, cframe, env, globals).flatmap(new GenericInternalFunction(this, 1, new object[]{exp, env, globals}));
        }
        public Flowable AddSexpBinding(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // Binding z12761 to the matched expression makes it visible to DefineAndForceResults
            // once the frame is adjoined.
            cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
            return cframe;
        }
        public Flowable CheckFunctorMatch(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // wfeFunctorCheckExpression returns null when exp is not an m2624 form; on success its
            // cdr, the argument list, must hold exactly one element.
            if ((((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.m2624))) != null)) return ReturnFrameIfSingleArg(((Compound) exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
        }
        public Flowable ReturnFrameIfSingleArg(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)exp) != ((object)Compound.nil)) && (((object)exp.cdr) == ((object)Compound.nil))) return cframe; else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Order matters here: m2772 must be defined before the second call reads it, and both
        /// calls use forceAllSolutions so their effects run eagerly before the variable's value is
        /// returned.
        /// </summary>
        public Flowable DefineAndForceResults(Environment env, Globals globals) {
            ((Sexp)env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals))).forceAllSolutions();
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2772);
        }
        public Flowable ValidateSingleArgList(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((((object)exp) != ((object)Compound.nil)) && (((object)exp.cdr) == ((object)Compound.nil))) return MatchFunctorExpression(exp.car, cframe, env, globals); else return KStream.theEmptyStream;
        }
        public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // Matches only an application of z12809 with no arguments, since ReturnFrameIfNil
            // requires an empty cdr.
            if ((((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.z12809))) != null)) return ReturnFrameIfNil(((Compound) exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
        }
        public Flowable ReturnFrameIfNil(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)exp) == ((object)Compound.nil))) return cframe; else return KStream.theEmptyStream;
        }
        public Flowable LookupArgs(Environment env, Globals globals) => env.lookupVariable(KnownSymbols.m2644);
        /// <summary>
        /// Callback used by GenericInternalFunction during flatmap; label picks the step and state
        /// holds the values captured when the function was built. Labels 0 and 2 adjoin the frame
        /// at the head of arg to the closure's environment before running the body.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            switch (label) {
                case 0: {
                    // The adjoined environment passes through the static
                    // InternalFunction.addjoinresult field and is read back on the next line.
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    return LookupArgs(InternalFunction.addjoinresult, (Globals)state[0]);
                }
                case 1: {
                    return AddSexpBinding((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                }
                case 2: {
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    return DefineAndForceResults(InternalFunction.addjoinresult, (Globals)state[0]);
                }
                default: {
                    return null;
                }
            }
        }
        /// <summary>
        /// Selects which of the four closure bodies apply runs.
        /// </summary>
        int closureid = 0;
        public CollectClosure(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
        /// <summary>
        /// Each case sets rest to the match result and, when that is not the empty stream, sets
        /// result to the body's value.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable result = null, rest = null;
            switch (closureid) {
                case 3: {
                    // Cases 3 and 2 take no arguments: a nil args list matches with the empty
                    // frame, and anything else fails.
                    rest = ((((object)args) == ((object)Compound.nil)) ? (PairFrame.nil) : KStream.theEmptyStream);
                    if ((rest != KStream.theEmptyStream)) result = InvokeSymbolWithNoArgs(env.adjoin((Frame)rest.getHead()), globals);
                    break;
                }
                case 2: {
                    rest = ((((object)args) == ((object)Compound.nil)) ? (PairFrame.nil) : KStream.theEmptyStream);
                    if ((rest != KStream.theEmptyStream)) result = InvokeWithCrossedArgs(env.adjoin((Frame)rest.getHead()), globals);
                    break;
                }
                case 1: {
                    rest = ValidateSingleExpression(args, env, globals);
                    // When exp equals z12789, the body runs for each matched frame through call
                    // label 2; otherwise only the first frame is adjoined.
                    if ((rest != KStream.theEmptyStream)) if ((((object)exp) != ((object)KnownSymbols.z12789))) result = DefineAndForceResults(env.adjoin((Frame)rest.getHead()), globals); else result = rest.flatmap(new GenericInternalFunction(this, 2, new object[]{globals}));
                    break;
                }
                case 0: {
                    rest = ValidateSingleArgList(args, env, globals);
                    if ((rest != KStream.theEmptyStream)) if ((((object)exp) != ((object)KnownSymbols.z12789))) result = LookupArgs(env.adjoin((Frame)rest.getHead()), globals); else result = rest.flatmap(new GenericInternalFunction(this, 0, new object[]{globals}));
                    break;
                }
            }
            // On a failed match, exp equal to z12789 gives the empty stream, a SymbolAtom exp is
            // returned unchanged, and any other exp raises OutOfTheLanguageException. An id
            // outside 0 to 3 leaves rest null, so null is returned.
            if ((rest == KStream.theEmptyStream)) if ((((object)exp) == ((object)KnownSymbols.z12789))) result = (KStream.theEmptyStream); else if ((((object)exp) is SymbolAtom)) result = exp; else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
