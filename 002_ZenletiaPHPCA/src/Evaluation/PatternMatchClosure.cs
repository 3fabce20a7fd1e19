/*
 * Implements small pattern-matching functions over the interpreter's streams of binding frames,
 * and closureid picks which one apply runs. Cases 1 and 3 bind their single argument and return
 * it. Cases 0 and 2 turn a string argument into a character list and split it at a dot, yielding
 * frames that bind LeftSide to the text before the dot and RightSide to the text after. Case 2
 * yields a frame for each dot, while case 0 yields only the split at the final dot. Further
 * matches are produced lazily: promises and internal functions carry an object[] state back into
 * call, whose label selects the step to resume.
 */
namespace Zenletia.PHPCA.Evaluation {
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.utils;

[System.Serializable]
public class PatternMatchClosure : ClosureAtom {

/// <summary>
/// Succeeds only for exactly one argument, returning a fresh frame that binds XSymbol to it; zero
/// or several arguments give the empty stream, which apply treats as no match.
/// </summary>
public Flowable BindXArgument(Compound exp, Environment env, Globals globals) {
	Frame frame = PairFrame.nil;
	if (exp != Compound.nil && exp.cdr == Compound.nil) {
		frame = frame.addBinding(new Binding(TranslatorSymbols.XSymbol, (Flowable)exp.car));
		return frame;
	}
	return KStream.theEmptyStream;
}

public Flowable ReturnX(Environment env, Globals globals) {
	return env.lookupVariable(TranslatorSymbols.XSymbol);
}

/// <summary>
/// Only a one-element argument list is matched; the string check and the scan happen further down
/// the chain.
/// </summary>
public Flowable MatchAnyDotArgument(Compound exp, Environment env, Globals globals) {
	Frame frame = PairFrame.nil;
	if (exp != Compound.nil && exp.cdr == Compound.nil)
		return MatchAnyDotString(exp.car, frame, env, globals);
	return KStream.theEmptyStream;
}

/// <summary>
/// A non-string argument fails with the empty stream.
/// </summary>
public Flowable MatchAnyDotString(Sexp exp, Frame cframe, Environment env, Globals globals) {
	if (exp is StringAtom)
		return MatchAnyDotChars(((StringAtom)exp).toCharList(), cframe, env, globals);
	return KStream.theEmptyStream;
}

public Flowable MatchAnyDotChars(Compound exp, Frame cframe, Environment env, Globals globals) {
	return ScanForAnyDot(exp, exp, cframe, env, globals);
}

/// <summary>
/// Walks exp one character at a time while iseg stays at the string start, so the LeftSide segment
/// runs from iseg up to the current position; the loop header moves its end along with exp. On the
/// first dot, the frame is returned interleaved with a promise (label 3) that rescans from the
/// character after that dot with the original startFrame. For "a.b.c" the first frame binds
/// LeftSide "a" and RightSide "b.c", and the promise then gives "a.b" and "c".
/// </summary>
public Flowable ScanForAnyDot(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
	Frame startFrame = cframe;
	Flowable result = null;
	SegmentAtom segment = new SegmentAtom(iseg, exp);
	cframe = cframe.addBinding(new Binding(TranslatorSymbols.LeftSideSymbol, (Flowable)segment));
	for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp)) {
		if ((result = MatchDotThenRest(exp, cframe, env, globals)) != KStream.theEmptyStream) {
			// The element order must match the unpacking of label 3 in call.
			object[] state = new object[5];
			state[0] = exp;
			state[1] = iseg;
			state[2] = startFrame;
			state[3] = env;
			state[4] = globals;
			return result.interleave(new GenericPromise(this, 3, state));
		}
	}
	// Reached only with exp at nil, so this yields the empty stream and ends the sequence.
	return MatchDotThenRest(exp, cframe, env, globals);
}

/// <summary>
/// Fails unless the current character is a dot; the remainder starts just after it.
/// </summary>
public Flowable MatchDotThenRest(Compound exp, Frame cframe, Environment env, Globals globals) {
	if (exp != Compound.nil && exp.car.equalp(LiteralAtoms.DotChar))
		exp = exp.cdr;
	else
		return KStream.theEmptyStream;
	return BindRest(exp, exp, cframe, env, globals);
}

public Flowable BindRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
	// The right side runs from just after the dot to the end of the list, including any later
	// dots.
	return cframe.addBinding(new Binding(TranslatorSymbols.RightSideSymbol, (Flowable)new SegmentAtom(exp, Compound.nil)));
}

