/*
 * Implements four closures for the Kablok runtime, chosen by closureid. apply checks the argument
 * count, binds the arguments in a fresh frame, and runs the matching body in the extended
 * environment. The bodies call values looked up in the environment and force their streams for
 * effect. ifmethod and call are the callbacks those streams come back through: ifmethod for the
 * labelled branches handed to ifinternalfunction, and call for the GenericInternalFunction and
 * GenericPromise continuations of the pattern matcher. The matcher walks from MatchFunctorHead
 * down to BindPairArguments, adding bindings to one frame, and ExtendDatabase rebuilds the matched
 * list from those bindings.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.KNow;
using Zenletia.Kablok.Runtime.matcher;
namespace Zenletia.PHPCA.Closures3 {
[System.Serializable]
public class RuleClosure2 : ClosureAtom {
/// <summary>
/// Runs the branch with the given label. Labels come in pairs from the ifinternalfunction objects
/// built in SolveTripleGoals (6/5, 8/7) and RunNestedMatches (2/1, 4/3). An unknown label returns
/// null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
	switch (label)
	{
	 // Replaces z1145 with z1299 applied to the current z1145, so later reads of z1145 see the
	 // updated value.
	 case 7 : return env.setVariable(SymbolTable3.z1145, env.lookupVariable(SymbolTable3.z1299).apply(env.lookupVariable(SymbolTable3.z1145).crossCons(Compound.nil), null, globals));
	case 8 : 
	{
		Flowable while2 = env.lookupVariable(SymbolTable3.m300);
		// The one-element argument list is built on first use and kept in ResourceStrings.m302 for
		// later calls.
		if (ResourceStrings.m302 == null) { ResourceStrings.m302 = new Compound((Sexp)ResourceStrings.z1301, Compound.nil); }
		return while2.apply(ResourceStrings.m302, null, globals); 
	}
	case 5 : return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
	// Sets m148 to z1139 applied to a new list. Its first item is z1229 called with z1297 and the
	// result of m152, followed by the elements of the old m148, spread in by crossAppend.
	case 6 : return env.setVariable(SymbolTable3.m148, env.lookupVariable(SymbolTable3.z1139).apply(env.lookupVariable(SymbolTable3.z1229).apply(env.lookupVariable(SymbolTable3.z1297).crossCons(env.lookupVariable(SymbolTable3.m152).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolTable3.m148).crossAppend(Compound.nil)), null, globals));
	case 3 : return Compound.nil;
	// StartQuery returns Compound.nil when the query head does not match.
	case 4 : return StartQuery(env, globals);
	case 1 : return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; 
	case 2 : return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
	}
	return null;
}
 public Flowable BindSingleGoal(Compound exp, Environment env, Globals globals)
{
	// Succeeds only for exactly one argument, which it binds to z1311. An empty list, or two or
	// more arguments, gives KStream.theEmptyStream, which apply treats as a failed call.
	Frame iframe = PairFrame.nil;
	if (exp != Compound.nil && exp.cdr == Compound.nil) { iframe = iframe.addBinding(new Binding(SymbolTable3.z1311, (Flowable)((Sexp)exp.car))); return iframe; } else return KStream.theEmptyStream;}
 /// <summary>
 /// Evaluates from the inside out: m310 gets z1311 and the constant m312. Then z1309 and m158 each
 /// wrap the previous result in a one-element list, and m156 gets that result plus the constant
 /// z1313.
 /// </summary>
 public Flowable BuildAppendGoal(Environment env, Globals globals)
{return env.lookupVariable(SymbolTable3.m156).apply(env.lookupVariable(SymbolTable3.m158).apply(env.lookupVariable(SymbolTable3.z1309).apply(env.lookupVariable(SymbolTable3.m310).apply(env.lookupVariable(SymbolTable3.z1311).crossCons(((Sexp)ResourceStrings.m312).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(((Sexp)ResourceStrings.z1313).crossCons(Compound.nil)), null, globals);
}
 public Flowable BindThreeArguments(Compound exp, Environment env, Globals globals)
{
	Frame iframe = PairFrame.nil;
	// Exactly three arguments are bound, in order, to m168, m298 and z1297. Any other count fails
	// with the empty stream.
	if (exp.Length() == 3)
			{
				iframe = iframe.addBinding(new Binding(SymbolTable3.m168, (Flowable)((Sexp)exp.car))); exp = exp.cdr;
		iframe = iframe.addBinding(new Binding(SymbolTable3.m298, (Flowable)((Sexp)exp.car))); exp = exp.cdr;
		iframe = iframe.addBinding(new Binding(SymbolTable3.z1297, (Flowable)((Sexp)exp.car))); exp = exp.cdr;


			return iframe;
			}
			
		else
			return KStream.theEmptyStream;
}
 public Flowable SolveTripleGoals(Environment env, Globals globals)
{
	// Each step forces all solutions, so its side effects finish before the next step starts. The
	// stream values are dropped, and only the result of m152 is returned.
	env.lookupVariable(SymbolTable3.z1225).apply(env.lookupVariable(SymbolTable3.m168).crossCons(Compound.nil), null, globals).forceAllSolutions(); 
	
	// Every element of m298 goes through branch pair 6/5, so label 6 may prepend to m148 once per
	// element.
	env.lookupVariable(SymbolTable3.m298).flatmap((InternalFunction) new ifinternalfunction(6, 5, this, env, globals)).forceAllSolutions(); 
	// The result of z1289 on z1145 goes through branch pair 8/7.
	env.lookupVariable(SymbolTable3.z1289).apply(env.lookupVariable(SymbolTable3.z1145).crossCons(Compound.nil), null, globals).flatmap((InternalFunction) new ifinternalfunction(8, 7, this, env, globals)).forceAllSolutions(); return env.lookupVariable(SymbolTable3.m152).apply(Compound.nil, null, globals);
}
 public Flowable BindSingleValue(Compound exp, Environment env, Globals globals)
{
	Frame iframe = PairFrame.nil;
	// Same one-argument rule as BindSingleGoal, but the argument is bound to m168.
	if (exp != Compound.nil && exp.cdr == Compound.nil) { iframe = iframe.addBinding(new Binding(SymbolTable3.m168, (Flowable)((Sexp)exp.car))); return iframe; } else return KStream.theEmptyStream;}
 /// <summary>
 /// Calls m292 with three arguments: the bound m168, Globals.FALSE and the empty list.
 /// </summary>
 public Flowable BuildFalseList(Environment env, Globals globals)
{return env.lookupVariable(SymbolTable3.m292).apply(env.lookupVariable(SymbolTable3.m168).crossCons(((Sexp)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE).crossCons(((Sexp)Compound.nil).crossCons(Compound.nil))), null, globals);
}
 public Flowable BindSingleInput(Compound exp, Environment env, Globals globals)
{
	Frame iframe = PairFrame.nil;
	// Behaves the same as BindSingleValue; it serves closure 0, while BindSingleValue serves
	// closure 1.
	if (exp != Compound.nil && exp.cdr == Compound.nil) { iframe = iframe.addBinding(new Binding(SymbolTable3.m168, (Flowable)((Sexp)exp.car))); return iframe; } else return KStream.theEmptyStream;}
		 public Flowable RunNestedMatches(Environment env, Globals globals)
{
	// The result of z1289 on z1145 is chained through branch pair 2/1 and then pair 4/3, whose
	// label 4 starts the query.
	env.lookupVariable(SymbolTable3.z1289).apply(env.lookupVariable(SymbolTable3.z1145).crossCons(Compound.nil), null, globals).flatmap((InternalFunction) new ifinternalfunction(2, 1, this, env, globals)).flatmap((InternalFunction) new ifinternalfunction(4, 3, this, env, globals)).forceAllSolutions(); return env.lookupVariable(SymbolTable3.m152).apply(Compound.nil, null, globals);
}
 public Flowable StartQuery(Environment env, Globals globals)
{
		// Passes m260 the value of m156 on the constant z1261 and m262 of z1145, then passes m168
		// alone, before matching starts.
		env.lookupVariable(SymbolTable3.m260).apply(env.lookupVariable(SymbolTable3.m156).apply(((Sexp)ResourceStrings.z1261).crossCons(env.lookupVariable(SymbolTable3.m262).apply(env.lookupVariable(SymbolTable3.z1145).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions(); 
		env.lookupVariable(SymbolTable3.m260).apply(env.lookupVariable(SymbolTable3.m168).crossCons(Compound.nil), null, globals).forceAllSolutions(); 
		return ProcessQueryHead(env, globals);
}
 public Flowable ProcessQueryHead(Environment env, Globals globals)
{
	// Takes only the head of the stream that z1229 returns for m144 and m262 of z1145, and matches
	// it against the pattern starting at MatchFunctorHead.
	Sexp sexp = env.lookupVariable(SymbolTable3.z1229).apply(env.lookupVariable(SymbolTable3.m144).crossCons(env.lookupVariable(SymbolTable3.m262).apply(env.lookupVariable(SymbolTable3.z1145).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).getHead();
	Flowable qqexpmatch_stream = null;
	Frame cframe = PairFrame.nil;

	if ((qqexpmatch_stream = MatchFunctorHead(sexp, cframe, env, globals)) != KStream.theEmptyStream)
		{
		// Only the first match frame is adjoined. Further matches held in the interleaved stream
		// are never pulled.
		env = env.adjoin((Frame)(object)qqexpmatch_stream.getHead());
		return ExtendDatabase(env, globals);}
	// With no match, the environment stays unchanged and the result is the empty list.
	return Compound.nil;
}
 public Flowable ExtendDatabase(Environment env, Globals globals)
{
	// The constant one-element list is cached in ResourceStrings.z1287 after its first use.
	env.lookupVariable(SymbolTable3.m260).apply(ResourceStrings.z1287 == null ? ResourceStrings.z1287 = new Compound((Sexp)ResourceStrings.m286, (Compound)Compound.nil) : ResourceStrings.z1287, null, globals).forceAllSolutions();
	((Sexp)env.defineVariable(SymbolTable3.m288, env.lookupVariable(SymbolTable3.m208).apply(env.lookupVariable(SymbolTable3.m268).crossCons(env.lookupVariable(SymbolTable3.m168).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
	// m288 was just defined in the current environment as m208 of m268 and m168; here it is passed
	// to m260.
	env.lookupVariable(SymbolTable3.m260).apply(env.lookupVariable(SymbolTable3.m288).crossCons(Compound.nil), null, globals).forceAllSolutions();
	// Rebuilds the matched list in three parts: the elements before the match (z1251), a new z1239
	// form holding the matched key z1233 with m288 in place of the old value, and the elements
	// after it (z1241). For a list (p q r) matched at q, this gives p, the new q, r, which is
	// passed to z1139 and stored in m144.
	return env.setVariable(SymbolTable3.m144, env.lookupVariable(SymbolTable3.z1139).apply(env.lookupVariable(SymbolTable3.z1251).crossAppend(env.lookupVariable(SymbolTable3.z1239).apply(env.lookupVariable(SymbolTable3.z1233).crossCons(env.lookupVariable(SymbolTable3.m288).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolTable3.z1241).crossAppend(Compound.nil))), null, globals));
}
 public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals)
{
	// wfeFunctorCheckExpression yields null unless exp is a z1229 form. On success, the arguments
	// after the functor go to MatchArguments.
	if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolTable3.z1229)) != null) return MatchArguments(((Compound)(object)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
}
 public Flowable MatchArguments(Compound exp, Frame cframe, Environment env, Globals globals)
{
	// The first argument must match as a segment. Each resulting frame passes through call label 2
	// with the remaining arguments, which MatchBindingValue checks. An empty argument list fails.
	if (exp != Compound.nil) return MatchSegment(exp.car, cframe, env, globals).flatmap((InternalFunction) new GenericInternalFunction(this, 2, new object[] { exp.cdr, env, globals })); else return KStream.theEmptyStream;
}
 public Flowable MatchBindingValue(Compound exp, Frame cframe, Environment env, Globals globals)
{
			// Needs exactly one remaining argument, and it must be equalp to the value bound to
			// z1233 by BindPairArguments. So the key found in the list must equal this argument.
			if (exp != Compound.nil && exp.cdr == Compound.nil && cframe.getBinding(SymbolTable3.z1233).firstValue().equalp(exp.car)) return cframe; else return KStream.theEmptyStream;
		  }
 public Flowable MatchSegment(Sexp exp, Frame cframe, Environment env, Globals globals)
{
	// Anything that is not a SegmentAtom fails the match.
	if (exp is SegmentAtom) return MatchSegmentList(((SegmentAtom)exp).segmentValue(), cframe, env, globals); else return KStream.theEmptyStream;
}
 public Flowable MatchSegmentList(Compound exp, Frame cframe, Environment env, Globals globals)
{return MatchSegmentElements(exp, exp, cframe, env, globals);}
 public Flowable MatchSegmentElements(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
			// saveFrame keeps the frame without the z1251 binding, so a resumed search can bind a
			// fresh prefix.
			Frame saveFrame = cframe;
			Flowable qqexpmatch_stream = null;
			// The atom spans from the list start iseg up to exp, which is the prefix before the
			// candidate element. The loop step calls setEnd to widen it by one element each time.
			SegmentAtom atom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolTable3.z1251, atom));
			for (; exp != Compound.nil; exp = exp.cdr, atom.setEnd(exp))
			{
				// At the first position whose element matches, the matches found there are
				// returned, interleaved with a promise that resumes the search from the next
				// position through call label 1. For (a b c), candidates are tried at a, b and c,
				// with prefixes of zero, one and two elements.
				if ((qqexpmatch_stream = MatchRestElements(exp, cframe, env, globals)) != KStream.theEmptyStream) return qqexpmatch_stream.interleave(new GenericPromise(this, 1, new object[] { exp, iseg, saveFrame, env, globals }));
			}
			// Reached only when no position matched. exp is then Compound.nil, so this yields the
			// empty stream.
			return MatchRestElements(exp, cframe, env, globals);
		  }
 public Flowable MatchRestElements(Compound exp, Frame cframe, Environment env, Globals globals)
{
	// The candidate element must be a z1239 form. The rest of the list after it reaches
	// MatchTailSegment through call label 0.
	if (exp != Compound.nil) return MatchSingleFunctor(exp.car, cframe, env, globals).flatmap((InternalFunction) new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals })); else return KStream.theEmptyStream;
}
 public Flowable MatchTailSegment(Compound exp, Frame cframe, Environment env, Globals globals)
{return BindEmptySegment(exp, exp, cframe, env, globals);}
 /// <summary>
 /// Binds z1241 to a SegmentAtom running from exp to the end of the list, that is, the elements
 /// after the matched pair. This step never fails.
 /// </summary>
 public Flowable BindEmptySegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){return cframe = cframe.addBinding(new Binding(SymbolTable3.z1241, (Flowable)new SegmentAtom(exp, Compound.nil)));}
 public Flowable MatchSingleFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{
	// Elements that are not z1239 forms fail, which lets MatchSegmentElements move on to the next
	// position.
	if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolTable3.z1239)) != null) return BindPairArguments(((Compound)(object)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
}
 public Flowable BindPairArguments(Compound exp, Frame cframe, Environment env, Globals globals)
{
	// Exactly two arguments are bound: the key to z1233 and the value to m268. Any other count
	// fails.
	if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(SymbolTable3.z1233, (Flowable)((Sexp)exp.car))); exp = exp.cdr;
		cframe = cframe.addBinding(new Binding(SymbolTable3.m268, (Flowable)((Sexp)exp.car))); exp = exp.cdr;

			return cframe;
			}
			
		else
			return KStream.theEmptyStream;
}
 /// <summary>
 /// Continuation dispatch for the GenericInternalFunction and GenericPromise objects built in this
 /// class. state holds the values captured when they were created, and arg is the frame from the
 /// previous stage. Label 1 ignores arg and resumes from the element after state[0].
 /// </summary>
 public override Flowable call(int label, object[] state, Sexp arg)
{
    switch (label)
    {
	case 0 : return MatchTailSegment((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
	case 1 : return MatchSegmentElements(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
	case 2 : return MatchBindingValue((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);}
		return null;
	}

	/// <summary>
	/// Selects which of the four bodies apply runs; only the constructor sets it.
	/// </summary>
	private int closureid = 0;

	public RuleClosure2(int cid, Environment env, Globals globals) : base(env)
	{
		closureid = cid;
	}
	/// <summary>
	/// Each case binds the arguments and, only if that succeeds, runs its body in the environment
	/// extended by the new frame.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{
		Flowable result = null;
		Flowable binding = null;
	switch (closureid)
	{
		case 3 : if ((binding = BindSingleGoal(args, env, globals)) != KStream.theEmptyStream) result = BuildAppendGoal(env.adjoin((Frame)(object)binding.getHead()), globals); break;
		case 2 : if ((binding = BindThreeArguments(args, env, globals)) != KStream.theEmptyStream) result = SolveTripleGoals(env.adjoin((Frame)(object)binding.getHead()), globals); break;
		case 1 : if ((binding = BindSingleValue(args, env, globals)) != KStream.theEmptyStream) result = BuildFalseList(env.adjoin((Frame)(object)binding.getHead()), globals); break;
		case 0 : if ((binding = BindSingleInput(args, env, globals)) != KStream.theEmptyStream) result = RunNestedMatches(env.adjoin((Frame)(object)binding.getHead()), globals); break;
	}
		// When binding fails, exp decides the result: m326 gives the empty stream, any other
		// SymbolAtom is returned as is, and any other value throws OutOfTheLanguageException. An
		// unknown closureid leaves binding null, skips this check, and returns null.
		if (binding == KStream.theEmptyStream)
		if (exp == SymbolTable3.m326) result = KStream.theEmptyStream;
		else if (exp is SymbolAtom) result = exp;
		else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
		return result;
	}

}
}
