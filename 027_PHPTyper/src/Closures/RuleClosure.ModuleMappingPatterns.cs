/*
 * Matches nested s-expression patterns headed by the Epair functor, and one headed by
 * TypeDefinition, against input terms. Each match extends a binding frame one variable at a time
 * and returns either that frame as a single answer or the shared empty stream. Each matcher checks
 * one functor or argument shape and hands what is left to the next, so a term like an Epair whose
 * second argument is another Epair wrapping a segment is consumed from the outside in. Segment
 * matching walks every position of a list, binding the prefix and trying the element there, and
 * defers the remaining positions behind a promise interleaved into the result stream. Two checks
 * apply predicates looked up in the environment and chain their answers through conditional
 * stages. Failure at any step returns KStream.theEmptyStream, which callers recognise by reference
 * comparison.
 */
using System;

namespace PHPTyper.Closures
{
    public partial class RuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Accepts only terms whose functor is Epair, since wfeFunctorCheckExpression yields null
        /// otherwise. exp is reassigned to the checked term so that its cdr, the argument list, can
        /// be passed to MatchModulePairArgs.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchModulePair(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TyperSymbols.Epair)) != null) return MatchModulePairArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Expects exactly two arguments: the first is bound to ModName and the second must match
        /// MatchMappingPair. For args (a b), ModName becomes a and b is matched. For (a) or (a b
        /// c), the length test after the binding fails and the empty stream is returned, as it is
        /// for an empty list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchModulePairArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ModName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                    exp = exp.cdr; }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchMappingPair(exp.car, cframe, env, globals);
            // Reached when nothing, or more than one argument, remains after ModName. The frame
            // holding the ModName binding is not returned in this case.
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Second layer of the module pattern: the argument must again be an Epair term, and its
        /// argument list goes to MatchMappingPairArgs.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchMappingPair(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TyperSymbols.Epair)) != null) return MatchMappingPairArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Same two-argument shape as MatchModulePairArgs. It binds Mapeo to the first argument and
        /// passes the second, which has to be a segment, to MatchMappingSegment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchMappingPairArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Mapeo, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                    exp = exp.cdr; }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchMappingSegment(exp.car, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Only a SegmentAtom is accepted here, so a plain compound or symbol in this position
        /// fails. The list it holds, taken from segmentValue, is scanned for a matching element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchMappingSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) return MatchSegmentStart(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) (object) exp).segmentValue(), cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Starts the scan with the segment start and the current position both at the head of the
        /// list, so the first prefix bound to S00 is empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return ScanSegment(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Tries each position of the list in turn as the matching element, with S00 bound to the
        /// prefix that runs from iseg up to the current position. At the first position whose
        /// element yields answers, those answers are returned interleaved with a deferred promise,
        /// so the later positions are not tried in this call.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ScanSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {            Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = cframe;
            // aframe, set just above, is the frame from before S00 is added. It is the frame
            // handed to the deferred promise, not the one holding S00.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retVal = null;
            // lseg starts as the empty segment from iseg to exp, and the loop moves its end
            // forward. With list (p q r), if p fails, S00 covers (p) while q is tried, and (p q)
            // while r is tried.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom lseg = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            // The loop update advances exp and then moves lseg's end to it, so the S00 binding,
            // which holds this same lseg object, reflects the current prefix during the scan. A
            // match is recognised by comparing the result with the shared empty stream by
            // reference.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.S00, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) lseg)); for (; (object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, lseg.setEnd(exp)) { if ((object) (retVal = MatchSegmentElement(exp, cframe, env, globals)) != (object) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) { Zenletia.Kablok.Runtime.evaluator.streams.Flowable recvar16536959 = retVal;
                    RuleClosure finalThis = this;
                    // The promise captures this closure, the fixed code 18, the matched position,
                    // the segment start, the pre-S00 frame and the environment. interleave
                    // receives it as a Forzable, so its answers come from forcing it rather than
                    // being computed here.
                    int finalCont = 18;
                    // After the loop exp is nil, so this call takes the nil branch of
                    // MatchSegmentElement and yields the empty stream. An empty segment, or one
                    // where no element matches, therefore gives no answers.
                    return recvar16536959.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise(finalThis, finalCont, new object [] {exp, iseg, aframe, env, globals})); } } return MatchSegmentElement(exp, cframe, env, globals);
        }
        /// <summary>
        /// Matches the element at the head of exp with MatchNameTypePair. For each frame that
        /// produces, it applies the captured function with the rest of the list after that element.
        /// A nil position has no element and yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { Zenletia.Kablok.Runtime.evaluator.streams.Flowable recvar16546959 = MatchNameTypePair(exp.car, cframe, env, globals);
                    RuleClosure finalThis = this;
                    int finalCont = 17;
                    // exp.cdr is captured rather than exp, so the function works from the elements
                    // after the matched one. This closure and code 17 are passed along with it.
                    return recvar16546959.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(finalThis, finalCont, new object [] {exp.cdr, env, globals})); }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Binds S01 to all of exp, as a segment ending at nil, and returns that frame. No branch
        /// here fails; an empty list simply gives an empty segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return BindRestSegmentFrom(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Returning the assignment returns the frame with S01 added. That frame serves as a
        /// one-answer result because Frame is usable as a Flowable.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestSegmentFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.S01, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
        /// <summary>
        /// Element level inside the mapping segment: each element must be an Epair term, and its
        /// arguments are bound by BindNameTypePair.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNameTypePair(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TyperSymbols.Epair)) != null) return BindNameTypePair(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Requires exactly two arguments, binding the first to ModNameDef and the second to
        /// TypeWord. With args (n t) the returned frame holds both bindings, while (n) or (n t u)
        /// give the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindNameTypePair(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if (exp.Length() == 2)
            {                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ModNameDef, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                // exp has advanced one cell, so car here is the second argument.
                exp = exp.cdr; cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.TypeWord, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                exp = exp.cdr; return cframe; }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Sets UsertypeMember to TRUE in the environment and forces that call with
        /// forceAllSolutions before the comparison is built. It then applies the IsEqual procedure
        /// to a two-element list of the ModName and Project values, built by crossCons onto nil.
        /// Every answer then passes through two ifinternalfunction stages in turn, each built with
        /// this closure as the Ifable and its own pair of codes.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckUsertypeProject(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { env.setVariable(TyperSymbols.UsertypeMember, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.Globals.TRUE).forceAllSolutions(); return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.ModName).crossCons(env.lookupVariable(TyperSymbols.Project).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction(626, 625,(Zenletia.Kablok.Runtime.utils.Ifable)  this, env, globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction(628, 627, (Zenletia.Kablok.Runtime.utils.Ifable) this, env, globals)); }
        /// <summary>
        /// Type-definition pattern: an Epair whose first argument binds ModName and whose second is
        /// an Epair that binds Mapeo and wraps a term headed by TypeDefinition.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeDefinitionPair(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TyperSymbols.Epair)) != null) return MatchTypeDefinitionPairArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Same exactly-two-argument rule as MatchModulePairArgs. ModName is bound before the
        /// length is checked, but that frame is returned only when the second argument leads to a
        /// match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeDefinitionPairArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ModName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                    exp = exp.cdr; }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchTypeDefinitionMapping(exp.car, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// The inner argument must itself be an Epair term, and its argument list goes to
        /// MatchTypeDefinitionMappingArgs.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeDefinitionMapping(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TyperSymbols.Epair)) != null) return MatchTypeDefinitionMappingArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Binds Mapeo to the first argument and requires exactly one more, which must be a
        /// TypeDefinition term. So (m d) proceeds with d, while (m) and (m d e) fail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeDefinitionMappingArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Mapeo, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                    exp = exp.cdr; }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchTypeDefinition(exp.car, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Checks for the TypeDefinition functor rather than Epair. All of its arguments, however
        /// many there are, are passed on to be bound as fields.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeDefinition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TyperSymbols.TypeDefinition)) != null) return BindFields(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFields(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return BindFieldsFrom(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Binds Utfields to a segment spanning every argument from exp to nil. Like
        /// BindRestSegmentFrom it has no failing branch, so a TypeDefinition with no arguments
        /// yields an empty Utfields segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFieldsFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Utfields, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
        /// <summary>
        /// Tries MatchFirstPair on exp now and puts the other alternative behind a promise,
        /// interleaving the two result streams.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = cframe;
            // aframe equals the incoming frame, since cframe is never rebound in this method. The
            // promise receives it together with exp, so the deferred branch starts from the same
            // term and bindings as the first.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retVal = null; retVal = MatchFirstPair(exp, cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable recvar16666959 = retVal;
            RuleClosure finalThis = this;
            int finalCont = 16;
            // Unlike ScanSegment, the promise is attached even when MatchFirstPair yields nothing,
            // so an empty first result still leaves the deferred branch in the stream.
            return recvar16666959.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise(finalThis, finalCont, new object [] {exp, aframe, env, globals})); }
        /// <summary>
        /// Matches exp with MatchInternalPair and passes each resulting frame to the function built
        /// with code 15. Besides the frame, that function receives only env and globals.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEnumCandidate(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.evaluator.streams.Flowable recvar16676959 = MatchInternalPair(exp, cframe, env, globals);
                RuleClosure finalThis = this;
                int finalCont = 15;
                return recvar16676959.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(finalThis, finalCont, new object [] {env, globals})); }
        /// <summary>
        /// Applies the IsAEnum procedure to a one-element list holding the TypeWord value, then
        /// sends each answer through one ifinternalfunction stage built with this closure and a
        /// pair of codes. TypeWord is read from env here, not from a match frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckEnumType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.lookupVariable(TyperSymbols.IsAEnum).apply(env.lookupVariable(TyperSymbols.TypeWord).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction(624, 623, (Zenletia.Kablok.Runtime.utils.Ifable)  this, env, globals)); }
        /// <summary>
        /// Delegates directly to MatchInternalPairHead. The full pattern is an Epair binding
        /// ModNameInt, wrapping an Epair binding Mapeo, wrapping a segment that holds exactly one
        /// two-argument Epair.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInternalPair(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return MatchInternalPairHead(exp, cframe, env, globals); }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInternalPairHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TyperSymbols.Epair)) != null) return MatchInternalPairArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Same two-argument rule as before, but the first argument binds ModNameInt instead of
        /// ModName. Only a single remaining argument is passed on to MatchInternalMapping.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInternalPairArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ModNameInt, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                    exp = exp.cdr; }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchInternalMapping(exp.car, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// The second layer again requires the Epair functor, and its argument list goes to
        /// MatchInternalMappingArgs.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInternalMapping(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TyperSymbols.Epair)) != null) return MatchInternalMappingArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Binds Mapeo and requires exactly one further argument, which MatchInternalSegment
        /// expects to be a segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInternalMappingArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Mapeo, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                    exp = exp.cdr; }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchInternalSegment(exp.car, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Like MatchMappingSegment it accepts only a SegmentAtom, but the list goes to
        /// MatchSingleElement instead of a scan, so no prefix or rest is bound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInternalSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) return MatchSingleElement(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) (object) exp).segmentValue(), cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Accepts a list of exactly one element: (e) goes on to match e, while an empty list or (e
        /// f) gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchSingleNameTypePair(exp.car, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// The single element must be an Epair term, whose arguments go to BindSingleNameTypePair.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleNameTypePair(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TyperSymbols.Epair)) != null) return BindSingleNameTypePair(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Binds the same way as BindNameTypePair: exactly two arguments, the first to ModNameDef
        /// and the second to TypeWord, returning the frame as a single answer.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleNameTypePair(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if (exp.Length() == 2)
            {                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ModNameDef, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                exp = exp.cdr; cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.TypeWord, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                exp = exp.cdr; return cframe; }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        /// <summary>
        /// Checks for the Epair functor and hands the argument list to BindFirstArgument. Any other
        /// term gives the empty stream, which leaves MatchAlternatives with only its deferred
        /// branch.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstPair(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TyperSymbols.Epair)) != null) return BindFirstArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
    }
}
