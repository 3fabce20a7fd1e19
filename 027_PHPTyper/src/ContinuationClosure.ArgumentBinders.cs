/*
 * Pattern-matching helpers for a continuation closure. Each Match method checks one shape of a
 * list expression and, on success, returns a Frame of bindings directly as the Flowable result; on
 * failure it returns KStream.theEmptyStream. Calls descend from a list to its elements, and Bind
 * methods add symbols such as SAtom, TAtom, Prev and Rest, bound either to SegmentAtoms or to
 * single elements. Segment searches try every split of a list by mutating one SegmentAtom held in
 * the frame, and pass later splits or remaining elements to numbered GenericPromise or
 * GenericInternalFunction continuations. Expand and Lookup methods read these bindings back from
 * an Environment that has the frame adjoined.
 */
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace PHPTyper {
	
public partial class ContinuationClosure : ClosureAtom {
	/// <summary>
	/// Looks at the head of the ChangedElements value. When it is a segment, the whole segment is
	/// bound to SAtom and SeqMarker is applied to a list built from it; otherwise ChangedElements
	/// itself is returned.
	/// </summary>
	public Flowable ExpandEllipsis(Environment env, Globals globals) {
		Sexp view;
		Flowable newEnv = null;
		Frame emptyFrame = PairFrame.nil;
		view = env.lookupVariable(TyperSymbols.ChangedElements).getHead();
		// On success MatchSegment2 returns the frame itself, so getHead below yields that frame
		// for adjoining.
		if((newEnv=MatchSegment2(view, emptyFrame, env, globals))!=KStream.theEmptyStream){
			env = env.adjoin((Frame)newEnv.getHead());
			return env.lookupVariable(TyperSymbols.SeqMarker).apply(env.lookupVariable(TyperSymbols.SAtom).crossAppend(Compound.nil), null, globals);
		}
		// The failure path adjoins an empty frame, so no new bindings are visible to the lookup.
		newEnv = PairFrame.nil;
		env = env.adjoin((Frame)newEnv.getHead());
		return env.lookupVariable(TyperSymbols.ChangedElements);
	}
	
	/// <summary>
	/// Only a SegmentAtom matches; any other expression yields the empty stream.
	/// </summary>
	public Flowable MatchSegment2(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if(exp is SegmentAtom)
			return MatchCompound(((Sexp)exp).segmentValue(), cframe, env, globals);
		return KStream.theEmptyStream;
	}
	
	public Flowable MatchCompound(Compound exp, Frame cframe, Environment env, Globals globals) {
		return BindSegmentFrame(exp, exp, cframe, env, globals);
	}
	
	/// <summary>
	/// Binds SAtom to a segment running from exp to the end of the list; from MatchCompound that is
	/// the whole list.
	/// </summary>
	public Flowable BindSegmentFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		return cframe = ((Frame)cframe).addBinding(new Binding(TyperSymbols.SAtom, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Compound.nil)));
	}
	
	/// <summary>
	/// Accepts only a one-element list whose element is a segment: (seg) continues, while () and (a
	/// b) fail.
	/// </summary>
	public Flowable MatchSingleElement(Compound exp, Environment env, Globals globals) {
		Frame cframe = PairFrame.nil;
		if(exp!=Compound.nil && exp.cdr==Compound.nil)	return MatchSingleSegment(exp.car, cframe, env, globals);
		return KStream.theEmptyStream;
	}
	
	public Flowable MatchSingleSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if(exp is SegmentAtom)
			return MatchSingleCompound(((Sexp)exp).segmentValue(), cframe, env, globals);
		return KStream.theEmptyStream;
	}
	
	public Flowable MatchSingleCompound(Compound exp, Frame cframe, Environment env, Globals globals) {
		return InterleaveSegments(exp, exp, cframe, env, globals);
	}
	
	/// <summary>
	/// Searches the splits of the list. SAtom is bound to the prefix from iseg up to exp, and
	/// MatchRestElements tests what follows. For (a b c) it tries prefix () with rest (a b c), then
	/// (a) with (b c), then (a b) with (c).
	/// </summary>
	public Flowable InterleaveSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Frame localEnv = cframe;
		Flowable result=null;
		SegmentAtom cseg = new SegmentAtom(iseg, exp);
		// cseg is the same object held by the frame, so each setEnd in the loop header moves the
		// bound prefix's end without building a new frame.
		cframe = ((Frame)cframe).addBinding(new Binding(TyperSymbols.SAtom, cseg));
		for(;exp!=Compound.nil;exp=exp.cdr, cseg.setEnd(exp))
			if((result=MatchRestElements(exp, cframe, env, globals))!=KStream.theEmptyStream){
				// At the first split that matches, the result is interleaved with a promise tagged
				// 25. The promise holds the current position, the segment start and the frame from
				// before SAtom was bound.
				Compound finalExp=exp;
				Frame finalLocalEnv = localEnv;
				Environment finalEnv=env;
				Globals finalGlobals=globals;
				return result.interleave(
					new GenericPromise(this, 25, new object[]{finalExp, iseg, finalLocalEnv, finalEnv, finalGlobals})
				);}
		// Reached only after every split failed. exp is nil here, so MatchRestElements returns the
		// empty stream.
		return MatchRestElements(exp, cframe, env, globals);
	}
	
	/// <summary>
	/// Succeeds only if the first remaining element is not a RemTyperMarker form. That element is
	/// skipped and TAtom is bound to the elements after it; an empty list fails.
	/// </summary>
	public Flowable MatchRestElements(Compound exp, Frame cframe, Environment env, Globals globals) {
		if(exp!=Compound.nil) {
			if(MatchFunctorHead(exp.car, cframe, env, globals)!=KStream.theEmptyStream)
				return KStream.theEmptyStream;
			exp=exp.cdr;
		} else return KStream.theEmptyStream;
		return BindRestFrame(exp, exp, cframe, env, globals);
	}
	
	public Flowable BindRestFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		return cframe = ((Frame)cframe).addBinding(new Binding(TyperSymbols.TAtom, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Compound.nil)));
	}
	
	public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
		// A null result means exp fails the check against RemTyperMarker. A non-null result is
		// used as a compound whose cdr is bound to RAtom.
		exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)TyperSymbols.RemTyperMarker);
		if(exp!=null)	return MatchFunctorTail(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}
	
	public Flowable MatchFunctorTail(Compound exp, Frame cframe, Environment env, Globals globals) {
		return BindFunctorFrame(exp, exp, cframe, env, globals);
	}
	
	public Flowable BindFunctorFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		return cframe = ((Frame)cframe).addBinding(new Binding(TyperSymbols.RAtom, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Compound.nil)));
	}
	
	/// <summary>
	/// Joins the SAtom and TAtom segments with crossAppend and applies Segment to the result. It
	/// then wraps that in a one-element list and applies GetMsgs to it.
	/// </summary>
	public Flowable ExpandCrossCons(Environment env, Globals globals) {
		return env.lookupVariable(TyperSymbols.GetMsgs).apply(env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.SAtom).crossAppend(env.lookupVariable(TyperSymbols.TAtom).crossAppend(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
	}
	
	/// <summary>
	/// Binds XAtom to the only element of a one-element list; empty or longer lists fail.
	/// </summary>
	public Flowable MatchSingleBinding(Compound exp, Environment env, Globals globals) {
		Frame cframe=PairFrame.nil;
		if(exp!=Compound.nil && exp.cdr==Compound.nil)	 {
			cframe=cframe.addBinding(new Binding(TyperSymbols.XAtom, exp.car));
			return cframe;
		}
		return KStream.theEmptyStream;
	}
	
	public Flowable LookupSingleBinding(Environment env, Globals globals) {
		return env.lookupVariable(TyperSymbols.XAtom);
	}
	
	/// <summary>
	/// The first element must match the EPair pattern. Each resulting frame goes, with the
	/// remaining elements, to the internal function tagged 23.
	/// </summary>
	public Flowable MatchFirstThenFlatmap(Compound exp, Environment env, Globals globals) {
		Frame cframe = PairFrame.nil;
		if (exp != Compound.nil) {
			return MatchFunctorPattern(exp.car, cframe, env, globals).flatmap(
				new GenericInternalFunction(this, 23, new object[]{exp.cdr, env, globals}));}
		return KStream.theEmptyStream;
	}
	
	/// <summary>
	/// Binds DAtom only when exactly one element remains.
	/// </summary>
	public Flowable BindTailPair(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp != Compound.nil && exp.cdr == Compound.nil) {
			cframe = cframe.addBinding(new Binding(TyperSymbols.DAtom, exp.car));
			return cframe;
		}
		return KStream.theEmptyStream;
	}
	
	public Flowable MatchFunctorPattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
		exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)TyperSymbols.EPair);
		if(exp!=null)	return MatchTwoElements(((Compound)exp).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}
	
	/// <summary>
	/// Requires exactly two arguments: the first is bound to SymbName and the second to TAtom. For
	/// example, (x int) binds SymbName to x and TAtom to int.
	/// </summary>
	public Flowable MatchTwoElements(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp.Length() == 2) {
			cframe = cframe.addBinding(new Binding(TyperSymbols.SymbName, exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
			exp = exp.cdr;
			return cframe;
			}
		return KStream.theEmptyStream;
	}
	
	public Flowable LookupBinding(Environment env, Globals globals) {
		return env.lookupVariable(TyperSymbols.DAtom);
	}
	
	/// <summary>
	/// Binds PropPart to the first element and matches the second with MatchFunctorArguments. Each
	/// frame is then flat-mapped through the function tagged 21 with the elements after the second;
	/// fewer than two elements fail.
	/// </summary>
	public Flowable MatchHeadAndRest(Compound exp, Environment env, Globals globals) {
		Frame cframe = PairFrame.nil;
		if (exp != Compound.nil) {
			cframe = cframe.addBinding(new Binding(TyperSymbols.PropPart, exp.car));
			exp = exp.cdr;
		}
		else
			return KStream.theEmptyStream;
		if (exp != Compound.nil) {
			return MatchFunctorArguments(exp.car, cframe, env, globals).flatmap(
				new GenericInternalFunction(this, 21, new object[]{exp.cdr, env, globals}));}
		return KStream.theEmptyStream;
	}
	
	/// <summary>
	/// Uses the same one-segment gate as MatchSingleElement, but keeps the caller's frame and
	/// continues into the Prev split search.
	/// </summary>
	public Flowable MatchSingleElementList(Compound exp, Frame cframe, Environment env, Globals globals) {
		if(exp!=Compound.nil && exp.cdr==Compound.nil)	return MatchSegmentOf(exp.car, cframe, env, globals);
		return KStream.theEmptyStream;
	}
	
	public Flowable MatchSegmentOf(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if(exp is SegmentAtom)
			return MatchSegmentCompound(((Sexp)exp).segmentValue(), cframe, env, globals);
		return KStream.theEmptyStream;
	}
	
	public Flowable MatchSegmentCompound(Compound exp, Frame cframe, Environment env, Globals globals) {
		return MatchSegmentRest(exp, exp, cframe, env, globals);
	}
	
	/// <summary>
	/// Runs the same split search as InterleaveSegments, with the prefix bound to Prev and each
	/// split tested by MatchElementsFlatmap.
	/// </summary>
	public Flowable MatchSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Frame localEnv = cframe;
		Flowable result=null;
		SegmentAtom cseg = new SegmentAtom(iseg, exp);
		cframe = ((Frame)cframe).addBinding(new Binding(TyperSymbols.Prev, cseg));
		for(;exp!=Compound.nil;exp=exp.cdr, cseg.setEnd(exp))
			if((result=MatchElementsFlatmap(exp, cframe, env, globals))!=KStream.theEmptyStream){
				// The first matching split is interleaved with the promise tagged 20, which holds
				// the position, segment start and pre-binding frame.
				Compound finalExp=exp;
				Frame finalLocalEnv = localEnv;
				Environment finalEnv=env;
				Globals finalGlobals=globals;
				return result.interleave(
					new GenericPromise(this, 20, new object[]{finalExp, iseg, finalLocalEnv, finalEnv, finalGlobals})
				);}
		return MatchElementsFlatmap(exp, cframe, env, globals);
	}
	
	/// <summary>
	/// The element at the split point must pass MatchCheckedExpression, and the list after it goes
	/// with each frame to the function tagged 19. An empty rest fails.
	/// </summary>
	public Flowable MatchElementsFlatmap(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp != Compound.nil) {
			return MatchCheckedExpression(exp.car, cframe, env, globals).flatmap(
				new GenericInternalFunction(this, 19, new object[]{exp.cdr, env, globals}));}
		return KStream.theEmptyStream;
	}
	
	public Flowable BindSegmentRoot(Compound exp, Frame cframe, Environment env, Globals globals) {
		return BindSegmentPair(exp, exp, cframe, env, globals);
	}
	
	/// <summary>
	/// Binds Rest to everything from exp to the end of the list.
	/// </summary>
	public Flowable BindSegmentPair(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		return cframe = ((Frame)cframe).addBinding(new Binding(TyperSymbols.Rest, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Compound.nil)));
	}
	
	public Flowable MatchCheckedExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
		// A null result from wfeCheckExpression fails the element; a non-null result is treated as
		// a compound.
		exp = WfeHelper.wfeCheckExpression(exp);
		if(exp!=null)	return MatchCheckedCompound((Compound)exp, cframe, env, globals);
		return KStream.theEmptyStream;
	}
	
	/// <summary>
	/// Matches the compound's head with MatchPromiseSexp and passes its tail to the function tagged
	/// 18; an empty compound fails.
	/// </summary>
	public Flowable MatchCheckedCompound(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp != Compound.nil) {
			return MatchPromiseSexp(exp.car, cframe, env, globals).flatmap(
				new GenericInternalFunction(this, 18, new object[]{exp.cdr, env, globals}));}
		return KStream.theEmptyStream;
	}
	
	public Flowable MatchCompoundRest(Compound exp, Frame cframe, Environment env, Globals globals) {
		return MatchAllElements(exp, exp, cframe, env, globals);
	}
	
	/// <summary>
	/// Matches elements one by one with MatchSexpression, threading the resulting frame through
	/// localEnv while each step gives a single result. Through the shared cseg, IsRenames is bound
	/// to the prefix matched so far.
	/// </summary>
	public Flowable MatchAllElements(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Flowable result=null;
		Frame localEnv = cframe;
		SegmentAtom cseg = new SegmentAtom(iseg, exp);
		cframe = ((Frame)cframe).addBinding(new Binding(TyperSymbols.IsRenames, cseg));
		// The first element that fails to match ends the loop, and MatchCompound2 handles the list
		// from that element on.
		for(;exp!=Compound.nil;cseg.setEnd(exp))
			if((result=MatchSexpression(exp.car, localEnv, env, globals))!=KStream.theEmptyStream) {
				exp=exp.cdr;
				// A single result lets the loop continue in place. Several results stop the loop,
				// and the unmatched tail, together with iseg, goes to the function tagged 17 for
				// each frame.
				if(result.isSingletonStream())
					localEnv = (Frame)result.getHead();
				else {
					Compound finalExp=exp;
					Environment finalEnv=env;
					Globals finalGlobals=globals;
					return result.flatmap(
						new GenericInternalFunction(this, 17, new object[]{finalExp, iseg, finalEnv, finalGlobals})
					);
				}
			}
			else return MatchCompound2(exp, cframe, env, globals);
		// Reached when every element matched, so MatchCompound2 receives the empty tail.
		return MatchCompound2(exp, cframe, env, globals);
	}
	
}
}
