/*
 * Rewrites a list of character atoms by pattern matching. Each IoFlow instance is a rule closure,
 * and its closureid picks one of four matchers. On success, apply builds the result by calling
 * functions looked up in the environment. Matchers bind RuleSymbols variables in a Frame, either
 * to single elements or to SegmentAtom slices. Runs of spaces or typed elements are consumed
 * greedily, while a leading prefix segment grows one element at a time through interleaved
 * promises. When a step yields several frames, the rest of the match resumes through a labelled
 * GenericInternalFunction or GenericPromise, and call maps that label back to the right method.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
using sys=global::System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Cell=Zenletia.Kablok.Runtime.evaluator.Cell;
using Flowable=Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using Forzable=Zenletia.Kablok.Runtime.evaluator.streams.Forzable;
using Globals=Zenletia.Kablok.Runtime.evaluator.Globals;
using StreamCons=Zenletia.Kablok.Runtime.evaluator.streams.StreamCons;
using StreamPromise=Zenletia.Kablok.Runtime.evaluator.streams.StreamPromise;
using StreamTail=Zenletia.Kablok.Runtime.evaluator.streams.StreamTail;
using Collectable=Zenletia.Kablok.Runtime.evaluator.streams.Collectable;
using InternalFunction=Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction;
using SingletonStream=Zenletia.Kablok.Runtime.evaluator.streams.SingletonStream;
using CollectableFlatmap=Zenletia.Kablok.Runtime.evaluator.streams.CollectableFlatmap;
using GenericPromise=Zenletia.Kablok.Runtime.utils.GenericPromise;
using GenericInternalFunction=Zenletia.Kablok.Runtime.utils.GenericInternalFunction;
using ifinternalfunction=Zenletia.Kablok.Runtime.utils.ifinternalfunction;
using Zenletia.Kablok.Runtime.exceptions;
using DelayedCallInterface=Zenletia.Kablok.Runtime.utils.DelayedCallInterface;
using AMHelper=Zenletia.Kablok.Runtime.matcher.AMHelper;
using sexpressions=Zenletia.Kablok.Runtime.parser.sexpressions;
using Sexp=Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
using Compound=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using PairS=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.PairS;
using StringAtom=Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom;
using SymbolAtom=Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using BooleanAtom=Zenletia.Kablok.Runtime.parser.sexpressions.atoms.BooleanAtom;
using IntegerAtom=Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom;
using environments=Zenletia.Kablok.Runtime.evaluator.environments;
using Frame=Zenletia.Kablok.Runtime.evaluator.environments.Frame;
using PairFrame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame;
using Binding=Zenletia.Kablok.Runtime.evaluator.environments.Binding;
using ClosureAtom=Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom;
using Environment=Zenletia.Kablok.Runtime.evaluator.environments.Environment;


/// <summary>
/// Rule closure for closure ids 0 to 3. The inherited env field is the environment that expanders
/// extend with the bindings of a match.
/// </summary>
[sys.Serializable]
public class IoFlow	:	ClosureAtom
{
	/// <summary>
	/// Branch bodies for the ifinternalfunction objects built in ExpandRuleBody (2224/2223) and
	/// ExpandConditionalBody (2222/2221). The arguments come from the environment already adjoined
	/// with the match frame. Labels 2223 and 2221 run the same code, as do 2224 and 2222.
	/// </summary>
	public override Flowable	ifmethod (			int 	label,			Environment	env,			Globals globals
) {
	// Stays null for a label outside 2221 to 2224.
	Flowable		result=null;
		switch (label) {
			// Parses the IdSymbol segment as an identifier, then passes it together with the
			// ArrayAccess element to the DollarArrayAccess function.
			case 2223:			result=env.lookupVariable(RuleSymbols.DollarArrayAccess).apply(env.lookupVariable(RuleSymbols.ParseIdentifier).apply(env.lookupVariable(RuleSymbols.IdSymbol).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.ArrayAccess).crossAppend(Compound.nil)), null, globals);
				break;
			// Returns only the parsed identifier, without the array access.
			case 2224:			result=env.lookupVariable(RuleSymbols.ParseIdentifier).apply(env.lookupVariable(RuleSymbols.IdSymbol).crossAppend(Compound.nil), null, globals);
				break;
			case 2221:			result=env.lookupVariable(RuleSymbols.DollarArrayAccess).apply(env.lookupVariable(RuleSymbols.ParseIdentifier).apply(env.lookupVariable(RuleSymbols.IdSymbol).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.ArrayAccess).crossAppend(Compound.nil)), null, globals);
				break;
			case 2222:			result=env.lookupVariable(RuleSymbols.ParseIdentifier).apply(env.lookupVariable(RuleSymbols.IdSymbol).crossAppend(Compound.nil), null, globals);
				break;
		}
	return result;
	}

	/// <summary>
	/// Entry matcher for closure 3. Matching starts from an empty frame with the whole argument
	/// list as both the cursor and the start of the S0 prefix.
	/// </summary>
	public Flowable	MatchFromStart(Compound exp, Environment env, Globals globals) {
	Frame iframe=PairFrame.nil;
	return MatchSegmentSequence (exp, exp, iframe, env, globals);
	}
	/// <summary>
	/// Binds S0 to the prefix from iseg up to exp, then tries the braced `{$` pattern at each
	/// position, shortest prefix first. Once one position matches, the loop returns that stream
	/// interleaved with a promise (label 15). That promise restarts here one element further on, so
	/// longer prefixes are yielded lazily as alternatives.
	/// </summary>
	public Flowable	MatchSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		var iframe=cframe;
			Flowable result=null;
		// A fresh SegmentAtom is made on each entry, because this loop mutates the end of
		// segmento. A resumed search needs its own slice, not a shared one.
		var segmento=new SegmentAtom(iseg,exp);
		// The binding goes onto cframe only. iframe keeps the frame without S0, and the promise
		// passes that frame back here so that S0 is not bound twice.
		cframe=cframe.addBinding(new Binding(RuleSymbols.S0,segmento));
	// The cursor moves first, then the segment end, so S0 always covers exactly the elements
	// before the position being tried. For example, with exp three elements past iseg, S0 holds
	// those three.
	for (;exp!=Compound.nil;exp=exp.cdr,segmento.setEnd(exp))
			if ((result=MatchPrefixedSequence(exp,cframe,env,globals))!=KStream.theEmptyStream)
				return result.interleave(new GenericPromise(this,15,exp,iseg,iframe,env,globals));
	return MatchPrefixedSequence(exp,cframe,env,globals);
	}

	/// <summary>
	/// Requires an open brace, then a dollar sign, then one element that fails the NoCharacter type
	/// test. It returns the empty stream as soon as any of these is missing or the list runs out.
	/// </summary>
	public Flowable	MatchPrefixedSequence(Compound explist, Frame cframe, Environment env, Globals globals) {
		if (explist!=Compound.nil&&explist.car.equalp(AtomTable.OpenBraceChar))
			explist=explist.cdr;
		else	return KStream.theEmptyStream;
		if (explist!=Compound.nil&&explist.car.equalp(AtomTable.DollarChar))
			explist=explist.cdr;
		else	return KStream.theEmptyStream;
	if (explist!=Compound.nil) {
			// The first identifier element is tested here on its own, so the identifier has at
			// least one element.
			var result=RequireNoMatchElement(explist.car, cframe, env, globals);
			// Resumes at label 14 with the list after that element. Passing explist as the segment
			// start puts the already checked element inside the IdSymbol slice.
			return result.flatmap(new GenericInternalFunction(this,14,explist.cdr,explist,env,globals));
		}
		return KStream.theEmptyStream;
	}  

	  /// <summary>
	  /// Binds IdSymbol to the slice from iseg to exp, which grows while each next element fails
	  /// the NoCharacter test. It then hands the remaining list to MatchBody.
	  /// </summary>
	  public Flowable	MatchSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Flowable result=null;
		var iframe=cframe;
		var segmento=new SegmentAtom(iseg,exp);
		cframe=cframe.addBinding(new Binding(RuleSymbols.IdSymbol,segmento));
		// setEnd runs after exp has advanced inside the body, so the slice includes each element
		// just accepted.
		for (;exp!=Compound.nil;segmento.setEnd(exp)) {
			// The element test gets iframe, the frame without the IdSymbol binding. A multi-frame
			// result can then re-enter through label 13 and bind IdSymbol exactly once.
			if ((result=RequireNoMatchAtom(exp.car,iframe,env,globals))!=KStream.theEmptyStream) {
				exp=exp.cdr;
				if (result.isSingletonStream())
					iframe=(Frame)result.getHead();
				else {
					// More than one frame: each frame continues the greedy run from the element
					// after the one just accepted.
					return result.flatmap(new GenericInternalFunction(this,13,exp,iseg,env,globals));
				}
			}
			else
				return MatchBody(exp,cframe,env,globals);
		}
		// Reached when the list is exhausted. MatchBody then binds Space0 and S1 to empty slices.
		return MatchBody(exp,cframe,env,globals);
	}
	/// <summary>
	/// Negation: succeeds with the unchanged frame only when MatchTypedAtom fails for this element.
	/// </summary>
	public Flowable	RequireNoMatchAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (MatchTypedAtom(exp, cframe, env, globals)!=KStream.theEmptyStream)
			return KStream.theEmptyStream;
		else
			return cframe;
	}
	/// <summary>
	/// The same negation, used for the single mandatory first identifier element.
	/// </summary>
	public Flowable	RequireNoMatchElement(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (MatchTypedItem(exp, cframe, env, globals)!=KStream.theEmptyStream)
			return KStream.theEmptyStream;
		else
			return cframe;
	}
	/// <summary>
	/// Starts the Space0 segment at the current position.
	/// </summary>
	public Flowable	MatchBody(Compound exp, Frame cframe, Environment env, Globals globals) {
		return MatchBodySegments(exp,exp,cframe,env,globals);
	}
	/// <summary>
	/// Binds Space0 to the run of SpaceChar elements that follows the identifier, which may be
	/// empty. Whatever follows goes to MatchRestSegment.
	/// </summary>
	public Flowable	MatchBodySegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Flowable result=null;
		var iframe=cframe;
		var segmento=new SegmentAtom(iseg,exp);
		cframe=cframe.addBinding(new Binding(RuleSymbols.Space0,segmento));
		for (;exp!=Compound.nil;segmento.setEnd(exp)) {
			// The literal test gets iframe, so a resumption through label 12 rebinds Space0 on a
			// frame that lacks it.
			if ((result=MatchLiteralElement(exp.car,iframe,env,globals))!=KStream.theEmptyStream) {
				exp=exp.cdr; 
				if (result.isSingletonStream())
					iframe=(Frame)result.getHead();
				else {
					return result.flatmap(new GenericInternalFunction(this,12,exp,iseg,env,globals));
				}
			}
			else
				return MatchRestSegment(exp,cframe,env,globals);
		}
		return MatchRestSegment(exp,cframe,env,globals);
	}
	/// <summary>
	/// Accepts an element only if it equals AtomTable.SpaceChar, and leaves the frame unchanged.
	/// </summary>
	public Flowable	MatchLiteralElement(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp.equalp(AtomTable.SpaceChar))
			return cframe;
		else
			return KStream.theEmptyStream;
	}
	/// <summary>
	/// The rest segment starts wherever the space run stopped.
	/// </summary>
	public Flowable	MatchRestSegment(Compound exp, Frame cframe, Environment env, Globals globals) {
		return BindRestSegment(exp,exp,cframe,env,globals);
	}
	/// <summary>
	/// Binds S1 to everything from exp to the end of the list. The empty remainder is accepted, so
	/// this step never fails.
	/// </summary>
	public Flowable	BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		return cframe=cframe.addBinding(new Binding(RuleSymbols.S1,new SegmentAtom(exp,Compound.nil)));
	}
	/// <summary>
	/// Succeeds with the unchanged frame when the element passes AMHelper's NoCharacter type test.
	/// </summary>
	public Flowable	MatchTypedAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (!AMHelper.isType(RuleSymbols.NoCharacter,exp,env,globals))
			return KStream.theEmptyStream;
		else
			return cframe;
	}
	/// <summary>
	/// Same test as MatchTypedAtom. It backs the check on the first identifier element.
	/// </summary>
	public Flowable	MatchTypedItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (!AMHelper.isType(RuleSymbols.NoCharacter,exp,env,globals))
			return KStream.theEmptyStream;
		else
			return cframe;
	}
	/// <summary>
	/// Expander for closure 3. It expects S0, IdSymbol, Space0 and S1 to be bound in env.
	/// </summary>
	public Flowable	ExpandRule(Environment env, Globals globals) {
		return ExpandRuleBody(env, globals);
	}

	public Flowable	ExpandRuleBody(Environment env, Globals globals) {
	// Calls ParseArrayAccess with the result of Segment with no arguments, followed by the
	// contents of S1. The first result value is the parsed text, and it is kept even though it is
	// named like a frame.
	var iframe=env.lookupVariable(RuleSymbols.ParseArrayAccess).apply(env.lookupVariable(RuleSymbols.Segment).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(RuleSymbols.S1).crossAppend(Compound.nil)),null,globals).getHead();
	Flowable result=null;
	Frame eframe=PairFrame.nil;
		// The parsed value matches when it is a SegmentAtom whose list starts with an access
		// element, then optional spaces, then a closing brace.
		if ((result=MatchSegmentHead(iframe,eframe,env,globals))!=KStream.theEmptyStream) {
			env=env.adjoin((Frame)result.getHead());
			// Concatenates three parts: the parsed S0 text, the Arrow result over the checked
			// ArrayAccess (branching through ifmethod labels 2224/2223), and the parsed text after
			// the closing brace (S2).
			return env.lookupVariable(RuleSymbols.ConcatMarker).apply(env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.S0).crossAppend(Compound.nil),null,globals).crossCons(env.lookupVariable(RuleSymbols.Arrow).apply(env.lookupVariable(RuleSymbols.EmptySegmentCheck).apply(env.lookupVariable(RuleSymbols.ArrayAccess).crossCons(Compound.nil),null,globals).flatmap(
			new ifinternalfunction(2224,2223,this,env,globals)	
	).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.S2).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil))),null,globals);
		}
		else {
			// Fallback when no array access follows: the adjoined frame comes from an empty
			// PairFrame.
			result=PairFrame.nil;
			env=env.adjoin((Frame)result.getHead());
			// Rebuilds the matched `{$`, identifier and spaces as a literal string between the
			// parsed S0 and the parsed S1. The input text is kept rather than rewritten.
			return env.lookupVariable(RuleSymbols.ConcatMarker).apply(env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.S0).crossAppend(Compound.nil),null,globals).crossCons(env.lookupVariable(RuleSymbols.StringSymbol).apply(AtomTable.OpenBraceChar.crossCons(AtomTable.DollarChar.crossCons(env.lookupVariable(RuleSymbols.IdSymbol).crossAppend(env.lookupVariable(RuleSymbols.Space0).crossAppend(Compound.nil))))
,null,globals).crossCons(env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.S1).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil))),null,globals);
		}
	}
	/// <summary>
	/// Only a SegmentAtom can match. Any other parse result gives the empty stream.
	/// </summary>
	public Flowable	MatchSegmentHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp is SegmentAtom)
			return BindFirstElement(((SegmentAtom)exp).segmentValue(),cframe,env,globals);
		else
			return KStream.theEmptyStream;
	}
	/// <summary>
	/// Binds ArrayAccess to the first element of the segment list, then skips spaces. An empty list
	/// fails.
	/// </summary>
	public Flowable	BindFirstElement(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp!=Compound.nil) {
			cframe=cframe.addBinding(new Binding(RuleSymbols.ArrayAccess,exp.car));
			exp=exp.cdr;
		}
		else
			return KStream.theEmptyStream;
		return MatchElementLoop(exp,exp,cframe,env,globals);
	}
	  /// <summary>
	  /// Greedily consumes SpaceChar elements without binding them, then requires the closing
	  /// brace. Label 11 resumes this loop when the element test yields several frames.
	  /// </summary>
	  public Flowable	MatchElementLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Flowable result=null;
		var iframe=cframe;
		while (exp!=Compound.nil)
			if ((result=MatchHeaderKeyword(exp.car,iframe,env,globals))!=KStream.theEmptyStream) {
				exp=exp.cdr; 
				if (result.isSingletonStream())
					iframe=(Frame)result.getHead();
				else {
					return result.flatmap(new GenericInternalFunction(this,11,exp,iseg,env,globals));
				}
			}
			else
				return MatchSeparatorKeyword(exp,cframe,env,globals);
	// Reached with an empty list. The closing brace is then missing, so MatchSeparatorKeyword
	// returns the empty stream.
	return MatchSeparatorKeyword(exp,cframe,env,globals);
	}
	/// <summary>
	/// Accepts only SpaceChar, with the frame unchanged.
	/// </summary>
	public Flowable	MatchHeaderKeyword(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp.equalp(AtomTable.SpaceChar))
			return cframe;
		else
			return KStream.theEmptyStream;
	}
	/// <summary>
	/// The element after the spaces must be CloseBraceChar, or the match fails.
	/// </summary>
	public Flowable	MatchSeparatorKeyword(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp!=Compound.nil&&exp.car.equalp(AtomTable.CloseBraceChar))
			exp=exp.cdr;
		else	return KStream.theEmptyStream;
		return BindSeparatorRest(exp,exp,cframe,env,globals);
	}
	  /// <summary>
	  /// Binds S2 to everything after the closing brace.
	  /// </summary>
	  public Flowable	BindSeparatorRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		return cframe=cframe.addBinding(new Binding(RuleSymbols.S2,new SegmentAtom(exp,Compound.nil)));
	}
	/// <summary>
	/// Entry matcher for closure 2. It is the same as closure 3's matcher except that no opening
	/// brace is required before the dollar sign.
	/// </summary>
	public Flowable	MatchWithEmptyFrame(Compound exp, Environment env, Globals globals) {
	Frame iframe=PairFrame.nil;
	return MatchSegmentLoop(exp,exp,iframe,env, globals);
	}
	/// <summary>
	/// Binds S0 to a growing prefix and tries the `$` pattern at each position. After the first
	/// success it interleaves a label 9 promise, which continues the search one element further on.
	/// </summary>
	public Flowable	MatchSegmentLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		var iframe=cframe;
			Flowable result=null;
		var segmento=new SegmentAtom(iseg,exp);
		cframe=cframe.addBinding(new Binding(RuleSymbols.S0,segmento));
	// As in MatchSegmentSequence, S0 covers exactly the elements before exp when the pattern is
	// tried.
	for (;exp!=Compound.nil;exp=exp.cdr,segmento.setEnd(exp))
			if ((result=MatchTailKeyword(exp,cframe,env,globals))!=KStream.theEmptyStream)
				return result.interleave(new GenericPromise(this,9,exp,iseg,iframe,env,globals));
	return MatchTailKeyword(exp,cframe,env,globals);
	}
	/// <summary>
	/// Requires a dollar sign followed by one element that fails the NoCharacter test. A list that
	/// ends early fails.
	/// </summary>
	public Flowable	MatchTailKeyword(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp!=Compound.nil&&exp.car.equalp(AtomTable.DollarChar))
			exp=exp.cdr;
		else	return KStream.theEmptyStream;
		if (exp!=Compound.nil) {
			var result=RequireNoMatchOperand(exp.car,cframe,env,globals);
			// Label 8 continues into MatchTermLoop, with the checked element as the start of
			// IdSymbol.
			return result.flatmap(new GenericInternalFunction(this,8,exp.cdr,exp,env,globals));
		}
		return KStream.theEmptyStream;
	}
	  /// <summary>
	  /// Grows IdSymbol over further elements that fail the NoCharacter test, then hands the rest
	  /// to MatchTermSequence. Label 7 resumes here from a multi-frame element result.
	  /// </summary>
	  public Flowable	MatchTermLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Flowable result=null;
		var iframe=cframe;
		var segmento=new SegmentAtom(iseg,exp);
		cframe=cframe.addBinding(new Binding(RuleSymbols.IdSymbol,segmento));
		for (;exp!=Compound.nil;segmento.setEnd(exp))
			if ((result=RequireNoMatchTerm(exp.car,iframe,env,globals))!=KStream.theEmptyStream) {
				exp=exp.cdr;
				if (result.isSingletonStream())
					iframe=(Frame)result.getHead();
				else {
					return result.flatmap(new GenericInternalFunction(this,7,exp,iseg,env,globals));
				}
			}
			else
				return MatchTermSequence(exp,cframe,env,globals);
	return MatchTermSequence(exp,cframe,env,globals);
	}
	/// <summary>
	/// Negation of MatchTypedTerm: succeeds only when that element test fails.
	/// </summary>
	public Flowable	RequireNoMatchTerm(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (MatchTypedTerm(exp, cframe, env, globals)!=KStream.theEmptyStream)
			return KStream.theEmptyStream;
		else
			return cframe;
	}
	/// <summary>
	/// Negation of MatchTypedOperand, applied to the element right after the dollar sign.
	/// </summary>
	public Flowable	RequireNoMatchOperand(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (MatchTypedOperand(exp, cframe, env, globals)!=KStream.theEmptyStream)
			return KStream.theEmptyStream;
		else
			return cframe;
	}
	  /// <summary>
	  /// Starts the Space0 segment where the identifier ended.
	  /// </summary>
	  public Flowable	MatchTermSequence(Compound exp, Frame cframe, Environment env, Globals globals) {
		return MatchTermSegments(exp,exp,cframe,env,globals);
	}
	  /// <summary>
	  /// Binds Space0 to the following run of SpaceChar elements, which may be empty, and label 6
	  /// resumes it. The rest goes to MatchTermRest.
	  /// </summary>
	  public Flowable	MatchTermSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Flowable result=null;
		var iframe=cframe;
		var segmento=new SegmentAtom(iseg,exp);
		cframe=cframe.addBinding(new Binding(RuleSymbols.Space0,segmento));
		for (;exp!=Compound.nil;segmento.setEnd(exp))
			if ((result=MatchLiteralTerm(exp.car,iframe,env,globals))!=KStream.theEmptyStream) {
				exp=exp.cdr;
				if (result.isSingletonStream())
					iframe=(Frame)result.getHead();
				else {
					return result.flatmap(new GenericInternalFunction(this,6,exp,iseg,env,globals));
				}
			}
			else
				return MatchTermRest(exp,cframe,env,globals);
	return MatchTermRest(exp,cframe,env,globals);
	}
	  /// <summary>
	  /// Accepts only SpaceChar, with the frame unchanged.
	  /// </summary>
	  public Flowable	MatchLiteralTerm(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp.equalp(AtomTable.SpaceChar))
			return cframe;
		else
			return KStream.theEmptyStream;
	}
	  /// <summary>
	  /// The remainder starts where the space run stopped.
	  /// </summary>
	  public Flowable	MatchTermRest(Compound exp, Frame cframe, Environment env, Globals globals) {
		return BindTermRest(exp,exp,cframe,env,globals);
	}
	  /// <summary>
	  /// Binds S1 to the remainder of the list. This step has no failure path.
	  /// </summary>
	  public Flowable	BindTermRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		return cframe=cframe.addBinding(new Binding(RuleSymbols.S1,new SegmentAtom(exp,Compound.nil)));
	}
	  /// <summary>
	  /// NoCharacter type test for elements after the first identifier element.
	  /// </summary>
	  public Flowable	MatchTypedTerm(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (!AMHelper.isType(RuleSymbols.NoCharacter,exp,env,globals))
			return KStream.theEmptyStream;
		else
			return cframe;
	}
	  /// <summary>
	  /// NoCharacter type test for the first element after the dollar sign.
	  /// </summary>
	  public Flowable	MatchTypedOperand(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (!AMHelper.isType(RuleSymbols.NoCharacter,exp,env,globals))
			return KStream.theEmptyStream;
		else
			return cframe;
	}
	/// <summary>
	/// Expander for closure 2. It expects S0, IdSymbol, Space0 and S1 from MatchSegmentLoop.
	/// </summary>
	public Flowable	ExpandConditionalRule(Environment env, Globals globals) {
		return ExpandConditionalBody(env, globals);
	}

	  public Flowable	ExpandConditionalBody(Environment env, Globals globals) {
	// Parses the result of Segment with no arguments, followed by the contents of S1, with
	// ParseBracketArrayAccess, and keeps the first result value.
	var iframe=env.lookupVariable(RuleSymbols.ParseBracketArrayAccess).apply(env.lookupVariable(RuleSymbols.Segment).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(RuleSymbols.S1).crossAppend(Compound.nil)),null,globals).getHead();
	Flowable result=null;
	Frame eframe=PairFrame.nil;
		// Matches any SegmentAtom whose list is non-empty. Its head becomes ArrayAccess and its
		// tail becomes S2.
		if ((result=MatchIfSegment(iframe,eframe,env,globals))!=KStream.theEmptyStream) {
			env=env.adjoin((Frame)result.getHead());
			// Concatenates the parsed S0, the Arrow result over the checked ArrayAccess (ifmethod
			// labels 2222/2221), the Space0 text, and the parsed S2.
			return env.lookupVariable(RuleSymbols.ConcatMarker).apply(env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.S0).crossAppend(Compound.nil),null,globals).crossCons(env.lookupVariable(RuleSymbols.Arrow).apply(env.lookupVariable(RuleSymbols.EmptySegmentCheck).apply(env.lookupVariable(RuleSymbols.ArrayAccess).crossCons(Compound.nil),null,globals).flatmap(
			new ifinternalfunction(2222,2221,this,env,globals)	
	).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.Space0).crossAppend(Compound.nil),null,globals).crossCons(env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.S2).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil)))),null,globals);
		}		else
			return Globals.FALSE;
	}
	/// <summary>
	/// Only a SegmentAtom can match.
	/// </summary>
	public Flowable	MatchIfSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp is SegmentAtom)
			return MatchIfBindings(((SegmentAtom)exp).segmentValue(),cframe,env,globals);
		else
			return KStream.theEmptyStream;
	}
	/// <summary>
	/// An empty segment list fails. Otherwise the head is bound as ArrayAccess and the tail as S2,
	/// with no brace or space checks.
	/// </summary>
	public Flowable	MatchIfBindings(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp!=Compound.nil) {
			cframe=cframe.addBinding(new Binding(RuleSymbols.ArrayAccess,exp.car));
			exp=exp.cdr;
		}
		else
			return KStream.theEmptyStream;
		return BindIfRest(exp,exp,cframe,env,globals);
	}
	  /// <summary>
	  /// Binds S2 to the remaining elements of the parsed segment.
	  /// </summary>
	  public Flowable	BindIfRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		return cframe=cframe.addBinding(new Binding(RuleSymbols.S2,new SegmentAtom(exp,Compound.nil)));
	}
	/// <summary>
	/// Matcher for closure 1. It binds the whole argument list to SSymbol and has no failure path.
	/// </summary>
	public Flowable	MatchBindingList(Compound exp, Environment env, Globals globals) {
	Frame iframe=PairFrame.nil;
	return BindBindingList(exp,exp,iframe,env, globals);
	}
	  /// <summary>
	  /// The slice runs from exp to the end of the list, so an empty argument list gives an empty
	  /// SSymbol.
	  /// </summary>
	  public Flowable	BindBindingList(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		return cframe=cframe.addBinding(new Binding(RuleSymbols.SSymbol,new SegmentAtom(exp,Compound.nil)));
	}
	/// <summary>
	/// Expander for closure 1. It turns the SSymbol elements into a string value.
	/// </summary>
	public Flowable	ForceSolutionsAndApply(Environment env, Globals globals) {
		// Stores SSymbol back under its own name, then calls forceAllSolutions on the value
		// setVariable returns.
		env.setVariable(RuleSymbols.SSymbol,env.lookupVariable(RuleSymbols.SSymbol)).forceAllSolutions();
		// StringSymbol is applied to the contents of SSymbol.
		return env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.SSymbol).crossAppend(Compound.nil),null,globals);
	}

	/// <summary>
	/// Matcher for closure 0. It binds the first element to PrevIndexes, then requires an open
	/// brace. For example, (p { ␠ 1 2 ␠ } r) binds PrevIndexes=p, Digits=(1 2) and S0=(r), assuming
	/// 1 and 2 pass the Digit test.
	/// </summary>
	public Flowable	MatchRuleHead(Compound exp, Environment env, Globals globals) {
	Frame iframe=PairFrame.nil;
		if (exp!=Compound.nil) {
			// A missing first element fails immediately, before the brace check.
			iframe=iframe.addBinding(new Binding(RuleSymbols.PrevIndexes,exp.car));
			exp=exp.cdr;
		}
		else
			return KStream.theEmptyStream;
		// The element after PrevIndexes must be OpenBraceChar.
		if (exp!=Compound.nil&&exp.car.equalp(AtomTable.OpenBraceChar))
			exp=exp.cdr;
		else	return KStream.theEmptyStream;
		return MatchRuleLoop(exp,exp,iframe,env, globals);
	}
	  /// <summary>
	  /// Skips SpaceChar elements after the brace, then passes the rest to MatchRuleTail. Label 3
	  /// resumes the skipping from a multi-frame result.
	  /// </summary>
	  public Flowable	MatchRuleLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Flowable result=null;
		var iframe=cframe;
		while (exp!=Compound.nil)
			if ((result=MatchRuleKeyword(exp.car,iframe,env,globals))!=KStream.theEmptyStream) {
				exp=exp.cdr;
				if (result.isSingletonStream())
					iframe=(Frame)result.getHead();
				else {
					return result.flatmap(new GenericInternalFunction(this,3,exp,iseg,env,globals));
				}
			}
			else
				return MatchRuleTail(exp,cframe,env,globals);
	// Reached when the list ends after the spaces. MatchRuleTail then fails.
	return MatchRuleTail(exp,cframe,env,globals);
	}
	/// <summary>
	/// Accepts only SpaceChar, with the frame unchanged.
	/// </summary>
	public Flowable	MatchRuleKeyword(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp.equalp(AtomTable.SpaceChar))
			return cframe;
		else
			return KStream.theEmptyStream;
	}
	/// <summary>
	/// Requires at least one element that passes the Digit test. Label 2 then grows Digits from
	/// that element.
	/// </summary>
	public Flowable	MatchRuleTail(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp!=Compound.nil)
			return	MatchGroupTypeOperand(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this,2,
		 exp.cdr,exp,env,globals)
	);
		else
			return KStream.theEmptyStream;
	}
	  /// <summary>
	  /// Binds Digits to the run of Digit-typed elements starting at iseg, then continues with
	  /// MatchGroupTail. Label 1 resumes this loop.
	  /// </summary>
	  public Flowable	MatchGroupedSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Flowable result=null;
		var iframe=cframe;
		var segmento=new SegmentAtom(iseg,exp);
		cframe=cframe.addBinding(new Binding(RuleSymbols.Digits,segmento));
		for (;exp!=Compound.nil;segmento.setEnd(exp)) {
			// The test gets iframe, which lacks the Digits binding, so a resumed call binds Digits
			// once.
			if ((result=MatchGroupType(exp.car,iframe,env,globals))!=KStream.theEmptyStream) {
				exp=exp.cdr;
				if (result.isSingletonStream())
					iframe=(Frame)result.getHead();
				else {
					return result.flatmap(new GenericInternalFunction(this,1,exp,iseg,env,globals));
				}
			}
			else
				return MatchGroupTail(exp,cframe,env,globals);
		}
		return MatchGroupTail(exp,cframe,env,globals);
	}
	/// <summary>
	/// Digit type test for elements after the first digit.
	/// </summary>
	public Flowable	MatchGroupType(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (!AMHelper.isType(RuleSymbols.Digit,exp,env,globals))
			return KStream.theEmptyStream;
		else
			return cframe;
	}
	/// <summary>
	/// Digit type test for the mandatory first element of Digits.
	/// </summary>
	public Flowable	MatchGroupTypeOperand(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (!AMHelper.isType(RuleSymbols.Digit,exp,env,globals))
			return KStream.theEmptyStream;
		else
			return cframe;
	}
	/// <summary>
	/// The trailing space run starts where the digits stopped.
	/// </summary>
	public Flowable	MatchGroupTail(Compound exp, Frame cframe, Environment env, Globals globals) {
		return MatchGroupLoop(exp,exp,cframe,env,globals);
	}
	  /// <summary>
	  /// Skips SpaceChar elements after the digits without binding them, then requires the closing
	  /// brace. Label 0 resumes this loop.
	  /// </summary>
	  public Flowable	MatchGroupLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Flowable result=null;
		var iframe=cframe;
		while (exp!=Compound.nil)
			if ((result=MatchGroupLiteral(exp.car,iframe,env,globals))!=KStream.theEmptyStream) {
				exp=exp.cdr;
				if (result.isSingletonStream())
					iframe=(Frame)result.getHead();
				else {
					return result.flatmap(new GenericInternalFunction(this,0,exp,iseg,env,globals));
				}
			}
			else
				return MatchGroupEnd(exp,cframe,env,globals);
	return MatchGroupEnd(exp,cframe,env,globals);
	}
	  /// <summary>
	  /// Accepts only SpaceChar, with the frame unchanged.
	  /// </summary>
	  public Flowable	MatchGroupLiteral(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp.equalp(AtomTable.SpaceChar))
			return cframe;
		else
			return KStream.theEmptyStream;
	}
	  /// <summary>
	  /// The element after the trailing spaces must be CloseBraceChar.
	  /// </summary>
	  public Flowable	MatchGroupEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp!=Compound.nil&&exp.car.equalp(AtomTable.CloseBraceChar))
			exp=exp.cdr;
		else	return KStream.theEmptyStream;
		return BindGroupRest(exp,exp,cframe,env,globals);
	}
	  /// <summary>
	  /// Binds S0 to everything after the closing brace.
	  /// </summary>
	  public Flowable	BindGroupRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		return cframe=cframe.addBinding(new Binding(RuleSymbols.S0,new SegmentAtom(exp,Compound.nil)));
	}
	/// <summary>
	/// Expander for closure 0. It expects PrevIndexes, Digits and S0.
	/// </summary>
	public Flowable	ExpandTemplate(Environment env, Globals globals) {
		return ExpandTemplateBody(env, globals);
	}

	  public Flowable	ExpandTemplateBody(Environment env, Globals globals) {
	// Calls ParseArrayAccess with PrevIndexes followed by the contents of S0, and keeps its first
	// result value.
	var iframe=env.lookupVariable(RuleSymbols.ParseArrayAccess).apply(env.lookupVariable(RuleSymbols.PrevIndexes).crossCons(env.lookupVariable(RuleSymbols.S0).crossAppend(Compound.nil)),null,globals).getHead();
	Flowable result=null;
	Frame eframe=PairFrame.nil;
		// Matches a non-empty SegmentAtom. Its head becomes NewIndexes and its tail becomes S1.
		if ((result=MatchTemplateSegment(iframe,eframe,env,globals))!=KStream.theEmptyStream) {
			env=env.adjoin((Frame)result.getHead());
			// Converts the Digits text to a number and puts it in front of NewIndexes with
			// ConsSegment. It then calls Segment with that value followed by the contents of S1.
			return env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.ConsSegment).apply(env.lookupVariable(RuleSymbols.StringToNumber).apply(env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.Digits).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(RuleSymbols.NewIndexes).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(RuleSymbols.S1).crossAppend(Compound.nil)),null,globals);
		}
		else {
			// When the parse result does not have the expected shape, the rule yields FALSE
			// instead of an empty stream.
			return Globals.FALSE;
		}
	}
	/// <summary>
	/// Only a SegmentAtom can match.
	/// </summary>
	public Flowable	MatchTemplateSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp is SegmentAtom)
			return MatchTemplateBindings(((SegmentAtom)exp).segmentValue(),cframe,env,globals);
		else
			return KStream.theEmptyStream;
	}
	  /// <summary>
	  /// An empty segment list fails. Otherwise the head is bound to NewIndexes.
	  /// </summary>
	  public Flowable	MatchTemplateBindings(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp!=Compound.nil) {
			cframe=cframe.addBinding(new Binding(RuleSymbols.NewIndexes,exp.car));
			exp=exp.cdr;
		}
		else
			return KStream.theEmptyStream;
		return BindTemplateRest(exp,exp,cframe,env,globals);
	}
	  /// <summary>
	  /// Binds S1 to the remaining parsed elements.
	  /// </summary>
	  public Flowable	BindTemplateRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		return cframe=cframe.addBinding(new Binding(RuleSymbols.S1,new SegmentAtom(exp,Compound.nil)));
	}
	/// <summary>
	/// Resumes matching from a labelled continuation. For labels 0–3, 6–8 and 11–14, state holds
	/// the remaining list, the segment start, the environment and the globals, and arg is the frame
	/// to continue with.
	/// </summary>
	public override Flowable	call (int label, object[] state, Sexp arg) {
	Flowable result=null;
		switch (label) {
			case 0:
				// Labels that come in pairs with identical bodies (1/2, 7/8, 13/14) differ only in
				// their caller. One continues a greedy run, the other starts it after the
				// mandatory first element.
				result=MatchGroupLoop((Compound)state[0],(Compound)state[1],(Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			case 1:
				result=MatchGroupedSegment((Compound)state[0],(Compound)state[1],(Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			case 2:
				result=MatchGroupedSegment((Compound)state[0],(Compound)state[1],(Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			case 3:
				result=MatchRuleLoop((Compound)state[0],(Compound)state[1],(Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			case 4:
				// Labels 4, 5, 10 and 16 come from apply. They adjoin the matched frame to this
				// closure's own env, and state[0] holds only the globals.
				var addjoinresult=env.adjoin((Frame)arg.getHead());
				result=ExpandTemplate(addjoinresult,(Globals)state[0]);
				break;
			case 5:
				var addjoinresult_=env.adjoin((Frame)arg.getHead());
				result=ForceSolutionsAndApply(addjoinresult_,(Globals)state[0]);
				break;
			case 6:
				result=MatchTermSegments((Compound)state[0],(Compound)state[1],(Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			case 7:
				result=MatchTermLoop((Compound)state[0],(Compound)state[1],(Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			case 8:
				result=MatchTermLoop((Compound)state[0],(Compound)state[1],(Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			case 9:
				// Promise labels 9 and 15 store the frame without the prefix binding in state[2]
				// and step the cursor one element forward. This makes the prefix segment one
				// element longer.
				result=MatchSegmentLoop((((Compound)state[0]).cdr),(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
			case 10:
				var addjoinresult__=env.adjoin((Frame)arg.getHead());
				result=ExpandConditionalRule(addjoinresult__,(Globals)state[0]);
				break;
			case 11:
				result=MatchElementLoop((Compound)state[0],(Compound)state[1],(Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			case 12:
				result=MatchBodySegments((Compound)state[0],(Compound)state[1],(Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			case 13:
				result=MatchSegmentTail((Compound)state[0],(Compound)state[1],(Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			case 14:
				result=MatchSegmentTail((Compound)state[0],(Compound)state[1],(Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			case 15:
				result=MatchSegmentSequence((((Compound)state[0]).cdr),(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
			case 16:
				var addjoinresult___=env.adjoin((Frame)arg.getHead());
				result=ExpandRule(addjoinresult___,(Globals)state[0]);
				break;
		}
	return result;
	}
	/// <summary>
	/// Selects which matcher and expander pair apply uses.
	/// </summary>
	private int closureid=0;
	/// <summary>
	/// The globals argument is not stored. Globals arrive again with each apply.
	/// </summary>
	public IoFlow(int cid, Environment env, Globals globals) : base(env) {
		closureid=cid;
	}
	/// <summary>
	/// Runs the matcher chosen by closureid on args. When exp is not CallXOperator, only the first
	/// matching frame is expanded. With CallXOperator, every frame in the match stream is expanded
	/// lazily through labels 16, 10, 5 or 4.
	/// </summary>
	public override Flowable	apply (Compound args,Flowable exp, Globals globals) {
	Flowable result=null,ifresult=null;
		switch (closureid) {
			// Closure 3 handles the braced form: a `{$`, an identifier, spaces, then an array
			// access.
			case 3:    
				ifresult=MatchFromStart(args,env, globals);
					if (ifresult!=KStream.theEmptyStream) {
						if (exp!=RuleSymbols.CallXOperator)
							result=ExpandRule(env.adjoin((Frame)ifresult.getHead()),globals);
						else
							result=ifresult.flatmap(new GenericInternalFunction(this,16,globals));
					}
				break;
			// Closure 2 handles the unbraced `$` form, which the ParseBracketArrayAccess expander
			// completes.
			case 2:    
				ifresult=MatchWithEmptyFrame(args,env, globals);
					if (ifresult!=KStream.theEmptyStream) {
						if (exp!=RuleSymbols.CallXOperator)
							result=ExpandConditionalRule(env.adjoin((Frame)ifresult.getHead()),globals);
						else
							result=ifresult.flatmap(new GenericInternalFunction(this,10,globals));
					}
				break;
			// Closure 1 collects the whole argument list into a string. Its matcher has no failure
			// branch.
			case 1:    
				ifresult=MatchBindingList(args,env, globals);
					if (ifresult!=KStream.theEmptyStream) {
						if (exp!=RuleSymbols.CallXOperator)
							result=ForceSolutionsAndApply(env.adjoin((Frame)ifresult.getHead()),globals);
						else
							result=ifresult.flatmap(new GenericInternalFunction(this,5,globals));
					}
				break;
			// Closure 0 handles the index-list form: a first element, then an open brace, digits
			// and a closing brace.
			case 0:    
				ifresult=MatchRuleHead(args,env, globals);
					if (ifresult!=KStream.theEmptyStream) {
						if (exp!=RuleSymbols.CallXOperator)
							result=ExpandTemplate(env.adjoin((Frame)ifresult.getHead()),globals);
						else
							result=ifresult.flatmap(new GenericInternalFunction(this,4,globals));
					}
				break;
		}
		// On a failed match, a CallXOperator call gets the empty stream, so other rules can be
		// tried.
		if (ifresult==KStream.theEmptyStream)
			if (exp==RuleSymbols.CallXOperator)
				result=KStream.theEmptyStream;
			else {
				// Outside a CallXOperator call, a symbol passes through unchanged. Any other value
				// raises OutOfTheLanguageException.
				if (exp is SymbolAtom)
					result=exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
	return result;
	}
}
}
