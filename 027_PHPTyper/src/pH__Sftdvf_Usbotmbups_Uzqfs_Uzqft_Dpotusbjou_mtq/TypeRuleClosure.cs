/*
 * Implements a closure whose behaviour is chosen by the id given at construction. apply requires
 * an argument list of exactly one element and checks that element's type. On success it binds the
 * element to z19189 in a new frame and runs the matching body in env extended by that frame. Id 1
 * checks with z19277 and runs DefineLoopVariables, which defines z19287, m9288 and z19289 in turn
 * and passes each one to m9188. Id 0 checks with z19117 and runs ApplyQuoted. On a failed match,
 * apply falls back on exp.
 */
namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq
{
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator;
    using System;

    [System.Serializable]
    public class TypeRuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        
        /// <summary>
        /// Succeeds only for a one-element list whose element passes AMHelper.isType with z19277,
        /// and then returns a PairFrame binding z19189 to that element. For () or (a b) the length
        /// test fails, and for (a) with a failing type check it also returns
        /// KStream.theEmptyStream, which apply treats as no match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleType(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            
            // The exp != nil test rules out the empty list before exp.cdr is read, and the cdr ==
            // nil test rules out lists of two or more elements.
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19277, exp.car, env, globals)) {
                    a = a.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19189, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                // The frame goes back to apply as a Flowable; apply recovers it with getHead() and
                // a cast to Frame before adjoining it to env.
                return a;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Runs in env extended with the z19189 binding. It makes three definitions, and after each
        /// one it calls m9188 with the value just defined, a source value and the argument. The
        /// first two definitions apply the_sexecuting(m9278, source) to a list holding
        /// the_sexecuting(source, argument), with source being z19115 and then m9118. The third
        /// passes both earlier results to m9250. Each result is forced before the next lookup.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineLoopVariables(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19287, ((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9278, env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19115))).apply(((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19115, env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19189))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals))))).forceAllSolutions();
            // m9188 receives (z19287, z19115, the_sexecuting(z19115, argument)), built with
            // crossCons onto Compound.nil. Its result is forced and then dropped.
            env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9188).apply((env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19287)).crossCons(((env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19115)).crossCons(((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19115, env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19189))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9288, ((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9278, env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9118))).apply(((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9118, env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19189))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals))))).forceAllSolutions();
            // Same pattern for the second definition: m9288 was defined just above from m9118, and
            // m9188 receives (m9288, m9118, the_sexecuting(m9118, argument)).
            env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9188).apply((env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9288)).crossCons(((env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9118)).crossCons(((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9118, env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19189))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19289, env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9250).apply(((env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19287)).crossCons(((env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9288)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals)))).forceAllSolutions();
            // z19289 was defined just above as m9250 applied to the values of z19287 and m9288, so
            // it depends on both earlier defines. This last call passes z19125 in the middle
            // position and the raw z19189 argument last.
            env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9188).apply((env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19289)).crossCons(((env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19125)).crossCons(((env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19189)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).forceAllSolutions();
            // The result is looked up again from env rather than kept from the define call.
            return env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19289);
        }
        
        /// <summary>
        /// Same one-element match as BindSingleType, but the element is checked against z19117; on
        /// success it binds the same symbol, z19189.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindUnaryArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19117, exp.car, env, globals)) {
                    a = a.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19189, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                return a;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Calls the value of m9280 with a two-element list: the symbol z19281 wrapped in a
        /// QuotedAtom, then the ArgumentSlots.m9282 field. The resulting stream is returned
        /// unforced.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyQuoted(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9280).apply(((new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19281)))).crossCons(((pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.ArgumentSlots.m9282).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
        }
        /// <summary>
        /// Chooses the body in apply: 1 runs BindSingleType then DefineLoopVariables, and 0 runs
        /// BindUnaryArgument then ApplyQuoted. Only the constructor sets it.
        /// </summary>
        private int closureid=0;
        /// <summary>
        /// The env given here goes to the ClosureAtom base constructor; apply's bodies run in env
        /// adjoined with the argument frame.
        /// </summary>
        public TypeRuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env) {
            closureid = cid;
        }
        
        /// <summary>
        /// Each call starts with r and t null. A case sets t to the matcher's result and sets r
        /// from the body only if t is not the empty stream. For an id other than 0 or 1, no case
        /// runs and both stay null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable t = null;
            switch (closureid) {
                case 1:
                    {
                        t = BindSingleType(args, env, globals);
                        if (t!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                            // getHead() and adjoin run only after the empty-stream check, so the
                            // frame is read only after a successful match. The body's stream is
                            // passed back unforced.
                            r = DefineLoopVariables(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(t.getHead()))), globals);
                        }
                    }
                    break;
                case 0:
                    {
                        t = BindUnaryArgument(args, env, globals);
                        if (t!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                            r = ApplyQuoted(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(t.getHead()))), globals);
                        }
                    }
                    break;
            }
            // Fallback when the argument list did not match. If exp is m9298, the result is the
            // empty stream. For any other SymbolAtom, say x, apply returns x itself. Anything else
            // throws OutOfTheLanguageException carrying exp.
            if ((t == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                if ((exp == pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9298)) {
                    r = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)) {
                    r = exp;
                }
                else {
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                }
            }
            return r;
        }
    }
}
