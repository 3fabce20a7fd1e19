/*
 * Implements a closure whose behaviour is chosen by an integer id: id 0 hands back its single
 * argument, id 1 rebuilds a single string argument around its double-quote characters, and id 2
 * matches one marker argument and runs the environment's Value through three conversion functions.
 * Each matcher returns either a Frame of bindings or KStream.theEmptyStream. apply adjoins the
 * first frame, or every frame when the operator is CallXOperator, to the closure's environment and
 * then runs the matching builder. Deferred work comes back through call: label 0 resumes the
 * string split and label 1 builds one result per frame.
 */
namespace Zenletia.PHPCA.Closures5 {
    /// <summary>
    /// Instances keep the environment given to the base ClosureAtom and an id that picks one of
    /// three match-and-build pairs in apply; the globals passed to the constructor are not stored.
    /// </summary>
    [System.Serializable]
    public class QuasiquoteClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Matcher for id 2; binds nothing, so success is signalled by returning the empty
        /// PairFrame rather than theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchUnquote(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Accepts only a one-element argument list; zero or two or more arguments fail the
            // match.
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The argument matches if it equals TranslatorSymbols.CSharp directly or is a
                // typed expression whose inner expression equals it; anything else fails.
                if (!exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TranslatorSymbols.CSharp)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TranslatorSymbols.CSharp)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return a;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Builder for id 2: reads Value from the environment chain, since the matched frame is
        /// empty, and feeds it through FixBackslash, then DoubleToSingleString, then
        /// CharValueMarker, each called with a one-element argument list built by crossCons onto
        /// nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandUnquote(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(TranslatorSymbols.CharValueMarker).apply(env.lookupVariable(TranslatorSymbols.DoubleToSingleString).apply(env.lookupVariable(TranslatorSymbols.FixBackslash).apply(env.lookupVariable(TranslatorSymbols.Value).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Matcher for id 1; requires exactly one argument and starts the match with an empty
        /// frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandQuasiquoteList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return ExpandQuasiquoteAtom(exp.car, a, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Only a StringAtom can match; it is turned into a list of characters first, and any other
        /// atom yields theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandQuasiquoteAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) return ExpandStringAtom(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(object)exp).toCharList(), cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Starts the scan with the segment start and the scan position both at the first
        /// character.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandStringAtom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => ExpandSegments(exp, exp, cframe, env, globals);
        /// <summary>
        /// Yields one frame per double-quote character at or after exp, binding SymS1 to the
        /// characters from iseg up to that quote and SymS2 to the characters after it. For a"b"c
        /// the frames are S1=a, S2=b"c and then S1=a"b, S2=c; a string with no double quote gives
        /// theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Keeps the frame as it was before SymS1 is bound, so a resumed scan binds SymS1
            // afresh on the caller's frame.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
            // The segment starts empty (start equals end) and its end is moved forward by setEnd
            // as the loop advances, so when a quote is found it covers exactly the characters
            // before that quote.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom c = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.SymS1, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)c));
            // The update clause moves exp first and then calls setEnd, so the segment end always
            // equals the current scan position.
            for (; (object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, c.setEnd(exp)) if ((object)(b = MatchUnquoteSplicing(exp, cframe, env, globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = b;
                QuasiquoteClosure g = this;
                int h = 0;
                // State layout read back by call label 0: the quote position, the segment start,
                // the frame without SymS1, the environment and globals.
                object[] d = new object[5];
                d[0] = exp;
                d[1] = iseg;
                d[2] = a;
                d[3] = env;
                d[4] = globals;
                // Returns the frame for this quote first and defers the scan of the remaining
                // characters to a promise; on resumption the segment still begins at iseg, so
                // later prefixes include this quote.
                return f.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)g, h, d));
            }
            // Reached with exp at the end of the list, where MatchUnquoteSplicing always returns
            // theEmptyStream, ending the sequence.
            return MatchUnquoteSplicing(exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchUnquoteSplicing(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Succeeds only when the current character is a double quote; the quote itself is
            // dropped so the tail begins after it.
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomConstants.DoubleQuoteChar)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindSegmentTail(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds SymS2 to a segment running from exp to the end of the list and returns the
        /// extended frame as the match result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.SymS2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Builds the id 1 result by calling StringAppend on three pieces: StringKeyword applied to
        /// the characters of SymS1 as its arguments and then passed through DoubleToSingleString,
        /// the constant EscapedQuoteText, and the same conversion of SymS2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandQuasiquoteBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(TranslatorSymbols.StringAppend).apply(env.lookupVariable(TranslatorSymbols.DoubleToSingleString).apply(env.lookupVariable(TranslatorSymbols.StringKeyword).apply(env.lookupVariable(TranslatorSymbols.SymS1).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomConstants.EscapedQuoteText).crossCons(env.lookupVariable(TranslatorSymbols.DoubleToSingleString).apply(env.lookupVariable(TranslatorSymbols.StringKeyword).apply(env.lookupVariable(TranslatorSymbols.SymS2).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Matcher for id 0: a single argument is bound to Str in a fresh frame; any other argument
        /// count fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleVariable(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                a = a.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Str, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return a;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Builder for id 0, so the closure returns its argument unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupBoundVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(TranslatorSymbols.Str);
        /// <summary>
        /// Resumes deferred work; label 0 comes from the promise in ExpandSegments and label 1 from
        /// the flatmap in apply, each reading the state array laid out by its creator.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            switch (label) {
            case 0:
                // Continues the scan one character past the quote just matched, keeping the
                // original segment start and the frame without SymS1.
                a = ExpandSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                break;
            case 1:
                // arg is one element of the frame stream; the adjoined environment is written to a
                // static field on InternalFunction and read back on the next line.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                a = ExpandQuasiquoteBody(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            }
            return a;
        }
        /// <summary>
        /// Picks the branch taken by apply; it is set only by the constructor.
        /// </summary>
        private int closureid = 0;
        public QuasiquoteClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
        /// <summary>
        /// Runs the matcher chosen by closureid. On success it builds from the matched frame
        /// adjoined to the closure's environment, and on failure it falls through to the check at
        /// the end.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
            switch (closureid) {
            // For id 2 only the first frame is used, since MatchUnquote produces at most one.
            case 2:
                b = MatchUnquote(args, env, globals);
                if ((object)b != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) a = ExpandUnquote(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)b.getHead()), globals);
                break;
            case 1:
                b = ExpandQuasiquoteList(args, env, globals);
                // With an operator other than CallXOperator only the first split of the string is
                // built. With CallXOperator every split is mapped through call label 1, so a"b"c
                // yields two results.
                if ((object)b != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp != (object)TranslatorSymbols.CallXOperator) a = ExpandQuasiquoteBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)b.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable e = b;
                    QuasiquoteClosure f = this;
                    int g = 1;
                    object[] d = new object[1];
                    d[0] = globals;
                    a = e.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)f, g, d));
                }
                break;
            // For id 0, a single argument is returned as the result.
            case 0:
                b = MatchSingleVariable(args, env, globals);
                if ((object)b != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) a = LookupBoundVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)b.getHead()), globals);
                break;
            }
            // No match: under CallXOperator the result is an empty stream, a symbol operator is
            // returned itself, and any other operator raises OutOfTheLanguageException.
            if ((object)b == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp == (object)TranslatorSymbols.CallXOperator) a = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) a = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return a;
        }
    }
}
