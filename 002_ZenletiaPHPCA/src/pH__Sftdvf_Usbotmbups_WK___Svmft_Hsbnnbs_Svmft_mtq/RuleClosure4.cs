/*
 * Holds four rewrite rules over s-expression terms in one closure, and the id given at
 * construction picks which one runs; apply matches the argument list against that rule's pattern
 * and, on success, builds a replacement term from the bound variables. Matching works on streams
 * of frames: each step returns either the empty stream on failure or frames extended with new
 * bindings. Later steps are chained with flatmap through GenericInternalFunction or GenericPromise
 * objects, whose integer label selects the continuation inside call. Segment variables are found
 * by trying the splits of a list in order, interleaving the first successful split with a promise
 * that resumes the search at the next one. Guards call the function bound to IsEqual in the
 * environment extended with the current frame, and keep the frame only for non-FALSE results.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.utils;
	using System;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	/// <summary>
	/// Rule closure holding four pattern-rewrite rules, with closureid choosing which one apply
	/// runs. Every continuation that a stream must resume later is reached by a label number in
	/// call, so the methods and the labels must stay in step. Renumbering a GenericInternalFunction
	/// or GenericPromise label without changing the matching case in call sends control to the
	/// wrong step. The nested ListPatternMatcher and ExpressionMatchStep classes match method
	/// bodies for rules 1 and 0, with their own label numbering.
	/// </summary>
	[Serializable()]
	public class RuleClosure4 : ClosureAtom
	{
		/// <summary>
		/// Rule 3 entry point. The first argument must be a ParenForm term, and all of its own
		/// arguments go into the Section1 segment. Each resulting frame is then handed, through
		/// label 22, to ConjoinLastGoal with the remaining arguments. An empty argument list gives
		/// the empty stream, which apply treats as no match.
		/// </summary>
		public Flowable ConjoinGoals(Compound exp, Environment env, Globals globals)
		{
			// Matching starts from the empty frame, so no binding from an earlier apply call
			// carries into this one.
			Frame cframe = PairFrame.nil;
			if(Object.ReferenceEquals(exp, Compound.nil))
				return KStream.theEmptyStream;
			else		return MatchGoal(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 22, new object[]{ exp.cdr, env, globals }));
		}
		/// <summary>
		/// Accepts only a list with exactly one element: (x) binds XSymbol to x and runs the guard,
		/// while () or (x y) give the empty stream. Example: for arguments (p z), once p has
		/// matched ParenForm, this method receives (z).
		/// </summary>
		public Flowable ConjoinLastGoal(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
				return ContinueConjunction(BindConjunctionInput(exp.car, cframe, env, globals), env, globals);
			else		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Shared guard step. The candidate frame is adjoined to the closure environment so the
		/// guard can read its bindings, and the guard's outcome decides whether the frame survives.
		/// An empty guard result drops the frame. A single value keeps it unless that value is
		/// Globals.FALSE. A multi-valued result keeps one copy of the frame per non-FALSE value,
		/// through label 21.
		/// </summary>
		public Flowable ContinueConjunction(Flowable matchresult, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(matchresult, KStream.theEmptyStream))
				return KStream.theEmptyStream;
			else
			{
Flowable result=null;
result=RunConjunctionBody(env.adjoin((Frame)matchresult), globals);
// The singleton test compares the stream object itself with Globals.FALSE, so a single-valued
// result is treated as the value.
if(Object.ReferenceEquals(result, KStream.theEmptyStream))
	result=KStream.theEmptyStream;
else if(result.isSingletonStream())	if(Object.ReferenceEquals(result, Globals.FALSE) == false)
		result=matchresult;
	else	    result=KStream.theEmptyStream;
else		result=result.flatmap(new GenericInternalFunction(this, 21, new object[]{ matchresult }));
			    return result;
			}
		}
		/// <summary>
		/// Guard for rule 3: calls the IsEqual function with the values of TargetLanguage and Vb7.
		/// This rule's frame binds only Section1 and XSymbol, so neither symbol comes from the
		/// match; both are read from the surrounding environment.
		/// </summary>
		public Flowable RunConjunctionBody(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.IsEqual).apply(env.lookupVariable(CommonSymbols.TargetLanguage).crossCons(env.lookupVariable(CommonSymbols.Vb7).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Binds XSymbol to the whole element without inspecting it, so any term is accepted here.
		/// The extended frame is returned directly as the Flowable result.
		/// </summary>
		public Flowable BindConjunctionInput(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(CommonSymbols.XSymbol, exp));
			return cframe;
		}
		/// <summary>
		/// Continues only when WfeHelper.wfeFunctorCheckExpression reports a term headed by
		/// ParenForm; a null from it means no match. The term's argument list then goes on to the
		/// segment binding.
		/// </summary>
		public Flowable MatchGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.ParenForm)) != null)
				return MatchGoalRest(((Compound)exp).cdr, cframe, env, globals);
			else		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Passes the list as both the current position and the segment start.
		/// </summary>
		public Flowable MatchGoalRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds Section1 to a segment running from the list start down to nil, so every argument
		/// of the ParenForm term belongs to it and no split points are searched. Example: for
		/// ParenForm(a b), Section1 holds (a b).
		/// </summary>
		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(CommonSymbols.Section1, (Flowable)new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// Builds the rule 3 replacement: AssignForm applied to the Section1 elements spliced in,
		/// followed by the XSymbol value as one final argument. Example: Section1 = (a b) and
		/// XSymbol = z give AssignForm(a b z).
		/// </summary>
		public Flowable EmitJoinedResult(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.AssignForm).apply(env.lookupVariable(CommonSymbols.Section1).crossAppend(env.lookupVariable(CommonSymbols.XSymbol).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Rule 2 entry point. The first argument is bound to XSymbol and checked by the guard.
		/// Each surviving frame then goes through label 19 to DisjoinLastGoal with the rest of the
		/// list. Empty arguments give no match.
		/// </summary>
		public Flowable DisjoinGoals(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(Object.ReferenceEquals(exp, Compound.nil))
				return KStream.theEmptyStream;
			else		return ContinueDisjunction(BindDisjunctionInput(exp.car, cframe, env, globals), env, globals).flatmap(new GenericInternalFunction(this, 19, new object[]{ exp.cdr, env, globals }));
		}
		/// <summary>
		/// Requires exactly one element after the first argument, and that element must be a
		/// NewArrayForm term; zero, two or more leftover elements fail.
		/// </summary>
		public Flowable DisjoinLastGoal(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
				return MatchNewArrayForm(exp.car, cframe, env, globals);
			else		return KStream.theEmptyStream;
		}
		/// <summary>
		/// A term not headed by NewArrayForm fails; otherwise its arguments go to the Section1
		/// split search.
		/// </summary>
		public Flowable MatchNewArrayForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.NewArrayForm)) != null)
				return MatchAlternativeRest(((Compound)exp).cdr, cframe, env, globals);
			else		return KStream.theEmptyStream;
		}
		public Flowable MatchAlternativeRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return DisjoinSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds Section1 to a growing prefix of the NewArrayForm arguments, and succeeds when
		/// exactly one element follows it and that element is not a BraceForm term. Example with
		/// arguments (a b c): Section1=() leaves three elements and fails, (a) leaves two and
		/// fails, and (a b) leaves (c), which succeeds if c is not BraceForm. On success the frame
		/// is interleaved with a label 18 promise that resumes at the next split.
		/// </summary>
		public Flowable DisjoinSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
		    // The frame before the Section1 binding is kept so the resumed search binds a fresh
		    // segment instead of stacking a second Section1 binding on top.
		    Frame outerframe=cframe;
		    Flowable result=null;
		    // The segment starts empty, with start and end both at iseg, and the loop moves its
		    // end forward in place. This works because the method returns as soon as one split
		    // yields a frame, and the promise builds a new SegmentAtom for later splits. A frame
		    // already handed out therefore keeps its end.
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.Section1, seg));
		    // The increment advances exp and then sets the segment end to it, so at every test
		    // Section1 covers the elements from iseg up to, but not including, exp.
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;exp=exp.cdr, seg.setEnd(exp))
		if((result=RejectBraceForm(exp, cframe, env, globals)) != KStream.theEmptyStream)
		return result.interleave(new GenericPromise(this, 18, new object[]{ exp, iseg, outerframe, env, globals }));
		    // Tries the final split, where Section1 covers the whole list. RejectBraceForm fails
		    // on an empty remainder, so here this returns the empty stream.
		    return RejectBraceForm(exp, cframe, env, globals);
		}
		/// <summary>
		/// Negated match: with exactly one element left, it returns the unchanged frame when that
		/// element does not match BraceForm, and the empty stream when it does. Bindings made
		/// during the BraceForm attempt, such as Section2, are dropped because the original frame
		/// is what gets returned.
		/// </summary>
		public Flowable RejectBraceForm(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
				if(MatchBraceForm(exp.car, cframe, env, globals) != KStream.theEmptyStream)
		    return KStream.theEmptyStream;
		else		    return cframe;
			else		return KStream.theEmptyStream;
		}
		public Flowable MatchBraceForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.BraceForm)) != null)
				return DisjoinMatchRest(((Compound)exp).cdr, cframe, env, globals);
			else		return KStream.theEmptyStream;
		}
		public Flowable DisjoinMatchRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSection2Segment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds Section2 to all BraceForm arguments. Its only effect is to make MatchBraceForm
		/// succeed, which the negation above then inverts.
		/// </summary>
		public Flowable BindSection2Segment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(CommonSymbols.Section2, (Flowable)new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// Same guard rules as ContinueConjunction, using label 17 for multi-valued guard results.
		/// </summary>
		public Flowable ContinueDisjunction(Flowable matchresult, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(matchresult, KStream.theEmptyStream))
				return KStream.theEmptyStream;
			else
			{
Flowable result=null;
result=RunDisjunctionBody(env.adjoin((Frame)matchresult), globals);
if(Object.ReferenceEquals(result, KStream.theEmptyStream))
	result=KStream.theEmptyStream;
else if(result.isSingletonStream())	if(Object.ReferenceEquals(result, Globals.FALSE) == false)
		result=matchresult;
	else	    result=KStream.theEmptyStream;
else		result=result.flatmap(new GenericInternalFunction(this, 17, new object[]{ matchresult }));
			    return result;
			}
		}
		/// <summary>
		/// Guard for rule 2, the same call as the rule 3 guard. XSymbol is bound in the frame but
		/// is not read here.
		/// </summary>
		public Flowable RunDisjunctionBody(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.IsEqual).apply(env.lookupVariable(CommonSymbols.TargetLanguage).crossCons(env.lookupVariable(CommonSymbols.Vb7).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Binds XSymbol to the first argument without checking its shape.
		/// </summary>
		public Flowable BindDisjunctionInput(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(CommonSymbols.XSymbol, exp));
			return cframe;
		}
		/// <summary>
		/// Rule 2 replacement: TempBlockForm called with no arguments, so none of the bound values
		/// appear in the result.
		/// </summary>
		public Flowable EmitEmptyQuery(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.TempBlockForm).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// Rule 1 entry point. It searches for a split of the argument list into Block0, one
		/// qualifying comment, and a tail that must hold a class declaration, starting from the
		/// empty frame. An empty list is not rejected up front: the search finds no element to test
		/// and returns the empty stream.
		/// </summary>
		public Flowable QueryAll(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return QueryAllSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Segment search for Block0, following the same scheme as DisjoinSegment, with resume
		/// label 15. Each split tests whether the element right after Block0 is a qualifying
		/// comment and whether the rest matches. Example for (c k): Block0=() is tried first,
		/// testing c with tail (k).
		/// </summary>
		public Flowable QueryAllSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
		    Frame outerframe=cframe;
		    Flowable result=null;
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.Block0, seg));
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;exp=exp.cdr, seg.setEnd(exp))
		if((result=QueryStep(exp, cframe, env, globals)) != KStream.theEmptyStream)
		return result.interleave(new GenericPromise(this, 15, new object[]{ exp, iseg, outerframe, env, globals }));
		    return QueryStep(exp, cframe, env, globals);
		}
		/// <summary>
		/// Matches the element at the split against the comment pattern, then resumes through label
		/// 14 with the elements after it, which QueryClassRest must match.
		/// </summary>
		public Flowable QueryStep(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil))
				return KStream.theEmptyStream;
			else		return MatchClassComment(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 14, new object[]{ exp.cdr, env, globals }));
		}
		public Flowable QueryClassRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return QueryClassSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Second segment search, binding Block1 to the elements between the comment and the class
		/// declaration; later splits resume through label 13.
		/// </summary>
		public Flowable QueryClassSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
		    Frame outerframe=cframe;
		    Flowable result=null;
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.Block1, seg));
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;exp=exp.cdr, seg.setEnd(exp))
		if((result=QueryClassStep(exp, cframe, env, globals)) != KStream.theEmptyStream)
		return result.interleave(new GenericPromise(this, 13, new object[]{ exp, iseg, outerframe, env, globals }));
		    return QueryClassStep(exp, cframe, env, globals);
		}
		/// <summary>
		/// Requires a ClassDeclNode at the split point. Every frame from it continues through label
		/// 12, which binds the remaining elements as Block2.
		/// </summary>
		public Flowable QueryClassStep(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil))
				return KStream.theEmptyStream;
			else		return MatchClassDecl(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 12, new object[]{ exp.cdr, env, globals }));
		}
		public Flowable BindClassTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindStepSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Block2 takes every element after the class declaration with no further test, so any tail
		/// is accepted, including an empty one.
		/// </summary>
		public Flowable BindStepSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(CommonSymbols.Block2, (Flowable)new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// Only terms headed by ClassDeclNode go on to the positional bindings.
		/// </summary>
		public Flowable MatchClassDecl(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.ClassDeclNode)) != null)
				return BindFourTerms(((Compound)exp).cdr, cframe, env, globals);
			else		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds the first four ClassDeclNode arguments in order to CMods, CName, CExtends and
		/// CImpl, then matches the fifth as the class body. Fewer than five arguments fail at the
		/// first missing one. Elements after the fifth are bound as OtherClass through label 11.
		/// </summary>
		public Flowable BindFourTerms(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.CMods, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.CName, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.CExtends, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.CImpl, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			// The class body must itself match, and its frames flow into label 11 together with
			// the arguments that follow it.
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
				return MatchClassBody(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 11, new object[]{ exp.cdr, env, globals }));
			else		return KStream.theEmptyStream;
		}
		public Flowable BindOtherClassRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindOtherClassSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// OtherClass takes all remaining class-declaration arguments without checking them.
		/// </summary>
		public Flowable BindOtherClassSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(CommonSymbols.OtherClass, (Flowable)new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// The class body must be a BlockNode term; its elements are then searched for a method
		/// declaration.
		/// </summary>
		public Flowable MatchClassBody(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.BlockNode)) != null)
				return MatchClassBodyRest(((Compound)exp).cdr, cframe, env, globals);
			else		return KStream.theEmptyStream;
		}
		public Flowable MatchClassBodyRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return QueryTail(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Segment search binding Class0 to the body elements before the method; later splits
		/// resume through label 10.
		/// </summary>
		public Flowable QueryTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
		    Frame outerframe=cframe;
		    Flowable result=null;
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.Class0, seg));
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;exp=exp.cdr, seg.setEnd(exp))
		if((result=QueryRest(exp, cframe, env, globals)) != KStream.theEmptyStream)
		return result.interleave(new GenericPromise(this, 10, new object[]{ exp, iseg, outerframe, env, globals }));
		    return QueryRest(exp, cframe, env, globals);
		}
		/// <summary>
		/// Matches one element as a method declaration, then passes the elements after it to Class1
		/// through label 9.
		/// </summary>
		public Flowable QueryRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil))
				return KStream.theEmptyStream;
			else		return MatchStep(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 9, new object[]{ exp.cdr, env, globals }));
		}
		public Flowable BindClass1Rest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindClass1Segment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Class1 holds every body element after the matched method.
		/// </summary>
		public Flowable BindClass1Segment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(CommonSymbols.Class1, (Flowable)new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// Only MethodDeclNode terms proceed. The promise in QueryTail still offers later methods
		/// in the body after the first one that matches.
		/// </summary>
		public Flowable MatchStep(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.MethodDeclNode)) != null)
				return BindClassMethodTerms(((Compound)exp).cdr, cframe, env, globals);
			else		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds Mods, Type, NameSymbol, Params and Throws from the first five method arguments in
		/// order. A method term with fewer than six arguments fails.
		/// </summary>
		public Flowable BindClassMethodTerms(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.Mods, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.Type, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.NameSymbol, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.Params, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.Throws, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			// The sixth argument is given to MatchSchArgs with a list holding a new
			// ListPatternMatcher over this environment. Each resulting frame is passed through
			// SchMatcherInternalFunction for the Schema symbol, which EmitClassQuery later looks
			// up. Surviving frames continue through label 8 with the arguments after the sixth.
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
				return new MatchSchArgs().apply(new SchMatcherFuncList(new ListPatternMatcher(env), null), exp.car, cframe, env, globals).flatmap(new SchMatcherInternalFunction(CommonSymbols.Schema, new SchMatcherFuncList(new ListPatternMatcher(env), null), exp.car, env)).flatmap(new GenericInternalFunction(this, 8, new object[]{ exp.cdr, env, globals }));
			else		return KStream.theEmptyStream;
		}
		public Flowable BindClassMethodOthersRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindClassMethodOthersSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// MethodOthers holds all method arguments after the sixth, without checking them.
		/// </summary>
		public Flowable BindClassMethodOthersSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(CommonSymbols.MethodOthers, (Flowable)new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// Comment element for rule 1: it must be a CommentBlockNode term.
		/// </summary>
		public Flowable MatchClassComment(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentBlockNode)) != null)
				return MatchClassCommentRest(((Compound)exp).cdr, cframe, env, globals);
			else		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Exactly one argument is required. It is bound to Str1 before the guard runs, so the
		/// guard can read it.
		/// </summary>
		public Flowable MatchClassCommentRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
				return ContinueMatch(BindMatchInput(exp.car, cframe, env, globals), env, globals);
			else		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Guard step for the rule 1 comment, following the same rules as ContinueConjunction, with
		/// label 7.
		/// </summary>
		public Flowable ContinueMatch(Flowable matchresult, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(matchresult, KStream.theEmptyStream))
				return KStream.theEmptyStream;
			else
			{
Flowable result=null;
result=RunClassCommentCheck(env.adjoin((Frame)matchresult), globals);
if(Object.ReferenceEquals(result, KStream.theEmptyStream))
	result=KStream.theEmptyStream;
else if(result.isSingletonStream())	if(Object.ReferenceEquals(result, Globals.FALSE) == false)
		result=matchresult;
	else	    result=KStream.theEmptyStream;
else		result=result.flatmap(new GenericInternalFunction(this, 7, new object[]{ matchresult }));
			    return result;
			}
		}
		/// <summary>
		/// Calls IsEqual with EmptyTermPattern and the bound Str1 value. EmptyTermPattern is passed
		/// as a term; it is not looked up in the environment.
		/// </summary>
		public Flowable RunClassCommentCheck(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.IsEqual).apply(PhpSymbolTable.EmptyTermPattern.crossCons(env.lookupVariable(CommonSymbols.Str1).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Binds Str1 to the comment's single argument without checking it.
		/// </summary>
		public Flowable BindMatchInput(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(CommonSymbols.Str1, exp));
			return cframe;
		}
		/// <summary>
		/// Builds the rule 1 replacement from the frame adjoined to the environment: a BlockNode
		/// holding Block0, a new comment, Block1, the rebuilt class declaration and Block2. The
		/// matched comment becomes CommentBlockNode applied to the single term EmptyTermPattern.
		/// The method body becomes a BlockNode of MethodBlock0, the RenderFunction result for
		/// MethodBlock1, one BlankLineNode applied to One, and MethodBlock2. That body is paired
		/// with Schema under CaretSymbol.
		/// </summary>
		public Flowable EmitClassQuery(Environment env, Globals globals)
		{
			Flowable blockNode = env.lookupVariable(CommonSymbols.BlockNode);
			Flowable block0 = env.lookupVariable(CommonSymbols.Block0);
			Flowable commentBlockNode = env.lookupVariable(CommonSymbols.CommentBlockNode);
			Compound emptyTerm;
			// The one-element term (EmptyTermPattern) is created on first use and stored in
			// PhpSymbolTable.EmptyTermCache. After that, this method and EmitChainedQuery share
			// one instance across all results.
			if(PhpSymbolTable.EmptyTermCache != null)
				emptyTerm = PhpSymbolTable.EmptyTermCache;
			else
			{
				emptyTerm=new Compound(PhpSymbolTable.EmptyTermPattern, Compound.nil);
				PhpSymbolTable.EmptyTermCache = emptyTerm;
			}
			Flowable emptyComment = commentBlockNode.apply(emptyTerm, null, globals);
			Flowable block1 = env.lookupVariable(CommonSymbols.Block1);
			Flowable classDeclNode = env.lookupVariable(CommonSymbols.ClassDeclNode);
			Flowable cMods = env.lookupVariable(CommonSymbols.CMods);
			Flowable cName = env.lookupVariable(CommonSymbols.CName);
			Flowable cExtends = env.lookupVariable(CommonSymbols.CExtends);
			Flowable cImpl = env.lookupVariable(CommonSymbols.CImpl);
			Flowable classBlockNode = env.lookupVariable(CommonSymbols.BlockNode);
			Flowable class0 = env.lookupVariable(CommonSymbols.Class0);
			Flowable methodDeclNode = env.lookupVariable(CommonSymbols.MethodDeclNode);
			Flowable mods = env.lookupVariable(CommonSymbols.Mods);
			Flowable typeTerm = env.lookupVariable(CommonSymbols.Type);
			Flowable nameSymbol = env.lookupVariable(CommonSymbols.NameSymbol);
			Flowable parameters = env.lookupVariable(CommonSymbols.Params);
			Flowable throwsClause = env.lookupVariable(CommonSymbols.Throws);
			Flowable caretSymbol = env.lookupVariable(CommonSymbols.CaretSymbol);
			Flowable schema = env.lookupVariable(CommonSymbols.Schema);
			Flowable methodBlockNode = env.lookupVariable(CommonSymbols.BlockNode);
			Flowable methodBlock0 = env.lookupVariable(CommonSymbols.MethodBlock0);
			// RenderFunction is applied to the MethodBlock1 elements, and its result is later
			// spliced into the new method body rather than added as a single element.
			Flowable renderedBlock = env.lookupVariable(CommonSymbols.RenderFunction).apply(env.lookupVariable(CommonSymbols.MethodBlock1).crossAppend(Compound.nil), null, globals);
			Flowable blankLineNode = env.lookupVariable(CommonSymbols.BlankLineNode);
			// Same lazy cache as above, here for the one-element term (One) passed to
			// BlankLineNode.
			Compound oneTerm;
			if(PhpSymbolTable.OneTermCache != null)
				oneTerm = PhpSymbolTable.OneTermCache;
			else
			{
				oneTerm=new Compound(PhpSymbolTable.One, Compound.nil);
				PhpSymbolTable.OneTermCache = oneTerm;
			}
			// Segment variables (Block0, Block1, Block2, Class0, Class1, OtherClass, MethodOthers,
			// MethodBlock0, MethodBlock2) are spliced in with crossAppend. Single-term bindings
			// and built nodes are added with crossCons.
			return blockNode.apply(block0.crossAppend(emptyComment.crossCons(block1.crossAppend(classDeclNode.apply(cMods.crossCons(cName.crossCons(cExtends.crossCons(cImpl.crossCons(classBlockNode.apply(class0.crossAppend(methodDeclNode.apply(mods.crossCons(typeTerm.crossCons(nameSymbol.crossCons(parameters.crossCons(throwsClause.crossCons(caretSymbol.apply(schema.crossCons(methodBlockNode.apply(methodBlock0.crossAppend(renderedBlock.crossAppend(blankLineNode.apply(oneTerm, null, globals).crossCons(env.lookupVariable(CommonSymbols.MethodBlock2).crossAppend(Compound.nil)))), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(CommonSymbols.MethodOthers).crossAppend(Compound.nil))))))), null, globals).crossCons(env.lookupVariable(CommonSymbols.Class1).crossAppend(Compound.nil))), null, globals).crossCons(env.lookupVariable(CommonSymbols.OtherClass).crossAppend(Compound.nil)))))), null, globals).crossCons(env.lookupVariable(CommonSymbols.Block2).crossAppend(Compound.nil))))), null, globals);
		}
		/// <summary>
		/// Rule 0 entry point. It has the same outer shape as rule 1 (Block0, a qualifying comment,
		/// Block1, a target, Block2), but the target is a method declaration placed directly in the
		/// list rather than inside a class.
		/// </summary>
		public Flowable QueryFirstGoal(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return QueryFirstSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Block0 search; later splits resume through label 5.
		/// </summary>
		public Flowable QueryFirstSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
		    Frame outerframe=cframe;
		    Flowable result=null;
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.Block0, seg));
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;exp=exp.cdr, seg.setEnd(exp))
		if((result=QueryNext(exp, cframe, env, globals)) != KStream.theEmptyStream)
		return result.interleave(new GenericPromise(this, 5, new object[]{ exp, iseg, outerframe, env, globals }));
		    return QueryNext(exp, cframe, env, globals);
		}
		/// <summary>
		/// Matches the comment at the split and resumes through label 4 with the elements after it.
		/// </summary>
		public Flowable QueryNext(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil))
				return KStream.theEmptyStream;
			else		return MatchLeadingComment(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 4, new object[]{ exp.cdr, env, globals }));
		}
		public Flowable QueryMethodRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return QueryPairs(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Block1 search between the comment and the method; later splits resume through label 3.
		/// </summary>
		public Flowable QueryPairs(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
		    Frame outerframe=cframe;
		    Flowable result=null;
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.Block1, seg));
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;exp=exp.cdr, seg.setEnd(exp))
		if((result=QueryMethodStep(exp, cframe, env, globals)) != KStream.theEmptyStream)
		return result.interleave(new GenericPromise(this, 3, new object[]{ exp, iseg, outerframe, env, globals }));
		    return QueryMethodStep(exp, cframe, env, globals);
		}
		/// <summary>
		/// Matches a MethodDeclNode at the split, and its frames continue through label 2 to bind
		/// Block2.
		/// </summary>
		public Flowable QueryMethodStep(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil))
				return KStream.theEmptyStream;
			else		return MatchMethodDecl(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 2, new object[]{ exp.cdr, env, globals }));
		}
		public Flowable BindBlock2Rest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindBlock2Segment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Block2 takes all elements after the method, without checking them.
		/// </summary>
		public Flowable BindBlock2Segment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(CommonSymbols.Block2, (Flowable)new SegmentAtom(exp, Compound.nil)));
		}
		public Flowable MatchMethodDecl(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.MethodDeclNode)) != null)
				return BindFiveTerms(((Compound)exp).cdr, cframe, env, globals);
			else		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Makes the same five positional bindings as BindClassMethodTerms, but matches the sixth
		/// argument with ExpressionMatchStep instead of ListPatternMatcher. Fewer than six
		/// arguments fail.
		/// </summary>
		public Flowable BindFiveTerms(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.Mods, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.Type, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.NameSymbol, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.Params, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
			{
		cframe = cframe.addBinding(new Binding(CommonSymbols.Throws, exp.car));
		exp = exp.cdr;
			}
			else		return KStream.theEmptyStream;
			// After the schema match, label 1 binds the arguments after the sixth as MethodOthers.
			if(Object.ReferenceEquals(exp, Compound.nil) == false)
				return new MatchSchArgs().apply(new SchMatcherFuncList(new ExpressionMatchStep(env), null), exp.car, cframe, env, globals).flatmap(new SchMatcherInternalFunction(CommonSymbols.Schema, new SchMatcherFuncList(new ExpressionMatchStep(env), null), exp.car, env)).flatmap(new GenericInternalFunction(this, 1, new object[]{ exp.cdr, env, globals }));
			else		return KStream.theEmptyStream;
		}
		public Flowable MatchTriple(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindMethodOthersSegment(exp, exp, cframe, env, globals);
		}
		public Flowable BindMethodOthersSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(CommonSymbols.MethodOthers, (Flowable)new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// Comment check for rule 0, with the same shape and guard as the rule 1 comment, binding
		/// Str1.
		/// </summary>
		public Flowable MatchLeadingComment(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentBlockNode)) != null)
				return MatchPair(((Compound)exp).cdr, cframe, env, globals);
			else		return KStream.theEmptyStream;
		}
		public Flowable MatchPair(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
				return ContinueCommentMatch(BindCommentInput(exp.car, cframe, env, globals), env, globals);
			else		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Guard step for the rule 0 comment, using label 0 for multi-valued results.
		/// </summary>
		public Flowable ContinueCommentMatch(Flowable matchresult, Environment env, Globals globals)
		{
			if(Object.ReferenceEquals(matchresult, KStream.theEmptyStream))
				return KStream.theEmptyStream;
			else
			{
Flowable result=null;
result=RunNegation(env.adjoin((Frame)matchresult), globals);
if(Object.ReferenceEquals(result, KStream.theEmptyStream))
	result=KStream.theEmptyStream;
else if(result.isSingletonStream())	if(Object.ReferenceEquals(result, Globals.FALSE) == false)
		result=matchresult;
	else	    result=KStream.theEmptyStream;
else		result=result.flatmap(new GenericInternalFunction(this, 0, new object[]{ matchresult }));
			    return result;
			}
		}
		/// <summary>
		/// Same check as RunClassCommentCheck: IsEqual on EmptyTermPattern and Str1.
		/// </summary>
		public Flowable RunNegation(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.IsEqual).apply(PhpSymbolTable.EmptyTermPattern.crossCons(env.lookupVariable(CommonSymbols.Str1).crossCons(Compound.nil)), null, globals);
		}
		public Flowable BindCommentInput(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(CommonSymbols.Str1, exp));
			return cframe;
		}
		/// <summary>
		/// Rule 0 replacement. It is built the same way as EmitClassQuery but without the
		/// ClassDeclNode and class BlockNode wrappers, so the rebuilt method sits directly between
		/// Block1 and Block2.
		/// </summary>
		public Flowable EmitChainedQuery(Environment env, Globals globals)
		{
			Flowable blockNode = env.lookupVariable(CommonSymbols.BlockNode);
			Flowable block0 = env.lookupVariable(CommonSymbols.Block0);
			Flowable commentBlockNode = env.lookupVariable(CommonSymbols.CommentBlockNode);
			Compound emptyTerm;
			if(PhpSymbolTable.EmptyTermCache != null)
				emptyTerm = PhpSymbolTable.EmptyTermCache;
			else
			{
				emptyTerm=new Compound(PhpSymbolTable.EmptyTermPattern, Compound.nil);
				PhpSymbolTable.EmptyTermCache = emptyTerm;
			}
			Flowable emptyComment = commentBlockNode.apply(emptyTerm, null, globals);
			Flowable block1 = env.lookupVariable(CommonSymbols.Block1);
			Flowable methodDeclNode = env.lookupVariable(CommonSymbols.MethodDeclNode);
			Flowable mods = env.lookupVariable(CommonSymbols.Mods);
			Flowable typeTerm = env.lookupVariable(CommonSymbols.Type);
			Flowable nameSymbol = env.lookupVariable(CommonSymbols.NameSymbol);
			Flowable parameters = env.lookupVariable(CommonSymbols.Params);
			Flowable throwsClause = env.lookupVariable(CommonSymbols.Throws);
			Flowable caretSymbol = env.lookupVariable(CommonSymbols.CaretSymbol);
			Flowable schema = env.lookupVariable(CommonSymbols.Schema);
			Flowable methodBlockNode = env.lookupVariable(CommonSymbols.BlockNode);
			Flowable methodBlock0 = env.lookupVariable(CommonSymbols.MethodBlock0);
			Flowable renderedBlock = env.lookupVariable(CommonSymbols.RenderFunction).apply(env.lookupVariable(CommonSymbols.MethodBlock1).crossAppend(Compound.nil), null, globals);
			Flowable blankLineNode = env.lookupVariable(CommonSymbols.BlankLineNode);
			Compound oneTerm;
			if(PhpSymbolTable.OneTermCache != null)
				oneTerm = PhpSymbolTable.OneTermCache;
			else
			{
				oneTerm=new Compound(PhpSymbolTable.One, Compound.nil);
				PhpSymbolTable.OneTermCache = oneTerm;
			}
			return blockNode.apply(block0.crossAppend(emptyComment.crossCons(block1.crossAppend(methodDeclNode.apply(mods.crossCons(typeTerm.crossCons(nameSymbol.crossCons(parameters.crossCons(throwsClause.crossCons(caretSymbol.apply(schema.crossCons(methodBlockNode.apply(methodBlock0.crossAppend(renderedBlock.crossAppend(blankLineNode.apply(oneTerm, null, globals).crossCons(env.lookupVariable(CommonSymbols.MethodBlock2).crossAppend(Compound.nil)))), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(CommonSymbols.MethodOthers).crossAppend(Compound.nil))))))), null, globals).crossCons(env.lookupVariable(CommonSymbols.Block2).crossAppend(Compound.nil))))), null, globals);
		}
		/// <summary>
		/// Continuation dispatcher for this closure. Each label 0 to 23 used in this class arrives
		/// here with its saved state array and, for internal functions, the value from the stream
		/// in arg. Labels 0, 7, 17 and 21 keep the saved frame for non-FALSE guard values. Labels
		/// 3, 5, 10, 13, 15 and 18 resume a segment search one element further. Labels 6, 16, 20
		/// and 23 build a replacement per match, and the rest pass the frame in arg to the next
		/// matching step.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
{
			Flowable result = null;
			switch(label)
{
// Guard continuation: state[0] is the frame under test and arg is one guard value; FALSE gives the
// empty stream for that value.
case 0:
	if(Object.ReferenceEquals(arg, Globals.FALSE) == false) 
		result=(Flowable)state[0];
	else		return KStream.theEmptyStream;
	break;
// state holds the arguments after the sixth method term, plus env and globals; arg is the frame
// from the schema match.
case 1:
	result=MatchTriple((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 2:
	result=BindBlock2Rest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
// Promise resume: state[0] is the list position where the last split succeeded, so its cdr is the
// next position. The original start and the frame from before the segment binding are passed along
// unchanged.
case 3:
	result=QueryPairs(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	break;
case 4:
	result=QueryMethodRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 5:
	result=QueryFirstSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	break;
case 6:
	// Per-match construction on the CallXOperator path. The frame from arg.getHead() is adjoined
	// to the closure's env, inherited from ClosureAtom, and kept in the static
	// InternalFunction.addjoinresult before it is used.
	InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	result=EmitChainedQuery(InternalFunction.addjoinresult, (Globals)state[0]);
	break;
case 7:
	if(Object.ReferenceEquals(arg, Globals.FALSE) == false) 
		result=(Flowable)state[0];
	else		return KStream.theEmptyStream;
	break;
case 8:
	result=BindClassMethodOthersRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 9:
	result=BindClass1Rest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 10:
	result=QueryTail(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	break;
case 11:
	result=BindOtherClassRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 12:
	result=BindClassTail((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 13:
	result=QueryClassSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	break;
case 14:
	result=QueryClassRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 15:
	result=QueryAllSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	break;
case 16:
	// Same as label 6, but builds the rule 1 replacement.
	InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	result=EmitClassQuery(InternalFunction.addjoinresult, (Globals)state[0]);
	break;
case 17:
	if(Object.ReferenceEquals(arg, Globals.FALSE) == false) 
		result=(Flowable)state[0];
	else		return KStream.theEmptyStream;
	break;
case 18:
	result=DisjoinSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	break;
case 19:
	result=DisjoinLastGoal((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 20:
	// Same as label 6, but builds the rule 2 replacement.
	InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	result=EmitEmptyQuery(InternalFunction.addjoinresult, (Globals)state[0]);
	break;
case 21:
	if(Object.ReferenceEquals(arg, Globals.FALSE) == false) 
		result=(Flowable)state[0];
	else		return KStream.theEmptyStream;
	break;
case 22:
	result=ConjoinLastGoal((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 23:
	// Same as label 6, but builds the rule 3 replacement.
	InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	result=EmitJoinedResult(InternalFunction.addjoinresult, (Globals)state[0]);
	break;
			}
			return result;
		}
		/// <summary>
		/// Chooses which of the four rules apply runs; only the constructor sets it.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// The environment is passed to ClosureAtom, and apply and call read it back as env.
		/// </summary>
		public RuleClosure4(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}
		/// <summary>
		/// Runs the rule chosen by closureid on args. When exp is CallXOperator, every match is
		/// rewritten through a flatmap, and no match gives the empty stream. Otherwise only the
		/// head frame is rewritten; with no match, a SymbolAtom exp is returned as it is and any
		/// other exp raises OutOfTheLanguageException. An id outside 0 to 3 skips the switch,
		/// leaving both matches and result null, so null is returned.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable matches = null;
			switch(closureid)
			{
			case 3:
				matches = ConjoinGoals(args, env, globals);
				// Both paths adjoin the match frame to env before building, so the construction
				// reads the rule's variables from the frame and other symbols from the closure's
				// environment.
				if(Object.ReferenceEquals(matches, KStream.theEmptyStream) == false)
					if(Object.ReferenceEquals(exp, CommonSymbols.CallXOperator) == false)
						result = EmitJoinedResult(env.adjoin((Frame)matches.getHead()), globals);
					else	result = matches.flatmap(new GenericInternalFunction(this, 23, new object[]{ globals }));
				break;
			case 2:
				matches = DisjoinGoals(args, env, globals);
				if(Object.ReferenceEquals(matches, KStream.theEmptyStream) == false)
					if(Object.ReferenceEquals(exp, CommonSymbols.CallXOperator) == false)
						result = EmitEmptyQuery(env.adjoin((Frame)matches.getHead()), globals);
					else	result = matches.flatmap(new GenericInternalFunction(this, 20, new object[]{ globals }));
				break;
			case 1:
				matches = QueryAll(args, env, globals);
				if(Object.ReferenceEquals(matches, KStream.theEmptyStream) == false)
					if(Object.ReferenceEquals(exp, CommonSymbols.CallXOperator) == false)
						result = EmitClassQuery(env.adjoin((Frame)matches.getHead()), globals);
					else	result = matches.flatmap(new GenericInternalFunction(this, 16, new object[]{ globals }));
				break;
			case 0:
				matches = QueryFirstGoal(args, env, globals);
				if(Object.ReferenceEquals(matches, KStream.theEmptyStream) == false)
					if(Object.ReferenceEquals(exp, CommonSymbols.CallXOperator) == false)
						result = EmitChainedQuery(env.adjoin((Frame)matches.getHead()), globals);
					else	result = matches.flatmap(new GenericInternalFunction(this, 6, new object[]{ globals }));
				break;
			}
			// Fallback taken when the chosen rule produced no match.
			if(Object.ReferenceEquals(matches, KStream.theEmptyStream))
				if(Object.ReferenceEquals(exp, CommonSymbols.CallXOperator))
					result = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					result = exp;
				else	throw new OutOfTheLanguageException(exp);
			return result;
		}
		/// <summary>
		/// Matcher handed to MatchSchArgs for rule 1. It accepts a BlockNode term whose elements
		/// split into MethodBlock0, a comment whose single argument passes the FalseTermPattern
		/// check (Str2), MethodBlock1, a comment passing the EmptyTermPattern check (Str3), and
		/// MethodBlock2. MethodBlock2 is the remaining elements, none of which may be a comment
		/// passing the Str4 check. Its labels 0 to 7 belong to its own call method, not the
		/// enclosing class.
		/// </summary>
		[Serializable()]
		public class ListPatternMatcher : SchMatcherFunc
		{
			/// <summary>
			/// The methods below receive env as a parameter, which shadows this field.
			/// </summary>
			private Environment env=null;
			public ListPatternMatcher(Environment e)
			{
				env=e;
			}
			/// <summary>
			/// Only a BlockNode term is searched; any other term gives the empty stream.
			/// </summary>
			public Flowable MatchBlock(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.BlockNode)) != null)
					return MatchBlockRest(((Compound)exp).cdr, cframe, env, globals);
				else		return KStream.theEmptyStream;
			}
			public Flowable MatchBlockRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				return MatchBlockSegment(exp, exp, cframe, env, globals);
			}
			/// <summary>
			/// MethodBlock0 segment search over the block elements; later splits resume through
			/// label 7.
			/// </summary>
			public Flowable MatchBlockSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
			{
		    Frame outerframe=cframe;
		    Flowable result=null;
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.MethodBlock0, seg));
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;exp=exp.cdr, seg.setEnd(exp))
		if((result=MatchBlockNext(exp, cframe, env, globals)) != KStream.theEmptyStream)
		return result.interleave(new GenericPromise(this,7,new object[]{exp, iseg, outerframe, env, globals}));
		    return MatchBlockNext(exp, cframe, env, globals);
			}
			/// <summary>
			/// Matches the element at the split as the first comment, then continues through label
			/// 6 with the elements after it.
			/// </summary>
			public Flowable MatchBlockNext(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil) == false)
				{
		    Flowable result=MatchFirstComment(exp.car, cframe, env, globals);
		    return result.flatmap(new GenericInternalFunction(this,6, new object[]{exp.cdr,env,globals}));
				}
		    else
		    {
		return KStream.theEmptyStream;
		    }
			}
			public Flowable MatchMethodBlockRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				return MatchMethodBlockSegment(exp, exp, cframe, env, globals);
			}
			/// <summary>
			/// MethodBlock1 search between the two comments; later splits resume through label 5.
			/// </summary>
			public Flowable MatchMethodBlockSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
			{
		    Frame outerframe=cframe;
		    Flowable result=null;
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.MethodBlock1, seg));
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;exp=exp.cdr, seg.setEnd(exp))
		if((result=MatchMethodBlockNext(exp, cframe, env, globals)) != KStream.theEmptyStream)
		return result.interleave(new GenericPromise(this,5,new object[]{exp, iseg, outerframe, env, globals}));
		    return MatchMethodBlockNext(exp, cframe, env, globals);
			}
			/// <summary>
			/// Matches the second comment, then continues through label 4 with the elements after
			/// it.
			/// </summary>
			public Flowable MatchMethodBlockNext(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil) == false)
				{
		    Flowable result=MatchSecondComment(exp.car, cframe, env, globals);
		    return result.flatmap(new GenericInternalFunction(this,4, new object[]{exp.cdr,env,globals}));
				}
		    else
		    {
		return KStream.theEmptyStream;
		    }
			}
			public Flowable MatchCommentFreeRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				return MatchCommentFreeSegment(exp, exp, cframe, env, globals);
			}
			/// <summary>
			/// Binds MethodBlock2 to all remaining elements, and succeeds only if none of them is
			/// rejected by RejectComment. Example for (s t): s and t are each tested, exp reaches
			/// nil and EndSegment returns the frame. If t were a qualifying comment, the loop would
			/// stop at (t) and EndSegment would fail.
			/// </summary>
			public Flowable MatchCommentFreeSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
			{
		    Flowable result=null;
		    Frame outerframe=cframe;
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.MethodBlock2, seg));
		    // exp is advanced inside the body rather than in the header, because it must move only
		    // after an element passes; the header then records the new end on the segment.
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;seg.setEnd(exp))
		if((result=RejectComment(exp.car, outerframe, env, globals)) != KStream.theEmptyStream)
		{
		    exp=exp.cdr;
		    // A single frame lets the loop carry on in place with it. A multi-frame result hands
		    // each frame to label 3, which restarts this method at the next element with iseg
		    // still as the segment start.
		    if(result.isSingletonStream())
		        outerframe=(Frame)result.getHead();
		    else
		        return result.flatmap(new GenericInternalFunction(this,3,new object[]{exp, iseg, env, globals}));
		}
		else
		return EndSegment(exp, cframe, env, globals);
		    // Reached once every element has passed, so exp is nil and the frame holding
		    // MethodBlock2 is returned.
		    return EndSegment(exp, cframe, env, globals);
			}
			/// <summary>
			/// Negation: the given frame is returned unchanged when the element does not match
			/// MatchRepeatedComment, so Str4 bindings made during the test never reach the result.
			/// </summary>
			public Flowable RejectComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if(MatchRepeatedComment(exp, cframe, env, globals) != KStream.theEmptyStream)
		    return KStream.theEmptyStream;
		else		    return cframe;
			}
			/// <summary>
			/// Succeeds only when the list is used up.
			/// </summary>
			public Flowable EndSegment(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil))
		    return cframe;
		else		    return KStream.theEmptyStream;
			}
			public Flowable MatchRepeatedComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentBlockNode)) != null)
					return MatchRepeatedCommentRest(((Compound)exp).cdr, cframe, env, globals);
				else		return KStream.theEmptyStream;
			}
			/// <summary>
			/// Requires a comment with exactly one argument; that argument goes through
			/// BindRepeatedComment and then the Str4 guard.
			/// </summary>
			public Flowable MatchRepeatedCommentRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
					return ContinueRepeatedComment(BindRepeatedComment(exp.car, cframe, env, globals), env, globals);
				else		return KStream.theEmptyStream;
			}
			/// <summary>
			/// Guard step for the repeated-comment check, using label 2 for multi-valued results.
			/// </summary>
			public Flowable ContinueRepeatedComment(Flowable matchresult, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(matchresult, KStream.theEmptyStream))
					return KStream.theEmptyStream;
				else
				{
Flowable result=null;
result=RunRepeatedCommentCheck(env.adjoin((Frame)matchresult), globals);
if(Object.ReferenceEquals(result, KStream.theEmptyStream))
	result=KStream.theEmptyStream;
else if(result.isSingletonStream())	if(Object.ReferenceEquals(result, Globals.FALSE) == false)
		result=matchresult;
	else	    result=KStream.theEmptyStream;
else		result=result.flatmap(new GenericInternalFunction(this,2, new object[]{matchresult}));
			    return result;
				}
			}
			/// <summary>
			/// IsEqual applied to EmptyTermPattern and the Str4 value.
			/// </summary>
			public Flowable RunRepeatedCommentCheck(Environment env, Globals globals)
			{
				return env.lookupVariable(CommonSymbols.IsEqual).apply(PhpSymbolTable.EmptyTermPattern.crossCons(env.lookupVariable(CommonSymbols.Str4).crossCons(Compound.nil)), null, globals);
			}
			/// <summary>
			/// If the frame already binds Str4, the new argument must be equalp to the bound value,
			/// or the match fails here. Otherwise Str4 is bound to the argument. Example: with Str4
			/// bound to a, argument a goes on to the guard and argument b fails.
			/// </summary>
			public Flowable BindRepeatedComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
		    if(cframe.getValue(CommonSymbols.Str4) != null)
		{if(cframe.getBinding(CommonSymbols.Str4).firstValue().equalp(exp) == false)
		return KStream.theEmptyStream;}
		    else cframe=cframe.addBinding(new Binding(CommonSymbols.Str4, exp));
		    return cframe;
			}
			public Flowable MatchSecondComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentBlockNode)) != null)
					return MatchSecondCommentRest(((Compound)exp).cdr, cframe, env, globals);
				else		return KStream.theEmptyStream;
			}
			/// <summary>
			/// Exactly one argument is required, and it is bound to Str3 before the guard runs.
			/// </summary>
			public Flowable MatchSecondCommentRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
					return ContinueSecondComment(BindSecondComment(exp.car, cframe, env, globals), env, globals);
				else		return KStream.theEmptyStream;
			}
			/// <summary>
			/// Guard step for the second comment, using label 1 for multi-valued results.
			/// </summary>
			public Flowable ContinueSecondComment(Flowable matchresult, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(matchresult, KStream.theEmptyStream))
					return KStream.theEmptyStream;
				else
				{
Flowable result=null;
result=RunSecondCommentCheck(env.adjoin((Frame)matchresult), globals);
if(Object.ReferenceEquals(result, KStream.theEmptyStream))
	result=KStream.theEmptyStream;
else if(result.isSingletonStream())	if(Object.ReferenceEquals(result, Globals.FALSE) == false)
		result=matchresult;
	else	    result=KStream.theEmptyStream;
else		result=result.flatmap(new GenericInternalFunction(this,1, new object[]{matchresult}));
			    return result;
				}
			}
			/// <summary>
			/// IsEqual applied to EmptyTermPattern and the Str3 value.
			/// </summary>
			public Flowable RunSecondCommentCheck(Environment env, Globals globals)
			{
				return env.lookupVariable(CommonSymbols.IsEqual).apply(PhpSymbolTable.EmptyTermPattern.crossCons(env.lookupVariable(CommonSymbols.Str3).crossCons(Compound.nil)), null, globals);
			}
			public Flowable BindSecondComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
		    cframe=cframe.addBinding(new Binding(CommonSymbols.Str3, exp));
		    return cframe;
			}
			public Flowable MatchFirstComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentBlockNode)) != null)
					return MatchFirstCommentRest(((Compound)exp).cdr, cframe, env, globals);
				else		return KStream.theEmptyStream;
			}
			/// <summary>
			/// Exactly one argument is required, and it is bound to Str2 before the guard runs.
			/// </summary>
			public Flowable MatchFirstCommentRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
		return ContinueFirstComment(BindFirstComment(exp.car, cframe, env, globals), env, globals);
				else		return KStream.theEmptyStream;
			}
			/// <summary>
			/// Guard step for the first comment, using label 0 for multi-valued results.
			/// </summary>
			public Flowable ContinueFirstComment(Flowable matchresult, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(matchresult, KStream.theEmptyStream))
					return KStream.theEmptyStream;
				else
				{
Flowable result=null;
result=RunFirstCommentCheck(env.adjoin((Frame)matchresult), globals);
if(Object.ReferenceEquals(result, KStream.theEmptyStream))
	result=KStream.theEmptyStream;
else if(result.isSingletonStream())	if(Object.ReferenceEquals(result, Globals.FALSE) == false)
		result=matchresult;
	else	    result=KStream.theEmptyStream;
else		result=result.flatmap(new GenericInternalFunction(this,0, new object[]{matchresult}));
			    return result;
				}
			}
			/// <summary>
			/// Unlike the other comment checks, this one compares against FalseTermPattern.
			/// </summary>
			public Flowable RunFirstCommentCheck(Environment env, Globals globals)
			{
				return env.lookupVariable(CommonSymbols.IsEqual).apply(PhpSymbolTable.FalseTermPattern.crossCons(env.lookupVariable(CommonSymbols.Str2).crossCons(Compound.nil)), null, globals);
			}
			public Flowable BindFirstComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
		    cframe=cframe.addBinding(new Binding(CommonSymbols.Str2, exp));
		    return cframe;
			}
			/// <summary>
			/// Label dispatcher for this matcher. Labels 0 to 2 are the guard continuations for the
			/// first, second and repeated-comment checks. Label 3 resumes and label 4 starts the
			/// MethodBlock2 scan. Labels 5 and 7 resume segment searches, and label 6 starts the
			/// MethodBlock1 search.
			/// </summary>
			public override Flowable call(int label, object[] state, Sexp arg)
			{
				Flowable result = null;
				switch(label)
				{
case 0:
	if(Object.ReferenceEquals(arg, Globals.FALSE) == false) 
		result=(Flowable)state[0];
	else		return KStream.theEmptyStream;
	break;
case 1:
	if(Object.ReferenceEquals(arg, Globals.FALSE) == false) 
		result=(Flowable)state[0];
	else		return KStream.theEmptyStream;
	break;
case 2:
	if(Object.ReferenceEquals(arg, Globals.FALSE) == false) 
		result=(Flowable)state[0];
	else		return KStream.theEmptyStream;
	break;
// state holds the next list position, the segment start, env and globals; arg is the frame that
// passed RejectComment.
case 3:
	result=MatchCommentFreeSegment((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
	break;
case 4:
	result=MatchCommentFreeRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 5:
	result=MatchMethodBlockSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	break;
case 6:
	result=MatchMethodBlockRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 7:
	result=MatchBlockSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	break;
				}
				return result;
			}
			/// <summary>
			/// Entry point called through SchMatcherFunc: matches one term as the method body.
			/// </summary>
			public override Flowable match(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				return MatchBlock(exp, cframe, env, globals);
			}
		}
		/// <summary>
		/// Matcher for rule 0's method body. Its logic matches ListPatternMatcher step for step and
		/// label for label, with the methods renamed. The two classes share no code, so a change
		/// made to one is not seen by the other.
		/// </summary>
		[Serializable()]
		public class ExpressionMatchStep : SchMatcherFunc
		{
			/// <summary>
			/// The methods below receive env as a parameter, which shadows this field.
			/// </summary>
			private Environment env=null;
			public ExpressionMatchStep(Environment e)
			{
				env=e;
			}
			public Flowable ExpressionMatch(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.BlockNode)) != null)
					return ExpressionMatchBlockRest(((Compound)exp).cdr, cframe, env, globals);
				else		return KStream.theEmptyStream;
			}
			public Flowable ExpressionMatchBlockRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				return ExpressionMatchBlockSegment(exp, exp, cframe, env, globals);
			}
			/// <summary>
			/// MethodBlock0 search; later splits resume through label 7.
			/// </summary>
			public Flowable ExpressionMatchBlockSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
			{
		    Frame outerframe=cframe;
		    Flowable result=null;
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.MethodBlock0, seg));
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;exp=exp.cdr, seg.setEnd(exp))
		if((result=ExpressionMatchNext(exp, cframe, env, globals)) != KStream.theEmptyStream)
		return result.interleave(new GenericPromise(this,7,new object[]{exp, iseg, outerframe, env, globals}));
		    return ExpressionMatchNext(exp, cframe, env, globals);
			}
			/// <summary>
			/// Matches the first comment at the split, then continues through label 6.
			/// </summary>
			public Flowable ExpressionMatchNext(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil) == false)
				{
		    Flowable result=MatchFirstComment(exp.car, cframe, env, globals);
		    return result.flatmap(new GenericInternalFunction(this,6, new object[]{exp.cdr,env,globals}));
				}
		    else
		    {
		return KStream.theEmptyStream;
		    }
			}
			public Flowable ExpressionMatchRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				return ExpressionMatchAll(exp, exp, cframe, env, globals);
			}
			/// <summary>
			/// MethodBlock1 search; later splits resume through label 5.
			/// </summary>
			public Flowable ExpressionMatchAll(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
			{
		    Frame outerframe=cframe;
		    Flowable result=null;
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.MethodBlock1, seg));
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;exp=exp.cdr, seg.setEnd(exp))
		if((result=ExpressionMatchMethodNext(exp, cframe, env, globals)) != KStream.theEmptyStream)
		return result.interleave(new GenericPromise(this,5,new object[]{exp, iseg, outerframe, env, globals}));
		    return ExpressionMatchMethodNext(exp, cframe, env, globals);
			}
			/// <summary>
			/// Matches the second comment at the split, then continues through label 4.
			/// </summary>
			public Flowable ExpressionMatchMethodNext(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil) == false)
				{
		    Flowable result=MatchSecondComment(exp.car, cframe, env, globals);
		    return result.flatmap(new GenericInternalFunction(this,4, new object[]{exp.cdr,env,globals}));
				}
		    else
		    {
		return KStream.theEmptyStream;
		    }
			}
			public Flowable ExpressionMatchCommentFreeRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				return ExpressionMatchSegment(exp, exp, cframe, env, globals);
			}
			/// <summary>
			/// MethodBlock2 scan, the same as MatchCommentFreeSegment: every remaining element must
			/// pass RejectComment, and multi-frame results resume through label 3.
			/// </summary>
			public Flowable ExpressionMatchSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
			{
		    Flowable result=null;
		    Frame outerframe=cframe;
		    SegmentAtom seg=new SegmentAtom(iseg, exp);
		    cframe=cframe.addBinding(new Binding(CommonSymbols.MethodBlock2, seg));
		    for(;Object.ReferenceEquals(exp, Compound.nil) == false;seg.setEnd(exp))
		if((result=RejectComment(exp.car, outerframe, env, globals)) != KStream.theEmptyStream)
		{
		    exp=exp.cdr;
		    if(result.isSingletonStream())
		        outerframe=(Frame)result.getHead();
		    else
		        return result.flatmap(new GenericInternalFunction(this,3,new object[]{exp, iseg, env, globals}));
		}
		else
		return EndSegment(exp, cframe, env, globals);
		    return EndSegment(exp, cframe, env, globals);
			}
			/// <summary>
			/// Negated repeated-comment check that returns the input frame unchanged when the
			/// element is not a qualifying comment.
			/// </summary>
			public Flowable RejectComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if(MatchRepeatedComment(exp, cframe, env, globals) != KStream.theEmptyStream)
		    return KStream.theEmptyStream;
		else		    return cframe;
			}
			/// <summary>
			/// Succeeds only when no elements remain.
			/// </summary>
			public Flowable EndSegment(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil))
		    return cframe;
		else		    return KStream.theEmptyStream;
			}
			public Flowable MatchRepeatedComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentBlockNode)) != null)
					return MatchRepeatedCommentRest(((Compound)exp).cdr, cframe, env, globals);
				else		return KStream.theEmptyStream;
			}
			public Flowable MatchRepeatedCommentRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
					return ContinueRepeatedComment(BindRepeatedComment(exp.car, cframe, env, globals), env, globals);
				else		return KStream.theEmptyStream;
			}
			public Flowable ContinueRepeatedComment(Flowable matchresult, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(matchresult, KStream.theEmptyStream))
					return KStream.theEmptyStream;
				else
				{
Flowable result=null;
result=RunRepeatedCommentCheck(env.adjoin((Frame)matchresult), globals);
if(Object.ReferenceEquals(result, KStream.theEmptyStream))
	result=KStream.theEmptyStream;
else if(result.isSingletonStream())	if(Object.ReferenceEquals(result, Globals.FALSE) == false)
		result=matchresult;
	else	    result=KStream.theEmptyStream;
else		result=result.flatmap(new GenericInternalFunction(this,2, new object[]{matchresult}));
			    return result;
				}
			}
			public Flowable RunRepeatedCommentCheck(Environment env, Globals globals)
			{
				return env.lookupVariable(CommonSymbols.IsEqual).apply(PhpSymbolTable.EmptyTermPattern.crossCons(env.lookupVariable(CommonSymbols.Str4).crossCons(Compound.nil)), null, globals);
			}
			/// <summary>
			/// Same Str4 rule as in ListPatternMatcher: an existing binding must be equalp to the
			/// new argument, otherwise Str4 is bound fresh.
			/// </summary>
			public Flowable BindRepeatedComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
		    if(cframe.getValue(CommonSymbols.Str4) != null)
		{if(cframe.getBinding(CommonSymbols.Str4).firstValue().equalp(exp) == false)
		return KStream.theEmptyStream;}
		    else cframe=cframe.addBinding(new Binding(CommonSymbols.Str4, exp));
		    return cframe;
			}
			public Flowable MatchSecondComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentBlockNode)) != null)
					return MatchSecondCommentRest(((Compound)exp).cdr, cframe, env, globals);
				else		return KStream.theEmptyStream;
			}
			public Flowable MatchSecondCommentRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
					return ContinueSecondComment(BindSecondComment(exp.car, cframe, env, globals), env, globals);
				else		return KStream.theEmptyStream;
			}
			public Flowable ContinueSecondComment(Flowable matchresult, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(matchresult, KStream.theEmptyStream))
					return KStream.theEmptyStream;
				else
				{
Flowable result=null;
result=RunSecondCommentCheck(env.adjoin((Frame)matchresult), globals);
if(Object.ReferenceEquals(result, KStream.theEmptyStream))
	result=KStream.theEmptyStream;
else if(result.isSingletonStream())	if(Object.ReferenceEquals(result, Globals.FALSE) == false)
		result=matchresult;
	else	    result=KStream.theEmptyStream;
else		result=result.flatmap(new GenericInternalFunction(this,1, new object[]{matchresult}));
			    return result;
				}
			}
			public Flowable RunSecondCommentCheck(Environment env, Globals globals)
			{
				return env.lookupVariable(CommonSymbols.IsEqual).apply(PhpSymbolTable.EmptyTermPattern.crossCons(env.lookupVariable(CommonSymbols.Str3).crossCons(Compound.nil)), null, globals);
			}
			public Flowable BindSecondComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
		    cframe=cframe.addBinding(new Binding(CommonSymbols.Str3, exp));
		    return cframe;
			}
			public Flowable MatchFirstComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if((exp=WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentBlockNode)) != null)
					return MatchFirstCommentRest(((Compound)exp).cdr, cframe, env, globals);
				else		return KStream.theEmptyStream;
			}
			public Flowable MatchFirstCommentRest(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
		return ContinueFirstComment(BindFirstComment(exp.car, cframe, env, globals), env, globals);
				else		return KStream.theEmptyStream;
			}
			public Flowable ContinueFirstComment(Flowable matchresult, Environment env, Globals globals)
			{
				if(Object.ReferenceEquals(matchresult, KStream.theEmptyStream))
					return KStream.theEmptyStream;
				else
				{
Flowable result=null;
result=RunFirstCommentCheck(env.adjoin((Frame)matchresult), globals);
if(Object.ReferenceEquals(result, KStream.theEmptyStream))
	result=KStream.theEmptyStream;
else if(result.isSingletonStream())	if(Object.ReferenceEquals(result, Globals.FALSE) == false)
		result=matchresult;
	else	    result=KStream.theEmptyStream;
else		result=result.flatmap(new GenericInternalFunction(this,0, new object[]{matchresult}));
			    return result;
				}
			}
			/// <summary>
			/// Compares against FalseTermPattern, like the first-comment check in
			/// ListPatternMatcher.
			/// </summary>
			public Flowable RunFirstCommentCheck(Environment env, Globals globals)
			{
				return env.lookupVariable(CommonSymbols.IsEqual).apply(PhpSymbolTable.FalseTermPattern.crossCons(env.lookupVariable(CommonSymbols.Str2).crossCons(Compound.nil)), null, globals);
			}
			public Flowable BindFirstComment(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
		    cframe=cframe.addBinding(new Binding(CommonSymbols.Str2, exp));
		    return cframe;
			}
			/// <summary>
			/// Dispatcher with the same label meanings as ListPatternMatcher.call.
			/// </summary>
			public override Flowable call(int label, object[] state, Sexp arg)
			{
				Flowable result = null;
				switch(label)
				{
case 0:
	if(Object.ReferenceEquals(arg, Globals.FALSE) == false) 
		result=(Flowable)state[0];
	else		return KStream.theEmptyStream;
	break;
case 1:
	if(Object.ReferenceEquals(arg, Globals.FALSE) == false) 
		result=(Flowable)state[0];
	else		return KStream.theEmptyStream;
	break;
case 2:
	if(Object.ReferenceEquals(arg, Globals.FALSE) == false) 
		result=(Flowable)state[0];
	else		return KStream.theEmptyStream;
	break;
case 3:
	result=ExpressionMatchSegment((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
	break;
case 4:
	result=ExpressionMatchCommentFreeRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 5:
	result=ExpressionMatchAll(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	break;
case 6:
	result=ExpressionMatchRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
	break;
case 7:
	result=ExpressionMatchBlockSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	break;
				}
				return result;
			}
			/// <summary>
			/// Entry point called through SchMatcherFunc: matches one term as the method body.
			/// </summary>
			public override Flowable match(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				return ExpressionMatch(exp, cframe, env, globals);
			}
		}
	}
}
