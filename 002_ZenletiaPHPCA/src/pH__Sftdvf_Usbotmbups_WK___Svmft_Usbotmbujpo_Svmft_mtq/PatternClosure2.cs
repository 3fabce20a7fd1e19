/*
 * Implements four rewrite rules over lists of character atoms; the closure id given to the
 * constructor picks which rule apply runs. Each rule has a matcher that binds named segments (S0,
 * Digits, Space0, IdSymbol, Space1, S1, ArrayAccess, Spaces, S2) into a frame, and a builder that
 * looks those names up in the environment to assemble a replacement expression from functions such
 * as ConcatMarker and ParseString. A matcher first searches for the leftmost point where a literal
 * start sequence begins, binding everything before it as S0. It then takes greedy runs of items
 * and binds the rest of the list as S1. Later split points come lazily: each success is
 * interleaved with a GenericPromise, and intermediate frames travel through flatmap continuations;
 * both carry integer labels that call dispatches back to the matching method.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.path;
using Zenletia.Kablok.Runtime.utils;
using System;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
	/// <summary>
	/// Closure over the environment given to the constructor. Each matcher starts from
	/// PairFrame.nil and returns either KStream.theEmptyStream or a frame holding its bindings.
	/// Builders run on the closure's environment extended with that frame, so every name a builder
	/// looks up must be bound by its rule's matcher or already visible in that environment.
	/// </summary>
	[Serializable]
	public class PatternClosure2: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Branch bodies for the conditional that BuildRepeated creates through an
		/// ifinternalfunction carrying labels 2226 and 2225. Both branches parse the IdSymbol items
		/// with ParseIdentifier. Label 2225 also passes the ArrayAccess value to DollarArrayAccess,
		/// while 2226 returns the parsed identifier alone. Any other label falls through the switch
		/// and returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnFlowable = null;
			switch(label)
			{
				// The argument list is built as (ParseIdentifier result, items of ArrayAccess):
				// crossCons puts the parsed identifier in front, and crossAppend onto Compound.nil
				// splices in the ArrayAccess value. IdSymbol comes from the rule-0 frame and
				// ArrayAccess from MatchRepeatedHead, and BuildRepeated builds the
				// ifinternalfunction with an environment holding both.
				case 2225:
					returnFlowable = env.lookupVariable( RuleSymbols.DollarArrayAccess ).apply( env.lookupVariable( RuleSymbols.ParseIdentifier ).apply( env.lookupVariable( RuleSymbols.IdSymbol ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.ArrayAccess ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals );
					break;
				case 2226:
					// Same identifier parse as label 2225, returned without the DollarArrayAccess
					// wrapper.
					returnFlowable = env.lookupVariable( RuleSymbols.ParseIdentifier ).apply( env.lookupVariable( RuleSymbols.IdSymbol ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals );
					break;
			}
			return returnFlowable;
		}
		/// <summary>
		/// Entry matcher for rule 3 (closureid 3). It starts with an empty frame and passes the
		/// list as both the scan position and the segment start, so S0 begins at the list head and
		/// starts out empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAll(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			return MatchSegments(exp , exp , cframe , env , globals );
		}
		/// <summary>
		/// Finds every split where S0 is a prefix and MatchLeadingLiteral succeeds at the rest. The
		/// loop stops at the first position that matches, returns that result, and interleaves it
		/// with a promise for the remaining positions. Example with (a $ 1 2 b): at a the literal
		/// test fails, S0 grows to (a), and at ($ 1 2 b) the match succeeds. The promise stores ($
		/// 1 2 b), and label 18 restarts the scan from its cdr (1 2 b) with iseg still at a.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// The frame before S0 is bound. The resume promise needs it so that the restarted scan
			// adds a fresh S0 instead of stacking a second one.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			// S0 is the segment from iseg up to the current position. Its end is moved by setEnd
			// in the loop step, so when MatchLeadingLiteral runs, S0 covers exactly the items
			// already skipped.
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			// The binding is added once, before the loop, and holds the same SegmentAtom object
			// that setEnd keeps moving. Because of this, the frame given to MatchLeadingLiteral
			// always reflects the current split.
			cframe = cframe.addBinding( new Binding( RuleSymbols.S0 , sa ) );
			// The step advances exp first and then calls setEnd(exp), so the segment end follows
			// the new position. On an empty list the body never runs.
			for(;exp != Compound.nil;exp = exp.cdr, sa.setEnd(exp))
			{
				// theEmptyStream is a shared instance, so failure is detected by reference
				// comparison. Label 18 of the promise leads call back into this method one item
				// further on.
				if((ret = MatchLeadingLiteral( exp , cframe , env , globals )) != KStream.theEmptyStream)
				{return ret.interleave( (Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new GenericPromise( this , 18 , new object[] {exp, iseg, tcframe, env, globals} ) );}
			}
			// Runs when no earlier position matched. MatchLeadingLiteral rejects Compound.nil, so
			// this always returns the empty stream, and apply then takes its no-match path.
			return MatchLeadingLiteral( exp , cframe , env , globals );
		}
		/// <summary>
		/// Requires the current position to start with the '$' atom followed by one item that
		/// passes the Digit type test. The continuation gets exp.cdr as its position and the
		/// digit's own cell as its segment start. As a result Digits begins with this first digit,
		/// which the run in MatchSegmentsTail then extends.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLeadingLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp( AtomTable.DollarChar ))
			{exp = exp.cdr;}
			else
			{return KStream.theEmptyStream;}
			// A '$' at the very end of the list has nothing after it, so it gives the empty stream
			// and the prefix scan moves on.
			if(exp != Compound.nil)
			{return CheckTypedItem( exp.car , cframe , env , globals ).flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 17 , new object[] {exp.cdr, exp, env, globals} ) );}
			else
			{return KStream.theEmptyStream;}
		}
		/// <summary>
		/// Binds Digits to the longest run of items passing the Digit test that starts at iseg,
		/// then hands the rest to MatchRemainder. The run is greedy and never retried shorter.
		/// Example: with iseg at (1 2 b) and exp at (2 b), 2 passes, exp moves to (b) and Digits
		/// becomes (1 2). Then b fails, so S1 is bound to (b).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentsTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			// Only the item checks use tcframe. The frame passed on to MatchRemainder is cframe,
			// which has Digits bound.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			// The loop step only calls setEnd. exp is advanced inside the body, and only when an
			// item passes.
			cframe = cframe.addBinding( new Binding( RuleSymbols.Digits , sa ) );
			for(;exp != Compound.nil;sa.setEnd(exp))
			{
				if((ret = CheckItemType( exp.car , tcframe , env , globals )) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// A one-frame result just replaces tcframe and the loop goes on. For a result
					// with more frames, each frame goes through label 16, which re-enters this
					// method at the advanced position with the same iseg, so Digits is rebuilt
					// from the same start.
					if(ret.isSingletonStream())
					{tcframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) ret.getHead();}
					else
					{return ret.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 16 , new object[] {exp, iseg, env, globals} ) );}
				}
				else
				{return MatchRemainder(exp , cframe , env , globals );}
			}
			// The list ran out inside the run, so S1 is bound to an empty segment.
			return MatchRemainder(exp , cframe , env , globals );
		}
		/// <summary>
		/// Type test used inside the Digits run. On success it returns the frame itself, which
		/// callers treat as a stream whose head is that frame. Otherwise it returns the shared
		/// empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckItemType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!AMHelper.isType( RuleSymbols.Digit, exp, env, globals))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Same Digit test as CheckItemType, applied to the single item right after '$' in
		/// MatchLeadingLiteral.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypedItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!AMHelper.isType( RuleSymbols.Digit, exp, env, globals))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Starts the tail segment at the current position, with no more items consumed.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{return BindRemainder( exp , exp , cframe , env , globals );}
		/// <summary>
		/// Binds S1 to the segment from exp to the end of the list (empty when exp is Compound.nil)
		/// and returns the frame. That frame is the final result of the whole rule-3 match chain.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{return cframe = cframe.addBinding( new Binding( RuleSymbols.S1 , new SegmentAtom(exp, Compound.nil) ) );}
		/// <summary>
		/// Builds the rule-3 expansion: ConcatMarker applied to three arguments, namely ParseString
		/// of the S0 items, StringSymbol of '$' followed by the Digits items, and ParseString of
		/// the S1 items. crossAppend splices a bound segment's items into a list, and crossCons
		/// adds one element in front. Example: S0=(a), Digits=(1 2), S1=(b) gives
		/// ConcatMarker(ParseString(a), StringSymbol($ 1 2), ParseString(b)).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildExpansion(Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){return env.lookupVariable( RuleSymbols.ConcatMarker ).apply( env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S0 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.StringSymbol ).apply( AtomTable.DollarChar.crossCons( env.lookupVariable( RuleSymbols.Digits ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S1 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals );}
		/// <summary>
		/// Entry matcher for rule 2 (closureid 2). It works like MatchAll but searches for a quote
		/// atom instead of '$' and a digit.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWithoutLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			return MatchWithoutLiteralSegments(exp , exp , cframe , env , globals );
		}
		/// <summary>
		/// Prefix scan for rule 2. S0 grows until MatchOptionalLiteral succeeds, and label 14
		/// resumes the scan one item past each match. For (a ' b) the first match is at (' b) with
		/// S0=(a).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWithoutLiteralSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			// Bound before the loop and extended by setEnd, so S0 always covers the items skipped
			// so far.
			cframe = cframe.addBinding( new Binding( RuleSymbols.S0 , sa ) );
			for(;exp != Compound.nil;exp = exp.cdr, sa.setEnd(exp))
			{
				// The promise stores the matching position and the frame without S0. call applies
				// cdr to that position before restarting.
				if((ret = MatchOptionalLiteral( exp , cframe , env , globals )) != KStream.theEmptyStream)
				{return ret.interleave( (Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new GenericPromise( this , 14 , new object[] {exp, iseg, tcframe, env, globals} ) );}
			}
			// At the end of the list this always returns the empty stream, because
			// MatchOptionalLiteral needs a current item.
			return MatchOptionalLiteral( exp , cframe , env , globals );
		}
		/// <summary>
		/// Consumes one QuoteChar atom and binds everything after it as S1. No further test
		/// follows, so rule 2 matches any list that contains a quote atom, and the leftmost quote
		/// wins first.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp( AtomTable.QuoteChar ))
			{exp = exp.cdr;}
			else
			{return KStream.theEmptyStream;}
			return BindOptionalRemainder( exp , exp , cframe , env , globals );
		}
		/// <summary>
		/// Binds S1 to the rest after the quote. It is empty when the quote was the last item.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOptionalRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{return cframe = cframe.addBinding( new Binding( RuleSymbols.S1 , new SegmentAtom(exp, Compound.nil) ) );}
		/// <summary>
		/// Builds the rule-2 expansion: ConcatMarker of ParseString over S0, the
		/// AtomTable.EscapedQuoteString atom, and ParseString over S1. Example: (a ' b) gives
		/// ConcatMarker(ParseString(a), EscapedQuoteString, ParseString(b)), so the matched quote
		/// itself never reaches the output.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildOptionalExpansion(Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){return env.lookupVariable( RuleSymbols.ConcatMarker ).apply( env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S0 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  AtomTable.EscapedQuoteString.crossCons( env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S1 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals );}
		/// <summary>
		/// Entry matcher for rule 1 (closureid 1). It looks for '$' and '{', optional spaces, then
		/// '$' and an identifier run.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			return MatchNestedSegments(exp , exp , cframe , env , globals );
		}
		/// <summary>
		/// Prefix scan for rule 1. It stops at the first position where MatchNestedLiterals
		/// succeeds and resumes later positions through label 12.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			// Each restart from label 12 builds a new SegmentAtom from iseg to the restart point,
			// so an earlier match's S0 is never reused.
			cframe = cframe.addBinding( new Binding( RuleSymbols.S0 , sa ) );
			for(;exp != Compound.nil;exp = exp.cdr, sa.setEnd(exp))
			{
				// Label 12 of the promise leads call back to this method at the cdr of the matched
				// position, with the frame saved before S0 was added.
				if((ret = MatchNestedLiterals( exp , cframe , env , globals )) != KStream.theEmptyStream)
				{return ret.interleave( (Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new GenericPromise( this , 12 , new object[] {exp, iseg, tcframe, env, globals} ) );}
			}
			// Always the empty stream here, since MatchNestedLiterals rejects an empty list.
			return MatchNestedLiterals( exp , cframe , env , globals );
		}
		/// <summary>
		/// Requires '$' and then '{' as the next two items, in that order. The segment that follows
		/// (Space0) starts right after the brace.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedLiterals(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp( AtomTable.DollarChar ))
			{exp = exp.cdr;}
			else
			{return KStream.theEmptyStream;}
			// A '$' not followed by '{' fails at this position only. The prefix scan keeps looking
			// further on.
			if(exp != Compound.nil && exp.car.equalp( AtomTable.OpenBraceChar ))
			{exp = exp.cdr;}
			else
			{return KStream.theEmptyStream;}
			return MatchNestedBindings( exp , exp , cframe , env , globals );
		}
		/// <summary>
		/// Binds Space0 to the run of SpaceChar atoms right after "${", which may be empty, then
		/// passes on to MatchNestedTail. The run is greedy: every leading space is consumed before
		/// the '$' check.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedBindings(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			// The binding is created before the loop, and setEnd in the loop step keeps Space0
			// equal to the spaces consumed so far.
			cframe = cframe.addBinding( new Binding( RuleSymbols.Space0 , sa ) );
			for(;exp != Compound.nil;sa.setEnd(exp))
			{
				if((ret = CheckNestedKeyword( exp.car , tcframe , env , globals )) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// When the check yields several frames, each one continues through label 11,
					// which re-enters this method at the advanced position with the same segment
					// start.
					if(ret.isSingletonStream())
					{tcframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) ret.getHead();}
					else
					{return ret.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 11 , new object[] {exp, iseg, env, globals} ) );}
				}
				else
				{return MatchNestedTail(exp , cframe , env , globals );}
			}
			return MatchNestedTail(exp , cframe , env , globals );
		}
		/// <summary>
		/// Exact atom equality with AtomTable.SpaceChar. The frame passes through unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckNestedKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!exp.equalp( AtomTable.SpaceChar ))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// After the spaces, requires '$' and then one item for which CheckSuffixPresent succeeds,
		/// meaning the item fails the NoCharacter type test. Label 10 then starts IdSymbol at that
		/// item's cell, so the identifier always has at least one item.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp( AtomTable.DollarChar ))
			{exp = exp.cdr;}
			else
			{return KStream.theEmptyStream;}
			// A '$' at the end of the list, or one followed by an item passing the NoCharacter
			// test, leaves this split without a match.
			if(exp != Compound.nil)
			{return CheckSuffixPresent( exp.car , cframe , env , globals ).flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 10 , new object[] {exp.cdr, exp, env, globals} ) );}
			else
			{return KStream.theEmptyStream;}
		}
		/// <summary>
		/// Binds IdSymbol to the longest run starting at iseg whose items fail the NoCharacter
		/// test, then moves on to the trailing spaces. Example: after ($ { space $ a b space } x),
		/// with a and b failing and the space passing that test, IdSymbol=(a b), Space1=(space) and
		/// S1=(} x).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSuffixBindings(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			// iseg is the cell of the first identifier item, which MatchNestedTail already
			// checked. So the segment includes it, even though the loop starts at the next item.
			cframe = cframe.addBinding( new Binding( RuleSymbols.IdSymbol , sa ) );
			for(;exp != Compound.nil;sa.setEnd(exp))
			{
				if((ret = CheckSuffixAbsent( exp.car , tcframe , env , globals )) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// A result with several frames continues through label 9, which restarts this
					// method at the advanced position with the same iseg.
					if(ret.isSingletonStream())
					{tcframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) ret.getHead();}
					else
					{return ret.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 9 , new object[] {exp, iseg, env, globals} ) );}
				}
				else
				{return MatchSuffixTail(exp , cframe , env , globals );}
			}
			return MatchSuffixTail(exp , cframe , env , globals );
		}
		/// <summary>
		/// Inverts CheckSuffixType: it succeeds with the frame when the item fails the NoCharacter
		/// test, and gives the empty stream when the item passes it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSuffixAbsent(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(CheckSuffixType( exp , cframe , env , globals ) != KStream.theEmptyStream)
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Same inversion as CheckSuffixAbsent but built on CheckSuffixItem. It is used for the
		/// first identifier item in MatchNestedTail.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSuffixPresent(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(CheckSuffixItem( exp , cframe , env , globals ) != KStream.theEmptyStream)
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Starts Space1 at the item that ended the identifier.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSuffixTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{return MatchSuffixSegments( exp , exp , cframe , env , globals );}
		/// <summary>
		/// Binds Space1 to the run of spaces after the identifier, which may be empty, and then
		/// binds the rest as S1. No closing brace is required here. Whatever follows the spaces,
		/// including a '}', lands in S1 for BuildConditional to inspect.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSuffixSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			cframe = cframe.addBinding( new Binding( RuleSymbols.Space1 , sa ) );
			for(;exp != Compound.nil;sa.setEnd(exp))
			{
				if((ret = CheckSuffixKeyword( exp.car , tcframe , env , globals )) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// Several frames continue through label 8, which re-enters this method with
					// the same segment start.
					if(ret.isSingletonStream())
					{tcframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) ret.getHead();}
					else
					{return ret.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 8 , new object[] {exp, iseg, env, globals} ) );}
				}
				else
				{return MatchSuffixEnd(exp , cframe , env , globals );}
			}
			return MatchSuffixEnd(exp , cframe , env , globals );
		}
		/// <summary>
		/// Exact SpaceChar equality, the same test as the other space runs in this class.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSuffixKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!exp.equalp( AtomTable.SpaceChar ))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Passes the position after the trailing spaces on as both position and segment start.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSuffixEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{return BindSuffixRemainder( exp , exp , cframe , env , globals );}
		/// <summary>
		/// Binds S1 to everything after Space1 and returns the completed rule-1 frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSuffixRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{return cframe = cframe.addBinding( new Binding( RuleSymbols.S1 , new SegmentAtom(exp, Compound.nil) ) );}
		/// <summary>
		/// Type test against RuleSymbols.NoCharacter, done through AMHelper.isType with the current
		/// environment. The result is the frame or the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSuffixType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!AMHelper.isType( RuleSymbols.NoCharacter, exp, env, globals))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Same NoCharacter test as CheckSuffixType, reached through CheckSuffixPresent.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSuffixItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!AMHelper.isType( RuleSymbols.NoCharacter, exp, env, globals))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Forwards to BuildConditional. apply and label 13 both enter through here.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildConditionalStart(Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){return BuildConditional(env , globals );}
		/// <summary>
		/// Rule-1 builder. It runs ParseArrayAccess over the S1 items and, if the first result is a
		/// segment of the form item, spaces, '}', rest, it builds an Arrow expression around the
		/// identifier. Otherwise it writes the matched "${ ... $id ..." text back as a StringSymbol
		/// and continues with S1.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildConditional(Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// The arguments are a Segment built from no items, followed by the S1 items spliced
			// in. Only the head of the resulting stream is kept, so any later results of
			// ParseArrayAccess are ignored.
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp result = env.lookupVariable( RuleSymbols.ParseArrayAccess ).apply( env.lookupVariable( RuleSymbols.Segment ).apply( Compound.nil , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.S1 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable valueResult = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			
			// Succeeds only when that head is a SegmentAtom whose items are a first item, spaces
			// and then '}'. The resulting frame binds ArrayAccess, Spaces and S2.
			if((valueResult = MatchSegmentAtom( result , cframe , env , globals )) != KStream.theEmptyStream)
			{
				// Adjoining the new frame keeps S0, IdSymbol and S1 from the rule-1 frame visible,
				// because the new frame does not bind those names. S1 lookups below therefore
				// still see the original tail.
				env = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) valueResult.getHead() );
				// ConcatMarker gets three arguments: ParseString of S0, Arrow applied to one
				// argument, and ParseString of S2. That one argument is ParseIdentifier over '$',
				// the IdSymbol items, and the items of SegmentDifference applied to S1 and to
				// AppendSegment of (a Segment of the Spaces items plus '}', and S2).
				return env.lookupVariable( RuleSymbols.ConcatMarker ).apply( env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S0 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.Arrow ).apply( env.lookupVariable( RuleSymbols.ParseIdentifier ).apply( AtomTable.DollarChar.crossCons( env.lookupVariable( RuleSymbols.IdSymbol ).crossAppend( env.lookupVariable( RuleSymbols.SegmentDifference ).apply( env.lookupVariable( RuleSymbols.S1 ).crossCons(  env.lookupVariable( RuleSymbols.AppendSegment ).apply( env.lookupVariable( RuleSymbols.Segment ).apply( env.lookupVariable( RuleSymbols.Spaces ).crossAppend( AtomTable.CloseBraceChar.crossCons( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.S2 ).crossCons( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S2 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals );
			}
			else
			{
				// No bracketed segment was found, so the output rebuilds the matched text instead
				// of an Arrow.
				valueResult = PairFrame.nil;
				env = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) valueResult.getHead() );
				// The StringSymbol argument is '$', '{', the Space0 items, '$', the IdSymbol items
				// and the Space1 items, in that order. ParseString of S1 follows it, so the
				// unmatched tail is still processed.
				return env.lookupVariable( RuleSymbols.ConcatMarker ).apply( env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S0 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.StringSymbol ).apply( AtomTable.DollarChar.crossCons( AtomTable.OpenBraceChar.crossCons( env.lookupVariable( RuleSymbols.Space0 ).crossAppend( AtomTable.DollarChar.crossCons( env.lookupVariable( RuleSymbols.IdSymbol ).crossAppend( env.lookupVariable( RuleSymbols.Space1 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) ) ) ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S1 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals );
			}
		}
		/// <summary>
		/// Accepts only a SegmentAtom and matches its item list. Any other parse result gives the
		/// empty stream, which selects the fallback branch in BuildConditional.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp is SegmentAtom)
			{return MatchSegmentHead( ( (SegmentAtom)exp ).segmentValue() , cframe , env , globals );}
			else
			{return KStream.theEmptyStream;}
		}
		/// <summary>
		/// Binds ArrayAccess to the first item of the segment, whatever it is, and matches the
		/// rest. An empty segment fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding( new Binding( RuleSymbols.ArrayAccess , exp.car ) );
				exp = exp.cdr;
			}
			else
			{return KStream.theEmptyStream;}
			return MatchSegmentBody( exp , exp , cframe , env , globals );
		}
		/// <summary>
		/// Binds Spaces to the run of spaces after the ArrayAccess item, then requires a closing
		/// brace. Label 7 handles check results with several frames.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			// Created before the loop like the other runs, so setEnd keeps Spaces equal to the
			// consumed spaces.
			cframe = cframe.addBinding( new Binding( RuleSymbols.Spaces , sa ) );
			for(;exp != Compound.nil;sa.setEnd(exp))
			{
				if((ret = CheckSegmentKeyword( exp.car , tcframe , env , globals )) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if(ret.isSingletonStream())
					{tcframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) ret.getHead();}
					else
					{return ret.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 7 , new object[] {exp, iseg, env, globals} ) );}
				}
				else
				{return MatchSegmentEnd(exp , cframe , env , globals );}
			}
			return MatchSegmentEnd(exp , cframe , env , globals );
		}
		/// <summary>
		/// Exact SpaceChar equality, returning the frame unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSegmentKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!exp.equalp( AtomTable.SpaceChar ))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Requires '}' right after the spaces. Everything after it becomes S2.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp( AtomTable.CloseBraceChar ))
			{exp = exp.cdr;}
			else
			{return KStream.theEmptyStream;}
			return BindSegmentTail( exp , exp , cframe , env , globals );
		}
		/// <summary>
		/// Binds S2 to the items after the closing brace. It is empty when the brace ended the
		/// segment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{return cframe = cframe.addBinding( new Binding( RuleSymbols.S2 , new SegmentAtom(exp, Compound.nil) ) );}
		/// <summary>
		/// Entry matcher for rule 0 (closureid 0). It has the same "${" and leading-spaces shape as
		/// rule 1, but the identifier follows the spaces directly, with no second '$'.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInitialRule(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			return MatchInitialSegments(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Prefix scan for rule 0. It stops at the first "${" that completes a match, and label 5
		/// resumes from one item past it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInitialSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			// S0 is bound before the loop and extended by setEnd. The saved tcframe lets label 5
			// rebuild S0 from scratch.
			cframe = cframe.addBinding( new Binding( RuleSymbols.S0 , sa ) );
			for(;exp != Compound.nil;exp = exp.cdr, sa.setEnd(exp))
			{
				// The promise stores the matching position, iseg, the frame without S0, env and
				// globals. call restarts from the position's cdr.
				if((ret = MatchInitialLiterals( exp , cframe , env , globals )) != KStream.theEmptyStream)
				{return ret.interleave( (Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new GenericPromise( this , 5 , new object[] {exp, iseg, tcframe, env, globals} ) );}
			}
			// Always the empty stream, because MatchInitialLiterals needs at least '$' and '{'.
			return MatchInitialLiterals( exp , cframe , env , globals );
		}
		/// <summary>
		/// Requires '$' followed by '{'. Space0 then starts right after the brace.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInitialLiterals(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp( AtomTable.DollarChar ))
			{exp = exp.cdr;}
			else
			{return KStream.theEmptyStream;}
			if(exp != Compound.nil && exp.car.equalp( AtomTable.OpenBraceChar ))
			{exp = exp.cdr;}
			else
			{return KStream.theEmptyStream;}
			return MatchInitialBindings( exp , exp , cframe , env , globals );
		}
		/// <summary>
		/// Binds Space0 to the spaces after "${" and then hands over to MatchInitialTail.
		/// Several-frame results go through label 4.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInitialBindings(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			// setEnd in the loop step keeps this segment matched to the spaces consumed.
			cframe = cframe.addBinding( new Binding( RuleSymbols.Space0 , sa ) );
			for(;exp != Compound.nil;sa.setEnd(exp))
			{
				if((ret = CheckInitialKeyword( exp.car , tcframe , env , globals )) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if(ret.isSingletonStream())
					{tcframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) ret.getHead();}
					else
					{return ret.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 4 , new object[] {exp, iseg, env, globals} ) );}
				}
				else
				{return MatchInitialTail(exp , cframe , env , globals );}
			}
			return MatchInitialTail(exp , cframe , env , globals );
		}
		/// <summary>
		/// Exact SpaceChar equality.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckInitialKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!exp.equalp( AtomTable.SpaceChar ))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Requires one item that fails the NoCharacter test (CheckRepeatedHead inverts it). Label
		/// 3 then starts IdSymbol at that item's cell. An empty remainder fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInitialTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil)
			{return CheckRepeatedHead( exp.car , cframe , env , globals ).flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 3 , new object[] {exp.cdr, exp, env, globals} ) );}
			else
			{return KStream.theEmptyStream;}
		}
		/// <summary>
		/// Binds IdSymbol to the longest run from iseg whose items fail the NoCharacter test, then
		/// moves on to trailing spaces. Several-frame results go through label 2. Example: at (a b
		/// space } x), with a and b failing and the space passing, IdSymbol=(a b) and the space
		/// goes to Space1.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			// The segment starts at the already-checked first item, so the identifier never comes
			// out empty.
			cframe = cframe.addBinding( new Binding( RuleSymbols.IdSymbol , sa ) );
			for(;exp != Compound.nil;sa.setEnd(exp))
			{
				if((ret = CheckRepeatedItem( exp.car , tcframe , env , globals )) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if(ret.isSingletonStream())
					{tcframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) ret.getHead();}
					else
					{return ret.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 2 , new object[] {exp, iseg, env, globals} ) );}
				}
				else
				{return MatchRepeatedTail(exp , cframe , env , globals );}
			}
			return MatchRepeatedTail(exp , cframe , env , globals );
		}
		/// <summary>
		/// Inversion of CheckRepeatedType: it succeeds for items that fail the NoCharacter test.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRepeatedItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(CheckRepeatedType( exp , cframe , env , globals ) != KStream.theEmptyStream)
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Inversion of CheckRepeatedTypeAlt, used only for the first identifier item.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRepeatedHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(CheckRepeatedTypeAlt( exp , cframe , env , globals ) != KStream.theEmptyStream)
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Starts Space1 at the item that ended the identifier.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{return MatchRepeatedBindings( exp , exp , cframe , env , globals );}
		/// <summary>
		/// Binds Space1 to the spaces after the identifier, then binds everything after them as S1.
		/// As in rule 1, no closing brace is checked here.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedBindings(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( iseg , exp );
			
			cframe = cframe.addBinding( new Binding( RuleSymbols.Space1 , sa ) );
			for(;exp != Compound.nil;sa.setEnd(exp))
			{
				if((ret = CheckRepeatedKeyword( exp.car , tcframe , env , globals )) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// Several-frame results go through label 1, which re-enters this method with
					// the same segment start.
					if(ret.isSingletonStream())
					{tcframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) ret.getHead();}
					else
					{return ret.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 1 , new object[] {exp, iseg, env, globals} ) );}
				}
				else
				{return MatchRepeatedEnd(exp , cframe , env , globals );}
			}
			return MatchRepeatedEnd(exp , cframe , env , globals );
		}
		/// <summary>
		/// Exact SpaceChar equality.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRepeatedKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!exp.equalp( AtomTable.SpaceChar ))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Passes the position after Space1 on as the start of S1.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{return BindRepeatedRemainder( exp , exp , cframe , env , globals );}
		/// <summary>
		/// Binds S1 to the remaining items and returns the completed rule-0 frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRepeatedRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{return cframe = cframe.addBinding( new Binding( RuleSymbols.S1 , new SegmentAtom(exp, Compound.nil) ) );}
		/// <summary>
		/// NoCharacter type test for the identifier run of rule 0.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRepeatedType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!AMHelper.isType( RuleSymbols.NoCharacter, exp, env, globals))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Same NoCharacter test, reached through CheckRepeatedHead.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRepeatedTypeAlt(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!AMHelper.isType( RuleSymbols.NoCharacter, exp, env, globals))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Forwards to BuildRepeated. apply and label 6 both enter through here.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildRepeatedStart(Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){return BuildRepeated( env , globals );}
		/// <summary>
		/// Rule-0 builder. It works like BuildConditional but parses S1 with
		/// ParseBracketArrayAccess and, on success, puts a conditional on the ArrayAccess value
		/// inside the Arrow.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildRepeated(Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// As in BuildConditional, the arguments are an empty Segment followed by the S1 items,
			// and only the first parse result is kept.
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp result = env.lookupVariable( RuleSymbols.ParseBracketArrayAccess ).apply( env.lookupVariable( RuleSymbols.Segment ).apply( Compound.nil , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.S1 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable valueResult = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			
			// Succeeds when the head is a SegmentAtom with a first item, optional spaces and then
			// '}'. The frame binds ArrayAccess and S2; the spaces are skipped without a binding.
			if((valueResult = MatchRepeatedAtom( result , cframe , env , globals )) != KStream.theEmptyStream)
			{
				env = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) valueResult.getHead() );
				// EmptySegmentCheck is applied to ArrayAccess, and its result stream is flatmapped
				// through an ifinternalfunction that runs ifmethod with label 2226 or 2225. The
				// Arrow of that value sits between ParseString of S0 and ParseString of S2 inside
				// ConcatMarker.
				return env.lookupVariable( RuleSymbols.ConcatMarker ).apply( env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S0 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.Arrow ).apply( env.lookupVariable( RuleSymbols.EmptySegmentCheck ).apply( env.lookupVariable( RuleSymbols.ArrayAccess ).crossCons( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new ifinternalfunction( 2226 , 2225 , this , env , globals ) ).crossCons(  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S2 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals );
			}
			else
			{
				// Fallback when the S1 parse did not give the bracketed form.
				valueResult = PairFrame.nil;
				env = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) valueResult.getHead() );
				// Rebuilds '$', '{', Space0, IdSymbol and Space1 as a StringSymbol, with no '$'
				// before IdSymbol (rule 0 never matched one), followed by ParseString of S1.
				return env.lookupVariable( RuleSymbols.ConcatMarker ).apply( env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S0 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.StringSymbol ).apply( AtomTable.DollarChar.crossCons( AtomTable.OpenBraceChar.crossCons( env.lookupVariable( RuleSymbols.Space0 ).crossAppend( env.lookupVariable( RuleSymbols.IdSymbol ).crossAppend( env.lookupVariable( RuleSymbols.Space1 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) ) ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  env.lookupVariable( RuleSymbols.ParseString ).apply( env.lookupVariable( RuleSymbols.S1 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals ).crossCons(  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Compound.nil ) ) ) , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null , globals );
			}
		}
		/// <summary>
		/// Accepts only a SegmentAtom. Anything else gives the empty stream and so the fallback in
		/// BuildRepeated.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp is SegmentAtom)
			{return MatchRepeatedHead( ( (SegmentAtom)exp ).segmentValue() , cframe , env , globals );}
			else
			{return KStream.theEmptyStream;}
		}
		/// <summary>
		/// Binds ArrayAccess to the first item of the segment. An empty segment fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding( new Binding( RuleSymbols.ArrayAccess , exp.car ) );
				exp = exp.cdr;
			}
			else
			{return KStream.theEmptyStream;}
			return MatchRepeatedBody( exp , exp , cframe , env , globals );
		}
		/// <summary>
		/// Skips the spaces after the ArrayAccess item without binding them, unlike
		/// MatchSegmentBody, then requires '}'. Several-frame results go through label 0.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tcframe = cframe;
			
			// The loop has no step: exp advances in the body only when a space is consumed.
			for(;exp != Compound.nil;)
			{
				if((ret = CheckRepeatedLiteral( exp.car , tcframe , env , globals )) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if(ret.isSingletonStream())
					{tcframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) ret.getHead();}
					else
					{return ret.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 0 , new object[] {exp, iseg, env, globals} ) );}
				}
				else
				{return MatchRepeatedOptional(exp , cframe , env , globals );}
			}
			return MatchRepeatedOptional(exp , cframe , env , globals );
		}
		/// <summary>
		/// Exact SpaceChar equality.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRepeatedLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(!exp.equalp( AtomTable.SpaceChar ))
			{return KStream.theEmptyStream;}
			return cframe;
		}
		/// <summary>
		/// Requires '}' right after the spaces. The items after it become S2.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedOptional(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil && exp.car.equalp( AtomTable.CloseBraceChar ))
			{exp = exp.cdr;}
			else
			{return KStream.theEmptyStream;}
			return BindRepeatedOptional( exp , exp , cframe , env , globals );
		}
		/// <summary>
		/// Binds S2 to the items after the brace and returns the frame that BuildRepeated adjoins.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRepeatedOptional(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{return cframe = cframe.addBinding( new Binding( RuleSymbols.S2 , new SegmentAtom(exp, Compound.nil) ) );}
		/// <summary>
		/// Continuation dispatcher for every GenericPromise and GenericInternalFunction made in
		/// this class, with arg as the frame produced by the previous step. The labels come in
		/// three groups. Labels 0–4, 7–11, 16 and 17 resume a run matcher with the stored position
		/// and segment start, using arg as the frame. Labels 5, 12, 14 and 18 restart a prefix scan
		/// one item later from a saved frame. Labels 6, 13, 15 and 19 build an expansion.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnFlowable = null;
			switch(label)
			{
				// From MatchRepeatedBody: state holds the position after the consumed space, the
				// segment start, env and globals.
				case 0:
					returnFlowable = MatchRepeatedBody( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				case 1:
					returnFlowable = MatchRepeatedBindings( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				// Labels 2 and 3 both re-enter MatchRepeatedSegments. Label 2 comes from the
				// identifier loop itself, and label 3 from MatchInitialTail with the first
				// identifier item as segment start.
				case 2:
					returnFlowable = MatchRepeatedSegments( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				case 3:
					returnFlowable = MatchRepeatedSegments( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				case 4:
					returnFlowable = MatchInitialBindings( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				// Promise from MatchInitialSegments. The stored position is where "${" matched, so
				// its cdr is the next candidate split. The frame is the stored one, not arg, so S0
				// is bound anew.
				case 5:
					returnFlowable = MatchInitialSegments( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2] , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[4] );
					break;
				// Builds one rule-0 expansion for a matched frame. state[0] is globals, and env is
				// the closure's own environment extended with the head of arg.
				case 6:
					// The extended environment goes through the static field
					// InternalFunction.addjoinresult and is read back at once on the next line.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead() );
					returnFlowable = BuildRepeatedStart( Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult , (Zenletia.Kablok.Runtime.evaluator.Globals) state[0] );
					break;
				// From MatchSegmentBody while matching the parsed S1 segment in BuildConditional.
				case 7:
					returnFlowable = MatchSegmentBody( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				// From MatchSuffixSegments, continuing the Space1 run of rule 1.
				case 8:
					returnFlowable = MatchSuffixSegments( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				// Labels 9 and 10 both re-enter MatchSuffixBindings. Label 9 comes from its own
				// loop, and label 10 from MatchNestedTail with the first identifier item as
				// segment start.
				case 9:
					returnFlowable = MatchSuffixBindings( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				case 10:
					returnFlowable = MatchSuffixBindings( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				// From MatchNestedBindings, continuing the Space0 run of rule 1.
				case 11:
					returnFlowable = MatchNestedBindings( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				// Promise from MatchNestedSegments: restart the rule-1 prefix scan from the item
				// after the matched '$'.
				case 12:
					returnFlowable = MatchNestedSegments( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2] , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[4] );
					break;
				// Builds one rule-1 expansion for each frame when apply was called with
				// CallXOperator.
				case 13:
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead() );
					returnFlowable = BuildConditionalStart( Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult , (Zenletia.Kablok.Runtime.evaluator.Globals) state[0] );
					break;
				// Promise from MatchWithoutLiteralSegments: restart the rule-2 scan after the
				// matched quote position.
				case 14:
					returnFlowable = MatchWithoutLiteralSegments( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2] , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[4] );
					break;
				// Builds one rule-2 expansion per matched frame.
				case 15:
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead() );
					returnFlowable = BuildOptionalExpansion( Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult , (Zenletia.Kablok.Runtime.evaluator.Globals) state[0] );
					break;
				// Labels 16 and 17 both continue the Digits run of rule 3. Label 17 comes from
				// MatchLeadingLiteral with the first digit as segment start, and label 16 from the
				// run loop itself.
				case 16:
					returnFlowable = MatchSegmentsTail( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				case 17:
					returnFlowable = MatchSegmentsTail( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0] , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[3] );
					break;
				// Promise from MatchSegments: restart the rule-3 scan one item past the matched
				// '$'.
				case 18:
					returnFlowable = MatchSegments( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1] , (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2] , (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3] , (Zenletia.Kablok.Runtime.evaluator.Globals) state[4] );
					break;
				// Builds one rule-3 expansion per matched frame.
				case 19:
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead() );
					returnFlowable = BuildExpansion( Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult , (Zenletia.Kablok.Runtime.evaluator.Globals) state[0] );
					break;
			}
			// A label outside 0–19 leaves the result null.
			return returnFlowable;
		}
		/// <summary>
		/// Selects the rule apply runs: 0 is the "${" identifier rule built by BuildRepeated, 1 the
		/// "${ $" identifier rule, 2 the quote rule, and 3 the '$' digit rule. Set only by the
		/// constructor.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// Passes env to the base closure, whose env is later extended with match frames. The
		/// globals argument is not stored.
		/// </summary>
		public PatternClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env){closureid = cid;}
		/// <summary>
		/// Runs the selected rule's matcher on args. The exp parameter works as a mode marker,
		/// compared by reference with RuleSymbols.CallXOperator. With the marker, every match
		/// (every split point) is expanded lazily through flatmap. Without it, only the first
		/// frame's expansion is built, so later alternatives are never forced.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable retvalue = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frmflw = null;
			switch( closureid )
			{
				// Rule 3: '$' then digits. With CallXOperator, each frame goes through label 19.
				case 3:
					frmflw = MatchAll( args , env , globals );
					if( frmflw != KStream.theEmptyStream )
					{
						// The reference comparison means only that exact marker object turns on
						// the all-matches path.
						if( (object)exp != (object)RuleSymbols.CallXOperator)
						{
							retvalue = BuildExpansion( env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) frmflw.getHead() ) , globals );
						}
						else
					{retvalue = frmflw.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 19 , new object[]{globals} ) );}
					}
				
					break;
				// Rule 2: quote atom. Label 15 handles each frame in the all-matches mode.
				case 2:
					frmflw = MatchWithoutLiteral( args , env , globals );
					if( frmflw != KStream.theEmptyStream )
					{
						if( (object)exp != (object)RuleSymbols.CallXOperator)
						{
							retvalue = BuildOptionalExpansion( env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) frmflw.getHead() ) , globals );
						}
						else
					{retvalue = frmflw.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 15 , new object[]{globals} ) );}
					}
				
					break;
				// Rule 1: "${", spaces, '$', identifier. Label 13 handles each frame in the
				// all-matches mode.
				case 1:
					frmflw = MatchNestedStart( args , env , globals );
					if( frmflw != KStream.theEmptyStream )
					{
						if( (object)exp != (object)RuleSymbols.CallXOperator)
						{
							retvalue = BuildConditionalStart( env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) frmflw.getHead() ) , globals );
						}
						else
					{retvalue = frmflw.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 13 , new object[]{globals} ) );}
					}
				
					break;
				// Rule 0: "${", spaces, identifier. Label 6 handles each frame in the all-matches
				// mode.
				case 0:
					frmflw = MatchInitialRule( args , env , globals );
					if( frmflw != KStream.theEmptyStream )
					{
						if( (object)exp != (object)RuleSymbols.CallXOperator)
						{
							retvalue = BuildRepeatedStart( env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame) frmflw.getHead() ) , globals );
						}
						else
					{retvalue = frmflw.flatmap( (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction( this , 6 , new object[]{globals} ) );}
					}
				
					break;
			}
			// No match. In CallXOperator mode the result is the empty stream. Otherwise a
			// SymbolAtom exp is returned unchanged, and any other exp throws
			// OutOfTheLanguageException with exp.
			if( frmflw == KStream.theEmptyStream )
			if( (object)exp == (object)RuleSymbols.CallXOperator )
			retvalue = KStream.theEmptyStream ;
			else
			if( exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom )
			retvalue = exp ;
			else
			throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException( exp );
			// After a successful match this is the built expansion or the flatmapped stream of
			// expansions.
			return retvalue ;
		}
	}
}
