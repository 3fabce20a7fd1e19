/*
 * Implements a rule closure whose behaviour is chosen by the id given at construction. Id 0
 * applies Segment to a cached ArrayTag list when called with no arguments. Id 1 binds the first
 * argument to Tl and the rest to Params, then runs a query pipeline over InitValues. Id 2 accepts
 * one Scope-typed argument and stores an array type in MyType. The pipeline's tests pick, through
 * the ifmethod labels 495 to 498, between building a PercentNew expression over InitValues
 * directly and first emitting an indexed assignment via ComputeSolutions. Every matcher returns a
 * frame on success or KStream.theEmptyStream on failure, and apply uses that sentinel to choose
 * its fallback.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.Closures6
{
    /// <summary>
    /// Each instance carries a closureid that selects which rule body apply runs; the environment
    /// passed to the base constructor is the one that env and all the lookups below resolve
    /// against.
    /// </summary>
    [System.Serializable]
    public class RuleClosure9: ClosureAtom
    {

        /// <summary>
        /// Branch bodies for the ifinternalfunction continuations built in RunQueryPipeline: 495
        /// and 496 are the two outcomes of the length test, and 497 and 498 are the two outcomes of
        /// the HasSolution test. Any other label returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch(label)
            {
                case 495:
                    result = Globals.FALSE;
                    break;
                case 496:
                    result = HasSolution(env, globals);
                    break;
                case 497:
                    Compound orderedMap = SexpLiterals.CachedCompound6;
                    // CachedCompound6 is a shared static slot: the one-element OrderedMapTag list
                    // is built on first use and reused afterwards, here and in ExecuteAndCollect.
                    if (orderedMap == null) { orderedMap = new Compound(SexpLiterals.OrderedMapTag, Compound.nil); SexpLiterals.CachedCompound6 = orderedMap; }
                    // Applies PercentNew to two items: a PercentDot of the id of the support class
                    // name and the id of the ordered-map list, and a PercentParam whose list holds
                    // the Arrow form of InitValues.
                    result = env.lookupVariable(WellKnownSymbols.PercentNew).apply(env.lookupVariable(WellKnownSymbols.PercentDot).apply(env.lookupVariable(WellKnownSymbols.PercentId).apply(env.lookupVariable(WellKnownSymbols.GetSupportClassname).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(WellKnownSymbols.PercentId).apply(orderedMap, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(WellKnownSymbols.PercentParam).apply(env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.InitValues).crossCons(Compound.nil), null, globals).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
                    break;
                case 498:
                    result = ExecuteAndCollect(env, globals);
                    break;
            }
            return result;
        }
        
        /// <param name="exp">Expression to build from.</param>
        public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals)
        {


			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;


// Succeeds only for a one-element list whose element isType reports as Scope, binding that element
// to Sco. An empty list, a longer list or a non-Scope element yields the empty stream, which apply
// treats as no match.
if (( ( exp!=Compound.nil ) && exp.cdr==Compound.nil )) { if (AMHelper.isType(WellKnownSymbols.Scope, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(WellKnownSymbols.Sco, exp.car)); else return KStream.theEmptyStream;
return cframe; }
else { return KStream.theEmptyStream; }
		}
        
        /// <param name="env">Environment to create the stream</param>
        public Flowable AssertAndStore(Environment env, Globals globals)
        {
            // Each step is forced with forceAllSolutions so its effects on env are complete before
            // the next step. EmptyTag is first evaluated for effect, then Arrtype is defined from
            // BangKeyword over a second EmptyTag result, and only after that can ArrayTag read
            // Arrtype.
            env.lookupVariable(WellKnownSymbols.EmptyTag).apply(Compound.nil, null, globals).forceAllSolutions();
            ((Sexp)env.defineVariable(WellKnownSymbols.Arrtype, env.lookupVariable(WellKnownSymbols.BangKeyword).apply(env.lookupVariable(WellKnownSymbols.EmptyTag).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals))).forceAllSolutions();
            // The value from setVariable is the result of the whole rule for closure id 2.
            return env.setVariable(WellKnownSymbols.MyType, env.lookupVariable(WellKnownSymbols.ArrayTag).apply(env.lookupVariable(WellKnownSymbols.Arrtype).crossCons(Compound.nil), null, globals));
        }
        
        /// <param name="exp">Expression to build from.</param>
        public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals)
        {


			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;


// For args (x y z), Tl is bound to x and Params to a SegmentAtom over (y z); a one-element list
// gives Params an empty segment. An empty list fails with the empty stream.
if ((exp!=Compound.nil)) { cframe = cframe.addBinding(new Binding(WellKnownSymbols.Tl, exp.car)); exp = exp.cdr;

// The tail is passed twice, but BindRemainingSegment wraps only its first argument and does not
// read iseg.
return BindRemainingSegment(exp, exp, cframe, env, globals);
 }
else { return KStream.theEmptyStream; }
		}
        
        /// <param name="exp">Expression to build from.</param>
        public Flowable BindRemainingSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {


			// This step cannot fail; callers test the returned frame against theEmptyStream and
			// then read it through getHead.
			cframe = cframe.addBinding(new Binding(WellKnownSymbols.Params, new SegmentAtom(exp, Compound.nil))); return cframe;
		}
        
        /// <param name="env">Environment to create the stream</param>
        public Flowable RunQueryPipeline(Environment env, Globals globals)
        {
            // AddSupport is applied to SuppOrderedMap and forced before the result stream is
            // built, so the registration happens even if the returned stream is never consumed.
            env.lookupVariable(WellKnownSymbols.AddSupport).apply(env.lookupVariable(WellKnownSymbols.SuppOrderedMap).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // Tests whether SegmentLength of InitValues equals One. Each ifinternalfunction pairs
            // two ifmethod labels, one per outcome of the test before it. The first flatmap
            // therefore yields HasSolution's answer or FALSE, and the second picks
            // ExecuteAndCollect or the direct PercentNew build.
            return env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.SegmentLength).apply(env.lookupVariable(WellKnownSymbols.InitValues).crossCons(Compound.nil), null, globals).crossCons(SexpLiterals.One.crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(496, 495, this, env, globals)).flatmap(new ifinternalfunction(498, 497, this, env, globals));
        }
        
        /// <param name="env">Environment to create the stream</param>
        public Flowable HasSolution(Environment env, Globals globals)
        {
            // The head of InitValues must be a SegmentAtom that holds exactly one DollarArrow
            // functor with two arguments. The frame binding A and B is built but discarded: this
            // method reports only TRUE or FALSE, and ComputeSolutions repeats the match to use the
            // bindings.
            Sexp arg = (Sexp)env.lookupVariable(WellKnownSymbols.InitValues).getHead();
			Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

if ((result=MatchSegmentHead(arg, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else { result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; return Globals.FALSE; }
        }
        
        /// <param name="exp">Expression to build from.</param>
        /// <param name="cframe">Current frame being built.</param>
        public Flowable MatchSegmentHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {


			// A non-segment value fails instead of throwing, so InitValues may hold any Sexp.
			if ((exp is SegmentAtom)) return MatchSingleSegment((((SegmentAtom)exp)).segmentValue(), cframe, env, globals); else return KStream.theEmptyStream; 
        }
        
        public Flowable MatchSingleSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {


			// The segment must hold exactly one element; an empty segment, or one with two or more
			// elements, fails.
			if ((exp!=Compound.nil)&&exp.cdr==Compound.nil) return MatchFunctorTail(exp.car, cframe, env, globals); else return KStream.theEmptyStream;
        }
        
        public Flowable MatchFunctorTail(Sexp exp, Frame cframe, Environment env, Globals globals)
        {


			// wfeFunctorCheckExpression returns null unless exp is an application of the
			// DollarArrow functor. On success its cdr is the argument list.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, WellKnownSymbols.DollarArrow)) != null) return BindTwoParameters((((Compound)exp)).cdr, cframe, env, globals); else return KStream.theEmptyStream;
        }
        
        /// <param name="exp">Expression to build from.</param>
        public Flowable BindTwoParameters(Compound exp, Frame cframe, Environment env, Globals globals)
        {


			// Binds A to the first argument and B to the second, in that order; any other argument
			// count fails.
			if (( exp.Length()==2 )) { cframe = cframe.addBinding(new Binding(WellKnownSymbols.A, exp.car)); exp = exp.cdr; cframe = cframe.addBinding(new Binding(WellKnownSymbols.B, exp.car)); exp = exp.cdr; return cframe; }
else { return KStream.theEmptyStream; }
		}
        
        /// <param name="env">Environment to create the stream</param>
        public Flowable ExecuteAndCollect(Environment env, Globals globals)
        {
            // ComputeSolutions runs first and is forced, so any statement it adds through
            // AddPostStats is emitted before the PercentNew expression is returned.
            ComputeSolutions(env, globals).forceAllSolutions();
            Compound orderedMap = SexpLiterals.CachedCompound6;
            if (orderedMap == null) { orderedMap = new Compound(SexpLiterals.OrderedMapTag, Compound.nil); SexpLiterals.CachedCompound6 = orderedMap; }
            // This is the same PercentNew shape as ifmethod label 497, except that the
            // PercentParam list is empty instead of carrying InitValues.
            return env.lookupVariable(WellKnownSymbols.PercentNew).apply(env.lookupVariable(WellKnownSymbols.PercentDot).apply(env.lookupVariable(WellKnownSymbols.PercentId).apply(env.lookupVariable(WellKnownSymbols.GetSupportClassname).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(WellKnownSymbols.PercentId).apply(orderedMap, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(WellKnownSymbols.PercentParam).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        }
        
        /// <param name="env">Environment to create the stream</param>
        public Flowable ComputeSolutions(Environment env, Globals globals)
        {
            // Repeats HasSolution's match through the parallel MatchSegmentFrame chain, but keeps
            // the resulting frame.
            Sexp arg = (Sexp)env.lookupVariable(WellKnownSymbols.InitValues).getHead();
			Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

// On a match, env is extended with the frame so that A and B resolve. The statement passed to
// AddPostStats is a PercentAssign whose target is a PercentArrayAccess of AssignmentLeftSide
// indexed by A and whose value is B, each wrapped by Arrow. With no match, Compound.nil is
// returned and nothing is added.
if ((result=MatchSegmentFrame(arg, cframe, env, globals)) != KStream.theEmptyStream) { env = env.adjoin((Frame)result.getHead()); return MUtils.the_sexecuting(WellKnownSymbols.AddPostStats, env.lookupVariable(WellKnownSymbols.StatementsControl)).apply(env.lookupVariable(WellKnownSymbols.PercentAssign).apply(env.lookupVariable(WellKnownSymbols.PercentArrayAccess).apply(env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.AssignmentLeftSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.A).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.B).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals); }
else { result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; return Compound.nil; }
        }
        
        /// <param name="exp">Expression to build from.</param>
        /// <param name="cframe">Current frame being built.</param>
        public Flowable MatchSegmentFrame(Sexp exp, Frame cframe, Environment env, Globals globals)
        {


			// As in MatchSegmentHead, a value that is not a SegmentAtom fails.
			if ((exp is SegmentAtom)) return MatchSingleSegmentFrame((((SegmentAtom)exp)).segmentValue(), cframe, env, globals); else return KStream.theEmptyStream; 
        }
        
        public Flowable MatchSingleSegmentFrame(Compound exp, Frame cframe, Environment env, Globals globals)
        {


			// The segment must hold exactly one element.
			if ((exp!=Compound.nil)&&exp.cdr==Compound.nil) return MatchFunctorFrame(exp.car, cframe, env, globals); else return KStream.theEmptyStream;
        }
        
        public Flowable MatchFunctorFrame(Sexp exp, Frame cframe, Environment env, Globals globals)
        {


			// Succeeds only for an application of the DollarArrow functor, passing on its argument
			// list.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, WellKnownSymbols.DollarArrow)) != null) return BindTwoFrameParameters((((Compound)exp)).cdr, cframe, env, globals); else return KStream.theEmptyStream;
        }
        
        /// <param name="exp">Expression to build from.</param>
        public Flowable BindTwoFrameParameters(Compound exp, Frame cframe, Environment env, Globals globals)
        {


			// Behaves like BindTwoParameters; ComputeSolutions reads the bound A and B after
			// env.adjoin.
			if (( exp.Length()==2 )) { cframe = cframe.addBinding(new Binding(WellKnownSymbols.A, exp.car)); exp = exp.cdr; cframe = cframe.addBinding(new Binding(WellKnownSymbols.B, exp.car)); exp = exp.cdr; return cframe; }
else { return KStream.theEmptyStream; }
		}
        
        /// <param name="env">Environment to create the stream</param>
        public Flowable ApplyCachedList(Environment env, Globals globals)
        {
            Compound arrayList = SexpLiterals.CachedCompound7;
            // CachedCompound7 is filled on first use with a one-element ArrayTag list and is
            // shared after that.
            if (arrayList == null) { arrayList = new Compound(SexpLiterals.ArrayTag, Compound.nil); SexpLiterals.CachedCompound7 = arrayList; }
            return env.lookupVariable(WellKnownSymbols.Segment).apply(arrayList, null, globals);
        }

        /// <summary>
        /// Selects the rule body in apply: 0, 1 or 2.
        /// </summary>
        private int closureid = 0;
        public RuleClosure9(int cid, Environment env, Globals globals): base(env) {closureid=cid;}
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
			Flowable result = null;

            switch(closureid)
            {
                case 0:
                    // Closure id 0 matches only an empty argument list, and the empty frame is
                    // adjoined before ApplyCachedList runs.
                    if(args == Compound.nil)
                    {
                        result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        return ApplyCachedList(env.adjoin((Frame)result.getHead()), globals);
                    }
                    else result = KStream.theEmptyStream;

break;
                case 1:
                    result = BindFirstArgument(args, env, globals);

// When the call is flagged by CallXOperator, the work is deferred through a
// GenericInternalFunction that re-enters call with label 0 and the globals in its state array.
// Otherwise the pipeline runs at once on env extended with the Tl and Params bindings.
if (result != KStream.theEmptyStream) if ((exp==WellKnownSymbols.CallXOperator)) return result.flatmap(new GenericInternalFunction(this, 0, new object[] { globals })); else return RunQueryPipeline(env.adjoin((Frame)result.getHead()), globals);


break;
                case 2:

// For closure id 2, a failed type match leaves result as the empty stream and falls through to the
// fallback below.
if ((result=MatchTypedArgument(args, env, globals)) != KStream.theEmptyStream) return AssertAndStore(env.adjoin((Frame)result.getHead()), globals);

break;
            }
            // Fallback when no rule body matched: a CallXOperator call yields the empty stream, a
            // symbol expression is returned as it stands, and any other expression throws
            // OutOfTheLanguageException.
            if(result==KStream.theEmptyStream)
                if ((exp == WellKnownSymbols.CallXOperator))
                    return KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    return exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return result;
        }
        public override Flowable call(int label, object[] state, Sexp arg){
            Flowable result = null;

			switch(label)
			{
				case 0:
					// Label 0 is the deferred branch of closure id 1. The Frame taken from arg's
					// head is adjoined to the closure's environment, and the result is stored in
					// the static InternalFunction.addjoinresult before the pipeline runs with the
					// globals from state[0].
					InternalFunction.addjoinresult = (env.adjoin((Frame)arg.getHead()));
                    result = RunQueryPipeline(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				default:
					break;
			}
			return result;
		}
    }
}
