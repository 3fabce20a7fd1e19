namespace Zenletia.PHPCA.Evaluation
{

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;

[System.Serializable]
public class SpecialFormClosure : ClosureAtom
{
	private int closureid = 0;

	public SpecialFormClosure(int cid, Environment env, Globals globals): base(env)
	{
		this.closureid = cid;
	}

	/// <summary>
	/// Dispatches on the closure id given at construction. Ids 0 and 3 use only the first match.
	/// Ids 1 and 2 use only the first frame unless exp is the CallX operator symbol; then every
	/// frame in the match stream is mapped through call labels 3 or 7.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{
		Flowable result = null;
		Flowable vnl = null;
		switch (closureid)
		{
		case 3: 
			vnl = MatchSingleVariable(args, env, globals);
			if (vnl != null && vnl != KStream.theEmptyStream)
			{
					result = GetSingleVariable(env.adjoin((Frame) vnl.getHead()), globals);
			}
			break;
		case 2: 
			vnl = MatchListPattern(args, env, globals);
			if (vnl != null && vnl != KStream.theEmptyStream)
			{
				if (exp != TranslatorSymbols.CallXOperatorSymbol)
				{
						result = ApplyPatternMatch(env.adjoin((Frame) vnl.getHead()), globals);
				}
				else
				{
					Flowable vmerg = vnl;
					int mgclid = 7;
					object[] mgcfuvts = new object[] {globals};
						result = vmerg.flatmap(new GenericInternalFunction(this, mgclid, mgcfuvts));
				}
			}
			break;
		case 1: 
			vnl = MatchBindingList(args, env, globals);
			if (vnl != null && vnl != KStream.theEmptyStream)
			{
				if (exp != TranslatorSymbols.CallXOperatorSymbol)
				{
						result = ApplyBindingSegment(env.adjoin((Frame) vnl.getHead()), globals);
				}
				else
				{
					Flowable vncl = vnl;
					int ncclid = 3;
					object[] ncclfuvts = new object[] {globals};
						result = vncl.flatmap(new GenericInternalFunction(this, ncclid, ncclfuvts));
				}
			}
			break;
		case 0: 
			vnl = ParseTwoBindings(args, env, globals);
			if (vnl != null && vnl != KStream.theEmptyStream)
			{
					result = EmptyResult(env.adjoin((Frame) vnl.getHead()), globals);
			}
			break;
		}
		// No match: under the CallX operator an empty stream means the pattern does not apply.
		// Otherwise a symbol passes through unchanged, and any other expression is outside the
		// rule language.
		if (vnl == null || vnl == KStream.theEmptyStream)
		{
			if (exp == TranslatorSymbols.CallXOperatorSymbol)
			{
				result = KStream.theEmptyStream;
			}
			else
			{
				if (exp is SymbolAtom)
				{
					result = exp;
				}
				else
				{
					throw new OutOfTheLanguageException(exp);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Continuation entry for the lazy streams built below. Each label's state array layout must
	/// match the object[] built where that label is used. For example, labels 1, 4 and 5 expect
	/// {exp, iseg, frame, env, globals} and resume one character past exp.
	/// </summary>
	public override Flowable call(int label, System.Object[] state, Sexp arg)
	{
		Flowable _value = null;
		switch (label)
		{
		case 0: 
			_value = MatchBindingLoop((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Globals) state[3]);
			break;
		case 1: 
			_value = MatchBindingSequence(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
			break;
		case 2: 
			_value = BindSingleFrame((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
			break;
		case 3: 
			// The adjoined environment goes through the shared InternalFunction.addjoinresult
			// field before it is used.
			InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
			_value = ApplyBindingSegment(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals) state[0]);
			break;
		case 4: 
			_value = MatchPatternBody(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
			break;
		case 5: 
			_value = MatchSegmentBody(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
			break;
		case 6: 
			_value = MatchSingleElement((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
			break;
		case 7: 
			InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
			_value = ApplyPatternMatch(InternalFunction.addjoinresult, (Globals) state[0]);
			break;
		}
		return _value;
	}

	public override Flowable ifmethod(int label, Environment env, Globals globals)
	{
		Flowable _value = null;
		switch (label)
		{
		// Else branch of ApplyPatternMatch: the test failed, so the default text is returned.
		case 91: 
			_value = LiteralAtoms.DefaultText;
			break;
		// Then branch: builds the text of SourceOne followed by a backslash, and the text of
		// SourceFour. Both are passed to GetSubdir. With SourceOne "a" and SourceFour "x\y", the
		// arguments are "a\" and "x\y".
		case 92: 
			Flowable dirpart = env.lookupVariable(TranslatorSymbols.StringSymbol).apply(env.lookupVariable(TranslatorSymbols.SourceOneSymbol).crossAppend(LiteralAtoms.BackslashChar.crossCons(Compound.nil)), null, globals);
			Flowable filepart = env.lookupVariable(TranslatorSymbols.StringSymbol).apply(env.lookupVariable(TranslatorSymbols.SourceFourSymbol).crossAppend(Compound.nil), null, globals);
			_value = env.lookupVariable(TranslatorSymbols.GetSubdirSymbol).apply(dirpart.crossCons(filepart.crossCons(Compound.nil)), null, globals);
			break;
		}
		return _value;
	}

	/// <summary>
	/// Succeeds only for exactly one argument, which is bound to Source. Zero or two or more
	/// arguments give the empty stream.
	/// </summary>
	public Flowable MatchSingleVariable(Compound exp, Environment env, Globals globals)
	{
		Frame frame = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
			frame = frame.addBinding(new Binding(TranslatorSymbols.SourceSymbol, exp.car));
			return frame;
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	public Flowable GetSingleVariable(Environment env, Globals globals)
	{
		return env.lookupVariable(TranslatorSymbols.SourceSymbol);
	}

	/// <summary>
	/// The first argument is split at a backslash into SourceOne and SourceTwo. Each split is then
	/// continued by label 6 against the remaining arguments.
	/// </summary>
	public Flowable MatchListPattern(Compound exp, Environment env, Globals globals)
	{
		Frame frame = PairFrame.nil;
		if (exp != Compound.nil)
		{
			Flowable _promise_ = MatchSegmentAtom(exp.car, frame, env, globals);
			int _call_label_ = 6;
			object[] _call_state_ = new object[] {exp.cdr, env, globals};
			return _promise_.flatmap(new GenericInternalFunction(this, _call_label_, _call_state_));
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	/// <summary>
	/// After the first argument, exactly one more argument must remain, and it must be a string.
	/// </summary>
	public Flowable MatchSingleElement(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
			return MatchStringElement(exp.car, cframe, env, globals);
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	public Flowable MatchStringElement(Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp is StringAtom)
		{
			return SkipHeaderKeywords(((StringAtom) exp).toCharList(), cframe, env, globals);
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	/// <summary>
	/// The text must start with two dots and a backslash. Anything shorter or different fails. The
	/// remainder is bound to SourceFour, so "..\x\y" binds "x\y".
	/// </summary>
	public Flowable SkipHeaderKeywords(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp != Compound.nil && exp.car.equalp(LiteralAtoms.DotChar))
		{
			exp = exp.cdr;
		}
		else
		{
			return KStream.theEmptyStream;
		}
		if (exp != Compound.nil && exp.car.equalp(LiteralAtoms.DotChar))
		{
			exp = exp.cdr;
		}
		else
		{
			return KStream.theEmptyStream;
		}
		if (exp != Compound.nil && exp.car.equalp(LiteralAtoms.BackslashChar))
		{
			exp = exp.cdr;
		}
		else
		{
			return KStream.theEmptyStream;
		}
		return BindSegmentFrame(exp, exp, cframe, env, globals);
	}

	public Flowable BindSegmentFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		cframe = cframe.addBinding(new Binding(TranslatorSymbols.SourceFourSymbol, new SegmentAtom(exp, Compound.nil)));
		return cframe;
	}

	public Flowable MatchSegmentAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp is StringAtom)
		{
			return MatchSegmentChars(((StringAtom) exp).toCharList(), cframe, env, globals);
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	public Flowable MatchSegmentChars(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchSegmentBody(exp, exp, cframe, env, globals);
	}

	/// <summary>
	/// Enumerates every split at a backslash. SourceOne is the prefix from iseg to exp, and
	/// SourceTwo is everything after that backslash. On the first hit the result is interleaved
	/// with a promise that resumes one character later from aframe. That frame has no SourceOne
	/// binding yet, so later splits bind it afresh. "a\b\c" yields "a" with "b\c", then "a\b" with
	/// "c".
	/// </summary>
	public Flowable MatchSegmentBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Frame aframe = cframe;
		Flowable tail = null;
		SegmentAtom segm = new SegmentAtom(iseg, exp);
		// segm is the same object that setEnd extends below, so the binding grows as the scan
		// moves on.
		cframe = cframe.addBinding(new Binding(TranslatorSymbols.SourceOneSymbol, segm));
		while (exp != Compound.nil)
		{
			tail = MatchEllipsisTail(exp, cframe, env, globals);
			if (tail != KStream.theEmptyStream)
			{
				Flowable vpnnp = tail;
				int npnlid = 5;
				object[] npnlfuvts = new object[] {exp, iseg, aframe, env, globals};
				return vpnnp.interleave(new GenericPromise(this, npnlid, npnlfuvts));
			}
			exp = exp.cdr;
			segm.setEnd(exp);
		}
		// exp is nil here, so this always yields the empty stream. A trailing position cannot
		// start with a backslash.
		return MatchEllipsisTail(exp, cframe, env, globals);
	}

	public Flowable MatchEllipsisTail(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp != Compound.nil && exp.car.equalp(LiteralAtoms.BackslashChar))
		{
			exp = exp.cdr;
		}
		else
		{
			return KStream.theEmptyStream;
		}
		return BindTailSegment(exp, exp, cframe, env, globals);
	}

	public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		cframe = cframe.addBinding(new Binding(TranslatorSymbols.SourceTwoSymbol, new SegmentAtom(exp, Compound.nil)));
		return cframe;
	}

	public Flowable ApplyPatternMatch(Environment env, Globals globals)
	{
		return TestPatternMatch(env, globals).flatmap(new ifinternalfunction(92, 91, this, env, globals));
	}

	/// <summary>
	/// True when the text of SourceTwo contains at least one backslash, i.e. it can be split again.
	/// The bindings of that inner match are discarded.
	/// </summary>
	public Flowable TestPatternMatch(Environment env, Globals globals)
	{
		Sexp cuete = env.lookupVariable(TranslatorSymbols.StringSymbol).apply(env.lookupVariable(TranslatorSymbols.SourceTwoSymbol).crossAppend(Compound.nil), null, globals).getHead();
		Flowable parc = null;
		Frame cframe1 = PairFrame.nil;
		parc = MatchPatternAtom(cuete, cframe1, env, globals);
		if (parc != KStream.theEmptyStream)
		{
			return Globals.TRUE;
		}
		else
		{
			return Globals.FALSE;
		}
	}

	public Flowable MatchPatternAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp is StringAtom)
		{
			return MatchPatternChars(((StringAtom) exp).toCharList(), cframe, env, globals);
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	public Flowable MatchPatternChars(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchPatternBody(exp, exp, cframe, env, globals);
	}

	/// <summary>
	/// Same split enumeration as MatchSegmentBody, binding ResultOne and ResultTwo and resuming
	/// through label 4.
	/// </summary>
	public Flowable MatchPatternBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Frame aframe = cframe;
		Flowable vcb = null;
		SegmentAtom segm = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TranslatorSymbols.ResultOneSymbol, segm));
		while (exp != Compound.nil)
		{
			vcb = MatchEllipsisSuffix(exp, cframe, env, globals);
			if (vcb != KStream.theEmptyStream)
			{
				Flowable vpnnp = vcb;
				int npnlid = 4;
				object[] npnlfuvts = new object[] {exp, iseg, aframe, env, globals};
				return vpnnp.interleave(new GenericPromise(this, npnlid, npnlfuvts));
			}
			exp = exp.cdr;
			segm.setEnd(exp);
		}
		return MatchEllipsisSuffix(exp, cframe, env, globals);
	}

	public Flowable MatchEllipsisSuffix(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp != Compound.nil && exp.car.equalp(LiteralAtoms.BackslashChar))
		{
			exp = exp.cdr;
		}
		else
		{
			return KStream.theEmptyStream;
		}
		return BindPatternSuffix(exp, exp, cframe, env, globals);
	}

	public Flowable BindPatternSuffix(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		cframe = cframe.addBinding(new Binding(TranslatorSymbols.ResultTwoSymbol, new SegmentAtom(exp, Compound.nil)));
		return cframe;
	}

	/// <summary>
	/// The first argument is split into Path and Filename, and label 2 then requires exactly one
	/// more argument, bound to SourceTwo.
	/// </summary>
	public Flowable MatchBindingList(Compound exp, Environment env, Globals globals)
	{
		Frame frame = PairFrame.nil;
		if (exp != Compound.nil)
		{
			Flowable _promise_ = MatchBindingAtom(exp.car, frame, env, globals);
			int _call_label_ = 2;
			object[] _call_state_ = new object[] {exp.cdr, env, globals};
			return _promise_.flatmap(new GenericInternalFunction(this, _call_label_, _call_state_));
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	public Flowable BindSingleFrame(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
			cframe = cframe.addBinding(new Binding(TranslatorSymbols.SourceTwoSymbol, exp.car));
			return cframe;
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	public Flowable MatchBindingAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp is StringAtom)
		{
			return MatchBindingChars(((StringAtom) exp).toCharList(), cframe, env, globals);
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	public Flowable MatchBindingChars(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchBindingSequence(exp, exp, cframe, env, globals);
	}

	/// <summary>
	/// Tries each start position for the file name. Path is the prefix before that position. The
	/// first position whose remainder has no backslash wins, and the rest follow lazily via label
	/// 1. "a\b" gives Path "a\" with Filename "b", then Path "a\b" with an empty Filename.
	/// </summary>
	public Flowable MatchBindingSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Frame iframe = cframe;
		Flowable parc = null;
		SegmentAtom segm = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TranslatorSymbols.PathSymbol, segm));
		while (exp != Compound.nil)
		{
			parc = MatchBindingElement(exp, cframe, env, globals);
			if (parc != KStream.theEmptyStream)
			{
				Flowable vpnnp = parc;
				int npnlid = 1;
				object[] npnlfuvts = new object[] {exp, iseg, iframe, env, globals};
				return vpnnp.interleave(new GenericPromise(this, npnlid, npnlfuvts));
			}
			exp = exp.cdr;
			segm.setEnd(exp);
		}
		return MatchBindingElement(exp, cframe, env, globals);
	}

	public Flowable MatchBindingElement(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		return MatchBindingLoop(exp, exp, cframe, env, globals);
	}

	/// <summary>
	/// Consumes characters while none is a backslash. At a backslash, AcceptEmptyList fails because
	/// exp is not nil, so Filename must run to the end of the text. If the marker test gives
	/// several frames, the scan continues for each frame through label 0.
	/// </summary>
	public Flowable MatchBindingLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		Flowable parc = null;
		Frame iframe = cframe;
		SegmentAtom segm = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TranslatorSymbols.FilenameSymbol, segm));
		while (exp != Compound.nil)
		{
			parc = MatchEllipsisMarker(exp.car, iframe, env, globals);
			if (parc != KStream.theEmptyStream)
			{
				exp = exp.cdr;
				if (parc.isSingletonStream())
				{
					iframe = (Frame) parc.getHead();
				}
				else
				{
					Flowable vparams = parc;
					int ncpsclid = 0;
					object[] ncpscfuvts = new object[] {exp, iseg, env, globals};
					return vparams.flatmap(new GenericInternalFunction(this, ncpsclid, ncpscfuvts));
				}
			}
			else
			{
				return AcceptEmptyList(exp, cframe, env, globals);
			}
			segm.setEnd(exp);
		}
		return AcceptEmptyList(exp, cframe, env, globals);
	}

	/// <summary>
	/// The test is inverted: a backslash yields the empty stream, and any other character keeps the
	/// frame.
	/// </summary>
	public Flowable MatchEllipsisMarker(Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (MatchEllipsisKeyword(exp, cframe, env, globals) != KStream.theEmptyStream)
		{
			return KStream.theEmptyStream;
		}
		else
		{
			return cframe;
		}
	}

	/// <summary>
	/// Succeeds only once the whole character list has been consumed.
	/// </summary>
	public Flowable AcceptEmptyList(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp == Compound.nil)
		{
			return cframe;
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	public Flowable MatchEllipsisKeyword(Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		if (!exp.equalp(LiteralAtoms.BackslashChar))
		{
			return KStream.theEmptyStream;
		}
		return cframe;
	}

	/// <summary>
	/// Returns the text of the bound Path prefix, including its trailing backslash when it has one.
	/// </summary>
	public Flowable ApplyBindingSegment(Environment env, Globals globals)
	{
		return env.lookupVariable(TranslatorSymbols.StringSymbol).apply(env.lookupVariable(TranslatorSymbols.PathSymbol).crossAppend(Compound.nil), null, globals);
	}

	/// <summary>
	/// Requires exactly two arguments, bound in order to SourceOne and SourceTwo.
	/// </summary>
	public Flowable ParseTwoBindings(Compound exp, Environment env, Globals globals)
	{
		Frame frame = PairFrame.nil;
		if (exp.Length() == 2)
		{
			frame = frame.addBinding(new Binding(TranslatorSymbols.SourceOneSymbol, exp.car));
			exp = exp.cdr;
			frame = frame.addBinding(new Binding(TranslatorSymbols.SourceTwoSymbol, exp.car));
			return frame;
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	/// <summary>
	/// The bindings are ignored, and a successful match always gives the default text.
	/// </summary>
	public Flowable EmptyResult(Environment env, Globals globals)
	{
		return LiteralAtoms.DefaultText;
	}
}
}
