/*
 * Implements four rewrite rules over s-expression argument lists, and the id given to the
 * constructor selects which one runs. Each rule first matches its arguments against a fixed shape,
 * collecting variable bindings in a Frame. It then builds a replacement expression by applying
 * functions looked up in the closure's environment, extended with that frame. Matching is a chain
 * of small methods; each tests one part of the list and returns either a frame or
 * KStream.theEmptyStream for failure. Where a step can succeed in several ways, the rest of the
 * chain is attached through flatmap or a lazy interleave, using GenericInternalFunction or
 * GenericPromise objects. These hold this closure, a numeric label and an object[] of saved
 * arguments, and they come back through call, which casts the slots back in the order they were
 * packed.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{
    /// <summary>
    /// Instance state is only the rule id held in the closureid field further down. All other
    /// matching state travels in frames and in the object[] arrays of deferred steps. Two static
    /// slots are written along the way: InternalFunction.addjoinresult in call and
    /// PhpSymbolTable.m36808 in ExpandPattern.
    /// </summary>
    [System.Serializable] 
    public class PatternMatchClosure:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Entry point of rule 3. It matches args against Section1..., an ErrorForm, a run of
        /// separator items, a second ErrorForm and Section2.... It starts from an empty frame, and
        /// MatchSequenceFrom tries every possible length for the leading Section1 segment. For args
        /// (a b (ErrorForm x) ...), the prefixes (), (a) and (a b) are tried in that order, and
        /// only the last one has an ErrorForm right after it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // PairFrame.nil is the empty frame, so the only bindings a result can carry are the
            // ones the matching chain adds.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return MatchSequenceFrom(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// iseg marks the first cell of the list being split and stays fixed. exp is the current
        /// split point, so Section1 covers the cells from iseg up to exp. The promise created below
        /// calls this method again with exp one cell further on, which is how longer prefixes are
        /// reached.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The frame is kept from before the Section1 binding is added. A resumed search then
            // starts from a frame without this call's binding and builds its own segment object,
            // instead of reusing the one already handed out in returned frames.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame startframe=cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
            // At the start iseg and exp are the same cell, so the segment is empty and Section1 is
            // first tried as ().
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
            // The binding is added once. Later setEnd calls change the same SegmentAtom object in
            // place, so the binding in cframe follows the loop without being added again.
            cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Section1,segment));
            // Each pass tests whether the rest of the list, starting at exp, matches the ErrorForm
            // part of the pattern.
            while(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {if((result=MatchElements(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // A split succeeded. Its frames come first in the result, and the promise appended
                // by interleave continues the search only when a consumer asks for more. The
                // method returns straight away, so the segment captured in these frames is not
                // moved further by this loop.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=result;
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                // This local shadows the closureid field. It is the continuation label that call
                // switches on, not the rule id.
                int closureid=11;
                // The slot order {exp, iseg, startframe, env, globals} must match the casts in
                // case 11 of call. That case passes state[0].cdr, so the retry begins one cell
                // past this split point.
                Zenletia.Kablok.Runtime.utils.GenericPromise promise=new Zenletia.Kablok.Runtime.utils.GenericPromise(closure,closureid,new object[]{exp,iseg,startframe,env,globals});
                return(flowable).interleave(promise);
            }
            // On failure the split point moves one cell right, and the segment end moves with it.
            // When exp reaches the end of the list, MatchElements(nil) returns the empty stream.
            // This means Section1 can never take the whole list, and an ErrorForm must follow it.
            exp=exp.cdr;segment.setEnd(exp);}return MatchElements(exp,cframe,env,globals);
        }
        /// <summary>
        /// Requires the list to start with an ErrorForm form. MatchHead binds that form's argument
        /// list to Errors1. Every frame this yields then continues through label 10 into
        /// MatchPatternSequence on the elements after the form. An empty list fails at once.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=MatchHead(exp.car,cframe,env,globals);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                int closureid=10;
                // Packs {rest of list, env, globals}, which case 10 of call casts back in this
                // order. The frame itself arrives later as call's arg.
                Zenletia.Kablok.Runtime.utils.GenericInternalFunction internalfunction=new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure,closureid,new object[]{exp.cdr,env,globals});
                return(flowable).flatmap(internalfunction);
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Begins the separator run with its start cell and current position being the same list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return MatchPatternSequenceFrom(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// Collects the separator items that follow the first ErrorForm into VoidLines. Each item
        /// must be (SameLineForm) with no arguments or (BlankLinesForm x) with exactly one. The run
        /// is greedy: it takes items while they match and stops at the first one that does not.
        /// That item and the rest go to MatchRemainingItems, and shorter runs are never retried.
        /// For ((SameLineForm) (ErrorForm y) z), VoidLines is ((SameLineForm)), Errors2 is (y) and
        /// Section2 is (z).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternSequenceFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
            // Items are matched against startframe, which moves forward after each single-result
            // match. cframe keeps the VoidLines binding and is the frame handed to
            // MatchRemainingItems.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame startframe=cframe;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
            // Like Section1 above, VoidLines is bound once to a segment whose end setEnd moves in
            // place as items are taken.
            cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.VoidLines,segment));
            // If every remaining item matches, the loop runs off the end. MatchRemainingItems(nil)
            // then fails, so a second ErrorForm is always required.
            while(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {if((result=MatchItem(exp.car,startframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {exp=exp.cdr;
                // A single resulting frame lets the loop continue in place. Otherwise each frame
                // is handed to label 9, which restarts this method at the already advanced exp
                // with that frame. The restarted method builds a fresh VoidLines segment from the
                // same iseg.
                if(result.isSingletonStream())startframe=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(result.getHead());
                else{
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=result;
                    Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                    int closureid=9;
                    // exp has already been moved past the matched item, so case 9 resumes after
                    // it. The slot order {exp, iseg, env, globals} must match the casts in that
                    // case.
                    Zenletia.Kablok.Runtime.utils.GenericInternalFunction internalfunction=new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure,closureid,new object[]{exp,iseg,env,globals});
                    return(flowable).flatmap(internalfunction);
                }
            }
            else return MatchRemainingItems(exp,cframe,env,globals);
            // After a single-result match, the segment end moves past the item just taken so that
            // VoidLines includes it. Reaching this return means the list ran out, which yields the
            // empty stream.
            segment.setEnd(exp);}return MatchRemainingItems(exp,cframe,env,globals);
        }
        /// <summary>
        /// A separator item is whichever of the two alternatives tried by MatchAlternatives fits.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return MatchAlternatives(exp,cframe,env,globals);
        }
        /// <summary>
        /// Requires the next element to be an ErrorForm, whose arguments MatchFunctorTail binds to
        /// Errors2. Each resulting frame then goes through label 8, which binds Section2 to
        /// everything after that form. An empty list fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRemainingItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=MatchFunctorTail(exp.car,cframe,env,globals);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                int closureid=8;
                // Slots {rest, env, globals} are unpacked by case 8 of call, with the frame
                // arriving as arg.
                Zenletia.Kablok.Runtime.utils.GenericInternalFunction internalfunction=new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure,closureid,new object[]{exp.cdr,env,globals});
                return(flowable).flatmap(internalfunction);
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Passes the same list as both start and current position, because Section2 takes the
            // whole remainder.
            return MatchTailBinding(exp,exp,cframe,env,globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // SegmentAtom(exp, nil) spans the entire remaining list. This step always succeeds,
            // even when nothing is left, so Section2 may be ().
            cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Section2,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            // A Frame is returned directly where a Flowable is expected. Callers take getHead() of
            // the result and cast it back to Frame, so a frame here stands as a one-frame result.
            return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // A non-null result from wfeFunctorCheckExpression is treated as a Compound whose cdr
            // is the form's argument list. null means the element is not an ErrorForm form, and
            // the step fails.
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.ErrorForm))!=null)return MatchFunctorTailItems(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTailItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Forwards the ErrorForm's argument list as both start and current position.
            return MatchFunctorTailBinding(exp,exp,cframe,env,globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTailBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Errors2 is bound to all of the ErrorForm's arguments, with nothing further checked.
            // An ErrorForm with no arguments gives an empty segment.
            cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Errors2,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Tries (SameLineForm) first and defers the (BlankLinesForm x) test behind a promise.
        /// interleave can therefore hand out the first alternative's frame before the second is
        /// ever evaluated. Neither alternative adds a binding, so the x inside a BlankLinesForm is
        /// not kept.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame startframe=cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
            result=MatchFunctorPrefix(exp,cframe,env,globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=result;
            Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
            int closureid=7;
            // The promise keeps the frame exactly as it arrived, so the deferred alternative
            // starts from the same bindings as the first. Case 7 of call reads these four slots in
            // this order.
            Zenletia.Kablok.Runtime.utils.GenericPromise promise=new Zenletia.Kablok.Runtime.utils.GenericPromise(closure,closureid,new object[]{exp,startframe,env,globals});
            return(flowable).interleave(promise);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Separate entry for the second alternative, called only from case 7 of call.
            return MatchOptionalItemCheck(exp,cframe,env,globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalItemCheck(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requires a BlankLinesForm form. MatchOptionalEnd then checks its argument count.
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.BlankLinesForm))!=null)return MatchOptionalEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Exactly one argument passes: (x) matches, while () and (x y) fail.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return cframe;
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorPrefix(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requires a SameLineForm form. MatchFunctorPrefixEnd then rejects any arguments.
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.SameLineForm))!=null)return MatchFunctorPrefixEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorPrefixEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Only an empty argument list matches, so (SameLineForm) passes and (SameLineForm x)
            // fails.
            if(exp==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return cframe;
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Same ErrorForm test as MatchFunctorTail, but this is the first ErrorForm of rule 3,
            // so the arguments go to Errors1.
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.ErrorForm))!=null)return MatchHeadItems(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Forwards the argument list as both start and current position.
            return MatchHeadBinding(exp,exp,cframe,env,globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Errors1 is bound to the whole argument list of the first ErrorForm, which may be
            // empty.
            cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Errors1,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Expansion of rule 3, run in an environment that already holds Section1, Errors1,
        /// VoidLines, Errors2 and Section2. crossAppend splices a segment's elements into the
        /// argument list, while crossCons adds a single element. With Section1 (a), Section2 (z)
        /// and a combined form M from BuildJoinFrame, UnitForm is applied to (a M z).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandJoin(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.UnitForm).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Section1).crossAppend(BuildJoinFrame(env,globals).crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Section2).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals);
        }
        /// <summary>
        /// Builds the single form that replaces the two ErrorForms and the separators between them.
        /// Three shapes are tried in a fixed order, each from an empty frame. Only the first frame
        /// of the first shape that matches is used, and no alternatives are enumerated.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildJoinFrame(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Bag is applied to three elements: the Errors1, VoidLines and Errors2 values. Because
            // they are added with crossCons, each stays a single element, which the matchers below
            // expect to be segment atoms. getHead keeps only the first result.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp r=env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Bag).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Errors1).crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.VoidLines).crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Errors2).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // First shape: Errors1 is non-empty and split into FirstErrors1 plus its last element
            // LastError1, and VoidLines is exactly one (SameLineForm). Errors2 is non-empty and
            // split into FirstError2 plus RestErrors2. For Errors1 (p q), VoidLines
            // ((SameLineForm)) and Errors2 (r s), the result is ErrorForm(p, StringAppend(q, r),
            // s).
            if((flowable=MatchBindingRest(r,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(flowable.getHead()));
                // env is rebound to an environment extended with the frame just matched. The
                // lookups for FirstErrors1, LastError1, FirstError2 and RestErrors2 then resolve
                // to the new bindings.
                return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.ErrorForm).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.FirstErrors1).crossAppend(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.StringAppend).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.LastError1).crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.FirstError2).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.RestErrors2).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals);
            }
            else if((flowable=MatchSingleBinding(r,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(flowable.getHead()));
                // Second shape: the Bag's first element is rebound to Errors1. The second must
                // pass the BlankLinesForm check with one argument, which is bound to N. The third
                // is bound to Errors2. The result is ErrorForm(Errors1..., the list from
                // ReturnNEmptyStrings(N) spliced in, Errors2...).
                return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.ErrorForm).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Errors1).crossAppend(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.ReturnNEmptyStrings).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.N).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossAppend(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Errors2).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals);
            }
            else{
                // Fallback when neither shape matches: an empty frame is adjoined, so only the
                // outer bindings are visible. PairFrame.nil is assigned as a Flowable and its head
                // is used as the frame.
                flowable=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(flowable.getHead()));
                // Joins the two argument lists and drops the separators: Errors1 (p) and Errors2
                // (r) give ErrorForm(p, r).
                return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.ErrorForm).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Errors1).crossAppend(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Errors2).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
            }
        }
        /// <summary>
        /// Second shape of BuildJoinFrame. It requires a Bag form with exactly three arguments,
        /// which are checked by MatchBindingList and its label 6 continuation.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Bag))!=null)return MatchBindingList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The first argument is bound to Errors1 as a single value, without being split. A Bag
            // with no arguments fails here.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Errors1,(exp.car)));
                exp=exp.cdr;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // The second argument must pass MatchBindingItem. Each resulting frame then goes to
            // label 6, which requires exactly one argument to remain.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=MatchBindingItem(exp.car,cframe,env,globals);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                int closureid=6;
                Zenletia.Kablok.Runtime.utils.GenericInternalFunction internalfunction=new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure,closureid,new object[]{exp.cdr,env,globals});
                return(flowable).flatmap(internalfunction);
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Exactly one element may remain, and it becomes Errors2. One extra or one missing
        /// argument makes the whole second shape fail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleBindingTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Errors2,(exp.car)));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Requires a BlankLinesForm form, whose argument count MatchBindingSingle checks.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.BlankLinesForm))!=null)return MatchBindingSingle(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Exactly one argument is accepted and bound to N, so (BlankLinesForm k) gives N = k.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.N,(exp.car)));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// First shape of BuildJoinFrame. The Bag's three arguments are checked one after another
        /// by MatchSegmentAtomElement, then MatchListTail through label 5, then MatchSingleTail
        /// through label 4.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingRest(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Bag))!=null)return MatchBindingRestItems(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingRestItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The first argument must be a segment that splits into leading items and one last
            // item. An empty Bag fails.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=MatchSegmentAtomElement(exp.car,cframe,env,globals);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                int closureid=5;
                Zenletia.Kablok.Runtime.utils.GenericInternalFunction internalfunction=new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure,closureid,new object[]{exp.cdr,env,globals});
                return(flowable).flatmap(internalfunction);
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The second argument must be a segment holding exactly one (SameLineForm). Every
            // frame continues through label 4 to the third argument.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=MatchSegmentAtom(exp.car,cframe,env,globals);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                int closureid=4;
                Zenletia.Kablok.Runtime.utils.GenericInternalFunction internalfunction=new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure,closureid,new object[]{exp.cdr,env,globals});
                return(flowable).flatmap(internalfunction);
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Exactly one element must remain, so a Bag with a fourth argument fails.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return MatchSegment(exp.car,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Only a SegmentAtom is accepted, and its segmentValue list is what gets split. Any
            // other kind of element fails.
            if((exp)is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)return MatchSegmentItems(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp)).segmentValue(),cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The first element becomes FirstError2, and the rest, possibly empty, becomes
            // RestErrors2. (r s t) gives FirstError2 r and RestErrors2 (s t). An empty segment
            // fails.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.FirstError2,(exp.car)));
                exp=exp.cdr;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return MatchSegmentBinding(exp,exp,cframe,env,globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // RestErrors2 spans everything after the first element, through to the end of the
            // list.
            cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.RestErrors2,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requires a SegmentAtom whose value holds exactly one element.
            if((exp)is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)return MatchSegmentSingle(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp)).segmentValue(),cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The single element must then pass the SameLineForm check with no arguments. A
            // segment of two separators fails the first shape.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return MatchSegmentElement(exp.car,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Same test as MatchFunctorPrefix, applied to the element taken out of the segment.
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.SameLineForm))!=null)return MatchSegmentEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if(exp==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return cframe;
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentAtomElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requires a SegmentAtom and splits its value through MatchSegmentLoop.
            if((exp)is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)return MatchSegmentValue(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp)).segmentValue(),cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentValue(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return MatchSegmentLoop(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// Same split search as MatchSequenceFrom, but the tail test accepts only a single
        /// remaining element. The only split that works puts everything but the last item in
        /// FirstErrors1. For (p q), the first try leaves two elements and fails. The second try
        /// binds FirstErrors1 (p) and LastError1 q. When resumed, the promise tries nil and fails.
        /// An empty segment never enters the loop and fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Saved before the FirstErrors1 binding so that the resumed search in case 3 starts
            // without it.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame startframe=cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
            cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.FirstErrors1,segment));
            while(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {if((result=MatchSegmentLast(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=result;
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                int closureid=3;
                // Case 3 of call reads {exp, iseg, startframe, env, globals} in this order and
                // restarts at state[0].cdr.
                Zenletia.Kablok.Runtime.utils.GenericPromise promise=new Zenletia.Kablok.Runtime.utils.GenericPromise(closure,closureid,new object[]{exp,iseg,startframe,env,globals});
                return(flowable).interleave(promise);
            }
            // As in MatchSequenceFrom, the segment end moves in place. Running off the end tests
            // nil, which fails.
            exp=exp.cdr;segment.setEnd(exp);}return MatchSegmentLast(exp,cframe,env,globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentLast(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Succeeds only on a list of exactly one element, which becomes LastError1.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.LastError1,(exp.car)));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Test of rule 2: args must be exactly one element that is equalp to
        /// PhpSymbolTable.z135085. Nothing is bound, so the result is the fresh empty frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.z135085))return cframe;
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyPlaceholder(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Expansion of rule 2: the Segment function is applied to an empty argument list.
            return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
        }
        /// <summary>
        /// Test of rule 1: exactly one argument of any kind is accepted and bound to N. (7) gives N
        /// = 7, while () and (7 8) fail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.N,(exp.car)));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Builds Segment(m36360, ReturnNEmptyStrings(N minus One)...). The subtraction is
        /// done by the MinusSymbol function looked up in env, so its result type depends on that
        /// function. The list returned by ReturnNEmptyStrings is spliced, not nested.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandLiteralTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Segment).apply(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.m36360.crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.ReturnNEmptyStrings).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.MinusSymbol).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.N).crossCons(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.One.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
        }
        /// <summary>
        /// Test of rule 0. args must have the shape (Type (CallForm (DotForm LeftSide z136805)
        /// (ParamForm Param1 (CallForm (IdForm z136807) (ParamForm))))). Type, LeftSide and Param1
        /// are bound, and the other parts must match exactly. The first argument is bound to Type
        /// before anything else is checked. If a later step fails, that frame is dropped along with
        /// the rest.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Type,(exp.car)));
                exp=exp.cdr;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // Exactly one more argument must follow Type, and it must be a CallForm form.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return MatchPairTail(exp.car,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requires a CallForm form. Its first argument goes to the DotForm test, and the rest
            // is left for label 1.
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.CallForm))!=null)return MatchPairItems(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Each frame from the DotForm test continues through label 1, which requires exactly
            // one further CallForm argument.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=MatchPairSymbol(exp.car,cframe,env,globals);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                int closureid=1;
                Zenletia.Kablok.Runtime.utils.GenericInternalFunction internalfunction=new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure,closureid,new object[]{exp.cdr,env,globals});
                return(flowable).flatmap(internalfunction);
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Exactly one argument may follow the DotForm, and it must be a ParamForm.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return MatchPairTailExpr(exp.car,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairTailExpr(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requires a ParamForm form, whose arguments MatchPairRest then checks.
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.ParamForm))!=null)return MatchPairRest(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The first ParamForm argument is bound to Param1 without further checks. An empty
            // ParamForm fails.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Param1,(exp.car)));
                exp=exp.cdr;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // Exactly one more argument must follow Param1, and it must be the inner CallForm.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return MatchPairRestTail(exp.car,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairRestTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requires the inner CallForm, whose arguments MatchPairRestItems then checks.
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.CallForm))!=null)return MatchPairRestItems(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairRestItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The first argument must be the IdForm literal. Every frame continues through label
            // 0, which requires exactly one empty ParamForm after it.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=MatchPairHead(exp.car,cframe,env,globals);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                int closureid=0;
                Zenletia.Kablok.Runtime.utils.GenericInternalFunction internalfunction=new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure,closureid,new object[]{exp.cdr,env,globals});
                return(flowable).flatmap(internalfunction);
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairSingleHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Exactly one argument may follow the IdForm, and it must be a ParamForm.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return MatchPairSingleHeadCheck(exp.car,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairSingleHeadCheck(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requires a ParamForm form. MatchPairEnd then insists that it has no arguments.
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.ParamForm))!=null)return MatchPairEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Only (ParamForm) with no arguments passes. This empty slot is what ExpandPattern
            // fills with Type.
            if(exp==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return cframe;
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requires an IdForm form, whose sole argument MatchPairHeadLiteral checks.
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.IdForm))!=null)return MatchPairHeadLiteral(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairHeadLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The IdForm must have exactly one argument, equalp to PhpSymbolTable.z136807. Nothing
            // is bound.
            if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.z136807))return cframe;
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairSymbol(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requires a DotForm form, whose arguments MatchPairSymbolRest checks.
            if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.DotForm))!=null)return MatchPairSymbolRest(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairSymbolRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The length check guarantees two cells, so exp.cdr.car below is always present.
            if(exp.Length()==2)
            {cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.LeftSide,(exp.car)));
                exp=exp.cdr;
                if(!exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.z136805))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else{exp=exp.cdr;
                    return cframe;
                }
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Expansion of rule 0. It rebuilds the matched call with Type put into the empty inner
        /// ParamForm, and wraps the whole call in CastForm with Type. The result is CastForm(Type,
        /// CallForm(DotForm(LeftSide, z136805), ParamForm(Param1, CallForm(IdForm(z136807),
        /// ParamForm(Type))))).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable castFormFn=env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.CastForm);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable typeValue=env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Type);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable callFormFn=env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.CallForm);
            // The DotForm is rebuilt from the bound LeftSide and the same literal that the match
            // required.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable dotCall=env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.DotForm).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.LeftSide).crossCons(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.z136805.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable paramFormFn=env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.ParamForm);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable param1Value=env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Param1);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable innerCallFn=env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.CallForm);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable idFormFn=env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.IdForm);
            // The one-element list (z136807) is built on the first call and stored in the static
            // PhpSymbolTable.m36808. Later calls reuse that same list object.
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound idArgs;if(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.m36808!=null)idArgs=Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.m36808;
            else{
                idArgs=new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.z136807,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.m36808=idArgs;
            }
            // Evaluated inside out: ParamForm(Type), then the inner CallForm around IdForm, then
            // the outer ParamForm, CallForm and CastForm. Each crossCons onto Compound.nil turns
            // one value into a one-element argument list.
            return castFormFn.apply(typeValue.crossCons(callFormFn.apply(dotCall.crossCons(paramFormFn.apply(param1Value.crossCons(innerCallFn.apply(idFormFn.apply(idArgs,null,globals).crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.ParamForm).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.Type).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
        }
        /// <summary>
        /// Continuation dispatcher for the GenericInternalFunction and GenericPromise objects built
        /// above, with label being the id packed at creation. For flatmap continuations, arg is the
        /// frame produced by the previous step. Promise labels 3, 7 and 11 ignore arg and read
        /// everything from state. The casts must match the order in which each caller packed its
        /// object[].
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label,object[] state,Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
            // A label not listed leaves result null, which is returned as is.
            switch(label)
            {
            case 0:
                result=MatchPairSingleHead((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[2]));
                break;
            case 1:
                result=MatchPairSingle((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[2]));
                break;
            case 2:
                // Labels 2 and 12 run for each frame of a rule match when apply was called with
                // CallXOperator. env here is not a parameter, so it is the closure's own
                // environment. That environment is extended with the frame, written to the static
                // InternalFunction.addjoinresult and then passed on. state[0] holds globals.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead()));
                result=ExpandPattern(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)(state[0]));
                break;
            case 3:
                // Resumes the segment split one cell past the saved split point, from the frame
                // saved before FirstErrors1 was bound.
                result=MatchSegmentLoop(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2]),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[4]));
                break;
            case 4:
                result=MatchSingleTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[2]));
                break;
            case 5:
                result=MatchListTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[2]));
                break;
            case 6:
                result=MatchSingleBindingTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[2]));
                break;
            case 7:
                // Deferred second alternative. It uses the frame saved when the promise was
                // created, not arg.
                result=MatchOptionalItem((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]));
                break;
            case 8:
                result=MatchTailPattern((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[2]));
                break;
            case 9:
                result=MatchPatternSequenceFrom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]));
                break;
            case 10:
                result=MatchPatternSequence((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[2]));
                break;
            case 11:
                // Resumes the Section1 search one cell further on, from the frame saved without
                // the earlier Section1 binding.
                result=MatchSequenceFrom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2]),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[4]));
                break;
            case 12:
                // Same as label 2, but rule 3's expansion is applied to each frame from
                // MatchSequence.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead()));
                result=ExpandJoin(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)(state[0]));
                break;
            }
            return result;
        }
        /// <summary>
        /// Rule selector fixed by the constructor. apply handles the values 0 to 3. Locals of the
        /// same name inside the matching methods shadow it and hold continuation labels instead.
        /// </summary>
        int closureid=0;
        /// <summary>
        /// cid picks the rule, and env is passed to the base ClosureAtom constructor.
        /// </summary>
        public PatternMatchClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
            :base(env)
        {
            closureid=cid;
        }
        /// <summary>
        /// Applies the selected rule to args. When exp is CallXOperator, the result is a lazy
        /// stream with one expansion per matching frame, and a failed match gives the empty stream.
        /// For any other exp, only the first match is expanded. If nothing matches, a SymbolAtom
        /// exp is returned unchanged and anything else raises OutOfTheLanguageException.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable checkresult=null;
            switch(closureid)
            {
            case 3:
                checkresult=MatchSequence(args,env,globals);
                // Outside CallXOperator, only the first frame from MatchSequence is used. Under
                // CallXOperator, label 12 expands every frame, so each valid split of args gives
                // its own result in stream order.
                if(checkresult!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)if(exp!=Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.CallXOperator)result=ExpandJoin(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(checkresult.getHead())),globals);
                else{
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=checkresult;
                    Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                    int callid=12;
                    Zenletia.Kablok.Runtime.utils.GenericInternalFunction internalfunction=new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure,callid,new object[]{globals});
                    result=(flowable).flatmap(internalfunction);
                }
                break;
            case 2:
                // The rule 2 test yields at most one frame, so both cases of exp take the same
                // path here.
                checkresult=MatchEmptyLiteral(args,env,globals);
                if(checkresult!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)result=MatchEmptyPlaceholder(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(checkresult.getHead())),globals);
                break;
            case 1:
                // The rule 1 test also yields at most one frame, expanded through
                // ExpandLiteralTemplate with N bound.
                checkresult=MatchSingleLiteral(args,env,globals);
                if(checkresult!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)result=ExpandLiteralTemplate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(checkresult.getHead())),globals);
                break;
            case 0:
                // Rule 0 follows the same pattern as rule 3: under CallXOperator, label 2 expands
                // each frame, and otherwise the first frame is expanded directly.
                checkresult=MatchPairLiteral(args,env,globals);
                if(checkresult!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)if(exp!=Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.CallXOperator)result=ExpandPattern(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(checkresult.getHead())),globals);
                else{
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable=checkresult;
                    Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PatternMatchClosure closure=this;
                    int callid=2;
                    Zenletia.Kablok.Runtime.utils.GenericInternalFunction internalfunction=new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure,callid,new object[]{globals});
                    result=(flowable).flatmap(internalfunction);
                }
                break;}
            // Runs only after a failed match. An unlisted rule id leaves checkresult null, which
            // skips this fallback, so apply returns null.
            if(checkresult==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)if(exp==Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.CommonSymbols.CallXOperator)result=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else if((exp)is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)result=exp;
            else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
    }
}
