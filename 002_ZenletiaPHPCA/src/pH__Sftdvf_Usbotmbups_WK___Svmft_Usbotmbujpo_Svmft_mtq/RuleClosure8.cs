/*
 * Rewrites rule-language expressions by matching an argument list against one of six patterns and
 * building a replacement term from marker operators looked up in the captured environment.
 * closureid picks the pattern in apply. A matcher turns the arguments into a Frame of bindings
 * (XSymbol, Stats or Expression), or returns KStream.theEmptyStream when they do not fit. A
 * builder then adjoins that frame to env and assembles the result. Deferred steps re-enter the
 * shared call method by integer label: GenericPromise carries interleaved literal tests and
 * GenericInternalFunction carries flatmapped frames. The builders for ids 2 and 4 create new
 * instances with ids 3 and 5 and hand them, with the Stats segment, to whatever MapSegment is
 * bound to.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
    
    using System;
    
    
    /// <summary>
    /// Closure whose pattern and builder are chosen in apply by closureid alone; the inherited env
    /// supplies both the scope that match frames are adjoined to and the marker operators the
    /// builders call.
    /// </summary>
    [System.Serializable]
    public class RuleClosure8 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        
        /// <summary>
        /// Re-entry point for deferred work. label selects the step and state holds the values
        /// captured when the promise or internal function was created. Labels 0, 10, 11 and 12 run
        /// the builders for ids 0, 1, 2 and 4 on a single frame. Labels 1 to 8 walk the
        /// literal-matching chain, and label 9 finishes the definition match. A label outside 0 to
        /// 12 leaves resultValue at null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, System.Object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultValue = null;
            switch (label) {
                case 0:
                    // The frame is taken from the head of arg and adjoined to the captured env, so
                    // the builder sees the pattern variables alongside the marker operators. The
                    // adjoined environment passes through the static
                    // InternalFunction.addjoinresult field, which each builder label overwrites
                    // just before reading it.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    resultValue = this.BuildCompositeRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
                case 1:
                    resultValue = this.MatchFirstLiteral(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3])));
                    break;
                case 2:
                    // Tests the second literal, then interleaves a promise for label 1 built from
                    // the same four state values (Sexp, Frame, Environment, Globals, in that
                    // order). Each label N tests its own literal and defers to label N-1 in this
                    // way. The chain ends at label 1, which tests the first literal with no
                    // further promise.
                    resultValue = this.MatchSecondLiteral(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new object[] {
                                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])),
                                ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))}));
                    break;
                case 3:
                    // Third literal, with labels 2 and 1 deferred behind the promise.
                    resultValue = this.MatchThirdLiteral(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 2, new object[] {
                                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])),
                                ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))}));
                    break;
                case 4:
                    // Fourth literal, deferring labels 3 down to 1.
                    resultValue = this.MatchFourthLiteral(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 3, new object[] {
                                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])),
                                ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))}));
                    break;
                case 5:
                    // Fifth literal, deferring labels 4 down to 1.
                    resultValue = this.MatchFifthLiteral(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4, new object[] {
                                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])),
                                ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))}));
                    break;
                case 6:
                    // Sixth literal, deferring labels 5 down to 1.
                    resultValue = this.MatchSixthLiteral(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 5, new object[] {
                                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])),
                                ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))}));
                    break;
                case 7:
                    // Seventh literal, deferring labels 6 down to 1.
                    resultValue = this.MatchSeventhLiteral(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 6, new object[] {
                                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])),
                                ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))}));
                    break;
                case 8:
                    // Eighth literal, the first step reached from InterleaveHeadResults; labels 7
                    // down to 1 stay deferred.
                    resultValue = this.MatchEighthLiteral(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 7, new object[] {
                                ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])),
                                ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])),
                                ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))}));
                    break;
                case 9:
                    // Continues ExpandDefinitionBody. This is the only label that casts arg itself
                    // to the Frame. arg is the frame left by the head match, and state holds the
                    // remaining argument list, env and globals.
                    resultValue = this.ExpandSingleBodyCompound(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[2])));
                    break;
                case 10:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    // Same adjoin step as label 0, feeding the id 1 builder, which returns the
                    // Expression binding.
                    resultValue = this.LookupMatchedVariable(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
                case 11:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    // Same adjoin step, feeding the id 2 builder.
                    resultValue = this.BuildTripleClause(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
                case 12:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    // Same adjoin step, feeding the id 4 builder.
                    resultValue = this.BuildConsPipeline(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
            }
            return resultValue;
        }
        
        /// <summary>
        /// Pattern selector read by apply. Ids 0 to 5 have cases there, and the builders create ids
        /// 3 and 5 themselves for per-element rewriting.
        /// </summary>
        private int closureid = 0;
        
        /// <summary>
        /// env, passed to the base class, becomes the scope that match frames are adjoined to and
        /// the place where builders resolve marker symbols.
        /// </summary>
        public RuleClosure8(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env) {
            closureid = cid;
        }
        
        /// <summary>
        /// Matches args against the pattern for closureid and rewrites the match. exp acts as both
        /// fallback value and mode flag, compared by reference to RuleSymbols.CallXOperator. In
        /// that mode every frame in the match stream is rebuilt through flatmap, and a failed match
        /// yields the empty stream. Otherwise only the head frame is rebuilt, and a failed match
        /// returns exp if it is a SymbolAtom or throws OutOfTheLanguageException. Example: for id 1
        /// with a non-literal type argument the matcher is empty, so a SymbolAtom exp comes back
        /// unchanged.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnValue = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable temp = null;
            // Every case first stores the matcher result in temp; the failure block after the
            // switch depends on temp being the empty stream, not null, when nothing matched.
            switch (this.closureid) {
                // Id 5 takes exactly one argument and wraps it in CorrectStatement. Unlike ids 0,
                // 1, 2 and 4 it has no CallXOperator branch, so it always builds from the head
                // frame.
                case 5:
                    temp = this.ReadSingleBinding(args, this.env, globals);
                    if ((temp != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        returnValue = this.ApplyBindingPipeline(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(temp.getHead()))), globals);
                    }
                    break;
                // Id 3 follows the same steps as id 5, using its own matcher and builder with
                // identical bodies.
                case 3:
                    temp = this.ReadSingleNameBinding(args, this.env, globals);
                    if ((temp != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        returnValue = this.ApplyNameBindingPipeline(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(temp.getHead()))), globals);
                    }
                    break;
                // Id 4 takes a single TempBlockMarker form whose arguments become the Stats
                // segment, and rebuilds the same marker over the mapped statements.
                case 4:
                    temp = this.ExpandSingleCompound(args, this.env, globals);
                    if ((temp != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        // Outside CallXOperator mode only the head frame is used, and any later
                        // frames in temp are ignored.
                        if ((exp != RuleSymbols.CallXOperator)) {
                            returnValue = this.BuildConsPipeline(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(temp.getHead()))), globals);
                        }
                        else {
                            // Label 12 re-enters call once per frame, with globals captured here,
                            // and runs BuildConsPipeline on each.
                            returnValue = temp.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 12, new object[] {
                                        globals}));
                        }
                    }
                    break;
                // Id 2 takes a single SeqMarker form whose arguments become the Stats segment, and
                // rebuilds a SeqMarker over the mapped statements.
                case 2:
                    temp = this.ExpandSingleSymbolCompound(args, this.env, globals);
                    if ((temp != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        if ((exp != RuleSymbols.CallXOperator)) {
                            returnValue = this.BuildTripleClause(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(temp.getHead()))), globals);
                        }
                        else {
                            // Label 11 runs BuildTripleClause per frame.
                            returnValue = temp.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 11, new object[] {
                                        globals}));
                        }
                    }
                    break;
                // Id 1 takes a single CallMarker form whose arguments are an IdMarker form around
                // one of nine type literals and a ParamMarker form around one expression. The
                // result is that expression.
                case 1:
                    temp = this.ExpandSingleDefinition(args, this.env, globals);
                    if ((temp != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        if ((exp != RuleSymbols.CallXOperator)) {
                            returnValue = this.LookupMatchedVariable(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(temp.getHead()))), globals);
                        }
                        else {
                            // Label 10 runs LookupMatchedVariable per frame.
                            returnValue = temp.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 10, new object[] {
                                        globals}));
                        }
                    }
                    break;
                // Id 0 takes a single AtMarker form with one argument X and rebuilds it into a
                // try/catch structure around CorrectStatement(X).
                case 0:
                    temp = this.ExpandTopSingleCompound(args, this.env, globals);
                    if ((temp != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        if ((exp != RuleSymbols.CallXOperator)) {
                            returnValue = this.BuildCompositeRule(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(temp.getHead()))), globals);
                        }
                        else {
                            returnValue = temp.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] {
                                        globals}));
                        }
                    }
                    break;
            }
            // Shared failure handling, reached when the matcher returned the empty stream,
            // whatever the id.
            if ((temp == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                // In CallXOperator mode a failed match is an ordinary empty result and never falls
                // back to exp.
                if ((exp == RuleSymbols.CallXOperator)) {
                    returnValue = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else {
                    // Outside that mode a bare symbol is returned unchanged; any other term,
                    // compound or otherwise, raises the exception.
                    if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)) {
                        returnValue = exp;
                    }
                    else {
                        throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                    }
                }
            }
            return returnValue;
        }
        
        /// <summary>
        /// Pattern for id 4. args must hold exactly one element: nil and lists of two or more give
        /// the empty stream. cframe starts from PairFrame.nil, so each call builds its bindings
        /// fresh.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                return this.ExpandFunctorSexp(exp.car, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFunctorSexp(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // A null result from wfeFunctorCheckExpression counts as no match. Otherwise the
            // result is used as a compound whose cdr is the functor's argument list.
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.TempBlockMarker);
            if ((exp != null)) {
                return this.ExpandSegmentCompound(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Delegates straight to BindSegmentFrame. The whole argument list, of any length including
        /// none, becomes one segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegmentCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.BindSegmentFrame(exp, exp, cframe, env, globals);
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds Stats to a SegmentAtom over the marker's arguments: a form with arguments a, b
            // and c gives Stats the segment (a b c). Once the functor has matched, this step
            // cannot fail, even with no arguments. The Frame itself is returned as the Flowable
            // result.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Stats, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Builds TempBlockMarker applied to what MapSegment returns for a new id 5 closure and the
        /// Stats segment. The id 5 closure wraps one statement in CorrectStatement. The mapped
        /// result, appended to an empty list, becomes the marker's argument list. Every operator is
        /// resolved through env, so the output depends on what the adjoined environment binds to
        /// these marker symbols.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildConsPipeline(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(RuleSymbols.TempBlockMarker).apply(env.lookupVariable(RuleSymbols.MapSegment).apply(new RuleClosure8(5, env, globals).crossCons(env.lookupVariable(RuleSymbols.Stats).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }
        
        /// <summary>
        /// Per-element pattern for id 5: exactly one argument, bound to XSymbol. Zero or several
        /// arguments give the empty stream, which apply then turns into exp or an exception.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadSingleBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.XSymbol, exp.car));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Applies CorrectStatement to a one-element list holding X; the result is returned without
        /// further wrapping.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyBindingPipeline(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(RuleSymbols.CorrectStatement).apply(env.lookupVariable(RuleSymbols.XSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }
        
        /// <summary>
        /// Pattern for id 2: one element only, which must be a SeqMarker functor form.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleSymbolCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                return this.ExpandFunctorSexpBinding(exp.car, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFunctorSexpBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Same functor check as ExpandFunctorSexp but against SeqMarker, so TempBlockMarker
            // forms are rejected here.
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.SeqMarker);
            if ((exp != null)) {
                return this.ExpandRestCompound(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Binds the SeqMarker arguments as the Stats segment, exactly as ExpandSegmentCompound
        /// does for TempBlockMarker.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandRestCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.BindRestSegmentFrame(exp, exp, cframe, env, globals);
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Any argument count succeeds here, including none, which leaves an empty segment for
            // MapSegment.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Stats, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Mirrors BuildConsPipeline but keeps the SeqMarker head and maps with an id 3 closure.
        /// For example, seq(a, b) becomes seq over the mapped a and b, where each element is
        /// rewritten to CorrectStatement of itself.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildTripleClause(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(RuleSymbols.SeqMarker).apply(env.lookupVariable(RuleSymbols.MapSegment).apply(new RuleClosure8(3, env, globals).crossCons(env.lookupVariable(RuleSymbols.Stats).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }
        
        /// <summary>
        /// Per-element pattern for id 3, the same one-argument check as ReadSingleBinding, binding
        /// XSymbol.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadSingleNameBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.XSymbol, exp.car));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Id 3 builder: CorrectStatement applied to X.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyNameBindingPipeline(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(RuleSymbols.CorrectStatement).apply(env.lookupVariable(RuleSymbols.XSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }
        
        /// <summary>
        /// Pattern for id 1: one element only, which must be a CallMarker form; the deeper checks
        /// follow in ExpandDefinitionFunctor.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleDefinition(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                return this.ExpandDefinitionFunctor(exp.car, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandDefinitionFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The CallMarker form's argument list goes on to ExpandDefinitionBody only when the
            // functor check succeeds.
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.CallMarker);
            if ((exp != null)) {
                return this.ExpandDefinitionBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Matches the first argument against the IdMarker pattern, then flatmaps each resulting
        /// frame into label 9 with the remaining arguments, env and globals. The remainder must be
        /// exactly one ParamMarker form. So call(id(T), param(E)) succeeds, while call(id(T)) or a
        /// call with a third argument fails. An empty argument list fails at once.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandDefinitionBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                // exp.cdr is captured here, before the head match runs, so label 9 receives the
                // tail that follows the IdMarker form.
                return this.ExpandHeadFunctor(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 9, new object[] {
                            exp.cdr, env, globals}));
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Remainder check for the definition pattern: one element, no more.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleBodyCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                return this.ExpandBodyFunctor(exp.car, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandBodyFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The remaining element must be a ParamMarker form.
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.ParamMarker);
            if ((exp != null)) {
                return this.BindBodyFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// ParamMarker must hold exactly one argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBodyFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                // Expression ends up as the only binding: the head match returns its frame without
                // adding any, so this single-argument binding is all the builder can see.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Expression, exp.car));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandHeadFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The head of the definition must be an IdMarker form; ExpandHeadCompound then checks
            // that it holds one argument.
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IdMarker);
            if ((exp != null)) {
                return this.ExpandHeadCompound(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Exactly one argument inside IdMarker, which must then equal one of the nine literals.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandHeadCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                return this.InterleaveHeadResults(exp.car, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Tests exp against the nine type-name literals in order: byte, then through the label
        /// chain short, int, long, single, double, char, bool and the type name. The first test
        /// runs now and the rest sit behind the promise for label 8. Example: with exp equal to
        /// CIntName, labels 9 and 8 yield empty, label 7 yields cframe, and the interleaved stream
        /// holds that one frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveHeadResults(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame thisframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            result = this.MatchNinthLiteral(exp, cframe, env, globals);
            // The promise captures thisframe, the unmodified cframe, so every deferred literal
            // test sees the same frame.
            return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 8, new object[] {
                        exp, thisframe, env, globals}));
        }
        
        /// <summary>
        /// Last link of the chain. The test is the equalp comparison, and success returns the
        /// incoming frame unchanged, with no bindings added.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!(exp.equalp(AtomTable.CTypeName))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }
        
        /// <summary>
        /// Same shape for CBoolName, reached from label 2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!(exp.equalp(AtomTable.CBoolName))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }
        
        /// <summary>
        /// Same shape for CCharName, reached from label 3.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!(exp.equalp(AtomTable.CCharName))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }
        
        /// <summary>
        /// Same shape for CDblName, reached from label 4.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFourthLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!(exp.equalp(AtomTable.CDblName))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }
        
        /// <summary>
        /// Same shape for CSngName, reached from label 5.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFifthLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!(exp.equalp(AtomTable.CSngName))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }
        
        /// <summary>
        /// Same shape for CLngName, reached from label 6.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSixthLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!(exp.equalp(AtomTable.CLngName))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }
        
        /// <summary>
        /// Same shape for CIntName, reached from label 7.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSeventhLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!(exp.equalp(AtomTable.CIntName))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }
        
        /// <summary>
        /// Same shape for CShortName, reached from label 8.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEighthLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!(exp.equalp(AtomTable.CShortName))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }
        
        /// <summary>
        /// Start of the chain and the only literal tested eagerly by InterleaveHeadResults; a
        /// mismatch here still lets the deferred tests run.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNinthLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!(exp.equalp(AtomTable.CByteName))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }
        
        /// <summary>
        /// Builder for id 1. The result is the Expression bound from the ParamMarker form; the
        /// IdMarker literal only gates the match and is dropped.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupMatchedVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(RuleSymbols.Expression);
        }
        
        /// <summary>
        /// Pattern for id 0: one element only, which must be an AtMarker form.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandTopSingleCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                return this.ExpandTopFunctorSexp(exp.car, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandTopFunctorSexp(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The AtMarker form's argument list is checked for exactly one entry in
            // BindTopBodyFrame.
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.AtMarker);
            if ((exp != null)) {
                return this.BindTopBodyFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTopBodyFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                // The single AtMarker argument becomes X, which the builder wraps in
                // CorrectStatement inside the try body.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.XSymbol, exp.car));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Builder for id 0. It produces try(seq(CorrectStatement(X)), catch(variable(var,
        /// dot(id(SystemString), ExceptionName)), seq())), where var is VarMarker applied to the
        /// cached EmptyString list. Every operator comes from env by marker symbol.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildCompositeRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tryOperator = env.lookupVariable(RuleSymbols.TryMarker);
            // tryBody is SeqMarker applied to a one-element list holding CorrectStatement(X).
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tryBody = env.lookupVariable(RuleSymbols.SeqMarker).apply(env.lookupVariable(RuleSymbols.CorrectStatement).apply(env.lookupVariable(RuleSymbols.XSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable catchOperator = env.lookupVariable(RuleSymbols.CatchMarker);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable variableOperator = env.lookupVariable(RuleSymbols.VariableMarker);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable varOperator = env.lookupVariable(RuleSymbols.VarMarker);
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound varArgs;
            // The one-element list around AtomTable.EmptyString is built on first use and kept in
            // AtomTable.CachedCompound05, so later calls hand the same Compound instance to
            // VarMarker.
            if ((AtomTable.CachedCompound05 != null)) {
                varArgs = AtomTable.CachedCompound05;
            }
            else {
                varArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(AtomTable.EmptyString, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                AtomTable.CachedCompound05 = varArgs;
            }
            // varResult is computed once and then used as the first argument of VariableMarker.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable varResult = varOperator.apply(varArgs, null, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable dotOperator = env.lookupVariable(RuleSymbols.DotMarker);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable idOperator = env.lookupVariable(RuleSymbols.IdMarker);
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound idArgs;
            // Same first-use caching for the list around AtomTable.SystemString, stored in
            // AtomTable.CachedCompound03 and passed to IdMarker.
            if ((AtomTable.CachedCompound03 != null)) {
                idArgs = AtomTable.CachedCompound03;
            }
            else {
                idArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(AtomTable.SystemString, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                AtomTable.CachedCompound03 = idArgs;
            }
            // Innermost first: IdMarker(SystemString) and ExceptionName go to DotMarker;
            // VariableMarker receives varResult and that dotted form; CatchMarker receives the
            // variable form and an empty SeqMarker(); TryMarker receives tryBody and the catch
            // form. Each list is closed with Compound.nil.
            return tryOperator.apply(tryBody.crossCons(catchOperator.apply(variableOperator.apply(varResult.crossCons(dotOperator.apply(idOperator.apply(idArgs, null, globals).crossCons(AtomTable.ExceptionName.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.SeqMarker).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
    }
}
