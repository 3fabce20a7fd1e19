/*
 * Matches a list of expressions against one of four pattern families and rebuilds the list through
 * a function looked up in the environment; the closure id picks the family. Each family scans the
 * list from left to right. At the first element whose checked form starts with SeparatorKey, it
 * produces frames that bind four things: the elements before that element (SegmentKey), its first
 * item (HeadKey), its remaining items (RestSegmentKey) and the elements after it (TailSegmentKey).
 * Later match positions are produced lazily through promises interleaved into the result stream,
 * and every deferred step re-enters the class through call with a numeric label. apply runs the
 * scan, then joins either only the first frame or every frame, depending on whether exp is
 * TerminatorKey.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    /// <summary>
    /// closureid picks the family in apply: 3 is Sequence, 2 is Group, 1 is Repeat and 0 is Simple.
    /// The families differ only in the function symbol their Join looks up and in the labels they
    /// pass to call: 9 to 11 serve Sequence, 6 to 8 Group, 3 to 5 Repeat, and 0 to 2 Simple.
    /// </summary>
    [Serializable]
    public class StreamClosure3 : ClosureAtom
    {
        #region FinalSubs
		#region EvaluateSequence
		/// <summary>
		/// Starts the scan with an empty frame, passing the whole list as both the current position
		/// and the segment start.
		/// </summary>
		public Flowable EvaluateSequence(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			return EvaluateSequenceFrame(exp, exp, cframe, env, globals);
		}
		#endregion
		#region EvaluateSequenceFrame
		/// <summary>
		/// Finds the first position at or after exp where EvaluateChain yields frames. iseg is
		/// passed unchanged into every recursive call, so SegmentKey runs from the list start to
		/// the matched element. Example: for (a b X c) where only X passes, a and b are skipped,
		/// the frames bind the segment ending at X, and the promise later restarts the scan at (c).
		/// </summary>
		public Flowable EvaluateSequenceFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			// The frame as it was before SegmentKey is added is kept for the promise, so the
			// resumed scan binds a fresh segment instead of stacking a second SegmentKey onto this
			// one.
			Frame fcframe = cframe;
			Flowable astream = null;
			// The segment object is bound into cframe first and mutated later by setEnd, so frames
			// built from this binding see the end at the position where the match was found.
			SegmentAtom qsegment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, qsegment));
			while(exp != Compound.nil) {
				// The test compares by reference with the shared empty stream, so any empty result
				// must be that instance. On a hit, the frames found here are interleaved with a
				// promise that, through label 10 in call, restarts the scan at exp.cdr with the
				// same iseg and fcframe.
				if ((astream = EvaluateChain(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return astream.interleave(new GenericPromise(this, 10, exp, iseg, fcframe, env, globals));
				else {
					// No match at this position: step one element ahead and move the bound
					// segment's end along with it.
					exp = exp.cdr;
					qsegment.setEnd(exp);
				}
			}
			// This line is reached only with exp at Compound.nil, so EvaluateChain returns the
			// empty stream and the scan ends with no frames.
			return EvaluateChain(exp, cframe, env, globals);
		}
		#endregion
		#region EvaluateChain
		/// <summary>
		/// Checks the element at exp.car. For each frame it yields, label 9 in call binds the
		/// elements after it (exp.cdr) as the tail segment.
		/// </summary>
		public Flowable EvaluateChain(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil)
				return EvaluateItem(exp.car, cframe, env, globals).
					flatmap(new GenericInternalFunction(this, 9, exp.cdr, env, globals));
			else
				return KStream.theEmptyStream;
		}
		#endregion
		#region EvaluateChainFrame
		/// <summary>
		/// Entry point for label 9. The frame being mapped arrives here as cframe.
		/// </summary>
		public Flowable EvaluateChainFrame(Compound exp, Frame cframe, Environment env, Globals globals) {
			return BindChainSegment(exp, exp, cframe, env, globals);
		}
		#endregion
		#region BindChainSegment
		/// <summary>
		/// Binds TailSegmentKey to the segment from exp to the end of the list, and returns the
		/// extended frame itself as the Flowable result.
		/// </summary>
		public Flowable BindChainSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding(
				new Binding(Symbols3.TailSegmentKey,
				new SegmentAtom(exp, Compound.nil)));
		}
		#endregion
		#region EvaluateItem
		/// <summary>
		/// wfeCheckExpression decides whether the element is considered at all. A null result gives
		/// no frames; otherwise the returned value is cast to Compound, so it must be a list.
		/// </summary>
		public Flowable EvaluateItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return EvaluateTagged((Compound)exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		#endregion
		#region EvaluateTagged
		public Flowable EvaluateTagged(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil) {
				// The element matches only if its first item is SeparatorKey, either directly or
				// as the expression inside a typed expression. The first item is bound to HeadKey
				// as it is, with any typed wrapper included.
				if (exp.car.equalp(Symbols3.SeparatorKey) || (exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.SeparatorKey)))
					cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				else
					return KStream.theEmptyStream;
				exp = exp.cdr;
			} else {
				// An empty list has no first item to test, so it yields no frames.
				return KStream.theEmptyStream;
			}
			// With the head dropped, the element's remaining items become RestSegmentKey.
			return BindTaggedRest(exp, exp, cframe, env, globals);
		}
		#endregion
		#region BindTaggedRest
		public Flowable BindTaggedRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding(
				new Binding(Symbols3.RestSegmentKey,
				new SegmentAtom(exp, Compound.nil)));
		}
		#endregion
		#region EvaluateJoin
		/// <summary>
		/// Rebuilds the list from the four bindings in env. The value under HeadKey is applied to
		/// the rest segment as a list, and the result is crossConsed into a one-item list passed to
		/// ConcatFunction. That result is crossConsed onto the tail list, the SegmentKey segment is
		/// crossAppended in front, and SequenceFunction is applied to the whole. Each lookup needs
		/// env to already hold a frame from the scan. Example: (a b (s r1 r2) c) becomes
		/// SequenceFunction over a, b, the Concat of s applied to (r1 r2), and c.
		/// </summary>
		public Flowable EvaluateJoin(Environment env, Globals globals) {
			return env.lookupVariable(Symbols3.SequenceFunction).
				apply(env.lookupVariable(Symbols3.SegmentKey).
				crossAppend(env.lookupVariable(Symbols3.ConcatFunction).
				apply(env.lookupVariable(Symbols3.HeadKey).
				apply(env.lookupVariable(Symbols3.RestSegmentKey).
				crossAppend(Compound.nil), null, globals).
				crossCons(Compound.nil), null, globals).
				crossCons(env.lookupVariable(Symbols3.TailSegmentKey).
				crossAppend(Compound.nil))), null       , globals);
		}
		#endregion
		#region EvaluateGroup
		/// <summary>
		/// Group family entry point. It runs the same scan as EvaluateSequence, with labels 6, 7
		/// and 8.
		/// </summary>
		public Flowable EvaluateGroup(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			return EvaluateGroupFrame(exp, exp, cframe, env, globals);
		}
		#endregion
		#region EvaluateGroupFrame
		/// <summary>
		/// Mirrors EvaluateSequenceFrame; its promise carries label 7, so call re-enters this
		/// method at exp.cdr.
		/// </summary>
		public Flowable EvaluateGroupFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame fcframe = cframe;
			Flowable astream = null;
			SegmentAtom qsegment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, qsegment));
			while(exp != Compound.nil) {
				if ((astream = EvaluateGroupItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return astream.interleave(new GenericPromise(this, 7, exp, iseg, fcframe, env, globals));
				else {
					exp = exp.cdr;
					qsegment.setEnd(exp);
				}
			}
			return EvaluateGroupItem(exp, cframe, env, globals);
		}
		#endregion
		#region EvaluateGroupItem
		/// <summary>
		/// Each frame from the checked element gets its tail binding through label 6.
		/// </summary>
		public Flowable EvaluateGroupItem(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil)
				return EvaluateGroupExpression(exp.car, cframe, env, globals).
					flatmap(new GenericInternalFunction(this, 6, exp.cdr, env, globals));
			else
				return KStream.theEmptyStream;
		}
		#endregion
		#region EvaluateGroupChain
		/// <summary>
		/// Entry point for label 6, where the mapped frame arrives as cframe.
		/// </summary>
		public Flowable EvaluateGroupChain(Compound exp, Frame cframe, Environment env, Globals globals) {
			return BindGroupSegment(exp, exp, cframe, env, globals);
		}
		#endregion
		#region BindGroupSegment
		public Flowable BindGroupSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding(
				new Binding(Symbols3.TailSegmentKey,
				new SegmentAtom(exp, Compound.nil)));
		}
		#endregion
		#region EvaluateGroupExpression
		/// <summary>
		/// The same null check and Compound cast as EvaluateItem.
		/// </summary>
		public Flowable EvaluateGroupExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return EvaluateGroupTagged((Compound)exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		#endregion
		#region EvaluateGroupTagged
		/// <summary>
		/// The same SeparatorKey test as EvaluateTagged, binding HeadKey and then RestSegmentKey.
		/// </summary>
		public Flowable EvaluateGroupTagged(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil) {
				if (exp.car.equalp(Symbols3.SeparatorKey) || (exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.SeparatorKey)))
					cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				else
					return KStream.theEmptyStream;
				exp = exp.cdr;
			} else {
				return KStream.theEmptyStream;
			}
			return BindGroupRest(exp, exp, cframe, env, globals);
		}
		#endregion
		#region BindGroupRest
		public Flowable BindGroupRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding(
				new Binding(Symbols3.RestSegmentKey,
				new SegmentAtom(exp, Compound.nil)));
		}
		#endregion
		#region EvaluateGroupJoin
		/// <summary>
		/// Built in the same way as EvaluateJoin, except that GroupFunction is applied to the
		/// rebuilt list.
		/// </summary>
		public Flowable EvaluateGroupJoin(Environment env, Globals globals) {
			return env.lookupVariable(Symbols3.GroupFunction).
				apply(env.lookupVariable(Symbols3.SegmentKey).
				crossAppend(env.lookupVariable(Symbols3.ConcatFunction).
				apply(env.lookupVariable(Symbols3.HeadKey).
				apply(env.lookupVariable(Symbols3.RestSegmentKey).
				crossAppend(Compound.nil), null, globals).
				crossCons(Compound.nil), null, globals).
				crossCons(env.lookupVariable(Symbols3.TailSegmentKey).
				crossAppend(Compound.nil))), null       , globals);
		}
		#endregion
		#region EvaluateRepeat
		/// <summary>
		/// Repeat family entry point, reached for closureid 1; it uses labels 3, 4 and 5.
		/// </summary>
		public Flowable EvaluateRepeat(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			return EvaluateRepeatFrame(exp, exp, cframe, env, globals);
		}
		#endregion
		#region EvaluateRepeatFrame
		/// <summary>
		/// Same scan as EvaluateSequenceFrame; its promise restarts through label 4.
		/// </summary>
		public Flowable EvaluateRepeatFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame fcframe = cframe;
			Flowable astream = null;
			SegmentAtom qsegment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, qsegment));
			while(exp != Compound.nil) {
				if ((astream = EvaluateRepeatItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return astream.interleave(new GenericPromise(this, 4, exp, iseg, fcframe, env, globals));
				else {
					exp = exp.cdr;
					qsegment.setEnd(exp);
				}
			}
			return EvaluateRepeatItem(exp, cframe, env, globals);
		}
		#endregion
		#region EvaluateRepeatItem
		/// <summary>
		/// Tail binding for each frame goes through label 3.
		/// </summary>
		public Flowable EvaluateRepeatItem(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil)
				return EvaluateRepeatExpression(exp.car, cframe, env, globals).
					flatmap(new GenericInternalFunction(this, 3, exp.cdr, env, globals));
			else
				return KStream.theEmptyStream;
		}
		#endregion
		#region EvaluateRepeatChain
		public Flowable EvaluateRepeatChain(Compound exp, Frame cframe, Environment env, Globals globals) {
			return BindRepeatSegment(exp, exp, cframe, env, globals);
		}
		#endregion
		#region BindRepeatSegment
		public Flowable BindRepeatSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding(
				new Binding(Symbols3.TailSegmentKey,
				new SegmentAtom(exp, Compound.nil)));
		}
		#endregion
		#region EvaluateRepeatExpression
		public Flowable EvaluateRepeatExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return EvaluateRepeatTagged((Compound)exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		#endregion
		#region EvaluateRepeatTagged
		/// <summary>
		/// Same head test as the other families; a non-matching first item gives the empty stream.
		/// </summary>
		public Flowable EvaluateRepeatTagged(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil) {
				if (exp.car.equalp(Symbols3.SeparatorKey) || (exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.SeparatorKey)))
					cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				else
					return KStream.theEmptyStream;
				exp = exp.cdr;
			} else {
				return KStream.theEmptyStream;
			}
			return BindRepeatRest(exp, exp, cframe, env, globals);
		}
		#endregion
		#region BindRepeatRest
		public Flowable BindRepeatRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding(
				new Binding(Symbols3.RestSegmentKey,
				new SegmentAtom(exp, Compound.nil)));
		}
		#endregion
		#region EvaluateRepeatJoin
		/// <summary>
		/// Same rebuilding as EvaluateJoin, applied through RepeatFunction.
		/// </summary>
		public Flowable EvaluateRepeatJoin(Environment env, Globals globals) {
			return env.lookupVariable(Symbols3.RepeatFunction).
				apply(env.lookupVariable(Symbols3.SegmentKey).
				crossAppend(env.lookupVariable(Symbols3.ConcatFunction).
				apply(env.lookupVariable(Symbols3.HeadKey).
				apply(env.lookupVariable(Symbols3.RestSegmentKey).
				crossAppend(Compound.nil), null, globals).
				crossCons(Compound.nil), null, globals).
				crossCons(env.lookupVariable(Symbols3.TailSegmentKey).
				crossAppend(Compound.nil))), null       , globals);
		}
		#endregion
		#region EvaluateSimple
		/// <summary>
		/// Simple family entry point, reached for closureid 0; it uses labels 0, 1 and 2.
		/// </summary>
		public Flowable EvaluateSimple(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			return EvaluateSimpleFrame(exp, exp, cframe, env, globals);
		}
		#endregion
		#region EvaluateSimpleFrame
		/// <summary>
		/// Same scan as EvaluateSequenceFrame; its promise restarts through label 1.
		/// </summary>
		public Flowable EvaluateSimpleFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame fcframe = cframe;
			Flowable astream = null;
			SegmentAtom qsegment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, qsegment));
			while(exp != Compound.nil) {
				if ((astream = EvaluateSimpleItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return astream.interleave(new GenericPromise(this, 1, exp, iseg, fcframe, env, globals));
				else {
					exp = exp.cdr;
					qsegment.setEnd(exp);
				}
			}
			return EvaluateSimpleItem(exp, cframe, env, globals);
		}
		#endregion
		#region EvaluateSimpleItem
		/// <summary>
		/// Tail binding for each frame goes through label 0.
		/// </summary>
		public Flowable EvaluateSimpleItem(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil)
				return EvaluateSimpleExpression(exp.car, cframe, env, globals).
					flatmap(new GenericInternalFunction(this, 0, exp.cdr, env, globals));
			else
				return KStream.theEmptyStream;
		}
		#endregion
		#region EvaluateSimpleChain
		public Flowable EvaluateSimpleChain(Compound exp, Frame cframe, Environment env, Globals globals) {
			return BindSimpleSegment(exp, exp, cframe, env, globals);
		}
		#endregion
		#region BindSimpleSegment
		public Flowable BindSimpleSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding(
				new Binding(Symbols3.TailSegmentKey,
				new SegmentAtom(exp, Compound.nil)));
		}
		#endregion
		#region EvaluateSimpleExpression
		public Flowable EvaluateSimpleExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return EvaluateSimpleTagged((Compound)exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		#endregion
		#region EvaluateSimpleTagged
		/// <summary>
		/// Same head test as the other families.
		/// </summary>
		public Flowable EvaluateSimpleTagged(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil) {
				if (exp.car.equalp(Symbols3.SeparatorKey) || (exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.SeparatorKey)))
					cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				else
					return KStream.theEmptyStream;
				exp = exp.cdr;
			} else {
				return KStream.theEmptyStream;
			}
			return BindSimpleRest(exp, exp, cframe, env, globals);
		}
		#endregion
		#region BindSimpleRest
		public Flowable BindSimpleRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding(
				new Binding(Symbols3.RestSegmentKey,
				new SegmentAtom(exp, Compound.nil)));
		}
		#endregion
		#region EvaluateSimpleJoin
		/// <summary>
		/// Same rebuilding as EvaluateJoin, applied through SimpleFunction.
		/// </summary>
		public Flowable EvaluateSimpleJoin(Environment env, Globals globals) {
			return env.lookupVariable(Symbols3.SimpleFunction).
				apply(env.lookupVariable(Symbols3.SegmentKey).
				crossAppend(env.lookupVariable(Symbols3.ConcatFunction).
				apply(env.lookupVariable(Symbols3.HeadKey).
				apply(env.lookupVariable(Symbols3.RestSegmentKey).
				crossAppend(Compound.nil), null, globals).
				crossCons(Compound.nil), null, globals).
				crossCons(env.lookupVariable(Symbols3.TailSegmentKey).
				crossAppend(Compound.nil))), null       , globals);
		}
		#endregion
		#endregion
        #region call
        /// <summary>
        /// Runs deferred work created by the Evaluate methods and by apply. state holds the values
        /// given to GenericInternalFunction or GenericPromise, in the order they were passed, and
        /// arg is the item from the stream being mapped. A label with no case returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
        	Flowable aresult = null;
        	switch(label) {
        		case 0 : {
 // Chain labels (0, 3, 6 and 9) take the frame being mapped from arg and the tail list from
 // state[0].
 aresult = EvaluateSimpleChain((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
 break;
}
        		case 1 : {
 // Promise labels (1, 4, 7 and 10) restart a Frame scan one element past the matched position.
 // They keep the original list start and the frame without SegmentKey.
 aresult = EvaluateSimpleFrame(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
 break;
}
        		case 2 : {
 // Join labels (2, 5, 8 and 11) extend the closure's env with the frame taken from arg's head. The
 // result is kept in InternalFunction.addjoinresult and then used to build the output; state[0]
 // holds globals.
 InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
 aresult = EvaluateSimpleJoin(InternalFunction.addjoinresult, (Globals)state[0]);
 break;
}
        		case 3 : {
 aresult = EvaluateRepeatChain((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
 break;
}
        		case 4 : {
 aresult = EvaluateRepeatFrame(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
 break;
}
        		case 5 : {
 InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
 aresult = EvaluateRepeatJoin(InternalFunction.addjoinresult, (Globals)state[0]);
 break;
}
        		case 6 : {
 aresult = EvaluateGroupChain((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
 break;
}
        		case 7 : {
 aresult = EvaluateGroupFrame(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
 break;
}
        		case 8 : {
 InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
 aresult = EvaluateGroupJoin(InternalFunction.addjoinresult, (Globals)state[0]);
 break;
}
        		case 9 : {
 aresult = EvaluateChainFrame((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
 break;
}
        		case 10 : {
 aresult = EvaluateSequenceFrame(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
 break;
}
        		case 11 : {
 InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
 aresult = EvaluateJoin(InternalFunction.addjoinresult, (Globals)state[0]);
 break;
}
}
        	return aresult;
        }
        #endregion
        /// <summary>
        /// Set in the constructor and read only by the switch in apply.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// cid selects the family. env goes to the base class, and the joins and apply read it
        /// there as env.
        /// </summary>
        public StreamClosure3(int cid, Environment env, Globals globals) : base(env) {
            closureid = cid;
        }
        /**
        *  Returns the result from the evaluation of the
        *  receiver expression.
        **/
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            // Runs the selected family on args. When exp is TerminatorKey, every matching frame is
            // joined through a flatmap; otherwise only the first frame, from test.getHead(), is
            // joined.
            Flowable aresult = null;
            Flowable test = null;
            // Any closureid other than 0 to 3 leaves test and aresult null, so apply returns null.
            switch(closureid) {
            	case 3 : {
            		test = EvaluateSequence(args, env, globals);
            		// The else belongs to the inner if, so an empty test sets nothing here and the
            		// checks after the switch decide the result.
            		if (test != KStream.theEmptyStream)
						if (exp != Symbols3.TerminatorKey)
						   aresult = EvaluateJoin(env.adjoin((Frame)test.getHead()), globals);
						else
							aresult = test.flatmap(new GenericInternalFunction(this, 11, globals));
            		break;
             }
            	case 2 : {
            		test = EvaluateGroup(args, env, globals);
            		if (test != KStream.theEmptyStream)
						if (exp != Symbols3.TerminatorKey)
						   aresult = EvaluateGroupJoin(env.adjoin((Frame)test.getHead()), globals);
						else
							aresult = test.flatmap(new GenericInternalFunction(this, 8, globals));
            		break;
             }
            	case 1 : {
            		test = EvaluateRepeat(args, env, globals);
            		if (test != KStream.theEmptyStream)
						if (exp != Symbols3.TerminatorKey)
						   aresult = EvaluateRepeatJoin(env.adjoin((Frame)test.getHead()), globals);
						else
							aresult = test.flatmap(new GenericInternalFunction(this, 5, globals));
            		break;
             }
            	case 0 : {
            		test = EvaluateSimple(args, env, globals);
            		if (test != KStream.theEmptyStream)
						if (exp != Symbols3.TerminatorKey)
						   aresult = EvaluateSimpleJoin(env.adjoin((Frame)test.getHead()), globals);
						else
							aresult = test.flatmap(new GenericInternalFunction(this, 2, globals));
            		break;
             }
            }
			// No match. With TerminatorKey the result is the empty stream; an exp that is a
			// SymbolAtom is returned as it is; anything else throws OutOfTheLanguageException
			// carrying exp. Both TerminatorKey checks compare by reference.
			if (test == KStream.theEmptyStream)
				if (exp == Symbols3.TerminatorKey)
					aresult = KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
						aresult = exp;
					else
						throw new OutOfTheLanguageException(exp);
            return aresult;
        }
    }
}
