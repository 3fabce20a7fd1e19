/*
 * Implements four warning relations in one closure. apply picks a body by closureid, matches the
 * argument list into a frame of bindings, then runs that body in the closure's environment
 * extended by the frame. Entry 0 resolves the error code, normalizes the parameters and walks a
 * chain of membership tests over lists of log codes; the branches of that chain continue in
 * ifmethod by label. Entry 3 checks the shape of the error code and picks a form of
 * DoPrintWarning. Entries 1 and 2 take an index, a key and parameters, and build the extended
 * warning and its logged message. When the caller passes CallXOperator, the body is deferred as a
 * flatmap over the match stream and re-entered through call.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions;

namespace Zenletia.PHPCA.Closures2 {
/// <summary>
/// Each instance is tied to one environment, which the ClosureAtom base holds as env, and to one
/// entry number. All four bodies read and define their variables through that environment.
/// </summary>
[System.Serializable()]
public class RelationClosure2 : ClosureAtom	{

	/// <summary>
	/// Selects the body that apply runs. The constructor sets it once, and apply handles the values
	/// 0 to 3.
	/// </summary>
	private int closureid = 0;
	/// <summary>
	/// Continuation targets for the conditional flatmaps: each ifinternalfunction carries two of
	/// these labels and re-enters here with one of them, using the environment it captured. Labels
	/// 59, 57 and 55 lead to further tests. Labels 58 and 56 log and then finish, 60 and 54 finish
	/// without logging, and 53 yields FALSE. Labels 61 to 64 are the four warning shapes chosen by
	/// DispatchClauses. An unknown label returns null.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals)	{
		Flowable exp = null;
		switch(label) {
			case 63:
				// Plain form: the error code followed by the spliced Params items, the same call
				// as the fallback in DispatchClauses.
				exp = env.lookupVariable(RuleSymbols.DoPrintWarning).apply(env.lookupVariable(RuleSymbols.ErrCode).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(Compound.nil)), null, globals);
				break;
			case 64:
				// The parameters are replaced by one Segment holding only the complete name of the
				// current source mapping.
				exp = env.lookupVariable(RuleSymbols.DoPrintWarning).apply(env.lookupVariable(RuleSymbols.ErrCode).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.CurrentSourceMappingCompleteName).crossCons(Compound.nil), null, globals).crossAppend(Compound.nil)), null, globals);
				break;
			case 61:
				// The Params items are spliced in and the complete name is appended after them.
				// For example, Params (a b) gives the argument list ErrCode a b name.
				exp = env.lookupVariable(RuleSymbols.DoPrintWarning).apply(env.lookupVariable(RuleSymbols.ErrCode).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(env.lookupVariable(RuleSymbols.CurrentSourceMappingCompleteName).crossCons(Compound.nil))), null, globals);
				break;
			case 62:
				// Classification, complete name, the Params items and the complete name again are
				// wrapped into one Segment, which is passed as the only parameter.
				exp = env.lookupVariable(RuleSymbols.DoPrintWarning).apply(env.lookupVariable(RuleSymbols.ErrCode).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.CurrentSourceMappingContextClassification).crossCons(env.lookupVariable(RuleSymbols.CurrentSourceMappingCompleteName).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(env.lookupVariable(RuleSymbols.CurrentSourceMappingCompleteName).crossCons(Compound.nil)))), null, globals).crossAppend(Compound.nil)), null, globals);
				break;
			case 59:
				// Tests ErrCodeExt against eighteen more log codes. LogmConstantConflict1005 is
				// also in the first list in PrepareAndRun, so that code is settled there before
				// this list is tried.
				exp = env.lookupVariable(RuleSymbols.SegmentIncludes).apply(env.lookupVariable(RuleSymbols.ErrCodeExt).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.LogmMemberNotSup1000).crossCons(env.lookupVariable(RuleSymbols.LogmConstantDefinition1004).crossCons(env.lookupVariable(RuleSymbols.LogmConstantConflict1005).crossCons(env.lookupVariable(RuleSymbols.LogmParsingErrorStat).crossCons(env.lookupVariable(RuleSymbols.LogmShellCommand1002).crossCons(env.lookupVariable(RuleSymbols.LogmOperatorBehaveDiff1009).crossCons(env.lookupVariable(RuleSymbols.LogmStaticFunctionCall1011).crossCons(env.lookupVariable(RuleSymbols.LogmInconsistentRef1013).crossCons(env.lookupVariable(RuleSymbols.LogmExpressionUsedMoreThanOnce1016).crossCons(env.lookupVariable(RuleSymbols.LogmForeachScopeDiff1018).crossCons(env.lookupVariable(RuleSymbols.LogmVoidFunctionAsExpression1019).crossCons(env.lookupVariable(RuleSymbols.LogmDifferentBehavior1001).crossCons(env.lookupVariable(RuleSymbols.LogmReturnDiffValue1007).crossCons(env.lookupVariable(RuleSymbols.LogmSymbolNotDetermined1008).crossCons(env.lookupVariable(RuleSymbols.LogmRelocatedFunction1010).crossCons(env.lookupVariable(RuleSymbols.LogmFunctionNotOverride1017).crossCons(env.lookupVariable(RuleSymbols.LogmConnectionStrReview1021).crossCons(env.lookupVariable(RuleSymbols.LogmRegExpReview1022).crossCons(Compound.nil)))))))))))))))))), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(58, 57,  this, env, globals));
				break;
			case 60:
				exp = env.lookupVariable(RuleSymbols.MakeTodo).apply(env.lookupVariable(RuleSymbols.ErrCodeExt).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(Compound.nil)), null, globals);
				break;
			case 57:
				// Tests five further codes; this runs only on the branch after both earlier lists.
				exp = env.lookupVariable(RuleSymbols.SegmentIncludes).apply(env.lookupVariable(RuleSymbols.ErrCodeExt).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.LogmDeclMoved1012).crossCons(env.lookupVariable(RuleSymbols.LogmCommsDeclMoved1020).crossCons(env.lookupVariable(RuleSymbols.LogmDivReturnInt1023).crossCons(env.lookupVariable(RuleSymbols.LogmModNotZero1024).crossCons(env.lookupVariable(RuleSymbols.LogmPrecedenceIssue1006).crossCons(Compound.nil))))), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(56, 55,  this, env, globals));
				break;
			case 58:
				exp = RunAndReturnLast(env, globals);
				break;
			case 55:
				// Last branch of the chain: the condition is the constant TRUE, so the outcome no
				// longer depends on the code.
				exp = Globals.TRUE.flatmap(new ifinternalfunction(54, 53,  this, env, globals));
				break;
			case 56:
				exp = RunAndReturnNil(env, globals);
				break;
			case 53:
				exp = Globals.FALSE;
				break;
			case 54:
				exp = env.lookupVariable(RuleSymbols.TempBlock).apply(Compound.nil, null, globals);
				break;
			default: break;
		}
		return exp;
	}
	/// <summary>
	/// Pattern for entry 3: the first argument becomes ErrCode, and all remaining arguments,
	/// possibly none, become the Params segment. An empty argument list gives the empty stream,
	/// which apply treats as no match.
	/// </summary>
	public Flowable MatchHeadAndRest(Compound exp,Environment env,Globals globals) {
		Frame cframe = PairFrame.nil;
		if (exp != Compound.nil) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.ErrCode, exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream;
		return BindRestSegment(exp, exp, cframe, env, globals);
	}
	/// <summary>
	/// Binds Params to a segment running from exp to the end of the list and returns the frame
	/// itself as the match result; iseg is not read.
	/// </summary>
	public Flowable BindRestSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
 cframe = cframe.addBinding(new Binding(RuleSymbols.Params, new SegmentAtom(exp, Compound.nil))); return cframe;
	}
	public Flowable RunClauses(Environment env,Globals globals) {
		return DispatchClauses(env, globals);
	}
	/// <summary>
	/// Tests the head of ErrCode in order: first an EPair whose first operand is ErrorCode1001,
	/// then an EPair whose first operand is ErrorCode1007, else the plain warning. A match adjoins
	/// its OperandS binding to env before the call is built.
	/// </summary>
	public Flowable DispatchClauses(Environment env,Globals globals) {
		Sexp exp = env.lookupVariable(RuleSymbols.ErrCode).getHead();
		Flowable head = null;
		Frame cframe = PairFrame.nil;
		// For ErrorCode1001, AssignOperator is applied to the length of Params and to one, and the
		// continuation chooses label 62 or 61.
		if ((head = TryFunctorTail(exp, cframe, env, globals)) != KStream.theEmptyStream) {
			env = env.adjoin((Frame)head.getHead());
			return env.lookupVariable(RuleSymbols.AssignOperator).apply(env.lookupVariable(RuleSymbols.SegmentLength).apply(env.lookupVariable(RuleSymbols.Params).crossCons(Compound.nil), null, globals).crossCons(LispConstants.OneValue.crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(62, 61,  this, env, globals));
		} else if ((head = TryFunctorBody(exp, cframe, env, globals)) != KStream.theEmptyStream) {
			env = env.adjoin((Frame)head.getHead());
			return env.lookupVariable(RuleSymbols.AssignOperator).apply(env.lookupVariable(RuleSymbols.SegmentLength).apply(env.lookupVariable(RuleSymbols.Params).crossCons(Compound.nil), null, globals).crossCons(LispConstants.ZeroValue.crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(64, 63,  this, env, globals));
		} else {
			// No pattern matched: the nil frame is adjoined so this branch also runs in a new
			// layer, and the warning is printed with the parameters unchanged.
			head = PairFrame.nil;
			env = env.adjoin((Frame)head.getHead());
			return env.lookupVariable(RuleSymbols.DoPrintWarning).apply(env.lookupVariable(RuleSymbols.ErrCode).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(Compound.nil)), null, globals);
		}
	}
	/// <summary>
	/// Succeeds only when WfeHelper finds EPair as the functor of exp. The operands after the
	/// functor go on to MatchTailMarker.
	/// </summary>
	public Flowable TryFunctorBody(Sexp exp,Frame cframe,Environment env,Globals globals) {
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.EPair)) != null) return MatchTailMarker(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
	}
	public Flowable MatchTailMarker(Compound exp,Frame cframe,Environment env,Globals globals) {
		// The first operand must equal ErrorCode1007. The remaining operands, even if there are
		// none, become OperandS.
		if (exp != Compound.nil && exp.car.equalp(LispConstants.ErrorCode1007)) exp = exp.cdr; else return KStream.theEmptyStream;
		return BindTailSegment(exp, exp, cframe, env, globals);
	}
	/// <summary>
	/// Binds OperandS to the segment after the marker and returns the frame as the match result.
	/// </summary>
	public Flowable BindTailSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
 cframe = cframe.addBinding(new Binding(RuleSymbols.OperandS, new SegmentAtom(exp, Compound.nil))); return cframe;
	}
	/// <summary>
	/// Same functor check as TryFunctorBody, but the operands go to the ErrorCode1001 marker test.
	/// </summary>
	public Flowable TryFunctorTail(Sexp exp,Frame cframe,Environment env,Globals globals) {
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.EPair)) != null) return MatchDefineMarker(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
	}
	public Flowable MatchDefineMarker(Compound exp,Frame cframe,Environment env,Globals globals) {
		// The first operand must equal ErrorCode1001; an empty operand list fails with the empty
		// stream.
		if (exp != Compound.nil && exp.car.equalp(LispConstants.ErrorCode1001)) exp = exp.cdr; else return KStream.theEmptyStream;
		return BindDefineSegment(exp, exp, cframe, env, globals);
	}
	public Flowable BindDefineSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
 cframe = cframe.addBinding(new Binding(RuleSymbols.OperandS, new SegmentAtom(exp, Compound.nil))); return cframe;
	}
	/// <summary>
	/// Pattern for entry 2: needs at least two arguments, bound to Index and Key in that order, and
	/// the rest becomes Params. With one argument or none it returns the empty stream.
	/// </summary>
	public Flowable BindPairArgs(Compound exp,Environment env,Globals globals) {
		Frame cframe = PairFrame.nil;
		if (exp != Compound.nil) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.Index, exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream;
		if (exp != Compound.nil) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.Key, exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream;
		return BindPairRest(exp, exp, cframe, env, globals);
	}
	public Flowable BindPairRest(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
 cframe = cframe.addBinding(new Binding(RuleSymbols.Params, new SegmentAtom(exp, Compound.nil))); return cframe;
	}
	/// <summary>
	/// Body of entry 2. Each step is forced with forceAllSolutions, so its side effects happen at
	/// once and in this order. This order matters because later steps read Message, MessageNoLink
	/// and Link, which earlier steps define in env. The link-free message and the link are logged
	/// through AddLogInstruction, and the result is CommentMarkerExt applied to the full Message.
	/// </summary>
	public Flowable ComputeSolutions(Environment env,Globals globals) {
		Flowable exec = env.lookupVariable(RuleSymbols.WriteDebug);
		Compound args;
		// The one-element argument list is built on first use and cached in a static field of
		// LispConstants, so later calls reuse the same Compound.
		if (LispConstants.CachedCompound3 != null) args = LispConstants.CachedCompound3; else {
			args = new Compound(LispConstants.DoPrintWarningExtPrefix, Compound.nil);
			LispConstants.CachedCompound3 = args;
		}
		exec.apply(args, null, globals).forceAllSolutions();
		env.lookupVariable(RuleSymbols.Wd).apply(env.lookupVariable(RuleSymbols.Index).crossCons(env.lookupVariable(RuleSymbols.Key).crossCons(Compound.nil)), null, globals).forceAllSolutions();
		env.defineVariable(RuleSymbols.Message, env.lookupVariable(RuleSymbols.GetEwiParamsExt).apply(env.lookupVariable(RuleSymbols.Index).crossCons(env.lookupVariable(RuleSymbols.Key).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(Compound.nil))), null, globals)).forceAllSolutions();
		env.defineVariable(RuleSymbols.MessageNoLink, env.lookupVariable(RuleSymbols.GetEwiParamsExtNoLink).apply(env.lookupVariable(RuleSymbols.Index).crossCons(env.lookupVariable(RuleSymbols.Key).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(Compound.nil))), null, globals)).forceAllSolutions();
		env.defineVariable(RuleSymbols.Link, env.lookupVariable(RuleSymbols.GetEwiLink).apply(env.lookupVariable(RuleSymbols.Index).crossCons(env.lookupVariable(RuleSymbols.Key).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
		Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.AddLogInstruction, env.lookupVariable(RuleSymbols.StatementsControl)).apply(env.lookupVariable(RuleSymbols.LogEwiExt).apply(env.lookupVariable(RuleSymbols.MessageNoLink).crossCons(env.lookupVariable(RuleSymbols.Link).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
		return env.lookupVariable(RuleSymbols.CommentMarkerExt).apply(env.lookupVariable(RuleSymbols.Message).crossCons(Compound.nil), null, globals);
	}
	/// <summary>
	/// Same shape as BindPairArgs, used by entry 1: at least two arguments, otherwise the empty
	/// stream.
	/// </summary>
	public Flowable BindTwoThenRest(Compound exp,Environment env,Globals globals) {
		Frame cframe = PairFrame.nil;
		if (exp != Compound.nil) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.Index, exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream;
		if (exp != Compound.nil) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.Key, exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream;
		return BindRemainingSegment(exp, exp, cframe, env, globals);
	}
	public Flowable BindRemainingSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
 cframe = cframe.addBinding(new Binding(RuleSymbols.Params, new SegmentAtom(exp, Compound.nil))); return cframe;
	}
	/// <summary>
	/// Body of entry 1: passes Index, Key and the spliced Params to DoPrintWarningExt and returns
	/// its stream without forcing it.
	/// </summary>
	public Flowable AppendPairGoal(Environment env,Globals globals) {
		return env.lookupVariable(RuleSymbols.DoPrintWarningExt).apply(env.lookupVariable(RuleSymbols.Index).crossCons(env.lookupVariable(RuleSymbols.Key).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(Compound.nil))), null, globals);
	}
	/// <summary>
	/// Pattern for entry 0, the same shape as MatchHeadAndRest: ErrCode, then the rest as Params.
	/// </summary>
	public Flowable BindSingleArg(Compound exp,Environment env,Globals globals) {
		Frame cframe = PairFrame.nil;
		if (exp != Compound.nil) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.ErrCode, exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream;
		return BindSingleSegment(exp, exp, cframe, env, globals);
	}
	public Flowable BindSingleSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
 cframe = cframe.addBinding(new Binding(RuleSymbols.Params, new SegmentAtom(exp, Compound.nil))); return cframe;
	}
	/// <summary>
	/// Body of entry 0. ErrCodeExt must be defined before the SegmentIncludes test reads it. Params
	/// is replaced with setVariable, so later branches see the normalized list. The first test
	/// covers four codes, and its continuation goes either to label 60 or into the longer chain at
	/// 59.
	/// </summary>
	public Flowable PrepareAndRun(Environment env,Globals globals) {
		env.defineVariable(RuleSymbols.ErrCodeExt, ResolveHead(env, globals)).forceAllSolutions();
		env.setVariable(RuleSymbols.Params, env.lookupVariable(RuleSymbols.NormalizeEwiParams).apply(env.lookupVariable(RuleSymbols.Params).crossCons(Compound.nil), null, globals)).forceAllSolutions();
		return env.lookupVariable(RuleSymbols.SegmentIncludes).apply(env.lookupVariable(RuleSymbols.ErrCodeExt).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.LogmOctalDetected1003).crossCons(env.lookupVariable(RuleSymbols.LogmConstantConflict1005).crossCons(env.lookupVariable(RuleSymbols.LogmNotOverrideFunction1014).crossCons(env.lookupVariable(RuleSymbols.LogmParamsMoved1015).crossCons(Compound.nil)))), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(60, 59,  this, env, globals));
	}
	public Flowable RunAndReturnLast(Environment env,Globals globals) {
		Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.AddLogInstruction, env.lookupVariable(RuleSymbols.StatementsControl)).apply(env.lookupVariable(RuleSymbols.LogEwiParams).apply(env.lookupVariable(RuleSymbols.ErrCodeExt).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
		return env.lookupVariable(RuleSymbols.MakeTodo).apply(env.lookupVariable(RuleSymbols.ErrCodeExt).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(Compound.nil)), null, globals);
	}
	/// <summary>
	/// Same logging step as RunAndReturnLast, but the result is TempBlock applied to no arguments.
	/// </summary>
	public Flowable RunAndReturnNil(Environment env,Globals globals) {
		Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.AddLogInstruction, env.lookupVariable(RuleSymbols.StatementsControl)).apply(env.lookupVariable(RuleSymbols.LogEwiParams).apply(env.lookupVariable(RuleSymbols.ErrCodeExt).crossCons(env.lookupVariable(RuleSymbols.Params).crossAppend(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
		return env.lookupVariable(RuleSymbols.TempBlock).apply(Compound.nil, null, globals);
	}
	/// <summary>
	/// Computes the value of ErrCodeExt. If the head of ErrCode is already an EPair, an EPair is
	/// rebuilt from its operands. Otherwise the code goes through EwiNameFix and is tested again in
	/// ResolveSecond.
	/// </summary>
	public Flowable ResolveHead(Environment env,Globals globals) {
		Sexp exp = env.lookupVariable(RuleSymbols.ErrCode).getHead();
		Flowable head = null;
		Frame cframe = PairFrame.nil;
		if ((head = TryFunctorCheckOne(exp, cframe, env, globals)) != KStream.theEmptyStream) {
			env = env.adjoin((Frame)head.getHead());
			return AssertPairGoal(env, globals);
		} else {
			head = PairFrame.nil;
			env = env.adjoin((Frame)head.getHead());
			return ResolveSecond(env, globals);
		}
	}
	/// <summary>
	/// If the EwiNameFix result is an EPair, an EPair is rebuilt from its operands. Otherwise the
	/// fallback returns the raw ErrCode, not the EwiNameFix result.
	/// </summary>
	public Flowable ResolveSecond(Environment env,Globals globals) {
		Sexp exp = env.lookupVariable(RuleSymbols.EwiNameFix).apply(env.lookupVariable(RuleSymbols.ErrCode).crossCons(Compound.nil), null, globals).getHead();
		Flowable head = null;
		Frame cframe = PairFrame.nil;
		if ((head = TryFunctorCheckTwo(exp, cframe, env, globals)) != KStream.theEmptyStream) {
			env = env.adjoin((Frame)head.getHead());
			return AssertLinkGoal(env, globals);
		} else {
			head = PairFrame.nil;
			env = env.adjoin((Frame)head.getHead());
			return ReturnHeadAfterAssert(env, globals);
		}
	}
	/// <summary>
	/// Writes the unknown-code message and then ErrCode to debug output, and returns ErrCode itself
	/// as ErrCodeExt.
	/// </summary>
	public Flowable ReturnHeadAfterAssert(Environment env,Globals globals) {
		Flowable apply__1_nth_1_ = env.lookupVariable(RuleSymbols.WriteDebug);
		Compound args__2_nth_1_;
		// Cached once in a static field of LispConstants, like the other one-element argument
		// lists.
		if (LispConstants.CachedCompound5 != null) args__2_nth_1_ = LispConstants.CachedCompound5; else {
			args__2_nth_1_ = new Compound(LispConstants.UnknownErrorMessage, Compound.nil);
			LispConstants.CachedCompound5 = args__2_nth_1_;
		}
		apply__1_nth_1_.apply(args__2_nth_1_, null, globals).forceAllSolutions();
		env.lookupVariable(RuleSymbols.WriteDebug).apply(env.lookupVariable(RuleSymbols.ErrCode).crossCons(Compound.nil), null, globals).forceAllSolutions();
		return env.lookupVariable(RuleSymbols.ErrCode);
	}
	/// <summary>
	/// Writes the prefix and the rebuilt EPair to debug output, then returns an EPair built again
	/// from the same OperandS, so EPair is applied twice.
	/// </summary>
	public Flowable AssertLinkGoal(Environment env,Globals globals) {
		Flowable apply__1_nth_2_ = env.lookupVariable(RuleSymbols.WriteDebug);
		Compound args__2_nth_2_;
		// CachedCompound6 is shared with AssertPairGoal; whichever method runs first builds it.
		if (LispConstants.CachedCompound6 != null) args__2_nth_2_ = LispConstants.CachedCompound6; else {
			args__2_nth_2_ = new Compound(LispConstants.DoPrintWarningPrefix, Compound.nil);
			LispConstants.CachedCompound6 = args__2_nth_2_;
		}
		apply__1_nth_2_.apply(args__2_nth_2_, null, globals).forceAllSolutions();
		env.lookupVariable(RuleSymbols.WriteDebug).apply(env.lookupVariable(RuleSymbols.EPair).apply(env.lookupVariable(RuleSymbols.OperandS).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
		return env.lookupVariable(RuleSymbols.EPair).apply(env.lookupVariable(RuleSymbols.OperandS).crossAppend(Compound.nil), null, globals);
	}
	/// <summary>
	/// Unlike TryFunctorBody, no marker operand is needed: every operand after the functor becomes
	/// OperandS.
	/// </summary>
	public Flowable TryFunctorCheckTwo(Sexp exp,Frame cframe,Environment env,Globals globals) {
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.EPair)) != null) return BindSegmentTail(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
	}
	public Flowable BindSegmentTail(Compound exp,Frame cframe,Environment env,Globals globals) {
		return BindSegmentToFrame(exp, exp, cframe, env, globals);
	}
	public Flowable BindSegmentToFrame(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
 cframe = cframe.addBinding(new Binding(RuleSymbols.OperandS, new SegmentAtom(exp, Compound.nil))); return cframe;
	}
	/// <summary>
	/// Same steps as AssertLinkGoal, reached when ErrCode itself was an EPair.
	/// </summary>
	public Flowable AssertPairGoal(Environment env,Globals globals) {
		Flowable apply__1_nth_4_ = env.lookupVariable(RuleSymbols.WriteDebug);
		Compound args__2_nth_2_;
		if (LispConstants.CachedCompound6 != null) args__2_nth_2_ = LispConstants.CachedCompound6; else {
			args__2_nth_2_ = new Compound(LispConstants.DoPrintWarningPrefix, Compound.nil);
			LispConstants.CachedCompound6 = args__2_nth_2_;
		}
		apply__1_nth_4_.apply(args__2_nth_2_, null, globals).forceAllSolutions();
		env.lookupVariable(RuleSymbols.WriteDebug).apply(env.lookupVariable(RuleSymbols.EPair).apply(env.lookupVariable(RuleSymbols.OperandS).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
		return env.lookupVariable(RuleSymbols.EPair).apply(env.lookupVariable(RuleSymbols.OperandS).crossAppend(Compound.nil), null, globals);
	}
	/// <summary>
	/// Same check as TryFunctorCheckTwo, but applied to the raw head of ErrCode.
	/// </summary>
	public Flowable TryFunctorCheckOne(Sexp exp,Frame cframe,Environment env,Globals globals) {
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.EPair)) != null) return BindSegmentTailOne(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
	}
	public Flowable BindSegmentTailOne(Compound exp,Frame cframe,Environment env,Globals globals) {
		return BindSegmentToFrameOne(exp, exp, cframe, env, globals);
	}
	public Flowable BindSegmentToFrameOne(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
 cframe = cframe.addBinding(new Binding(RuleSymbols.OperandS, new SegmentAtom(exp, Compound.nil))); return cframe;
	}
	/// <summary>
	/// Re-entry point for the GenericInternalFunction continuations that apply creates. The label
	/// equals the closureid that deferred the call, the head of arg is the matched frame, and
	/// state[0] holds the globals. The extended environment is stored in the static
	/// InternalFunction.addjoinresult before the body runs; an unknown label returns null.
	/// </summary>
	public override Flowable call(int label, Object[] state, Sexp arg)	{
		Flowable exp = null;
		switch(label) {
			case 0:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				exp = PrepareAndRun(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			case 1:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				exp = AppendPairGoal(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			case 2:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				exp = ComputeSolutions(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			case 3:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				exp = RunClauses(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			default: break;
		}
		return exp;
	}
	/// <summary>
	/// env is kept by the ClosureAtom base; globals is not stored.
	/// </summary>
	public RelationClosure2(int cid, Environment env, Globals globals) : base(env)	{
		closureid = cid;
	}
	/// <summary>
	/// exp selects the calling mode. Any value other than CallXOperator runs the body at once on
	/// the head of the match. CallXOperator defers the body through a flatmap over the match
	/// stream, which re-enters call with the same number.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals)	{
		Flowable eval = null;
		Flowable host__1_nth_1_ = null;
		switch(closureid) {
			case 3:


				host__1_nth_1_ = MatchHeadAndRest(args, env, globals);
				if (host__1_nth_1_ != KStream.theEmptyStream) if (exp != RuleSymbols.CallXOperator) eval = RunClauses(env.adjoin((Frame)host__1_nth_1_.getHead()), globals); else eval = host__1_nth_1_.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));
				break;
			case 2:


				host__1_nth_1_ = BindPairArgs(args, env, globals);
				if (host__1_nth_1_ != KStream.theEmptyStream) if (exp != RuleSymbols.CallXOperator) eval = ComputeSolutions(env.adjoin((Frame)host__1_nth_1_.getHead()), globals); else eval = host__1_nth_1_.flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));
				break;
			case 1:


				host__1_nth_1_ = BindTwoThenRest(args, env, globals);
				if (host__1_nth_1_ != KStream.theEmptyStream) if (exp != RuleSymbols.CallXOperator) eval = AppendPairGoal(env.adjoin((Frame)host__1_nth_1_.getHead()), globals); else eval = host__1_nth_1_.flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));
				break;
			case 0:


				host__1_nth_1_ = BindSingleArg(args, env, globals);
				if (host__1_nth_1_ != KStream.theEmptyStream) if (exp != RuleSymbols.CallXOperator) eval = PrepareAndRun(env.adjoin((Frame)host__1_nth_1_.getHead()), globals); else eval = host__1_nth_1_.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
				break;
			default: break;
		}
		// No match: a CallXOperator call yields the empty stream, a symbol in exp is returned as
		// the result, and any other exp raises OutOfTheLanguageException. For example, entry 1
		// applied to a single argument fails in BindTwoThenRest and ends here.
		if (host__1_nth_1_ == KStream.theEmptyStream) if (exp == RuleSymbols.CallXOperator) eval = KStream.theEmptyStream; else if (exp is SymbolAtom) eval = exp; else throw new OutOfTheLanguageException(exp);
		return eval;
	}
}
}
