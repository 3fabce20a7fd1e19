/*
 * Matches a list-structured expression against a fixed nested pattern and returns the ways it can
 * match as a lazy stream of binding frames. KStream.theEmptyStream marks failure and makes the
 * segment searches move on, and a frame returned directly is itself the result stream. Control
 * goes down from EvaluateExpression or EvaluateTopLevel through two kinds of step. A functor check
 * strips a compound's head. Then either a segment search tries each split point of a list, or a
 * head step matches the first element and passes each frame, with the tail, to a numbered
 * GenericInternalFunction through flatmap. Each segment search binds one mutable SegmentAtom that
 * grows as the split point advances, and on its first success interleaves the results with a
 * numbered GenericPromise. The Bind...Frame methods and the small binders add one symbol binding
 * to the frame and return that frame.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq {
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.invocations;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.utils;
    public partial class MatchClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Only a SegmentAtom is accepted, and its segment value is matched as a list; any other
        /// expression yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)) { return this.EvaluateCompound(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)exp).segmentValue(), cframe, env, globals); } else {return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }

        /// <summary>
        /// Starts the segment search with the segment start and the current position both at the
        /// head of the list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => this.InterleaveCompound(exp, exp, cframe, env, globals);
        /// <summary>
        /// Binds Symbols.m38282 to a growing prefix of the list and tests each remaining tail with
        /// EvaluateSingleElement2. With (a b c) the prefixes (), (a) and (a b) are tried in turn,
        /// and only the last can succeed, because it leaves the one-element tail (c).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Frame as received, before the prefix binding is added; this is the frame handed to
            // the promise, not the one holding the splice.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame keep = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
            // The SegmentAtom spans from iseg up to exp; both are equal at entry, so the first
            // prefix tried is empty.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom splice = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38282, splice));
            // A reference comparison with Compound.nil ends the walk. Advancing exp and then
            // calling setEnd keeps the splice covering exactly the elements skipped so far. The
            // frame holds this same object, so its binding sees each new end.
            for (;((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);exp = exp.cdr, splice.setEnd(exp)) {
                // At the first tail that yields anything, the search stops and those results are
                // interleaved with promise 33, which carries the current tail, the segment start
                // and the frame from before the binding.
                if(((object)(res = this.EvaluateSingleElement2(exp, cframe, env, globals)) != (object)Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) { return res.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 33, new object[] { exp, iseg, keep, env, globals })); }
            }

            // Reached only when exp is nil, so EvaluateSingleElement2 returns the empty stream
            // here.
            return this.EvaluateSingleElement2(exp, cframe, env, globals);
        }

        /// <summary>
        /// Accepts only a list of exactly one element and checks that element; nil, or a list of
        /// two or more, yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSingleElement2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if(((((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) { return this.EvaluateChecked(exp.car, cframe, env, globals); } else {return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }

        /// <summary>
        /// wfeFunctorCheckExpression against Symbols.m38272 must return non-null; the returned
        /// value is then treated as a Compound, and the elements after its head are bound by
        /// EvaluateRest.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateChecked(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if(((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38272)) != null)) { return this.EvaluateRest(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); } else {return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }

        /// <summary>
        /// Binds Symbols.z138269 to the segment running from exp to the end of the list and returns
        /// the extended frame; the iseg argument of BindRestFrame is not read.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => this.BindRestFrame(exp, exp, cframe, env, globals);
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z138269, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Matching starts from the empty PairFrame.nil, so every binding in a result comes from
        /// this chain.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateTopLevel(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return this.InterleaveTopLevel(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Same prefix search as InterleaveCompound, except that the prefix is bound under
        /// Symbols.m38264, each tail goes to FlatMapSequence, and the promise is numbered 31.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveTopLevel(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame keep = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom splice = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38264, splice));
            for (;((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);exp = exp.cdr, splice.setEnd(exp)) {
                if(((object)(res = this.FlatMapSequence(exp, cframe, env, globals)) != (object)Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) { return res.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 31, new object[] { exp, iseg, keep, env, globals })); }
            }

            // Reached only when exp is nil, so FlatMapSequence returns the empty stream.
            return this.FlatMapSequence(exp, cframe, env, globals);
        }

        /// <summary>
        /// Needs at least one element. The first element is checked by EvaluateFirstChecked, and
        /// each frame it yields is passed through flatmap to internal function 30, together with
        /// the tail, env and globals.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if(((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) { return this.EvaluateFirstChecked(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 30, new object[] { exp.cdr, env, globals })); } else {return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }

        /// <summary>
        /// Binds Symbols.m38346 to the segment from exp to the end of the list and returns that
        /// frame as the result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => this.BindSequenceFrame(exp, exp, cframe, env, globals);
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSequenceFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38346, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Checks the head against Symbols.z138339; on a non-null result, the elements after the
        /// head go to the prefix search in InterleaveRemainder.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFirstChecked(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if(((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z138339)) != null)) { return this.EvaluateRemainder(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); } else {return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }

        /// <summary>
        /// Starts the remainder search with the segment start and the current position both at exp.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => this.InterleaveRemainder(exp, exp, cframe, env, globals);
        /// <summary>
        /// Prefix search that binds Symbols.z137707, matches each tail with EvaluateHead, and
        /// defers further results through promise 29.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame keep = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom splice = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137707, splice));
            for (;((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);exp = exp.cdr, splice.setEnd(exp)) {
                if(((object)(res = this.EvaluateHead(exp, cframe, env, globals)) != (object)Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) { return res.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 29, new object[] { exp, iseg, keep, env, globals })); }
            }

            // exp is nil here, so EvaluateHead returns the empty stream.
            return this.EvaluateHead(exp, cframe, env, globals);
        }

        /// <summary>
        /// Matches the first element with EvaluateFunctorHead2 and feeds each resulting frame, with
        /// the remaining elements, to internal function 28; an empty list yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if(((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) { return this.EvaluateFunctorHead2(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 28, new object[] { exp.cdr, env, globals })); } else {return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }

        /// <summary>
        /// Delegates directly, and the cframe passed in is the base for both outcomes in
        /// EvaluateOrForms.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => this.EvaluateOrForms(exp, cframe, env, globals);
        /// <summary>
        /// Records whether the list holds exactly one element, binding the element under
        /// Symbols.m38484 and a flag under Symbols.z138485. For nil, z138485 becomes FALSE; for
        /// (x), m38484 becomes x and z138485 becomes TRUE; a list of two or more elements produces
        /// nothing.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateOrForms(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // An empty list has nothing to bind under m38484, so only the FALSE flag is added to
            // the unchanged frame.
            if(((object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) == (object)exp)) { return this.EvaluateSingleBinding(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals); } else {
                // BindValue returns a frame, which is compared with the empty stream before it
                // becomes the base for the TRUE case.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = this.BindValue(exp.car, cframe, env, globals);
                // The TRUE list takes exp.cdr as its tail, so EvaluateSingleBinding accepts it
                // only when exp has one element. The FALSE list takes the whole non-nil exp as its
                // tail, so it passes nothing, and it starts from the original cframe, without the
                // m38484 binding.
                if(((object)r != (object)Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {return this.EvaluateSingleBinding(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Kablok.Runtime.evaluator.Globals.TRUE, exp.cdr), (Zenletia.Kablok.Runtime.evaluator.environments.Frame)r, env, globals).interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)this.EvaluateSingleBinding(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals));} else {return this.EvaluateSingleBinding(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);}
            }

        }

        /// <summary>
        /// Adds one binding of Symbols.m38484 to exp and returns the frame itself as the result
        /// stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindValue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38484, exp));
            return cframe;
        }

        /// <summary>
        /// For a one-element list, binds Symbols.z138485 to that element and returns the frame; any
        /// other list gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSingleBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if(((((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z138485, exp.car)); return cframe;} else {return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }

        /// <summary>
        /// Checks the head against Symbols.m38482 and passes the elements after it to
        /// EvaluateFunctorTail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFunctorHead2(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if(((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38482)) != null)) { return this.EvaluateFunctorTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); } else {return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }

        /// <summary>
        /// Checks the first element with EvaluateCheckedHead and sends each frame, with the tail,
        /// to internal function 27; nil yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFunctorTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if(((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) { return this.EvaluateCheckedHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 27, new object[] { exp.cdr, env, globals })); } else {return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }

        /// <summary>
        /// Binds Symbols.z138483 to the segment from exp to the end of the list and returns the
        /// frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBranch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => this.BindBranchFrame(exp, exp, cframe, env, globals);
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBranchFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z138483, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Checks the head against Symbols.m37964; the elements after it enter the prefix search of
        /// InterleaveCheckedTail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCheckedHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if(((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964)) != null)) { return this.EvaluateCheckedTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); } else {return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCheckedTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => this.InterleaveCheckedTail(exp, exp, cframe, env, globals);
        /// <summary>
        /// Prefix search that binds Symbols.z138343, matches tails with FlatMapGroupSequence, and
        /// defers further results through promise 26.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveCheckedTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame keep = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom splice = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z138343, splice));
            for (;((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);exp = exp.cdr, splice.setEnd(exp)) {
                if(((object)(res = this.FlatMapGroupSequence(exp, cframe, env, globals)) != (object)Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) { return res.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 26, new object[] { exp, iseg, keep, env, globals })); }
            }

            // exp is nil here, so FlatMapGroupSequence returns the empty stream.
            return this.FlatMapGroupSequence(exp, cframe, env, globals);
        }

        /// <summary>
        /// Sends the first element to EvaluateGroupHead, then each frame to internal function 25
        /// with the tail; nil yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapGroupSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if(((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) { return this.EvaluateGroupHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 25, new object[] { exp.cdr, env, globals })); } else {return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
        }

        /// <summary>
        /// Binds Symbols.m38344 to the segment from exp to the end of the list and returns the
        /// frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGroup(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => this.BindGroupFrame(exp, exp, cframe, env, globals);
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindGroupFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38344, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Unlike the other head steps, this one does no functor check and no nil test on exp.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGroupHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
            // m38504 is given the current frame, and its stream is the input to the flatmap below.
            res = this.m38504(exp, cframe, env, globals);
            // The continuation gets the same element exp rather than a tail, so internal function
            // 24 works on the expression that m38504 was given.
            return res.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 24, new object[] { exp, env, globals }));
        }

        /// <summary>
        /// Adds one binding of Symbols.z138265 to exp and returns the frame as the result stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpressionFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z138265, exp));
            return cframe;
        }
    }
}
