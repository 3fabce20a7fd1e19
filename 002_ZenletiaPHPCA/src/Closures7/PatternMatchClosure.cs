/*
 * Implements a closure whose behaviour is fixed by the id given to its constructor. apply matches
 * the argument list against one of four patterns, binds the matched pieces in a fresh frame, then
 * evaluates a body in the closure environment extended with that frame. Ids 0 and 1 bind a single
 * argument X and keep the match only if a RealP or IntegerP guard on it is not FALSE. Id 1 then
 * range-checks X through ExpandPattern, and id 0 calls DollarDouble. Ids 2 and 3 take two
 * arguments and build results from Ndims and Dims. Multi-valued guard results and CallXOperator
 * mode are handled by flatmapping GenericInternalFunction objects that re-enter call by label,
 * while ExpandPattern's conditionals re-enter ifmethod by label.
 */
using System;

namespace Zenletia.PHPCA.Closures7 {
    [Serializable()]
    public class PatternMatchClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Holds the branch bodies for the conditionals built in ExpandPattern. Each
        /// ifinternalfunction is built with two labels, and this switch runs the body for whichever
        /// label it is invoked with. Pair 1556/1555 follows the GreaterOrEqual test, pair 1558/1557
        /// the outer test, and pair 1554/1553 a test on the constant TRUE inside 1557. An unlisted
        /// label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
            
