/*
 * Implements four closures, chosen by the id given at construction, with a shared protocol: a
 * pattern step returns a Frame or KStream.theEmptyStream, and a match runs a body in the
 * environment extended by that frame. Closures 3 and 2 take one argument and return Globals.TRUE
 * or Globals.FALSE. Closures 1 and 0 take no arguments and apply a variable's value. Failed
 * matches fall back on exp as described in apply.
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
    public class MappedClosure : ClosureAtom {
        /// <summary>
        /// Closure 3 pattern: a single argument that is a z14537 form with no arguments of its own,
        /// that is, (z14537) inside a one-element list.
        /// </summary>
        public Flowable EvaluateSingle(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((((object)exp) != ((object)Compound.nil)) && (((object)exp.cdr) == ((object)Compound.nil))) return EvaluateChecked(exp.car, cframe, env, globals); else return KStream.theEmptyStream;
        }
        public Flowable EvaluateChecked(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.z14537))) != null)) return FrameIfTerminal(((Compound) exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
        }
        public Flowable FrameIfTerminal(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)exp) == ((object)Compound.nil))) return cframe; else return KStream.theEmptyStream;
        }
        public Flowable ReturnTrue(Environment env, Globals globals) => Globals.TRUE;
        /// <summary>
        /// Closure 2 pattern: any one-element argument list matches, with no check on the element,
        /// so (x) matches while () and (x y) do not.
        /// </summary>
        public Flowable MakeEmptyFrame(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((((object)exp) != ((object)Compound.nil)) && (((object)exp.cdr) == ((object)Compound.nil))) return cframe; else return KStream.theEmptyStream;
        }
        public Flowable ReturnFalse(Environment env, Globals globals) => Globals.FALSE;
        public Flowable ApplyLookedUpVariable(Environment env, Globals globals) => (env.lookupVariable(KnownSymbols.z14537).apply(Compound.nil, null, globals));
        /// <summary>
        /// The one-element list of TypeLabels.m4540 is built on first use and cached in
        /// TypeLabels.z14541, so later calls reuse the same Compound.
        /// </summary>
        public Flowable ApplyCachedArgs(Environment env, Globals globals) => env.lookupVariable(KnownSymbols.m2742).apply(TypeLabels.z14541 ?? (TypeLabels.z14541 = new Compound((Sexp)TypeLabels.m4540, Compound.nil)), null, globals);
        /// <summary>
        /// Only label 0 exists; closure 3 uses it when exp is z12789, adjoining each matched frame
        /// before returning TRUE.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            switch (label) {
                case 0: {
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    return ReturnTrue(InternalFunction.addjoinresult, (Globals)state[0]);
                }
                default: {
                    return null;
                }
            }
        }
        int closureid = 0;
        public MappedClosure(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable result = null, rest = null;
            switch (closureid) {
                case 3: {
                    rest = EvaluateSingle(args, env, globals);
                    // Streamed through flatmap, each frame yields TRUE; otherwise TRUE is returned
                    // once, for the first frame.
                    if ((rest != KStream.theEmptyStream)) if ((((object)exp) != ((object)KnownSymbols.z12789))) result = ReturnTrue(env.adjoin((Frame)rest.getHead()), globals); else result = rest.flatmap(new GenericInternalFunction(this, 0, new object[]{globals}));
                    break;
                }
                case 2: {
                    rest = MakeEmptyFrame(args, env, globals);
                    if ((rest != KStream.theEmptyStream)) result = ReturnFalse(env.adjoin((Frame)rest.getHead()), globals);
                    break;
                }
                case 1: {
                    // Closures 1 and 0 accept only an empty argument list.
                    rest = ((((object)args) == ((object)Compound.nil)) ? (PairFrame.nil) : KStream.theEmptyStream);
                    if ((rest != KStream.theEmptyStream)) result = ApplyLookedUpVariable(env.adjoin((Frame)rest.getHead()), globals);
                    break;
                }
                case 0: {
                    rest = ((((object)args) == ((object)Compound.nil)) ? (PairFrame.nil) : KStream.theEmptyStream);
                    if ((rest != KStream.theEmptyStream)) result = ApplyCachedArgs(env.adjoin((Frame)rest.getHead()), globals);
                    break;
                }
            }
            // On a failed match: the empty stream for z12789, exp itself for a SymbolAtom, and
            // OutOfTheLanguageException for any other exp.
            if ((rest == KStream.theEmptyStream)) if ((((object)exp) == ((object)KnownSymbols.z12789))) result = (KStream.theEmptyStream); else if ((((object)exp) is SymbolAtom)) result = exp; else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
