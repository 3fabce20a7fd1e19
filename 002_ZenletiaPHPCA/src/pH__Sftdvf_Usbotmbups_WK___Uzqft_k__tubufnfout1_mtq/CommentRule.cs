/*
 * Matches five kinds of expression and returns a stream of binding frames, one for each way the
 * input matches, or the empty stream when nothing matches. smatch starts from an empty frame, and
 * MatchAlternatives tries AspxBegin eagerly. It then chains AspxEnd, BeginDecl, Enddecl and
 * JspComment through lazy promises, which call dispatches with labels 4, 3, 2 and 1, and merges
 * the results with interleave. AspxBegin and AspxEnd each accept a single marker argument under
 * functor m12630, and Enddecl accepts one under m12724. BeginDecl and JspComment take a single
 * string under m12724, split it into characters, check a fixed prefix and bind the remaining
 * characters as a segment. Every deferred step packs exp, frame, env and globals into a
 * four-element array, and call unpacks them in that order.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.exceptions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.environments;
using Zenletia.Kablok.Runtime.parser.reader;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.unparser;
using Zenletia.Kablok.Runtime.utils;
using System;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
    [Serializable]
    public class CommentRule : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property
    {
        /// <summary>
        /// Returns AspxBegin's matches first, interleaved with a promise that is only forced when a
        /// consumer reads past them. Forcing it runs call with label 4, which starts the chain
        /// AspxEnd to BeginDecl to Enddecl to JspComment, each link deferred the same way.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b=null;
            b = MatchAspxBegin(exp, cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable d = b;
            CommentRule e=this;
            // Label 4 selects the AspxEnd case in call; the labels here and in call must stay in
            // step or the wrong alternative runs.
            int f = 4;
            // The order exp, frame, env, globals is exactly what call reads back as state[0] to
            // state[3]; the frame stored is the caller's starting frame, so every alternative
            // begins from the same bindings.
            object[] c = new System.Object[]{exp, a, env, globals};
            return d.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)e, f, c)));
        }
        /// <summary>
        /// Thin entry point so that call can reach the JspComment alternative by label 1.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryJspComment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchJspComment(exp, cframe, env, globals);
        }
        /// <summary>
        /// Entry point reached from call's label 2 case.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryEnddecl(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchEnddecl(exp, cframe, env, globals);
        }
        /// <summary>
        /// Entry point reached from call's label 3 case.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryBeginDecl(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchBeginDecl(exp, cframe, env, globals);
        }
        /// <summary>
        /// Entry point reached from call's label 4 case.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryAspxEnd(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchAspxEnd(exp, cframe, env, globals);
        }
        /// <summary>
        /// The functor check's non-null result is assigned back to exp and cast to Compound, so its
        /// cdr is the argument list; a null result, meaning the check against m12724 failed, gives
        /// the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchJspComment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((!((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12724))==null))) {
                return  MatchJspCommentArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Accepts exactly one argument: a list with one element passes, while an empty list or a
        /// list of two or more fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchJspCommentArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                return  MatchJspCommentText(exp.car, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Only a StringAtom argument goes on; any other atom or a compound yields the empty
        /// stream. The string is turned into a list of character atoms so the following steps can
        /// walk it with car and cdr.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchJspCommentText(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)) {
                return  MatchJspCommentChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Requires at least two leading Dollar characters; any string shorter than two characters,
        /// or one whose first or second character differs, fails here.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchJspCommentChars(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.Dollar))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.Dollar))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // The remaining list is passed as both exp and iseg; any further Dollar characters
            // beyond the first two are consumed by MatchDollarRun.
            return  MatchDollarRun(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Greedily consumes a run of zero or more Dollar characters, then hands the first
        /// non-Dollar position to MatchJspTag. With characters Dollar Dollar Dollar Dollar
        /// LetterJ..., the first two are taken by MatchJspCommentChars, this loop takes two more,
        /// and MatchJspTag starts at LetterJ. No shorter run is retried, but since LetterJ is not
        /// Dollar, a shorter run could not match anyway.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchDollarRun(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a=null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame b = cframe;
            while (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // A non-empty result from MatchDollar means the current character is Dollar;
                // otherwise the run has ended and control passes to the tag check.
                if (((a = MatchDollar(exp.car, b, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    // When the step yields exactly one frame, the loop continues with it in place;
                    // only a multi-result stream needs the flatmap path below.
                    exp=exp.cdr;  if (a.isSingletonStream()) b= (Zenletia.Kablok.Runtime.evaluator.environments.Frame)a.getHead(); else { Zenletia.Kablok.Runtime.evaluator.streams.Flowable e = a;
                    CommentRule f=this;
                    int g = 0;
                    // Label 0 in call resumes MatchDollarRun with the already advanced exp, so
                    // each frame from the stream continues scanning from the next character.
                    object[] c = new System.Object[]{exp, iseg, env, globals};
                    // flatmap applies the continuation to every frame in a and concatenates the
                    // results; call receives each frame as its arg.
                    return e.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)f, g, c)));}
                } else {
                    // The first non-Dollar character ends the run; the tag check begins at that
                    // position.
                    return  MatchJspTag(exp, cframe, env, globals);
                }
            }
            // Reached when the string holds only Dollar characters; MatchJspTag then sees nil and
            // returns the empty stream, so such a string never matches.
            return  MatchJspTag(exp, cframe, env, globals);
        }
        /// <summary>
        /// A one-character test: it returns the frame unchanged as a single-result stream when exp
        /// equals SexpLiterals.Dollar, and binds nothing.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchDollar(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((!(exp.equalp(SexpLiterals.Dollar)))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            else {
                return cframe;
            }
        }
        /// <summary>
        /// Requires the four characters LetterJ, LetterS, LetterP and AtSign in that order,
        /// straight after the Dollar run; a list that ends early or has a different character at
        /// any point fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchJspTag(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterJ))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterS))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterP))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.AtSign))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // Whatever follows AtSign, possibly nothing, becomes the captured body.
            return  BindJspCommentBody(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Symbols.z112819 to a SegmentAtom covering the characters from exp up to the end of
        /// the list, marked by the nil passed as the second argument. If AtSign was the last
        /// character, exp is nil and the segment is empty. The frame returned by addBinding is the
        /// single result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindJspCommentBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z112819, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Uses the same functor, m12724, as JspComment and BeginDecl, so only the argument check
        /// tells these three alternatives apart.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEnddecl(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((!((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12724))==null))) {
                return  MatchEnddeclArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEnddeclArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Matches only when the single argument equals SexpLiterals.EnddeclMarker; the frame
            // comes back unchanged, with no new binding.
            if ((((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))&&exp.car.equalp(SexpLiterals.EnddeclMarker))) {
                return cframe;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Another m12724 check; the only difference from JspComment lies in the fixed character
        /// prefix that follows.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBeginDecl(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((!((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12724))==null))) {
                return  MatchBeginDeclArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Same one-argument rule as MatchJspCommentArgs.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBeginDeclArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                return  MatchBeginDeclText(exp.car, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Non-string arguments fail; strings are split into character atoms for the prefix check.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBeginDeclText(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)) {
                return  MatchBeginDeclChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Checks a fixed prefix of fifteen characters: Dollar, Dollar, LetterJ, LetterS, LetterP,
        /// AtSign, LetterB, LetterE, LetterG, LetterI, LetterN, LetterD, LetterE, LetterC, LetterL.
        /// Unlike JspComment, exactly two Dollar characters are allowed here, with no run. A string
        /// that passes here also passes the JspComment path, so the combined stream can yield two
        /// frames, one binding Symbols.m12648 and one binding Symbols.z112819.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBeginDeclChars(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.Dollar))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.Dollar))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterJ))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterS))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterP))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.AtSign))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterB))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterE))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterG))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterI))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterN))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterD))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterE))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterC))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(SexpLiterals.LetterL))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // The characters after the final LetterL, possibly none, become the captured body.
            return  BindBeginDeclBody(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Symbols.m12648 to the segment from exp to the end of the character list and
        /// returns the extended frame as the single result; it works like BindJspCommentBody but
        /// under a different variable.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBeginDeclBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12648, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Checks against functor m12630, shared only with AspxBegin.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAspxEnd(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((!((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12630))==null))) {
                return  MatchAspxEndArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAspxEndArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Succeeds only for exactly one argument equal to SexpLiterals.AspxEndMarker,
            // returning the frame with nothing bound.
            if ((((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))&&exp.car.equalp(SexpLiterals.AspxEndMarker))) {
                return cframe;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// The eager first alternative of MatchAlternatives, using the same functor m12630 as
        /// AspxEnd.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAspxBegin(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((!((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12630))==null))) {
                return  MatchAspxBeginArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAspxBeginArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Succeeds only for exactly one argument equal to SexpLiterals.AspxBeginMarker; a
            // match adds no bindings.
            if ((((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))&&exp.car.equalp(SexpLiterals.AspxBeginMarker))) {
                return cframe;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Callback target for the GenericPromise and GenericInternalFunction objects built in this
        /// class, selected by label. Label 0 comes from flatmap, where arg carries the current
        /// frame. Labels 1 to 4 come from promises and read the frame from state[1]. Each promise
        /// label runs one alternative and, apart from label 1, defers the next alternative behind a
        /// promise with the label one lower.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, System.Object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a=null;
            object[] c;
            // Any label outside 0 to 4 falls through and returns null.
            switch (label) {
            // Resumes the Dollar scan: state[0] is the remaining list, state[1] is iseg, and the
            // frame comes from the stream element in arg.
            case 0: a = MatchDollarRun((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]); break;
                // The last alternative in the chain, so no further promise is attached.
                case 1: a = TryJspComment((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]); break;
                // Runs Enddecl and defers JspComment behind label 1, passing the same four values
                // on so JspComment starts from the original frame.
                case 2: Zenletia.Kablok.Runtime.evaluator.streams.Flowable d = TryEnddecl((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    CommentRule e=this;
                    int f = 1;
                    c=new object[4]; c[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]; c[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]; c[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]; c[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
                    a = d.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)e, f, c)); break;
                // Runs BeginDecl and defers Enddecl behind label 2.
                case 3: Zenletia.Kablok.Runtime.evaluator.streams.Flowable g = TryBeginDecl((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    CommentRule h=this;
                    int i = 2;
                    c=new object[4]; c[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]; c[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]; c[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]; c[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
                    a = g.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)h, i, c)); break;
                // Runs AspxEnd, the first deferred alternative from MatchAlternatives, and defers
                // BeginDecl behind label 3.
                case 4: Zenletia.Kablok.Runtime.evaluator.streams.Flowable j = TryAspxEnd((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    CommentRule k=this;
                    int l = 3;
                    c=new object[4]; c[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]; c[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]; c[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]; c[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
                    a = j.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)k, l, c)); break;
            }
            return a;
        }
        /// <summary>
        /// Keeps env and globals on the inherited fields, sets type to Symbols.m13684 and registers
        /// the instance in env under that same symbol, so building the rule is what makes it
        /// reachable by name.
        /// </summary>
        public CommentRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : base() {
            this.env = e;
            this.globals = g;
            this.type = Symbols.m13684;
            // The rule defines itself inside the environment it was given, so the environment must
            // be ready before construction.
            this.env.defineVariable(Symbols.m13684, this);
        }
        /// <summary>
        /// Entry point for a whole match: the env and globals parameters override the constructor's
        /// fields only for this call, and the result is the lazy, interleaved stream from
        /// MatchAlternatives.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Starting from PairFrame.nil means every frame yielded holds only bindings made by
            // this rule, either Symbols.z112819 or Symbols.m12648, or no bindings for the marker
            // forms.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a=null; Zenletia.Kablok.Runtime.evaluator.environments.Frame b = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            a = MatchAlternatives(exp, b, env, globals);
            return a;
        }
    }
}