            switch (label) {
                case 1557:
                // Wraps a second conditional around the constant TRUE, with 1554 (DollarDouble
                // with no arguments) and 1553 (FALSE) as its two labels.
                ret = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.evaluator.Globals.TRUE).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1554,1553,this,env,globals));
                break;
                case 1558:
                // Calls DollarInteger with an empty argument list (Compound.nil) and no
                // expression.
                ret = env.lookupVariable(PredefinedSymbols.DollarInteger).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
                break;
                case 1555:
                // Counterpart of 1556 for the GreaterOrEqual result; yields FALSE, so the lower
                // and upper bound checks combine like a logical and.
                ret = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
                case 1556:
                // Second half of the range check: builds the list (X MaxIntegerValue) by crossCons
                // onto Compound.nil and applies LessOrEqual to it, with X read from the
                // environment the conditional was built with.
                ret = env.lookupVariable(PredefinedSymbols.LessOrEqual).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) env.lookupVariable(PredefinedSymbols.X).crossCons((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) WellKnownAtoms.MaxIntegerValue).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
                break;
                case 1553:
                // Counterpart of 1554 under the constant-TRUE test.
                ret = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
                case 1554:
                // Same call as EvaluateEmptyPattern: DollarDouble with no arguments.
                ret = env.lookupVariable(PredefinedSymbols.DollarDouble).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
                break;
                
            }
            
            
            
            // Null when the label matched no case.
            return ret;
        }
        /// <summary>
        /// Matches a list of exactly two elements whose first is equalp to ZeroInteger, and binds
        /// the second to Dims in a new frame grown from PairFrame.nil; for (0 v) the frame holds
        /// Dims = v. Any other length, or a non-zero first element, yields theEmptyStream, which
        /// apply reads as no match. The frame itself is returned as the Flowable result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchVariablePattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame matchAccumulator = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            {
                if (exp.Length() == 2) {
                    if (!exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) WellKnownAtoms.ZeroInteger))
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                        exp = exp.cdr;
                        // After dropping the first element, exp.car is the second argument.
                        matchAccumulator = matchAccumulator.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Dims,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                        exp = exp.cdr;
                        return matchAccumulator;
                } else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Body for closure id 3: returns whatever is bound to Dims, so (0 v) evaluates to v. It
        /// needs an environment adjoined with MatchVariablePattern's frame, or Dims is not found
        /// there.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(PredefinedSymbols.Dims);
        }        
        /// <summary>
        /// Binds both elements of a two-element list without testing their values: the first to
        /// Ndims, the second to Dims; for (3 s) the frame holds Ndims = 3 and Dims = s. Other
        /// lengths give theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame matchAccumulator = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            {
                if (exp.Length() == 2) {
                    matchAccumulator = matchAccumulator.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Ndims,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                    exp = exp.cdr;
                    matchAccumulator = matchAccumulator.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Dims,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                    exp = exp.cdr;
                    return matchAccumulator;
                } else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Body for closure id 2: applies AppendDims to a two-element list. The first element is
        /// Minus applied to (Ndims 1), and the second is StringAppend applied to (Dims
        /// OpenBracketString). With Ndims = 3 and Dims = s the call becomes AppendDims(2, s joined
        /// with OpenBracketString). Ndims and Dims must come from MatchPairPattern's frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildPairResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(PredefinedSymbols.AppendDims).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) env.lookupVariable(PredefinedSymbols.Minus).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) env.lookupVariable(PredefinedSymbols.Ndims).crossCons((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) WellKnownAtoms.OneInteger).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) env.lookupVariable(PredefinedSymbols.StringAppend).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) env.lookupVariable(PredefinedSymbols.Dims).crossCons((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) WellKnownAtoms.OpenBracketString).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
        }
        /// <summary>
        /// Accepts exactly one argument, meaning a non-nil list whose cdr is nil. It binds that
        /// argument to X through BindSingleFrame and hands the frame to ContinueSingleMatch for the
        /// IntegerP guard. An empty list or two or more arguments give theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSinglePattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame matchAccumulator = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            {
                if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    return ContinueSingleMatch(BindSingleFrame(exp.car,matchAccumulator,env,globals),env,globals); else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Guard step for id 1: evaluates EvaluateListTail with the match frame adjoined to the
        /// closure environment, then keeps or drops the frame. A single FALSE drops it, and any
        /// other single value returns the frame unchanged. A stream of several values is flatmapped
        /// with GenericInternalFunction label 2, which re-enters call and yields the saved frame
        /// once per non-FALSE value. The result can therefore hold the same frame more than once.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ContinueSingleMatch(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } else {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable nextPredicate = null;
                {
                    nextPredicate = EvaluateListTail(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult),globals);
                    // An empty predicate result means no match, so theEmptyStream is passed on.
                    if (nextPredicate == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        nextPredicate = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
                    } else if (nextPredicate.isSingletonStream()) {                        
                        // FALSE is compared by reference, so only the Globals.FALSE instance
                        // counts as failure.
                        if ((object) nextPredicate != (object) Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) { 
                            nextPredicate = matchresult;
                        } else { 
                            nextPredicate = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                        }
                    } else {
                        nextPredicate = nextPredicate.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,new object[]{matchresult}));
                    }                    
                    return nextPredicate;
                }
            }
        }
        /// <summary>
        /// Guard for id 1: applies IntegerP to the one-element list (X).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateListTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(PredefinedSymbols.IntegerP).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) env.lookupVariable(PredefinedSymbols.X).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
        }
        /// <summary>
        /// Returns cframe extended with the binding X = exp; the reassignment matters because the
        /// caller receives the frame addBinding returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.X,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp));
            return cframe;
        }
        /// <summary>
        /// Body for id 1 after the IntegerP guard. It applies GreaterOrEqual to (X
        /// MinIntegerValue), then flatmaps that through ifmethod labels 1556/1555 to add the
        /// LessOrEqual check against MaxIntegerValue. That result is flatmapped through labels 1558
        /// (DollarInteger) and 1557 (reaching DollarDouble via the TRUE test). Each flatmap runs
        /// per element, so a multi-valued comparison can give several results.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) env.lookupVariable(PredefinedSymbols.GreaterOrEqual).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) env.lookupVariable(PredefinedSymbols.X).crossCons((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) WellKnownAtoms.MinIntegerValue).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1556,1555,this,env,globals))).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1558,1557,this,env,globals));
        }
        /// <summary>
        /// Same shape as MatchSinglePattern for id 0: one argument is bound to X, then
        /// ContinueUnaryMatch applies the RealP guard.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchUnaryPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame matchAccumulator = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            {
                if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    return ContinueUnaryMatch(BindUnaryFrame(exp.car,matchAccumulator,env,globals),env,globals); else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Mirrors ContinueSingleMatch, with EvaluateUnaryTail as the guard and
        /// GenericInternalFunction label 0 for multi-valued results; labels 0 and 2 in call do the
        /// same keep-or-drop step.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ContinueUnaryMatch(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } else {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable nextPredicate = null;
                {
                    nextPredicate = EvaluateUnaryTail(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult),globals);
                    if (nextPredicate == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        nextPredicate = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
                    } else if (nextPredicate.isSingletonStream()) {                        
                        if ((object) nextPredicate != (object) Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) { 
                            nextPredicate = matchresult;
                        } else { 
                            nextPredicate = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                        }
                    } else {
                        nextPredicate = nextPredicate.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,new object[]{matchresult}));
                    }                    
                    return nextPredicate;
                }
            }
        }
        /// <summary>
        /// Guard for id 0: applies RealP to the one-element list (X).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateUnaryTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(PredefinedSymbols.RealP).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) env.lookupVariable(PredefinedSymbols.X).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
        }
        /// <summary>
        /// Same as BindSingleFrame: returns cframe extended with X = exp.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindUnaryFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.X,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp));
            return cframe;
        }
        /// <summary>
        /// Body for id 0: calls DollarDouble with an empty argument list; X is bound in the
        /// environment but not read here.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateEmptyPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(PredefinedSymbols.DollarDouble).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
        }
        /// <summary>
        /// Re-entry point for the GenericInternalFunction objects created in this class: label
        /// picks the step, and state holds what was saved when the object was built. Labels 0 and 2
        /// filter guard values, returning the saved frame in state[0] for each non-FALSE arg and
        /// theEmptyStream for FALSE. Labels 1 and 3 take a frame from arg's head and run the id 0
        /// or id 1 body with the Globals saved in state[0]. An unlisted label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
            
            switch (label) {
                case 0:
                if ((object) arg != (object) Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) ret = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) state[0]; else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
                case 1:
                // addjoinresult is a static field on InternalFunction, so all instances share it;
                // it is written and read straight back. env here is the closure's own environment
                // field, since call receives none.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
                ret = EvaluateEmptyPattern(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
                break;
                case 2:
                if ((object) arg != (object) Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) ret = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) state[0]; else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
                case 3:
                // Same shared static as label 1, here feeding ExpandPattern.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
                ret = ExpandPattern(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
                break;
                
            }
            
            
            
            return ret;
        }
        /// <summary>
        /// Selects which of the four pattern/body pairs apply runs; set only by the constructor.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// Only env is handed to the base class; globals is not used here and arrives later through
        /// apply or the saved state.
        /// </summary>
        public PatternMatchClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {                    
            closureid = cid;
        }        
        /// <summary>
        /// Runs the pattern selected by closureid on args. On a match, it evaluates the body in env
        /// adjoined with the first frame of the match, rhs.getHead(). exp is compared by reference
        /// with CallXOperator. In that mode ids 0 and 1 flatmap every matching frame through call
        /// labels 1 or 3, so each frame is evaluated; otherwise only the head frame is used.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
            
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable rhs = null;
            
            switch (closureid) {
                
                case 3:
                rhs = MatchVariablePattern(args,env,globals);
                if (rhs != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ret = ReadVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) rhs.getHead()),globals);
                break;
                
                case 2:
                rhs = MatchPairPattern(args,env,globals);
                if (rhs != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ret = BuildPairResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) rhs.getHead()),globals);
                break;
                
                case 1:
                rhs = MatchSinglePattern(args,env,globals);
                // For the argument list (5) with exp not CallXOperator: IntegerP gates the match,
                // then ExpandPattern runs with X bound to 5.
                if (rhs != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object) exp != (object) PredefinedSymbols.CallXOperator) ret = ExpandPattern(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) rhs.getHead()),globals); else
                ret = rhs.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,3,new object[]{globals}));
                break;
                
                case 0:
                rhs = MatchUnaryPattern(args,env,globals);
                // Same split as id 1, but both routes end in EvaluateEmptyPattern after the RealP
                // guard.
                if (rhs != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object) exp != (object) PredefinedSymbols.CallXOperator) ret = EvaluateEmptyPattern(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) rhs.getHead()),globals); else
                ret = rhs.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,1,new object[]{globals}));
                break;
                
            }
            // Handles a failed match. In CallXOperator mode the empty stream is returned;
            // otherwise an exp that is a SymbolAtom is handed back as the result, and any other
            // exp raises OutOfTheLanguageException. A closureid outside 0 to 3 leaves rhs null,
            // skips this step and returns null.
            if (rhs == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object) exp == (object) PredefinedSymbols.CallXOperator) ret = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else
            if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) ret = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);            
            return ret;
        }        
    }
}
