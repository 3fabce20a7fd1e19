/*
 * Rewrites argument lists into target syntax by matching them against fixed shapes. The closure id
 * given to the constructor chooses the shape. apply binds the arguments into a fresh Frame and
 * adjoins it onto the closure's environment. It then builds the result by applying operators found
 * in that environment, such as IfToken, Segment and SegmentsUnion. Deferred steps come back
 * through ifmethod and call, keyed by the integer labels this class stores in ifinternalfunction,
 * GenericInternalFunction and GenericPromise objects.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{
	using System;

	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	using Zenletia.Kablok.Runtime.evaluator.streams;

	using Zenletia.Kablok.Runtime.exceptions;

	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.matcher.frames;

	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

	using Zenletia.Kablok.Runtime.utils;

/// <summary>
/// Every label handed to ifinternalfunction, GenericInternalFunction or GenericPromise must have a
/// matching case in ifmethod or call, or that step yields null.
/// </summary>
[System.SerializableAttribute()]
public class SyntaxClosure : ClosureAtom
{
	/// <summary>
	/// Branches of the segment walk started by ResolveTripleBody. Each ifinternalfunction names two
	/// labels for the outcomes of the test it is flatmapped over, so the cases nest into a chain of
	/// checks on Segments1 and Segments2.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals)
	{
		Flowable returnValue = null;
		switch(label)
		{
			case 1347:
			{
				returnValue = env.lookupVariable(TranslatorSymbols.IsEmptySegment).apply(env.lookupVariable(TranslatorSymbols.Segments1).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1344, 1343, this, env, globals));
				break;
			}
			case 1348:
			{
				// Both segments empty: the accumulated Result is the answer.
				returnValue = env.lookupVariable(TranslatorSymbols.Result);
				break;
			}
			case 1345:
			{
				returnValue = Globals.FALSE;
				break;
			}
			case 1346:
			{
				returnValue = env.lookupVariable(TranslatorSymbols.IsEmptySegment).apply(env.lookupVariable(TranslatorSymbols.Segments2).crossCons(Compound.nil), null, globals);
				break;
			}
			case 1343:
			{
				returnValue = env.lookupVariable(TranslatorSymbols.IsEmptySegment).apply(env.lookupVariable(TranslatorSymbols.Segments2).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1342, 1341, this, env, globals));
				break;
			}
			case 1344:
			{
				// Segments1 is empty here, so whatever is left of Segments2 is appended to Result
				// as one Segment.
				returnValue = env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Result).crossAppend(env.lookupVariable(TranslatorSymbols.Segments2).crossAppend(Compound.nil)), null, globals);
				break;
			}
			case 1341:
			{
				// TRUE as the test makes the (1340, 1339) pair the last fallback of the chain.
				returnValue = ((Sexp) Globals.TRUE).flatmap(new ifinternalfunction(1340, 1339, this, env, globals));
				break;
			}
			case 1342:
			{
				// Segments2 is empty here, so the remainder of Segments1 is appended to Result.
				returnValue = env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Result).crossAppend(env.lookupVariable(TranslatorSymbols.Segments1).crossAppend(Compound.nil)), null, globals);
				break;
			}
			case 1339:
			{
				returnValue = Globals.FALSE;
				break;
			}
			case 1340:
			{
				// Example: Segments1 = (a b), Segments2 = (c d), Result empty. This calls
				// SegmentsUnion on (b), (d) and a Segment holding AppendSegment of a and c. The
				// recursion repeats until one segment runs out.
				returnValue = env.lookupVariable(TranslatorSymbols.SegmentsUnion).apply(env.lookupVariable(TranslatorSymbols.SegmentRest).apply(env.lookupVariable(TranslatorSymbols.Segments1).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.SegmentRest).apply(env.lookupVariable(TranslatorSymbols.Segments2).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Result).crossAppend(env.lookupVariable(TranslatorSymbols.AppendSegment).apply(env.lookupVariable(TranslatorSymbols.SegmentFirst).apply(env.lookupVariable(TranslatorSymbols.Segments1).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.SegmentFirst).apply(env.lookupVariable(TranslatorSymbols.Segments2).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals);
				break;
			}
		}
		return returnValue;
	}

	/// <summary>
	/// Binds exactly two arguments to Segments1 and Segments2. Any other count returns the empty
	/// stream, which apply reads as no match.
	/// </summary>
	public Flowable BindPairArgs(Compound exp, Environment env, Globals globals)
	{
		Frame framearg = PairFrame.nil;
		if (exp.Length() == 2)
		{
			framearg = framearg.addBinding(new Binding(TranslatorSymbols.Segments1, exp.car));
			exp = exp.cdr;
			framearg = framearg.addBinding(new Binding(TranslatorSymbols.Segments2, exp.car));
			exp = exp.cdr;
			return framearg;
		}
		return KStream.theEmptyStream;
	}

	public Flowable BuildPairResult(Environment env, Globals globals)
	{
		// Starts SegmentsUnion with an empty Segment as the accumulated Result.
		return env.lookupVariable(TranslatorSymbols.SegmentsUnion).apply(env.lookupVariable(TranslatorSymbols.Segments1).crossCons(env.lookupVariable(TranslatorSymbols.Segments2).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
	}

	/// <summary>
	/// Like BindPairArgs but needs exactly three arguments, the third bound to Result.
	/// </summary>
	public Flowable BindTripleArgs(Compound exp, Environment env, Globals globals)
	{
		Frame framearg = PairFrame.nil;
		if (exp.Length() == 3)
		{
			framearg = framearg.addBinding(new Binding(TranslatorSymbols.Segments1, exp.car));
			exp = exp.cdr;
			framearg = framearg.addBinding(new Binding(TranslatorSymbols.Segments2, exp.car));
			exp = exp.cdr;
			framearg = framearg.addBinding(new Binding(TranslatorSymbols.Result, exp.car));
			exp = exp.cdr;
			return framearg;
		}
		return KStream.theEmptyStream;
	}

	public Flowable ResolveTripleBody(Environment env, Globals globals)
	{
		// The first flatmap tests whether both segments are empty. The second either returns
		// Result (1348) or continues the walk at 1347.
		return env.lookupVariable(TranslatorSymbols.IsEmptySegment).apply(env.lookupVariable(TranslatorSymbols.Segments1).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1346, 1345, this, env, globals)).flatmap(new ifinternalfunction(1348, 1347, this, env, globals));
	}

	/// <summary>
	/// Matches only a one-element list; nil and longer lists fail.
	/// </summary>
	public Flowable BindSingleArg(Compound exp, Environment env, Globals globals)
	{
		Frame framearg = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
			framearg = framearg.addBinding(new Binding(TranslatorSymbols.Expression, exp.car));
			return framearg;
		}
		return KStream.theEmptyStream;
	}

	public Flowable ApplySingleArg(Environment env, Globals globals)
	{
		// Builds an IfToken form whose only branch after the expression is a NullStatementToken.
		return env.lookupVariable(TranslatorSymbols.IfToken).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.NullStatementToken).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
	}

	/// <summary>
	/// Needs at least a condition and a true statement. EvaluateSegment then searches what follows
	/// for an ElseIfMarker form followed by exactly one last item.
	/// </summary>
	public Flowable BindSequenceArgs(Compound exp, Environment env, Globals globals)
	{
		Frame framearg = PairFrame.nil;
		if (exp != Compound.nil)
		{
			framearg = framearg.addBinding(new Binding(TranslatorSymbols.Expression, exp.car));
			exp = exp.cdr;
		}
		else
		{
			return KStream.theEmptyStream;
		}
		if (exp != Compound.nil)
		{
			framearg = framearg.addBinding(new Binding(TranslatorSymbols.TrueStatement, exp.car));
			exp = exp.cdr;
		}
		else
		{
			return KStream.theEmptyStream;
		}
		// The same list is passed as scan position and segment start, so Rest begins empty.
		return EvaluateSegment(exp, exp, framearg, env, globals);
	}

	/// <summary>
	/// Tries each split point in turn, binding the items before it to Rest.
	/// </summary>
	public Flowable EvaluateSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	{
		// arg keeps the frame without Rest. A resumed search therefore binds a fresh SegmentAtom
		// instead of this one, which is mutated below.
		Frame arg = cframe;
		Flowable resultexp = null;
		SegmentAtom segatom = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(TranslatorSymbols.Rest, segatom));
		while (exp != (Compound) Compound.nil)
		{
			// Each pass treats exp as the candidate ElseIfMarker form.
			if ((resultexp = EvaluateBody(exp, cframe, env, globals)) != KStream.theEmptyStream)
			{
				// On a match, the later split points are deferred in a promise (label 1 in call)
				// and interleaved with this result. Further matches are computed only on demand.
				return resultexp.interleave(new GenericPromise(this, 1, new object[] {exp, iseg, arg, env, globals}));
			}
			exp = exp.cdr;
			// segatom is already bound in cframe, so setEnd widens the Rest the frame sees to
			// cover every item skipped so far.
			segatom.setEnd(exp);
		}
		// exp is nil here, so this yields the empty stream.
		return EvaluateBody(exp, cframe, env, globals);
	}

	public Flowable EvaluateBody(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		if (exp != Compound.nil)
		{
			// After the ElseIfMarker form matches, label 0 requires exactly one element after it.
			return CheckFunctorForm(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new object[] {exp.cdr, env, globals}));
		}
		else
		{
			return KStream.theEmptyStream;
		}
	}

	public Flowable BindSingleFrame(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		// That single trailing element becomes FalseStatement.
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
			cframe = cframe.addBinding(new Binding(TranslatorSymbols.FalseStatement, exp.car));
			return cframe;
		}
		return KStream.theEmptyStream;
	}

	public Flowable CheckFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals)
	{
		// A non-null result is used as a Compound whose cdr holds the form's arguments.
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.ElseIfMarker)) != null)
		{
			return BindPairFrame(((Compound) exp).cdr, cframe, env, globals);
		}
		return KStream.theEmptyStream;
	}

	public Flowable BindPairFrame(Compound exp, Frame cframe, Environment env, Globals globals)
	{
		// The ElseIfMarker form must carry exactly two arguments.
		if (exp.Length() == 2)
		{
			cframe = cframe.addBinding(new Binding(TranslatorSymbols.Expression2, exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(TranslatorSymbols.Statement2, exp.car));
			exp = exp.cdr;
			return cframe;
		}
		return KStream.theEmptyStream;
	}

	public Flowable BuildResultFrame(Environment env, Globals globals)
	{
		// Example: args (c t x y (m c2 s2) f), with m the ElseIfMarker. Rest is (x y) and is
		// spliced in, giving IfToken applied to c, t, x, y and IfToken(c2, s2, f).
		return env.lookupVariable(TranslatorSymbols.IfToken).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.TrueStatement).crossCons(env.lookupVariable(TranslatorSymbols.Rest).crossAppend(env.lookupVariable(TranslatorSymbols.IfToken).apply(env.lookupVariable(TranslatorSymbols.Expression2).crossCons(env.lookupVariable(TranslatorSymbols.Statement2).crossCons(env.lookupVariable(TranslatorSymbols.FalseStatement).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil)))), null, globals);
	}

	/// <summary>
	/// Resumes deferred work. Label 0 finishes an ElseIfMarker match, 1 continues the split-point
	/// search after state[0], and 2 builds the if form for one matching frame.
	/// </summary>
	public override Flowable call(int label, object[] state, Sexp arg)
	{
		Flowable resultValue = null;
		switch(label)
		{
			case 0:
			{
				resultValue = BindSingleFrame((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
				break;
			}
			case 1:
			{
				// The original segment start and Rest-free frame are reused, so the new Rest ends
				// just past the previous candidate.
				resultValue = EvaluateSegment(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
				break;
			}
			case 2:
			{
				// The adjoined environment is stored in the shared InternalFunction.addjoinresult
				// field and then read back for the build.
				InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
				resultValue = BuildResultFrame(InternalFunction.addjoinresult, (Globals) state[0]);
				break;
			}
		}
		return resultValue;
	}
	private int closureid = 0;
	/// <summary>
	/// Only cid is kept. The env parameter goes to the base class, and globals is unused here.
	/// </summary>
	public SyntaxClosure(int cid, Environment env, Globals globals): base(env)
	{
		closureid = cid;
	}

	/// <summary>
	/// Ids 0 to 3 select the shapes. Bind methods return either a Frame or the empty stream, and
	/// only the head frame is adjoined.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{
		Flowable returnValue = null;
		Flowable argsValue = null;
		switch(this.closureid)
		{
			case 3:
			{
				argsValue = BindPairArgs(args, env, globals);
				if (argsValue != KStream.theEmptyStream)
				{
					returnValue = BuildPairResult(env.adjoin((Frame) argsValue.getHead()), globals);
				}
				break;
			}
			case 2:
			{
				argsValue = BindTripleArgs(args, env, globals);
				if (argsValue != KStream.theEmptyStream)
				{
					returnValue = ResolveTripleBody(env.adjoin((Frame) argsValue.getHead()), globals);
				}
				break;
			}
			case 1:
			{
				argsValue = BindSingleArg(args, env, globals);
				if (argsValue != KStream.theEmptyStream)
				{
					returnValue = ApplySingleArg(env.adjoin((Frame) argsValue.getHead()), globals);
				}
				break;
			}
			case 0:
			{
				argsValue = BindSequenceArgs(args, env, globals);
				if (argsValue != KStream.theEmptyStream)
				{
					// Without CallXOperator, only the first matching frame becomes the result.
					// With it, every match from the lazy search is mapped through label 2.
					if (exp != TranslatorSymbols.CallXOperator)
					{
						returnValue = BuildResultFrame(env.adjoin((Frame) argsValue.getHead()), globals);
					}
					else
					{
						returnValue = argsValue.flatmap(new GenericInternalFunction(this, 2, new object[] {globals}));
					}
				}
				break;
			}
		}
		// No match: under CallXOperator this gives the empty stream, a SymbolAtom exp is returned
		// unchanged, and any other exp raises OutOfTheLanguageException.
		if (argsValue == KStream.theEmptyStream)
		{
			if (exp == TranslatorSymbols.CallXOperator)
			{
				returnValue = KStream.theEmptyStream;
			}
			else if (exp is SymbolAtom)
			{
				returnValue = exp;
			}
			else
			{
				throw new OutOfTheLanguageException(exp);
			}
		}
		return returnValue;
	}
}
}
