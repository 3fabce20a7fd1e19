/*
 * Implements four rule bodies that match an argument list against patterns and then evaluate a
 * result, with the closureid given to the constructor choosing which one apply runs. Each match
 * helper returns either a Frame of bindings, which is treated as a stream whose head is that
 * frame, or KStream.theEmptyStream on failure. apply adjoins the first matched frame to env before
 * evaluating the body. When exp is RuleSymbols.CallXOperator, the body runs over the whole match
 * stream through flatmap, and call re-enters the helpers by label using the state arrays packed
 * where each continuation or promise was built. If the match fails, apply returns the symbol exp
 * unchanged or throws OutOfTheLanguageException.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.operators;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.objects;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
	[Serializable()]
	public class SegmentMatchClosure : ClosureAtom
	{
		/// <summary>
		/// Chooses the rule body in apply: 0, 1, 2 or 3; any other value leaves both results null,
		/// so apply returns null.
		/// </summary>
		int closureid = 0;
		/// <summary>
		/// Branch bodies for the ifinternalfunction continuations built in ApplyIfChain; each label
		/// yields one value, and an unknown label yields null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable localIfResult = null;
			switch (label)
			{
				case 2277:
					localIfResult = env.lookupVariable(RuleSymbols.Modifiers);
					break;
				case 2278:
					// Calls Segment with one list: the result of calling DollarPublic with no
					// arguments, followed by the elements of Modifiers.
					localIfResult = env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.DollarPublic).apply((Compound) Compound.nil,null,globals).crossCons(env.lookupVariable(RuleSymbols.Modifiers).crossAppend(Compound.nil)),null,globals);
					break;
				case 2275:
					localIfResult = Globals.TRUE;
					break;
				case 2276:
					localIfResult = Globals.FALSE;
					break;
			}
			return localIfResult;
		}
		public SegmentMatchClosure(int cid, Environment env, Globals globals) : base (env)
		{
		closureid = cid;
		}

/// <summary>
/// Rule 3 entry: the argument list must hold exactly one element, which MatchElement then matches
/// with an empty starting frame.
/// </summary>
public Flowable MatchSingleElement(Compound exp, Environment env, Globals globals)
		{
		Frame cframe = PairFrame.nil; if (exp != Compound.nil && exp.cdr == Compound.nil)
		return MatchElement(exp.car, cframe, env, globals); return KStream.theEmptyStream;
		}

public Flowable MatchElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		
		// Only a SegmentAtom argument is matched further; its segment value is the list that
		// MatchSequence walks.
		if (exp is SegmentAtom) return MatchSequence( ((SegmentAtom)exp).segmentValue(), cframe, env, globals); return KStream.theEmptyStream;
		}

/// <summary>
/// The first item must be a tagged form, whose arguments are bound; each later item must repeat
/// those arguments exactly, which MatchSegmentRepeat checks from exp.cdr onward. An empty list
/// fails.
/// </summary>
public Flowable MatchSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		// The continuation state passes exp.cdr as the items still to match and exp as the start
		// of the repeated segment (label 7).
		if (exp != Compound.nil) { return MatchLeadingItem(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction
		(this, 7, new object[]{exp.cdr, exp, env, globals}));} return KStream.theEmptyStream;
		}

/// <summary>
/// Matches every remaining item against the EwiContents segment bound by the first item, and binds
/// EwisCheck to the span from iseg to the current position.
/// </summary>
public Flowable MatchSegmentRepeat(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
		Flowable result = null;Frame iframe = cframe;
		SegmentAtom ops = new SegmentAtom(iseg, exp);
		// EwisCheck is added to cframe, while items are matched against iframe, so the frame
		// returned on success is the one carrying EwisCheck.
		cframe = cframe.addBinding(new Binding(RuleSymbols.EwisCheck, ops));
		// After each consumed item, setEnd moves the end of ops to the next unmatched item.
		for (; exp != Compound.nil; ops.setEnd(exp)) {
		// If an item fails, exp is not advanced and is non-nil, so FinishSequence returns the
		// empty stream and the whole match fails; nothing is backtracked.
		result = MatchSegmentItem(exp.car, iframe, env, globals); if (result != KStream.theEmptyStream) { exp = exp.cdr;
		// A single result frame lets the loop go on in place; a multi-frame result resumes at
		// label 6 once per frame, with exp already past the matched item.
		if (result.isSingletonStream()) { iframe = (Frame) result.getHead(); continue; } else { return result.flatmap(new GenericInternalFunction
		(this, 6, new object[]{exp, iseg, env, globals}));} } return FinishSequence(exp, cframe, env, globals); }return FinishSequence(exp, cframe, env, globals);
		}

public Flowable MatchSegmentItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		return MatchTaggedItem(exp, cframe, env, globals);}

public Flowable MatchLeadingItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		return MatchFirstTagged(exp, cframe, env, globals);}

/// <summary>
/// Succeeds only when every item was consumed.
/// </summary>
public Flowable FinishSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		if (exp == Compound.nil) return cframe; return KStream.theEmptyStream;
		}

public Flowable MatchTaggedItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		// The item must be a form headed by UpgradeTodoMarker; its argument list is then compared
		// with the bound segment.
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.UpgradeTodoMarker)) != null) return MatchTaggedArgs( ((Compound)exp).cdr, cframe, env, globals); return KStream.theEmptyStream;
		}

public Flowable MatchTaggedArgs(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		return MatchBoundSegment(exp, cframe, env, globals);}

/// <summary>
/// Compares exp element by element, using equalp, with the segment bound to EwiContents. For
/// instance, with EwiContents bound to (a b), the arguments (a b) match, (a) fails when exp runs
/// out, and (a b c) fails because c is left over.
/// </summary>
public Flowable MatchBoundSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		// Throws if EwiContents holds anything other than a SegmentAtom; the segment runs from its
		// start up to, but not including, its end.
		Compound cseg, iseg; Sexp segstart = cframe.getBinding(RuleSymbols.EwiContents).firstValue(); if (segstart is SegmentAtom) { SegmentAtom segatom = (SegmentAtom) segstart; cseg = segatom.getEnd(); iseg = segatom.getStart(); } else throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
		for (; iseg != cseg; iseg = iseg.cdr, exp = exp.cdr) { if (exp != Compound.nil) { if (!exp.car.equalp(iseg.car)) return KStream.theEmptyStream; } else return KStream.theEmptyStream; } return FinishBoundSegment(exp, cframe, env, globals);
		}

public Flowable FinishBoundSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		if (exp == Compound.nil) return cframe; return KStream.theEmptyStream;
		}

/// <summary>
/// Matches the leading item: it must be headed by UpgradeTodoMarker, and its arguments become the
/// reference segment.
/// </summary>
public Flowable MatchFirstTagged(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.UpgradeTodoMarker)) != null) return MatchRemainder( ((Compound)exp).cdr, cframe, env, globals); return KStream.theEmptyStream;
		}

public Flowable MatchRemainder(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		return BindSegmentRest(exp, exp, cframe, env, globals);}

/// <summary>
/// Binds EwiContents to a segment covering all of exp up to nil; iseg is not used.
/// </summary>
public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{cframe = cframe.addBinding(new Binding(RuleSymbols.EwiContents, new SegmentAtom(exp, Compound.nil)));
		return cframe;
		}

/// <summary>
/// Rule 3 body: calls Segment with an empty argument list.
/// </summary>
public Flowable ApplyEmptyMatch(Environment env, Globals globals)
		{
		return env.lookupVariable(RuleSymbols.Segment).apply(Compound.nil,null,globals);
		}

/// <summary>
/// Rule 2: the argument list must hold exactly one element, bound to XSymbol; LookupSingleElement
/// then returns it unchanged.
/// </summary>
public Flowable BindSingleElement(Compound exp, Environment env, Globals globals)
		{
		Frame cframe = PairFrame.nil; if (exp != Compound.nil && exp.cdr == Compound.nil) { cframe = cframe.addBinding(new Binding(RuleSymbols.XSymbol, exp.car)); return cframe; } return KStream.theEmptyStream;
		}

public Flowable LookupSingleElement(Environment env, Globals globals)
		{
		return env.lookupVariable(RuleSymbols.XSymbol);
		}

/// <summary>
/// Rule 1 entry: matches every argument with MatchLoop, starting from an empty frame.
/// </summary>
public Flowable MatchPairStart(Compound exp, Environment env, Globals globals)
		{Frame cframe = PairFrame.nil;
		return MatchLoop(exp, exp, cframe, env, globals);
		}

/// <summary>
/// Binds Modifiers to the span of consumed arguments and requires each argument to pass
/// MatchLoopStep; its structure mirrors MatchSegmentRepeat, continuing at label 4.
/// </summary>
public Flowable MatchLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
		Flowable result = null;Frame iframe = cframe;
		SegmentAtom ops = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(RuleSymbols.Modifiers, ops));
		for (; exp != Compound.nil; ops.setEnd(exp)) {
		result = MatchLoopStep(exp.car, iframe, env, globals); if (result != KStream.theEmptyStream) { exp = exp.cdr;
		if (result.isSingletonStream()) { iframe = (Frame) result.getHead(); continue; } else { return result.flatmap(new GenericInternalFunction
		(this, 4, new object[]{exp, iseg, env, globals}));} } return FinishLoop(exp, cframe, env, globals); }return FinishLoop(exp, cframe, env, globals);
		}

public Flowable MatchLoopStep(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		// The step is inverted: an item passes only when none of the bare forms in
		// InterleaveMatches matches it. For instance, (DollarPublic) fails the step, while
		// (DollarPublic x) or a plain atom passes.
		if (InterleaveMatches(exp, cframe, env, globals) != KStream.theEmptyStream) return KStream.theEmptyStream; return cframe;
		}

public Flowable FinishLoop(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		if (exp == Compound.nil) return cframe; return KStream.theEmptyStream;
		}

/// <summary>
/// Tries four alternatives, each a form with no arguments headed by DollarPublic, DollarPrivate,
/// DollarArrayModifier or DollarProtected. Their results are interleaved lazily through promises at
/// labels 3, 2 and 1.
/// </summary>
public Flowable InterleaveMatches(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		Frame firstframe = cframe;Flowable stage=MatchGuard(exp, cframe, env, globals); return stage.interleave(new GenericPromise
		(this, 3, new object[]{exp, firstframe, env, globals}));
		}

public Flowable MatchInterleaved(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		return MatchEllipsisHead(exp, cframe, env, globals);}

public Flowable TryInterleave(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		return MatchOptional(exp, cframe, env, globals);}

public Flowable MatchAlternative(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		return MatchBracket(exp, cframe, env, globals);}

public Flowable MatchEllipsisHead(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarProtected)) != null) return FinishEllipsis( ((Compound)exp).cdr, cframe, env, globals); return KStream.theEmptyStream;
		}

public Flowable FinishEllipsis(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		if (exp == Compound.nil) return cframe; return KStream.theEmptyStream;
		}

public Flowable MatchOptional(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarArrayModifier)) != null) return FinishOptional( ((Compound)exp).cdr, cframe, env, globals); return KStream.theEmptyStream;
		}

public Flowable FinishOptional(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		if (exp == Compound.nil) return cframe; return KStream.theEmptyStream;
		}

public Flowable MatchBracket(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarPrivate)) != null) return FinishBracket( ((Compound)exp).cdr, cframe, env, globals); return KStream.theEmptyStream;
		}

public Flowable FinishBracket(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		if (exp == Compound.nil) return cframe; return KStream.theEmptyStream;
		}

/// <summary>
/// Matches a form headed by DollarPublic whose argument list is empty.
/// </summary>
public Flowable MatchGuard(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarPublic)) != null) return FinishGuard( ((Compound)exp).cdr, cframe, env, globals); return KStream.theEmptyStream;
		}

public Flowable FinishGuard(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		if (exp == Compound.nil) return cframe; return KStream.theEmptyStream;
		}

/// <summary>
/// Rule 1 body: InsideFunctionFlag is passed through two ifinternalfunction steps whose labels name
/// ifmethod cases 2275 to 2278, and the result of the first step feeds the second.
/// </summary>
public Flowable ApplyIfChain(Environment env, Globals globals)
		{
		return env.lookupVariable(RuleSymbols.InsideFunctionFlag).flatmap(new ifinternalfunction(2276, 2275, this, env, globals)).flatmap(new ifinternalfunction(2278, 2277, this, env, globals));
		}

/// <summary>
/// Rule 0: binds the whole argument list as a segment to Mods, so any list matches, including an
/// empty one.
/// </summary>
public Flowable MatchRootList(Compound exp, Environment env, Globals globals)
		{Frame cframe = PairFrame.nil;
		return BindRootSegment(exp, exp, cframe, env, globals);
		}

public Flowable BindRootSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{cframe = cframe.addBinding(new Binding(RuleSymbols.Mods, new SegmentAtom(exp, Compound.nil)));
		return cframe;
		}

public Flowable LookupRootSegment(Environment env, Globals globals)
		{
		return env.lookupVariable(RuleSymbols.Mods);
		}
		/// <summary>
		/// Runs the rule chosen by closureid. A successful match evaluates the body in env extended
		/// by the first frame, or over every frame when exp is CallXOperator.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
		Flowable localResult = null;
		Flowable intermediateresult = null;
		switch (closureid)
		{
			case 3:
				intermediateresult = MatchSingleElement(args, env, globals);
				if (intermediateresult != KStream.theEmptyStream)
				{
					// Without CallXOperator only the head frame is used; with it, label 8
					// evaluates the body once for each frame in the stream.
					if (exp != RuleSymbols.CallXOperator)
						localResult = ApplyEmptyMatch(env.adjoin((Frame)intermediateresult.getHead()), globals);
					else
					{
						localResult = intermediateresult.flatmap(new GenericInternalFunction(this, 8, new object[]{globals}));
					}
				}
				break;
			// Rule 2 has no CallXOperator branch and always uses the head frame.
			case 2:
				intermediateresult = BindSingleElement(args, env, globals);
				if (intermediateresult != KStream.theEmptyStream)
				{
					localResult = LookupSingleElement(env.adjoin((Frame)intermediateresult.getHead()), globals);
				}
				break;
			case 1:
				intermediateresult = MatchPairStart(args, env, globals);
				if (intermediateresult != KStream.theEmptyStream)
				{
					if (exp != RuleSymbols.CallXOperator)
						localResult = ApplyIfChain(env.adjoin((Frame)intermediateresult.getHead()), globals);
					else
					{
						localResult = intermediateresult.flatmap(new GenericInternalFunction(this, 5, new object[]{globals}));
					}
				}
				break;
			case 0:
				intermediateresult = MatchRootList(args, env, globals);
				if (intermediateresult != KStream.theEmptyStream)
				{
					if (exp != RuleSymbols.CallXOperator)
						localResult = LookupRootSegment(env.adjoin((Frame)intermediateresult.getHead()), globals);
					else
					{
						localResult = intermediateresult.flatmap(new GenericInternalFunction(this, 0, new object[]{globals}));
					}
				}
				break;
		}
		// Fallback when the match failed: an empty stream under CallXOperator, the symbol itself
		// if exp is a SymbolAtom, and an exception for any other expression.
		if (intermediateresult == KStream.theEmptyStream)
		{
			if (exp == RuleSymbols.CallXOperator)
				localResult = KStream.theEmptyStream;
			else if (exp is SymbolAtom)
				localResult = exp;
			else
				throw new OutOfTheLanguageException(exp);
		}
		return localResult;
		}

/// <summary>
/// Resumes suspended work by label, unpacking the state array packed where the continuation or
/// promise was made; arg is the frame or stream element being continued.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{
	Flowable localResult = null;
	switch (label)
	{
		case 0:
			// Labels 0, 5 and 8 store the adjoined environment in the shared
			// InternalFunction.addjoinresult before evaluating the matching rule body with it.
			InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
			localResult = LookupRootSegment(InternalFunction.addjoinresult, (Globals) state[0]);
			break;
		case 1:
			localResult = MatchInterleaved((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
			break;
		case 2:
			// The promise chain orders the alternatives as DollarPublic, then DollarPrivate (label
			// 3), DollarArrayModifier (label 2) and DollarProtected (label 1).
			localResult = TryInterleave((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]).interleave(new GenericPromise(this, 1, new object[]{(Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]}));
			break;
		case 3:
			localResult = MatchAlternative((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]).interleave(new GenericPromise(this, 2, new object[]{(Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]}));
			break;
		case 4:
			// Continues MatchLoop after a multi-frame step, with arg as the frame to resume from.
			localResult = MatchLoop((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Globals) state[3]);
			break;
		case 5:
			InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
			localResult = ApplyIfChain(InternalFunction.addjoinresult, (Globals) state[0]);
			break;
		case 6:
			// Labels 6 and 7 both resume MatchSegmentRepeat with the remaining items, the segment
			// start and arg as the frame.
			localResult = MatchSegmentRepeat((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Globals) state[3]);
			break;
		case 7:
			localResult = MatchSegmentRepeat((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Globals) state[3]);
			break;
		case 8:
			InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
			localResult = ApplyEmptyMatch(InternalFunction.addjoinresult, (Globals) state[0]);
			break;
	}
	return localResult;
}

}
}