public Flowable CombineAnyDotTail(Environment env, Globals globals) {
	// Passes the RightSide segment, converted by crossAppend with nil, as the argument list to
	// whatever StringSymbol is bound to in env; that call's result is the closure's result.
	return env.lookupVariable(TranslatorSymbols.StringSymbol).apply(env.lookupVariable(TranslatorSymbols.RightSideSymbol).crossAppend(Compound.nil), null, globals);
}

public Flowable BindSingleNameArgument(Compound exp, Environment env, Globals globals) {
	Frame frame = PairFrame.nil;
	if (exp != Compound.nil && exp.cdr == Compound.nil) {
		frame = frame.addBinding(new Binding(TranslatorSymbols.SingleNameSymbol, (Flowable)exp.car));
		return frame;
	}
	return KStream.theEmptyStream;
}

public Flowable ReturnSingleName(Environment env, Globals globals) {
	return env.lookupVariable(TranslatorSymbols.SingleNameSymbol);
}

public Flowable MatchLastDotArgument(Compound exp, Environment env, Globals globals) {
	Frame frame = PairFrame.nil;
	if (exp != Compound.nil && exp.cdr == Compound.nil)
		return MatchLastDotString(exp.car, frame, env, globals);
	return KStream.theEmptyStream;
}

public Flowable MatchLastDotString(Sexp exp, Frame cframe, Environment env, Globals globals) {
	if (exp is StringAtom)
		return MatchLastDotChars(((StringAtom)exp).toCharList(), cframe, env, globals);
	return KStream.theEmptyStream;
}

public Flowable MatchLastDotChars(Compound exp, Frame cframe, Environment env, Globals globals) {
	return ScanForLastDot(exp, exp, cframe, env, globals);
}

/// <summary>
/// Same scan as ScanForAnyDot, but each candidate dot must be followed by no further dot. For
/// "a.b.c" the dot at index 1 fails, and only the split "a.b" / "c" is produced; the promise (label
/// 1) still resumes past it and finds nothing more.
/// </summary>
public Flowable ScanForLastDot(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
	Frame startFrame = cframe;
	Flowable result = null;
	SegmentAtom segment = new SegmentAtom(iseg, exp);
	cframe = cframe.addBinding(new Binding(TranslatorSymbols.LeftSideSymbol, (Flowable)segment));
	for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp)) {
		if ((result = MatchDotThenNoDots(exp, cframe, env, globals)) != KStream.theEmptyStream) {
			object[] state = new object[5];
			state[0] = exp;
			state[1] = iseg;
			state[2] = startFrame;
			state[3] = env;
			state[4] = globals;
			return result.interleave(new GenericPromise(this, 1, state));
		}
	}
	return MatchDotThenNoDots(exp, cframe, env, globals);
}

public Flowable MatchDotThenNoDots(Compound exp, Frame cframe, Environment env, Globals globals) {
	if (exp != Compound.nil && exp.car.equalp(LiteralAtoms.DotChar))
		exp = exp.cdr;
	else
		return KStream.theEmptyStream;
	return MatchNoDots(exp, exp, cframe, env, globals);
}

/// <summary>
/// Binds RightSide to a segment starting at iseg whose end follows exp, then checks each character
/// with MatchNonDot. A dot stops the scan, and MatchEnd then fails because exp is not nil; reaching
/// nil returns cframe with the RightSide binding. A non-singleton result is expanded through
/// flatmap with label 0, which resumes here from the next character for each frame.
/// </summary>
public Flowable MatchNoDots(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
	Flowable result = null;
	Frame current = cframe;
	SegmentAtom segment = new SegmentAtom(iseg, exp);
	cframe = cframe.addBinding(new Binding(TranslatorSymbols.RightSideSymbol, (Flowable)segment));
	for (; exp != Compound.nil; segment.setEnd(exp)) {
		if ((result = MatchNonDot(exp.car, current, env, globals)) != KStream.theEmptyStream) {
			exp = exp.cdr;
			if (result.isSingletonStream()) {
				// A single frame is carried forward in the loop instead of going through a
				// continuation.
				current = (Frame)(object)result.getHead();
			} else {
				object[] state = new object[4];
				state[0] = exp;
				state[1] = iseg;
				state[2] = env;
				state[3] = globals;
				return result.flatmap(new GenericInternalFunction(this, 0, state));
			}
		} else {
			return MatchEnd(exp, cframe, env, globals);
		}
	}
	return MatchEnd(exp, cframe, env, globals);
}

