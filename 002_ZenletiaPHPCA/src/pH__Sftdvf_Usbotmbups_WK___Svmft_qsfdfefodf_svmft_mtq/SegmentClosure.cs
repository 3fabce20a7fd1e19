/*
 * Finds, in an argument list, an element that is a compound headed by Symbols3.z123481 (bare or as
 * a typed expression) and rebuilds the list around it with functions looked up in the closure's
 * environment. apply picks one of four pipelines of identical shape by closureid: 0 First, 1
 * Sequence, 2 Body, 3 Segments. Each pipeline walks the list one position at a time and binds four
 * keys: the elements before the match under SegmentKey, the matched head under HeadKey, the
 * matched element's other items under RestSegmentKey and the elements after it under
 * TailSegmentKey. Solutions arrive lazily: the walk returns at the first match together with a
 * promise that resumes one position later, and per-solution steps run as flatmap continuations
 * that call routes by label. Each pipeline ends in a Build method that applies its own outer
 * function to the rebuilt list.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
using System;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
    /// <summary>
    /// Each instance serves the one pipeline chosen by closureid at construction. Its only other
    /// state is the environment held by ClosureAtom, which both apply and call read as env.
    /// </summary>
    [Serializable]
    public class SegmentClosure : ClosureAtom 
	{
			/// <summary>
			/// Entry to the Segments pipeline (closureid 3). The search starts from an empty frame,
			/// so the only bindings in a solution are the ones this pipeline adds.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSegments (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		  // Passing exp as both arguments makes the list's first cell the fixed start of every
		  // prefix segment, so the first prefix tried is empty.
		  return EvaluateSegmentsInFrame (exp, exp, cframe, env, globals);
	}
	
		/// <summary>
		/// Tries each position of exp in turn. iseg stays at the list start, so the SegmentKey
		/// segment always covers the elements already passed over. At the first position that
		/// yields a solution, it returns that stream interleaved with a label 10 promise, which
		/// reruns this method from exp.cdr with the frame as it was on entry. Example: for (a (K x)
		/// b), where only (K x) matches, a yields nothing and the prefix grows to (a); the promise
		/// later retries from (b) with the prefix covering a and (K x).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSegmentsInFrame (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  // The incoming frame is saved so that the resume promise starts from it, not from a
		  // frame that already carries this pass's SegmentKey binding. Without it, every resumed
		  // pass would stack another SegmentKey binding.
		  Zenletia.Kablok.Runtime.evaluator.environments.Frame res__10_1__1__ = cframe;
		  Zenletia.Kablok.Runtime.evaluator.streams.Flowable res__10_1__1_ = null;
		  // The segment runs from iseg to the current position, so it is empty on entry because
		  // both point at the same cell. The setEnd calls below act on this same object.
		  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom id__6_0_ = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (iseg, exp);
		  cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.SegmentKey, id__6_0_));
		  // The loop stops when exp reaches Compound.nil, at which point every position has been
		  // tried.
		  while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      {
		        // A non-empty stream means the element at exp matched. Failure is detected by
		        // identity with KStream.theEmptyStream here and in every other check in this
		        // class.
		        if ((res__10_1__1_ = EvaluateSegmentRest (exp, cframe, env, globals)) != KStream.theEmptyStream)
			  {
			    // The remaining positions are left to the promise, so later matches are computed
			    // only when the stream is read past the first solution.
			    return res__10_1__1_.interleave (new Zenletia.Kablok.Runtime.utils.GenericPromise (this, 10, new object[] { exp, iseg, res__10_1__1__, env, globals }));
			  }
		      }
		      // Moving to the next cell and then calling setEnd lengthens the prefix by the
		      // element just rejected.
		      exp = exp.cdr;
		      id__6_0_.setEnd (exp);
		    }
		  // exp is Compound.nil here, so EvaluateSegmentRest returns the empty stream, meaning no
		  // position matched.
		  return (EvaluateSegmentRest (exp, cframe, env, globals));
	}
	
		/// <summary>
		/// Matches the single element at the head of exp against cframe. The label 9 continuation
		/// then receives each solution frame and binds what follows the element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSegmentRest (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      // The continuation state carries exp.cdr, which is the part of the outer list after
		      // the candidate element. call later hands it to BindSegment as the tail.
		      return (EvaluateExpression (((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car, cframe, env, globals).flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 9, new object[] { ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, env, globals })));
		    }
		  else
		    {
		      // An empty list has no element to match.
		      return (KStream.theEmptyStream);
		    }
	}
	
	/// <summary>
	/// Target of label 9. exp is the outer list after the matched element, and cframe is one
	/// solution frame coming from EvaluateExpression.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  return BindSegmentAll (exp, exp, cframe, env, globals);
	}
	
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentAll (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  // Binds TailSegmentKey to the span from exp to the end of the list; for (a (K x) b) with
		  // (K x) matched, the span is (b). The extended frame itself is returned as the Flowable
		  // result, and it is the finished solution frame.
		  return (cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
	}
	
		/// <summary>
		/// wfeCheckExpression either returns the expression to match or returns null, and null
		/// means no solution. A non-null result is cast to Compound, so if it is any other type the
		/// cast throws InvalidCastException.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateExpression (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression (exp)) != null)
		    {
		      return (EvaluateTypedBody ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals));
		    }
		  else
		    {
		      return (KStream.theEmptyStream);
		    }
	}
	
		/// <summary>
		/// Accepts only a non-empty compound whose car is Symbols3.z123481, either as the bare
		/// symbol or as a typed expression wrapping it. Any other car gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateTypedBody (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      if (!((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.equalp (Symbols3.z123481))
		        {
		          // This check is reached only when the car is not the bare symbol. A typed
		          // expression then passes only if its inner expression equals the symbol.
		          if (!((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.typedExpressionp () || !((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.getExpression().equalp (Symbols3.z123481))
		            {
		              return KStream.theEmptyStream;
		            }
		        }
		      // HeadKey keeps the car exactly as written, so a typed head stays typed when it is
		      // applied later in the Build methods.
		      cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.HeadKey, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car));
		      // From here on, exp is the matched element's items after its head.
		      exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr;
		    }
		  else
		    {
		      return (KStream.theEmptyStream);
		    }
		  // exp is passed twice, so the rest segment starts at the first item after the head.
		  return (BindRemainder (exp, exp, cframe, env, globals));
	}
	
		/// <summary>
		/// Binds RestSegmentKey to the items from exp to the end of the element. Example: for (K x
		/// y), HeadKey is K and RestSegmentKey spans (x y). The returned frame is the solution that
		/// flows into the label 9 continuation.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainder (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  return (cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
	}
	
	/// <summary>
	/// Builds the Segments result from the four bindings in env. Reading from the inside out: the
	/// HeadKey value is applied to RestSegmentKey ++ nil; crossCons onto nil turns that into a
	/// one-item list; ConcatFunction is applied to that list; the outcome is crossConsed onto
	/// TailSegmentKey ++ nil; the SegmentKey prefix is crossAppended in front; and the function
	/// bound to Symbols3.m23464 is applied to the whole list.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildCrossProduct (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  // Example: with prefix (a), head K, rest (x y) and tail (b), m23464 receives the list a,
		  // ConcatFunction applied to (K applied to x y), b. Every apply here passes null as its
		  // second argument.
		  return (env.lookupVariable (Symbols3.m23464).apply (env.lookupVariable (Symbols3.SegmentKey).crossAppend (env.lookupVariable (Symbols3.ConcatFunction).apply (env.lookupVariable (Symbols3.HeadKey).apply (env.lookupVariable (Symbols3.RestSegmentKey).crossAppend (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons (env.lookupVariable (Symbols3.TailSegmentKey).crossAppend (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals));
	}
	
		/// <summary>
		/// Entry to the Body pipeline (closureid 2). It has the same shape as EvaluateSegments: an
		/// empty starting frame, and the list start as the fixed start of the prefix.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBody (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		  return EvaluateBodyInFrame (exp, exp, cframe, env, globals);
	}
	
		/// <summary>
		/// Runs the same position-by-position walk as EvaluateSegmentsInFrame. Its resume promise
		/// uses label 7, which call routes back here with exp.cdr and the frame saved on entry.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBodyInFrame (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  // The entry frame is kept for the label 7 promise, so resumed passes do not stack
		  // SegmentKey bindings.
		  Zenletia.Kablok.Runtime.evaluator.environments.Frame res__10_1__1__ = cframe;
		  Zenletia.Kablok.Runtime.evaluator.streams.Flowable res__10_1__1_ = null;
		  // The prefix segment starts empty, and setEnd below moves its end along with exp.
		  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom id__6_0_ = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (iseg, exp);
		  cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.SegmentKey, id__6_0_));
		  while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      {
		        // A non-empty stream means the element at exp is headed by Symbols3.z123481.
		        if ((res__10_1__1_ = EvaluateBodyStep (exp, cframe, env, globals)) != KStream.theEmptyStream)
			  {
			    // The state array layout {position, list start, entry frame, env, globals} is the
			    // layout that call case 7 reads.
			    return res__10_1__1_.interleave (new Zenletia.Kablok.Runtime.utils.GenericPromise (this, 7, new object[] { exp, iseg, res__10_1__1__, env, globals }));
			  }
		      }
		      exp = exp.cdr;
		      // The prefix grows by the element that just failed to match.
		      id__6_0_.setEnd (exp);
		    }
		  // exp is nil here, so this returns the empty stream.
		  return (EvaluateBodyStep (exp, cframe, env, globals));
	}
	
		/// <summary>
		/// Matches the element at the head of exp. Label 6 then binds everything after it as the
		/// tail of each solution frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBodyStep (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      // The continuation state is {exp.cdr, env, globals}, the layout that call case 6
		      // reads.
		      return (EvaluateBodyItem (((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car, cframe, env, globals).flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 6, new object[] { ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, env, globals })));
		    }
		  else
		    {
		      // An empty list yields no solution.
		      return (KStream.theEmptyStream);
		    }
	}
	
	/// <summary>
	/// Target of label 6. exp is the list after the matched element, and cframe is the solution
	/// frame.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBodySegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  return BindBodyAll (exp, exp, cframe, env, globals);
	}
	
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBodyAll (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  // Binds TailSegmentKey to the span from exp to the end of the list and returns the frame
		  // as the solution.
		  return (cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
	}
	
		/// <summary>
		/// A null result from wfeCheckExpression means no solution; a non-null result must be a
		/// Compound for the cast to succeed.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBodyItem (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression (exp)) != null)
		    {
		      return (EvaluateTypedBodyItem ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals));
		    }
		  else
		    {
		      return (KStream.theEmptyStream);
		    }
	}
	
	/// <summary>
	/// Uses the same head test as EvaluateTypedBody: the car must be Symbols3.z123481, either bare
	/// or as the expression inside a typed expression. An empty compound or any other car gives the
	/// empty stream.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateTypedBodyItem (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      if (!((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.equalp (Symbols3.z123481))
		        {
		          // A typed car passes only when its inner expression equals the symbol; any other
		          // car fails here.
		          if (!((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.typedExpressionp () || !((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.getExpression().equalp (Symbols3.z123481))
		            {
		              return KStream.theEmptyStream;
		            }
		        }
		      // The head is bound as written, with its typed wrapper if it has one.
		      cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.HeadKey, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car));
		      exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr;
		    }
		  else
		    {
		      return (KStream.theEmptyStream);
		    }
		  // exp now starts at the first item after the head, and it is passed twice so the rest
		  // segment begins there.
		  return (BindBodyTail (exp, exp, cframe, env, globals));
	}
	
		/// <summary>
		/// Binds RestSegmentKey to the matched element's items after its head, from exp to the end,
		/// and returns the completed frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBodyTail (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  return (cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
	}
	
	/// <summary>
	/// Builds the Body result in the same nesting as BuildCrossProduct, but the outer function is
	/// the one bound to Symbols3.z123467.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildJoinResult (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  return (env.lookupVariable (Symbols3.z123467).apply (env.lookupVariable (Symbols3.SegmentKey).crossAppend (env.lookupVariable (Symbols3.ConcatFunction).apply (env.lookupVariable (Symbols3.HeadKey).apply (env.lookupVariable (Symbols3.RestSegmentKey).crossAppend (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons (env.lookupVariable (Symbols3.TailSegmentKey).crossAppend (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals));
	}
	
		/// <summary>
		/// Entry to the Sequence pipeline (closureid 1). It starts from an empty frame, with the
		/// list start as the fixed start of the prefix.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequence (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		  return EvaluateSequenceInFrame (exp, exp, cframe, env, globals);
	}
	
		/// <summary>
		/// The same walk as the other pipelines. The resume promise uses label 4 and the tail
		/// continuation uses label 3.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceInFrame (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  // The entry frame is saved for the label 4 promise, so resumed passes start without this
		  // pass's SegmentKey binding.
		  Zenletia.Kablok.Runtime.evaluator.environments.Frame res__10_1__1__ = cframe;
		  Zenletia.Kablok.Runtime.evaluator.streams.Flowable res__10_1__1_ = null;
		  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom id__6_0_ = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (iseg, exp);
		  // The prefix segment is bound before the loop, and its end is advanced in place as exp
		  // moves.
		  cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.SegmentKey, id__6_0_));
		  while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      {
		        // The walk stops at the first position that yields a non-empty stream.
		        if ((res__10_1__1_ = EvaluateSequenceStep (exp, cframe, env, globals)) != KStream.theEmptyStream)
			  {
			    // call case 4 resumes from state[0].cdr, so the matched element joins the prefix
			    // on the next pass.
			    return res__10_1__1_.interleave (new Zenletia.Kablok.Runtime.utils.GenericPromise (this, 4, new object[] { exp, iseg, res__10_1__1__, env, globals }));
			  }
		      }
		      exp = exp.cdr;
		      // The prefix grows by the element just rejected.
		      id__6_0_.setEnd (exp);
		    }
		  // exp is nil here, so this yields the empty stream.
		  return (EvaluateSequenceStep (exp, cframe, env, globals));
	}
	
		/// <summary>
		/// Matches the element at the head of exp. Label 3 then binds the tail of the list for each
		/// solution frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceStep (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      // The state {exp.cdr, env, globals} is what call case 3 passes to
		      // BindSequenceSegment.
		      return (EvaluateSequenceItem (((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car, cframe, env, globals).flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 3, new object[] { ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, env, globals })));
		    }
		  else
		    {
		      return (KStream.theEmptyStream);
		    }
	}
	
	/// <summary>
	/// Target of label 3, where exp is the list after the matched element.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSequenceSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  return BindSequenceAll (exp, exp, cframe, env, globals);
	}
	
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSequenceAll (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  // Binds TailSegmentKey to the elements from exp to the end and returns the frame as the
		  // solution.
		  return (cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
	}
	
		/// <summary>
		/// Only a non-null result from wfeCheckExpression, which must be a Compound, goes on to the
		/// head test.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceItem (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression (exp)) != null)
		    {
		      return (EvaluateSequenceTyped ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals));
		    }
		  else
		    {
		      return (KStream.theEmptyStream);
		    }
	}
	
		/// <summary>
		/// The head test shared by all four pipelines: the car must equal Symbols3.z123481, either
		/// directly or inside a typed expression.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceTyped (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      if (!((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.equalp (Symbols3.z123481))
		        {
		          if (!((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.typedExpressionp () || !((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.getExpression().equalp (Symbols3.z123481))
		            {
		              return KStream.theEmptyStream;
		            }
		        }
		      // The head is bound as written, and exp then moves past it to the element's
		      // remaining items.
		      cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.HeadKey, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car));
		      exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr;
		    }
		  else
		    {
		      return (KStream.theEmptyStream);
		    }
		  // exp is passed twice, so the rest segment begins at the first item after the head.
		  return (BindSequenceTail (exp, exp, cframe, env, globals));
	}
	
		/// <summary>
		/// Binds RestSegmentKey to the matched element's items after its head and returns the
		/// completed frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSequenceTail (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  return (cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
	}
	
	/// <summary>
	/// Builds the Sequence result in the same nesting as BuildCrossProduct, but the outer function
	/// is the one bound to Symbols3.m23466.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSequenceResult (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  return (env.lookupVariable (Symbols3.m23466).apply (env.lookupVariable (Symbols3.SegmentKey).crossAppend (env.lookupVariable (Symbols3.ConcatFunction).apply (env.lookupVariable (Symbols3.HeadKey).apply (env.lookupVariable (Symbols3.RestSegmentKey).crossAppend (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons (env.lookupVariable (Symbols3.TailSegmentKey).crossAppend (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals));
	}
	
		/// <summary>
		/// Entry to the First pipeline (closureid 0). It starts from an empty frame, with the list
		/// start as the fixed start of the prefix.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFirst (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		  return EvaluateFirstInFrame (exp, exp, cframe, env, globals);
	}
	
		/// <summary>
		/// The same walk as the other pipelines. The resume promise uses label 1 and the tail
		/// continuation uses label 0.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFirstInFrame (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  // The entry frame is saved for the label 1 promise, which restarts from it one position
		  // later.
		  Zenletia.Kablok.Runtime.evaluator.environments.Frame res__10_1__1__ = cframe;
		  Zenletia.Kablok.Runtime.evaluator.streams.Flowable res__10_1__1_ = null;
		  // The prefix segment starts empty at iseg and is extended in place by setEnd.
		  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom id__6_0_ = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (iseg, exp);
		  cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.SegmentKey, id__6_0_));
		  while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      {
		        // The first position with a non-empty stream ends this pass.
		        if ((res__10_1__1_ = EvaluateFirstStep (exp, cframe, env, globals)) != KStream.theEmptyStream)
			  {
			    // call case 1 reads this state array and resumes from state[0].cdr.
			    return res__10_1__1_.interleave (new Zenletia.Kablok.Runtime.utils.GenericPromise (this, 1, new object[] { exp, iseg, res__10_1__1__, env, globals }));
			  }
		      }
		      exp = exp.cdr;
		      // The prefix now covers every element before the new exp.
		      id__6_0_.setEnd (exp);
		    }
		  // exp is nil here, so this yields the empty stream.
		  return (EvaluateFirstStep (exp, cframe, env, globals));
	}
	
		/// <summary>
		/// Matches the element at the head of exp. Label 0 then binds the tail for each solution
		/// frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFirstStep (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      // The state {exp.cdr, env, globals} is what call case 0 passes to BindFirstSegment.
		      return (EvaluateFirstItem (((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car, cframe, env, globals).flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 0, new object[] { ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, env, globals })));
		    }
		  else
		    {
		      return (KStream.theEmptyStream);
		    }
	}
	
	/// <summary>
	/// Target of label 0, where exp is the list after the matched element and cframe is one
	/// solution frame.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  return BindFirstAll (exp, exp, cframe, env, globals);
	}
	
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstAll (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  // Binds TailSegmentKey to the elements from exp to the end and returns the frame as the
		  // solution.
		  return (cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
	}
	
		/// <summary>
		/// A null result from wfeCheckExpression gives no solution; a non-null result is cast to
		/// Compound.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFirstItem (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression (exp)) != null)
		    {
		      return (EvaluateFirstTyped ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals));
		    }
		  else
		    {
		      return (KStream.theEmptyStream);
		    }
	}
	
	/// <summary>
	/// The head test again: the car must be Symbols3.z123481, either bare or as a typed
	/// expression's inner expression. Otherwise the result is the empty stream.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFirstTyped (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		    {
		      if (!((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.equalp (Symbols3.z123481))
		        {
		          if (!((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.typedExpressionp () || !((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car.getExpression().equalp (Symbols3.z123481))
		            {
		              return KStream.theEmptyStream;
		            }
		        }
		      // HeadKey gets the car unchanged, and exp then moves on to the element's other
		      // items.
		      cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.HeadKey, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car));
		      exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr;
		    }
		  else
		    {
		      return (KStream.theEmptyStream);
		    }
		  // exp is passed twice, so the rest segment starts right after the head.
		  return (BindFirstTail (exp, exp, cframe, env, globals));
	}
	
		/// <summary>
		/// Binds RestSegmentKey to the items after the head and returns the completed frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstTail (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  return (cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (Symbols3.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
	}
	
	/// <summary>
	/// Builds the First result in the same nesting as BuildCrossProduct, but the outer function is
	/// the one bound to Symbols3.SegmentJoinFunction.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildFirstResult (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		  return (env.lookupVariable (Symbols3.SegmentJoinFunction).apply (env.lookupVariable (Symbols3.SegmentKey).crossAppend (env.lookupVariable (Symbols3.ConcatFunction).apply (env.lookupVariable (Symbols3.HeadKey).apply (env.lookupVariable (Symbols3.RestSegmentKey).crossAppend (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons (env.lookupVariable (Symbols3.TailSegmentKey).crossAppend (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals));
	}
	
    /// <summary>
    /// Selects the pipeline that apply runs: 0 First, 1 Sequence, 2 Body, 3 Segments.
    /// </summary>
    private int closureid = 0;
    /// <summary>
    /// env is handed to ClosureAtom, and it is the environment that every Build call adjoins
    /// solution frames onto.
    /// </summary>
    public SegmentClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) : base (env)
    {
    closureid = cid;
    }
    /// <summary>
    /// Runs the closureid pipeline over args. exp serves both as a mode flag and as a fallback.
    /// When exp is Symbols3.TerminatorKey, every solution is built into a result; otherwise only
    /// the first solution frame is used. With no solution, TerminatorKey gives the empty stream, a
    /// SymbolAtom exp is returned as is, and anything else raises OutOfTheLanguageException.
    /// </summary>
    override
    public Flowable apply(Compound args, Flowable exp, Globals globals)
    {
        Flowable res = null;
        Flowable wel__1 = null;
        // An id outside 0 to 3 matches no case, so wel__1 is still null when the check after the
        // switch runs.
        switch(closureid)
        {
                         case 3:
                      wel__1 = EvaluateSegments (args, env, globals);
		  if (wel__1 != KStream.theEmptyStream)
		    {
		      // Single-result mode: getHead takes only the first solution frame.
		      if (exp != Symbols3.TerminatorKey)
		        {
		          // env.adjoin layers the solution frame over the closure environment, so the
		          // Build method can look up the four keys together with the functions it applies.
		          res = BuildCrossProduct (env.adjoin (wel__1.getHead ()), globals);
		        }
		      else
		        {
		          // All-results mode: the label 11 continuation adjoins and builds a result for
		          // each solution in turn.
		          res = wel__1.flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 11, new object[] { globals }));
		        }
		    }
                  break;
                    case 2:
                      // Body pipeline: the same two modes, with label 8 for all results.
                      wel__1 = EvaluateBody (args, env, globals);
		  if (wel__1 != KStream.theEmptyStream)
		    {
		      if (exp != Symbols3.TerminatorKey)
		        {
		          res = BuildJoinResult (env.adjoin (wel__1.getHead ()), globals);
		        }
		      else
		        {
		          res = wel__1.flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 8, new object[] { globals }));
		        }
		    }
                  break;
                    case 1:
                      // Sequence pipeline: the same two modes, with label 5 for all results.
                      wel__1 = EvaluateSequence (args, env, globals);
		  if (wel__1 != KStream.theEmptyStream)
		    {
		      if (exp != Symbols3.TerminatorKey)
		        {
		          res = BuildSequenceResult (env.adjoin (wel__1.getHead ()), globals);
		        }
		      else
		        {
		          res = wel__1.flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 5, new object[] { globals }));
		        }
		    }
                  break;
                    case 0:
                      // First pipeline: the same two modes, with label 2 for all results.
                      wel__1 = EvaluateFirst (args, env, globals);
		  if (wel__1 != KStream.theEmptyStream)
		    {
		      if (exp != Symbols3.TerminatorKey)
		        {
		          res = BuildFirstResult (env.adjoin (wel__1.getHead ()), globals);
		        }
		      else
		        {
		          res = wel__1.flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 2, new object[] { globals }));
		        }
		    }
                  break;
                  }
      // This is reached with no solution. The result then depends only on what exp is.
      if (wel__1 == KStream.theEmptyStream)
        {
          // In all-results mode, no solution simply means an empty stream.
          if (exp == Symbols3.TerminatorKey)
            {
              res = KStream.theEmptyStream;
            }
          else
            {
              // A symbol passed as exp is returned unchanged when nothing matched.
              if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                {
                  res = exp;
                }
              else
                {
                  // Any other non-terminator exp with no match raises an exception instead of
                  // returning.
                  throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException (exp);
                }
            }
        }
      return res;
    }
	/// <summary>
	/// Dispatches the promises and continuations created above, three labels per pipeline. Tail
	/// continuations (0, 3, 6, 9) get {rest of list, env, globals} in state and a solution frame as
	/// arg. Resume promises (1, 4, 7, 10) get {position, list start, entry frame, env, globals} and
	/// restart one element later. Result builders (2, 5, 8, 11) get {globals} and take the frame
	/// from arg.getHead(). An unknown label returns null.
	/// </summary>
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call (int label, object[] state, Sexp arg)
	{
		Flowable res = null;
		switch (label)
		{
		case 0:
			// arg is cast to Frame, so it must be a solution frame from EvaluateFirstItem.
			res = BindFirstSegment ((Compound)state[0], (Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Globals)state[2]);
			break;
		case 1:
			// state[0] is the position that matched; resuming from its cdr keeps the saved list
			// start and the saved entry frame.
			res = EvaluateFirstInFrame (((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
			break;
		case 2:
			// The adjoined environment is written to the static InternalFunction.addjoinresult
			// before use, so each builder call here overwrites that one shared field.
			Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin ((Frame) arg.getHead ());
			// The result is built from the value just stored, using the globals that were captured
			// when the continuation was created.
			res = BuildFirstResult (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
			break;
		case 3:
			res = BindSequenceSegment ((Compound)state[0], (Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Globals)state[2]);
			break;
		case 4:
			res = EvaluateSequenceInFrame (((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
			break;
		case 5:
			Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin ((Frame) arg.getHead ());
			// Same builder step as case 2, for the Sequence pipeline's outer function.
			res = BuildSequenceResult (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
			break;
		case 6:
			res = BindBodySegment ((Compound)state[0], (Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Globals)state[2]);
			break;
		case 7:
			res = EvaluateBodyInFrame (((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
			break;
		case 8:
			Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin ((Frame) arg.getHead ());
			// Same builder step as case 2, for the Body pipeline's outer function.
			res = BuildJoinResult (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
			break;
		case 9:
			res = BindSegment ((Compound)state[0], (Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Globals)state[2]);
			break;
		case 10:
			res = EvaluateSegmentsInFrame (((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
			break;
		case 11:
			Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin ((Frame) arg.getHead ());
			// Same builder step as case 2, for the Segments pipeline's outer function.
			res = BuildCrossProduct (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
			break;
		}
		return res;
	}
  }
}
