/*
 * Rewrites PHP-style array-access syntax written as a list of characters after a preceding index
 * value, using pattern matching over lazy streams of binding frames. The closure id picks one of
 * four rules: quoted key, numeric key, indexes splice or bare key. apply matches the argument list
 * against that rule's pattern and then runs the rule body in an environment extended with the
 * matched bindings. Matching steps pass a Frame from one method to the next, and each step returns
 * the empty stream on failure. Where a step could yield several frames or alternatives, call
 * resumes the chain under an integer label.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
	/// <summary>
	/// Each public Match* method is the entry point of one rule's pattern, and each *Body method is
	/// that rule's right-hand side. Every Body method reads only variables bound by its own pattern
	/// plus rule symbols looked up in the closure's environment.
	/// </summary>
	[Serializable]
	public class QueryFlow : ClosureAtom
	{
		/// <summary>
		/// Continuation for the constant check in BuildBareKeyAccess, which passes labels 2218 and
		/// 2217 to ifinternalfunction. Any other label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable returnFlo = null;
			switch(label)
			{
				// Yields the key text unchanged.
				case 2217:
				{
					returnFlo = env.lookupVariable(RuleSymbols.Str);
				}
				break;
				// Yields DollarId applied to the list (SecureUpcase(Str), FALSE).
				case 2218:
				{
					returnFlo = env.lookupVariable(RuleSymbols.DollarId).apply(env.lookupVariable(RuleSymbols.SecureUpcase).apply(env.lookupVariable(RuleSymbols.Str).crossCons(Compound.nil), null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)), null, globals);
				}
				break;
			}
			return returnFlo;
		}
		
		/// <summary>
		/// Bare-key pattern: the first element is bound to PrevIndexes and the second must be an
		/// open bracket. An empty list or a missing bracket fails with the empty stream before any
		/// scanning starts.
		/// </summary>
		public Flowable MatchBareKey(Compound exp, Environment env, Globals globals)
		{
			Frame iframe = PairFrame.nil;
			if(exp != Compound.nil)
			{
				iframe = iframe.addBinding(new Binding(RuleSymbols.PrevIndexes, exp.car));
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			if(exp != Compound.nil && exp.car.equalp(AtomTable.OpenBracketChar))
			{
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return MatchBareKeyLeadingSpaces(exp, exp, iframe, env, globals);
		}
		
		/// <summary>
		/// Greedily skips spaces after the bracket. A space test that yields more than one frame
		/// hands the rest of the scan to call label 12 through flatmap.
		/// </summary>
		public Flowable MatchBareKeyLeadingSpaces(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable iflo = null;
			Frame caframe = cframe;
			while(exp != Compound.nil)
			{
				// Each test gets the running frame caframe, while the name step below receives
				// cframe. Because the space tests return their input frame, both hold the same
				// bindings here.
				if((iflo = IsBareKeyLeadingSpace(exp.car, caframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if( iflo.isSingletonStream() )
					{
						caframe = (Frame)iflo.getHead();
					}
					else {
						return iflo.flatmap(new GenericInternalFunction(this, 12, new Object[]{exp, iseg, env, globals}));
					}
				}
				else {
					// The first non-space element ends the skip, and the name begins at that
					// element.
					return MatchBareKeyName(exp, cframe, env, globals);
				}
			}
			return MatchBareKeyName(exp, cframe, env, globals);
		}
		
		public Flowable IsBareKeyLeadingSpace(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(AtomTable.SpaceChar))
			{
				return KStream.theEmptyStream;
			}
			return cframe;
		}
		
		public Flowable MatchBareKeyName(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchBareKeyNameSegment(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Binds S0 to a segment running from iseg up to exp, which starts out empty. It tries the
		/// rest of the pattern at each possible end, so the shortest name that lets the rest match
		/// comes first.
		/// </summary>
		public Flowable MatchBareKeyNameSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame iframe = cframe;
			Flowable iflo = null;
			// The SegmentAtom is bound into the frame before the loop, so setEnd below changes the
			// S0 seen by later steps in this same frame.
			SegmentAtom sAtom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(RuleSymbols.S0, sAtom));
			while(exp != Compound.nil)
			{
				if((iflo = MatchBareKeyAfterName(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// A match returns at once, interleaved with a lazy promise (call label 11)
					// that retries with the name one element longer. For "a]b]" the first result
					// is S0 = "a" with S1 = "b]", and the promise later gives S0 = "a]b" with S1
					// empty.
					return iflo.interleave(new GenericPromise(this, 11, new Object[]{exp, iseg, iframe, env, globals}));
				}
				// Extends the name by one element. The name may contain spaces and brackets.
				sAtom.setEnd(exp = exp.cdr);
			}
			// When the list runs out, the name covers everything that is left. The rest is tried
			// once more, and it fails because no close bracket remains.
			return MatchBareKeyAfterName(exp, cframe, env, globals);
		}
		
		public Flowable MatchBareKeyAfterName(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchBareKeyTrailingSpaces(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Greedily skips spaces before the close bracket. Multi-frame results resume through call
		/// label 10.
		/// </summary>
		public Flowable MatchBareKeyTrailingSpaces(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable iflo = null;
			Frame caframe = cframe;
			while(exp != Compound.nil)
			{
				if((iflo = IsBareKeyTrailingSpace(exp.car, caframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if( iflo.isSingletonStream() )
					{
						caframe = (Frame)iflo.getHead();
					}
					else {
						return iflo.flatmap(new GenericInternalFunction(this, 10, new Object[]{exp, iseg, env, globals}));
					}
				}
				else {
					return MatchBareKeyCloseBracket(exp, cframe, env, globals);
				}
			}
			return MatchBareKeyCloseBracket(exp, cframe, env, globals);
		}
		
		public Flowable IsBareKeyTrailingSpace(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(AtomTable.SpaceChar))
			{
				return KStream.theEmptyStream;
			}
			return cframe;
		}
		
		/// <summary>
		/// Requires a close bracket here. Whatever follows it becomes the tail segment.
		/// </summary>
		public Flowable MatchBareKeyCloseBracket(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp(AtomTable.CloseBracketChar))
			{
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return BindBareKeyTail(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Binds S1 to all remaining elements, which may be none. This is the last step of the
		/// bare-key pattern, so the frame is its only result.
		/// </summary>
		public Flowable BindBareKeyTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		public Flowable BareKeyBody(Environment env, Globals globals)
		{
			return BareKeyParseRest(env, globals);
		}
		
		/// <summary>
		/// Calls ParseArrayAccess on PrevIndexes followed by the spliced S1 elements, so any
		/// further accesses after this bracket are parsed first. Only the head of the result is
		/// used.
		/// </summary>
		public Flowable BareKeyParseRest(Environment env, Globals globals)
		{
			Sexp strng = env.lookupVariable(RuleSymbols.ParseArrayAccess).apply(env.lookupVariable(RuleSymbols.PrevIndexes).crossCons(env.lookupVariable(RuleSymbols.S1).crossAppend(Compound.nil)), null, globals).getHead();
			Flowable outeriflo = null;
			Frame aframe = PairFrame.nil;
			// The parsed head must be a segment whose first element becomes NewIndexes and whose
			// rest becomes S2. Only the first matching frame is used.
			if((outeriflo = MatchBareKeyParsed(strng, aframe, env, globals)) != KStream.theEmptyStream)
			{
				Environment benv = env.adjoin((Frame)outeriflo.getHead());
				return BuildBareKeyAccess(benv, globals);
			}
			else {
				// If the parse result does not have that shape, the rule yields FALSE instead of a
				// rewrite.
				return Globals.FALSE;
			}
		}
		
		/// <summary>
		/// Builds the access for a bare key. It defines Str from the name characters in S0, checks
		/// whether that string is a defined constant in the symbol table, and maps the check result
		/// through ifmethod.
		/// </summary>
		public Flowable BuildBareKeyAccess(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(RuleSymbols.Str, env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.S0).crossAppend(Compound.nil), null, globals))).forceAllSolutions();
			// IsConstantDefined is evaluated with SymbolTableVar as its executing context. The
			// flatmap sends each check result to ifinternalfunction, which calls back into
			// ifmethod with label 2218 or 2217.
			Flowable keyValue = MUtils.the_sexecuting(RuleSymbols.IsConstantDefined, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.Str).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(2218, 2217, this, env, globals));
			// The key value and NewIndexes form the two-element argument list for ConsSegment.
			Compound inQueue = keyValue.crossCons(env.lookupVariable(RuleSymbols.NewIndexes).crossCons(Compound.nil));
			// Result is Segment applied to the cons'd pair followed by the remaining S2 elements.
			return env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.ConsSegment).apply(inQueue, null, globals).crossCons(env.lookupVariable(RuleSymbols.S2).crossAppend(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Accepts only a SegmentAtom. Any other parse result fails, and BareKeyParseRest then
		/// yields FALSE.
		/// </summary>
		public Flowable MatchBareKeyParsed(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is SegmentAtom)
			{
				return MatchBareKeyParsedIndexes(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// An empty segment fails. Otherwise its first element is NewIndexes and the rest is bound
		/// to S2 by the next step.
		/// </summary>
		public Flowable MatchBareKeyParsedIndexes(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(RuleSymbols.NewIndexes, exp.car));
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return BindBareKeyParsedTail(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindBareKeyParsedTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S2, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Indexes pattern: binds the first argument to Indexes and everything after it to S0. It
		/// fails only on an empty argument list.
		/// </summary>
		public Flowable MatchIndexes(Compound exp, Environment env, Globals globals)
		{
			Frame iframe = PairFrame.nil;
			if(exp != Compound.nil)
			{
				iframe = iframe.addBinding(new Binding(RuleSymbols.Indexes, exp.car));
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return BindIndexesTail(exp, exp, iframe, env, globals);
		}
		
		public Flowable BindIndexesTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S0, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Re-sets Indexes to its current value and forces all solutions of that assignment before
		/// building the result. It returns Segment applied to Indexes followed by the spliced S0
		/// elements.
		/// </summary>
		public Flowable IndexesBody(Environment env, Globals globals)
		{
			env.setVariable(RuleSymbols.Indexes, env.lookupVariable(RuleSymbols.Indexes)).forceAllSolutions();
			return env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.Indexes).crossCons(env.lookupVariable(RuleSymbols.S0).crossAppend(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Numeric-key pattern: binds PrevIndexes and requires an open bracket, like the other key
		/// patterns.
		/// </summary>
		public Flowable MatchNumericKey(Compound exp, Environment env, Globals globals)
		{
			Frame iframe = PairFrame.nil;
			if(exp != Compound.nil)
			{
				iframe = iframe.addBinding(new Binding(RuleSymbols.PrevIndexes, exp.car));
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			if(exp != Compound.nil && exp.car.equalp(AtomTable.OpenBracketChar))
			{
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return MatchNumericKeyLeadingSpaces(exp, exp, iframe, env, globals);
		}
		
		public Flowable MatchNumericKeyLeadingSpaces(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable iflo = null;
			Frame caframe = cframe;
			while(exp != Compound.nil)
			{
				if((iflo = IsNumericKeyLeadingSpace(exp.car, caframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if( iflo.isSingletonStream() )
					{
						caframe = (Frame)iflo.getHead();
					}
					else {
						return iflo.flatmap(new GenericInternalFunction(this, 7, new Object[]{exp, iseg, env, globals}));
					}
				}
				else {
					return MatchFirstDigit(exp, cframe, env, globals);
				}
			}
			return MatchFirstDigit(exp, cframe, env, globals);
		}
		
		public Flowable IsNumericKeyLeadingSpace(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(AtomTable.SpaceChar))
			{
				return KStream.theEmptyStream;
			}
			return cframe;
		}
		
		/// <summary>
		/// Requires at least one element and tests it as a digit. The continuation (call label 6)
		/// starts the digit segment at this element and scanning at the next.
		/// </summary>
		public Flowable MatchFirstDigit(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil)
			{
				Flowable iflo = IsFirstDigit(exp.car, cframe, env, globals);
				// iseg is exp here, so the Digits segment already includes the first digit when
				// MatchDigits begins.
				return iflo.flatmap(new GenericInternalFunction(this, 6, new Object[]{exp.cdr, exp, env, globals}));
			}
			else {
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Binds Digits to the segment from the first digit to exp and consumes further digits
		/// greedily, with no backtracking. For "42]" Digits starts as "4", grows to "42", and then
		/// ']' hands over to the trailing-space step.
		/// </summary>
		public Flowable MatchDigits(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable iflo = null;
			Frame caframe = cframe;
			// The segment is bound before the loop, so each setEnd widens the Digits that is
			// already in cframe.
			SegmentAtom sAtom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(RuleSymbols.Digits, sAtom));
			while(exp != Compound.nil)
			{
				if((iflo = IsDigit(exp.car, caframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if( iflo.isSingletonStream() )
					{
						caframe = (Frame)iflo.getHead();
					}
					else {
						return iflo.flatmap(new GenericInternalFunction(this, 5, new Object[]{exp, iseg, env, globals}));
					}
				}
				else {
					// A non-digit ends the run. The end stays where the last setEnd put it.
					return MatchNumericKeyAfterDigits(exp, cframe, env, globals);
				}
				// Only reached after a digit is consumed, so the segment always ends just past the
				// last digit.
				sAtom.setEnd(exp);
			}
			return MatchNumericKeyAfterDigits(exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Digit test used for the first character, which is identical to IsDigit. Both ask
		/// AMHelper whether the element has the Digit type.
		/// </summary>
		public Flowable IsFirstDigit(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(RuleSymbols.Digit, exp, env, globals))
			{
				return KStream.theEmptyStream;
			}
			return cframe;
		}
		
		public Flowable IsDigit(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(RuleSymbols.Digit, exp, env, globals))
			{
				return KStream.theEmptyStream;
			}
			return cframe;
		}
		
		public Flowable MatchNumericKeyAfterDigits(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchNumericKeyTrailingSpaces(exp, exp, cframe, env, globals);
		}
		
		public Flowable MatchNumericKeyTrailingSpaces(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable iflo = null;
			Frame caframe = cframe;
			while(exp != Compound.nil)
			{
				if((iflo = IsNumericKeyTrailingSpace(exp.car, caframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if( iflo.isSingletonStream() )
					{
						caframe = (Frame)iflo.getHead();
					}
					else {
						return iflo.flatmap(new GenericInternalFunction(this, 4, new Object[]{exp, iseg, env, globals}));
					}
				}
				else {
					return MatchNumericKeyCloseBracket(exp, cframe, env, globals);
				}
			}
			return MatchNumericKeyCloseBracket(exp, cframe, env, globals);
		}
		
		public Flowable IsNumericKeyTrailingSpace(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(AtomTable.SpaceChar))
			{
				return KStream.theEmptyStream;
			}
			return cframe;
		}
		
		public Flowable MatchNumericKeyCloseBracket(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp(AtomTable.CloseBracketChar))
			{
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return BindNumericKeyTail(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindNumericKeyTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S0, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		public Flowable NumericKeyBody(Environment env, Globals globals)
		{
			return NumericKeyParseRest(env, globals);
		}
		
		/// <summary>
		/// Parses further accesses after the bracket with ParseBracketArrayAccess. It then needs a
		/// segment whose first element is NewIndexes, with the rest bound to S1.
		/// </summary>
		public Flowable NumericKeyParseRest(Environment env, Globals globals)
		{
			Sexp strng = env.lookupVariable(RuleSymbols.ParseBracketArrayAccess).apply(env.lookupVariable(RuleSymbols.PrevIndexes).crossCons(env.lookupVariable(RuleSymbols.S0).crossAppend(Compound.nil)), null, globals).getHead();
			Flowable outeriflo = null;
			Frame aframe = PairFrame.nil;
			if((outeriflo = MatchNumericKeyParsed(strng, aframe, env, globals)) != KStream.theEmptyStream)
			{
				Environment benv = env.adjoin((Frame)outeriflo.getHead());
				// Builds the digit characters into a string and converts it to a number with
				// StringToNumber. It cons'es that number with NewIndexes and splices in S1. For
				// "42" the key becomes the number forty-two.
				return benv.lookupVariable(RuleSymbols.Segment).apply(benv.lookupVariable(RuleSymbols.ConsSegment).apply(benv.lookupVariable(RuleSymbols.StringToNumber).apply(benv.lookupVariable(RuleSymbols.StringSymbol).apply(benv.lookupVariable(RuleSymbols.Digits).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(benv.lookupVariable(RuleSymbols.NewIndexes).crossCons(Compound.nil)), null, globals).crossCons(benv.lookupVariable(RuleSymbols.S1).crossAppend(Compound.nil)), null, globals);
			}
			else {
				return Globals.FALSE;
			}
		}
		
		public Flowable MatchNumericKeyParsed(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is SegmentAtom)
			{
				return MatchNumericKeyParsedIndexes(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable MatchNumericKeyParsedIndexes(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(RuleSymbols.NewIndexes, exp.car));
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return BindNumericKeyParsedTail(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindNumericKeyParsedTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Quoted-key pattern: PrevIndexes, an open bracket, optional spaces, and then a text
		/// between apostrophes.
		/// </summary>
		public Flowable MatchQuotedKey(Compound exp, Environment env, Globals globals)
		{
			Frame iframe = PairFrame.nil;
			if(exp != Compound.nil)
			{
				iframe = iframe.addBinding(new Binding(RuleSymbols.PrevIndexes, exp.car));
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			if(exp != Compound.nil && exp.car.equalp(AtomTable.OpenBracketChar))
			{
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return MatchQuotedKeyLeadingSpaces(exp, exp, iframe, env, globals);
		}
		
		public Flowable MatchQuotedKeyLeadingSpaces(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable iflo = null;
			Frame caframe = cframe;
			while(exp != Compound.nil)
			{
				if((iflo = IsQuotedKeyLeadingSpace(exp.car, caframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if( iflo.isSingletonStream() )
					{
						caframe = (Frame)iflo.getHead();
					}
					else {
						return iflo.flatmap(new GenericInternalFunction(this, 2, new Object[]{exp, iseg, env, globals}));
					}
				}
				else {
					return MatchOpeningQuote(exp, cframe, env, globals);
				}
			}
			return MatchOpeningQuote(exp, cframe, env, globals);
		}
		
		public Flowable IsQuotedKeyLeadingSpace(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(AtomTable.SpaceChar))
			{
				return KStream.theEmptyStream;
			}
			return cframe;
		}
		
		/// <summary>
		/// The key must begin with an apostrophe right after any leading spaces.
		/// </summary>
		public Flowable MatchOpeningQuote(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp(AtomTable.ApostropheChar))
			{
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return MatchQuotedText(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Binds S0 to the quoted text, shortest first, ending at the first apostrophe after which
		/// the rest of the pattern matches.
		/// </summary>
		public Flowable MatchQuotedText(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame iframe = cframe;
			Flowable iflo = null;
			SegmentAtom sAtom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(RuleSymbols.S0, sAtom));
			while(exp != Compound.nil)
			{
				if((iflo = MatchClosingQuote(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// Later alternatives come lazily from call label 1, which extends the text by
					// one element. The text can therefore hold apostrophes when a shorter reading
					// fails.
					return iflo.interleave(new GenericPromise(this, 1, new Object[]{exp, iseg, iframe, env, globals}));
				}
				sAtom.setEnd(exp = exp.cdr);
			}
			return MatchClosingQuote(exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Consumes the closing apostrophe, and the spaces and close bracket must follow it.
		/// </summary>
		public Flowable MatchClosingQuote(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp(AtomTable.ApostropheChar))
			{
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return MatchQuotedKeyTrailingSpaces(exp, exp, cframe, env, globals);
		}
		
		public Flowable MatchQuotedKeyTrailingSpaces(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable iflo = null;
			Frame caframe = cframe;
			while(exp != Compound.nil)
			{
				if((iflo = IsQuotedKeyTrailingSpace(exp.car, caframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if( iflo.isSingletonStream() )
					{
						caframe = (Frame)iflo.getHead();
					}
					else {
						return iflo.flatmap(new GenericInternalFunction(this, 0, new Object[]{exp, iseg, env, globals}));
					}
				}
				else {
					return MatchQuotedKeyCloseBracket(exp, cframe, env, globals);
				}
			}
			return MatchQuotedKeyCloseBracket(exp, cframe, env, globals);
		}
		
		public Flowable IsQuotedKeyTrailingSpace(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!exp.equalp(AtomTable.SpaceChar))
			{
				return KStream.theEmptyStream;
			}
			return cframe;
		}
		
		public Flowable MatchQuotedKeyCloseBracket(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp(AtomTable.CloseBracketChar))
			{
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return BindQuotedKeyTail(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindQuotedKeyTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		public Flowable QuotedKeyBody(Environment env, Globals globals)
		{
			return QuotedKeyParseRest(env, globals);
		}
		
		/// <summary>
		/// Same parse step as the numeric rule, except that the remaining input is S1 and the
		/// parsed tail is bound to S2.
		/// </summary>
		public Flowable QuotedKeyParseRest(Environment env, Globals globals)
		{
			Sexp strng = env.lookupVariable(RuleSymbols.ParseBracketArrayAccess).apply(env.lookupVariable(RuleSymbols.PrevIndexes).crossCons(env.lookupVariable(RuleSymbols.S1).crossAppend(Compound.nil)), null, globals).getHead();
			Flowable outeriflo = null;
			Frame aframe = PairFrame.nil;
			if((outeriflo = MatchQuotedKeyParsed(strng, aframe, env, globals)) != KStream.theEmptyStream)
			{
				Environment benv = env.adjoin((Frame)outeriflo.getHead());
				// The key is the quoted text turned into a string, without the apostrophes. It is
				// cons'ed with NewIndexes and followed by the S2 elements.
				return benv.lookupVariable(RuleSymbols.Segment).apply(benv.lookupVariable(RuleSymbols.ConsSegment).apply(benv.lookupVariable(RuleSymbols.StringSymbol).apply(benv.lookupVariable(RuleSymbols.S0).crossAppend(Compound.nil), null, globals).crossCons(benv.lookupVariable(RuleSymbols.NewIndexes).crossCons(Compound.nil)), null, globals).crossCons(benv.lookupVariable(RuleSymbols.S2).crossAppend(Compound.nil)), null, globals);
			}
			else {
				return Globals.FALSE;
			}
		}
		
		public Flowable MatchQuotedKeyParsed(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is SegmentAtom)
			{
				return MatchQuotedKeyParsedIndexes(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable MatchQuotedKeyParsedIndexes(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(RuleSymbols.NewIndexes, exp.car));
				exp = exp.cdr;
			}
			else {
				return KStream.theEmptyStream;
			}
			return BindQuotedKeyParsedTail(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindQuotedKeyParsedTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S2, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Resumes suspended matching by label. Labels 1 and 11 are promises that carry five state
		/// items and ignore arg. Most other labels receive a Frame in arg.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg)
		{
			Flowable returnFlo = null;
			switch(label)
			{
				// Labels 0, 2, 4, 7, 10 and 12 continue a space-skipping loop with the frame
				// produced by the space test.
				case 0:
				{
					returnFlo = MatchQuotedKeyTrailingSpaces((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
				}
				break;
				// Retries the quoted text with its end moved one element further.
				case 1:
				{
					returnFlo = MatchQuotedText(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
				}
				break;
				case 2:
				{
					returnFlo = MatchQuotedKeyLeadingSpaces((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
				}
				break;
				case 3:
				{
					// Labels 3, 8, 9 and 13 run a rule body in the closure's own env extended with
					// the head frame of arg. The extended environment is stored in the shared
					// static InternalFunction.addjoinresult.
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					returnFlo = QuotedKeyBody(InternalFunction.addjoinresult, (Globals)state[0]);
				}
				break;
				case 4:
				{
					returnFlo = MatchNumericKeyTrailingSpaces((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
				}
				break;
				case 5:
				{
					returnFlo = MatchDigits((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
				}
				break;
				case 6:
				{
					// Labels 5 and 6 both continue the digit scan. Label 6 comes from the first
					// digit and label 5 from a later multi-frame digit test.
					returnFlo = MatchDigits((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
				}
				break;
				case 7:
				{
					returnFlo = MatchNumericKeyLeadingSpaces((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
				}
				break;
				case 8:
				{
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					returnFlo = NumericKeyBody(InternalFunction.addjoinresult, (Globals)state[0]);
				}
				break;
				case 9:
				{
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					returnFlo = IndexesBody(InternalFunction.addjoinresult, (Globals)state[0]);
				}
				break;
				case 10:
				{
					returnFlo = MatchBareKeyTrailingSpaces((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
				}
				break;
				case 11:
				{
					returnFlo = MatchBareKeyNameSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
				}
				break;
				case 12:
				{
					returnFlo = MatchBareKeyLeadingSpaces((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
				}
				break;
				case 13:
				{
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					returnFlo = BareKeyBody(InternalFunction.addjoinresult, (Globals)state[0]);
				}
				break;
			}
			return returnFlo;
		}
		
		/// <summary>
		/// Selects the rule in apply: 0 quoted key, 1 numeric key, 2 indexes, 3 bare key. Any other
		/// value matches nothing, and apply then returns null.
		/// </summary>
		private int closureid = 0;
		public QueryFlow(int cid, Environment env, Globals globals) : base(env) {closureid = cid;}
		/// <summary>
		/// Matches args against the selected rule. With CallXOperator as exp, it maps the body over
		/// every matching frame. Otherwise it evaluates the body once, on the first frame only.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable returnFlowable = null;
			Flowable aflo = null;
			switch(closureid)
			{
				case 3:
				{
					aflo = MatchBareKey(args, env, globals);
					if(aflo != KStream.theEmptyStream)
					{
						// exp is compared by reference against the CallXOperator symbol.
						if(exp != RuleSymbols.CallXOperator)
						{
							returnFlowable = BareKeyBody(env.adjoin((Frame)aflo.getHead()), globals);
						}
						else {
							// Each matching frame reaches BareKeyBody through call label 13.
							returnFlowable = aflo.flatmap(new GenericInternalFunction(this, 13, new Object[]{globals}));
						}
					}
				}
				break;
				case 2:
				{
					aflo = MatchIndexes(args, env, globals);
					if(aflo != KStream.theEmptyStream)
					{
						if(exp != RuleSymbols.CallXOperator)
						{
							returnFlowable = IndexesBody(env.adjoin((Frame)aflo.getHead()), globals);
						}
						else {
							returnFlowable = aflo.flatmap(new GenericInternalFunction(this, 9, new Object[]{globals}));
						}
					}
				}
				break;
				case 1:
				{
					aflo = MatchNumericKey(args, env, globals);
					if(aflo != KStream.theEmptyStream)
					{
						if(exp != RuleSymbols.CallXOperator)
						{
							returnFlowable = NumericKeyBody(env.adjoin((Frame)aflo.getHead()), globals);
						}
						else {
							returnFlowable = aflo.flatmap(new GenericInternalFunction(this, 8, new Object[]{globals}));
						}
					}
				}
				break;
				case 0:
				{
					aflo = MatchQuotedKey(args, env, globals);
					if(aflo != KStream.theEmptyStream)
					{
						if(exp != RuleSymbols.CallXOperator)
						{
							returnFlowable = QuotedKeyBody(env.adjoin((Frame)aflo.getHead()), globals);
						}
						else {
							returnFlowable = aflo.flatmap(new GenericInternalFunction(this, 3, new Object[]{globals}));
						}
					}
				}
				break;
			}
			// Shared no-match handling for all four rules.
			if(aflo == KStream.theEmptyStream)
			{
				if(exp == RuleSymbols.CallXOperator)
				{
					returnFlowable = KStream.theEmptyStream;
				}
				else {
					// Outside CallXOperator, a symbol passed as exp is returned as the result.
					if(exp is SymbolAtom)
					{
						returnFlowable = exp;
					}
					else {
						// Any other exp raises OutOfTheLanguageException carrying that exp.
						throw new OutOfTheLanguageException(exp);
					}
				}
			}
			return returnFlowable;
		}
	}/*end closure QueryFlow*/
}