/// <summary>
/// Inverts MatchDot: a dot gives the empty stream, and any other character passes cframe through
/// unchanged.
/// </summary>
public Flowable MatchNonDot(Sexp exp, Frame cframe, Environment env, Globals globals) {
	if (MatchDot(exp, cframe, env, globals) != KStream.theEmptyStream)
		return KStream.theEmptyStream;
	return cframe;
}

public Flowable MatchEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
	if (exp == Compound.nil)
		return cframe;
	return KStream.theEmptyStream;
}

public Flowable MatchDot(Sexp exp, Frame cframe, Environment env, Globals globals) {
	if (!exp.equalp(LiteralAtoms.DotChar))
		return KStream.theEmptyStream;
	return cframe;
}

public Flowable CombineLastDotTail(Environment env, Globals globals) {
	return env.lookupVariable(TranslatorSymbols.StringSymbol).apply(env.lookupVariable(TranslatorSymbols.RightSideSymbol).crossAppend(Compound.nil), null, globals);
}

/// <summary>
/// Continuation entry point: label names the step to resume, and state holds the arguments saved
/// when the promise or internal function was built. Labels 1 and 3 step one cell past the saved dot
/// position and rescan. Labels 2 and 4 extend the closure's env with the head frame of arg, store
/// it in the static InternalFunction.addjoinresult, and run the matching combine step.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg) {
	Flowable result = null;
	switch (label) {
	case 0:
		result = MatchNoDots((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
		break;
	case 1:
		result = ScanForLastDot(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
		break;
	case 2:
		InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
		result = CombineLastDotTail(InternalFunction.addjoinresult, (Globals)state[0]);
		break;
	case 3:
		result = ScanForAnyDot(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
		break;
	case 4:
		InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
		result = CombineAnyDotTail(InternalFunction.addjoinresult, (Globals)state[0]);
		break;
	}
	return result;
}

/// <summary>
/// Selects the behavior in apply: 0 last dot, 1 single name, 2 any dot, 3 X.
/// </summary>
private int closureid = 0;

public PatternMatchClosure(int cid, Environment env, Globals globals) : base(env) {
	closureid = cid;
}

/// <summary>
/// When exp is CallXOperatorSymbol, cases 0 and 2 map the combine step over every matching frame;
/// otherwise only the first frame is used. If nothing matched, EndMarker yields the empty stream,
/// any other symbol is returned unchanged, and any other value raises OutOfTheLanguageException.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals) {
	Flowable result = null;
	Flowable bindings = null;
	object[] state;
	switch (closureid) {
	case 3:
		bindings = BindXArgument(args, env, globals);
		if (bindings != KStream.theEmptyStream)
			result = ReturnX(env.adjoin((Frame)(object)bindings.getHead()), globals);
		break;
	case 2:
		bindings = MatchAnyDotArgument(args, env, globals);
		if (bindings != KStream.theEmptyStream) {
			if ((object)exp != TranslatorSymbols.CallXOperatorSymbol) {
				result = CombineAnyDotTail(env.adjoin((Frame)(object)bindings.getHead()), globals);
			} else {
				state = new object[1];
				state[0] = globals;
				result = bindings.flatmap(new GenericInternalFunction(this, 4, state));
			}
		}
		break;
	case 1:
		bindings = BindSingleNameArgument(args, env, globals);
		if (bindings != KStream.theEmptyStream)
			result = ReturnSingleName(env.adjoin((Frame)(object)bindings.getHead()), globals);
		break;
	case 0:
		bindings = MatchLastDotArgument(args, env, globals);
		if (bindings != KStream.theEmptyStream) {
			if ((object)exp != TranslatorSymbols.CallXOperatorSymbol) {
				result = CombineLastDotTail(env.adjoin((Frame)(object)bindings.getHead()), globals);
			} else {
				state = new object[1];
				state[0] = globals;
				result = bindings.flatmap(new GenericInternalFunction(this, 2, state));
			}
		}
		break;
	}
	if (bindings == KStream.theEmptyStream) {
		if ((object)exp == TranslatorSymbols.EndMarker)
			result = KStream.theEmptyStream;
		else if (exp is SymbolAtom)
			result = exp;
		else
			throw new OutOfTheLanguageException(exp);
	}
	return result;
}
}
}
