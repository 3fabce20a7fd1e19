/*
 * Matches a list of expressions against the shape "leading items, one element whose first item is
 * the quote marker, trailing items", then rebuilds the list through a function looked up in the
 * environment. apply uses closureid to pick one of four pipelines with the same structure:
 * sequence (0), loop (1), branch (2) and all (3). Each pipeline scans the list with an
 * Evaluate…From loop and tests each element through a Checked gate and a Match…Keyword step.
 * Together these steps bind SegmentKey, HeadKey, RestSegmentKey and TailSegmentKey in a fresh
 * frame. Later matches are produced lazily: GenericPromise and GenericInternalFunction objects
 * carry an integer label and a state array, and call uses them to resume the right method. Each
 * frame is then adjoined to the closure's env, and Build…Result reads the four bindings back by
 * lookup.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    //############################## SCM CLOSURE ##############################

    [System.Serializable]
    public class ExpressionStreamClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
  
        /// <summary>
        /// Entry point of the "all" pipeline (closureid 3). It starts from an empty PairFrame and
        /// passes the whole list twice: once as the scan position and once as iseg, the fixed start
        /// of every SegmentKey segment. It returns the stream of match frames, or theEmptyStream
        /// when no element matches.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateAll(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
//############# BODY OF NAMED-LET #############
          return EvaluateAllFrom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
        }
    
        /// <summary>
        /// Walks exp one element at a time and stops at the first element that matches. iseg never
        /// moves, so SegmentKey always runs from the list head to the current position. Example:
        /// exp = (a b (M x y) c), with M the quote marker and a and b not matching. The loop
        /// rejects a and b, stops at (M x y) with the segment covering (a b), and returns those
        /// frames with a lazy rescan that starts at (c).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateAllFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
          // rframe is the frame before SegmentKey is bound. The label 10 rescan starts from it and
          // binds its own new segment, instead of adding a second SegmentKey on top of this one.
          Zenletia.Kablok.Runtime.evaluator.environments.Frame rframe = cframe;
          Zenletia.Kablok.Runtime.evaluator.streams.Flowable resv = null;
          // The segment starts empty because its start and end are both the current position.
          // setEnd on this same tmpatmr object widens it as the scan moves. A match returns at
          // once, so no setEnd follows a match.
          Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom tmpatmr = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::Symbols3.SegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)tmpatmr));
          while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              // Each position is tested with the frame that already holds SegmentKey.
              // theEmptyStream is the "no match here" signal that makes the loop move on.
              if ( (resv = EvaluateAllElement(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                 Zenletia.Kablok.Runtime.evaluator.streams.Flowable resx = resv;
                 // On a match, the frames found here are joined by interleave with a promise
                 // labelled 10. Forcing that promise runs call case 10, which restarts this method
                 // at exp.cdr with the same iseg and rframe. Matches further along the list are
                 // therefore searched for only when the stream reaches them.
                 return resx.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 10, new object[] { exp,iseg,rframe,env,globals })));
          }
          // Skip the rejected element and move the segment end to the new position. At the next
          // test the segment then covers every element skipped so far.
          exp =  exp.cdr; tmpatmr.setEnd(exp); continue;}
          // Reached only once exp is nil. The element method returns theEmptyStream for nil, so an
          // empty list, or a list with no match, gives theEmptyStream.
          return EvaluateAllElement(exp, cframe, env, globals) ;
        }
    
        /// <summary>
        /// Tests the element at the head of exp. The element goes through the well-formedness gate
        /// and the keyword match. Each frame that comes out is handed, together with the elements
        /// after it, to the label 9 continuation, which adds TailSegmentKey. An empty exp yields
        /// theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateAllElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//############# BODY OF NAMED-LET #############
          if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              Zenletia.Kablok.Runtime.evaluator.streams.Flowable resx = EvaluateAllChecked(exp.car, cframe, env, globals);
              // The state array is { exp.cdr, env, globals } in that order, and call case 9 reads
              // it back by these indexes. exp.cdr is captured here, so it is the list of elements
              // after the tested one.
              return resx.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 9, new object[] { exp.cdr,env,globals })));
          }else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

        /// <summary>
        /// Body of label 9. cframe is one frame from the keyword match, and exp is the list of
        /// elements that follow the matched one. exp is passed both as the list and as iseg.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAllRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//############# CONTINUE COMPILED CODE #############
return ExtendAllRest((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, exp, cframe, env, globals);
        }
    
        /// <summary>
        /// Binds TailSegmentKey to the segment from exp to the end of the list, which holds the
        /// elements after the matched one. The frame itself is returned as the flowable result.
        /// iseg and env are not read. In the (a b (M x y) c) example the tail segment is (c).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendAllRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//######################################### BINDING LOGIC #########################################

          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::Symbols3.TailSegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
//############# CONTINUE COMPILED CODE #############
return cframe;
        }
    
        /// <summary>
        /// Runs WfeHelper.wfeCheckExpression on one element. A null result rejects the element with
        /// theEmptyStream. Any non-null result is cast to Compound and passed to the keyword match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateAllChecked(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
return MatchAllKeyword((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
          }
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
    
        /// <summary>
        /// Accepts only a non-empty list whose first item is the quote marker, either directly or
        /// as the inner expression of a typed expression. Anything else, including nil, gives
        /// theEmptyStream, and no binding is made.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAllKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              // The typed-expression test runs only when the first item is not the marker itself.
              // getExpression is called only after typedExpressionp returns true. Example: (M x)
              // passes, a list headed by a typed expression around M passes, and (x M) fails
              // because only the first item is examined.
              if(!exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)global::Symbols3.QuoteMarker) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)global::Symbols3.QuoteMarker))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
              // HeadKey holds the first item exactly as found, either the marker or the typed
              // expression wrapping it. BuildAllResult later calls apply on the value looked up
              // under this key.
              cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::Symbols3.HeadKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
              // The head is dropped only after it is bound, so the rest segment below starts at
              // the second item.
              exp = exp.cdr;
          }else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
//############# BODY OF NAMED-LET #############
          return ExtendAllKeywordFrame(exp, exp, cframe, env, globals);
        }
    
        /// <summary>
        /// Binds RestSegmentKey to the items of the matched element that follow its head, from exp
        /// to the end. For (M x y) this is (x y); for (M) exp is already nil, so the segment is
        /// empty. iseg and env are not read, and the frame is returned as the result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendAllKeywordFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//######################################### BINDING LOGIC #########################################

          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::Symbols3.RestSegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
//############# CONTINUE COMPILED CODE #############
return cframe;
        }
    
        /// <summary>
        /// Builds the output for one match frame after that frame has been adjoined to env. Read
        /// from the inside out: the HeadKey value is applied to RestSegmentKey crossAppended onto
        /// nil. That result is crossConsed onto nil and passed to ConcatFunction. The
        /// ConcatFunction result is crossConsed onto TailSegmentKey, SegmentKey is crossAppended in
        /// front, and the whole is passed to AllFunction. For (a b (M x y) c): a, b, the
        /// ConcatFunction result of M applied to (x y), then c.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildAllResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          // All four keys, plus AllFunction and ConcatFunction, are read through env, so they must
          // all be bound there before this call. Each apply call here passes null as its second
          // argument.
          return env.lookupVariable( global::Symbols3.AllFunction).apply(env.lookupVariable( global::Symbols3.SegmentKey).crossAppend(env.lookupVariable( global::Symbols3.ConcatFunction).apply(env.lookupVariable( global::Symbols3.HeadKey).apply(env.lookupVariable( global::Symbols3.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable( global::Symbols3.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
    
        /// <summary>
        /// Entry point of the branch pipeline (closureid 2). The scan is the same as in the all
        /// pipeline, but the continuations use labels 6, 7 and 8, and the result goes to
        /// BranchFunction.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBranch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
//############# BODY OF NAMED-LET #############
          return EvaluateBranchFrom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
        }
    
        /// <summary>
        /// Branch scan. It returns the frames of the first matching position, interleaved with a
        /// promise for the rest of the list, or theEmptyStream once exp runs out.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBranchFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
          Zenletia.Kablok.Runtime.evaluator.environments.Frame rframe = cframe;
          Zenletia.Kablok.Runtime.evaluator.streams.Flowable resv = null;
          // Each call builds a new segment atom, so a label 7 rescan never shares one with an
          // earlier pass.
          Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom tmpatmr = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::Symbols3.SegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)tmpatmr));
          while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              // A non-empty stream means the element at exp matched. Its frames already hold
              // SegmentKey, HeadKey and RestSegmentKey; label 6 adds TailSegmentKey.
              if ( (resv = EvaluateBranchElement(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                 Zenletia.Kablok.Runtime.evaluator.streams.Flowable resx = resv;
                 // The promise state is { exp, iseg, rframe, env, globals }. exp is saved without
                 // advancing, because call case 7 moves to exp.cdr itself.
                 return resx.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 7, new object[] { exp,iseg,rframe,env,globals })));
          }
          // Keeps the invariant that the segment end equals exp at the top of every pass.
          exp =  exp.cdr; tmpatmr.setEnd(exp); continue;}
          // exp is nil at this point, so this returns theEmptyStream.
          return EvaluateBranchElement(exp, cframe, env, globals) ;
        }
    
        /// <summary>
        /// Element test of the branch pipeline. It chains the checked keyword match with the label
        /// 6 continuation, and nil yields theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBranchElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//############# BODY OF NAMED-LET #############
          if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              Zenletia.Kablok.Runtime.evaluator.streams.Flowable resx = EvaluateBranchChecked(exp.car, cframe, env, globals);
              // The label 6 continuation receives each match frame as arg, and uses exp.cdr from
              // state[0] as the tail.
              return resx.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[] { exp.cdr,env,globals })));
          }else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    
        /// <summary>
        /// Body of label 6. It forwards the elements after the matched one, together with the match
        /// frame, to ExtendBranchSegmentFrame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBranchTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//############# CONTINUE COMPILED CODE #############
return ExtendBranchSegmentFrame((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
        }
    
        /// <summary>
        /// Adds TailSegmentKey, from exp to nil, for the branch pipeline and returns the frame.
        /// iseg is not read.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendBranchSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//######################################### BINDING LOGIC #########################################

          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::Symbols3.TailSegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
//############# CONTINUE COMPILED CODE #############
return cframe;
        }
    
        /// <summary>
        /// Well-formedness gate for one branch element. A null from wfeCheckExpression rejects the
        /// element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBranchChecked(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
return MatchBranchKeyword((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
          }
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
    
        /// <summary>
        /// Branch version of the marker test. A nil list, or a first item that is neither the
        /// marker nor a typed expression around it, gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBranchKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              if(!exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)global::Symbols3.QuoteMarker) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)global::Symbols3.QuoteMarker))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
              // The bound head is the raw first item; it is not unwrapped even when it is a typed
              // expression.
              cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::Symbols3.HeadKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
              exp = exp.cdr;
          }else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
//############# BODY OF NAMED-LET #############
          return ExtendBranchKeywordFrame(exp, exp, cframe, env, globals);
        }
    
        /// <summary>
        /// Binds RestSegmentKey to the matched element's items after its head, then returns the
        /// frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendBranchKeywordFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//######################################### BINDING LOGIC #########################################

          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::Symbols3.RestSegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
//############# CONTINUE COMPILED CODE #############
return cframe;
        }
    
        /// <summary>
        /// Builds the result the same way as BuildAllResult, but with BranchFunction as the outer
        /// function.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildBranchResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          // The four keys, ConcatFunction and BranchFunction are all looked up through env, so
          // they must be bound when this runs. In the non-terminator path of apply, only the first
          // match frame ever reaches this method.
          return env.lookupVariable( global::Symbols3.BranchFunction).apply(env.lookupVariable( global::Symbols3.SegmentKey).crossAppend(env.lookupVariable( global::Symbols3.ConcatFunction).apply(env.lookupVariable( global::Symbols3.HeadKey).apply(env.lookupVariable( global::Symbols3.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable( global::Symbols3.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
    
        /// <summary>
        /// Entry point of the loop pipeline (closureid 1). Its labels are 3 (tail binding), 4
        /// (rescan) and 5 (result building), and its outer function is LoopFunction.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
//############# BODY OF NAMED-LET #############
          return EvaluateLoopFrom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
        }
    
        /// <summary>
        /// Loop scan. It has the same control flow as the other three scans: bind a growing prefix
        /// segment, test each position, and stop at the first match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLoopFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
          Zenletia.Kablok.Runtime.evaluator.environments.Frame rframe = cframe;
          Zenletia.Kablok.Runtime.evaluator.streams.Flowable resv = null;
          // The segment again starts at iseg, the list head, not at the position where this rescan
          // begins.
          Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom tmpatmr = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::Symbols3.SegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)tmpatmr));
          while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              if ( (resv = EvaluateLoopElement(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                 Zenletia.Kablok.Runtime.evaluator.streams.Flowable resx = resv;
                 // Label 4 resumes one element later from rframe, not cframe, so SegmentKey is
                 // bound anew rather than twice in the same frame.
                 return resx.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4, new object[] { exp,iseg,rframe,env,globals })));
          }
          // Example: scanning (a (M) b) where a does not match. After this step exp is ((M) b) and
          // the segment covers (a).
          exp =  exp.cdr; tmpatmr.setEnd(exp); continue;}
          // Only a nil exp reaches this line, so the result is theEmptyStream.
          return EvaluateLoopElement(exp, cframe, env, globals) ;
        }
    
        /// <summary>
        /// Element test of the loop pipeline. It chains the gate and keyword match with label 3 for
        /// each frame found.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLoopElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//############# BODY OF NAMED-LET #############
          if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              Zenletia.Kablok.Runtime.evaluator.streams.Flowable resx = EvaluateLoopChecked(exp.car, cframe, env, globals);
              // The label 3 state is { elements after this one, env, globals }, read back by call
              // case 3.
              return resx.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] { exp.cdr,env,globals })));
          }else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    
        /// <summary>
        /// Body of label 3. It passes the match frame and the following elements on to
        /// ExtendLoopSegmentFrame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLoopTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//############# CONTINUE COMPILED CODE #############
return ExtendLoopSegmentFrame((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, exp, cframe, env, globals);
        }
    
        /// <summary>
        /// For the matched element in (a (M) b), this binds the tail segment (b) and returns the
        /// frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendLoopSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//######################################### BINDING LOGIC #########################################

          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::Symbols3.TailSegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
//############# CONTINUE COMPILED CODE #############
return cframe;
        }
    
        /// <summary>
        /// Gate for one loop element. A null check result yields theEmptyStream, and a non-null one
        /// is treated as a Compound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLoopChecked(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
return MatchLoopKeyword((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
          }
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
    
        /// <summary>
        /// Loop version of the marker test. It binds HeadKey and drops the head only when the first
        /// item is the marker or wraps it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLoopKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              if(!exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)global::Symbols3.QuoteMarker) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)global::Symbols3.QuoteMarker))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
              cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::Symbols3.HeadKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
              exp = exp.cdr;
          }else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
//############# BODY OF NAMED-LET #############
          return ExtendLoopKeywordFrame(exp, exp, cframe, env, globals);
        }
    
        /// <summary>
        /// For the element (M) the rest is empty: exp is nil after the head is dropped, so the
        /// segment runs from nil to nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendLoopKeywordFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//######################################### BINDING LOGIC #########################################

          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::Symbols3.RestSegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
//############# CONTINUE COMPILED CODE #############
return cframe;
        }
    
        /// <summary>
        /// Builds the loop result. The frame must already be adjoined to env.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildLoopResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          // Example: for (a (M) b) this passes to LoopFunction the item a, then the ConcatFunction
          // result of M applied to an empty rest, then b.
          return env.lookupVariable( global::Symbols3.LoopFunction).apply(env.lookupVariable( global::Symbols3.SegmentKey).crossAppend(env.lookupVariable( global::Symbols3.ConcatFunction).apply(env.lookupVariable( global::Symbols3.HeadKey).apply(env.lookupVariable( global::Symbols3.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable( global::Symbols3.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
    
        /// <summary>
        /// Entry point of the sequence pipeline (closureid 0). It starts with an empty frame and
        /// the whole list as both the position and the segment start.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
//############# BODY OF NAMED-LET #############
          return EvaluateSequenceFrom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
        }
    
        /// <summary>
        /// Sequence scan. Its labels are 0 (tail binding), 1 (rescan) and 2 (result building).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
          Zenletia.Kablok.Runtime.evaluator.environments.Frame rframe = cframe;
          Zenletia.Kablok.Runtime.evaluator.streams.Flowable resv = null;
          Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom tmpatmr = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
          // SegmentKey is bound before any test, so even a match at the very first position gets
          // an empty prefix segment.
          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::Symbols3.SegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)tmpatmr));
          while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              // EvaluateSequenceFirst is this pipeline's element test. A non-empty result ends the
              // loop.
              if ( (resv = EvaluateSequenceFirst(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                 Zenletia.Kablok.Runtime.evaluator.streams.Flowable resx = resv;
                 // Label 1 resumes the scan at exp.cdr with the same iseg and the pre-binding
                 // frame.
                 return resx.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new object[] { exp,iseg,rframe,env,globals })));
          }
          // Moves past the rejected element and widens the prefix segment to match.
          exp =  exp.cdr; tmpatmr.setEnd(exp); continue;}
          // Always theEmptyStream, because exp is nil here.
          return EvaluateSequenceFirst(exp, cframe, env, globals) ;
        }
    
        /// <summary>
        /// Element test of the sequence pipeline. It runs the checked match on exp.car, and each
        /// resulting frame goes to label 0 with exp.cdr as the tail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceFirst(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//############# BODY OF NAMED-LET #############
          if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              // EvaluateCheckedElement is the sequence pipeline's gate. It leads to
              // MatchSequenceKeyword, not to the other pipelines' match methods.
              Zenletia.Kablok.Runtime.evaluator.streams.Flowable resx = EvaluateCheckedElement(exp.car, cframe, env, globals);
              // The state layout { exp.cdr, env, globals } must stay in step with call case 0.
              return resx.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { exp.cdr,env,globals })));
          }else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    
        /// <summary>
        /// Body of label 0. The match frame arrives as cframe, and exp is the list of elements
        /// after the matched one.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//############# CONTINUE COMPILED CODE #############
return ExtendSequenceSegmentFrame((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
        }
    
        /// <summary>
        /// Adds TailSegmentKey for the sequence pipeline and returns the frame. iseg is not read.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendSequenceSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//######################################### BINDING LOGIC #########################################

          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::Symbols3.TailSegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
//############# CONTINUE COMPILED CODE #############
return cframe;
        }
    
        /// <summary>
        /// A null from wfeCheckExpression rejects the element with theEmptyStream. Otherwise the
        /// checked value goes to the keyword match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCheckedElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
return MatchSequenceKeyword((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp, cframe, env, globals);
          }
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
    
        /// <summary>
        /// Sequence version of the marker test. It requires a non-empty list headed by the marker
        /// or by a typed expression around it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
              if(!exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)global::Symbols3.QuoteMarker) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)global::Symbols3.QuoteMarker))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
              // HeadKey is bound before exp moves on, so it holds the marker item while
              // RestSegmentKey starts after it.
              cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::Symbols3.HeadKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
              exp = exp.cdr;
          }else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
//############# BODY OF NAMED-LET #############
          return ExtendSequenceKeywordFrame(exp, exp, cframe, env, globals);
        }
    
        /// <summary>
        /// Binds RestSegmentKey to the items following the head and returns the frame as the
        /// result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendSequenceKeywordFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
//######################################### BINDING LOGIC #########################################

          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::Symbols3.RestSegmentKey, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
//############# CONTINUE COMPILED CODE #############
return cframe;
        }
    
        /// <summary>
        /// Builds the sequence result, using SequenceFunction as the outer function around the
        /// rebuilt list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSequenceResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {

          // Reads SegmentKey, HeadKey, RestSegmentKey and TailSegmentKey, plus ConcatFunction and
          // SequenceFunction, through env. The match frame must be adjoined before this call.
          return env.lookupVariable( global::Symbols3.SequenceFunction).apply(env.lookupVariable( global::Symbols3.SegmentKey).crossAppend(env.lookupVariable( global::Symbols3.ConcatFunction).apply(env.lookupVariable( global::Symbols3.HeadKey).apply(env.lookupVariable( global::Symbols3.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable( global::Symbols3.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
    
  /// <summary>
  /// Runs the continuations this closure creates: label selects the method, state is the array
  /// saved at creation, and arg is what the stream supplies. Labels 0, 3, 6 and 9 take a match
  /// frame as arg and add the tail segment. Labels 1, 4, 7 and 10 ignore arg and rescan from
  /// state[0].cdr. Labels 2, 5, 8 and 11 take the head of arg as a frame, adjoin it to env, and
  /// build the result.
  /// </summary>
  public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
    // A label not listed below falls through the switch, and null is returned.
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
    switch (label) {
// Label 0: state[0] is the list after the matched element, and arg is the match frame.
case 0:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
  result = EvaluateSequenceTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg) ,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1]), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[2]));
break;}
// Label 1: the state array holds exp, iseg, rframe, env and globals in that order. The scan moves
// to exp.cdr here.
case 1:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
  result = EvaluateSequenceFrom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr),(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2]) ,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3]), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[4]));
break;}
// Label 2: the frame is adjoined to the inherited env and stored in the static
// InternalFunction.addjoinresult, which is read back on the next line. state[0] holds globals.
case 2:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
  result = BuildSequenceResult((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[0]));
break;}
// Label 3: the loop pipeline's tail binding for one match frame.
case 3:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
  result = EvaluateLoopTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg) ,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1]), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[2]));
break;}
// Label 4: resumes the loop scan one element past the saved position.
case 4:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
  result = EvaluateLoopFrom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr),(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2]) ,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3]), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[4]));
break;}
// Label 5: adjoins one loop match frame to env and builds its result.
case 5:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
  result = BuildLoopResult((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[0]));
break;}
// Label 6: the branch pipeline's tail binding, with state[0] as the following elements.
case 6:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
  result = EvaluateBranchTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg) ,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1]), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[2]));
break;}
// Label 7: resumes the branch scan from state[0].cdr.
case 7:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
  result = EvaluateBranchFrom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr),(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2]) ,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3]), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[4]));
break;}
// Label 8: builds one branch result from the head of arg after adjoining it.
case 8:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
  result = BuildBranchResult((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[0]));
break;}
// Label 9: the all pipeline's tail binding for the frame passed as arg.
case 9:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
  result = BindAllRest((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg) ,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1]), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[2]));
break;}
// Label 10: resumes the all scan with the saved iseg and rframe.
case 10:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
  result = EvaluateAllFrom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr),(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2]) ,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3]), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[4]));
break;}
// Label 11: adjoins one all-pipeline frame to env and passes the result to BuildAllResult.
case 11:{
//############################ 
//####### CONTINUATION ####### 
//############################ 
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
  result = BuildAllResult((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult), (Zenletia.Kablok.Runtime.evaluator.Globals)(state[0]));
break;}
    }
    return result;
  }

  /// <summary>
  /// closureid selects the pipeline apply runs: 0 sequence, 1 loop, 2 branch, 3 all. It is set only
  /// by the constructor.
  /// </summary>
  private int closureid = 0;
      
  /// <summary>
  /// env is handed to the base ClosureAtom, and later code reads it as the inherited env. globals
  /// is not stored.
  /// </summary>
  public ExpressionStreamClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) { closureid = cid;}

    /// <summary>
    /// args is the list to scan. When exp is TerminatorKey, every match frame is turned into a
    /// result lazily through flatmap with the result-building label. Otherwise only the head frame
    /// of the match stream is used, giving a single result. With no match, TerminatorKey gives
    /// theEmptyStream, a SymbolAtom exp is returned unchanged, and any other exp throws
    /// OutOfTheLanguageException.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // Both stay null if closureid is outside 0 to 3. No case runs, the empty check below is
      // false, and null is returned.
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable resx = null;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable resv = null;
      switch (closureid) {
// closureid 3 runs the all pipeline, whose result labels are 9, 10 and 11.
case 3:
resv = EvaluateAll(args, env,globals);
        if (resv != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
// Non-terminator path: resv.getHead() takes the first match frame, and its result is built at
// once. Terminator path: label 11 builds one result for each frame as the stream is consumed.
if(exp != global::Symbols3.TerminatorKey) resx = BuildAllResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)resv.getHead()),globals);
else resx = resv.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 11, new object[] { globals })));
        } break;
// closureid 2 runs the branch pipeline, built in the same way with label 8 for per-frame results.
case 2:
resv = EvaluateBranch(args, env,globals);
        if (resv != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
if(exp != global::Symbols3.TerminatorKey) resx = BuildBranchResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)resv.getHead()),globals);
else resx = resv.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 8, new object[] { globals })));
        } break;
// closureid 1 runs the loop pipeline, with label 5 for per-frame results.
case 1:
resv = EvaluateLoop(args, env,globals);
        if (resv != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
if(exp != global::Symbols3.TerminatorKey) resx = BuildLoopResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)resv.getHead()),globals);
else resx = resv.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[] { globals })));
        } break;
// closureid 0 runs the sequence pipeline, with label 2 for per-frame results.
case 0:
resv = EvaluateSequence(args, env,globals);
        if (resv != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
if(exp != global::Symbols3.TerminatorKey) resx = BuildSequenceResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)resv.getHead()),globals);
else resx = resv.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] { globals })));
        } break;
  }
        // This check is reached only after the switch, when the scan found no match.
        if (resv == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
          // With TerminatorKey the caller receives an empty stream rather than an error.
          if(exp == global::Symbols3.TerminatorKey) {
            resx = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
          }else {
            // A bare symbol passed as exp is handed back unchanged when nothing matched. Any other
            // exp is rejected with OutOfTheLanguageException carrying exp.
            if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {  
              resx =  exp; 
            }else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
          }
        }
      // resx is one built result, a lazy stream of results, theEmptyStream, the symbol exp, or
      // null for an unknown closureid.
      return resx;
    }
    }
}
