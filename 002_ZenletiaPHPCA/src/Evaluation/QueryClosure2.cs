/*
 * Turns four kinds of matched query expressions back into text. Each closure instance handles one
 * kind, picked by its id. apply checks that the argument list holds exactly one expression whose
 * functor fits that kind and binds the expression's operands into a new frame. It then either
 * builds the text at once from the environment extended with that frame or, under the CallX
 * operator, maps the same builder over the frame stream through call. Each builder looks up a
 * string-append function and an AST-to-string function in the environment and joins the converted
 * first operand with a literal and any other operands. A failed match yields the empty stream, exp
 * itself, or an exception, depending on what exp is.
 */
namespace Zenletia.PHPCA.Evaluation
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;

    /// <summary>
    /// The closure id fixed at construction picks the pattern: 3 is negation, 2 is last pair, 1 is
    /// join and 0 is simple.
    /// </summary>
    [System.SerializableAttribute()]
    public class QueryClosure2 : ClosureAtom {
        
        /// <summary>
        /// Starts from an empty frame. Only a list of exactly one expression goes on, so nil and
        /// lists of two or more both give the empty stream.
        /// </summary>
        public Flowable BeginNegation(Compound exp, Environment env, Globals globals) {
            Frame nframe = PairFrame.nil;
            if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil)) return this.CheckNegationOperand(exp.car, nframe, env, globals);
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// wfeFunctorCheckExpression returns null when the head is not the DollarCall symbol. On
        /// success its result is cast to Compound, and its cdr, the operand list, is passed on.
        /// </summary>
        public Flowable CheckNegationOperand(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) TranslatorSymbols.DollarCallSymbol))) return this.BindNegationOperands(((Compound) exp).cdr, cframe, env, globals);
            else return KStream.theEmptyStream;
        }
        public Flowable BindNegationOperands(Compound exp, Frame cframe, Environment env, Globals globals) {
            // Needs at least one operand. The first is bound as Method and the rest go on to the
            // params binding. For operands (m a b), Method is m and (a b) becomes the segment.
            if (!ReferenceEquals(exp, Compound.nil)) {cframe = cframe.addBinding(new Binding(TranslatorSymbols.MethodSymbol, exp.car)); exp = exp.cdr;} else return KStream.theEmptyStream;
            return this.BindParamsSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Wraps the remaining operands in a SegmentAtom ending at nil and returns the extended
        /// frame itself, so a single frame stands where a stream of matches is expected. With no
        /// remaining operands the segment covers nil.
        /// </summary>
        public Flowable BindParamsSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return cframe.addBinding(new Binding(TranslatorSymbols.ParamsSymbol, new SegmentAtom(exp, Compound.nil)));}
        /// <summary>
        /// Reads Method from env, so env must already be extended with the frame made by
        /// BindNegationOperands. The method is passed to AstToString as a one-element list, and
        /// that text is appended before the ParenPairText literal.
        /// </summary>
        public Flowable BuildNegationStream(Environment env, Globals globals) { return env.lookupVariable(TranslatorSymbols.StringAppendSymbol).apply(env.lookupVariable(TranslatorSymbols.AstToStringSymbol).apply(env.lookupVariable(TranslatorSymbols.MethodSymbol).crossCons(Compound.nil), null, globals).crossCons(((Sexp) LiteralAtoms.ParenPairText).crossCons(Compound.nil)), null, globals);}
        public Flowable BeginLastPairQuery(Compound exp, Environment env, Globals globals) {
            Frame nframe = PairFrame.nil;
            if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil)) return this.CheckLastPairOperand(exp.car, nframe, env, globals);
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Same check as the negation pattern, but the functor must be the DollarArray symbol.
        /// </summary>
        public Flowable CheckLastPairOperand(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) TranslatorSymbols.DollarArraySymbol))) return this.BindLastPairOperands(((Compound) exp).cdr, cframe, env, globals);
            else return KStream.theEmptyStream;
        }
        public Flowable BindLastPairOperands(Compound exp, Frame cframe, Environment env, Globals globals) {
            // Accepts exactly two operands, bound in order as Type and Dims; a list of one or
            // three gives the empty stream. For example (T d) binds Type to T and Dims to d and
            // returns the frame.
            if (2 == exp.Length()) {cframe = cframe.addBinding(new Binding(TranslatorSymbols.TypeSymbol, exp.car)); exp = exp.cdr; cframe = cframe.addBinding(new Binding(TranslatorSymbols.DimsSymbol, exp.car)); exp = exp.cdr; return cframe;}
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Only Type goes through AstToString. Dims is placed as its bound value between the
        /// OpenBracketText and CloseBracketText literals, so the append function receives four
        /// items.
        /// </summary>
        public Flowable BuildLastPairStream(Environment env, Globals globals) { return env.lookupVariable(TranslatorSymbols.StringAppendSymbol).apply(env.lookupVariable(TranslatorSymbols.AstToStringSymbol).apply(env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons(Compound.nil), null, globals).crossCons(((Sexp) LiteralAtoms.OpenBracketText).crossCons(env.lookupVariable(TranslatorSymbols.DimsSymbol).crossCons(((Sexp) LiteralAtoms.CloseBracketText).crossCons(Compound.nil)))), null, globals);}
        public Flowable BeginJoinQuery(Compound exp, Environment env, Globals globals) {
            Frame nframe = PairFrame.nil;
            if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil)) return this.CheckJoinOperand(exp.car, nframe, env, globals);
            else return KStream.theEmptyStream;
        }
        public Flowable CheckJoinOperand(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // The functor here must be the DoubleColon symbol.
            if (null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) TranslatorSymbols.DoubleColonSymbol))) return this.BindJoinOperands(((Compound) exp).cdr, cframe, env, globals);
            else return KStream.theEmptyStream;
        }
        public Flowable BindJoinOperands(Compound exp, Frame cframe, Environment env, Globals globals) {
            // Binds Exp and then Name from a two-operand list; any other length fails.
            if (2 == exp.Length()) {cframe = cframe.addBinding(new Binding(TranslatorSymbols.ExpSymbol, exp.car)); exp = exp.cdr; cframe = cframe.addBinding(new Binding(TranslatorSymbols.NameSymbol, exp.car)); exp = exp.cdr; return cframe;}
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Appends the converted Exp, the DoubleColonText literal and the unconverted Name, in that
        /// order.
        /// </summary>
        public Flowable BuildJoinStream(Environment env, Globals globals) { return env.lookupVariable(TranslatorSymbols.StringAppendSymbol).apply(env.lookupVariable(TranslatorSymbols.AstToStringSymbol).apply(env.lookupVariable(TranslatorSymbols.ExpSymbol).crossCons(Compound.nil), null, globals).crossCons(((Sexp) LiteralAtoms.DoubleColonText).crossCons(env.lookupVariable(TranslatorSymbols.NameSymbol).crossCons(Compound.nil))), null, globals);}
        public Flowable BeginSimpleQuery(Compound exp, Environment env, Globals globals) {
            Frame nframe = PairFrame.nil;
            if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil)) return this.CheckSimpleOperand(exp.car, nframe, env, globals);
            else return KStream.theEmptyStream;
        }
        public Flowable CheckSimpleOperand(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // The functor here must be the DollarDot symbol.
            if (null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) TranslatorSymbols.DollarDotSymbol))) return this.BindSimpleOperands(((Compound) exp).cdr, cframe, env, globals);
            else return KStream.theEmptyStream;
        }
        public Flowable BindSimpleOperands(Compound exp, Frame cframe, Environment env, Globals globals) {
            // Same binding as the join pattern, Exp then Name, and it also takes only exactly two
            // operands.
            if (2 == exp.Length()) {cframe = cframe.addBinding(new Binding(TranslatorSymbols.ExpSymbol, exp.car)); exp = exp.cdr; cframe = cframe.addBinding(new Binding(TranslatorSymbols.NameSymbol, exp.car)); exp = exp.cdr; return cframe;}
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Appends the converted Exp, the DotText literal and the unconverted Name.
        /// </summary>
        public Flowable BuildSimpleStream(Environment env, Globals globals) { return env.lookupVariable(TranslatorSymbols.StringAppendSymbol).apply(env.lookupVariable(TranslatorSymbols.AstToStringSymbol).apply(env.lookupVariable(TranslatorSymbols.ExpSymbol).crossCons(Compound.nil), null, globals).crossCons(((Sexp) LiteralAtoms.DotText).crossCons(env.lookupVariable(TranslatorSymbols.NameSymbol).crossCons(Compound.nil))), null, globals);}
        /// <summary>
        /// This is the continuation handed to flatmap. label equals the id that apply passed to
        /// GenericInternalFunction, arg's head is one matched frame, and state[0] carries the
        /// globals. Each case stores the adjoined environment in the static
        /// InternalFunction.addjoinresult before building, so that field holds the most recent one.
        /// An unknown label returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable value = null;
            switch (label) {   
                case 0: InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead()); value = this.BuildSimpleStream(InternalFunction.addjoinresult, (Globals) state[0]); break;
                case 1: InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead()); value = this.BuildJoinStream(InternalFunction.addjoinresult, (Globals) state[0]); break;
                case 2: InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead()); value = this.BuildLastPairStream(InternalFunction.addjoinresult, (Globals) state[0]); break;
                case 3: InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead()); value = this.BuildNegationStream(InternalFunction.addjoinresult, (Globals) state[0]); break;
            }
            return (value);
        }
        private int closureid = 0;
        /// <summary>
        /// The base keeps env, which apply and call extend with each match frame. The globals
        /// argument is not stored, since apply and call take globals on every call.
        /// </summary>
        public QueryClosure2(int cid, Environment env, Globals globals) : base(env) {this.closureid = cid; }
        /// <summary>
        /// exp acts as a mode flag. When it is the CallXOperatorSymbol, the whole frame stream is
        /// flatmapped through call. Otherwise only the head frame is used and the builder's text is
        /// returned directly.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable value = null, inter = null;
            // An id outside 0 to 3 matches no case, so inter and value both stay null.
            switch (this.closureid) {
                case 3: inter = this.BeginNegation(args, env, globals); if (ReferenceEquals(inter, KStream.theEmptyStream)) {} else { if (!ReferenceEquals(exp, TranslatorSymbols.CallXOperatorSymbol)) value = this.BuildNegationStream(env.adjoin((Frame) inter.getHead()), globals); else {value = ((Flowable) inter).flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));}}break;
                case 2: inter = this.BeginLastPairQuery(args, env, globals); if (ReferenceEquals(inter, KStream.theEmptyStream)) {} else { if (!ReferenceEquals(exp, TranslatorSymbols.CallXOperatorSymbol)) value = this.BuildLastPairStream(env.adjoin((Frame) inter.getHead()), globals); else {value = ((Flowable) inter).flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));}}break;
                case 1: inter = this.BeginJoinQuery(args, env, globals); if (ReferenceEquals(inter, KStream.theEmptyStream)) {} else { if (!ReferenceEquals(exp, TranslatorSymbols.CallXOperatorSymbol)) value = this.BuildJoinStream(env.adjoin((Frame) inter.getHead()), globals); else {value = ((Flowable) inter).flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));}}break;
                case 0: inter = this.BeginSimpleQuery(args, env, globals); if (ReferenceEquals(inter, KStream.theEmptyStream)) {} else { if (!ReferenceEquals(exp, TranslatorSymbols.CallXOperatorSymbol)) value = this.BuildSimpleStream(env.adjoin((Frame) inter.getHead()), globals); else {value = ((Flowable) inter).flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));}}break;
            }
            // After a failed match, CallX gets the empty stream, a symbol exp is returned
            // unchanged, and anything else raises OutOfTheLanguageException. For an unknown id
            // inter is null rather than the empty stream, so null is returned.
            if (ReferenceEquals(inter, KStream.theEmptyStream)) {if (ReferenceEquals(exp, TranslatorSymbols.CallXOperatorSymbol)) value = KStream.theEmptyStream; else if ((exp is SymbolAtom)) value = exp; else throw new OutOfTheLanguageException(exp);}
            return (value);
        }
    }
}
