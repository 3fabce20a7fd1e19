/*
 * Registers file operations as closures in an evaluator environment, and provides a closure that
 * parses one string argument. FileModule.initialize binds names from FileSymbols to closures
 * chosen by integer labels. One of those names is built by applying the environment's existing
 * stream-function value, so stream-function must be bound before initialize runs.
 * StringParsingClosure passes its argument through ExtractArgument, ParseStringArgument,
 * ParseHeaderSymbols and BindSegment to get a frame that binds the source symbol to the string's
 * tail. ProcessSegments then evaluates that binding through the string and deldots functions.
 */
namespace Zenletia.PHPCA.Closures {
    using Zenletia.Kablok.Runtime;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.failure;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;

    /// <summary>
    /// Symbol atoms fetched from SymbolTable once, when the type initializes. They are public
    /// static and not readonly, so reassigning one changes it for every caller.
    /// </summary>
    [System.Serializable()]
    public class FileSymbols {
        static public SymbolAtom PortSymbol = SymbolTable.getSymbol("port");
        static public SymbolAtom FormatToWindowSymbol = SymbolTable.getSymbol("format-to-window");
        static public SymbolAtom FileNameSymbol = SymbolTable.getSymbol("file-name");
        static public SymbolAtom IfExistsSymbol = SymbolTable.getSymbol(":if-exists");
        static public SymbolAtom InitDebugSymbol = SymbolTable.getSymbol("init-debug");
        static public SymbolAtom WriteDebugSymbol = SymbolTable.getSymbol("write-debug");
        static public SymbolAtom CreateKeywordSymbol = SymbolTable.getSymbol(":create");
        static public SymbolAtom ParamsSymbol = SymbolTable.getSymbol("params");
        static public SymbolAtom FunSymbol = SymbolTable.getSymbol("fun");
        static public SymbolAtom CallWithOutputFileSymbol = SymbolTable.getSymbol("call-with-output-file");
        static public SymbolAtom DebugFileSymbol = SymbolTable.getSymbol("*debug-file*");
        static public SymbolAtom ElementSymbol = SymbolTable.getSymbol("e");
        static public SymbolAtom AppendFileSymbol = SymbolTable.getSymbol("append-file");
        static public SymbolAtom ExpressionSymbol = SymbolTable.getSymbol("expression");
        static public SymbolAtom AppendFormatFileSymbol = SymbolTable.getSymbol("append-format-file");
        static public SymbolAtom WriteFileSymbol = SymbolTable.getSymbol("write-file");
        static public SymbolAtom WriteFormatFileSymbol = SymbolTable.getSymbol("write-format-file");
        static public SymbolAtom ListSymbol = SymbolTable.getSymbol("list");
        static public SymbolAtom StringSymbol = SymbolTable.getSymbol("string");
        static public SymbolAtom StreamToListSymbol = SymbolTable.getSymbol("stream->list");
        static public SymbolAtom WriteSymbol = SymbolTable.getSymbol("write");
        static public SymbolAtom CallXOperatorSymbol = SymbolTable.getSymbol("callxoperator");
        static public SymbolAtom FormatSymbol = SymbolTable.getSymbol("format");
        static public SymbolAtom WithOpenFileSymbol = SymbolTable.getSymbol("with-open-file");
        static public SymbolAtom DirectionKeywordSymbol = SymbolTable.getSymbol(":direction");
        static public SymbolAtom OutputKeywordSymbol = SymbolTable.getSymbol(":output");
        static public SymbolAtom AppendKeywordSymbol = SymbolTable.getSymbol(":append");
        static public SymbolAtom IfDoesNotExistSymbol = SymbolTable.getSymbol(":if-does-not-exist");
        static public SymbolAtom KApplySymbol = SymbolTable.getSymbol("kapply");
        static public SymbolAtom ModeSymbol = SymbolTable.getSymbol("m");
        static public SymbolAtom CallWithAppendFileSymbol = SymbolTable.getSymbol("call-with-append-file");
        static public SymbolAtom StreamFunctionSymbol = SymbolTable.getSymbol("stream-function");
        static public SymbolAtom StateSymbol = SymbolTable.getSymbol("s1");
    }

    [System.Serializable()]
    public class FileStrings {
        static public StringAtom Utf16LeEncoding = new StringAtom("UTF-16LE");
        static public StringAtom DisplayFormat = new StringAtom("~A");
    }

