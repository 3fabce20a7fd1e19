/*
 * Implements a closure that accepts exactly one argument of the form (Bang x) and binds that whole
 * form as Other. Its body applies the result of MUtils.the_sexecuting with Joint and Other to the
 * list (Self) and stores the outcome as R. It then passes R, Other and Self to AdjustContext and
 * returns R. apply either runs the body on the first match frame or, when exp is CallXOperator,
 * flatmaps the body over all frames. A failed match gives an empty stream, returns a symbol exp
 * unchanged, or throws.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures7 {
    [System.Serializable]
    public class HaltPrimitive : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Selects which body apply runs; apply handles id 0.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// Requires a list of exactly one element: (x) passes, while nil or (x y) give the empty
        /// stream.
        /// </summary>
        public Flowable MatchArgs(Compound exp, Environment env, Globals globals) {

            Frame cframe = PairFrame.nil;
            if(!object.ReferenceEquals(exp, Compound.nil) &&
               object.ReferenceEquals(exp.cdr, Compound.nil)) {

              return MatchFirstArg(exp.car, cframe, env, globals);
            } else { return KStream.theEmptyStream; }


        }
        /// <summary>
        /// The continuation's state captures this method's exp, so Other is bound to the whole
        /// (Bang x) form, not to x. MatchBang reassigns only its own parameter.
        /// </summary>
        public Flowable MatchFirstArg(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Flowable result = null;


            result = MatchBang(exp, cframe, env, globals);
            return result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[]{exp, env, globals}));
        }
        public Flowable BindOther(Sexp exp, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.Other, exp));
            return cframe;
        }
        public Flowable MatchBang(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // Requires the Bang functor followed by exactly one argument: (Bang x) passes, while
            // (Bang) and (Bang x y) fail.
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.BangKeyword)) != null) {
               return MatchSingle(((Compound)exp).cdr, cframe, env, globals);

            } else {
               return KStream.theEmptyStream;

            }
        }
        public Flowable MatchSingle(Compound exp, Frame cframe, Environment env, Globals globals) {
            if(!object.ReferenceEquals(exp, Compound.nil) &&
               object.ReferenceEquals(exp.cdr, Compound.nil)) {

              return cframe;
            } else { return KStream.theEmptyStream; }


        }
        /// <summary>
        /// R must be defined before the AdjustContext call, because it is looked up by name to
        /// build that call's argument list (R Other Self).
        /// </summary>
        public Flowable ApplyBody(Environment env, Globals globals) {

            env.defineVariable(SymbolConstants.R, MUtils.the_sexecuting(SymbolConstants.Joint, env.lookupVariable(SymbolConstants.Other)).apply(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            env.lookupVariable(SymbolConstants.AdjustContext).apply(env.lookupVariable(SymbolConstants.R).crossCons(env.lookupVariable(SymbolConstants.Other).crossCons(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil))), null, globals).forceAllSolutions();

            return env.lookupVariable(SymbolConstants.R);
        }
        /// <summary>
        /// Label 0 continues MatchFirstArg into BindOther. Label 1 is the per-frame step for
        /// CallXOperator: it extends this closure's env with the frame and passes the result
        /// through the static InternalFunction.addjoinresult field before running the body.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable result = null;
            switch(label) {
              case 0:
                result = BindOther((Sexp)(state[0]), (Frame)arg, (Environment)(state[1]), (Globals)(state[2]));
                break;
              case 1:
                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                result = ApplyBody(InternalFunction.addjoinresult, (Globals)(state[0]));
                break;
            }
            return result;
        }

        public HaltPrimitive(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {

            Flowable result = null;
            Flowable parsingcheck = null;

            switch(closureid) {
              case 0:
                parsingcheck = MatchArgs(args, env, globals);
                // This direct path uses only the first frame of the match, while the CallXOperator
                // path runs the body once for each frame.
                if(!object.ReferenceEquals(parsingcheck, KStream.theEmptyStream)) {
                   if(!object.ReferenceEquals(exp, SymbolConstants.CallXOperator)) {
                      result = ApplyBody(env.adjoin((Frame)parsingcheck.getHead()), globals);

                   } else { 
                       result = parsingcheck.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[]{globals})); 
                   }
                }
                break;
            }
            // On a failed match, CallXOperator gets an empty stream, a symbol exp is returned as
            // the result, and anything else raises OutOfTheLanguageException.
            if(object.ReferenceEquals(parsingcheck, KStream.theEmptyStream)) {
               if(object.ReferenceEquals(exp, SymbolConstants.CallXOperator)) {
                  result = KStream.theEmptyStream;

               } else if(exp is SymbolAtom) {
                  result = exp;

               } else {
                  throw new OutOfTheLanguageException(exp);
               }
            }
            return result;
        }
    }
}
