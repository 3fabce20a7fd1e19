/*
 * Rewrites s-expression lists by pattern matching: the id given to the constructor picks one of
 * four fixed patterns for the argument list, and a successful match builds a new list from the
 * bound pieces. Matching is a chain of methods that each take a list position and a Frame of
 * bindings, and return either KStream.theEmptyStream (by reference) for failure or a stream of
 * extended frames. Segment variables are tried shortest first; the longer choices wait as
 * GenericPromise continuations interleaved with the first success. Continuations re-enter the
 * class through call, whose integer labels name the next step. Builders read the bindings by
 * adjoining a matched frame to the closure's environment.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{
	/// <summary>
	/// The integer passed to the constructor picks which of the four patterns apply uses. call maps
	/// the continuation labels 0 to 21, registered by the methods below, back to the matching or
	/// building step that comes next.
	/// </summary>
	[System.SerializableAttribute]
	public class RuleClosure5 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Answers the two labels that BuildDefineRule hands to ifinternalfunction. Both cases run
		/// the same code, applying the value bound to Segment to an empty argument list, so the
		/// outcome does not depend on which label is taken. Any other label returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label)
			{
			case 2411:
				result=env.lookupVariable(CommonSymbols.Segment).apply((Compound)Compound.nil,(Flowable)null,globals);
				break;
			case 2412:
				result=env.lookupVariable(CommonSymbols.Segment).apply((Compound)Compound.nil,(Flowable)null,globals);
				break;
			}
			return result;
		}
		/// <summary>
		/// Entry for closure id 3, starting from an empty PairFrame. The accepted shape is
		/// Section1..., an item passing MatchNamedHead, Section2..., an item passing
		/// MatchHeadFunctor, then Section3... for the rest. For a, V, b, O, c, with V a VirtualForm
		/// item and O an OverrideForm item that both have no arguments, this binds Section1 = (a),
		/// Section2 = (b) and Section3 = (c).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWholeSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame cframe=PairFrame.nil;
			return MatchSegmentLoop(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Segment search for Section1. exp is the current split point and iseg the fixed start, so
		/// the segment covers iseg up to but not including exp. Each call binds one new
		/// SegmentAtom, and a retry starts again from the saved frame, so Section1 is never bound
		/// twice in one frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// This is the frame before Section1 is bound; the promise carries it so that the retry
			// starts without the old segment.
			Frame frame=cframe;
			Flowable result=null;
			// The segment starts empty, since on the first call iseg and exp are the same list;
			// setEnd in the loop header moves its end forward as exp advances.
			SegmentAtom lastseg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section1,(Flowable)lastseg));
			// Tests the rest of the pattern at each split point. The first split that gives a
			// non-empty stream is returned, interleaved with a label 20 promise that re-enters
			// this method at exp.cdr when forced, so longer Section1 segments are produced lazily.
			// For (a b) the positions tried are (a b), then (b) with Section1 = (a), then nil.
			for (;((object)(exp)!=(object)Compound.nil);exp=exp.cdr,lastseg.setEnd(exp))
				if ((result=MatchFirstItem(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable lcproduct=result;
					return lcproduct.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,20,new object[]{exp,iseg,frame,env,globals}));
				}
			// exp is nil here, and MatchFirstItem answers nil with the empty stream, so leaving
			// the loop means no split matched.
			return MatchFirstItem(exp,cframe,env,globals);
		}
		/// <summary>
		/// Matches the element at the split point with MatchNamedHead. For every frame that yields,
		/// label 19 runs MatchOptionalSequence on the elements after that element. A nil position
		/// fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil)
				return this.MatchNamedHead(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,19,new object[]{exp.cdr,env,globals}));
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Starts the Section2 search with the segment start equal to the current position, so
		/// Section2 may be empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchOptionalLoop(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Same lazy split search as MatchSegmentLoop, binding Section2 and retrying through label
		/// 18. The call after the loop gets nil and so returns the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame frame=cframe;
			Flowable result=null;
			SegmentAtom lastseg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section2,(Flowable)lastseg));
			for (;((object)(exp)!=(object)Compound.nil);exp=exp.cdr,lastseg.setEnd(exp))
				if ((result=this.MatchOptionalItem(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable lcproduct=result;
					return lcproduct.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,18,new object[]{exp,iseg,frame,env,globals}));
				}
			return this.MatchOptionalItem(exp,cframe,env,globals);
		}
		/// <summary>
		/// The element must pass MatchHeadFunctor; label 17 then binds Section3 to the elements
		/// after it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil)
				return this.MatchHeadFunctor(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,17,new object[]{exp.cdr,env,globals}));
			return KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindEmptySegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds Section3 to every element from exp to the end, possibly none, and returns the
		/// extended frame itself as the success value; there is no failing branch.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindEmptySegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section3,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		/// <summary>
		/// Accepts an element only when the functor check against OverrideForm returns non-null.
		/// The elements after its head must then be empty, which MatchEndOfList checks.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp search=WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.OverrideForm);
			if (search!=null)
				return MatchEndOfList(((Compound)search).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Compares by reference against Compound.nil, so the form must carry no arguments; success
		/// returns the frame unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndOfList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)==(object)Compound.nil)	
				return cframe;
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Same shape as MatchHeadFunctor, but checks for VirtualForm; this is the first marker
		/// item of closure id 3.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNamedHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp search=WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.VirtualForm);
			if (search!=null)
				return MatchEndOfNamedList(((Compound)search).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Mirrors MatchEndOfList: succeeds with the unchanged frame only on an empty argument
		/// list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndOfNamedList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)==(object)Compound.nil)	
				return cframe;
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Builds the id 3 result in the adjoined environment by applying the PropertyForm value to
		/// Section1..., Section2..., a fresh OverrideForm value made from no arguments, and
		/// Section3.... The VirtualForm item is not put back and the rest keeps its order, so the
		/// example in MatchWholeSequence gives a, b, the new OverrideForm value, c.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildPrimaryResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(CommonSymbols.PropertyForm).apply(env.lookupVariable(CommonSymbols.Section1).crossAppend(env.lookupVariable(CommonSymbols.Section2).crossAppend(env.lookupVariable(CommonSymbols.OverrideForm).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons(env.lookupVariable(CommonSymbols.Section3).crossAppend((Compound)Compound.nil)))),(Flowable)null,globals);
		}
		/// <summary>
		/// Entry for closure id 2, starting from an empty frame. The accepted shape is Section1...,
		/// an element M that AMHelper.isType accepts for NetModifier, Section2..., a second element
		/// equalp to M, then Section3.... For a, M, b, M, c, where a and b are not accepted, this
		/// binds Section1 = (a), RepeatedModifier = M, Section2 = (b) and Section3 = (c).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame cframe=PairFrame.nil;
			return MatchSequenceLoop(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Lazy split search for Section1, as in MatchSegmentLoop, retried through label 15.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame frame=cframe;
			Flowable result=null;
			SegmentAtom lastseg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section1,(Flowable)lastseg));
			for (;((object)(exp)!=(object)Compound.nil);exp=exp.cdr,lastseg.setEnd(exp))
				if ((result=this.MatchSequenceItem(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable lcproduct=result;
					return lcproduct.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,15,new object[]{exp,iseg,frame,env,globals}));
				}
			return this.MatchSequenceItem(exp,cframe,env,globals);
		}
		/// <summary>
		/// The element at the split point must pass the NetModifier type check. It is then bound to
		/// RepeatedModifier and the Section2 search runs on the elements after it. A failed check
		/// or a nil position returns the empty stream, which makes MatchSequenceLoop try the next
		/// split.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil)
			{
				if(AMHelper.isType(CommonSymbols.NetModifier,exp.car,env,globals)){cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.RepeatedModifier,(Flowable)exp.car));}else{return KStream.theEmptyStream;}
				exp=exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return this.MatchSequenceRest(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Lazy split search for Section2 over the elements after the first modifier. It is retried
		/// through label 14 with the saved frame, which already holds RepeatedModifier and
		/// Section1.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame frame=cframe;
			Flowable result=null;
			SegmentAtom lastseg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section2,(Flowable)lastseg));
			for (;((object)(exp)!=(object)Compound.nil);exp=exp.cdr,lastseg.setEnd(exp))
				if ((result=MatchSequenceEnd(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable lcproduct=result;
					return lcproduct.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,14,new object[]{exp,iseg,frame,env,globals}));
				}
			return MatchSequenceEnd(exp,cframe,env,globals);
		}
		/// <summary>
		/// Reads RepeatedModifier from the frame, so it only works after MatchSequenceItem has
		/// bound it. The element at the split point must be equalp to that value; it is skipped,
		/// and Section3 gets everything after it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil&&(cframe.getBinding(CommonSymbols.RepeatedModifier).firstValue()).equalp(exp.car))
				exp=exp.cdr;
			else
				return KStream.theEmptyStream;
			return BindSequenceSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds Section3 to the rest of the list, possibly empty, and returns the extended frame
		/// as the success value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSequenceSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section3,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		/// <summary>
		/// Builds the id 2 result by applying the PropertyForm value to Section1...,
		/// RepeatedModifier once, Section2... and Section3.... The second, equal modifier is
		/// dropped, so the example in MatchSequenceStart gives a, M, b, c.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSequenceResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(CommonSymbols.PropertyForm).apply(env.lookupVariable(CommonSymbols.Section1).crossAppend(env.lookupVariable(CommonSymbols.RepeatedModifier).crossCons(env.lookupVariable(CommonSymbols.Section2).crossAppend(env.lookupVariable(CommonSymbols.Section3).crossAppend((Compound)Compound.nil)))),(Flowable)null,globals);
		}
		/// <summary>
		/// Entry for closure id 1. The first element, whatever it is, is bound to ClassName. After
		/// it come a Mods segment, one element that MatchLetBody accepts, a Class0 segment, one
		/// item that MatchBindingHead accepts, and a Class1 segment for what remains. The element
		/// MatchLetBody accepts is an ExtendsForm over a single IdForm of one value, and that value
		/// is bound as ExtendsName.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame cframe=PairFrame.nil;
			// An empty list has no first element to bind, so it fails at once.
			if ((object)(exp)!=(object)Compound.nil)
			{
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.ClassName,(Flowable)exp.car));
				exp=exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return this.MatchBindingLoop(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Lazy split search for the Mods segment after the first element, retried through label
		/// 12.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame frame=cframe;
			Flowable result=null;
			SegmentAtom lastseg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Mods,(Flowable)lastseg));
			for (;((object)(exp)!=(object)Compound.nil);exp=exp.cdr,lastseg.setEnd(exp))
				if ((result=this.MatchBindingItem(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable lcproduct=result;
					return lcproduct.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,12,new object[]{exp,iseg,frame,env,globals}));
				}
			return this.MatchBindingItem(exp,cframe,env,globals);
		}
		/// <summary>
		/// The element at the split point goes to MatchLetBody, which binds it as ClassExtends and
		/// checks its shape. Label 11 then starts the Class0 search on the elements after it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil)
				return this.MatchLetBody(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,11,new object[]{exp.cdr,env,globals}));
			return KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchBindingSegmentLoop(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Lazy split search for Class0, retried through label 10.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingSegmentLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame frame=cframe;
			Flowable result=null;
			SegmentAtom lastseg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Class0,(Flowable)lastseg));
			for (;((object)(exp)!=(object)Compound.nil);exp=exp.cdr,lastseg.setEnd(exp))
				if ((result=this.MatchBindingElement(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable lcproduct=result;
					return lcproduct.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,10,new object[]{exp,iseg,frame,env,globals}));
				}
			return this.MatchBindingElement(exp,cframe,env,globals);
		}
		/// <summary>
		/// The element at the split point must pass MatchBindingHead; label 9 then binds Class1 to
		/// the elements after it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil)
				return MatchBindingHead(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,9,new object[]{exp.cdr,env,globals}));
			return KStream.theEmptyStream;

		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindBindingSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds Class1 to the rest of the top-level list, possibly empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBindingSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Class1,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		/// <summary>
		/// Requires a ClassConstructorForm item. Its arguments must be ClassName, a Constructor0
		/// segment, a SeqForm item and a Constructor1 rest. The SeqForm holds a Seq0 segment, a
		/// CallForm item and a Seq1 rest. The CallForm holds exactly a DotForm and a ParamForm, and
		/// the DotForm holds exactly an IdForm over IdSymbol and the ExtendsName value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp search=WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.ClassConstructorForm);
			if (search!=null)
				return MatchBindingName(((Compound)search).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The first constructor argument must be equalp to the value bound to ClassName, which
		/// MatchBindingStart took from the list's first element. The Constructor0 search then runs
		/// on the remaining arguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingName(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil&&(cframe.getBinding(CommonSymbols.ClassName).firstValue()).equalp(exp.car))
				exp=exp.cdr;
			else
				return KStream.theEmptyStream;
			return MatchBindingNameLoop(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Lazy split search for Constructor0 among the constructor's arguments, retried through
		/// label 8.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingNameLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame frame=cframe;
			Flowable result=null;
			SegmentAtom lastseg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Constructor0,(Flowable)lastseg));
			for (;((object)(exp)!=(object)Compound.nil);exp=exp.cdr,lastseg.setEnd(exp))
				if ((result=this.MatchBindingValue(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable lcproduct=result;
					return lcproduct.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,8,new object[]{exp,iseg,frame,env,globals}));
				}
			return this.MatchBindingValue(exp,cframe,env,globals);
		}
		/// <summary>
		/// The argument at the split point must pass MatchBindingValueHead; label 7 binds
		/// Constructor1 to the arguments after it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingValue(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil)
				return MatchBindingValueHead(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,7,new object[]{exp.cdr,env,globals}));
			return KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingTailCheck(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindBindingValueSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds Constructor1 to the constructor arguments after the SeqForm item, possibly none.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBindingValueSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Constructor1,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		/// <summary>
		/// Requires a SeqForm item and searches its arguments for the CallForm item, with Seq0
		/// before it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingValueHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp search=WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.SeqForm);
			if (search!=null)
				return MatchBindingValueRest(((Compound)search).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingValueRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchBindingValueLoop(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Lazy split search for Seq0 inside the SeqForm, retried through label 6. Seq0 is the
		/// value that BuildDefineRule later passes to IsEmptySegment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingValueLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame frame=cframe;
			Flowable result=null;
			SegmentAtom lastseg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Seq0,(Flowable)lastseg));
			for (;((object)(exp)!=(object)Compound.nil);exp=exp.cdr,lastseg.setEnd(exp))
				if ((result=MatchBindingValueItem(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable lcproduct=result;
					return lcproduct.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,6,new object[]{exp,iseg,frame,env,globals}));
				}
			return MatchBindingValueItem(exp,cframe,env,globals);
		}
		/// <summary>
		/// The SeqForm argument at the split point must pass MatchTypeHead; label 5 binds Seq1 to
		/// the arguments after it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingValueItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil)
				return this.MatchTypeHead(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,5,new object[]{exp.cdr,env,globals}));
			return KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingValueTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindBindingValueSegment2(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds Seq1 to the SeqForm arguments after the matched CallForm item.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBindingValueSegment2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Seq1,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		/// <summary>
		/// Requires a CallForm item and hands its arguments to MatchTypeRest.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp search=WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.CallForm);
			if (search!=null)
				return MatchTypeRest(((Compound)search).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The first CallForm argument must pass MatchSingleHead; label 4 then requires the
		/// remaining arguments to be a single ParamForm item.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil)
				return MatchSingleHead(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,4,new object[]{exp.cdr,env,globals}));
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Succeeds only when exactly one element is left and that element passes MatchSingleSexp;
		/// none, or two or more, fail.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil&&(object)(exp.cdr)==(object)Compound.nil)
				return MatchSingleSexp(exp.car,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires a ParamForm item; all of its arguments go to Param.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleSexp(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp search=WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.ParamForm);
			if (search!=null)
				return MatchSingleRest(((Compound)search).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindSingleSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds Param to all arguments of the ParamForm item, possibly none.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Param,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		/// <summary>
		/// Requires a DotForm item whose arguments MatchSingleLoop checks.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp search=WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.DotForm);
			if (search!=null)
				return MatchSingleLoop(((Compound)search).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The first DotForm argument must pass MatchKeywordHead; label 3 then requires the
		/// remaining arguments to be exactly the ExtendsName value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil)
				return MatchKeywordHead(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,3,new object[]{exp.cdr,env,globals}));
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Exactly one element must be left, and it must be equalp to ExtendsName.
		/// MatchLetSingleEnd binds that value before this runs, because the ClassExtends element
		/// comes before the constructor item in the list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordPair(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil&&(object)(exp.cdr)==(object)Compound.nil&&(cframe.getBinding(CommonSymbols.ExtendsName).firstValue()).equalp(exp.car))
				return cframe;
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires an IdForm item whose arguments MatchKeywordTail checks.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp search=WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.IdForm);
			if (search!=null)
				return MatchKeywordTail(((Compound)search).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The IdForm must carry exactly one argument, equalp to PhpSymbolTable.IdSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil&&(object)(exp.cdr)==(object)Compound.nil&&(exp.car).equalp(PhpSymbolTable.IdSymbol))
				return cframe;
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds the whole element as ClassExtends before its shape is known. The extended frame
		/// then goes through flatmap with label 2, which runs MatchLetBindingHead on the same
		/// element. If that check fails, the result is empty and the binding is dropped with it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetBody(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Flowable retExp=null;
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.ClassExtends,(Flowable)exp));
			return retExp=cframe.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,new object[]{exp,env,globals}));
		}
		/// <summary>
		/// Label 2 lands here, and this step only forwards to the shape check.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetBindingHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchLetBindingHeadCheck(exp,cframe,env,globals);
		}
		/// <summary>
		/// Requires an ExtendsForm item.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetBindingHeadCheck(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp search=WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.ExtendsForm);
			if (search!=null)
				return MatchLetBindingRest(((Compound)search).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The ExtendsForm must carry exactly one argument.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetBindingRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil && (object)(exp.cdr)==(object)Compound.nil)
				return MatchLetSingle(exp.car,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// That argument must be an IdForm item.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetSingle(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp search=WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.IdForm);
			if (search!=null)
				return MatchLetSingleEnd(((Compound)search).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The IdForm must carry exactly one argument, which is bound to ExtendsName; for an
		/// ExtendsForm over an IdForm over P, ExtendsName becomes P. MatchKeywordPair compares
		/// against this binding later.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetSingleEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)!=(object)Compound.nil&&(object)(exp.cdr)==(object)Compound.nil)
			{
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.ExtendsName,(Flowable)exp.car));return cframe;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Builds the id 1 result by applying the ClassForm value to ClassName, Mods...,
		/// ClassExtends, Class0..., the elements of hasBan, hasMet, a rebuilt ClassConstructorForm
		/// and Class1.... The rebuilt constructor gets ClassName, Constructor0..., a new CallForm
		/// over an IdForm of IdSymbol and a ParamForm of Param..., a SeqForm over Seq0... and
		/// Seq1..., then Constructor1.... So the matched call leaves the SeqForm, sits just before
		/// it, and loses its DotForm and the ExtendsName value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildDefineRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Flowable y=env.lookupVariable(CommonSymbols.ClassForm);
			// ClassName is looked up twice: this copy heads the outer list, and sRange becomes the
			// constructor's first argument.
			Flowable hasChildren=env.lookupVariable(CommonSymbols.ClassName);
			Flowable lsegline=env.lookupVariable(CommonSymbols.Mods);
			Flowable pointer=env.lookupVariable(CommonSymbols.ClassExtends);
			Flowable x=env.lookupVariable(CommonSymbols.Class0);
			// IsEmptySegment is applied to a one-element list holding Seq0, and its result is
			// flatmapped through ifinternalfunction with labels 2412 and 2411. Both labels lead to
			// the same ifmethod code, so the elements appended here are the Segment value.
			Flowable hasBan=env.lookupVariable(CommonSymbols.IsEmptySegment).apply(env.lookupVariable(CommonSymbols.Seq0).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2412,2411,this,env,globals));
			// PrintWarning is applied to a one-element list holding LogmNotOverrideFunction, and
			// its result becomes a single element of the output, after the hasBan elements.
			Flowable hasMet=env.lookupVariable(CommonSymbols.PrintWarning).apply(env.lookupVariable(CommonSymbols.LogmNotOverrideFunction).crossCons((Flowable)Compound.nil),(Flowable)null,globals);
			Flowable isParam=env.lookupVariable(CommonSymbols.ClassConstructorForm);
			Flowable sRange=env.lookupVariable(CommonSymbols.ClassName);
			Flowable phgAct=env.lookupVariable(CommonSymbols.Constructor0);
			Flowable slResult=env.lookupVariable(CommonSymbols.CallForm);
			Flowable ifLocs=env.lookupVariable(CommonSymbols.IdForm);
			Compound ass1;
			// The one-element list holding PhpSymbolTable.IdSymbol is created on first use and
			// cached in the static PhpSymbolTable.IdSymbolList, so later calls from any instance
			// reuse the same Compound.
			if (PhpSymbolTable.IdSymbolList!=null)
				ass1=PhpSymbolTable.IdSymbolList;
			else
			{
				ass1=new Compound((Sexp)PhpSymbolTable.IdSymbol,(Compound)Compound.nil);
				PhpSymbolTable.IdSymbolList=ass1;
			}
			// The IdForm value applied to ass1 makes the IdForm item at the head of the new
			// CallForm.
			return y.apply(hasChildren.crossCons(lsegline.crossAppend(pointer.crossCons(x.crossAppend(hasBan.crossAppend(hasMet.crossCons(isParam.apply(sRange.crossCons(phgAct.crossAppend(slResult.apply(ifLocs.apply(ass1,(Flowable)null,globals).crossCons(env.lookupVariable(CommonSymbols.ParamForm).apply(env.lookupVariable(CommonSymbols.Param).crossAppend((Compound)Compound.nil),(Flowable)null,globals).crossCons((Compound)Compound.nil)),(Flowable)null,globals).crossCons(env.lookupVariable(CommonSymbols.SeqForm).apply(env.lookupVariable(CommonSymbols.Seq0).crossAppend(env.lookupVariable(CommonSymbols.Seq1).crossAppend((Compound)Compound.nil)),(Flowable)null,globals).crossCons(env.lookupVariable(CommonSymbols.Constructor1).crossAppend((Compound)Compound.nil))))),(Flowable)null,globals).crossCons(env.lookupVariable(CommonSymbols.Class1).crossAppend((Compound)Compound.nil)))))))),(Flowable)null,globals);
		}
		/// <summary>
		/// Entry for closure id 0. The first element, whatever it is, is bound to NameSymbol. The
		/// second must be a ConstructorForm item with no arguments, and Method0 takes everything
		/// after it. There is no segment search here, so at most one frame results.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAssignmentStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame cframe=PairFrame.nil;
			if ((object)(exp)!=(object)Compound.nil)
			{
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.NameSymbol,(Flowable)exp.car));
				exp=exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			// A list with only one element has no second item, so it fails.
			if ((object)(exp)!=(object)Compound.nil)
				return this.MatchAssignmentItem(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,new object[]{exp.cdr,env,globals}));
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Label 0 lands here with the elements after the ConstructorForm item.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAssignmentLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindAssignmentSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds Method0 to all remaining elements, possibly none, and returns the extended frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAssignmentSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Method0,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAssignmentItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp search=WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.ConstructorForm);
			if (search!=null)
				return MatchAssignmentEnd(((Compound)search).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The ConstructorForm item must carry no arguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAssignmentEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((object)(exp)==(object)Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Builds the id 0 result by applying the ClassConstructorForm value to NameSymbol followed
		/// by Method0.... The ConstructorForm item is dropped, so for N, C, m1, m2, with C a
		/// ConstructorForm item without arguments, the argument list is N, m1, m2.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildAssignmentRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(CommonSymbols.ClassConstructorForm).apply(env.lookupVariable(CommonSymbols.NameSymbol).crossCons(env.lookupVariable(CommonSymbols.Method0).crossAppend((Compound)Compound.nil)),(Flowable)null,globals);
		}
		/// <summary>
		/// Continuation entry for GenericInternalFunction and GenericPromise. Flatmap labels get
		/// state {rest, env, globals} with the frame as arg; label 2 gets the element itself
		/// instead of the rest. Promise labels 6, 8, 10, 12, 14, 15, 18 and 20 get {exp, iseg,
		/// frame, env, globals}, ignore arg and restart their loop at exp.cdr. Builder labels 1,
		/// 13, 16 and 21 get {globals}, and an unknown label returns null.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result=null;
			switch (label)
			{
			case 0:
				result=MatchAssignmentLoop((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 1:
				// Adjoins the matched frame, taken from arg.getHead(), to the closure's env so
				// that the builder can look up the pattern variables. The extended environment
				// passes through the static InternalFunction.addjoinresult on its way; labels 13,
				// 16 and 21 do the same for the other builders.
				InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				result=BuildAssignmentRule(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			case 2:
				// state[0] is the element bound as ClassExtends, because MatchLetBody flatmaps
				// over its own frame rather than over a sub-match.
				result=MatchLetBindingHead((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 3:
				result=MatchKeywordPair((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 4:
				result=MatchSingleElement((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 5:
				result=MatchBindingValueTail((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 6:
				// A promise retry: state[0] is the split point where the earlier attempt
				// succeeded, so the loop restarts one element later with the same segment start.
				// It uses the frame saved before that segment was bound, and the other promise
				// labels follow the same pattern.
				result=MatchBindingValueLoop(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
			case 7:
				result=MatchBindingTailCheck((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 8:
				result=MatchBindingNameLoop(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
			case 9:
				result=MatchBindingTail((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 10:
				result=MatchBindingSegmentLoop(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
			case 11:
				result=MatchBindingRest((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 12:
				result=MatchBindingLoop(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
			case 13:
				InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				result=BuildDefineRule(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			case 14:
				result=MatchSequenceRest(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
			case 15:
				result=MatchSequenceLoop(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
			case 16:
				InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				result=BuildSequenceResult(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			case 17:
				result=MatchOptionalRest((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 18:
				result=MatchOptionalLoop(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
			case 19:
				result=MatchOptionalSequence((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 20:
				result=MatchSegmentLoop(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
			case 21:
				InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				result=BuildPrimaryResult(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			}
			return result;
		}

		/// <summary>
		/// Fixed at construction. apply handles 0 to 3; for any other value apply leaves both
		/// product and result null and returns null.
		/// </summary>
		private int closureid=0;
		public RuleClosure5(int cid, Environment env, Globals globals): base(env)
		{
			this.closureid=cid;
		}
		/// <summary>
		/// Runs the pattern chosen by closureid on args. On a match with any exp other than
		/// CallXOperator (compared by reference), one result is built from the first frame only,
		/// adjoined to env. With CallXOperator, every frame, including later splits released by the
		/// promises, is mapped through the builder label 21, 16, 13 or 1, so all results come back
		/// lazily.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result=null;

			Flowable product=null;
			switch(this.closureid){
			case 3:product=this.MatchWholeSequence(args,env,globals);
				if (product!=KStream.theEmptyStream){
					if ((object)(exp)!=(object)CommonSymbols.CallXOperator)
						result=this.BuildPrimaryResult(env.adjoin((Frame)product.getHead()),globals);
					else
						result=product.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,21,new object[]{globals}));
				}
				break;
			case 2:product=this.MatchSequenceStart(args,env,globals);
				if (product!=KStream.theEmptyStream){
					if ((object)(exp)!=(object)CommonSymbols.CallXOperator)
						result=this.BuildSequenceResult(env.adjoin((Frame)product.getHead()),globals);
					else
						result=product.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,16,new object[]{globals}));
				}
				break;
			case 1:product=this.MatchBindingStart(args,env,globals);
				if (product!=KStream.theEmptyStream){
					if ((object)(exp)!=(object)CommonSymbols.CallXOperator)
						result=this.BuildDefineRule(env.adjoin((Frame)product.getHead()),globals);
					else
						result=product.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,13,new object[]{globals}));
				}
				break;
			case 0:product=this.MatchAssignmentStart(args,env,globals);
				if (product!=KStream.theEmptyStream){
					if ((object)(exp)!=(object)CommonSymbols.CallXOperator)
						result=this.BuildAssignmentRule(env.adjoin((Frame)product.getHead()),globals);
					else
						result=product.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,1,new object[]{globals}));
				}
				break;
			}
			// When nothing matched, CallXOperator mode gets the empty stream. Otherwise a
			// SymbolAtom exp is returned as it is, and any other exp raises
			// OutOfTheLanguageException.
			if (product==KStream.theEmptyStream){
				if ((object)(exp)==(object)CommonSymbols.CallXOperator)
					result=KStream.theEmptyStream;
				else if((object)(exp)is SymbolAtom)
					result=exp;
				else throw new OutOfTheLanguageException(exp);
			}
			return result;
		}
	}
}