    [System.Serializable()]
    public class FileModule : FileBase {
        /// <summary>
        /// Defines eight names in order, forcing each definition's result with forceAllSolutions
        /// before the next. call-with-append-file is bound to the result of applying the
        /// stream-function value to a one-element list holding QueryClosure 1, not to a closure
        /// itself. The method returns 1 unconditionally.
        /// </summary>
        public int initialize(Environment env, Globals globals) {
            ((Sexp)env.defineVariable(FileSymbols.FormatToWindowSymbol, (Flowable)new QueryClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FileSymbols.CallWithAppendFileSymbol, env.lookupVariable(FileSymbols.StreamFunctionSymbol).apply(((Sexp)new QueryClosure(1, env, globals)).crossCons((Flowable)Compound.nil), (Flowable)null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FileSymbols.InitDebugSymbol, (Flowable)new QueryClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FileSymbols.WriteDebugSymbol, (Flowable)new QueryClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FileSymbols.AppendFileSymbol, (Flowable)new RuleClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FileSymbols.AppendFormatFileSymbol, (Flowable)new RuleClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FileSymbols.WriteFileSymbol, (Flowable)new RuleClosure(4, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FileSymbols.WriteFormatFileSymbol, (Flowable)new JoinClosure(0, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
namespace Zenletia.PHPCA.Evaluation {
    using Zenletia.Kablok.Runtime;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.failure;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;

    [System.Serializable()]
    public class StringParsingClosure : ClosureAtom {
        /// <summary>
        /// Parsing happens only when there is exactly one argument. A nil list or a list of two or
        /// more yields KStream.theEmptyStream, which apply treats as no match. Parsing starts from
        /// the empty PairFrame.nil, so the frame it returns holds only the binding added by
        /// BindSegment.
        /// </summary>
        public Flowable ExtractArgument(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return ParseStringArgument(exp.car, frame, env, globals); ; return KStream.theEmptyStream;
        }
        /// <summary>
        /// Only a StringAtom is parsed, after conversion to a list of character atoms. Any other
        /// Sexp yields the empty stream.
        /// </summary>
        public Flowable ParseStringArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (exp is StringAtom) return ParseHeaderSymbols(((StringAtom)exp).toCharList(), cframe, env, globals); ; return KStream.theEmptyStream;
        }
        /// <summary>
        /// Strips three leading characters in turn, compared with equalp: DotChar, DotChar, then
        /// BackslashChar. A shorter list or any mismatch returns the empty stream. For example, a
        /// six-character string whose first three characters match passes its three-character tail
        /// on.
        /// </summary>
        public Flowable ParseHeaderSymbols(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((exp != Compound.nil) && (exp.car.equalp(LiteralAtoms.DotChar))) exp = exp.cdr; else return KStream.theEmptyStream;
            if ((exp != Compound.nil) && (exp.car.equalp(LiteralAtoms.DotChar))) exp = exp.cdr; else return KStream.theEmptyStream;
            if ((exp != Compound.nil) && (exp.car.equalp(LiteralAtoms.BackslashChar))) exp = exp.cdr; else return KStream.theEmptyStream;
            return BindSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Adds a binding of SourceSymbol to a SegmentAtom over the tail, with a nil second part,
        /// to cframe. The assignment's value, the extended frame, is what the parse chain returns.
        /// </summary>
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(TranslatorSymbols.SourceSymbol, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        /// <summary>
        /// Evaluates from the inside out. It takes SourceSymbol's value crossAppended with nil and
        /// applies the StringSymbol function to it. It wraps that result in a one-element list and
        /// passes it to the DeldotsSymbol function. env must bind SourceSymbol, which callers
        /// ensure by adjoining the parsed frame.
        /// </summary>
        public Flowable ProcessSegments(Environment env, Globals globals) => env.lookupVariable(TranslatorSymbols.DeldotsSymbol).apply(env.lookupVariable(TranslatorSymbols.StringSymbol).apply(env.lookupVariable(TranslatorSymbols.SourceSymbol).crossAppend((Flowable)Compound.nil), (Flowable)null, globals).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
        /// <summary>
        /// Serves as the continuation for flatmap in apply. Label 0 adjoins the frame at arg's head
        /// to env and keeps it in the static InternalFunction.addjoinresult, so that field is
        /// overwritten on each call. It then processes segments using the Globals held in state[0].
        /// Other labels return null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable __result = null;
            switch (label) {
                case 0:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    __result = ProcessSegments(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }
            return __result;
        }

        private int closureid = 0;
        public StringParsingClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
        /// <summary>
        /// Only closureid 0 is handled; other ids return null.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable __result = null;
            Flowable result = null;
            switch (closureid) {
                case 0:
                    result = ExtractArgument(args, env, globals);
                    // A successful parse is evaluated directly unless exp is CallXOperatorSymbol.
                    // In that case each solution of the result stream goes through flatmap into
                    // call label 0.
                    if (result != KStream.theEmptyStream) if (exp != TranslatorSymbols.CallXOperatorSymbol) __result = ProcessSegments(env.adjoin((Frame)result.getHead()), globals); else __result = result.flatmap(new GenericInternalFunction(this, 0, new object[] { globals })); ;
                    // When parsing fails, CallXOperatorSymbol yields the empty stream and any
                    // other SymbolAtom is returned unchanged. Any other exp raises
                    // OutOfTheLanguageException.
                    if (result == KStream.theEmptyStream) if (exp == TranslatorSymbols.CallXOperatorSymbol) __result = KStream.theEmptyStream; else if (exp is SymbolAtom) __result = exp; else throw new OutOfTheLanguageException(exp); ;
                    break;
            }
            return __result;
        }

    }
}
