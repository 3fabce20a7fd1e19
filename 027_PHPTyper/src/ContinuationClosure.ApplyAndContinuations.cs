/*
 * Runs a numbered closure by pairing a match step with a rule body, and resumes the deferred steps
 * of those match steps by label. `apply` runs a match method on the call arguments to get a stream
 * of frames. It then either evaluates the body in the environment extended by the first frame, or,
 * when the expression is `CallXOperator`, flatmaps every frame through a `GenericInternalFunction`
 * that re-enters `call` with a label. `call` unpacks the state array captured when that function
 * or promise was built and forwards it, with the stream element in `arg`, to the target method.
 * Labels 22, 24, 26 and 35 pass their extended environment through the shared static
 * `InternalFunction.addjoinresult`.
 */
using Zenletia.Kablok.Runtime.parser.ast;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Zenletia.Kablok.Runtime.visitors;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;

namespace PHPTyper
{
    public partial class ContinuationClosure : ClosureAtom
    {
        /// <summary>
        /// Selects which match-and-body pair `apply` runs; it is set once, by the constructor.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The `globals` argument is not stored; `apply` and `call` receive globals on each use
        /// instead.
        /// </summary>
        public ContinuationClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
        /// <summary>
        /// `LaZy` holds the matcher's stream of frames, and `X` holds the result. A failed match is
        /// detected by reference comparison with `KStream.theEmptyStream`.
        /// </summary>
        public override Flowable              apply(Compound args, Flowable exp, Globals globals) { Flowable X = null; Flowable LaZy = null;
            switch (closureid)
            {
                // Cases 5, 3, 2 and 0 choose per call. Any `exp` other than `CallXOperator` uses
                // only the first frame, while `CallXOperator` maps every frame through `call`
                // labels 26, 35, 24 and 22 respectively, each of which adjoins that frame and runs
                // the same body. Cases 4 and 1 always use only the first frame.
                case 5: LaZy = MatchSingleElement(args, env, globals); if(LaZy!=KStream.theEmptyStream) if(((exp!=TyperSymbols.CallXOperator))) X=ExpandCrossCons(env.adjoin((Frame)LaZy.getHead()),globals);else X=LaZy.flatmap(new GenericInternalFunction(this,26,new object[]{globals})); break;
            case 4: LaZy = MatchSingleBinding(args, env, globals); if(LaZy!=KStream.theEmptyStream) X=LookupSingleBinding(env.adjoin((Frame)LaZy.getHead()),globals); break;
            case 1: LaZy = MatchSingleArgument(args, env, globals); if(LaZy!=KStream.theEmptyStream) X=ValidateExpression(env.adjoin((Frame)LaZy.getHead()),globals); break;
            case 3: LaZy = EvaluateSequence(args, env, globals); if(LaZy!=KStream.theEmptyStream) if(((exp!=TyperSymbols.CallXOperator))) X=DefineRules(env.adjoin((Frame)LaZy.getHead()),globals);else X=LaZy.flatmap(new GenericInternalFunction(this,35,new object[]{globals})); break;
            case 2: LaZy = MatchFirstThenFlatmap(args, env, globals); if(LaZy!=KStream.theEmptyStream) if(((exp!=TyperSymbols.CallXOperator))) X=LookupBinding(env.adjoin((Frame)LaZy.getHead()),globals);else X=LaZy.flatmap(new GenericInternalFunction(this,24,new object[]{globals})); break;
            case 0: LaZy = MatchHeadAndRest(args, env, globals); if(LaZy!=KStream.theEmptyStream) if(((exp!=TyperSymbols.CallXOperator))) X=DefineRuntimeBindings(env.adjoin((Frame)LaZy.getHead()),globals);else X=LaZy.flatmap(new GenericInternalFunction(this,22,new object[]{globals})); break;}
            // With no match, the result depends on `exp`. Under `CallXOperator` it is an empty
            // stream, so flatmapping callers drop it, and a symbol expression is returned as it
            // is. Any other expression, such as a compound, raises `OutOfTheLanguageException`.
            if((LaZy==KStream.theEmptyStream))if((exp == TyperSymbols.CallXOperator))X=KStream.theEmptyStream;else if(exp is SymbolAtom)X=exp;else throw new OutOfTheLanguageException(exp);return X;}
        /// <summary>
        /// `label` selects the continuation, and `state` is the array captured when it was created.
        /// `arg` is the current stream element, cast to `Frame` where the target needs the frame
        /// produced by an earlier match step.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(System.Int32 label, System.Object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) { Zenletia.Kablok.Runtime.evaluator.streams.Flowable X = null; Zenletia.Kablok.Runtime.evaluator.streams.Flowable LaZy;
            // Each label's casts must agree with the order and types of the `new object[]` built
            // for it; a mismatch throws `InvalidCastException`.
            switch (label) {case 0: X = SolveForward((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break; 
            case 1: X = CollectTail((Compound)state[0], (Compound)state[1], (Frame)(Object)arg, (Environment)state[2], (Globals)state[3]); break; 
            case 2: X = CollectSegments((Compound)state[0], (Compound)state[1], (Frame)(Object)arg, (Environment)state[2], (Globals)state[3]); break; 
            case 3: X = ExpandRest((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break; 
            // Interleaves the `ExpandTail` results with a `GenericPromise` for label 3, which
            // holds the same four state values so `ExpandRest` runs through `call` when the
            // promise is forced.
            case 4: LaZy = ExpandTail((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); X = LaZy.interleave(new GenericPromise(this,3,new object[]{state[0],state[1],state[2],state[3]})); break; 
            case 5: X = ReduceConstant(arg, (Environment)state[0], (Globals)state[1]); break; 
            case 6: X = ReduceWhenFalse(arg, (Environment)state[0], (Globals)state[1]); break; 
            // Labels 7 to 9 act as filters. The test compares `arg` with the `Globals.FALSE`
            // instance by reference, so any other object keeps the stream held in `state[0]`, and
            // `FALSE` itself yields the empty stream.
            case 7: if (((((object)arg != (object)Globals.FALSE)))) X = (Flowable)state[0];else return KStream.theEmptyStream; break; 
            case 8: if (((((object)arg != (object)Globals.FALSE)))) X = (Flowable)state[0];else return KStream.theEmptyStream; break; 
            case 9: if (((((object)arg != (object)Globals.FALSE)))) X = (Flowable)state[0];else return KStream.theEmptyStream; break; 
            case 10: X = MatchAdjoinedResult((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break; 
            // Has the same shape as label 4: `MatchTransformed` results are interleaved with a
            // promise that resumes through label 10 using the same state.
            case 11: LaZy = MatchTransformed((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); X = LaZy.interleave(new GenericPromise(this,10,new object[]{state[0],state[1],state[2],state[3]})); break; 
            // Labels that read `((Compound)state[0]).cdr` move past the first element of the
            // stored list before going on, so `state[0]` must be a `Compound`.
            case 12: X = MatchSegmentInterleave(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break; 
            case 13: X = MatchAlternatives((Compound)state[0], (Frame)(Object)arg, (Environment)state[1], (Globals)state[2]); break; 
            case 14: X = MatchFunctorSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break; 
            case 15: X = MatchRestSegments((Compound)state[0], (Compound)state[1], (Frame)(Object)arg, (Environment)state[2], (Globals)state[3]); break; 
            case 16: X = MatchCompoundSegments((Compound)state[0], (Compound)state[1], (Frame)(Object)arg, (Environment)state[2], (Globals)state[3]); break; 
            case 17: X = MatchAllElements((Compound)state[0], (Compound)state[1], (Frame)(Object)arg, (Environment)state[2], (Globals)state[3]); break; 
            case 18: X = MatchCompoundRest((Compound)state[0], (Frame)(Object)arg, (Environment)state[1], (Globals)state[2]); break; 
            case 19: X = BindSegmentRoot((Compound)state[0], (Frame)(Object)arg, (Environment)state[1], (Globals)state[2]); break; 
            case 20: X = MatchSegmentRest(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break; 
            case 21: X = MatchSingleElementList((Compound)state[0], (Frame)(Object)arg, (Environment)state[1], (Globals)state[2]); break; 
            // Adjoins the head of `arg`, taken as the frame from the flatmapped stream, onto this
            // closure's environment. The result passes through the static
            // `InternalFunction.addjoinresult`, so the next label that sets it overwrites it.
            case 22: InternalFunction.addjoinresult = env.adjoin((Frame)(Object)arg.getHead()); return DefineRuntimeBindings(InternalFunction.addjoinresult,(Globals)state[0]); 
            case 23: X = BindTailPair((Compound)state[0], (Frame)(Object)arg, (Environment)state[1], (Globals)state[2]); break; 
            case 24: InternalFunction.addjoinresult = env.adjoin((Frame)(Object)arg.getHead()); return LookupBinding(InternalFunction.addjoinresult,(Globals)state[0]); 
            case 25: X = InterleaveSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break; 
            case 26: InternalFunction.addjoinresult = env.adjoin((Frame)(Object)arg.getHead()); return ExpandCrossCons(InternalFunction.addjoinresult,(Globals)state[0]); 
            case 27: X = MatchInterleaved(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break; 
            case 28: X = MatchSegmentSequence((Compound)state[0], (Compound)state[1], (Frame)(Object)arg, (Environment)state[2], (Globals)state[3]); break; 
            case 29: X = MatchRest(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break; 
            case 30: X = MatchSegments((Compound)state[0], (Compound)state[1], (Frame)(Object)arg, (Environment)state[2], (Globals)state[3]); break; 
            case 31: X = EvaluateArgumentSequence((Compound)state[0], (Compound)state[1], (Frame)(Object)arg, (Environment)state[2], (Globals)state[3]); break; 
            case 32: X = EvaluateOperands((Compound)state[0], (Frame)(Object)arg, (Environment)state[1], (Globals)state[2]); break; 
            case 33: X = EvaluateSegmentInterleaved(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break; 
            case 34: X = EvaluateBody((Compound)state[0], (Frame)(Object)arg, (Environment)state[1], (Globals)state[2]); break; 
            case 35: InternalFunction.addjoinresult = env.adjoin((Frame)(Object)arg.getHead()); return DefineRules(InternalFunction.addjoinresult,(Globals)state[0]); 
                }
            // A label with no case leaves `X` null, and that null is returned.
            return X; }   }}
