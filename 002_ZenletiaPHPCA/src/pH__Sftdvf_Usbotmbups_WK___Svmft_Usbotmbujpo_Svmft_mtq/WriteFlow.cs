/*
 * Implements four name-handling closures, chosen by the closure id given to the constructor.
 * Closure 0 decides whether a name gets a suffix. Closure 1 searches for a free numbered variant
 * of a name in the symbol table. Closure 2 reads a prefixed symbol-table entry. Closure 3 splits a
 * string into a prefix and trailing digits and retries with the next number. apply matches the
 * arguments into a frame, extends the captured environment with it and runs the body. Lazy stream
 * steps carry integer labels that the runtime hands back to ifmethod for two-way branches and to
 * call for continuations, so the labels are what connect the methods.
 */
using sys = global::System;
using sy = global::System;
using sycg = global::System.CodeDom.Compiler;
using syrt = global::System.Runtime;
using sycgs = global::System.Collections.Generic;
using exs = global::Zenletia.Kablok.Runtime.exceptions;
using evs = global::Zenletia.Kablok.Runtime.evaluator;
using evses = global::Zenletia.Kablok.Runtime.evaluator.environments;
using evsst = global::Zenletia.Kablok.Runtime.evaluator.streams;
using mtc = global::Zenletia.Kablok.Runtime.matcher;
using pts = global::Zenletia.Kablok.Runtime.parser.sexpressions;
using pta = global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using ptc = global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using utl = global::Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
	/// <summary>
	/// Marked serializable; closureid is the only field declared here, and the environment that
	/// bodies extend is held by the base class.
	/// </summary>
	[sys::SerializableAttribute()]
	public class WriteFlow : pta::ClosureAtom
	{
		/// <summary>
		/// Branch bodies for conditionals: each ifinternalfunction in this class holds a pair of
		/// labels and calls back here with one of them once its condition is known. In every pair
		/// the first label is the branch for TRUE, as case 2353 shows by feeding the constant TRUE
		/// into (2348, 2347). Every case reads its inputs, such as CompleteName, Index, Context,
		/// TmpName, NewName, Name and TypeName, from env, so it depends on the bindings made by
		/// apply and by ResolveConflicts.
		/// </summary>
		public override evsst::Flowable ifmethod(int label, evses::Environment env, evs::Globals globals)
		{
			evsst::Flowable result = null;
			// A label not listed below falls through and returns null.
			switch (label)
			{
				// The candidate was found (Tmp not null), so retry through ResolveNewConflicts2
				// with the same CompleteName and Context and Index plus one; for example, Index 1
				// becomes 2, so the next candidate is CompleteName followed by 2.
				case 2361:
					result = env.lookupVariable(RuleSymbols.ResolveNewConflicts2).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(env.lookupVariable(RuleSymbols.PlusSymbol).apply(env.lookupVariable(RuleSymbols.Index).crossCons(((pts::Sexp)AtomTable.OneInteger).crossCons(ptc::Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.Context).crossCons(ptc::Compound.nil))), null, globals);
					break;
				// Nothing was found under NewName, so it is free; the result is the part
				// GetRightSide takes from NewName.
				case 2362:
					result = env.lookupVariable(RuleSymbols.GetRightSide).apply(env.lookupVariable(RuleSymbols.NewName).crossCons(ptc::Compound.nil), null, globals);
					break;
				// Context is not MethodName: test it against TypeName and then ConstructorName
				// through labels 2 and 1. If either test succeeds, the candidate is looked up as a
				// class (2356); otherwise it is looked up as a variable (2355).
				case 2359:
					result = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Context).crossCons(env.lookupVariable(RuleSymbols.TypeName).crossCons(ptc::Compound.nil)), null, globals).flatmap(new utl::GenericInternalFunction(this, 2, env, globals)).flatmap(new utl::ifinternalfunction(2356, 2355, this, env, globals));
					break;
				// Context is MethodName: an empty TmpName looks NewName up as a free function
				// (2358); otherwise Name is looked up as a method inside class TmpName (2357).
				case 2360:
					result = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.TmpName).crossCons(((pts::Sexp)AtomTable.EmptyString).crossCons(ptc::Compound.nil)), null, globals).flatmap(new utl::ifinternalfunction(2358, 2357, this, env, globals));
					break;
				case 2357:
					result = mtc::MUtils.the_sexecuting(RuleSymbols.GetMethodInClass, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.TmpName).crossCons(env.lookupVariable(RuleSymbols.Name).crossCons(ptc::Compound.nil)), null, globals);
					break;
				case 2358:
					result = mtc::MUtils.the_sexecuting(RuleSymbols.GetFunction, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.NewName).crossCons(ptc::Compound.nil), null, globals);
					break;
				// Variable lookup: the test of TmpName against the empty string is turned into
				// FALSE when they are equal (2352) and TRUE otherwise (2351). So a non-empty
				// TmpName goes to the class check in 2354 and an empty one goes to 2353.
				case 2355:
					result = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.TmpName).crossCons(((pts::Sexp)AtomTable.EmptyString).crossCons(ptc::Compound.nil)), null, globals).flatmap(new utl::ifinternalfunction(2352, 2351, this, env, globals)).flatmap(new utl::ifinternalfunction(2354, 2353, this, env, globals));
					break;
				case 2356:
					result = mtc::MUtils.the_sexecuting(RuleSymbols.GetClass, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.NewName).crossCons(ptc::Compound.nil), null, globals);
					break;
				case 2353:
					// Reached only with an empty TmpName; the constant TRUE selects 2348, a global
					// entry lookup.
					result = ((pts::Sexp)evs::Globals.TRUE).flatmap(new utl::ifinternalfunction(2348, 2347, this, env, globals));
					break;
				case 2354:
					// TmpName is non-empty. If no class of that name exists, fall back to
					// LookupGlobal (2350); otherwise look up Name as a variable inside that class
					// (2349).
					result = env.lookupVariable(RuleSymbols.NullCheck).apply(mtc::MUtils.the_sexecuting(RuleSymbols.GetClass, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.TmpName).crossCons(ptc::Compound.nil), null, globals).crossCons(ptc::Compound.nil), null, globals).flatmap(new utl::ifinternalfunction(2350, 2349, this, env, globals));
					break;
				case 2351:
					result = evs::Globals.TRUE;
					break;
				case 2352:
					result = evs::Globals.FALSE;
					break;
				case 2349:
					result = mtc::MUtils.the_sexecuting(RuleSymbols.GetVarInClass, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.TmpName).crossCons(env.lookupVariable(RuleSymbols.Name).crossCons(ptc::Compound.nil)), null, globals);
					break;
				case 2350:
					result = LookupGlobal(env, globals);
					break;
				case 2347:
					result = evs::Globals.FALSE;
					break;
				case 2348:
					// Reads the entry keyed by GlobalPrefix followed by NewName, joined with
					// StringAppend.
					result = mtc::MUtils.the_sexecuting(RuleSymbols.Get, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(((pts::Sexp)AtomTable.GlobalPrefix).crossCons(env.lookupVariable(RuleSymbols.NewName).crossCons(ptc::Compound.nil)), null, globals).crossCons(ptc::Compound.nil), null, globals);
					break;
				case 2345:
					// Final branch of RenameIfTaken when no rename is needed: Name is returned
					// unchanged.
					result = env.lookupVariable(RuleSymbols.Name);
					break;
				case 2346:
					// Rename needed: Name followed by RenamedSuffix.
					result = env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.Name).crossCons(((pts::Sexp)AtomTable.RenamedSuffix).crossCons(ptc::Compound.nil)), null, globals);
					break;
				case 2343:
					result = evs::Globals.FALSE;
					break;
				case 2344:
					// A class named Name exists. The key is built from the lower-cased Name paired
					// with TypeName and looked up in RenamingTable. A missing entry becomes FALSE
					// (2338) and then stays FALSE (2339); a present entry goes on to the
					// comparison in 2340.
					result = env.lookupVariable(RuleSymbols.NullCheck).apply(env.lookupVariable(RuleSymbols.GetHash).apply(env.lookupVariable(RuleSymbols.Epair).apply(env.lookupVariable(RuleSymbols.StringDowncase).apply(env.lookupVariable(RuleSymbols.Name).crossCons(ptc::Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.TypeName).crossCons(ptc::Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.RenamingTable).crossCons(ptc::Compound.nil)), null, globals).crossCons(ptc::Compound.nil), null, globals).flatmap(new utl::ifinternalfunction(2338, 2337, this, env, globals)).flatmap(new utl::ifinternalfunction(2340, 2339, this, env, globals));
					break;
				case 2341:
					result = evs::Globals.TRUE;
					break;
				case 2342:
					result = evs::Globals.FALSE;
					break;
				case 2339:
					result = evs::Globals.FALSE;
					break;
				case 2340:
					// TRUE only when the stored entry equals Name under StringEqualCheck; for
					// example, Name Foo with a stored entry Foo leads RenameIfTaken to append
					// RenamedSuffix.
					result = env.lookupVariable(RuleSymbols.StringEqualCheck).apply(env.lookupVariable(RuleSymbols.GetHash).apply(env.lookupVariable(RuleSymbols.Epair).apply(env.lookupVariable(RuleSymbols.StringDowncase).apply(env.lookupVariable(RuleSymbols.Name).crossCons(ptc::Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.TypeName).crossCons(ptc::Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.RenamingTable).crossCons(ptc::Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.Name).crossCons(ptc::Compound.nil)), null, globals);
					break;
				case 2337:
					result = evs::Globals.TRUE;
					break;
				case 2338:
					result = evs::Globals.FALSE;
					break;
			}
			return result;
		}
		/// <summary>
		/// Argument matcher for closure 3. The first argument must be a string whose characters
		/// split into a prefix S1 and a trailing run of digits, Digits. Each resulting frame is
		/// handed by label 24 to MatchContextArg together with the remaining arguments. An empty
		/// argument list matches nothing.
		/// </summary>
		public evsst::Flowable MatchIncrementArgs(ptc::Compound exp, evses::Environment env, evs::Globals globals)
		{
			if (exp != ptc::Compound.nil) 
				return this.MatchNameString(exp.car, evses::PairFrame.nil, env, globals).flatmap(new utl::GenericInternalFunction(this, 24, exp.cdr, env, globals));
			else 
				return evsst::KStream.theEmptyStream;
		}
		/// <summary>
		/// Needs exactly two arguments after the name. The first of them is skipped with no binding
		/// and the second is bound to Context, so a full call has three arguments. The extended
		/// frame is returned directly as the one-element result.
		/// </summary>
		public evsst::Flowable MatchContextArg(ptc::Compound exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (exp.Length() == 2) 
			{
				exp = exp.cdr;
				cframe = cframe.addBinding(new evses::Binding(RuleSymbols.Context, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else 
				return evsst::KStream.theEmptyStream;
		}
		/// <summary>
		/// Only a StringAtom is accepted, and its characters are matched as a list; any other value
		/// gives the empty stream.
		/// </summary>
		public evsst::Flowable MatchNameString(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (exp is pta::StringAtom) 
				return MatchNameChars(((pta::StringAtom)exp).toCharList(), cframe, env, globals);
			else 
				return evsst::KStream.theEmptyStream;
		}
		/// <summary>
		/// Starts the prefix scan with the whole list as both the segment start and the current
		/// position, so S1 begins empty.
		/// </summary>
		public evsst::Flowable MatchNameChars(ptc::Compound exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			return MatchPrefixSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Enumerates the split points where the rest of the list is one digit followed only by
		/// digits. S1 spans from iseg to the current position and is widened by setEnd after each
		/// failed position. At the first position that matches, the result returns at once,
		/// interleaved with promise 23, which restarts the scan one character later, so later split
		/// points are produced lazily. Example: the characters of ab12 give S1=ab, Digits=12 first,
		/// then S1=ab1, Digits=2.
		/// </summary>
		public evsst::Flowable MatchPrefixSegment(ptc::Compound exp, ptc::Compound iseg, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			evses::Frame rFrame = cframe;
			evsst::Flowable currentResult = null;
			// The frame binds the SegmentAtom object itself, so the setEnd calls below change what
			// S1 covers in cframe.
			pta::SegmentAtom segmentAtom = new pta::SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new evses::Binding(RuleSymbols.S1, segmentAtom));
			for (; exp != ptc::Compound.nil; )
			{
				if ((currentResult = MatchFirstDigit(exp, cframe, env, globals)) != evsst::KStream.theEmptyStream) 
				{
					// rFrame, the frame from before S1 was bound, goes into the promise so the
					// restarted scan binds its own S1 rather than adding to this one.
					return currentResult.interleave(new utl::GenericPromise(this, 23, exp, iseg, rFrame, env, globals));
				}
				else 
				{
					exp = exp.cdr;
					segmentAtom.setEnd(exp);
				}
			}
			// The loop only ends at the end of the list, where MatchFirstDigit returns the empty
			// stream, so a string without a trailing digit matches nothing.
			return MatchFirstDigit(exp, cframe, env, globals);
		}
		/// <summary>
		/// Needs a digit at the current position, then continues through label 22 into
		/// MatchDigitSegment, with the segment starting at that same digit so Digits includes it.
		/// </summary>
		public evsst::Flowable MatchFirstDigit(ptc::Compound exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (exp != ptc::Compound.nil) 
				return MatchFirstDigitElement(exp.car, cframe, env, globals).flatmap(new utl::GenericInternalFunction(this, 22, exp.cdr, exp, env, globals));
			else 
				return evsst::KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds Digits to the segment from iseg to the current position and consumes characters
		/// while each one is a digit. It succeeds only when the list ends, returning cframe with
		/// the Digits binding; a non-digit makes MatchEndOfChars fail. Digit tests run on rFrame,
		/// which lacks the Digits binding. If a test yields more than a single frame, the rest of
		/// the scan continues per frame through label 21, which rebuilds Digits from iseg.
		/// </summary>
		public evsst::Flowable MatchDigitSegment(ptc::Compound exp, ptc::Compound iseg, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			evses::Frame rFrame = cframe;
			evsst::Flowable currentResult = null;
			pta::SegmentAtom segmentAtom = new pta::SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new evses::Binding(RuleSymbols.Digits, segmentAtom));
			// The loop step moves the segment end to the advanced position, so at the end of the
			// list Digits runs from iseg to the end.
			for (; exp != ptc::Compound.nil; segmentAtom.setEnd(exp))
			{
				if ((currentResult = MatchDigitSegmentElement(exp.car, rFrame, env, globals)) != evsst::KStream.theEmptyStream) 
				{
					exp = exp.cdr;
					if (currentResult.isSingletonStream()) 
						rFrame = ((evses::Frame)currentResult.getHead());
					else 
						return currentResult.flatmap(new utl::GenericInternalFunction(this, 21, exp, iseg, env, globals));
				}
				else 
					return MatchEndOfChars(exp, cframe, env, globals);
			}
			return MatchEndOfChars(exp, cframe, env, globals);
		}
		/// <summary>
		/// Test for each character inside the Digits run, through the MatchSegment digit chain.
		/// </summary>
		public evsst::Flowable MatchDigitSegmentElement(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			return MatchSegmentDigit(exp, cframe, env, globals);
		}
		/// <summary>
		/// Test for the first digit, through the separate MatchDigit chain.
		/// </summary>
		public evsst::Flowable MatchFirstDigitElement(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			return MatchDigit(exp, cframe, env, globals);
		}
		/// <summary>
		/// Succeeds, with the frame unchanged, only at the end of the character list.
		/// </summary>
		public evsst::Flowable MatchEndOfChars(ptc::Compound exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (exp == ptc::Compound.nil) 
				return cframe;
			else 
				return evsst::KStream.theEmptyStream;
		}
		/// <summary>
		/// Tests ZeroChar now and adds the other digits lazily: promise 20 tests OneChar and
		/// interleaves promise 19, and so on down to label 12 for NineChar.
		/// </summary>
		public evsst::Flowable MatchSegmentDigit(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			evses::Frame rFrame = cframe;
			evsst::Flowable currentResult = null;
			currentResult = MatchSegmentZero(exp, cframe, env, globals);
			return currentResult.interleave(new utl::GenericPromise(this, 20, exp, rFrame, env, globals));
		}
		/// <summary>
		/// Each MatchSegment digit method returns cframe unchanged when exp is equalp to its
		/// AtomTable character, and the empty stream otherwise.
		/// </summary>
		public evsst::Flowable MatchSegmentNine(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.NineChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchSegmentEight(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.EightChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchSegmentSeven(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.SevenChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchSegmentSix(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.SixChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchSegmentFive(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.FiveChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchSegmentFour(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.FourChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchSegmentThree(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.ThreeChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchSegmentTwo(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.TwoChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchSegmentOne(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.OneChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchSegmentZero(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.ZeroChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		/// <summary>
		/// Same scheme as MatchSegmentDigit for the first digit: ZeroChar now, then labels 11 down
		/// to 3 for OneChar through NineChar.
		/// </summary>
		public evsst::Flowable MatchDigit(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			evses::Frame rFrame = cframe;
			evsst::Flowable currentResult = null;
			currentResult = MatchZero(exp, cframe, env, globals);
			return currentResult.interleave(new utl::GenericPromise(this, 11, exp, rFrame, env, globals));
		}
		/// <summary>
		/// Each Match digit method returns cframe unchanged when exp is equalp to its AtomTable
		/// character, and the empty stream otherwise.
		/// </summary>
		public evsst::Flowable MatchNine(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.NineChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchEight(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.EightChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchSeven(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.SevenChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchSix(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.SixChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchFive(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.FiveChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchFour(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.FourChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchThree(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.ThreeChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchTwo(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.TwoChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchOne(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.OneChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		public evsst::Flowable MatchZero(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			if (!exp.equalp(AtomTable.ZeroChar)) 
				return evsst::KStream.theEmptyStream;
			else 
				return cframe;
		}
		/// <summary>
		/// Body of closure 3: calls ResolveNewConflicts2 with S1 as a string, the number read from
		/// Digits plus one, and Context. Both segments become strings through StringSymbol after
		/// crossAppend onto nil. Example: name x12 gives the first frame S1=x, Digits=12, so the
		/// call receives x, 13 and Context.
		/// </summary>
		public evsst::Flowable IncrementSuffix(evses::Environment env, evs::Globals globals)
		{
			return env.lookupVariable(RuleSymbols.ResolveNewConflicts2).apply(env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.S1).crossAppend(ptc::Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.PlusSymbol).apply(env.lookupVariable(RuleSymbols.StringToNumber).apply(env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.Digits).crossAppend(ptc::Compound.nil), null, globals).crossCons(ptc::Compound.nil), null, globals).crossCons(((pts::Sexp)AtomTable.OneInteger).crossCons(ptc::Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.Context).crossCons(ptc::Compound.nil))), null, globals);
		}
		/// <summary>
		/// Closure 1 takes exactly three arguments, bound in order to CompleteName, Index and
		/// Context; any other count gives the empty stream.
		/// </summary>
		public evsst::Flowable MatchResolveArgs(ptc::Compound exp, evses::Environment env, evs::Globals globals)
		{
			evses::Frame rFrame = evses::PairFrame.nil;
			if (exp.Length() == 3) 
			{
				rFrame = rFrame.addBinding(new evses::Binding(RuleSymbols.CompleteName, exp.car));
				exp = exp.cdr;
				rFrame = rFrame.addBinding(new evses::Binding(RuleSymbols.Index, exp.car));
				exp = exp.cdr;
				rFrame = rFrame.addBinding(new evses::Binding(RuleSymbols.Context, exp.car));
				exp = exp.cdr;
				return rFrame;
			}
			else 
				return evsst::KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of closure 1. The definitions must run in this order because each one reads the one
		/// before it. TmpName is the left side of CompleteName, NewName is CompleteName followed by
		/// Index as text, Name is the right side of NewName, and Tmp is the lookup result for the
		/// candidate, whose kind depends on Context (ifmethod 2359 and 2360). Each value is forced
		/// with forceAllSolutions before the next step reads it. Example: CompleteName c with Index
		/// 1 tries c1, then c2 if c1 is found.
		/// </summary>
		public evsst::Flowable ResolveConflicts(evses::Environment env, evs::Globals globals)
		{
			((pts::Sexp)(env.defineVariable(RuleSymbols.TmpName, env.lookupVariable(RuleSymbols.GetLeftSide).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(ptc::Compound.nil), null, globals)))).forceAllSolutions();
			((pts::Sexp)(env.defineVariable(RuleSymbols.NewName, env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(env.lookupVariable(RuleSymbols.NumberToString).apply(env.lookupVariable(RuleSymbols.Index).crossCons(ptc::Compound.nil), null, globals).crossCons(ptc::Compound.nil)), null, globals)))).forceAllSolutions();
			((pts::Sexp)(env.defineVariable(RuleSymbols.Name, env.lookupVariable(RuleSymbols.GetRightSide).apply(env.lookupVariable(RuleSymbols.NewName).crossCons(ptc::Compound.nil), null, globals)))).forceAllSolutions();
			((pts::Sexp)(env.defineVariable(RuleSymbols.Tmp, env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Context).crossCons(env.lookupVariable(RuleSymbols.MethodName).crossCons(ptc::Compound.nil)), null, globals).flatmap(new utl::ifinternalfunction(2360, 2359, this, env, globals))))).forceAllSolutions();
			// A null Tmp means the candidate is free and 2362 returns its right side; anything
			// else leads 2361 to try the next index.
			return env.lookupVariable(RuleSymbols.NullCheck).apply(env.lookupVariable(RuleSymbols.Tmp).crossCons(ptc::Compound.nil), null, globals).flatmap(new utl::ifinternalfunction(2362, 2361, this, env, globals));
		}
		/// <summary>
		/// Continuation for the test of Context against TypeName (label 2). A symbolic condition
		/// that is not reducible to a constant throws. FALSE leads to a second test of Context
		/// against ConstructorName, passed on through label 1. Any other value is returned as it
		/// is, so a TypeName match counts as true.
		/// </summary>
		public evsst::Flowable CheckTypeOrConstructor(pts::Sexp arg, evses::Environment env, evs::Globals globals)
		{
			if (arg.symbolicP()) 
				throw new exs::UnknownErrorException("Condition not reducible to constant");
			if (arg == evs::Globals.FALSE) 
				return env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Context).crossCons(env.lookupVariable(RuleSymbols.ConstructorName).crossCons(ptc::Compound.nil)), null, globals).flatmap(new utl::GenericInternalFunction(this, 1, env, globals));
			else 
				return arg;
		}
		/// <summary>
		/// Continuation for the ConstructorName test (label 1): throws on a symbolic condition and
		/// otherwise returns the value it received.
		/// </summary>
		public evsst::Flowable CheckConstructor(pts::Sexp arg, evses::Environment env, evs::Globals globals)
		{
			if (arg.symbolicP()) 
				throw new exs::UnknownErrorException("Condition not reducible to constant");
			if (arg == evs::Globals.FALSE) 
				return evs::Globals.FALSE;
			else 
				return arg;
		}
		/// <summary>
		/// An exception whose type is not the quoted NotFound symbol is rethrown unchanged. For
		/// NotFound, a new closure 2 over the same environment is combined with the caught
		/// exception through KCatchInternalFunction, so the failed lookup is handed to GetField.
		/// </summary>
		public evsst::Flowable HandleNotFound(exs::UserThrownKablokException c, evses::Environment env, evs::Globals globals)
		{
			if (MatchNotFound(c.type, evses::PairFrame.nil, env, globals) == evsst::KStream.theEmptyStream) 
				throw c;
			return new WriteFlow(2, env, globals)
			.flatmap(new utl::KCatchInternalFunction(c, globals));
		}
		/// <summary>
		/// Closure 2 takes exactly one argument, bound to SymbolE.
		/// </summary>
		public evsst::Flowable MatchFieldArgs(ptc::Compound exp, evses::Environment env, evs::Globals globals)
		{
			evses::Frame rFrame = evses::PairFrame.nil;
			if (exp != ptc::Compound.nil && exp.cdr == ptc::Compound.nil) 
			{
				rFrame = rFrame.addBinding(new evses::Binding(RuleSymbols.SymbolE, exp.car));
				return rFrame;
			}
			else 
				return evsst::KStream.theEmptyStream;
		}
		/// <summary>
		/// Reads the entry keyed by FieldPrefix followed by NewName. NewName is read from the
		/// environment; on the HandleNotFound path that is the one where ResolveConflicts defined
		/// it, not the SymbolE argument.
		/// </summary>
		public evsst::Flowable GetField(evses::Environment env, evs::Globals globals)
		{
			return mtc::MUtils.the_sexecuting(RuleSymbols.Get, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(((pts::Sexp)AtomTable.FieldPrefix).crossCons(env.lookupVariable(RuleSymbols.NewName).crossCons(ptc::Compound.nil)), null, globals).crossCons(ptc::Compound.nil), null, globals);
		}
		/// <summary>
		/// Walks a lookup result so that exceptions raised while its tail is produced are handled
		/// too. An empty or single-element stream is returned as it is. Otherwise the head is
		/// emitted and interleaved with promise 0, which takes the tail inside a try block, sends
		/// exceptions to HandleNotFound and comes back here.
		/// </summary>
		public evsst::Flowable ContinueLookup(evsst::Flowable result, evses::Environment env, evs::Globals globals)
		{
			if (result == evsst::KStream.theEmptyStream || result.isSingletonStream()) 
				return result;
			else 
				return result.getHead().interleave(new utl::GenericPromise(this, 0, result, env, globals));
		}
		/// <summary>
		/// Looks up GlobalPrefix, TmpName and NewName together through the symbol table's Lookup. A
		/// UserThrownKablokException raised by the call goes to HandleNotFound; otherwise the
		/// result stream goes through ContinueLookup.
		/// </summary>
		public evsst::Flowable LookupGlobal(evses::Environment env, evs::Globals globals)
		{
			evsst::Flowable newResult = null;
			evsst::Flowable ifresult = null;
			try
			{
				newResult = mtc::MUtils.the_sexecuting(RuleSymbols.Lookup, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(((pts::Sexp)AtomTable.GlobalPrefix).crossCons(env.lookupVariable(RuleSymbols.TmpName).crossCons(env.lookupVariable(RuleSymbols.NewName).crossCons(ptc::Compound.nil))), null, globals);
			}
			catch (exs::UserThrownKablokException c)
			{
				ifresult = HandleNotFound(c, env, globals);
			}
			// ifresult is still null only when no exception was caught; an exception other than
			// NotFound has already left through the rethrow in HandleNotFound.
			if (ifresult == null) 
				ifresult = ContinueLookup(newResult, env, globals);
			return ifresult;
		}
		/// <summary>
		/// Matches only a value equalp to the quoted NotFound symbol, returning cframe; anything
		/// else gives the empty stream.
		/// </summary>
		public evsst::Flowable MatchNotFound(pts::Sexp exp, evses::Frame cframe, evses::Environment env, evs::Globals globals)
		{
			evsst::Flowable result = null;
			if (!exp.equalp(new pta::QuotedAtom(RuleSymbols.NotFound))) 
				return evsst::KStream.theEmptyStream;
			else 
				result = (cframe);
			return result;
		}
		/// <summary>
		/// Closure 0 takes exactly one argument, bound to Name.
		/// </summary>
		public evsst::Flowable MatchRenameArgs(ptc::Compound exp, evses::Environment env, evs::Globals globals)
		{
			evses::Frame rFrame = evses::PairFrame.nil;
			if (exp != ptc::Compound.nil && exp.cdr == ptc::Compound.nil) 
			{
				rFrame = rFrame.addBinding(new evses::Binding(RuleSymbols.Name, exp.car));
				return rFrame;
			}
			else 
				return evsst::KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of closure 0. The result is FALSE when no class named Name exists, and otherwise
		/// the result of the RenamingTable check (2344). That boolean then selects Name with
		/// RenamedSuffix appended (2346) or Name itself (2345).
		/// </summary>
		public evsst::Flowable RenameIfTaken(evses::Environment env, evs::Globals globals)
		{
			return env.lookupVariable(RuleSymbols.NullCheck).apply(mtc::MUtils.the_sexecuting(RuleSymbols.GetClass, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.Name).crossCons(ptc::Compound.nil), null, globals).crossCons(ptc::Compound.nil), null, globals).flatmap(new utl::ifinternalfunction(2342, 2341, this, env, globals)).flatmap(new utl::ifinternalfunction(2344, 2343, this, env, globals)).flatmap(new utl::ifinternalfunction(2346, 2345, this, env, globals));
		}
		/// <summary>
		/// Continuation dispatcher. GenericInternalFunction and GenericPromise call back here with
		/// their label and the values they captured, in state in the order they were passed. For
		/// internal functions, arg is the stream element, usually a frame.
		/// </summary>
		public override evsst::Flowable call(int label, object[] state, pts::Sexp arg)
		{
			evsst::Flowable result = null;
			switch (label)
			{
				// Promise from ContinueLookup: takes the tail of the saved stream, handles a
				// thrown exception as LookupGlobal does, and keeps walking.
				case 0:
					evsst::Flowable currentResult = null;
					evsst::Flowable ifresult = null;
					try
					{
						currentResult = ((evsst::Flowable)state[0]).tail();
					}
					catch (exs::UserThrownKablokException c)
					{
						ifresult = HandleNotFound(c, (evses::Environment)state[1], (evs::Globals)state[2]);
					}
					if (ifresult == null) 
						ifresult = ContinueLookup(currentResult, (evses::Environment)state[1], (evs::Globals)state[2]);
					result = (ifresult);
					break;
				case 1:
					result = CheckConstructor(arg, (evses::Environment)state[0], (evs::Globals)state[1]);
					break;
				case 2:
					result = CheckTypeOrConstructor(arg, (evses::Environment)state[0], (evs::Globals)state[1]);
					break;
				case 3:
					// Labels 3 to 11 form the lazy chain for the first digit. Each label tests one
					// digit and defers the label below it; 3 tests NineChar and defers nothing.
					result = MatchNine(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3]));
					break;
				case 4:
					result = MatchEight(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 3, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 5:
					result = MatchSeven(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 4, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 6:
					result = MatchSix(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 5, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 7:
					result = MatchFive(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 6, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 8:
					result = MatchFour(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 7, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 9:
					result = MatchThree(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 8, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 10:
					result = MatchTwo(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 9, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 11:
					result = MatchOne(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 10, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 12:
					// Labels 12 to 20 are the same chain for characters inside the Digits run,
					// ending with NineChar at 12.
					result = MatchSegmentNine(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3]));
					break;
				case 13:
					result = MatchSegmentEight(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 12, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 14:
					result = MatchSegmentSeven(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 13, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 15:
					result = MatchSegmentSix(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 14, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 16:
					result = MatchSegmentFive(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 15, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 17:
					result = MatchSegmentFour(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 16, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 18:
					result = MatchSegmentThree(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 17, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 19:
					result = MatchSegmentTwo(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 18, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 20:
					result = MatchSegmentOne(((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])).interleave(new utl::GenericPromise(this, 19, ((pts::Sexp)state[0]), ((evses::Frame)state[1]), ((evses::Environment)state[2]), ((evs::Globals)state[3])));
					break;
				case 21:
					// Continues the Digits scan from the saved position and segment start, using
					// the frame that the digit test delivered as arg.
					result = MatchDigitSegment(((ptc::Compound)state[0]), ((ptc::Compound)state[1]), ((evses::Frame)(((pts::Sexp)arg))), ((evses::Environment)state[2]), ((evs::Globals)state[3]));
					break;
				case 22:
					// After the first digit: state[0] is the list after it and state[1] is the
					// position of the digit itself, so Digits starts at that digit.
					result = MatchDigitSegment(((ptc::Compound)state[0]), ((ptc::Compound)state[1]), ((evses::Frame)(((pts::Sexp)arg))), ((evses::Environment)state[2]), ((evs::Globals)state[3]));
					break;
				case 23:
					// Restarts the prefix scan one character further on, with the frame from
					// before S1 was bound.
					result = MatchPrefixSegment(((ptc::Compound)state[0]).cdr, ((ptc::Compound)state[1]), ((evses::Frame)state[2]), ((evses::Environment)state[3]), ((evs::Globals)state[4]));
					break;
				case 24:
					// The name has matched; the remaining arguments are matched into the frame
					// that came from the name match.
					result = MatchContextArg(((ptc::Compound)state[0]), ((evses::Frame)(((pts::Sexp)arg))), ((evses::Environment)state[1]), ((evs::Globals)state[2]));
					break;
				case 25:
					// Used when closure 3 is applied with CallXOperator. For each matched frame,
					// the captured env is extended with that frame and IncrementSuffix runs, so
					// every split of the name gives a result.
					evses::Environment addjoinresult = env.adjoin(((evses::Frame)((pts::Sexp)arg).getHead()));
					result = IncrementSuffix(addjoinresult, ((evs::Globals)state[0]));
					break;
			}
			return result;
		}
		/// <summary>
		/// Selects which closure apply runs, 0 to 3; it is set only by the constructor.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// The env passed to the base is the one apply extends with matched frames; the globals
		/// argument is not stored.
		/// </summary>
		public WriteFlow(int cid, evses::Environment env, evs::Globals globals) : 
				base(env)
		{
			closureid = cid;
		}
		/// <summary>
		/// Matches args with the matcher for closureid. On success, the body runs in the captured
		/// environment extended by the first matched frame. Closure 3 applied with CallXOperator
		/// sends every frame through label 25 instead. An unknown closureid leaves result null.
		/// </summary>
		public override evsst::Flowable apply(ptc::Compound args, evsst::Flowable exp, evs::Globals globals)
		{
			evsst::Flowable result = null;
			evsst::Flowable preres = null;
			switch (closureid)
			{
				case 2:
					preres = MatchFieldArgs(args, env, globals);
					if (preres != evsst::KStream.theEmptyStream) result = GetField(env.adjoin(((evses::Frame)preres.getHead())), globals);
					break;
				case 3:
					preres = MatchIncrementArgs(args, env, globals);
					if (preres != evsst::KStream.theEmptyStream) if (exp != RuleSymbols.CallXOperator) result = IncrementSuffix(env.adjoin(((evses::Frame)preres.getHead())), globals); else result = (preres).flatmap(new utl::GenericInternalFunction(this, 25, globals));
					break;
				case 1:
					preres = MatchResolveArgs(args, env, globals);
					if (preres != evsst::KStream.theEmptyStream) result = ResolveConflicts(env.adjoin(((evses::Frame)preres.getHead())), globals);
					break;
				case 0:
					preres = MatchRenameArgs(args, env, globals);
					if (preres != evsst::KStream.theEmptyStream) result = RenameIfTaken(env.adjoin(((evses::Frame)preres.getHead())), globals);
					break;
			}
			// When the arguments do not match: with CallXOperator the result is the empty stream,
			// a symbol exp is returned as it is, and anything else throws
			// OutOfTheLanguageException.
			if (preres == evsst::KStream.theEmptyStream) if (exp == RuleSymbols.CallXOperator) result = evsst::KStream.theEmptyStream; else if (exp is pta::SymbolAtom) result = (exp); else throw new exs::OutOfTheLanguageException(exp);
			return result;
		}
	}
}
