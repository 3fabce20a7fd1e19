/*
 * Searches an argument list for an element that is a form headed by PatternSymbols.z123479, either
 * directly or as a typed expression, and rebuilds the list around that element. It can yield a
 * match for every position where such a form occurs. The four method families (sequence, group,
 * pair, item) run the same algorithm and differ only in their continuation labels and in the outer
 * function that their Build method looks up; apply picks one family by closureid. In each family a
 * Segments step binds the prefix under SegmentKey, a Form step binds HeadKey and RestSegmentKey,
 * and a flatmap continuation routed through call binds TailSegmentKey to what follows the element.
 * Frames are passed along as values, each step extending the frame it received, and apply either
 * builds one result from the first frame or, when given TerminatorKey, builds a result for every
 * frame.
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {

  /// <summary>
  /// Every continuation object this class creates (GenericPromise, GenericInternalFunction) carries
  /// this instance and an integer label, and call uses that label to route back into the matching
  /// method of the right family.
  /// </summary>
  [Serializable]
  public class SegmentPatternClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

    /// <summary>
    /// Entry for closureid 3. The scan starts from an empty frame, with the segment start and the
    /// current position both at the head of args, so the first prefix tried is empty.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StartSequenceMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      return MatchSequenceSegments(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Tries each position of exp in turn as the place of the matching element. iseg stays fixed at
    /// the list start and marks where the SegmentKey prefix begins, while exp is the current
    /// candidate. The first non-empty result stream is returned interleaved with a GenericPromise
    /// labelled 10, which re-enters this method one position further on, so later positions can
    /// still produce matches.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // This is the frame as received, before SegmentKey is added. The label 10 restart is given
      // this frame, so it adds its own SegmentKey binding to the same base instead of on top of
      // this call's binding.
      Zenletia.Kablok.Runtime.evaluator.environments.Frame hiddenFrame=cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;;
      // The prefix runs from iseg up to exp. On the first call both are the same list, so the
      // prefix starts out empty.
      SegmentAtom closeSegment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, closeSegment));
      // On a miss, exp advances one cell and setEnd moves the end of this same SegmentAtom object
      // to the new position, so the prefix grows by the skipped element. The comma expressions run
      // in order, so setEnd receives the already advanced exp. Example: for args (a (z123479 b c)
      // d), if a yields nothing, the end moves to ((z123479 b c) d) and the prefix covers a before
      // the next try.
      for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, closeSegment.setEnd(exp)) if ((result=MatchSequenceRest(exp,cframe, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return result.interleave(new GenericPromise(this, 10,new object[]{exp,iseg,hiddenFrame,env,globals}));
      // This line is reached only after every position has failed. exp is nil here, so
      // MatchSequenceRest takes its nil branch and the result is the empty stream.
      return MatchSequenceRest(exp,cframe, env, globals);
    }
    /// <summary>
    /// Matches exp.car against the target form. Each frame that the match yields is handed with
    /// exp.cdr to continuation label 9, which binds the tail. An empty list yields the empty
    /// stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return (MatchSequenceElement(exp.car,cframe, env, globals).flatmap(new GenericInternalFunction(this, 9, new object[]{exp.cdr,env,globals})));
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Target of label 9. cframe is the frame from the element match, and exp is the list that
    /// follows the matched element.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        return AddSegmentBinding(exp, exp, cframe, env, globals);
      }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
              // Binds TailSegmentKey to the segment from exp to the end of the list, that is,
              // everything after the matched element. In the example it covers (d). When the
              // matched element is last, exp is nil and the segment runs from nil to nil.
              return cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
      }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // wfeCheckExpression may hand back a replacement for exp. A null result makes the element a
      // miss and gives the empty stream. Any other result is cast to Compound, so it must be one.
      if ( (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null) return MatchElementForm((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
    /// <summary>
    /// Accepts only a non-empty form whose head is the target symbol. It records the head and then
    /// binds the form's arguments.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchElementForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
        // The head must be PatternSymbols.z123479 itself, or a typed expression whose inner
        // expression equals it. Any other head returns the empty stream. The inner condition
        // short-circuits, so getExpression is only called when typedExpressionp holds.
        if ((!exp.car.equalp(PatternSymbols.z123479))) if (!exp.car.typedExpressionp() || (!exp.car.getExpression().equalp(PatternSymbols.z123479))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        // HeadKey holds the head exactly as written, including any typed wrapper. exp then drops
        // the head so that only the form's arguments remain.
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
        exp = exp.cdr;
      } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      // The form's arguments are bound as a segment, and the extended frame becomes this match's
      // result.
      return BindTailSegment(exp,exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTailSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
              // Binds RestSegmentKey to the form's arguments up to the end of the form. For
              // (z123479 b c) it covers (b c).
              return cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
      }
    /// <summary>
    /// Rebuilds the list from a frame already adjoined to env. env must hold SegmentKey, HeadKey,
    /// RestSegmentKey and TailSegmentKey, and a frame produced by the sequence steps plus label 9
    /// contains all four.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildMatchResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // The HeadKey value is applied to the RestSegmentKey elements, and that single result is
      // wrapped in a one-element list and passed to ConcatFunction. That outcome is consed onto
      // the TailSegmentKey elements, the SegmentKey prefix is appended in front, and the function
      // bound under m23452 is applied to the whole list. In the example the list passed on is a,
      // then the ConcatFunction result for the head applied to b and c, then d.
      return env.lookupVariable(PatternSymbols.m23452).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
      }
    /// <summary>
    /// Entry for closureid 2. It follows the sequence family step for step, using label 6 after an
    /// element, label 7 to restart at the next position and label 8 to build a result per frame.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BeginGroupMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      return MatchGroupItems(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Works like MatchSequenceSegments, including the growing SegmentKey prefix and the restart
    /// from the pre-binding frame. Here the restart is labelled 7.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroupItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame hiddenFrame=cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;;
      SegmentAtom closeSegment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, closeSegment));
      // The comma order again makes setEnd see the advanced position. A hit returns at once, with
      // the remaining positions deferred through label 7.
      for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, closeSegment.setEnd(exp)) if ((result=MatchGroupHead(exp,cframe, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return result.interleave(new GenericPromise(this, 7,new object[]{exp,iseg,hiddenFrame,env,globals}));
      // exp is nil after a full miss, so this yields the empty stream.
      return MatchGroupHead(exp,cframe, env, globals);
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroupHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Each frame from the element match goes through label 6, which binds the tail after the
      // element.
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return (MatchGroupExpression(exp.car,cframe, env, globals).flatmap(new GenericInternalFunction(this, 6, new object[]{exp.cdr,env,globals})));
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroupRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        // Target of label 6, with cframe being the frame from the element match.
        return BindGroupRemainder(exp, exp, cframe, env, globals);
      }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindGroupRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
              // TailSegmentKey covers everything after the matched element, up to the end of the
              // list.
              return cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
      }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroupExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // A null from wfeCheckExpression is a miss. Otherwise the value must be a Compound.
      if ( (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null) return MatchGroupForm((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroupForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
        // The head test is the same as in the sequence family: z123479 itself or a typed
        // expression wrapping it.
        if ((!exp.car.equalp(PatternSymbols.z123479))) if (!exp.car.typedExpressionp() || (!exp.car.getExpression().equalp(PatternSymbols.z123479))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        // HeadKey keeps the head as written, and exp moves on to the arguments.
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
        exp = exp.cdr;
      } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      return BindGroupSegment(exp,exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindGroupSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
              // RestSegmentKey covers the form's arguments.
              return cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
      }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildGroupResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Builds the list the same way as BuildMatchResult, except that the outer function is the
      // one bound under m23460.
      return env.lookupVariable(PatternSymbols.m23460).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
      }
    /// <summary>
    /// Entry for closureid 1. It uses label 3 after an element, label 4 to restart at the next
    /// position and label 5 to build a result per frame.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BeginPairMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      return MatchPairItems(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Prefix scan as in the other families. The restart from the pre-binding frame is labelled 4.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame hiddenFrame=cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;;
      SegmentAtom closeSegment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, closeSegment));
      // A hit returns immediately, interleaved with the label 4 restart at the next position. A
      // miss grows the prefix by one element.
      for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, closeSegment.setEnd(exp)) if ((result=MatchPairHead(exp,cframe, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return result.interleave(new GenericPromise(this, 4,new object[]{exp,iseg,hiddenFrame,env,globals}));
      // Reached only after a full miss, when exp is nil and this yields the empty stream.
      return MatchPairHead(exp,cframe, env, globals);
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Frames from the element match continue through label 3 together with the list after the
      // element.
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return (MatchPairExpression(exp.car,cframe, env, globals).flatmap(new GenericInternalFunction(this, 3, new object[]{exp.cdr,env,globals})));
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        // Target of label 3. exp is the list after the matched element.
        return BindPairRemainder(exp, exp, cframe, env, globals);
      }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
              // Binds TailSegmentKey to everything after the matched element.
              return cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
      }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // The element must pass wfeCheckExpression and be a Compound to be tried as a form.
      if ( (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null) return MatchPairForm((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
        // Heads other than z123479, or a typed expression wrapping it, give the empty stream, as
        // do empty forms.
        if ((!exp.car.equalp(PatternSymbols.z123479))) if (!exp.car.typedExpressionp() || (!exp.car.getExpression().equalp(PatternSymbols.z123479))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        // Records the head as written and moves exp on to the arguments.
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
        exp = exp.cdr;
      } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      return BindPairSegment(exp,exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
              // RestSegmentKey covers the form's arguments.
              return cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
      }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildPairResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Same construction as BuildMatchResult, with the outer function bound under z123459.
      return env.lookupVariable(PatternSymbols.z123459).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
      }
    /// <summary>
    /// Entry for closureid 0. It uses label 0 after an element, label 1 to restart at the next
    /// position and label 2 to build a result per frame.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BeginItemMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      return MatchItemSegments(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Prefix scan as in the other families. Its restart from the pre-binding frame is labelled 1.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchItemSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame hiddenFrame=cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;;
      SegmentAtom closeSegment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, closeSegment));
      // The first position that yields frames returns them interleaved with the label 1 restart.
      // Each miss extends the SegmentKey prefix.
      for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, closeSegment.setEnd(exp)) if ((result=MatchItemHead(exp,cframe, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return result.interleave(new GenericPromise(this, 1,new object[]{exp,iseg,hiddenFrame,env,globals}));
      // exp is nil once the loop ends, so this gives the empty stream.
      return MatchItemHead(exp,cframe, env, globals);
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchItemHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Frames from the element match continue through label 0 together with the list after the
      // element.
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return (MatchItemExpression(exp.car,cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new object[]{exp.cdr,env,globals})));
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRemainingItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        // Target of label 0. exp is the list after the matched element.
        return BindRemainderSegment(exp, exp, cframe, env, globals);
      }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainderSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
              // Binds TailSegmentKey to everything after the matched element.
              return cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
      }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchItemExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // A null from wfeCheckExpression is a miss. Otherwise the value is cast to Compound.
      if ( (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null) return MatchItemForm((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchItemForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
        // Only the z123479 head, plain or inside a typed expression, is accepted.
        if ((!exp.car.equalp(PatternSymbols.z123479))) if (!exp.car.typedExpressionp() || (!exp.car.getExpression().equalp(PatternSymbols.z123479))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        // Records the head as written and moves exp on to the arguments.
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
        exp = exp.cdr;
      } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      return BindItemSegment(exp,exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindItemSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
              // RestSegmentKey covers the form's arguments.
              return cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
      }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildItemResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Same construction as BuildMatchResult, with the outer function bound under m23458.
      return env.lookupVariable(PatternSymbols.m23458).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
      }

    /// <summary>
    /// Resumes suspended steps by label. Labels 0, 3, 6 and 9 receive the element-match frame as
    /// arg and state {list after element, env, globals}. Labels 1, 4, 7 and 10 use only state
    /// {current position, segment start, frame before SegmentKey, env, globals}. Labels 2, 5, 8 and
    /// 11 receive a stream item whose head is a frame, with state {globals}. Any other label leaves
    /// result null.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
      switch (label) {
	// Item family: binds the tail after the matched element.
	case 0:
	  result = MatchRemainingItems((Compound)state[0], (Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Globals)state[2]);
	  break;
	// Item family: restarts the scan at state[0].cdr, one past the position that already produced
	// matches, keeping the original segment start and base frame.
	case 1:
	  result = MatchItemSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
	  break;
	// Item family, all-results mode: the frame is adjoined to env and stored in
	// InternalFunction.addjoinresult, and BuildItemResult then reads the four bindings from that
	// environment.
	case 2:
	  InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	  result = BuildItemResult(InternalFunction.addjoinresult, (Globals)state[0]);
	  break;
	// Pair family: binds the tail after the matched element.
	case 3:
	  result = MatchPairRemainder((Compound)state[0], (Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Globals)state[2]);
	  break;
	// Pair family: restarts the scan one position further on.
	case 4:
	  result = MatchPairItems(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
	  break;
	// Pair family: builds one result from this frame.
	case 5:
	  InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	  result = BuildPairResult(InternalFunction.addjoinresult, (Globals)state[0]);
	  break;
	// Group family: binds the tail after the matched element.
	case 6:
	  result = MatchGroupRemainder((Compound)state[0], (Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Globals)state[2]);
	  break;
	// Group family: restarts the scan one position further on.
	case 7:
	  result = MatchGroupItems(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
	  break;
	// Group family: builds one result from this frame.
	case 8:
	  InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	  result = BuildGroupResult(InternalFunction.addjoinresult, (Globals)state[0]);
	  break;
	// Sequence family: binds the tail after the matched element.
	case 9:
	  result = BindSegmentFrame((Compound)state[0], (Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Globals)state[2]);
	  break;
	// Sequence family: restarts the scan one position further on.
	case 10:
	  result = MatchSequenceSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
	  break;
	// Sequence family: builds one result from this frame.
	case 11:
	  InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	  result = BuildMatchResult(InternalFunction.addjoinresult, (Globals)state[0]);
	  break;
      }
      return result;
    }

    /// <summary>
    /// Chooses the family in apply: 3 is sequence, 2 group, 1 pair and 0 item.
    /// </summary>
    private int closureid=0;
    /// <summary>
    /// cid becomes closureid, and env is passed to the base constructor.
    /// </summary>
    public SegmentPatternClosure(int cid,
           Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
           Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {closureid=cid;}

    /// <summary>
    /// Runs the selected family on args. When the match stream is non-empty and exp is anything
    /// other than TerminatorKey, only the first frame is used and a single result is built. When
    /// exp is TerminatorKey, every frame is mapped through the family's build label, giving one
    /// result per match.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;Zenletia.Kablok.Runtime.evaluator.streams.Flowable temp=null;
      switch (closureid) {
	case 3:
	  // Sequence family. Its all-results mode uses label 11.
	  if ((temp=StartSequenceMatch(args, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)

  	if (exp != PatternSymbols.TerminatorKey) result = BuildMatchResult(env.adjoin(temp.getHead()), globals); else result = temp.flatmap(new GenericInternalFunction(this, 11, new object[] {globals}));

	  break;
	// Group family. Its all-results mode uses label 8.
	case 2:
	  if ((temp=BeginGroupMatch(args, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)

  	if (exp != PatternSymbols.TerminatorKey) result = BuildGroupResult(env.adjoin(temp.getHead()), globals); else result = temp.flatmap(new GenericInternalFunction(this, 8, new object[] {globals}));

	  break;
	// Pair family. Its all-results mode uses label 5.
	case 1:
	  if ((temp=BeginPairMatch(args, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)

  	if (exp != PatternSymbols.TerminatorKey) result = BuildPairResult(env.adjoin(temp.getHead()), globals); else result = temp.flatmap(new GenericInternalFunction(this, 5, new object[] {globals}));

	  break;
	// Item family. Its all-results mode uses label 2.
	case 0:
	  if ((temp=BeginItemMatch(args, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)

  	if (exp != PatternSymbols.TerminatorKey) result = BuildItemResult(env.adjoin(temp.getHead()), globals); else result = temp.flatmap(new GenericInternalFunction(this, 2, new object[] {globals}));

	  break;
      default: break;
      }
      // No position matched. With TerminatorKey the caller gets the empty stream. Otherwise a
      // SymbolAtom passed as exp is returned unchanged, and any other exp throws
      // OutOfTheLanguageException carrying it.
      if (temp==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
    	if (exp == PatternSymbols.TerminatorKey)
    	result=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    	else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
    	result=exp;
    	else
    	throw new OutOfTheLanguageException(exp);
      }
      // Returns either a built result, a stream of results, the empty stream or the unchanged
      // symbol, depending on the branch taken above.
      return result;
    }

  } //end of closure

} //end of namespace
