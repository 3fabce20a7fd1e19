/*
 * Runs one of four variants, picked by a number set at construction, of the same rewrite over an
 * argument list. Each variant scans the list left to right for an element that is a form headed by
 * the symbol PatternSymbols.z123475, either bare or as a typed expression. It binds the prefix
 * before that element, the form's head, its arguments and the suffix after it into frames, and
 * yields a lazy stream of those frames. It then rebuilds the list through a join that differs per
 * variant only in its outermost function. Continuations come back through call, keyed by labels in
 * groups of three per variant.
 */
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
      /// <summary>
      /// Closure whose behaviour is fixed by closureid; the four method families below are copies
      /// that differ only in continuation labels and in the function each join applies last.
      /// </summary>
      [System.Serializable]
	public class QueryClosure12:ClosureAtom
	{
		/// <summary>
		/// Variant selector: 0 chain, 1 span, 2 branch, 3 cross/sequence, matching the cases in
		/// apply.
		/// </summary>
		int closureid=0;
		
		public QueryClosure12(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
		{
			closureid=cid;
		}
		
		/// <summary>
		/// Matches args against the variant's pattern, starting from an empty frame, then turns
		/// matches into joined results. When exp is the terminator key, every match is joined
		/// lazily through flatmap; otherwise only the first match is joined and returned directly.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Flowable answer = default(Flowable);
			Flowable writeok = default(Flowable);
			
			// Each case pairs a FromStart search with the label (2, 5, 8, 11) whose call branch
			// adjoins a frame and runs the matching join.
			switch(closureid)
			{

				case 3:writeok=EvaluateFromStart(args,env,globals);
				if(writeok!=KStream.theEmptyStream)
				{
					if(exp == PatternSymbols.TerminatorKey)
					{
						answer=writeok.flatmap(new GenericInternalFunction(this,11,globals));
					}
					else
					{
						// Only the head of the match stream is used here, so later alternative
						// matches are never evaluated on this path.
						answer=ApplyCrossJoin(env.adjoin((Frame)writeok.getHead()),globals);
					}
				}
				break;
				case 2:writeok=EvaluateRootSegments(args,env,globals);
				if(writeok!=KStream.theEmptyStream)
				{
					if(exp == PatternSymbols.TerminatorKey)
					{
						answer=writeok.flatmap(new GenericInternalFunction(this,8,globals));
					}
					else
					{
						answer=ApplyBranchJoin(env.adjoin((Frame)writeok.getHead()),globals);
					}
				}
				break;
				case 1:writeok=EvaluateSpanFromStart(args,env,globals);
				if(writeok!=KStream.theEmptyStream)
				{
					if(exp == PatternSymbols.TerminatorKey)
					{
						answer=writeok.flatmap(new GenericInternalFunction(this,5,globals));
					}
					else
					{
						answer=ApplySpanJoin(env.adjoin((Frame)writeok.getHead()),globals);
					}
				}
				break;
				case 0:writeok=EvaluateChainFromStart(args,env,globals);
				if(writeok!=KStream.theEmptyStream)
				{
					if(exp == PatternSymbols.TerminatorKey)
					{
						answer=writeok.flatmap(new GenericInternalFunction(this,2,globals));
					}
					else
					{
						answer=ApplyChainJoin(env.adjoin((Frame)writeok.getHead()),globals);
					}
				}
				break;
			}
			
			// No match: the terminator key yields an empty stream, a symbol exp is returned
			// unchanged, and any other exp raises OutOfTheLanguageException.
			if(writeok==KStream.theEmptyStream)
			{
				if(exp == PatternSymbols.TerminatorKey)
				{
					answer=KStream.theEmptyStream;
				}
				else
				{
					if(exp is SymbolAtom)
					{
						answer=exp;
					}
					else
					{
						throw new OutOfTheLanguageException(exp);
					}
				}
			}
			
			return answer;
		}
		
		/// <summary>
		/// Continuation dispatcher for GenericInternalFunction and GenericPromise objects created
		/// in this class, whose extra constructor arguments arrive in order as state. For example,
		/// GenericPromise(this,10,exp,iseg,initialFrame,env,globals) gives state[0]=exp up to
		/// state[4]=globals.
		/// </summary>
		public override Flowable call(int label, object [] state, Sexp arg)
		{
			Flowable answer = default(Flowable);

			// Labels run in threes per variant: the first binds the tail after a matched element,
			// the second resumes the segment search one position further along, and the third
			// joins one frame.
			switch(label)
			{
				case 0:answer=EvaluateChainInFrame((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
				case 1:answer=EvaluateChainSegments(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
				// The frame comes from the head of arg and is adjoined to this closure's own env
				// field, not to an env carried in state; the result is stored in the shared static
				// InternalFunction.addjoinresult before being passed on.
				case 2:InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				answer=ApplyChainJoin(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
				case 3:answer=EvaluateSpanInFrame((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
				case 4:answer=EvaluateSpanSegments(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
				case 5:InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				answer=ApplySpanJoin(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
				case 6:answer=EvaluateBranchInFrame((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
				case 7:answer=EvaluateSegmentBranch(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
				case 8:InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				answer=ApplyBranchJoin(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
				case 9:answer=EvaluateInFrame((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
				case 10:answer=EvaluateSegmentSequence(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
				case 11:InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				answer=ApplyCrossJoin(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			}
			
			return answer;
		}
		
		/// <summary>
		/// Starts the sequence search with PairFrame.nil, so the prefix segment begins at the first
		/// argument.
		/// </summary>
		public Flowable EvaluateFromStart(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame startFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			return EvaluateSegmentSequence(exp,exp,startFrame,env,globals);
		}
		
		/// <summary>
		/// Tries each split point of exp in turn: iseg marks where the prefix began and exp is the
		/// candidate element, so the segment covers iseg up to exp. It returns at the first
		/// position whose element matches, interleaving those frames with a promise that restarts
		/// the search one position later from the frame as it was on entry.
		/// </summary>
		public Flowable EvaluateSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame initialFrame = cframe;
			
			Flowable matches = null;
			
			SegmentAtom etranslator = new SegmentAtom(iseg,exp);
			
			// SegmentKey is bound once before the loop, and the loop only moves the atom's end;
			// because the method returns on the first match, a returned frame sees the end at the
			// matched element, and a resumed search builds a new atom.
			cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,etranslator));
			
			// Example with args (x (t y) z) where t is the tagged head: at (x (t y) z) x fails, so
			// the end moves to ((t y) z); there (t y) matches, giving segment [x], head t, rest
			// (y) and tail (z).
			for(;exp != Compound.nil;exp=exp.cdr,etranslator.setEnd(exp))if((matches=EvaluateExpressionList(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				
				// The promise carries exp rather than exp.cdr; label 10 takes state[0].cdr itself,
				// so the resumed search skips the element just matched.
				return matches.interleave(new GenericPromise(this,10,exp,iseg,initialFrame,env,globals));
			}
			
			// Reached only when no position matched; exp is nil here, so this yields the empty
			// stream.
			return EvaluateExpressionList(exp,cframe,env,globals);
		}
		
		/// <summary>
		/// Evaluates the first element against the frame and, for each resulting frame, binds the
		/// rest of the list as the tail through label 9. Yields the empty stream for an empty list.
		/// </summary>
		public Flowable EvaluateExpressionList(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Flowable answer = KStream.theEmptyStream;
			
			if(exp != Compound.nil)
			{
				answer=EvaluateExpression(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,9,exp.cdr,env,globals));
			}
			
			return answer;
		}
		
		public Flowable EvaluateInFrame(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindSegment(exp,exp,cframe,env,globals);
		}
		
		/// <summary>
		/// Binds TailSegmentKey to the elements after the matched one, ending at nil; the frame
		/// itself is returned as the one-frame result.
		/// </summary>
		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,Compound.nil as Compound)));
			
			return cframe;
		}
		
		/// <summary>
		/// Forms rejected by WfeHelper.wfeCheckExpression (returned as null) produce no frames.
		/// </summary>
		public Flowable EvaluateExpression(Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp=WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return EvaluateTaggedForm((Compound)exp,cframe,env,globals);
			}
			
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Requires a non-empty form whose head is the tag symbol; on success the frame gains
		/// HeadKey and RestSegmentKey.
		/// </summary>
		public Flowable EvaluateTaggedForm(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil)
			{
				// A head matches either by equalling PatternSymbols.z123475 directly or by being a
				// typed expression whose inner expression equals it; anything else gives an empty
				// stream.
				if(!exp.car.equalp(PatternSymbols.z123475))if(!exp.car.typedExpressionp()||  !exp.car.getExpression().equalp(PatternSymbols.z123475))return KStream.theEmptyStream;
				// The original head is bound, typed wrapper included, so the join later applies
				// that value.
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			
			return BindTailSegment(exp,exp,cframe,env,globals);
		}
		
		/// <summary>
		/// Binds RestSegmentKey to the form's arguments after its head, ending at nil.
		/// </summary>
		public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,Compound.nil as Compound)));
			
			return cframe;
		}
		
		/// <summary>
		/// Rebuilds the list from the bindings: the head is applied to the rest list, that result
		/// is wrapped in a one-element list and passed to ConcatFunction, the outcome is consed
		/// onto the tail list, and the prefix segment is appended in front. The whole list is then
		/// given to the function bound to PatternSymbols.m23464. For (x (t y) z) the argument is
		/// roughly x, Concat(t(y)), z in that order.
		/// </summary>
		public Flowable ApplyCrossJoin(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(PatternSymbols.m23464).
			apply
			(
				env.lookupVariable(PatternSymbols.SegmentKey).
				crossAppend
				(
					env.lookupVariable(PatternSymbols.ConcatFunction).
					apply
					(
						env.lookupVariable(PatternSymbols.HeadKey).
						apply
						(
							env.lookupVariable(PatternSymbols.RestSegmentKey).
							crossAppend
							(
								(Flowable)Compound.nil
							),
							null,
							globals
						).
						crossCons((Flowable)Compound.nil),
						null,
						globals
					).
					crossCons
					(
						env.lookupVariable(PatternSymbols.TailSegmentKey)
						.crossAppend((Flowable)Compound.nil)
					)
				),
				null,
				globals
			);
		}
		
		/// <summary>
		/// Branch variant of the search: same steps as EvaluateFromStart, using labels 6, 7 and 8.
		/// </summary>
		public Flowable EvaluateRootSegments(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame startFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			return EvaluateSegmentBranch(exp,exp,startFrame,env,globals);
		}
		
		/// <summary>
		/// Same split-point scan as EvaluateSegmentSequence; the promise resumes through label 7.
		/// </summary>
		public Flowable EvaluateSegmentBranch(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame initialFrame = cframe;
			
			Flowable matches = null;
			
			SegmentAtom etranslator = new SegmentAtom(iseg,exp);
			
			cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,etranslator));
			
			for(;exp != Compound.nil;exp=exp.cdr,etranslator.setEnd(exp))if((matches=EvaluateBranchList(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				
				return matches.interleave(new GenericPromise(this,7,exp,iseg,initialFrame,env,globals));
			}
			
			return EvaluateBranchList(exp,cframe,env,globals);
		}
		
		public Flowable EvaluateBranchList(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Flowable answer = KStream.theEmptyStream;
			
			if(exp != Compound.nil)
			{
				answer=EvaluateBranchExpression(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,6,exp.cdr,env,globals));
			}
			
			return answer;
		}
		
		public Flowable EvaluateBranchInFrame(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindBranchSegment(exp,exp,cframe,env,globals);
		}
		
		public Flowable BindBranchSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,Compound.nil as Compound)));
			
			return cframe;
		}
		
		public Flowable EvaluateBranchExpression(Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp=WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return EvaluateBranchTagged((Compound)exp,cframe,env,globals);
			}
			
			return KStream.theEmptyStream;
		}
		
		public Flowable EvaluateBranchTagged(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil)
			{
				if(!exp.car.equalp(PatternSymbols.z123475))if(!exp.car.typedExpressionp()||  !exp.car.getExpression().equalp(PatternSymbols.z123475))return KStream.theEmptyStream;
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			
			return BindBranchTail(exp,exp,cframe,env,globals);
		}
		
		public Flowable BindBranchTail(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,Compound.nil as Compound)));
			
			return cframe;
		}
		
		/// <summary>
		/// Same reconstruction as ApplyCrossJoin, but the rebuilt list is passed to the function
		/// bound to PatternSymbols.z123467.
		/// </summary>
		public Flowable ApplyBranchJoin(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(PatternSymbols.z123467).
			apply
			(
				env.lookupVariable(PatternSymbols.SegmentKey).
				crossAppend
				(
					env.lookupVariable(PatternSymbols.ConcatFunction).
					apply
					(
						env.lookupVariable(PatternSymbols.HeadKey).
						apply
						(
							env.lookupVariable(PatternSymbols.RestSegmentKey).
							crossAppend
							(
								(Flowable)Compound.nil
							),
							null,
							globals
						).
						crossCons((Flowable)Compound.nil),
						null,
						globals
					).
					crossCons
					(
						env.lookupVariable(PatternSymbols.TailSegmentKey)
						.crossAppend((Flowable)Compound.nil)
					)
				),
				null,
				globals
			);
		}
		
		/// <summary>
		/// Span variant of the search, using labels 3, 4 and 5.
		/// </summary>
		public Flowable EvaluateSpanFromStart(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame startFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			return EvaluateSpanSegments(exp,exp,startFrame,env,globals);
		}
		
		/// <summary>
		/// Same split-point scan as EvaluateSegmentSequence; the promise resumes through label 4.
		/// </summary>
		public Flowable EvaluateSpanSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame initialFrame = cframe;
			
			Flowable matches = null;
			
			SegmentAtom etranslator = new SegmentAtom(iseg,exp);
			
			cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,etranslator));
			
			for(;exp != Compound.nil;exp=exp.cdr,etranslator.setEnd(exp))if((matches=EvaluateSpanList(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				
				return matches.interleave(new GenericPromise(this,4,exp,iseg,initialFrame,env,globals));
			}
			
			return EvaluateSpanList(exp,cframe,env,globals);
		}
		
		public Flowable EvaluateSpanList(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Flowable answer = KStream.theEmptyStream;
			
			if(exp != Compound.nil)
			{
				answer=EvaluateSpanExpression(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,3,exp.cdr,env,globals));
			}
			
			return answer;
		}
		
		public Flowable EvaluateSpanInFrame(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindSpanSegment(exp,exp,cframe,env,globals);
		}
		
		public Flowable BindSpanSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,Compound.nil as Compound)));
			
			return cframe;
		}
		
		public Flowable EvaluateSpanExpression(Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp=WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return EvaluateSpanTagged((Compound)exp,cframe,env,globals);
			}
			
			return KStream.theEmptyStream;
		}
		
		public Flowable EvaluateSpanTagged(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil)
			{
				if(!exp.car.equalp(PatternSymbols.z123475))if(!exp.car.typedExpressionp()||  !exp.car.getExpression().equalp(PatternSymbols.z123475))return KStream.theEmptyStream;
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			
			return BindSpanTail(exp,exp,cframe,env,globals);
		}
		
		public Flowable BindSpanTail(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,Compound.nil as Compound)));
			
			return cframe;
		}
		
		/// <summary>
		/// Same reconstruction as ApplyCrossJoin, finishing with the function bound to
		/// PatternSymbols.m23466.
		/// </summary>
		public Flowable ApplySpanJoin(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(PatternSymbols.m23466).
			apply
			(
				env.lookupVariable(PatternSymbols.SegmentKey).
				crossAppend
				(
					env.lookupVariable(PatternSymbols.ConcatFunction).
					apply
					(
						env.lookupVariable(PatternSymbols.HeadKey).
						apply
						(
							env.lookupVariable(PatternSymbols.RestSegmentKey).
							crossAppend
							(
								(Flowable)Compound.nil
							),
							null,
							globals
						).
						crossCons((Flowable)Compound.nil),
						null,
						globals
					).
					crossCons
					(
						env.lookupVariable(PatternSymbols.TailSegmentKey)
						.crossAppend((Flowable)Compound.nil)
					)
				),
				null,
				globals
			);
		}
		
		/// <summary>
		/// Chain variant of the search, using labels 0, 1 and 2.
		/// </summary>
		public Flowable EvaluateChainFromStart(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame startFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			return EvaluateChainSegments(exp,exp,startFrame,env,globals);
		}
		
		/// <summary>
		/// Same split-point scan as EvaluateSegmentSequence; the promise resumes through label 1.
		/// </summary>
		public Flowable EvaluateChainSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame initialFrame = cframe;
			
			Flowable matches = null;
			
			SegmentAtom etranslator = new SegmentAtom(iseg,exp);
			
			cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,etranslator));
			
			for(;exp != Compound.nil;exp=exp.cdr,etranslator.setEnd(exp))if((matches=EvaluateChainList(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				
				return matches.interleave(new GenericPromise(this,1,exp,iseg,initialFrame,env,globals));
			}
			
			return EvaluateChainList(exp,cframe,env,globals);
		}
		
		public Flowable EvaluateChainList(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Flowable answer = KStream.theEmptyStream;
			
			if(exp != Compound.nil)
			{
				answer=EvaluateChainExpression(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,0,exp.cdr,env,globals));
			}
			
			return answer;
		}
		
		public Flowable EvaluateChainInFrame(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindChainSegment(exp,exp,cframe,env,globals);
		}
		
		public Flowable BindChainSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,Compound.nil as Compound)));
			
			return cframe;
		}
		
		public Flowable EvaluateChainExpression(Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp=WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return EvaluateChainTagged((Compound)exp,cframe,env,globals);
			}
			
			return KStream.theEmptyStream;
		}
		
		public Flowable EvaluateChainTagged(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Compound.nil)
			{
				if(!exp.car.equalp(PatternSymbols.z123475))if(!exp.car.typedExpressionp()||  !exp.car.getExpression().equalp(PatternSymbols.z123475))return KStream.theEmptyStream;
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			
			return BindChainTail(exp,exp,cframe,env,globals);
		}
		
		public Flowable BindChainTail(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,Compound.nil as Compound)));
			
			return cframe;
		}
		
		/// <summary>
		/// Same reconstruction as ApplyCrossJoin, finishing with the function bound to
		/// PatternSymbols.SegmentJoinFunction.
		/// </summary>
		public Flowable ApplyChainJoin(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(PatternSymbols.SegmentJoinFunction).
			apply
			(
				env.lookupVariable(PatternSymbols.SegmentKey).
				crossAppend
				(
					env.lookupVariable(PatternSymbols.ConcatFunction).
					apply
					(
						env.lookupVariable(PatternSymbols.HeadKey).
						apply
						(
							env.lookupVariable(PatternSymbols.RestSegmentKey).
							crossAppend
							(
								(Flowable)Compound.nil
							),
							null,
							globals
						).
						crossCons((Flowable)Compound.nil),
						null,
						globals
					).
					crossCons
					(
						env.lookupVariable(PatternSymbols.TailSegmentKey)
						.crossAppend((Flowable)Compound.nil)
					)
				),
				null,
				globals
			);
		}
	}
}
