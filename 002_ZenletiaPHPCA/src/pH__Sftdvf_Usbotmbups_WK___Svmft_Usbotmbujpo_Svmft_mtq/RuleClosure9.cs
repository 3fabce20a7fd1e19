/*
 * Implements a family of rewrite-rule closures, with the id given to the constructor choosing
 * which rule apply runs against its argument list. Each rule first matches the arguments and
 * builds a frame of pattern-variable bindings. It then adjoins that frame onto the closure's
 * captured environment and evaluates a right-hand side by looking up other closures there and
 * applying them. Rule 0 maps a rule-1 closure over a segment, rule 1 passes one element to a
 * looked-up closure, rule 2 calls a block and unwraps its sequence result, and rule 3 reduces a
 * matched block. When exp is CallXOperator, frames are continued through flatmap and the numbered
 * cases of call; otherwise only the first frame is used, and unmatched input falls back to
 * returning symbols or raising an error.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.matcher;
    using exceptions = Zenletia.Kablok.Runtime.exceptions;
    
    /// <summary>
    /// Closure whose behaviour is fixed by closureid; the env read in apply and call is the
    /// captured environment handed to the base ClosureAtom constructor.
    /// </summary>
    [System.Serializable()]
    public class RuleClosure9 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Match step for rule 3: accepts an argument list of exactly one element and matches that
        /// element with ExpandMatch, starting from a fresh empty frame. Empty lists and lists of
        /// two or more elements give theEmptyStream, which apply treats as no match; e.g. (a)
        /// proceeds with a, while () and (a b) fail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplySingleTerm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                return ExpandMatch(exp.car, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Matches the element as a DollarBlock form, then for each resulting frame also binds
        /// Block to the whole element through call label 2. The element, env and globals are packed
        /// into the state array in that order because case 2 of call unpacks them by index.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandMatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable rsflow;
            rsflow = MatchFunctorTail(exp, cframe, env, globals);
            rsflow = (rsflow).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] {exp, env, globals}));
            return rsflow;
        }
        
        /// <summary>
        /// Continuation reached from call label 2: extends the frame that already holds
        /// StatementSymbol with Block bound to the entire matched expression, which ReduceWithEmpty
        /// later reads.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Block, exp));
            return cframe;
        }
        
        /// <summary>
        /// Succeeds only when the helper returns non-null for a DollarBlock functor; the returned
        /// value is then cast to Compound and its cdr, the arguments after the functor, becomes the
        /// segment bound by BindAllSegments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarBlock)) != null))) {
                return BindAllSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Passes the tail twice, as the segment to bind and as the iseg start; BindSegment reads
        /// only the first.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAllSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds StatementSymbol to a SegmentAtom running from the tail to nil, so all remaining
        /// arguments form one segment; there is no failing branch, so an empty tail also yields a
        /// binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.StatementSymbol, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))));
            return cframe;
        }
        
        /// <summary>
        /// Right-hand side of rule 3: looks up the Arrow closure and applies it to a one-argument
        /// list built by crossCons-ing the value of Block onto nil, so Block must already be bound
        /// in the adjoined environment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceWithEmpty(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.Arrow))).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.Block))).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));
        }
        
        /// <summary>
        /// Match step for rule 2: there is no shape check, and the whole argument list, of any
        /// length including empty, is bound to StatementSymbol in a fresh frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWholeSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return BindWholeSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Same binding as BindSegment, applied to the full argument list instead of a functor
        /// tail; iseg is not read.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindWholeSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.StatementSymbol, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))));
            return cframe;
        }
        
        /// <summary>
        /// Right-hand side of rule 2, delegating to DispatchRuleBranches with the environment that
        /// already holds StatementSymbol.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveRuleResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return DispatchRuleBranches(env, globals);
        }
        
        /// <summary>
        /// Calls DollarBlock with the statements spliced in, passes its result through Arrow, and
        /// then classifies the first result by trying patterns in a fixed order. The empty-sequence
        /// test must come before the single-element test because both look for a SeqMarker functor;
        /// a SeqMarker form with two or more arguments, or any other value, reaches the catch-all.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchRuleBranches(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        Zenletia.Kablok.Runtime.parser.sexpressions.Sexp rs;
            // crossAppend splices the StatementSymbol segment into DollarBlock's argument list,
            // while crossCons wraps DollarBlock's result as the single argument to Arrow; getHead
            // keeps only the first answer of the resulting stream.
            rs = (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.Arrow))).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.DollarBlock))).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.StatementSymbol))).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable rsflow;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cexpframe;
            cexpframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // A SeqMarker form with no arguments unwraps to the empty list, so rs = (SeqMarker)
            // returns nil.
            rsflow = MatchEmptyBranch(rs, cexpframe, env, globals);
            if ((rsflow != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            }
            // A SeqMarker form with exactly one argument unwraps to that argument: rs = (SeqMarker
            // s) binds Stat to s, and the lookup after adjoining returns s.
            rsflow = MatchSingleBranch(rs, cexpframe, env, globals);
            if ((rsflow != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(rsflow.getHead())));
                return env.lookupVariable(RuleSymbols.Stat);
            }
            // Any other value is bound to XSymbol and returned as it is, so rs = (SeqMarker a b)
            // comes back unchanged.
            rsflow = BindSingleAtom(rs, cexpframe, env, globals);
            if ((rsflow != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(rsflow.getHead())));
                return env.lookupVariable(RuleSymbols.XSymbol);
            }
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }
        
        /// <summary>
        /// Catch-all pattern: binds XSymbol to the whole expression with no shape test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.XSymbol, expr));
            return cframe;
        }
        
        /// <summary>
        /// Accepts a form the helper recognises as headed by SeqMarker and checks its argument tail
        /// with BindSingleTerm.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleBranch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.SeqMarker)) != null))) {
                return BindSingleTerm(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Requires exactly one argument after the functor and binds it to Stat; zero, two or more
        /// arguments return theEmptyStream so that DispatchRuleBranches moves on to its next
        /// pattern.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleTerm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Stat, exp.car));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Accepts a SeqMarker-headed form and uses CheckEmptySegment to require that it carries no
        /// arguments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyBranch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.SeqMarker)) != null))) {
                return CheckEmptySegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Succeeds with the unchanged frame only when the argument tail is nil; it adds no
        /// bindings, so the caller recognises a match purely by not getting theEmptyStream back.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckEmptySegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && true))) {
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Match step for rule 0: needs exactly one argument, and MatchSegmentValue further
        /// requires that argument to be a SegmentAtom.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                return MatchSegmentValue(exp.car, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Non-segment values fail with theEmptyStream; for a SegmentAtom, segmentValue() supplies
        /// the list of its elements for binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentValue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)) {
                return BindSegmentValue(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp)).segmentValue(), cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentValue(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindSegmentCollection(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds that list to Stats as a new SegmentAtom ending at nil, which ExpandClosureOne
        /// passes on as a single argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentCollection(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Stats, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))));
            return cframe;
        }
        
        /// <summary>
        /// Right-hand side of rule 0: applies the looked-up MapSegment closure to two arguments, a
        /// new rule-1 closure and the Stats segment. The new closure captures the environment as
        /// adjoined here, so the bindings made for this match stay visible inside it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandClosureOne(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.MapSegment))).apply(new RuleClosure9(1, env, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.Stats))).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));
        }
        
        /// <summary>
        /// Match step for rule 1: binds XSymbol to the sole argument; lists with zero or several
        /// elements give theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.XSymbol, exp.car));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Right-hand side of rule 1: applies the looked-up CorrectStatement closure to a
        /// one-argument list holding the value of XSymbol.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyCrossConsRest(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.CorrectStatement))).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.XSymbol))).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));
        }
        
        /// <summary>
        /// Continuation entry used by GenericInternalFunction, where label says which step resumes
        /// and state holds the values packed where the flatmap was set up. Labels 0, 1 and 3 take
        /// the head of arg as a Frame, adjoin it onto the captured env and run the right-hand side
        /// of rules 0, 2 and 3, reading globals from state[0]; label 2 instead adds the Block
        /// binding.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            switch (label) {
                case 0:
                    // The adjoined environment is written to the static
                    // InternalFunction.addjoinresult field, shared by every instance, and read
                    // back at once as the argument of the next call.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    return ExpandClosureOne(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                case 1:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    return ResolveRuleResult(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                case 2:
                    // Here arg itself is cast to Frame rather than taking its head, and state must
                    // hold the matched expression, its environment and globals at indexes 0, 1 and
                    // 2, as ExpandMatch packs them.
                    return BindExpression(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[2])));
                case 3:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    return ReduceWithEmpty(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
            }
            return null;
        }
        /// <summary>
        /// Selects the rule run by apply; only the values 0, 1, 2 and 3 have cases there.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// Records which rule this closure runs; ExpandClosureOne creates instances with id 1 over
        /// its adjoined environment.
        /// </summary>
        public RuleClosure9(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env) {
            closureid = cid;
        }
        
        /// <summary>
        /// Runs the rule chosen by closureid. A match step builds a frame stream, and a non-empty
        /// result is either finished eagerly from its head frame or, when exp is CallXOperator,
        /// extended over the stream by flatmap with the call label that runs the same right-hand
        /// side.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable cframe = null;
            switch (closureid) {
                case 1:
                    // Rule 1 has no CallXOperator branch: a match runs CorrectStatement on the
                    // first frame whatever exp is.
                    cframe = BindFirstElement(args, env, globals);
                    if ((cframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        return ApplyCrossConsRest(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                    }
                    break;
                case 3:
                    cframe = ApplySingleTerm(args, env, globals);
                    if ((cframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        // Outside CallXOperator mode, only the first matching frame is used and
                        // the result of the right-hand side is returned directly.
                        if ((exp != RuleSymbols.CallXOperator)) {
                            return ReduceWithEmpty(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                        }
                        else {
                            // Label 3 resumes in call, adjoining the frame and running
                            // ReduceWithEmpty; globals is the only state it needs.
                            return cframe.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] {globals}));
                        }
                    }
                    break;
                case 2:
                    // Rule 2 binds the entire argument list with no shape check, so the outcome
                    // depends only on its right-hand side.
                    cframe = MatchWholeSegment(args, env, globals);
                    if ((cframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        if ((exp != RuleSymbols.CallXOperator)) {
                            return ResolveRuleResult(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                        }
                        else {
                            return cframe.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] {globals}));
                        }
                    }
                    break;
                case 0:
                    // Rule 0 needs a single SegmentAtom argument; e.g. a segment of three
                    // statements binds Stats to those three, and MapSegment then receives the
                    // rule-1 closure and that segment.
                    cframe = MatchSingleSegment(args, env, globals);
                    if ((cframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        if ((exp != RuleSymbols.CallXOperator)) {
                            return ExpandClosureOne(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                        }
                        else {
                            return cframe.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] {globals}));
                        }
                    }
                    break;
            }
            // Fallback when the chosen rule did not match: under CallXOperator the empty stream
            // reports no result, otherwise a symbol is returned unchanged and any other expression
            // raises OutOfTheLanguageException.
            if ((cframe == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                if ((exp == RuleSymbols.CallXOperator)) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else {
                    if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)) {
                        return exp;
                    }
                    else {
                        throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                    }
                }
            }
            return cframe;
        }
    }
}
