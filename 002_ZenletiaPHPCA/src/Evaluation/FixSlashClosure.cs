/*
 * Rewrites a path string by one rule chosen at construction: it strips a leading dot and the
 * separators after it, collapses a run of two or more backslashes into one, replaces a forward
 * slash with a backslash, or returns its single argument unchanged. Each rule first matches its
 * argument's character list into a Frame that binds SourceOne, SourceTwo or Source. A Build method
 * then looks those names up in the environment adjoined with that frame, reassembles the
 * characters and hands the string to the function bound to FixSlashSymbol. Matches come back as
 * streams of frames. Alternatives are joined with interleave over GenericPromise objects, and
 * later stages are chained with flatmap over GenericInternalFunction objects; both re-enter
 * through call with a numeric label.
 */
namespace Zenletia.PHPCA.Evaluation
{
	using System;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.utils;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

	/// <summary>
	/// closureid picks the rule in apply: 3 is the dot prefix, 2 the double backslash, 1 the slash,
	/// and 0 returns the argument unchanged. The deferred steps of all rules share the labels 0 to
	/// 10 handled in call.
	/// </summary>
	[Serializable]
	public class FixSlashClosure : ClosureAtom
	{
	/// <summary>
	/// Exactly one argument is accepted; an empty list or two or more arguments give the empty
	/// stream, which apply treats as no match. Matching starts from the empty frame PairFrame.nil.
	/// </summary>
	public Flowable MatchDotPrefixArgs(Compound exp, Environment env, Globals globals)
	{
		Frame cframe=PairFrame.nil;
		if(!(exp==Compound.nil)&&(exp.cdr==Compound.nil))
			return MatchDotPrefixString(exp.car,cframe,env,globals);
		else
			return KStream.theEmptyStream; // FALSE 
	}
	public Flowable MatchDotPrefixString(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		if(exp is StringAtom)
			return MatchDotPrefixChars(((StringAtom)(exp)).toCharList(),cframe,env,globals);
		else
			return KStream.theEmptyStream; // FALSE 
	}
	/// <summary>
	/// The first character must be '.' and at least one more character must follow; anything else
	/// fails with the empty stream.
	/// </summary>
	public Flowable MatchDotPrefixChars(Compound exp,Frame cframe,Environment env,Globals globals)
	{
		// SECTION: EXP_SIMENC_SEQ 
		if(!(exp==Compound.nil)&&exp.car.equalp(LiteralAtoms.DotChar)) 
			exp=exp.cdr;
		else
			return KStream.theEmptyStream; // FALSE 
		// SECTION: EXP_SIMPLES_SEQ 
		if(exp!=Compound.nil)
		{
			// This yields a frame when the second character is a backslash or a slash. Label 9
			// continues each such frame in SkipDotPrefixSeparators on the characters after it.
			Flowable first=MatchFirstSeparator(exp.car,cframe,env,globals);
			return first.flatmap(new GenericInternalFunction(this,9,new object[]{exp.cdr,exp,env,globals}));
		}
		else
			return KStream.theEmptyStream; // FALSE 
	}
	/// <summary>
	/// Greedily consumes further backslashes or slashes, then binds SourceOne to whatever is left.
	/// Example: for the characters dot, backslash, slash, f, o, o the loop starts at the slash,
	/// consumes it, stops at f and binds SourceOne to f, o, o. If only separators follow the dot,
	/// the loop runs off the end and SourceOne is bound to the empty segment.
	/// </summary>
	public Flowable SkipDotPrefixSeparators(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
	{
		Flowable fl=null;
		Frame ncframe=cframe;
		while(!(exp==Compound.nil))
		{
			if(!((fl=MatchNextSeparator(exp.car,ncframe,env,globals))==KStream.theEmptyStream))
			{
				exp=exp.cdr;
				// A single frame means the character matched only one way, so the loop advances in
				// place. Several frames are each continued through label 8 from the next
				// character.
				if(fl.isSingletonStream()) // FIND A s.sing 
					ncframe=(Frame)fl.getHead();
				else
				{
					return fl.flatmap(new GenericInternalFunction(this,8,new object[]{exp,iseg,env,globals}));
				} // NOT SINGLETON  
			} 
			else
				return BindDotPrefixRest(exp,cframe,env,globals); // OUT OF NON-EMPTY 
		} // OUT OF (EXP...) = NIL 
		return BindDotPrefixRest(exp,cframe,env,globals); // OUT OF (EXP...) = NIL 
	}
	public Flowable MatchNextSeparator(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		return MatchNextBackslashOrSlash(exp,cframe,env,globals);
	}
	public Flowable MatchFirstSeparator(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		return MatchFirstBackslashOrSlash(exp,cframe,env,globals);
	}
	public Flowable BindDotPrefixRest(Compound exp,Frame cframe,Environment env,Globals globals)
	{
		return BindDotPrefixRestSegment(exp,exp,cframe,env,globals);
	}
	public Flowable BindDotPrefixRestSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
	{
		// SegmentAtom(exp, nil) spans from exp to the end of the list. The extended frame is
		// itself returned as the result stream.
		return cframe=cframe.addBinding(new Binding(TranslatorSymbols.SourceOneSymbol,new SegmentAtom(exp,Compound.nil))); 
	}
	public Flowable MatchNextBackslashOrSlash(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		Frame cframe1=cframe;
		Flowable lazy2=null;
		lazy2=MatchNextBackslash(exp,cframe,env,globals);
		Flowable tmp0=lazy2;
		// The backslash test runs now; the slash test is held in a promise (label 7) and
		// interleaved, so frames from both alternatives are merged. For any one character at most
		// one of the two can succeed.
		return tmp0.interleave(new GenericPromise(this,7,new object[]{exp,cframe1,env,globals}));
	}
	public Flowable MatchNextSlash(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		if(!(exp.equalp(LiteralAtoms.SlashChar))) 
			return KStream.theEmptyStream; // FALSE 
		else
			return cframe;
	}
	public Flowable MatchNextBackslash(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		if(!(exp.equalp(LiteralAtoms.BackslashChar))) 
			return KStream.theEmptyStream; // FALSE 
		else
			return cframe;
	}
	public Flowable MatchFirstBackslashOrSlash(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		Frame cframe1=cframe;
		Flowable lazy2=null;
		lazy2=MatchFirstBackslash(exp,cframe,env,globals);
		Flowable tmp1=lazy2;
		return tmp1.interleave(new GenericPromise(this,6,new object[]{exp,cframe1,env,globals}));
	}
	public Flowable MatchFirstSlash(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		if(!(exp.equalp(LiteralAtoms.SlashChar))) 
			return KStream.theEmptyStream; // FALSE 
		else
			return cframe;
	}
	public Flowable MatchFirstBackslash(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		if(!(exp.equalp(LiteralAtoms.BackslashChar))) 
			return KStream.theEmptyStream; // FALSE 
		else
			return cframe;
	}
	/// <summary>
	/// SourceOne is read from env, which apply or label 10 has adjoined with the match frame. It
	/// goes as a character list to the function bound to StringSymbol, and the binding of
	/// FixSlashSymbol is applied to a one-element list holding that result, with null passed as
	/// exp.
	/// </summary>
	public Flowable BuildDotPrefixResult(Environment env,Globals globals)
	{
		return env.lookupVariable(TranslatorSymbols.FixSlashSymbol).apply(env.lookupVariable(TranslatorSymbols.StringSymbol).apply(env.lookupVariable(TranslatorSymbols.SourceOneSymbol).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);
	}
	public Flowable MatchDoubleBackslashArgs(Compound exp,Environment env,Globals globals)
	{
		Frame cframe=PairFrame.nil;
		if(!(exp==Compound.nil)&&(exp.cdr==Compound.nil))
			return MatchDoubleBackslashString(exp.car,cframe,env,globals);
		else
			return KStream.theEmptyStream; // FALSE 
	}
	public Flowable MatchDoubleBackslashString(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		if(exp is StringAtom)
			return MatchDoubleBackslashChars(((StringAtom)(exp)).toCharList(),cframe,env,globals);
		else
			return KStream.theEmptyStream; // FALSE 
	}
	public Flowable MatchDoubleBackslashChars(Compound exp,Frame cframe,Environment env,Globals globals)
	{
		return ScanDoubleBackslash(exp,exp,cframe,env,globals);
	}
	/// <summary>
	/// Looks for the leftmost position where two backslashes start. SourceOne is bound once, to a
	/// SegmentAtom running from iseg up to exp.
	/// </summary>
	public Flowable ScanDoubleBackslash(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
	{
		Frame cframe1=cframe;
		Flowable lazy2=null;
		// setEnd below moves this segment's end as the scan advances, so the value already bound
		// in the frame always covers exactly the characters passed over.
		SegmentAtom myself=new SegmentAtom(iseg,exp);
		cframe=cframe.addBinding(new Binding(TranslatorSymbols.SourceOneSymbol,myself));
		while(!(exp==Compound.nil))
		{
			if(!((lazy2=MatchDoubleBackslashAt(exp,cframe,env,globals))==KStream.theEmptyStream))
			{
				// The match found here comes first. Promise label 4 restarts the scan one
				// character later from cframe1, the frame without SourceOne, and with a fresh
				// segment. Example: for x, three backslashes, y, the first result has SourceOne x
				// and SourceTwo y; the restart at the second backslash gives SourceOne x plus one
				// backslash.
				return lazy2.interleave(new GenericPromise(this,4,new object[]{exp,iseg,cframe1,env,globals}));
			}
			exp=exp.cdr;
			myself.setEnd(exp);
		}
		// exp is nil here, so this returns the empty stream: a string without a double backslash
		// does not match.
		return MatchDoubleBackslashAt(exp,cframe,env,globals);
	}
	public Flowable MatchDoubleBackslashAt(Compound exp,Frame cframe,Environment env,Globals globals)
	{
		// SECTION: EXP_SIMENC_SEQ 
		if(!(exp==Compound.nil)&&exp.car.equalp(LiteralAtoms.BackslashChar)) 
			exp=exp.cdr;
		else
			return KStream.theEmptyStream; // FALSE 
		// SECTION: EXP_SIMPLES_SEQ 
		if(exp!=Compound.nil)
		{
			Flowable second=MatchSecondBackslash(exp.car,cframe,env,globals);
			// Label 3 sends each frame from the second-backslash test into SkipExtraBackslashes on
			// the characters after it.
			return second.flatmap(new GenericInternalFunction(this,3,new object[]{exp.cdr,exp,env,globals}));
		}
		else
			return KStream.theEmptyStream; // FALSE 
	}
	/// <summary>
	/// Same loop as SkipDotPrefixSeparators, but it skips only backslashes and binds SourceTwo to
	/// what remains.
	/// </summary>
	public Flowable SkipExtraBackslashes(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
	{
		Flowable fl=null;
		Frame ncframe=cframe;
		while(!(exp==Compound.nil))
		{
			if(!((fl=MatchExtraBackslash(exp.car,ncframe,env,globals))==KStream.theEmptyStream))
			{
				exp=exp.cdr;
				if(fl.isSingletonStream()) // FIND A s.sing 
					ncframe=(Frame)fl.getHead();
				else
				{
					return fl.flatmap(new GenericInternalFunction(this,2,new object[]{exp,iseg,env,globals}));
				} // NOT SINGLETON  
			} 
			else
				return BindDoubleBackslashRest(exp,cframe,env,globals); // OUT OF NON-EMPTY 
		} // OUT OF (EXP...) = NIL 
		return BindDoubleBackslashRest(exp,cframe,env,globals); // OUT OF (EXP...) = NIL 
	}
	public Flowable MatchExtraBackslash(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		if(!(exp.equalp(LiteralAtoms.BackslashChar))) 
			return KStream.theEmptyStream; // FALSE 
		else
			return cframe;
	}
	public Flowable MatchSecondBackslash(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		if(!(exp.equalp(LiteralAtoms.BackslashChar))) 
			return KStream.theEmptyStream; // FALSE 
		else
			return cframe;
	}
	public Flowable BindDoubleBackslashRest(Compound exp,Frame cframe,Environment env,Globals globals)
	{
		return BindDoubleBackslashRestSegment(exp,exp,cframe,env,globals);
	}
	public Flowable BindDoubleBackslashRestSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
	{
		return cframe=cframe.addBinding(new Binding(TranslatorSymbols.SourceTwoSymbol,new SegmentAtom(exp,Compound.nil)));
	}
	public Flowable BuildDoubleBackslashResult(Environment env,Globals globals)
	{
		// The string is rebuilt as SourceOne, one backslash, then SourceTwo, so the whole run
		// shrinks to a single backslash.
		return env.lookupVariable(TranslatorSymbols.FixSlashSymbol).apply(env.lookupVariable(TranslatorSymbols.StringSymbol).apply(env.lookupVariable(TranslatorSymbols.SourceOneSymbol).crossAppend(LiteralAtoms.BackslashChar.crossCons(env.lookupVariable(TranslatorSymbols.SourceTwoSymbol).crossAppend(Compound.nil))),null,globals).crossCons(Compound.nil),null,globals);
	}
	public Flowable MatchSlashArgs(Compound exp,Environment env,Globals globals)
	{
		Frame cframe=PairFrame.nil;
		if(!(exp==Compound.nil)&&(exp.cdr==Compound.nil))
			return MatchSlashString(exp.car,cframe,env,globals);
		else
			return KStream.theEmptyStream; // FALSE 
	}
	public Flowable MatchSlashString(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		if(exp is StringAtom)
			return MatchSlashChars(((StringAtom)(exp)).toCharList(),cframe,env,globals);
		else
			return KStream.theEmptyStream; // FALSE 
	}
	public Flowable MatchSlashChars(Compound exp,Frame cframe,Environment env,Globals globals)
	{
		return ScanSlash(exp,exp,cframe,env,globals);
	}
	/// <summary>
	/// Uses the same mutating-segment scan as ScanDoubleBackslash, but looks for one slash; label 0
	/// restarts the scan past the slash it found.
	/// </summary>
	public Flowable ScanSlash(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
	{
		Frame cframe1=cframe;
		Flowable lazy2=null;
		SegmentAtom myself=new SegmentAtom(iseg,exp);
		cframe=cframe.addBinding(new Binding(TranslatorSymbols.SourceOneSymbol,myself));
		while(!(exp==Compound.nil))
		{
			if(!((lazy2=MatchSlashAt(exp,cframe,env,globals))==KStream.theEmptyStream))
			{
				return lazy2.interleave(new GenericPromise(this,0,new object[]{exp,iseg,cframe1,env,globals}));
			}
			exp=exp.cdr;
			myself.setEnd(exp);
		}
		return MatchSlashAt(exp,cframe,env,globals);
	}
	public Flowable MatchSlashAt(Compound exp,Frame cframe,Environment env,Globals globals)
	{
		// SECTION: EXP_SIMENC_SEQ 
		if(!(exp==Compound.nil)&&exp.car.equalp(LiteralAtoms.SlashChar)) 
			exp=exp.cdr;
		else
			return KStream.theEmptyStream; // FALSE 
		// SourceTwo gets everything after the slash. Example: for a, slash, b the scan passes a,
		// matches at the slash, and leaves SourceOne as a and SourceTwo as b.
		return BindSlashRestSegment(exp,exp,cframe,env,globals);
	}
	public Flowable BindSlashRestSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
	{
		return cframe=cframe.addBinding(new Binding(TranslatorSymbols.SourceTwoSymbol,new SegmentAtom(exp,Compound.nil)));
	}
	public Flowable BuildSlashResult(Environment env,Globals globals)
	{
		// A backslash goes where the slash was: a, slash, b becomes a, backslash, b.
		return env.lookupVariable(TranslatorSymbols.FixSlashSymbol).apply(env.lookupVariable(TranslatorSymbols.StringSymbol).apply(env.lookupVariable(TranslatorSymbols.SourceOneSymbol).crossAppend(LiteralAtoms.BackslashChar.crossCons(env.lookupVariable(TranslatorSymbols.SourceTwoSymbol).crossAppend(Compound.nil))),null,globals).crossCons(Compound.nil),null,globals);
	}
	/// <summary>
	/// Any single argument matches, whatever its type, and is bound to Source. BuildSourceResult
	/// then returns it unchanged.
	/// </summary>
	public Flowable MatchSourceArgs(Compound exp,Environment env,Globals globals)
	{
		Frame cframe=PairFrame.nil;
		// FIND CHECKER 
		if(!(exp==Compound.nil)&&(exp.cdr==Compound.nil)) 
		{
			cframe=cframe.addBinding(new Binding(TranslatorSymbols.SourceSymbol,exp.car));
			return cframe;
		}
		else
			return KStream.theEmptyStream; // FALSE 
	}
	public Flowable BuildSourceResult(Environment env,Globals globals)
	{
		return env.lookupVariable(TranslatorSymbols.SourceSymbol);
	}
	/// <summary>
	/// Resumes deferred work by label. For the flatmap labels, arg is the frame produced by the
	/// previous stage; the promise labels 0, 4, 6 and 7 use only state.
	/// </summary>
	public override Flowable call(int label,object[] state,Sexp arg)
	{
		Flowable tmp0=null;
		switch(label)
		{
			// The scan restarts at the character after the match position stored in state[0],
			// using the frame saved without SourceOne.
			case 0: tmp0=ScanSlash(((Compound)(state[0])).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break;
			case 1: 
				// The adjoined environment is stored in the static field
				// InternalFunction.addjoinresult, which is shared state, before it is passed on.
				// env is this closure's own environment.
				InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				tmp0=BuildSlashResult(InternalFunction.addjoinresult,(Globals)state[0]); 
				break;
			case 2: tmp0=SkipExtraBackslashes((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
			case 3: tmp0=SkipExtraBackslashes((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
			case 4: tmp0=ScanDoubleBackslash(((Compound)(state[0])).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break;
			case 5: 
				InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				tmp0=BuildDoubleBackslashResult(InternalFunction.addjoinresult,(Globals)state[0]); 
				break;
			// Labels 6 and 7 are the slash halves of the interleaved backslash-or-slash tests.
			case 6: tmp0=MatchFirstSlash((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break;
			case 7: tmp0=MatchNextSlash((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break;
			case 8: tmp0=SkipDotPrefixSeparators((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
			case 9: tmp0=SkipDotPrefixSeparators((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
			case 10: 
				InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				tmp0=BuildDotPrefixResult(InternalFunction.addjoinresult,(Globals)state[0]); 
				break;
		}
		return tmp0;
	}
	/// <summary>
	/// Chosen by the constructor and read only by apply's switch.
	/// </summary>
	private int closureid=0;
	public FixSlashClosure(int cid,Environment env,Globals globals) : base(env)
	{
		closureid=cid;
	}
	/// <summary>
	/// When exp is not CallXOperatorSymbol, only the head frame of the match is built, eagerly.
	/// When it is, every frame is built through label 10, 5 or 1 and the results are flattened into
	/// one stream. Rule 0 always builds eagerly.
	/// </summary>
	public override Flowable apply(Compound args,Flowable exp,Globals globals)
	{
		Flowable res=null;
		Flowable tmp1=null;
		switch(closureid)
		{
			case 3:
			{
				tmp1=MatchDotPrefixArgs(args,env,globals);
				if(!((tmp1)==KStream.theEmptyStream))
					if(!((exp)==TranslatorSymbols.CallXOperatorSymbol))
					{
						res=BuildDotPrefixResult(env.adjoin((Frame)tmp1.getHead()),globals);
					}
					else
					{
						res=tmp1.flatmap(new GenericInternalFunction(this,10,new object[]{globals}));
					}
				break;
			}
			case 2:
			{
				tmp1=MatchDoubleBackslashArgs(args,env,globals);
				if(!((tmp1)==KStream.theEmptyStream))
					if(!((exp)==TranslatorSymbols.CallXOperatorSymbol))
					{
						res=BuildDoubleBackslashResult(env.adjoin((Frame)tmp1.getHead()),globals);
					}
					else
					{
						res=tmp1.flatmap(new GenericInternalFunction(this,5,new object[]{globals}));
					}
				break;
			}
			case 1:
			{
				tmp1=MatchSlashArgs(args,env,globals);
				if(!((tmp1)==KStream.theEmptyStream))
					if(!((exp)==TranslatorSymbols.CallXOperatorSymbol))
					{
						res=BuildSlashResult(env.adjoin((Frame)tmp1.getHead()),globals);
					}
					else
					{
						res=tmp1.flatmap(new GenericInternalFunction(this,1,new object[]{globals}));
					}
				break;
			}
			case 0:
			{
				tmp1=MatchSourceArgs(args,env,globals);
				if(!((tmp1)==KStream.theEmptyStream))
					res=BuildSourceResult(env.adjoin((Frame)tmp1.getHead()),globals);
				break;
			}
		}
		// On no match, CallXOperatorSymbol gets the empty stream. Otherwise a symbol exp is
		// returned as it is, and any other exp raises OutOfTheLanguageException; this includes the
		// null that the Build methods pass in.
		if(tmp1==KStream.theEmptyStream)
			if((exp)==TranslatorSymbols.CallXOperatorSymbol)
				res=KStream.theEmptyStream;
			else
				if(exp is SymbolAtom)
					res=exp;
				else
					throw new OutOfTheLanguageException(exp);
		return res;
	}
	}
}
