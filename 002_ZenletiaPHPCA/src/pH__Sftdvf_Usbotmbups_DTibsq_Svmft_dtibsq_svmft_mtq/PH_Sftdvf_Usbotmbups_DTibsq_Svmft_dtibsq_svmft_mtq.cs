/*
 * Rewrites an expression list that contains a `%temp-block` form by splicing that block's
 * arguments into the surrounding list, and also handles a list made only of a bare
 * `%null-statement`. SequencingModule.initialize defines `%exp-list` three times: first as its own
 * symbol, then as a SequenceClosure with id 0, then with id 1. Closure 0 scans the arguments for
 * `%temp-block` entries. It binds s1, s2 and s3 to the elements before the block, the block's
 * arguments and the elements after it, then applies `%exp-list` to their concatenation. Closure 1
 * matches the null statement and applies `%exp-list` to an empty list.
 */
using System;
using Zenletia.Kablok.Runtime;   
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;

using compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using symbol = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using segment = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom;

using globals = Zenletia.Kablok.Runtime.evaluator.Globals;
using environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using frame = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
using pairframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame;
using binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_DTibsq_Svmft_dtibsq_svmft_mtq {
	[Serializable]	public class SequencingModule : FileBase {
	public int initialize(environment env, globals globals) {
		((Sexp)env.defineVariable(WellKnownSymbols.ExpList, WellKnownSymbols.ExpList)).forceAllSolutions();
		((Sexp)env.defineVariable(WellKnownSymbols.ExpList, new SequenceClosure(0, env, globals))).forceAllSolutions();
		((Sexp)env.defineVariable(WellKnownSymbols.ExpList, new SequenceClosure(1, env, globals))).forceAllSolutions();
		return 1;
	}
}
[Serializable]	public class SequenceClosure : ClosureAtom {
	public override Flowable call(int label, Object[] state, Sexp arg) 
	{
		// Dispatches deferred stream steps by label. Label 0 binds s3 after a matched block, and
		// label 1 resumes the scan at the next position. Labels 2 and 3 apply `%exp-list` for each
		// frame when called through callxoperator. Any other label yields null.
		switch(label) {
			case 0: return BindTailSegment(((compound)state[0]), ((frame)arg), ((environment)state[1]), ((globals)state[2]));
			case 1: return EvaluateSegments(((compound)@state[0]).cdr, ((compound)@state[1]), ((frame)@state[2]), ((environment)@state[3]), ((globals)@state[4]));
			case 2: InternalFunction.addjoinresult = env.adjoin((frame)arg.getHead()); 
			        return ApplyJoinedSegments(InternalFunction.addjoinresult, ((globals)@state[0]));
			case 3: InternalFunction.addjoinresult = env.adjoin((frame)arg.getHead()); 
			        return ApplyExpList(InternalFunction.addjoinresult, ((globals)@state[0]));
		}
		return null;
	}

	/// <summary>
	/// Selects the form apply matches: 0 for `%temp-block` splicing and 1 for a lone
	/// `%null-statement`. Any other value makes apply throw InvalidClosureException.
	/// </summary>
	int closureid = 0;

	public SequenceClosure(int cid, environment env, globals globals) : base(env) { this.closureid = cid; }

	/// <summary>
	/// When exp is the callxoperator symbol, flatmap applies the rewrite to every matching frame.
	/// Otherwise only the head frame of the match stream is used.
	/// </summary>
	public override Flowable apply(compound args, Flowable exp, globals globals) {
		Flowable ccres = null;
		Flowable x;
		object[] state;

		switch (closureid) {
			case 1:
				x = EvaluateSingleArgument(args, env, globals);
				if (x != KStream.theEmptyStream) {
					if (exp != WellKnownSymbols.CallOperator) {
						ccres = ApplyExpList(env.adjoin((frame)x.getHead()), globals);
					} else {
						Flowable argumentFrames = x ;//Lambda
                        SequenceClosure argumentClosure = this;
                        int argumentLabel = 3 ;
                        state = new object[1];
                        state[0] = globals;
                        ccres = argumentFrames.flatmap((InternalFunction)new GenericInternalFunction(argumentClosure, argumentLabel, state));
					}
				}
				break;
			case 0:
				x = EvaluateSequence(args, env, globals);
				if (x != KStream.theEmptyStream) {
					if (exp != WellKnownSymbols.CallOperator) {
						ccres = ApplyJoinedSegments(env.adjoin((frame)x.getHead()), globals);
					} else {
						Flowable segmentFrames = x ;//Lambda
                        SequenceClosure segmentClosure = this;
                        int segmentLabel = 2 ;
                        state = new object[1];
                        state[0] = globals;
                        ccres = segmentFrames.flatmap((InternalFunction)new GenericInternalFunction(segmentClosure, segmentLabel, state));
					}
				}
				break;
			default: throw new InvalidClosureException();
		}

		// With no match, a callxoperator call yields the empty stream and a symbol exp is returned
		// unchanged. Anything else is rejected with OutOfTheLanguageException.
		if (x == KStream.theEmptyStream) {
			if (exp == WellKnownSymbols.CallOperator) {
				ccres = KStream.theEmptyStream;
			} else if (exp is symbol) {
				ccres = exp;
			} else {
				throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}
		}

		return ccres;
	}

	public Flowable AddSecondBinding(compound exp, compound iseg, frame cframe, environment env, globals globals) {
		// s2 is a segment from exp to nil, so it covers every argument of the `%temp-block` form
		// after its functor.
		return cframe = cframe.addBinding(new binding(WellKnownSymbols.SecondSegment, new segment(exp, compound.nil)));
	}

	public Flowable AddTailBinding(compound exp, compound iseg, frame cframe, environment env, globals globals) {
		return cframe = cframe.addBinding(new binding(WellKnownSymbols.ThirdSegment, new segment(exp, compound.nil)));
	}

	/// <summary>
	/// Succeeds only when args holds exactly one element that is a `%null-statement` form with no
	/// arguments, and then yields the empty frame. For example, ((%null-statement)) matches, while
	/// ((%null-statement x)) or a two-element list gives the empty stream.
	/// </summary>
	public Flowable EvaluateSingleArgument(compound exp, environment env, globals globals) {
		frame cframe0 = pairframe.nil;

		if (exp != compound.nil) {
			if (exp.cdr == compound.nil) {
				return EvaluateBlockBody(exp.car, cframe0, env, globals);
			} else {
				return KStream.theEmptyStream;
			}
		} else {
			return KStream.theEmptyStream;
		}
	}

	public Flowable EvaluateBlockBody(Sexp exp, frame cframe, environment env, globals globals) {
		// A non-null result from the functor check is treated as a compound whose cdr holds the
		// form's arguments.
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, WellKnownSymbols.NullStatement)) != null) {
			return ReturnFrameIfEnd(((compound)exp).cdr, cframe, env, globals);
		} else {
			return KStream.theEmptyStream;
		}
	}

	public Flowable ReturnFrameIfEnd(compound exp, frame cframe, environment env, globals globals) {
		if (exp == compound.nil) {
			return cframe;
		} else {
			return KStream.theEmptyStream;
		}
	}

	public Flowable ApplyExpList(environment env, globals globals) {
		return env.lookupVariable(WellKnownSymbols.ExpList).apply((compound) compound.nil, null, globals);
	}

	/// <summary>
	/// The scan starts from an empty frame, with exp serving as both the current position and the
	/// start of s1.
	/// </summary>
	public Flowable EvaluateSequence(compound exp, environment env, globals globals) {
		frame cframe0 = pairframe.nil;
		return EvaluateSegments(exp, exp, cframe0, env, globals);
	}

	public Flowable ApplyJoinedSegments(environment env, globals globals) {
		// Builds s1 ++ s2 ++ s3 and applies `%exp-list` to the result. For (a (%temp-block b c)
		// d), s1 is (a), s2 is (b c) and s3 is (d), giving (a b c d).
		return env.lookupVariable(WellKnownSymbols.ExpList).apply((compound) env.lookupVariable(WellKnownSymbols.FirstSegment).crossAppend(env.lookupVariable(WellKnownSymbols.SecondSegment).crossAppend(env.lookupVariable(WellKnownSymbols.ThirdSegment).crossAppend(compound.nil))), null, globals);
	}

	public Flowable EvaluateSegments(compound exp, compound iseg, frame cframe, environment env, globals globals) {
		frame cframe0 = cframe;
		Flowable x = null;

		// segc starts at iseg and ends at the current position. The loop moves its end forward
		// along with exp, so s1 always covers the elements before the one being tested.
		segment segc = new segment(iseg, exp);
		cframe = cframe.addBinding(new binding(WellKnownSymbols.FirstSegment, segc));

		for ( /* no statement */ ; exp != compound.nil; exp = exp.cdr, segc.setEnd(exp)) {
			x = EvaluateFirstThen(exp, cframe, env, globals);
			// Returning at the first match stops segc from being moved again. The label 1 promise
			// resumes the scan from exp.cdr, using the original frame cframe0 and a fresh s1
			// segment. Later `%temp-block` entries therefore yield further solutions interleaved
			// with this one.
			if (x != KStream.theEmptyStream) {
				return x.interleave(new GenericPromise(this, 1, new Object[] {exp, iseg, cframe0, env, globals}));
			}
		}

		// Reached only after the loop has run exp down to nil, so this yields the empty stream.
		return EvaluateFirstThen(exp, cframe, env, globals);
	}

	public Flowable EvaluateFirstThen(compound exp, frame cframe, environment env, globals globals) {
		if (exp != compound.nil) {
			// For each frame from matching a `%temp-block` at exp.car, label 0 binds s3 to
			// exp.cdr, which holds the elements after the block.
			return MatchTempBlock(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new Object[] {exp.cdr, env, globals}));
		} else {
			return KStream.theEmptyStream;
		}
	}

	public Flowable BindTailSegment(compound exp, frame cframe, environment env, globals globals) {
		return AddTailBinding(exp, exp, cframe, env, globals);
	}

	public Flowable MatchTempBlock(Sexp exp, frame cframe, environment env, globals globals) {
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, WellKnownSymbols.TempBlock)) != null) {
			return BindSecondSegment(((compound)exp).cdr, cframe, env, globals);
		} else {
			return KStream.theEmptyStream;
		}
	}

	public Flowable BindSecondSegment(compound exp, frame cframe, environment env, globals globals) {
		return AddSecondBinding(exp, exp, cframe, env, globals);
	}
}
[Serializable]	public class WellKnownSymbols {
    /// <summary>
    /// These symbols are shared by initialize and by both matching paths. apply tests exp against
    /// CallOperator with == and !=.
    /// </summary>
    public static symbol FirstSegment = SymbolTable.getSymbol("s1");
    public static symbol SecondSegment = SymbolTable.getSymbol("s2");
    public static symbol ThirdSegment = SymbolTable.getSymbol("s3");
    public static symbol ExpList = SymbolTable.getSymbol("%exp-list");
    public static symbol NullStatement = SymbolTable.getSymbol("%null-statement");
    public static symbol CallOperator = SymbolTable.getSymbol("callxoperator");
    public static symbol TempBlock = SymbolTable.getSymbol("%temp-block");
}
}
