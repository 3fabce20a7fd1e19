/*
 * Searches an argument list for elements that are forms headed by PatternSymbols.PatternHeadSymbol
 * and rebuilds the list around each hit, in four parallel families picked by closureid (3, 2, 1,
 * 0) that differ only in the pattern function they finally apply. For each hit a frame is built
 * that binds the elements before it (SegmentKey), its head (HeadKey), its own arguments
 * (RestSegmentKey) and the elements after it (TailSegmentKey). apply starts a search and hands
 * either the first frame or, when exp is TerminatorKey, every frame to the family's Apply method.
 * Lazy steps are GenericPromise and GenericInternalFunction objects that carry a label and a state
 * array back into call, which dispatches on that label.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using atoms = Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using compounds = Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using environments = Zenletia.Kablok.Runtime.evaluator.environments;
using utils = Zenletia.Kablok.Runtime.utils;
using streams = Zenletia.Kablok.Runtime.evaluator.streams;
using exceptions = Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    /// <summary>
    /// A closure atom whose closureid, set at construction, selects one search family; the
    /// inherited env is what apply and labels 2, 5, 8 and 11 adjoin match frames to.
    /// </summary>
    [System.SerializableAttribute()]
    public class SearchClosure : atoms.ClosureAtom {
        #region Methods
        /// <summary>
        /// Entry point of the segment family (closureid 3): the walk starts from an empty frame
        /// with the cursor and the list start both at the first element of exp.
        /// </summary>
        public streams.Flowable StartSegmentSearch(compounds.Compound exp, environments.Environment env, Globals globals) {
            environments.Frame cframe = environments.PairFrame.nil;
            return InterleaveSegmentSearch(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Walks exp from its current position, with iseg fixed as the start of the list. The first
        /// position whose element gives a non-empty chain result is returned, interleaved with a
        /// promise that resumes the walk one element later, so all matches come out lazily.
        /// Example: for (a F b) where only F is a headed form, a fails, F gives a frame with
        /// SegmentKey (a) and TailSegmentKey (b), and the promise (label 10) restarts at (b) with
        /// prefix (a F).
        /// </summary>
        public streams.Flowable InterleaveSegmentSearch(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            // Frame from before SegmentKey is added; the resume promise receives this one so a
            // restarted walk binds a fresh segment atom instead of stacking a second SegmentKey.
            environments.Frame _icframe = cframe;
            streams.Flowable result = null;
            // Segment from iseg up to the current position, that is the elements already passed;
            // it is empty on the first call because exp and iseg are the same list.
            atoms.SegmentAtom elements = new atoms.SegmentAtom(iseg, exp);
            // The binding is added once and shares the atom, so its end follows the loop without
            // rebinding.
            cframe = cframe.addBinding(new environments.Binding(PatternSymbols.SegmentKey, elements));
            // The increment moves exp first and then calls setEnd with the new exp, so the bound
            // segment always ends just before the element being tested. After a hit the method
            // returns, so the atom handed out with that result is not moved again.
            for (; exp != compounds.Compound.nil; exp = exp.cdr, elements.setEnd(exp))
                if ((result = this.ChainSearchStreams(exp, cframe, env, globals)) != streams.KStream.theEmptyStream)
                    return result.interleave(new utils.GenericPromise(this, 10, new Object[] {exp, iseg, _icframe, env, globals}));
            // Reached only when the loop runs out; exp is nil here, so this yields the empty
            // stream.
            return this.ChainSearchStreams(exp, cframe, env, globals);
        }

        /// <summary>
        /// Tests the first element of exp with SearchSexp and, for each frame that produces, runs
        /// label 9 with exp.cdr to add the elements that follow; an empty list yields the empty
        /// stream.
        /// </summary>
        public streams.Flowable ChainSearchStreams(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            if (exp != compounds.Compound.nil)
                return this.SearchSexp(exp.car, cframe, env, globals).flatmap(new utils.GenericInternalFunction(this, 9, new Object[] {exp.cdr, env, globals}));
            else return streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Target of label 9: here exp is the list after the matched element, not the whole list.
        /// </summary>
        public streams.Flowable BindSegmentFrame(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            return this.BindRemainingSegment(exp, exp, cframe, env, globals);
        }

        public streams.Flowable BindRemainingSegment(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            // Binds TailSegmentKey to the segment from exp to nil, the whole remaining list, and
            // returns the extended frame as the Flowable; after a hit on a in (a b c) it covers (b
            // c).
            return cframe = cframe.addBinding(new environments.Binding(PatternSymbols.TailSegmentKey, new atoms.SegmentAtom(exp, compounds.Compound.nil)));
        }

        public streams.Flowable SearchSexp(Sexp exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            // A null result from wfeCheckExpression means no match; a non-null result must be a
            // Compound or the cast throws.
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return this.SearchHeadedForm((compounds.Compound) exp, cframe, env, globals);
            else return streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Matches a form whose first element equals PatternHeadSymbol, either directly or as the
        /// inner expression of a typed expression; the empty list and any other head give the empty
        /// stream.
        /// </summary>
        public streams.Flowable SearchHeadedForm(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            if (exp != compounds.Compound.nil) {
                if (!exp.car.equalp(PatternSymbols.PatternHeadSymbol))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.PatternHeadSymbol)) {
                        return streams.KStream.theEmptyStream;
                    }
                // HeadKey keeps exp.car as found, typed wrapper included; the Apply methods later
                // call this bound value through apply.
                cframe = cframe.addBinding(new environments.Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            } else
                return streams.KStream.theEmptyStream;
            // exp now holds only the form's arguments, which become RestSegmentKey.
            return this.BindTailSegment(exp, exp, cframe, env, globals);
        }

        public streams.Flowable BindTailSegment(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            // Binds RestSegmentKey to the whole argument list of the matched form and returns that
            // frame as the search result.
            return cframe = cframe.addBinding(new environments.Binding(PatternSymbols.RestSegmentKey, new atoms.SegmentAtom(exp, compounds.Compound.nil)));
        }

        /// <summary>
        /// Needs env to hold all four segment and head keys plus the three function symbols used
        /// here.
        /// </summary>
        public streams.Flowable ApplySearchPattern(environments.Environment env, Globals globals) {
            // The value under HeadKey is applied to the rest segment appended to nil; that result,
            // crossCons'd onto nil, goes to the ConcatFunction value; its result is crossCons'd
            // onto the tail segment, the prefix segment is crossAppended in front, and the whole
            // is passed to the SearchPatternFunction value with a null second argument.
            return env.lookupVariable(PatternSymbols.SearchPatternFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(compounds.Compound.nil), null, globals).crossCons(compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(compounds.Compound.nil))), null, globals);
        }

        /// <summary>
        /// Entry point of the sequence family (closureid 2); it mirrors the segment family step for
        /// step, using labels 6, 7 and 8 and SearchSequenceFunction.
        /// </summary>
        public streams.Flowable StartSearchSequence(compounds.Compound exp, environments.Environment env, Globals globals) {
            environments.Frame cframe = environments.PairFrame.nil;
            return this.InterleaveSearchSequence(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Same walk as InterleaveSegmentSearch; its resume promise uses label 7 and gets the frame
        /// saved before SegmentKey.
        /// </summary>
        public streams.Flowable InterleaveSearchSequence(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            environments.Frame _icframe = cframe;
            streams.Flowable result = null;
            atoms.SegmentAtom elements = new atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new environments.Binding(PatternSymbols.SegmentKey, elements));
            for (; exp != compounds.Compound.nil; exp = exp.cdr, elements.setEnd(exp))
                if ((result = this.ChainSearchResults(exp, cframe, env, globals)) != streams.KStream.theEmptyStream)
                    return result.interleave(new utils.GenericPromise(this, 7, new Object[] {exp, iseg, _icframe, env, globals}));
            return this.ChainSearchResults(exp, cframe, env, globals);
        }

        /// <summary>
        /// Chains SearchExpression on the current element; label 6 then adds TailSegmentKey from
        /// exp.cdr.
        /// </summary>
        public streams.Flowable ChainSearchResults(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            if (exp != compounds.Compound.nil)
                return this.SearchExpression(exp.car, cframe, env, globals).flatmap(new utils.GenericInternalFunction(this, 6, new Object[] {exp.cdr, env, globals}));
            else return streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Target of label 6; exp is the list after the matched element.
        /// </summary>
        public streams.Flowable BindSearchFrame(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            return this.BindSearchSegment(exp, exp, cframe, env, globals);
        }

        public streams.Flowable BindSearchSegment(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            return cframe = cframe.addBinding(new environments.Binding(PatternSymbols.TailSegmentKey, new atoms.SegmentAtom(exp, compounds.Compound.nil)));
        }

        /// <summary>
        /// Same check-then-cast rule as SearchSexp.
        /// </summary>
        public streams.Flowable SearchExpression(Sexp exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return this.SearchHeadedSegment((compounds.Compound) exp, cframe, env, globals);
            else return streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Head test and HeadKey binding match SearchHeadedForm; BindSearchTail then binds the
        /// form's arguments.
        /// </summary>
        public streams.Flowable SearchHeadedSegment(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            if (exp != compounds.Compound.nil) {
                if (!exp.car.equalp(PatternSymbols.PatternHeadSymbol))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.PatternHeadSymbol)) {
                        return streams.KStream.theEmptyStream;
                    }
                cframe = cframe.addBinding(new environments.Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            } else
                return streams.KStream.theEmptyStream;
            return this.BindSearchTail(exp, exp, cframe, env, globals);
        }

        public streams.Flowable BindSearchTail(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            return cframe = cframe.addBinding(new environments.Binding(PatternSymbols.RestSegmentKey, new atoms.SegmentAtom(exp, compounds.Compound.nil)));
        }

        /// <summary>
        /// Same rebuild as ApplySearchPattern, but the rebuilt list goes to the
        /// SearchSequenceFunction value.
        /// </summary>
        public streams.Flowable ApplySearchSequence(environments.Environment env, Globals globals) {
            return env.lookupVariable(PatternSymbols.SearchSequenceFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(compounds.Compound.nil), null, globals).crossCons(compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(compounds.Compound.nil))), null, globals);
        }

        /// <summary>
        /// Entry point of the tail family (closureid 1), which uses labels 3, 4 and 5 and
        /// TailPatternFunction.
        /// </summary>
        public streams.Flowable StartTailSearch(compounds.Compound exp, environments.Environment env, Globals globals) {
            environments.Frame cframe = environments.PairFrame.nil;
            return this.InterleaveTailSearch(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Resume promise label 4 restarts one element after the hit with the frame saved before
        /// SegmentKey.
        /// </summary>
        public streams.Flowable InterleaveTailSearch(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            environments.Frame _icframe = cframe;
            streams.Flowable result = null;
            atoms.SegmentAtom elements = new atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new environments.Binding(PatternSymbols.SegmentKey, elements));
            for (; exp != compounds.Compound.nil; exp = exp.cdr, elements.setEnd(exp))
                if ((result = this.ChainTailResults(exp, cframe, env, globals)) != streams.KStream.theEmptyStream)
                    return result.interleave(new utils.GenericPromise(this, 4, new Object[] {exp, iseg, _icframe, env, globals}));
            return this.ChainTailResults(exp, cframe, env, globals);
        }

        /// <summary>
        /// Label 3 receives each frame from SearchTailExpression together with exp.cdr.
        /// </summary>
        public streams.Flowable ChainTailResults(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            if (exp != compounds.Compound.nil)
                return this.SearchTailExpression(exp.car, cframe, env, globals).flatmap(new utils.GenericInternalFunction(this, 3, new Object[] {exp.cdr, env, globals}));
            else return streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Target of label 3: binds TailSegmentKey to the elements after the matched one.
        /// </summary>
        public streams.Flowable BindTailFrame(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            return this.BindTailSegmentFrame(exp, exp, cframe, env, globals);
        }

        public streams.Flowable BindTailSegmentFrame(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            return cframe = cframe.addBinding(new environments.Binding(PatternSymbols.TailSegmentKey, new atoms.SegmentAtom(exp, compounds.Compound.nil)));
        }

        public streams.Flowable SearchTailExpression(Sexp exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return this.SearchTailHeadedForm((compounds.Compound) exp, cframe, env, globals);
            else return streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Head test as in SearchHeadedForm; the arguments are bound by BindTailRest.
        /// </summary>
        public streams.Flowable SearchTailHeadedForm(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            if (exp != compounds.Compound.nil) {
                if (!exp.car.equalp(PatternSymbols.PatternHeadSymbol))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.PatternHeadSymbol)) {
                        return streams.KStream.theEmptyStream;
                    }
                cframe = cframe.addBinding(new environments.Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            } else
                return streams.KStream.theEmptyStream;
            return this.BindTailRest(exp, exp, cframe, env, globals);
        }

        public streams.Flowable BindTailRest(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            return cframe = cframe.addBinding(new environments.Binding(PatternSymbols.RestSegmentKey, new atoms.SegmentAtom(exp, compounds.Compound.nil)));
        }

        /// <summary>
        /// Same rebuild as ApplySearchPattern, fed to the TailPatternFunction value.
        /// </summary>
        public streams.Flowable ApplyTailPattern(environments.Environment env, Globals globals) {
            return env.lookupVariable(PatternSymbols.TailPatternFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(compounds.Compound.nil), null, globals).crossCons(compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(compounds.Compound.nil))), null, globals);
        }

        /// <summary>
        /// Entry point of the join family (closureid 0), which uses labels 0, 1 and 2 and
        /// JoinPatternFunction.
        /// </summary>
        public streams.Flowable StartJoinSearch(compounds.Compound exp, environments.Environment env, Globals globals) {
            environments.Frame cframe = environments.PairFrame.nil;
            return this.InterleaveJoinSearch(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Resume promise label 1 restarts one element after the hit with the frame saved before
        /// SegmentKey.
        /// </summary>
        public streams.Flowable InterleaveJoinSearch(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            environments.Frame _icframe = cframe;
            streams.Flowable result = null;
            atoms.SegmentAtom elements = new atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new environments.Binding(PatternSymbols.SegmentKey, elements));
            for (; exp != compounds.Compound.nil; exp = exp.cdr, elements.setEnd(exp))
                if ((result = this.ChainJoinResults(exp, cframe, env, globals)) != streams.KStream.theEmptyStream)
                    return result.interleave(new utils.GenericPromise(this, 1, new Object[] {exp, iseg, _icframe, env, globals}));
            return this.ChainJoinResults(exp, cframe, env, globals);
        }

        /// <summary>
        /// Label 0 receives each frame from SearchJoinExpression together with exp.cdr.
        /// </summary>
        public streams.Flowable ChainJoinResults(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            if (exp != compounds.Compound.nil)
                return this.SearchJoinExpression(exp.car, cframe, env, globals).flatmap(new utils.GenericInternalFunction(this, 0, new Object[] {exp.cdr, env, globals}));
            else return streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Target of label 0: binds TailSegmentKey to the elements after the matched one.
        /// </summary>
        public streams.Flowable BindJoinFrame(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            return this.BindJoinSegment(exp, exp, cframe, env, globals);
        }

        public streams.Flowable BindJoinSegment(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            return cframe = cframe.addBinding(new environments.Binding(PatternSymbols.TailSegmentKey, new atoms.SegmentAtom(exp, compounds.Compound.nil)));
        }

        public streams.Flowable SearchJoinExpression(Sexp exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return this.SearchJoinHeadedForm((compounds.Compound) exp, cframe, env, globals);
            else return streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Head test as in SearchHeadedForm; the arguments are bound by BindJoinTail.
        /// </summary>
        public streams.Flowable SearchJoinHeadedForm(compounds.Compound exp, environments.Frame cframe, environments.Environment env, Globals globals) {
            if (exp != compounds.Compound.nil) {
                if (!exp.car.equalp(PatternSymbols.PatternHeadSymbol))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.PatternHeadSymbol)) {
                        return streams.KStream.theEmptyStream;
                    }
                cframe = cframe.addBinding(new environments.Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            } else
                return streams.KStream.theEmptyStream;
            return this.BindJoinTail(exp, exp, cframe, env, globals);
        }

        public streams.Flowable BindJoinTail(compounds.Compound exp, compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) {
            return cframe = cframe.addBinding(new environments.Binding(PatternSymbols.RestSegmentKey, new atoms.SegmentAtom(exp, compounds.Compound.nil)));
        }

        /// <summary>
        /// Same rebuild as ApplySearchPattern, fed to the JoinPatternFunction value.
        /// </summary>
        public streams.Flowable ApplyJoinPattern(environments.Environment env, Globals globals) {
            return env.lookupVariable(PatternSymbols.JoinPatternFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(compounds.Compound.nil), null, globals).crossCons(compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(compounds.Compound.nil))), null, globals);
        }
        #endregion
        /// <summary>
        /// Read only by apply's switch; it is assigned solely in the constructor.
        /// </summary>
        int closureid = 0;
        /// <summary>
        /// cid picks the family in apply; env goes to the base closure and globals is not stored.
        /// </summary>
        public SearchClosure(int cid, environments.Environment env, Globals globals) : base(env) {
            this.closureid = cid;
        }

        /// <summary>
        /// args is the list searched and exp acts as a mode flag: TerminatorKey asks for every
        /// match, anything else for the first only. With no match, TerminatorKey gives the empty
        /// stream, a symbol exp is returned unchanged and any other exp raises
        /// OutOfTheLanguageException.
        /// </summary>
        public override streams.Flowable apply(compounds.Compound args, streams.Flowable exp, Globals globals) {
            streams.Flowable result = null;
            streams.Flowable initialenv = null;
            switch (this.closureid) {
            // Segment family; its all-matches path goes through label 11.
            case 3:
                initialenv = this.StartSegmentSearch(args, env, globals);
                // First-match mode forces only the first frame of the lazy stream and adjoins it
                // to env; later matches are not forced here.
                if (initialenv != streams.KStream.theEmptyStream)
                    if (exp != PatternSymbols.TerminatorKey)
                        result = this.ApplySearchPattern(env.adjoin((environments.Frame) initialenv.getHead()), globals);
                    else
                        result = initialenv.flatmap(new utils.GenericInternalFunction(this, 11, new Object[] {globals}));
                break;
            // Sequence family; its all-matches path goes through label 8.
            case 2:
                initialenv = this.StartSearchSequence(args, env, globals);
                if (initialenv != streams.KStream.theEmptyStream)
                    if (exp != PatternSymbols.TerminatorKey)
                        result = this.ApplySearchSequence(env.adjoin((environments.Frame) initialenv.getHead()), globals);
                    else
                        result = initialenv.flatmap(new utils.GenericInternalFunction(this, 8, new Object[] {globals}));
                break;
            // Tail family; its all-matches path goes through label 5.
            case 1:
                initialenv = this.StartTailSearch(args, env, globals);
                if (initialenv != streams.KStream.theEmptyStream)
                    if (exp != PatternSymbols.TerminatorKey)
                        result = this.ApplyTailPattern(env.adjoin((environments.Frame) initialenv.getHead()), globals);
                    else
                        result = initialenv.flatmap(new utils.GenericInternalFunction(this, 5, new Object[] {globals}));
                break;
            // Join family; its all-matches path goes through label 2.
            case 0:
                initialenv = this.StartJoinSearch(args, env, globals);
                if (initialenv != streams.KStream.theEmptyStream)
                    if (exp != PatternSymbols.TerminatorKey)
                        result = this.ApplyJoinPattern(env.adjoin((environments.Frame) initialenv.getHead()), globals);
                    else
                        result = initialenv.flatmap(new utils.GenericInternalFunction(this, 2, new Object[] {globals}));
                break;
            }
            // Fallback applies only when the search gave the empty stream, that is no element
            // matched at all.
            if (initialenv == streams.KStream.theEmptyStream)
                if (exp == PatternSymbols.TerminatorKey)
                    result = streams.KStream.theEmptyStream;
                else
                    if (exp is atoms.SymbolAtom)
                        result = exp;
                    else
                        throw new exceptions.OutOfTheLanguageException(exp);
            return result;
        }

        /// <summary>
        /// Labels 0, 3, 6 and 9 are flatmap steps with state {rest of list, env, globals} and a
        /// match frame as arg; 1, 4, 7 and 10 are promises with state {hit position, list start,
        /// frame before SegmentKey, env, globals}; 2, 5, 8 and 11 handle TerminatorKey mode. The
        /// numbers must match those given to GenericPromise and GenericInternalFunction above.
        /// </summary>
        public override streams.Flowable call(int label, Object[] state, Sexp arg) {
            streams.Flowable result = null;
            switch (label) {
            case 0:
                result = this.BindJoinFrame((compounds.Compound) state[0], (environments.Frame) arg, (environments.Environment) state[1], (Globals) state[2]);
                break;
            case 1:
                // Resumes at state[0].cdr, the element after the hit, so that hit is not reported
                // twice.
                result = this.InterleaveJoinSearch(((compounds.Compound) state[0]).cdr, (compounds.Compound) state[1], (environments.Frame) state[2], (environments.Environment) state[3], (Globals) state[4]);
                break;
            case 2:
                // The frame is taken from the head of arg; the adjoined environment is stored in
                // the static InternalFunction.addjoinresult first, so that field holds the most
                // recent one across all instances.
                streams.InternalFunction.addjoinresult = env.adjoin((environments.Frame) arg.getHead());
                result = this.ApplyJoinPattern(streams.InternalFunction.addjoinresult, (Globals) state[0]);
                break;
            case 3:
                result = this.BindTailFrame((compounds.Compound) state[0], (environments.Frame) arg, (environments.Environment) state[1], (Globals) state[2]);
                break;
            case 4:
                // Tail-family resume, same rule as label 1.
                result = this.InterleaveTailSearch(((compounds.Compound) state[0]).cdr, (compounds.Compound) state[1], (environments.Frame) state[2], (environments.Environment) state[3], (Globals) state[4]);
                break;
            case 5:
                // Tail-family counterpart of label 2.
                streams.InternalFunction.addjoinresult = env.adjoin((environments.Frame) arg.getHead());
                result = this.ApplyTailPattern(streams.InternalFunction.addjoinresult, (Globals) state[0]);
                break;
            case 6:
                result = this.BindSearchFrame((compounds.Compound) state[0], (environments.Frame) arg, (environments.Environment) state[1], (Globals) state[2]);
                break;
            case 7:
                // Sequence-family resume, same rule as label 1.
                result = this.InterleaveSearchSequence(((compounds.Compound) state[0]).cdr, (compounds.Compound) state[1], (environments.Frame) state[2], (environments.Environment) state[3], (Globals) state[4]);
                break;
            case 8:
                // Sequence-family counterpart of label 2.
                streams.InternalFunction.addjoinresult = env.adjoin((environments.Frame) arg.getHead());
                result = this.ApplySearchSequence(streams.InternalFunction.addjoinresult, (Globals) state[0]);
                break;
            case 9:
                result = this.BindSegmentFrame((compounds.Compound) state[0], (environments.Frame) arg, (environments.Environment) state[1], (Globals) state[2]);
                break;
            case 10:
                // Segment-family resume, same rule as label 1.
                result = this.InterleaveSegmentSearch(((compounds.Compound) state[0]).cdr, (compounds.Compound) state[1], (environments.Frame) state[2], (environments.Environment) state[3], (Globals) state[4]);
                break;
            case 11:
                // Segment-family counterpart of label 2.
                streams.InternalFunction.addjoinresult = env.adjoin((environments.Frame) arg.getHead());
                result = this.ApplySearchPattern(streams.InternalFunction.addjoinresult, (Globals) state[0]);
                break;
            }
            return result;
        }
    }
}
