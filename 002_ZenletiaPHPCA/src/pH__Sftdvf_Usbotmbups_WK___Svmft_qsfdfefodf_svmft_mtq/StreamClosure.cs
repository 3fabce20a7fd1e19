/*
 * Implements a closure that scans a list for elements whose head matches PatternSymbols.z123479,
 * binds the parts around each match in a frame, and rebuilds the list as arguments for a function
 * looked up in the closure's environment. apply picks one of four near-identical method families
 * by closureid. Each family has a segment scan, a per-element test (well-formedness check, then
 * head check) and binding steps that fill SegmentKey, HeadKey, RestSegmentKey and TailSegmentKey.
 * Results are lazy Flowable streams: deferred steps are packaged as GenericInternalFunction or
 * GenericPromise objects carrying a label and a state array. call maps those labels back to the
 * right method, with three labels per family.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
/// <summary>
/// The cid given to the constructor fixes one family per instance; env, inherited from ClosureAtom,
/// is the environment that every lookup and adjoin in this class uses.
/// </summary>
[System.Serializable]
public class StreamClosure : Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{
	/// <summary>
	/// Chooses the family in apply: 0 choice, 1 candidate, 2 all, 3 body; any other value matches
	/// no case of apply's switch.
	/// </summary>
	private int closureid=0;

            /// <summary>
            /// globals is not stored; every method that needs it receives it again as an argument.
            /// </summary>
            public StreamClosure(int cid, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) : base(env)
            {
                this.closureid = cid;    
            }

            /// <summary>
            /// Continuation dispatcher: flatmap and interleave objects built in this class call
            /// back here with the label they were built with, the state array they captured and,
            /// for flatmap labels, the current stream element as arg. Labels are grouped by family:
            /// 0-2 choice, 3-5 candidate, 6-8 all, 9-11 body. An unknown label returns null.
            /// </summary>
            public override Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Sexp arg)
            {
                Kablok.Runtime.evaluator.streams.Flowable exp = null;
		switch(label)
		{
		// First label of each group (0, 3, 6, 9): arg is one frame from the element test, and
		// state holds the list after the matched element, env and globals; the rest method binds
		// that list as the tail segment.
		case 0:
		exp = EvaluateChoiceRest((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Kablok.Runtime.evaluator.environments.Frame)arg,(Kablok.Runtime.evaluator.environments.Environment)state[1],(Kablok.Runtime.evaluator.Globals)state[2]);
		break;
		// Second label of each group (1, 4, 7, 10): resumes the segment scan one element past the
		// match recorded in state[0]. It keeps the original start state[1] and uses frame
		// state[2], taken before SegmentKey was bound, so the resumed scan makes its own segment
		// atom.
		case 1:
		exp = EvaluateChoiceSegments(((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,(Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],(Kablok.Runtime.evaluator.environments.Frame)state[2],(Kablok.Runtime.evaluator.environments.Environment)state[3],(Kablok.Runtime.evaluator.Globals)state[4]);
		break;
		case 2:
		// Third label of each group (2, 5, 8, 11): the head of arg is a finished frame. It is
		// adjoined to this closure's env, and the result is stored in the static
		// InternalFunction.addjoinresult, replacing the previous value, before being passed to the
		// combining method.
		Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
		exp = ApplyChoiceCombined(Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Kablok.Runtime.evaluator.Globals)state[0]);
		break;
		case 3:
		exp = BindCandidates((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Kablok.Runtime.evaluator.environments.Frame)arg,(Kablok.Runtime.evaluator.environments.Environment)state[1],(Kablok.Runtime.evaluator.Globals)state[2]);
		break;
		case 4:
		exp = EvaluateCandidateSegments(((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,(Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],(Kablok.Runtime.evaluator.environments.Frame)state[2],(Kablok.Runtime.evaluator.environments.Environment)state[3],(Kablok.Runtime.evaluator.Globals)state[4]);
		break;
		case 5:
		Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
		exp = ApplyCandidateCombined(Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Kablok.Runtime.evaluator.Globals)state[0]);
		break;
		case 6:
		exp = EvaluateRest((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Kablok.Runtime.evaluator.environments.Frame)arg,(Kablok.Runtime.evaluator.environments.Environment)state[1],(Kablok.Runtime.evaluator.Globals)state[2]);
		break;
		case 7:
		exp = EvaluateAllSegments(((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,(Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],(Kablok.Runtime.evaluator.environments.Frame)state[2],(Kablok.Runtime.evaluator.environments.Environment)state[3],(Kablok.Runtime.evaluator.Globals)state[4]);
		break;
		case 8:
		Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
		exp = ApplyTermCombined(Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Kablok.Runtime.evaluator.Globals)state[0]);
		break;
		case 9:
		exp = ExtendWithSegment((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Kablok.Runtime.evaluator.environments.Frame)arg,(Kablok.Runtime.evaluator.environments.Environment)state[1],(Kablok.Runtime.evaluator.Globals)state[2]);
		break;
		// Example: for (a t b) where t matched, state[0] is the list cell holding t, so the scan
		// resumes at b with the prefix (a t).
		case 10:
		exp = EvaluateSegments(((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,(Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],(Kablok.Runtime.evaluator.environments.Frame)state[2],(Kablok.Runtime.evaluator.environments.Environment)state[3],(Kablok.Runtime.evaluator.Globals)state[4]);
		break;
		case 11:
		Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
		exp = ApplyCombined(Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Kablok.Runtime.evaluator.Globals)state[0]);
		break;
		}
	return exp;
	}






	/// <summary>
	/// Entry point: args is the list to scan and exp sets the shape of the result. With matches and
	/// any exp other than TerminatorKey, only the first frame in the stream is combined. With
	/// TerminatorKey, every frame is combined through a flatmap on the family's third label. With
	/// no match, TerminatorKey gives the empty stream, a SymbolAtom exp is returned unchanged as a
	/// default, and any other exp throws OutOfTheLanguageException.
	/// </summary>
	public override Kablok.Runtime.evaluator.streams.Flowable apply(Kablok.Runtime.parser.sexpressions.compounds.Compound args,Kablok.Runtime.evaluator.streams.Flowable exp,Kablok.Runtime.evaluator.Globals globals)
	{
	Kablok.Runtime.evaluator.streams.Flowable x = null;
	Kablok.Runtime.evaluator.streams.Flowable y = null;
	// Each case pairs a scan entry with its combining method and its continuation label: 3 body
	// with label 11, 2 all with 8, 1 candidate with 5, 0 choice with 2.
	switch(closureid)
	{
	case 3:
	y = EvaluateBody(args,env,globals);
	// The else below belongs to the inner if, so an empty scan result skips both branches and is
	// handled after the switch.
	if( y != KStream.theEmptyStream)
	if(exp != PatternSymbols.TerminatorKey)
	x = ApplyCombined(env.adjoin((Kablok.Runtime.evaluator.environments.Frame)y.getHead()),globals);
	else
	x = y.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this,11,new object[]{globals}));
	break;
	case 2:
	y = EvaluateAll(args,env,globals);
	if( y != KStream.theEmptyStream)
	if(exp != PatternSymbols.TerminatorKey)
	x = ApplyTermCombined(env.adjoin((Kablok.Runtime.evaluator.environments.Frame)y.getHead()),globals);
	else
	x = y.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this,8,new object[]{globals}));
	break;
	case 1:
	y = EvaluateCandidates(args,env,globals);
	if( y != KStream.theEmptyStream)
	if(exp != PatternSymbols.TerminatorKey)
	x = ApplyCandidateCombined(env.adjoin((Kablok.Runtime.evaluator.environments.Frame)y.getHead()),globals);
	else
	x = y.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this,5,new object[]{globals}));
	break;
	case 0:
	y = EvaluateChoice(args,env,globals);
	if( y != KStream.theEmptyStream)
	if(exp != PatternSymbols.TerminatorKey)
	x = ApplyChoiceCombined(env.adjoin((Kablok.Runtime.evaluator.environments.Frame)y.getHead()),globals);
	else
	x = y.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this,2,new object[]{globals}));
	break;
	}
	// Compared by reference with the shared empty-stream sentinel, which is what every failing
	// path in this class returns.
	if( y == KStream.theEmptyStream)
	if(exp == PatternSymbols.TerminatorKey)
	x = KStream.theEmptyStream;
	else
	if (exp is Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
	x = exp;
	else
	throw new Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
	return x;
	}

/// <summary>
/// Starts the body scan with the empty frame, using args as both the current position and the start
/// of the prefix segment.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateBody(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
Kablok.Runtime.evaluator.environments.Frame cframe=(Kablok.Runtime.evaluator.environments.PairFrame.nil);
return EvaluateSegments(exp,exp,cframe,env,globals);
}

/// <summary>
/// Tries each element from exp to the end in order and returns at the first element that yields
/// frames. sa spans from iseg up to the element being tried and is bound once as SegmentKey. setEnd
/// moves its end after each failed try, so the bound prefix grows in place. Example: for (a t b)
/// where only t matches, sa is empty while a is tried and is (a) when t is tried.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateSegments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
// Saved before SegmentKey is added, so a resumed scan does not inherit this call's segment
// binding.
Kablok.Runtime.evaluator.environments.Frame cwframe=cframe;
Kablok.Runtime.evaluator.streams.Flowable res=null;
Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa=new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, sa));
// On a match, the current frames are interleaved with a lazily run resume (label 10) from the next
// element, so later positions are scanned only when the stream is consumed.
for( ;exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr,sa.setEnd(exp))
if ((res = EvaluateConjunction(exp,cframe,env,globals)) != KStream.theEmptyStream)
return res.interleave(new Kablok.Runtime.utils.GenericPromise(this, 10, new object[]{exp,iseg,cwframe,env,globals}));
// Reached only when exp has become nil, so this returns the empty stream: no remaining element
// matched.
return EvaluateConjunction(exp,cframe,env,globals);
}

/// <summary>
/// Tests the element at exp.car and, for each frame it yields, binds the list after that element as
/// the tail via label 9; nil gives the empty stream.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateConjunction(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
if(exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
return EvaluateExpression(exp.car,cframe,env,globals).flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 9, new object[]{exp.cdr,env,globals}));
}
else
return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Label 9 target: exp is the part of the list after the matched element.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable ExtendWithSegment(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return BindSegmentCompound(exp,exp,cframe,env,globals);
}

/// <summary>
/// Binds TailSegmentKey to a segment running from exp to the end of the list, and returns the
/// extended frame as the result stream; for (a t b) with t matched, the tail is (b).
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable BindSegmentCompound(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Element test: wfeCheckExpression must return a non-null expression, which is then cast to
/// Compound; a null result means no frames.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateExpression(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
{
	if ((exp = WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluateTagged((Kablok.Runtime.parser.sexpressions.compounds.Compound)exp,cframe,env,globals);
	return KStream.theEmptyStream;
}

/// <summary>
/// Accepts a list whose head equals PatternSymbols.z123479, either directly or as the expression
/// inside a typed expression. It binds that head and passes on the arguments after it. An empty
/// list or any other head gives the empty stream.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateTagged(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
{
if( exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
// The nested ifs reject the element only when both the plain comparison and the typed comparison
// fail.
if(!exp.car.equalp(PatternSymbols.z123479))
if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123479))
return (KStream.theEmptyStream);
// The head is bound as it appears, including any type wrapper, because combining later applies
// this binding as a function.
cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
exp=exp.cdr;
}
else
return (KStream.theEmptyStream);
// exp now begins at the first argument after the head.
return BindRemainder(exp,exp,cframe,env,globals);
}

/// <summary>
/// Binds RestSegmentKey to the arguments from exp to the end; for t = (h x y) that is (x y).
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable BindRemainder(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Runs on the closure env adjoined with one finished frame. Working from the inside out: the head
/// binding is applied to the rest segment, and that result is crossCons'd with nil and passed to
/// ConcatFunction. That value is crossCons'd onto the tail, and the prefix segment is crossAppended
/// in front. Finally the function bound to z123455 is applied to the rebuilt list. For (a t b) with
/// t = (h x y), the list passed on is a, then the Concat result of h applied to (x y), then b.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable ApplyCombined(Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return(env.lookupVariable(PatternSymbols.z123455).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals));
}

/// <summary>
/// Entry for closureid 2: starts the all-family scan from the empty frame; its continuations are
/// labels 6, 7 and 8.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateAll(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
Kablok.Runtime.evaluator.environments.Frame cframe=(Kablok.Runtime.evaluator.environments.PairFrame.nil);
return EvaluateAllSegments(exp,exp,cframe,env,globals);
}

/// <summary>
/// Same segment scan as EvaluateSegments, but each element goes through EvaluateFirstTerm and the
/// resume uses label 7.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateAllSegments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
Kablok.Runtime.evaluator.environments.Frame cwframe=cframe;
Kablok.Runtime.evaluator.streams.Flowable res=null;
Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa=new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, sa));
for( ;exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr,sa.setEnd(exp))
if ((res = EvaluateFirstTerm(exp,cframe,env,globals)) != KStream.theEmptyStream)
return res.interleave(new Kablok.Runtime.utils.GenericPromise(this, 7, new object[]{exp,iseg,cwframe,env,globals}));
return EvaluateFirstTerm(exp,cframe,env,globals);
}

/// <summary>
/// Element test for the all family; each frame continues through label 6, which binds the tail.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateFirstTerm(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
if(exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
return EvaluateTermExpression(exp.car,cframe,env,globals).flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[]{exp.cdr,env,globals}));
}
else
return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Label 6 target: exp is the list after the matched element.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return BindAllSegment(exp,exp,cframe,env,globals);
}

/// <summary>
/// Binds TailSegmentKey from exp to the end, as BindSegmentCompound does.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable BindAllSegment(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Same well-formedness check as EvaluateExpression, feeding EvaluateTaggedTerm.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateTermExpression(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
{
	if ((exp = WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluateTaggedTerm((Kablok.Runtime.parser.sexpressions.compounds.Compound)exp,cframe,env,globals);
	return KStream.theEmptyStream;
}

/// <summary>
/// Same head test and HeadKey binding as EvaluateTagged: an empty list or a non-matching head gives
/// no frames.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateTaggedTerm(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
{
if( exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
if(!exp.car.equalp(PatternSymbols.z123479))
if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123479))
return (KStream.theEmptyStream);
cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
exp=exp.cdr;
}
else
return (KStream.theEmptyStream);
return BindTermRemainder(exp,exp,cframe,env,globals);
}

/// <summary>
/// Binds the arguments after the head as RestSegmentKey.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable BindTermRemainder(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Same list rebuild as ApplyCombined; only the final function differs, looked up under z123463.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable ApplyTermCombined(Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return(env.lookupVariable(PatternSymbols.z123463).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals));
}

/// <summary>
/// Entry for closureid 1: starts the candidate scan from the empty frame; its continuations are
/// labels 3, 4 and 5.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateCandidates(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
Kablok.Runtime.evaluator.environments.Frame cframe=(Kablok.Runtime.evaluator.environments.PairFrame.nil);
return EvaluateCandidateSegments(exp,exp,cframe,env,globals);
}

/// <summary>
/// Segment scan for the candidate family; it returns at the first matching position and resumes
/// later positions through label 4.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateCandidateSegments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
Kablok.Runtime.evaluator.environments.Frame cwframe=cframe;
Kablok.Runtime.evaluator.streams.Flowable res=null;
Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa=new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, sa));
for( ;exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr,sa.setEnd(exp))
if ((res = EvaluateCandidateTerm(exp,cframe,env,globals)) != KStream.theEmptyStream)
return res.interleave(new Kablok.Runtime.utils.GenericPromise(this, 4, new object[]{exp,iseg,cwframe,env,globals}));
return EvaluateCandidateTerm(exp,cframe,env,globals);
}

/// <summary>
/// Element test for the candidate family; each frame continues through label 3 to bind the tail,
/// and nil gives the empty stream.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateCandidateTerm(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
if(exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
return EvaluateCandidateExpression(exp.car,cframe,env,globals).flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[]{exp.cdr,env,globals}));
}
else
return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Label 3 target: exp is the list after the matched element.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable BindCandidates(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return BindCandidateSegment(exp,exp,cframe,env,globals);
}

/// <summary>
/// Binds TailSegmentKey from exp to the end of the list.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable BindCandidateSegment(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Candidate element check through wfeCheckExpression; a null result yields no frames.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateCandidateExpression(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
{
	if ((exp = WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluateCandidateTagged((Kablok.Runtime.parser.sexpressions.compounds.Compound)exp,cframe,env,globals);
	return KStream.theEmptyStream;
}

/// <summary>
/// Same head test as EvaluateTagged against z123479, plain or typed; it binds the head as written.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateCandidateTagged(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
{
if( exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
if(!exp.car.equalp(PatternSymbols.z123479))
if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123479))
return (KStream.theEmptyStream);
cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
exp=exp.cdr;
}
else
return (KStream.theEmptyStream);
return BindCandidateRemainder(exp,exp,cframe,env,globals);
}

/// <summary>
/// Binds the arguments after the head as RestSegmentKey.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable BindCandidateRemainder(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Same rebuild as ApplyCombined, passed to the function bound to m23462.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable ApplyCandidateCombined(Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return(env.lookupVariable(PatternSymbols.m23462).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals));
}

/// <summary>
/// Entry for closureid 0: starts the choice scan from the empty frame; its continuations are labels
/// 0, 1 and 2.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateChoice(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
Kablok.Runtime.evaluator.environments.Frame cframe=(Kablok.Runtime.evaluator.environments.PairFrame.nil);
return EvaluateChoiceSegments(exp,exp,cframe,env,globals);
}

/// <summary>
/// Segment scan for the choice family. Frames from the first matching position come first in the
/// stream, and later positions come from the label 1 promise.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateChoiceSegments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
Kablok.Runtime.evaluator.environments.Frame cwframe=cframe;
Kablok.Runtime.evaluator.streams.Flowable res=null;
Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa=new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, sa));
for( ;exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr,sa.setEnd(exp))
if ((res = EvaluateChoiceTerm(exp,cframe,env,globals)) != KStream.theEmptyStream)
return res.interleave(new Kablok.Runtime.utils.GenericPromise(this, 1, new object[]{exp,iseg,cwframe,env,globals}));
return EvaluateChoiceTerm(exp,cframe,env,globals);
}

/// <summary>
/// Element test for the choice family; each frame continues through label 0, and nil gives the
/// empty stream.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateChoiceTerm(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
if(exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
return EvaluateChoiceExpression(exp.car,cframe,env,globals).flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[]{exp.cdr,env,globals}));
}
else
return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Label 0 target: exp is the list after the matched element.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateChoiceRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return BindChoiceSegment(exp,exp,cframe,env,globals);
}

/// <summary>
/// Binds TailSegmentKey from exp to the end of the list.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable BindChoiceSegment(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Choice element check through wfeCheckExpression; a null result yields no frames.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateChoiceExpression(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
{
	if ((exp = WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluateChoiceTagged((Kablok.Runtime.parser.sexpressions.compounds.Compound)exp,cframe,env,globals);
	return KStream.theEmptyStream;
}

/// <summary>
/// Same head test as EvaluateTagged against z123479, plain or typed; it binds the head as written.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable EvaluateChoiceTagged(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
{
if( exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
if(!exp.car.equalp(PatternSymbols.z123479))
if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123479))
return (KStream.theEmptyStream);
cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
exp=exp.cdr;
}
else
return (KStream.theEmptyStream);
return BindChoiceRemainder(exp,exp,cframe,env,globals);
}

/// <summary>
/// Binds the arguments after the head as RestSegmentKey.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable BindChoiceRemainder(Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Kablok.Runtime.evaluator.environments.Frame cframe,Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Same rebuild as ApplyCombined, passed to the function bound to z123461.
/// </summary>
public Kablok.Runtime.evaluator.streams.Flowable ApplyChoiceCombined(Kablok.Runtime.evaluator.environments.Environment env,Kablok.Runtime.evaluator.Globals globals)
{
return(env.lookupVariable(PatternSymbols.z123461).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals));
}
}
}
