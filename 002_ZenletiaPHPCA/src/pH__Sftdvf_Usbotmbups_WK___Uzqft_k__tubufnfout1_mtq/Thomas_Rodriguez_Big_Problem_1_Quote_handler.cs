/*
 * Defines two type constructors and the rule closure behind one of them, and they pass data to
 * each other only through variables bound in an Environment. Each constructor's execbody first
 * defines a value slot (z113329), a setter closure (id 0) under m13330, a getter closure (id 1)
 * under z113337 and a nil slot m13336, then binds two more closures under m12538 and z112543.
 * RuleClosure.apply picks its body by the id it was built with. It matches the argument list into
 * a frame, adjoins that frame to the closure's environment and runs the body. Several bodies chain
 * stream stages with flatmap over ifinternalfunction objects, whose label pairs route control back
 * into ifmethod. FunctionConstructor.match binds its single argument to m13358, the symbol that
 * HasMatchingHead, ExecuteSexp and MatchHeadArguments read.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
    using System;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using SegmentAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom;
    using SymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;

    #region class transformed_evaluator1

    /// <summary>
    /// Type constructor whose match accepts any argument list and binds it whole as a segment; its
    /// execbody fills the same symbols that FunctionConstructor fills, but with PatternRuleClosure
    /// instances built with the same ids.
    /// </summary>
    [Serializable]
    public class SegmentConstructor : TypeConstructor
    {
        #region Install
        /// <summary>
        /// Creates a constructor over env and binds it to functor; the constructor also binds
        /// itself under z113925 while being built, so afterwards it can be reached under both
        /// symbols.
        /// </summary>
        public static Flowable Install(SymbolAtom functor, Environment
         env, Globals globals) {
            return env.defineVariable(functor, new SegmentConstructor(env, globals));
        }
        #endregion
        #region execbody
        /// <summary>
        /// The scope variables are defined and forced first, so the slots exist before closures 2
        /// and 3 are bound under m12538 and z112543.
        /// </summary>
        public override void execbody(Environment env, Globals globals) {
            DefineScopeVariables(env, globals).forceAllSolutions();
            env.defineVariable(Symbols.m12538, new PatternRuleClosure(2, env,
             globals));
            env.defineVariable(Symbols.z112543, new PatternRuleClosure(3,
             env, globals));
        }
        #endregion
        #region DefineScopeVariables
        /// <summary>
        /// Each definition is forced before the next runs: z113329 and m13336 start as nil, and
        /// closures 0 and 1 go under m13330 and z113337; only the last definition's stream is
        /// returned, and execbody forces it.
        /// </summary>
        public Flowable DefineScopeVariables(Environment env, Globals globals) {
            ((Sexp)env.defineVariable(Symbols.z113329, Compound.nil)).
             forceAllSolutions();
            ((Sexp)env.defineVariable(Symbols.m13330, new PatternRuleClosure(0,
             env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(Symbols.m13336, Compound.nil)).
             forceAllSolutions();
            return env.defineVariable(Symbols.z113337, new PatternRuleClosure(1,
             env, globals));
        }
        #endregion
        #region match
        /// <summary>
        /// This match cannot fail: for any exp, nil included, the result is a frame holding one
        /// binding.
        /// </summary>
        public override Flowable match(Compound exp, Environment env,
         Globals globals) {
            Frame cframe = PairFrame.nil;
            return BindSegment(exp, exp, cframe, env, globals);
        }
        #endregion
        #region BindSegment
        /// <summary>
        /// Adds a binding of m12798 to a SegmentAtom that wraps the whole exp with a nil tail; e.g.
        /// for exp (a b) the frame maps m12798 to SegmentAtom((a b), nil).
        /// </summary>
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe,
         Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(Symbols.m12798, new
             SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        #endregion
        #region SegmentConstructor
        /// <summary>
        /// Stores env and globals in inherited fields, and the define on z113925 points the
        /// environment at this instance as soon as it is built.
        /// </summary>
        public SegmentConstructor(Environment e, Globals g)
          : base(Symbols.m13138) {
            this.env = e;
            this.globals = g;
            this.type = Symbols.z113925;
            e.defineVariable(Symbols.z113925, this);
        }
        #endregion
    }

    #endregion
    #region class transformed_evaluator2

    /// <summary>
    /// Closure whose behaviour is fixed by closureid: 0 stores a value in z113329, 1 reads it back,
    /// and 2 and 3 run longer bodies built from stream stages. ifmethod holds the branch bodies
    /// that those stages call back into by label.
    /// </summary>
    [Serializable]
    public class RuleClosure : ClosureAtom
    {
        #region ifmethod
        /// <summary>
        /// Maps a label to one branch body. Labels come in pairs handed to ifinternalfunction:
        /// MatchHeadArguments uses 1220/1219, which go on to 1216/1215 then 1218/1217, or to
        /// 1212/1211 then 1214/1213. An unknown label matches no case and returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env,
         Globals globals) {
            Flowable resultado = null;
            switch (label) {
                // Labels 1221 and 1223 give TRUE and 1222 gives FALSE; together with 1224 they
                // serve the two stages in EvaluateAllSolutions, and 1224 is the only branch there
                // that computes anything.
                case 1223:
                    resultado = Globals.TRUE;
                    break;
                case 1224:
                    resultado = ExecuteSexp(env, globals);
                    break;
                case 1221:
                    resultado = Globals.TRUE;
                    break;
                case 1222:
                    resultado = Globals.FALSE;
                    break;
                // Labels 1219 and 1220 make the same z113235 call on (m13406 applied to z113405,
                // SwitchKeyword); they differ only in the label pairs the result is then
                // flatmapped through.
                case 1219:
                    resultado = env.lookupVariable(Symbols.z113235).apply(
                     env.lookupVariable(Symbols.m13406).apply(
                      env.lookupVariable(Symbols.z113405).crossCons(
                       Compound.nil), null, globals).crossCons(
                      ((Sexp)SexpLiterals.SwitchKeyword).crossCons(
                       Compound.nil)), null, globals).
                     flatmap(
                      new ifinternalfunction(1212, 1211, this, env, globals)).
                     flatmap(
                      new ifinternalfunction(1214, 1213, this, env, globals));
                    break;
                case 1220:
                    resultado = env.lookupVariable(Symbols.z113235).apply(
                     env.lookupVariable(Symbols.m13406).apply(
                      env.lookupVariable(Symbols.z113405).crossCons(
                       Compound.nil), null, globals).crossCons(
                      ((Sexp)SexpLiterals.SwitchKeyword).crossCons(
                       Compound.nil)), null, globals).
                     flatmap(
                      new ifinternalfunction(1216, 1215, this, env, globals)).
                     flatmap(
                      new ifinternalfunction(1218, 1217, this, env, globals));
                    break;
                // Labels 1217 and 1218 differ in their no-argument call: 1217 returns z112889's
                // result directly, and 1218 wraps z113065's result in a call to z113367.
                case 1217:
                    resultado = env.lookupVariable(Symbols.z112889).apply(
                     Compound.nil, null, globals);
                    break;
                case 1218:
                    resultado = env.lookupVariable(Symbols.z113367).apply(
                     env.lookupVariable(Symbols.z113065).apply(Compound.nil,
                      null, globals).crossCons(Compound.nil), null, globals);
                    break;
                case 1215:
                    resultado = Globals.FALSE;
                    break;
                // Same expression as label 1212, z113403 applied to (m13404 applied to z113405,
                // One); its partner label 1215 gives FALSE.
                case 1216:
                    resultado = env.lookupVariable(Symbols.z113403).apply(
                     env.lookupVariable(Symbols.m13404).apply(
                      env.lookupVariable(Symbols.z113405).crossCons(
                       Compound.nil), null, globals).crossCons(
                      ((Sexp)SexpLiterals.One).crossCons(Compound.nil)),
                     null, globals);
                    break;
                // Labels 1213 and 1214 both build a z113367 call over a z112839 list that starts
                // with m13368 and LanguageElementLabel. Label 1213 adds ContinueKeyword twice and
                // pairs it with z112889; 1214 adds ContinueKeyword then BreakKeyword and pairs it
                // with z113065.
                case 1213:
                    resultado = env.lookupVariable(Symbols.z113367).apply(
                     env.lookupVariable(Symbols.z112839).apply(
                      env.lookupVariable(Symbols.m13368).crossCons(
                       ((Sexp)SexpLiterals.LanguageElementLabel).crossCons(
                        ((Sexp)SexpLiterals.ContinueKeyword).crossCons(
                         ((Sexp)SexpLiterals.ContinueKeyword).crossCons(
                          Compound.nil)))), null, globals).crossCons(
                      env.lookupVariable(Symbols.z112889).apply(Compound.nil,
                       null, globals).crossCons(Compound.nil)), null, globals);
                    break;
                case 1214:
                    resultado = env.lookupVariable(Symbols.z113367).apply(
                     env.lookupVariable(Symbols.z112839).apply(
                      env.lookupVariable(Symbols.m13368).crossCons(
                       ((Sexp)SexpLiterals.LanguageElementLabel).crossCons(
                        ((Sexp)SexpLiterals.ContinueKeyword).crossCons(
                         ((Sexp)SexpLiterals.BreakKeyword).crossCons(
                          Compound.nil)))), null, globals).crossCons(
                      env.lookupVariable(Symbols.z113065).apply(Compound.nil,
                       null, globals).crossCons(Compound.nil)), null, globals);
                    break;
                // Gives FALSE, the partner of 1212 in the first pair that label 1219 chains.
                case 1211:
                    resultado = Globals.FALSE;
                    break;
                case 1212:
                    resultado = env.lookupVariable(Symbols.z113403).apply(
                     env.lookupVariable(Symbols.m13404).apply(
                      env.lookupVariable(Symbols.z113405).crossCons(
                       Compound.nil), null, globals).crossCons(
                      ((Sexp)SexpLiterals.One).crossCons(Compound.nil)),
                     null, globals);
                    break;
            }
            return resultado;
        }
        #endregion
        #region MatchSingleType
        /// <summary>
        /// Succeeds only for a list of exactly one element whose value has type m12550, and binds
        /// that value to m12548. For example, args (x) with x of that type give a one-binding
        /// frame, while nil, (x y), or an x of another type give the empty stream.
        /// </summary>
        public Flowable MatchSingleType(Compound exp, Environment env, Globals
         globals) {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
                if (AMHelper.isType(Symbols.m12550, exp.car,
                 env, globals))
                    cframe = cframe.addBinding(new Binding(Symbols.m12548, exp.
                     car));
                else return KStream.theEmptyStream;
                return cframe;
            } else return KStream.theEmptyStream;
        }
        #endregion
        #region EvaluateAllSolutions
        /// <summary>
        /// Runs the head check through two branch stages and forces them for their effects; that
        /// stream is then dropped.
        /// </summary>
        public Flowable EvaluateAllSolutions(Environment env, Globals globals) {
            HasMatchingHead(env, globals).flatmap(
             new ifinternalfunction(1222, 1221, this, env, globals)).flatmap(
             new ifinternalfunction(1224, 1223, this, env,
              globals)).forceAllSolutions();
            // Overwrites m13336 with the result of calling z112545 with no arguments, and returns
            // the value just stored.
            env.setVariable(Symbols.m13336, env.lookupVariable(Symbols.z112545).
             apply(Compound.nil, null, globals)).
             forceAllSolutions();
            return env.lookupVariable(Symbols.m13336);
        }
        #endregion
        #region HasMatchingHead
        /// <summary>
        /// Takes the head of the value bound to m13358, the symbol FunctionConstructor.match binds,
        /// and turns RequireType's frame-or-empty result into TRUE or FALSE.
        /// </summary>
        public Flowable HasMatchingHead(Environment env, Globals globals) {
            Flowable resultado = null;
            if ((resultado = RequireType(env.lookupVariable(Symbols.m13358).getHead(),
             PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                return Globals.TRUE; else {
                return Globals.FALSE;
            }
        }
        #endregion
        #region RequireType
        /// <summary>
        /// Passes cframe through unchanged when expr has type m13382 and returns the empty stream
        /// otherwise; it adds no bindings.
        /// </summary>
        public Flowable RequireType(Sexp expr, Frame cframe, Environment env,
         Globals globals) {
            if (!AMHelper.isType(Symbols.m13382, expr, env, globals))
                return KStream.theEmptyStream;
            return cframe;
        }
        #endregion
        #region ExecuteSexp
        /// <summary>
        /// Defines z113377 as z113267 applied to the m13358 value, and forces it so the binding
        /// exists before the next statement reads it back.
        /// </summary>
        public Flowable ExecuteSexp(Environment env, Globals globals) {
            ((Sexp)env.defineVariable(Symbols.z113377, env.lookupVariable(Symbols.
             z113267).apply(env.lookupVariable(Symbols.m13358).crossCons(Compound.nil),
              null, globals))).forceAllSolutions();
            // Applies the_sexecuting for m13378 over z113377 to a one-element list: the result of
            // calling z113379 with no arguments.
            return MUtils.the_sexecuting(Symbols.m13378, env.lookupVariable(Symbols.
             z113377)).apply(env.lookupVariable(
              Symbols.z113379).apply(Compound.nil, null, globals).crossCons(
               Compound.nil),
              null, globals);
        }
        #endregion
        #region MatchOneArgument
        /// <summary>
        /// Accepts exactly one argument of any type and binds it to m13264. An empty list, or two
        /// or more arguments, give the empty stream, which apply treats as a failed match.
        /// </summary>
        public Flowable MatchOneArgument(Compound exp, Environment env, Globals
         globals) {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
                cframe = cframe.addBinding(new Binding(Symbols.m13264, exp.car));
                return cframe;
            } else return KStream.theEmptyStream;
        }
        #endregion
        #region MatchHeadArguments
        /// <summary>
        /// Calls z113235 on (m13358 value, One) and feeds the result into the 1220/1219 branch pair
        /// in ifmethod.
        /// </summary>
        public Flowable MatchHeadArguments(Environment env, Globals globals) {
            return env.lookupVariable(Symbols.z113235).apply(env.lookupVariable(Symbols.
             m13358).crossCons(((Sexp)SexpLiterals.One).crossCons(Compound.nil)), null, globals).
             flatmap(
              new ifinternalfunction(1220, 1219, this, env, globals));
        }
        #endregion
        #region ReadResult
        /// <summary>
        /// Getter side of the shared slot: returns whatever z113329 holds now, which is nil right
        /// after the slot is defined unless the setter has run.
        /// </summary>
        public Flowable ReadResult(Environment env, Globals globals) {
            return env.lookupVariable(Symbols.z113329);
        }
        #endregion
        #region MatchResultArgument
        /// <summary>
        /// Same one-argument rule as MatchOneArgument, but it binds to z113333, the name
        /// StoreResult reads.
        /// </summary>
        public Flowable MatchResultArgument(Compound exp, Environment env, Globals
         globals) {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
                cframe = cframe.addBinding(new Binding(Symbols.z113333, exp.car));
                return cframe;
            } else return KStream.theEmptyStream;
        }
        #endregion
        #region StoreResult
        /// <summary>
        /// Copies the z113333 binding from the adjoined frame into z113329, so a later call to
        /// closure 1 returns it.
        /// </summary>
        public Flowable StoreResult(Environment env, Globals globals) {
            return env.setVariable(Symbols.z113329, env.lookupVariable(Symbols.
             z113333));
        }
        #endregion
        #region RuleClosure
        /// <summary>
        /// Set at construction and read only by the switch in apply; it is separate from the
        /// ifmethod labels.
        /// </summary>
        private int closureid = 0;
        public RuleClosure(int cid, Environment env, Globals globals)
          : base(env) {
            this.closureid = cid;
        }
        #endregion
        #region apply
        /// <summary>
        /// For ids 0, 2 and 3 the arguments are matched first. On success the frame's head is
        /// adjoined to the closure's environment, so the body sees the new bindings, and the body's
        /// result is returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp,
         Globals globals) {
            Flowable resultado = null;
            Flowable frameenv = null;

            switch (this.closureid) {
                #region case transformer358
                case 3:
                    frameenv = MatchSingleType(args, env, globals);
                    if (frameenv != KStream.theEmptyStream)
                        resultado = EvaluateAllSolutions(env.adjoin(frameenv.getHead()),
                         globals);
                    break;
                #endregion
                #region case transformer359
                case 2:
                    frameenv = MatchOneArgument(args, env, globals);
                    if (frameenv != KStream.theEmptyStream)
                        resultado = MatchHeadArguments(env.adjoin(frameenv.getHead()),
                         globals);
                    break;
                #endregion
                #region case transformer360
                // Closure 1 takes no arguments: nil args read the slot, and any other argument
                // list counts as a failed match.
                case 1:
                    if (args == Compound.nil) {
                        frameenv = PairFrame.nil;
                        resultado =
                          ReadResult(
                            env.adjoin(frameenv.getHead()),
                            globals);
                    }
                    else
                        frameenv = KStream.theEmptyStream;
                    break;
                #endregion
                #region case transformer361
                case 0:
                    frameenv = MatchResultArgument(args, env, globals);
                    if (frameenv != KStream.theEmptyStream)
                        resultado = StoreResult(env.adjoin(frameenv.getHead()),
                         globals);
                    break;
                    #endregion
            }
            // Handles a failed match: if exp is z112825 the result is the empty stream, a symbol
            // exp is returned as it is, and anything else raises OutOfTheLanguageException. Calls
            // in this file pass null for exp, so a failed match there throws. Ids outside 0–3
            // leave frameenv null, skip this block and return null.
            if (frameenv == KStream.theEmptyStream) {
                #region handle arguments that matched no case
                if (exp == Symbols.z112825)
                    resultado = KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom)
                    resultado = exp;
                else throw new OutOfTheLanguageException(exp);
                #endregion
            }
            return resultado;
        }
        #endregion
    }
    #endregion
    #region class transformed_evaluator3

    /// <summary>
    /// Type constructor that accepts one argument, binds it to m13358, and installs RuleClosure
    /// instances that read that binding.
    /// </summary>
    [Serializable]
    public class FunctionConstructor : TypeConstructor
    {
        #region Install
        public static Flowable Install(SymbolAtom functor, Environment env,
         Globals globals)
        { return env.defineVariable(functor, new FunctionConstructor(env, globals)); }
        #endregion
        #region execbody
        public override void execbody(Environment env, Globals globals) {
            DefineRuleVariables(env, globals).forceAllSolutions();
            // Must run after DefineRuleVariables, which defines m13330: it calls setter closure 0
            // with the value of m13340, so z113329 holds that value before closures 2 and 3 are
            // bound.
            env.lookupVariable(Symbols.m13330).apply(env.lookupVariable(Symbols.
             m13340).crossCons(Compound.nil), null, globals).forceAllSolutions();
            env.defineVariable(Symbols.m12538, new RuleClosure(2, env,
             globals));
            env.defineVariable(Symbols.z112543, new RuleClosure(3,
             env, globals));
        }
        #endregion
        #region DefineRuleVariables
        /// <summary>
        /// Defines z113329 and m13336 as nil, binds setter closure 0 under m13330 and getter
        /// closure 1 under z113337, and returns the last definition for execbody to force.
        /// </summary>
        public Flowable DefineRuleVariables(Environment env, Globals globals) {
            ((Sexp)env.defineVariable(Symbols.z113329, Compound.nil)).
             forceAllSolutions();
            ((Sexp)env.defineVariable(Symbols.m13330, new RuleClosure(0,
             env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(Symbols.m13336, Compound.nil)).
             forceAllSolutions();
            return env.defineVariable(Symbols.z113337, new RuleClosure(1,
             env, globals));
        }
        #endregion
        #region match
        /// <summary>
        /// Accepts exactly one argument: for example, (f) binds m13358 to f, while nil or (f g)
        /// give the empty stream.
        /// </summary>
        public override Flowable match(Compound exp, Environment env,
         Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
                cframe = cframe.addBinding(new Binding(Symbols.m13358, exp.car));
                return cframe;
            } else return KStream.theEmptyStream;
        }
        #endregion
        #region FunctionConstructor
        /// <summary>
        /// Mirrors the SegmentConstructor constructor but passes m12854 to the base; it also binds
        /// itself under z113925 in e.
        /// </summary>
        public FunctionConstructor(Environment e, Globals g)
          : base(Symbols.m12854) {
            this.env = e;
            this.globals = g;
            this.type = Symbols.z113925;
            e.defineVariable(Symbols.z113925, this);
        }
        #endregion
    }
    #endregion
}
