/*
 * Rewrites a list by finding an element whose first item equals a marker symbol and rebuilding the
 * list around that element, in one of four variants chosen by the closure id. Each variant tries
 * every split point of the argument list and binds four pieces into a Frame: the prefix, the
 * matched element's first item, the rest of that element, and the tail after it. The frames come
 * back as a stream. apply starts a scan, then passes either the first frame or every frame to a
 * composer that calls functions looked up in the closure's environment. Continuations travel as
 * numeric labels plus object[] state inside GenericInternalFunction and GenericPromise and come
 * back through call(), so label numbers and state order must match call()'s switch.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{

	using Expression = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
	using Compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
	using Atom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Atom;
	using SymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
	using OperatorAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.OperatorAtom;
	using ValueAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ValueAtom;
	using BooleanAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.BooleanAtom;
	using DumbO = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.DumbO;
	using Intrinsic = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Intrinsic;
	using NativeFunctionAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeFunctionAtom;
	using NativeCallableInterface = Zenletia.Kablok.Runtime.interfaces.NativeCallableInterface;
	using ClosureAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom;
	using StreamCarrierAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StreamCarrierAtom;
    using StringAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom;
	using SegmentAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom;
	using MacroAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.MacroAtom;

	using Frame = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	using PairFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame;
	using Binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;
	using Globals = Zenletia.Kablok.Runtime.evaluator.Globals;
	using Mediator = Zenletia.Kablok.Runtime.evaluator.Mediator;
	using InternalFunction = Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction;

	using Forzable = Zenletia.Kablok.Runtime.evaluator.streams.Forzable;
	using Flowable = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
	using CanBeEmptyStreamInterface = Zenletia.Kablok.Runtime.evaluator.streams.CanBeEmptyStreamInterface;
	using KStream = Zenletia.Kablok.Runtime.evaluator.streams.KStream;

	using DelayedCallInterface = Zenletia.Kablok.Runtime.utils.DelayedCallInterface;
	using WfeHelper = Zenletia.Kablok.Runtime.matcher.WfeHelper;
    using Unifier = Zenletia.Kablok.Runtime.matcher.Unifier;
    using OR = Zenletia.Kablok.Runtime.matcher.OR;
	using Operator = Zenletia.Kablok.Runtime.matcher.Operator;
	using GenericInternalFunction = Zenletia.Kablok.Runtime.utils.GenericInternalFunction;
	using GenericPromise = Zenletia.Kablok.Runtime.utils.GenericPromise;
	using GenericCombinator = Zenletia.Kablok.Runtime.utils.GenericCombinator;
	using FailFastGenericCombinator = Zenletia.Kablok.Runtime.utils.FailFastGenericCombinator;
	using ExtensibleList = Zenletia.Kablok.Runtime.utils.ExtensibleList;

	using Serializable = System.SerializableAttribute;
	using StringBuilder = System.Text.StringBuilder;


	/// <summary>
	/// Closure whose behaviour is fixed by closureid; the same instance also serves as the callback
	/// target for its own continuation labels.
	/// </summary>
	[Serializable]
	public class QueryClosure6 : ClosureAtom
	{
		/// <summary>
		/// Variant selector: 0 branch, 1 sequence, 2 top/alternative, 3 query; apply has cases only
		/// for these four values.
		/// </summary>
		private int closureid = (int)0;

		/// <summary>
		/// env goes to the ClosureAtom base, and the inherited env is what the composers later
		/// adjoin result frames onto; globals is not stored.
		/// </summary>
		public QueryClosure6(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Runs the scan chosen by closureid over args, then composes. exp is a control value here,
		/// not a pattern: TerminatorKey asks for every result, and other values ask for the first
		/// result with exp as the fallback.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable subresult = null;

			// Each case pairs a scan with its composer and the flatmap label that reaches the same
			// composer through call(): 1 uses sequence with label 5, 2 uses top/alternative with
			// 8, 3 uses query with 11, and 0 uses branch with 2.
			switch (this.closureid)
			{
					case 1 :
						subresult = EvaluateSequence(args, env, globals);
						if(subresult != KStream.theEmptyStream)
						{
							// A non-terminator exp takes only the head of the frame stream, so
							// later split points are never forced.
							if(exp != PatternSymbols.TerminatorKey)
							{
								// adjoin layers the frame's bindings over the closure environment
								// so the composer's lookupVariable calls find SegmentKey, HeadKey
								// and the other keys.
								result = ComposeSequence(env.adjoin((Frame) subresult.getHead()), globals);
							}
							else
							{
								// Terminator mode composes every frame: flatmap calls call() with
								// label 5 for each element, and globals is carried in the state
								// array.
								result = subresult.flatmap(new GenericInternalFunction(
									this,
									5,
									new object[]{globals}
									)
								);
							}
						}
						break;
					case 2 :
						subresult = EvaluateTop(args, env, globals);
						if(subresult != KStream.theEmptyStream)
						{
							if(exp != PatternSymbols.TerminatorKey)
							{
								result = ComposeAlternative(env.adjoin((Frame) subresult.getHead()), globals);
							}
							else
							{
								result = subresult.flatmap(new GenericInternalFunction(
									this,
									8,
									new object[]{globals}
									)
								);
							}
						}
						break;
					case 3 :
						subresult = Evaluate(args, env, globals);
						if(subresult != KStream.theEmptyStream)
						{
							if(exp != PatternSymbols.TerminatorKey)
							{
								result = ComposeQuery(env.adjoin((Frame) subresult.getHead()), globals);
							}
							else
							{
								result = subresult.flatmap(new GenericInternalFunction(
									this,
									11,
									new object[]{globals}
									)
								);
							}
						}
						break;
					case 0 :
						subresult = EvaluateBranch(args, env, globals);
						if(subresult != KStream.theEmptyStream)
						{
							if(exp != PatternSymbols.TerminatorKey)
							{
								result = ComposeBranch(env.adjoin((Frame) subresult.getHead()), globals);
							}
							else
							{
								result = subresult.flatmap(new GenericInternalFunction(
									this,
									2,
									new object[]{globals}
									)
								);
							}
						}
						break;
			}

			// Empty scan results are handled after the switch, and this also covers the cases
			// above that left result unset because subresult was empty.
			if(subresult == KStream.theEmptyStream)
			{
				if(exp == PatternSymbols.TerminatorKey)
				{
					result = KStream.theEmptyStream;
				}
				else if(exp is SymbolAtom)
				{
					// A symbol exp becomes the result as is when nothing matched, so the caller
					// receives its own fallback.
					result = exp;
				}
				else
				{
					// Any other non-terminator exp with no match is rejected rather than returned.
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
				}
			}

			return result;
		}


		/// <summary>
		/// Trampoline for every deferred step. state layouts: labels 0, 3, 6 and 9 take {rest, env,
		/// globals} with arg as the frame; labels 1, 4, 7 and 10 take {exp, iseg, frame, env,
		/// globals}; labels 2, 5, 8 and 11 take {globals}.
		/// </summary>
		public override Flowable call(int label, object[] state, Expression arg)
		{
			Flowable result = null;

			switch(label)
			{
				case 0 :
					// Label 0 runs after a branch element matched; arg is the frame from the
					// element match, and state[0] is the list after that element.
					result = this.EvaluateBranchRest(
						(Compound) state[0],
						(Frame) arg,
						(Environment) state[1],
						(Globals) state[2]);
					break;
				case 1 :
					// Label 1 resumes the branch scan one element later. Taking cdr of the saved
					// position skips the split point that already produced results, and state[2]
					// is the frame from before SegmentKey was bound.
					result = this.EvaluateBranchInFrame(
						((Compound) state[0]).cdr,
						(Compound) state[1],
						(Frame) state[2],
						(Environment) state[3],
						(Globals) state[4]);
					break;
				case 2 :
					// The adjoined environment passes through the static
					// InternalFunction.addjoinresult before use, so that field holds whichever
					// environment was composed last.
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = this.ComposeBranch(InternalFunction.addjoinresult, (Globals) state[0]);
					break;
				case 3 :
					// Labels 3 and 4 are the sequence counterparts of labels 0 and 1.
					result = this.EvaluateSequenceRest(
						(Compound) state[0],
						(Frame) arg,
						(Environment) state[1],
						(Globals) state[2]);
					break;
				case 4 :
					result = this.EvaluateSequenceInFrame(
						((Compound) state[0]).cdr,
						(Compound) state[1],
						(Frame) state[2],
						(Environment) state[3],
						(Globals) state[4]);
					break;
				case 5 :
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = this.ComposeSequence(InternalFunction.addjoinresult, (Globals) state[0]);
					break;
				case 6 :
					// Labels 6 and 7 are the top/alternative counterparts of labels 0 and 1.
					result = this.EvaluateRemainder(
						(Compound) state[0],
						(Frame) arg,
						(Environment) state[1],
						(Globals) state[2]);
					break;
				case 7 :
					result = this.EvaluateSegmentsInFrame(
						((Compound) state[0]).cdr,
						(Compound) state[1],
						(Frame) state[2],
						(Environment) state[3],
						(Globals) state[4]);
					break;
				case 8 :
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = this.ComposeAlternative(InternalFunction.addjoinresult, (Globals) state[0]);
					break;
				case 9 :
					// Labels 9 and 10 are the query counterparts of labels 0 and 1.
					result = this.EvaluateInFrame(
						(Compound) state[0],
						(Frame) arg,
						(Environment) state[1],
						(Globals) state[2]);
					break;
				case 10 :
					result = this.EvaluateSegments(
						((Compound) state[0]).cdr,
						(Compound) state[1],
						(Frame) state[2],
						(Environment) state[3],
						(Globals) state[4]);
					break;
				case 11 :
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = this.ComposeQuery(InternalFunction.addjoinresult, (Globals) state[0]);
					break;
			}

			return result;
		}


		//starts with an empty frame
		//we are assuming exp is a compound
		public Flowable Evaluate(
			Compound exp,
			Environment env,
			Globals globals
			)
		{
			// PairFrame.nil gives each query scan a frame with no prior bindings.
			Frame cframe = PairFrame.nil;
			return EvaluateSegments(
				exp,
				exp,
				cframe,
				env,
				globals
				);
		}

		//Flat 2-ary w/LAB function has been told to maintain the environment and the globals
		//we are assuming exp is a compound
		public Flowable EvaluateSegments(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// xframe keeps the incoming frame, so the retry promise rebuilds from it rather than
			// from the frame that carries this pass's SegmentKey.
			Frame xframe = cframe;
			Flowable e = null;
			// The segment runs from iseg to exp. At the first position it spans nothing, and
			// setEnd below widens it to cover each element skipped before the current position.
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, seg));
			while(exp != Compound.nil)
			{
				// The first position whose element matches stops the loop. Its results are
				// returned immediately and the remaining positions are deferred.
				if((e = EvaluateHeadFlat(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// Results at this split point are interleaved with a promise; label 10 in
					// call() resumes the scan at exp.cdr with the same iseg.
					return e.interleave(new GenericPromise(
						this /* Closure Paralelo */,
						10 /* *Recursion* */,
						new object[]{exp, iseg, xframe, env, globals}
						)
					);
				}
				// When the element fails, the scan advances one element and the segment end moves
				// with it.
				exp = exp.cdr;
				seg.setEnd(exp);
			}
			// Here exp is always nil, so this returns the empty stream when no position matched.
			return EvaluateHeadFlat(exp, cframe, env, globals);
		}

		//we are assuming exp is a compound
		public Flowable EvaluateHeadFlat(
			Compound exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			if(exp != Compound.nil)
			{
				Flowable x = EvaluateExpression(exp.car, cframe, env, globals);

				// Each frame from the element match continues through label 9, which binds the
				// list after the matched element, exp.cdr.
				return x.flatmap(new GenericInternalFunction(
						this /* Closure Paralelo */,
						9 /* *Recursion* */,
						new object[]{exp.cdr, env, globals}
						)
					);
			}
			else
				return KStream.theEmptyStream;
		}

		public Flowable EvaluateInFrame(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Only exp reaches the binding: the tail segment starts at exp and runs to the end of
			// the list.
			return BindSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindSegment(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// TailSegmentKey covers exp through nil, which means everything after the matched
			// element, and the extended frame itself is the returned Flowable.
			SegmentAtom seg = new SegmentAtom(exp, Compound.nil);
			cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, seg));
			return cframe;
		}

		//1-ary Special has WFE
		public Flowable EvaluateExpression(
			Expression exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// A null result from the well-formedness check means no match. A non-null result is
			// cast to Compound.
			Compound expr = (Compound) WfeHelper.wfeCheckExpression(exp);
			return (expr == null) ? KStream.theEmptyStream : MatchPrefix(expr, cframe, env, globals);
		}

		//2-ary function has been told
		public Flowable MatchPrefix(
			Compound exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			//Singleton
			if(exp != Compound.nil)
			{
				// The element matches only when its first item equals the marker, either directly
				// or as the inner expression of a typed expression. An empty element never
				// matches.
				if(exp.car.equalp(PatternSymbols.z123475) ||
					(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.z123475)))
				{
					// HeadKey binds the original first item, including any typed wrapper, because
					// the composer later applies it as a function.
					cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
					exp = exp.cdr;
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
			else
			{
				return KStream.theEmptyStream;
			}
			// The element's remaining items become the rest segment that the composer passes as
			// arguments to the head.
			return BindSegmentTail(exp, exp, cframe, env, globals);
		}

		public Flowable BindSegmentTail(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			SegmentAtom seg = new SegmentAtom(exp, Compound.nil);
			cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, seg));
			return cframe;
		}

		public Flowable ComposeQuery(
			Environment env,
			Globals globals
			)
		{
			// Builds a new argument list and applies the query rebuild function to it. The head's
			// value is applied to the rest segment, the result is wrapped by crossCons onto nil
			// and passed to ConcatFunction, the tail segment is consed after that value, and the
			// prefix segment is cross-appended in front.
			return env.lookupVariable(PatternSymbols.m23474).apply(
				env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
				env.lookupVariable(PatternSymbols.ConcatFunction).apply(
				env.lookupVariable(PatternSymbols.HeadKey).apply(
				env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),
				null,
				globals).crossCons(Compound.nil),
				null,
				globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))
				),
				null,
				globals);
		}

		//starts with an empty frame
		//we are assuming exp is a compound
		public Flowable EvaluateTop(
			Compound exp,
			Environment env,
			Globals globals
			)
		{
			// Same start as Evaluate, but the scan continues through the top/alternative family.
			Frame cframe = PairFrame.nil;
			return EvaluateSegmentsInFrame(
				exp,
				exp,
				cframe,
				env,
				globals
				);
		}

		//Flat 2-ary w/LAB function has been told to maintain the environment and the globals
		//we are assuming exp is a compound
		public Flowable EvaluateSegmentsInFrame(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// Example with the list (p q r s) where only r matches. At (p q r s) the segment is
			// empty and p fails. At (q r s) the segment is (p) and q fails. At (r s) the segment
			// is (p q), r matches, and the promise later rescans from (s) with segment (p q r).
			Frame xframe = cframe;
			Flowable e = null;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, seg));
			while(exp != Compound.nil)
			{
				if((e = EvaluateFirstTerm(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// Label 7 reaches this method again through call() with the position advanced
					// by cdr.
					return e.interleave(new GenericPromise(
						this /* Closure Paralelo */,
						7 /* *Recursion* */,
						new object[]{exp, iseg, xframe, env, globals}
						)
					);
				}
				exp = exp.cdr;
				seg.setEnd(exp);
			}
			// Reached only after the loop has consumed the list, so the result is empty.
			return EvaluateFirstTerm(exp, cframe, env, globals);
		}

		//3-ary function has been told to maintain the environment and the globals
		//we are assuming exp is a compound
		public Flowable EvaluateFirstTerm(
			Compound exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			if(exp != Compound.nil)
			{
				Flowable x = EvaluateItem(exp.car, cframe, env, globals);

				// Label 6 binds the tail after the matched item, using the frame that EvaluateItem
				// produced.
				return x.flatmap(new GenericInternalFunction(
						this /* Closure Paralelo */,
						6 /* *Recursion* */,
						new object[]{exp.cdr, env, globals}
						)
					);
			}
			else
				return KStream.theEmptyStream;
		}

		public Flowable EvaluateRemainder(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindRemainderSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindRemainderSegment(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// The tail segment starts right after the matched element and ends at the end of the
			// list.
			SegmentAtom seg = new SegmentAtom(exp, Compound.nil);
			cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, seg));
			return cframe;
		}

		//1-ary Special has WFE
		public Flowable EvaluateItem(
			Expression exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// Uses the same well-formedness gate as EvaluateExpression, and the top/alternative
			// family tests the same marker as the query family.
			Compound expr = (Compound) WfeHelper.wfeCheckExpression(exp);
			return (expr == null) ? KStream.theEmptyStream : MatchItem(expr, cframe, env, globals);
		}

		//2-ary function has been told
		public Flowable MatchItem(
			Compound exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			//Singleton
			if(exp != Compound.nil)
			{
				// The accepted marker and the bindings are identical to MatchPrefix.
				if(exp.car.equalp(PatternSymbols.z123475) ||
					(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.z123475)))
				{
					cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
					exp = exp.cdr;
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return BindItemTail(exp, exp, cframe, env, globals);
		}

		//we are assuming exp is a compound
		public Flowable BindItemTail(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// RestSegmentKey holds the element's items after its first item, and the composer
			// later passes them to the head.
			SegmentAtom seg = new SegmentAtom(exp, Compound.nil);
			cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, seg));
			return cframe;
		}

		public Flowable ComposeAlternative(
			Environment env,
			Globals globals
			)
		{
			// Same rebuild shape as ComposeQuery, but the outermost function applied is the one
			// bound to z123473.
			return env.lookupVariable(PatternSymbols.z123473).apply(
				env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
				env.lookupVariable(PatternSymbols.ConcatFunction).apply(
				env.lookupVariable(PatternSymbols.HeadKey).apply(
				env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),
				null,
				globals).crossCons(Compound.nil),
				null,
				globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))
				),
				null,
				globals);
		}

		//starts with an empty frame
		//1-ary Special has WFE
		public Flowable EvaluateBranch(
			Compound exp,
			Environment env,
			Globals globals
			)
		{
			// Branch scans start from an empty frame, and results continue through labels 1 and 0.
			Frame cframe = PairFrame.nil;
			return EvaluateBranchInFrame(
				exp,
				exp,
				cframe,
				env,
				globals
				);
		}

		//Flat 2-ary w/LAB function has been told to maintain the environment and the globals
		//we are assuming exp is a compound
		public Flowable EvaluateBranchInFrame(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// The saved frame and the segment setup follow the same rules as EvaluateSegments.
			Frame xframe = cframe;
			Flowable e = null;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, seg));
			while(exp != Compound.nil)
			{
				if((e = EvaluateBranchElement(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// Label 1 resumes the branch scan at exp.cdr and interleaves results from
					// later split points.
					return e.interleave(new GenericPromise(
						this /* Closure Paralelo */,
						1 /* *Recursion* */,
						new object[]{exp, iseg, xframe, env, globals}
						)
					);
				}
				exp = exp.cdr;
				seg.setEnd(exp);
			}
			// The list is exhausted here, so the result is empty.
			return EvaluateBranchElement(exp, cframe, env, globals);
		}

		//3-ary function has been told to maintain the environment and the globals
		//we are assuming exp is a compound
		public Flowable EvaluateBranchElement(
			Compound exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			if(exp != Compound.nil)
			{
				Flowable x = EvaluateBranchItem(exp.car, cframe, env, globals);

				// Label 0 passes each match frame on to bind the list after the element.
				return x.flatmap(new GenericInternalFunction(
						this /* Closure Paralelo */,
						0 /* *Recursion* */,
						new object[]{exp.cdr, env, globals}
						)
					);
			}
			else
				return KStream.theEmptyStream;
		}

		public Flowable EvaluateBranchRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindBranchSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindBranchSegment(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// Binds TailSegmentKey exactly as the other families do, so every composer sees the
			// same four keys.
			SegmentAtom seg = new SegmentAtom(exp, Compound.nil);
			cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, seg));
			return cframe;
		}

		//1-ary Special has WFE
		public Flowable EvaluateBranchItem(
			Expression exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// The branch family tests a different marker, m23476, after the same well-formedness
			// check.
			Compound expr = (Compound) WfeHelper.wfeCheckExpression(exp);
			return (expr == null) ? KStream.theEmptyStream : MatchBranchItem(expr, cframe, env, globals);
		}

		//2-ary function has been told
		public Flowable MatchBranchItem(
			Compound exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			//Singleton
			if(exp != Compound.nil)
			{
				// Branch and sequence elements must begin with m23476, while query and top
				// elements must begin with z123475.
				if(exp.car.equalp(PatternSymbols.m23476) ||
					(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.m23476)))
				{
					cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
					exp = exp.cdr;
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
			else
			{
				return KStream.theEmptyStream;
			}
			// Items after the marker become the rest segment.
			return BindBranchTail(exp, exp, cframe, env, globals);
		}

		//we are assuming exp is a compound
		public Flowable BindBranchTail(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			SegmentAtom seg = new SegmentAtom(exp, Compound.nil);
			cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, seg));
			return cframe;
		}

		public Flowable ComposeBranch(
			Environment env,
			Globals globals
			)
		{
			// Same rebuild shape as ComposeQuery, but the outermost function applied is the one
			// bound to z123453.
			return env.lookupVariable(PatternSymbols.z123453).apply(
				env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
				env.lookupVariable(PatternSymbols.ConcatFunction).apply(
				env.lookupVariable(PatternSymbols.HeadKey).apply(
				env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),
				null,
				globals).crossCons(Compound.nil),
				null,
				globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))
				),
				null,
				globals);
		}

		//starts with an empty frame
		//1-ary Special has WFE
		public Flowable EvaluateSequence(
			Compound exp,
			Environment env,
			Globals globals
			)
		{
			// Sequence scans start from an empty frame, and results continue through labels 4 and
			// 3.
			Frame cframe = PairFrame.nil;
			return EvaluateSequenceInFrame(
				exp,
				exp,
				cframe,
				env,
				globals
				);
		}

		//Flat 2-ary w/LAB function has been told to maintain the environment and the globals
		//we are assuming exp is a compound
		public Flowable EvaluateSequenceInFrame(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// xframe excludes this pass's SegmentKey, so the label 4 retry binds a fresh segment.
			Frame xframe = cframe;
			Flowable e = null;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, seg));
			while(exp != Compound.nil)
			{
				if((e = EvaluateSequenceElement(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// Label 4 continues after this position, so each split point that matches
					// contributes results once.
					return e.interleave(new GenericPromise(
						this /* Closure Paralelo */,
						4 /* *Recursion* */,
						new object[]{exp, iseg, xframe, env, globals}
						)
					);
				}
				exp = exp.cdr;
				seg.setEnd(exp);
			}
			// exp is nil here, so no match in the whole list yields the empty stream.
			return EvaluateSequenceElement(exp, cframe, env, globals);
		}

		//3-ary function has been told to maintain the environment and the globals
		//we are assuming exp is a compound
		public Flowable EvaluateSequenceElement(
			Compound exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			if(exp != Compound.nil)
			{
				Flowable x = EvaluateSequenceItem(exp.car, cframe, env, globals);

				// Label 3 routes each match frame to EvaluateSequenceRest together with the list
				// after the matched element.
				return x.flatmap(new GenericInternalFunction(
						this /* Closure Paralelo */,
						3 /* *Recursion* */,
						new object[]{exp.cdr, env, globals}
						)
					);
			}
			else
				return KStream.theEmptyStream;
		}

		public Flowable EvaluateSequenceRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSequenceSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindSequenceSegment(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// TailSegmentKey covers the remainder of the list after the matched element.
			SegmentAtom seg = new SegmentAtom(exp, Compound.nil);
			cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, seg));
			return cframe;
		}

		//1-ary Special has WFE
		public Flowable EvaluateSequenceItem(
			Expression exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			// Applies the same well-formedness gate as the other three families before matching.
			Compound expr = (Compound) WfeHelper.wfeCheckExpression(exp);
			return (expr == null) ? KStream.theEmptyStream : MatchSequenceItem(expr, cframe, env, globals);
		}

		//2-ary function has been told
		public Flowable MatchSequenceItem(
			Compound exp,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			//Singleton
			if(exp != Compound.nil)
			{
				// Tests the same marker, m23476, as the branch family.
				if(exp.car.equalp(PatternSymbols.m23476) ||
					(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.m23476)))
				{
					cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
					exp = exp.cdr;
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
			else
			{
				return KStream.theEmptyStream;
			}
			// The remainder of the element becomes RestSegmentKey.
			return BindSequenceTail(exp, exp, cframe, env, globals);
		}

		//we are assuming exp is a compound
		public Flowable BindSequenceTail(
			Compound exp,
			Compound iseg,
			Frame cframe,
			Environment env,
			Globals globals
			)
		{
			SegmentAtom seg = new SegmentAtom(exp, Compound.nil);
			cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, seg));
			return cframe;
		}

		public Flowable ComposeSequence(
			Environment env,
			Globals globals
			)
		{
			// Same rebuild shape as ComposeQuery, but the outermost function applied is the one
			// bound to m23454.
			return env.lookupVariable(PatternSymbols.m23454).apply(
				env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
				env.lookupVariable(PatternSymbols.ConcatFunction).apply(
				env.lookupVariable(PatternSymbols.HeadKey).apply(
				env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),
				null,
				globals).crossCons(Compound.nil),
				null,
				globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))
				),
				null,
				globals);
		}

	}
}
