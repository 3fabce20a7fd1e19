/*
 * Matches nested s-expressions against one fixed shape and builds a rewritten expression from the
 * names bound along the way. Each matcher takes a frame of bindings and returns a Flowable of
 * result frames: KStream.theEmptyStream means no match, and a frame returned directly counts as
 * one match. Matching goes from a DimListMarker list to one ConstDeclMarker item inside it, and
 * then to that item's RenamesToMarker elements and a closing three-item group. On the way it
 * records segment bindings such as PrevDim, IsRenames and SAtom, while EPair items bind VAtom and
 * TAtom. BuildPatternExpansion reads those names from the environment to put the expression back
 * together.
 */
namespace PHPTyper {
    public partial class ClosureMatchAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Binds Rest to the open-ended segment from exp to the end of the list, so Rest covers
        /// every remaining element; the extended frame is returned as the single result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindWholeSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Rest, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        /// <summary>
        /// Succeeds only when exp is a compound headed by DimListMarker; otherwise the functor
        /// check returns null and the result is the empty stream. The cdr, the arguments without
        /// the head, is searched for the ConstDeclMarker item.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable checkedExp=null;
            return (((checkedExp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DimListMarker))!=null)?MatchSequenceFromBody((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)checkedExp).cdr, cframe, env, globals):Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
        }
        /// <summary>
        /// Starts the search with an empty prefix, since start and end of the segment are the same
        /// list cell.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceFromBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchSegmentAlternatives(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Tries each element position in turn as the ConstDeclMarker item, with PrevDim bound to
        /// the elements before it. For (p q c r) where only c matches, PrevDim covers nothing, then
        /// (p), then (p q) when MatchFirstThenRest succeeds on (c r).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Kept without the PrevDim binding and handed to the deferred search below.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame origFrame=cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
            // The segment atom is shared with the binding and mutated through setEnd, so the frame
            // sees the prefix grow without being rebuilt.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.PrevDim, segment));
            while((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                if((result=MatchFirstThenRest(exp, cframe, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
                    // Returns at the first success, interleaved with a promise that carries the
                    // current position, iseg and the original frame, so further positions are
                    // searched only when the stream is read on.
                    return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, (int)8, exp, iseg, origFrame, env, globals));
                }
                exp=exp.cdr;
                // Moving the end past the element just skipped folds that element into the PrevDim
                // prefix.
                segment.setEnd(exp);
            }
            // Reached once exp is nil; MatchFirstThenRest returns the empty stream for nil, so an
            // exhausted list yields no match.
            return MatchFirstThenRest(exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstThenRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Matches the head of exp as a ConstDeclMarker item and, for each frame that produces,
            // runs the internal continuation built with the tail exp.cdr; flatmap merges all
            // resulting streams. An empty list fails directly.
            return ((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)?MatchSegmentFunctor(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, (int)7, exp.cdr, env, globals)):Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Passes exp as both position and segment start, so the RestDim segment begins at exp.
            return BindSegmentToRest(exp, exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentToRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds RestDim to everything from exp to the end of the list, the segment
            // BuildPatternExpansion splices in after the ConstDeclMarker item.
            return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.RestDim, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable checkedExp=null;
            // Accepts only a compound headed by ConstDeclMarker and hands its argument list to the
            // element matcher.
            return (((checkedExp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ConstDeclMarker))!=null)?MatchSegmentBody((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)checkedExp).cdr, cframe, env, globals):Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Starts with an empty IsRenames segment at the head of the argument list.
            return MatchSegmentElements(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Greedily takes leading RenamesToMarker elements into the IsRenames segment, then
        /// requires the remainder to be the three-item group. For (r1 r2 t s l) with r1 and r2
        /// matching, IsRenames covers (r1 r2) and MatchThreePartPattern gets (t s l). The first
        /// element that fails ends the segment; shorter prefixes are not retried.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
            // Element matches are threaded through current, which starts as the incoming frame,
            // without the IsRenames binding that is added to cframe next.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame current=cframe;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.IsRenames, segment));
            while((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                if((result=MatchElement(exp.car, current, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
                    exp=exp.cdr;
                    // A single result frame is adopted and the loop continues in place, so no
                    // stream is built per element.
                    if(result.isSingletonStream()){
                        current=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead();
                    }else{
                        // Several result frames fork the search: each continues through the
                        // internal continuation with the remaining list and the segment start, all
                        // returned as one flattened stream.
                        return result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, (int)6, exp, iseg, env, globals));
                    }
                }else{
                    // The first non-matching element ends the segment; what is left, starting at
                    // that element, must form the three-item group.
                    return MatchThreePartPattern(exp, cframe, env, globals);
                }
                // Moves the segment end past the element just consumed.
                segment.setEnd(exp);
            }
            // Every element matched, so exp is nil here; MatchThreePartPattern then fails because
            // an empty list has length zero, not three.
            return MatchThreePartPattern(exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Each element must be a RenamesToMarker compound; see MatchSexpFunctor.
            return MatchSexpFunctor(exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThreePartPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Needs exactly three items in order: a TType value bound to OrigType, a TString
            // equalp to the value already bound to VAtom, and a TLang value bound to Value. Any
            // other length, or an item of the wrong type, gives the empty stream.
            if((exp.Length()==3)){
                if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TyperSymbols.TType, exp.car, env, globals)){
                    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.OrigType, exp.car));
                }else{
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp=exp.cdr;
                if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TyperSymbols.TString, exp.car, env, globals)){
                    // Compares against the first value of the VAtom binding in the incoming frame,
                    // so VAtom is expected to be bound already, as BindTwoParts and
                    // BindTwoPartTemplate do; the string item adds no binding of its own.
                    if(!cframe.getBinding(TyperSymbols.VAtom).firstValue().equalp(exp.car)){
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                }else{
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp=exp.cdr;
                if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TyperSymbols.TLang, exp.car, env, globals)){
                    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Value, exp.car));
                }else{
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp=exp.cdr;
                // Returns the frame carrying OrigType and Value as the single match.
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSexpFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable checkedExp=null;
            // Accepts only a compound headed by RenamesToMarker and matches its argument list
            // against the SAtom segment.
            return (((checkedExp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.RenamesToMarker))!=null)?MatchWithCurrentSegment((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)checkedExp).cdr, cframe, env, globals):Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWithCurrentSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The first RenamesToMarker element binds SAtom; every later one matched in a frame
            // that already holds SAtom must repeat that segment exactly.
            if((cframe.getValue(TyperSymbols.SAtom)!=null)){
                return MatchBoundSegment(exp, cframe, env, globals);
            }
            return MatchSegmentRest(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds SAtom to a segment of the argument list starting at iseg. MatchEmptyEnd succeeds
        /// only at nil, so each attempt inside the loop fails and the segment grows one element per
        /// pass; for (x y) the loop ends with SAtom covering (x y) and MatchEmptyEnd(nil) returning
        /// the frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame origFrame=cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.SAtom, segment));
            while((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                if((result=MatchEmptyEnd(exp, cframe, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
                    // Pairs a success with a promise over the same position, iseg and the frame
                    // without SAtom, to be read later.
                    return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, (int)5, exp, iseg, origFrame, env, globals));
                }
                exp=exp.cdr;
                segment.setEnd(exp);
            }
            return MatchEmptyEnd(exp, cframe, env, globals);
        }
        /// <summary>
        /// Requires the argument list to equal the bound SAtom segment element by element, using eq
        /// on each pair, and to end exactly where the segment does. With SAtom bound to (x y), the
        /// arguments (x y) match; (x) fails when exp reaches nil first, and (x y z) fails in
        /// MatchEndOfList2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBoundSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound segEnd=null;
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound segStart=null;
            {
                Zenletia.Kablok.Runtime.parser.sexpressions.Sexp bound=cframe.getBinding(TyperSymbols.SAtom).firstValue();
                if((bound is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)){
                    Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segAtom=(( Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)bound);
                    segEnd=segAtom.getEnd();
                    segStart=segAtom.getStart();
                }else{
                    // A SAtom binding that is not a segment atom raises an evaluation error
                    // instead of giving a failed match.
                    throw new System.Exception("Matcher evaluation error #2923: Invalid binding of segment");
                }
            }
            // The loop stops at the segment's end cell, compared by reference, so an end of nil
            // walks the segment to the end of its list.
            while((segStart!=segEnd)) {
                if((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
                    if(!exp.car.eq(segStart.car)){
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                }else{
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                segStart=segStart.cdr;
                exp=exp.cdr;
            }
            return MatchEndOfList2(exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndOfList2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Succeeds with the frame unchanged only when the whole list has been consumed.
            return ((exp==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)?cframe:Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Same rule as MatchEndOfList2: nil gives the frame, anything else gives no match.
            return ((exp==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)?cframe:Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTwoPartPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable checkedExp=null;
            // Accepts only a compound headed by EPair and binds its two arguments.
            return (((checkedExp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair))!=null)?BindTwoParts((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)checkedExp).cdr, cframe, env, globals):Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoParts(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Needs exactly two arguments: the first is bound to VAtom and the second to TAtom,
            // and any other count gives the empty stream. MatchThreePartPattern compares against
            // this VAtom, and BuildPatternExpansion passes this TAtom to GetAstType.
            if((exp.Length()==2)){
                cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.VAtom, exp.car));
                exp=exp.cdr;
                cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.TAtom, exp.car));
                exp=exp.cdr;
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildPatternExpansion(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Rebuilds the matched shape from environment variables as FAtom applied to (Name,
            // ClassMarker(Prev..., DimListMarker(PrevDim..., ConstDeclMarker(IsRenames...,
            // GetAstType(TAtom), VAtom, Value), RestDim...), Rest...)). Here a trailing ... marks
            // a segment spliced in with crossAppend, and every other item is added with crossCons.
            // OrigType is not read, so GetAstType applied to TAtom takes the first place in the
            // three-item group, and the string item becomes the VAtom it was checked equal to.
            return env.lookupVariable(TyperSymbols.FAtom).apply(env.lookupVariable(TyperSymbols.Name).crossCons(env.lookupVariable(TyperSymbols.ClassMarker).apply(env.lookupVariable(TyperSymbols.Prev).crossAppend(env.lookupVariable(TyperSymbols.DimListMarker).apply(env.lookupVariable(TyperSymbols.PrevDim).crossAppend(env.lookupVariable(TyperSymbols.ConstDeclMarker).apply(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(env.lookupVariable(TyperSymbols.Value).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).crossCons(env.lookupVariable(TyperSymbols.RestDim).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(env.lookupVariable(TyperSymbols.Rest).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyFrame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Starts from the empty frame PairFrame.nil and matches the first list item as an
            // EPair pair. For each resulting frame it runs the internal continuation with the
            // remaining items; an empty list gives no match.
            return ((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)?MatchFunctorItem(exp.car, emptyFrame, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, (int)3, exp.cdr, env, globals)):Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Applies only to a list of exactly one item. It matches that item through
            // MatchSchArgs with a PatternMatcher for env, then flatmaps each result through a
            // matcher function tagged Srch over the same item. Empty or longer lists give the
            // empty stream.
            if((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
                return new Zenletia.Kablok.Runtime.matcher.MatchSchArgs().apply(new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList(new ClosureMatchAtom.PatternMatcher(env), null), exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.matcher.SchMatcherInternalFunction(TyperSymbols.Srch, new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList(new ClosureMatchAtom.PatternMatcher(env), null), exp.car, env));
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable checkedExp=null;
            // Same EPair check as MatchTwoPartPattern, used by MatchListItems to match one item of
            // a list.
            return (((checkedExp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair))!=null)?BindTwoPartTemplate((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)checkedExp).cdr, cframe, env, globals):Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoPartTemplate(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Same rule as BindTwoParts: exactly two arguments, bound to VAtom and then TAtom.
            if((exp.Length()==2)){
                cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.VAtom, exp.car));
                exp=exp.cdr;
                cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.TAtom, exp.car));
                exp=exp.cdr;
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
    }
}
