/*
 * Rewrites a list by finding an element that is itself a list headed by the separator key, either
 * bare or typed. The list is split into the elements before that element, the element's head and
 * rest, and the elements after it, and a rebuilt list is passed to a rule function looked up in
 * the environment. apply picks one of four match chains by closureid. Each chain runs MatchRule,
 * MatchSegment, MatchElement, CheckElement, MatchSeparator and BindRest, then MatchTail and
 * BindTail, adding bindings to a Frame as it goes. Continuations carry a label and an object array
 * that call() routes back into this class, so their labels and state layouts must stay in step
 * with the code that creates them. The four chains match the same shape and differ only in which
 * Rule function BuildResult applies.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
  [System.Serializable]
  public class SeparatorFlattenClosure : ClosureAtom
  {
    /// <summary>
    /// Selects the rule chain in apply. Rule n uses continuation labels 3n, 3n+1 and 3n+2 in call,
    /// so apply only handles the values 0 to 3.
    /// </summary>
    int closureid = 0;
        /// <summary>
        /// env is handed to the base closure and is read later as the env field by apply, call and
        /// every BuildResult step.
        /// </summary>
        public SeparatorFlattenClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

    /// <summary>
    /// With an exp other than the terminator key, only the first match frame is used: it is
    /// adjoined to env and built into one result. With the terminator key, every match in the
    /// stream is mapped through the rule's third label, giving a stream of results. When nothing
    /// matches, the terminator yields the empty stream, a symbol exp is returned unchanged, and any
    /// other exp raises OutOfTheLanguageException.
    /// </summary>
    public override Flowable apply(Compound args, Flowable @exp, Globals globals) {
      Flowable ret = null;
      Flowable l0 = null;
      switch (closureid){
        default: break;
                // For example, closureid 3 with matching args runs BuildResult3 once on the head
                // frame, or runs it for each frame through label 11 when exp is the terminator.
                case 3: l0 = MatchRule3(args, env, globals); if(l0 != KStream.theEmptyStream) if(@exp != PatternSymbols.TerminatorKey) ret = BuildResult3(env.adjoin((Frame)l0.getHead()), globals); else ret = l0.flatmap(new GenericInternalFunction(this, 11, new object[] { globals })); break;
                case 2: l0 = MatchRule2(args, env, globals); if(l0 != KStream.theEmptyStream) if(@exp != PatternSymbols.TerminatorKey) ret = BuildResult2(env.adjoin((Frame)l0.getHead()), globals); else ret = l0.flatmap(new GenericInternalFunction(this, 8, new object[] { globals })); break;
                case 1: l0 = MatchRule1(args, env, globals); if(l0 != KStream.theEmptyStream) if(@exp != PatternSymbols.TerminatorKey) ret = BuildResult1(env.adjoin((Frame)l0.getHead()), globals); else ret = l0.flatmap(new GenericInternalFunction(this, 5, new object[] { globals })); break;
                case 0: l0 = MatchRule0(args, env, globals); if(l0 != KStream.theEmptyStream) if(@exp != PatternSymbols.TerminatorKey) ret = BuildResult0(env.adjoin((Frame)l0.getHead()), globals); else ret = l0.flatmap(new GenericInternalFunction(this, 2, new object[] { globals })); break;
      }
      // Failure is detected by reference against KStream.theEmptyStream, which is the value every
      // failing step in this class returns.
      if (l0 == KStream.theEmptyStream)
        if (@exp == PatternSymbols.TerminatorKey)
          ret = KStream.theEmptyStream;
        else if (@exp is SymbolAtom)
          ret = @exp;
        else
          throw new OutOfTheLanguageException(@exp);
      return ret;
    }

        /// <summary>
        /// Resumes a continuation, where state is the array its creator packed and arg is the value
        /// the stream passes on. Labels come in groups of three per rule. 3n binds the tail for a
        /// match frame, 3n+1 restarts the segment scan, and 3n+2 builds a result from the head
        /// frame of an item.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
          Flowable retVal = null;
          switch (label) { 
            default: break;
                // state is {list after the matched element, env, globals} as packed in
                // MatchElement0, and arg is a frame produced by the separator check.
                case 0: retVal = MatchTail0(((Compound)state[0]), ((Frame)((Sexp)arg)), ((Environment)state[1]), ((Globals)state[2])); break;
                // state is {position of the last hit, iseg, frame before SegmentKey, env,
                // globals}. Taking cdr restarts the scan one past that hit, so the next separator
                // is sought without matching this one again.
                case 1: retVal = MatchSegment0(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), ((Environment)state[3]), ((Globals)state[4])); break;
                // The head frame of arg is adjoined to this closure's env through the static
                // addjoinresult field, the same step apply takes directly in the non-terminator
                // case.
                case 2: InternalFunction.addjoinresult = env.adjoin(((Frame)((Sexp)arg).getHead())); retVal = BuildResult0(InternalFunction.addjoinresult, ((Globals)state[0])); break;
                case 3: retVal = MatchTail1(((Compound)state[0]), ((Frame)((Sexp)arg)), ((Environment)state[1]), ((Globals)state[2])); break;
                case 4: retVal = MatchSegment1(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), ((Environment)state[3]), ((Globals)state[4])); break;
                case 5: InternalFunction.addjoinresult = env.adjoin(((Frame)((Sexp)arg).getHead())); retVal = BuildResult1(InternalFunction.addjoinresult, ((Globals)state[0])); break;
                case 6: retVal = MatchTail2(((Compound)state[0]), ((Frame)((Sexp)arg)), ((Environment)state[1]), ((Globals)state[2])); break;
                case 7: retVal = MatchSegment2(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), ((Environment)state[3]), ((Globals)state[4])); break;
                case 8: InternalFunction.addjoinresult = env.adjoin(((Frame)((Sexp)arg).getHead())); retVal = BuildResult2(InternalFunction.addjoinresult, ((Globals)state[0])); break;
                case 9: retVal = MatchTail3(((Compound)state[0]), ((Frame)((Sexp)arg)), ((Environment)state[1]), ((Globals)state[2])); break;
                case 10: retVal = MatchSegment3(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), ((Environment)state[3]), ((Globals)state[4])); break;
                case 11: InternalFunction.addjoinresult = env.adjoin(((Frame)((Sexp)arg).getHead())); retVal = BuildResult3(InternalFunction.addjoinresult, ((Globals)state[0])); break;
          }
          return retVal;
        }

                          /// <summary>
                          /// Matching starts with an empty frame, and the whole argument list
                          /// serves as both the scan position and the segment start.
                          /// </summary>
                          public Flowable MatchRule3(Compound exp, Environment env, Globals globals) {
                Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
          return MatchSegment3(exp, exp, cframe, env, globals);
        }

                /// <summary>
                /// Scans for the first element that MatchElement3 accepts, keeping SegmentKey bound
                /// to the elements skipped so far (from iseg up to exp). On a hit it returns that
                /// match interleaved with a promise that resumes after the hit, so later separators
                /// yield further matches lazily.
                /// </summary>
                public Flowable MatchSegment3(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
                Frame funcFrame = cframe;
Flowable eler = null;
SegmentAtom cfs = new SegmentAtom(iseg, exp);
// The binding holds cfs itself, so setEnd below widens the segment seen through this frame without
// rebinding it.
cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, cfs));

while(exp != Compound.nil)
{
 eler = MatchElement3(exp, cframe, env, globals);

 if(eler != KStream.theEmptyStream)
{
 // funcFrame is the frame from before SegmentKey was added, so the resumed scan binds a fresh
 // segment instead of stacking a second one.
 return eler.interleave(new GenericPromise(this, 10, new object[] { exp, iseg, funcFrame, env, globals }));
}
 exp = exp.cdr;
 // Example: for (a b (SEP x y) c), if a and b fail the check, the end moves past both, and the
 // segment is (a b) when (SEP x y) matches.
 cfs.setEnd(exp);
}
 // exp is nil at this point, so the result is the empty stream and the rule has no match.
 return MatchElement3(exp, cframe, env, globals);
 }
        /// <summary>
        /// Checks one element and, for each frame the check yields, binds the tail to the elements
        /// after it through label 9.
        /// </summary>
        public Flowable MatchElement3(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil) {
 return CheckElement3(exp.car, cframe, env, globals).flatmap(
                new GenericInternalFunction(this, 9, 
                   new object[] { exp.cdr, env, globals }));
        }
        else {
 return KStream.theEmptyStream;
        }
        }

                        /// <summary>
                        /// The tail runs from the element after the match to the end of the list.
                        /// In the example above it is (c).
                        /// </summary>
                        public Flowable MatchTail3(Compound exp, Frame cframe, Environment env, Globals globals) { return BindTail3(exp, exp, cframe, env, globals); }

                /// <summary>
                /// The value of the assignment, the frame with TailSegmentKey bound, is returned as
                /// the Flowable result.
                /// </summary>
                public Flowable BindTail3(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return
cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
}
        /// <summary>
        /// A null from wfeCheckExpression rejects the element. Any other result is cast to
        /// Compound, so it must be a list to reach the separator test.
        /// </summary>
        public Flowable CheckElement3(Sexp exp, Frame cframe, Environment env, Globals globals) { if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) return MatchSeparator3(((Compound)exp), cframe, env, globals); else return KStream.theEmptyStream;}

        /// <summary>
        /// Accepts a non-empty list whose first item is the separator key, either directly or as
        /// the expression inside a typed expression. HeadKey gets that first item as written, typed
        /// or not, and RestSegmentKey gets the items after it. In the example, HEAD is SEP and REST
        /// is (x y).
        /// </summary>
        public Flowable MatchSeparator3(Compound exp, Frame cframe, Environment env, Globals globals) {
                if (exp != Compound.nil) {
 if (!(exp.car.equalp(PatternSymbols.SeparatorKey)
                 || (exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.SeparatorKey))))
 return KStream.theEmptyStream;
 cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
 exp = exp.cdr;
}
 else
 return KStream.theEmptyStream;
return BindRest3(exp, exp, cframe, env, globals);
        }

                          /// <summary>
                          /// Binds the rest items from exp to the end of the inner list and returns
                          /// the extended frame as the result.
                          /// </summary>
                          public Flowable BindRest3(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return
cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
}

       /// <summary>
       /// Rebuilds the list from the bound parts: first the SegmentKey prefix, then one element,
       /// then the tail items, and applies Rule3Function to the whole. The middle element comes
       /// from applying the HeadKey value to the rest items, wrapping that in a list and applying
       /// ConcatFunction to it. In the example this gives a, b, the concatenated result of SEP
       /// applied to (x y), then c.
       /// </summary>
       public Flowable BuildResult3(Environment env, Globals globals) 
        { 
 return env.lookupVariable(PatternSymbols.Rule3Function).apply(
        env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
             env.lookupVariable(PatternSymbols.ConcatFunction).apply(
             env.lookupVariable(PatternSymbols.HeadKey).apply(
             env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(
              env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals); }
                          /// <summary>
                          /// Rule 2 chain: the same steps as rule 3, using labels 6 to 8 and ending
                          /// in Rule2Function.
                          /// </summary>
                          public Flowable MatchRule2(Compound exp, Environment env, Globals globals) {
                Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
          return MatchSegment2(exp, exp, cframe, env, globals);
        }

                /// <summary>
                /// Same scan as MatchSegment3, except that the promise resumes past each hit
                /// through label 7.
                /// </summary>
                public Flowable MatchSegment2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
                Frame funcFrame = cframe;
Flowable eler = null;
SegmentAtom cfs = new SegmentAtom(iseg, exp);
cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, cfs));

while(exp != Compound.nil)
{
 eler = MatchElement2(exp, cframe, env, globals);

 if(eler != KStream.theEmptyStream)
{
 return eler.interleave(new GenericPromise(this, 7, new object[] { exp, iseg, funcFrame, env, globals }));
}
 exp = exp.cdr;
 cfs.setEnd(exp);
}
 return MatchElement2(exp, cframe, env, globals);
 }
        public Flowable MatchElement2(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil) {
 return CheckElement2(exp.car, cframe, env, globals).flatmap(
                new GenericInternalFunction(this, 6, 
                   new object[] { exp.cdr, env, globals }));
        }
        else {
 return KStream.theEmptyStream;
        }
        }

                          /// <summary>
                          /// Reached through label 6 with a frame from CheckElement2, and binds the
                          /// elements after the matched one as the tail.
                          /// </summary>
                          public Flowable MatchTail2(Compound exp, Frame cframe, Environment env, Globals globals) { return BindTail2(exp, exp, cframe, env, globals); }

                public Flowable BindTail2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return
cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
}
        public Flowable CheckElement2(Sexp exp, Frame cframe, Environment env, Globals globals) { if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) return MatchSeparator2(((Compound)exp), cframe, env, globals); else return KStream.theEmptyStream;}

        /// <summary>
        /// Same separator test and HeadKey/RestSegmentKey bindings as MatchSeparator3.
        /// </summary>
        public Flowable MatchSeparator2(Compound exp, Frame cframe, Environment env, Globals globals) {
                if (exp != Compound.nil) {
 if (!(exp.car.equalp(PatternSymbols.SeparatorKey)
                 || (exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.SeparatorKey))))
 return KStream.theEmptyStream;
 cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
 exp = exp.cdr;
}
 else
 return KStream.theEmptyStream;
return BindRest2(exp, exp, cframe, env, globals);
        }

                          public Flowable BindRest2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return
cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
}

       /// <summary>
       /// Passes the same rebuilt list as BuildResult3, but to Rule2Function.
       /// </summary>
       public Flowable BuildResult2(Environment env, Globals globals) 
        { 
 return env.lookupVariable(PatternSymbols.Rule2Function).apply(
        env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
             env.lookupVariable(PatternSymbols.ConcatFunction).apply(
             env.lookupVariable(PatternSymbols.HeadKey).apply(
             env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(
              env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals); }
                          /// <summary>
                          /// Rule 1 chain: the same steps as rule 3, using labels 3 to 5 and ending
                          /// in Rule1Function.
                          /// </summary>
                          public Flowable MatchRule1(Compound exp, Environment env, Globals globals) {
                Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
          return MatchSegment1(exp, exp, cframe, env, globals);
        }

                public Flowable MatchSegment1(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
                Frame funcFrame = cframe;
Flowable eler = null;
SegmentAtom cfs = new SegmentAtom(iseg, exp);
cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, cfs));

while(exp != Compound.nil)
{
 eler = MatchElement1(exp, cframe, env, globals);

 if(eler != KStream.theEmptyStream)
{
 // Label 4 resumes the scan one element past this hit, starting from the frame without SegmentKey.
 return eler.interleave(new GenericPromise(this, 4, new object[] { exp, iseg, funcFrame, env, globals }));
}
 exp = exp.cdr;
 cfs.setEnd(exp);
}
 return MatchElement1(exp, cframe, env, globals);
 }
        public Flowable MatchElement1(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil) {
 return CheckElement1(exp.car, cframe, env, globals).flatmap(
                new GenericInternalFunction(this, 3, 
                   new object[] { exp.cdr, env, globals }));
        }
        else {
 return KStream.theEmptyStream;
        }
        }

                        /// <summary>
                        /// Reached through label 3, and binds everything after the matched element
                        /// as the tail.
                        /// </summary>
                        public Flowable MatchTail1(Compound exp, Frame cframe, Environment env, Globals globals) { return BindTail1(exp, exp, cframe, env, globals); }

                public Flowable BindTail1(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return
cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
}
        public Flowable CheckElement1(Sexp exp, Frame cframe, Environment env, Globals globals) { if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) return MatchSeparator1(((Compound)exp), cframe, env, globals); else return KStream.theEmptyStream;}

        public Flowable MatchSeparator1(Compound exp, Frame cframe, Environment env, Globals globals) {
                if (exp != Compound.nil) {
 if (!(exp.car.equalp(PatternSymbols.SeparatorKey)
                 || (exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.SeparatorKey))))
 return KStream.theEmptyStream;
 cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
 exp = exp.cdr;
}
 else
 return KStream.theEmptyStream;
return BindRest1(exp, exp, cframe, env, globals);
        }

                          public Flowable BindRest1(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return
cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
}

       /// <summary>
       /// Passes the same rebuilt list as BuildResult3, but to Rule1Function.
       /// </summary>
       public Flowable BuildResult1(Environment env, Globals globals) 
        { 
 return env.lookupVariable(PatternSymbols.Rule1Function).apply(
        env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
             env.lookupVariable(PatternSymbols.ConcatFunction).apply(
             env.lookupVariable(PatternSymbols.HeadKey).apply(
             env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(
              env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals); }
                          /// <summary>
                          /// Rule 0 chain: the same steps as rule 3, using labels 0 to 2 and ending
                          /// in Rule0Function.
                          /// </summary>
                          public Flowable MatchRule0(Compound exp, Environment env, Globals globals) {
                Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
          return MatchSegment0(exp, exp, cframe, env, globals);
        }

                public Flowable MatchSegment0(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
                Frame funcFrame = cframe;
Flowable eler = null;
SegmentAtom cfs = new SegmentAtom(iseg, exp);
cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, cfs));

while(exp != Compound.nil)
{
 eler = MatchElement0(exp, cframe, env, globals);

 if(eler != KStream.theEmptyStream)
{
 // Label 1 resumes the scan past this hit, so each separator element in the list produces its own
 // match in order.
 return eler.interleave(new GenericPromise(this, 1, new object[] { exp, iseg, funcFrame, env, globals }));
}
 exp = exp.cdr;
 cfs.setEnd(exp);
}
 return MatchElement0(exp, cframe, env, globals);
 }
        public Flowable MatchElement0(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil) {
 return CheckElement0(exp.car, cframe, env, globals).flatmap(
                new GenericInternalFunction(this, 0, 
                   new object[] { exp.cdr, env, globals }));
        }
        else {
 return KStream.theEmptyStream;
        }
        }

                          public Flowable MatchTail0(Compound exp, Frame cframe, Environment env, Globals globals) { return BindTail0(exp, exp, cframe, env, globals); }

                public Flowable BindTail0(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return
cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
}
        /// <summary>
        /// The element must come back from wfeCheckExpression as a list before the separator test
        /// runs.
        /// </summary>
        public Flowable CheckElement0(Sexp exp, Frame cframe, Environment env, Globals globals) { if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) return MatchSeparator0(((Compound)exp), cframe, env, globals); else return KStream.theEmptyStream;}

        public Flowable MatchSeparator0(Compound exp, Frame cframe, Environment env, Globals globals) {
                if (exp != Compound.nil) {
 if (!(exp.car.equalp(PatternSymbols.SeparatorKey)
                 || (exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.SeparatorKey))))
 return KStream.theEmptyStream;
 cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
 exp = exp.cdr;
}
 else
 return KStream.theEmptyStream;
return BindRest0(exp, exp, cframe, env, globals);
        }

                          public Flowable BindRest0(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return
cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
}

       /// <summary>
       /// Passes the same rebuilt list as BuildResult3, but to Rule0Function. It runs once from
       /// apply, or once per frame through label 2.
       /// </summary>
       public Flowable BuildResult0(Environment env, Globals globals) 
        { 
 return env.lookupVariable(PatternSymbols.Rule0Function).apply(
        env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
             env.lookupVariable(PatternSymbols.ConcatFunction).apply(
             env.lookupVariable(PatternSymbols.HeadKey).apply(
             env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(
              env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals); }
  }
}
