// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// continuations of the generated code, modules and the main class.
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.Kablok.Runtime.utils
{
    public interface Ifable
    {
        Flowable ifmethod(int label, Environment env, Globals globals);
    }

    public interface DelayedCallInterface
    {
        Flowable call(int label, object[] state, Sexp arg);
    }

    /// <summary>flatmap callback: target.call(label, state, element).</summary>
    [Serializable]
    public partial class GenericInternalFunction : InternalFunction
    {
        readonly DelayedCallInterface target;
        readonly int label;
        readonly object[] state;
        public GenericInternalFunction(DelayedCallInterface target, int label, params object[] state)
        {
            this.target = target; this.label = label; this.state = state;
        }
        public override Flowable invoke(Sexp element) { return target.call(label, state, element); }
    }

    /// <summary>The rest of a stream, computed by target.call(label, state, null) when needed.</summary>
    [Serializable]
    public partial class GenericPromise : DelayedStream
    {
        readonly DelayedCallInterface target;
        readonly int label;
        readonly object[] state;
        public GenericPromise(DelayedCallInterface target, int label, params object[] state)
        {
            this.target = target; this.label = label; this.state = state;
        }
        protected override Flowable compute() { return target.call(label, state, null); }
    }

    /// <summary>flatmap callback of a test: the first label runs for a value other than FALSE.</summary>
    [Serializable]
    public partial class ifinternalfunction : InternalFunction
    {
        readonly int thenLabel, elseLabel;
        readonly Ifable target;
        readonly Environment env;
        readonly Globals globals;
        public ifinternalfunction(int thenLabel, int elseLabel, Ifable target, Environment env, Globals globals)
        {
            this.thenLabel = thenLabel; this.elseLabel = elseLabel; this.target = target; this.env = env; this.globals = globals;
        }
        public override Flowable invoke(Sexp element)
        {
            return target.ifmethod(element != Globals.FALSE ? thenLabel : elseLabel, env, globals);
        }
    }

    /// <summary>
    /// flatmap callback over handler closures: each handler is applied to the one value that stands
    /// for the caught error, the list (type contents) of a user throw, else (error "message").
    /// </summary>
    [Serializable]
    public partial class KCatchInternalFunction : InternalFunction
    {
        readonly KablokException exception;
        readonly Globals globals;
        public KCatchInternalFunction(KablokException e, Globals g) { exception = e; globals = g; }

        public static Sexp ErrorValue(KablokException exception)
        {
            UserThrownKablokException u = exception as UserThrownKablokException;
            if (u == null) return Compound.list(SymbolTable.getSymbol("error"), new StringAtom(exception.Message));
            Flowable contents = u.getContents();
            Sexp c = contents == null || Streams.IsEmpty(contents) ? (Sexp)Compound.nil : contents.getHead();
            return Compound.list(u.type, c);
        }

        public override Flowable invoke(Sexp handler)
        {
            return handler.apply(new Compound(ErrorValue(exception), Compound.nil), null, globals);
        }
    }

    /// <summary>A compiled module: initialize defines what the module holds.</summary>
    [Serializable]
    public partial class FileBase
    {
        public virtual int initialize(Environment env, Globals globals) { return 1; }
    }

    /// <summary>The main class of a compiled program.</summary>
    [Serializable]
    public abstract partial class MainBase
    {
        public Globals globals;
        public Environment env;

        public abstract Flowable mainmethod(SegmentAtom arguments);

        /// <summary>Runs mainmethod once, with no arguments.</summary>
        public void initialize()
        {
            if (globals == null && env == null) mainmethod(new SegmentAtom(Compound.nil, Compound.nil));
        }

        /// <summary>Reads and evaluates every expression of source in the program's environment; gives the last value.</summary>
        public Flowable evaluate(string source)
        {
            initialize();
            return Evaluator.EvalString(source, env, globals);
        }

        public Globals getGlobals() { return globals; }
    }
}

namespace Zenletia.Kablok.Runtime.exceptions
{
    [Serializable]
    public partial class KablokException : Exception
    {
        public KablokException() { }
        public KablokException(string message) : base(message) { }
    }

    /// <summary>
    /// No clause of a procedure matches exp. Thrown as its message, as the other runtime errors,
    /// so the rules' guards catch it (translate-files logs it and goes on with the next file).
    /// </summary>
    [Serializable]
    public partial class OutOfTheLanguageException : UserThrownKablokException
    {
        public readonly Flowable exp;
        public OutOfTheLanguageException(Flowable exp) : base("no rule matches " + Printer.ToString(exp)) { this.exp = exp; }
    }

    [Serializable]
    public partial class UnknownErrorException : KablokException
    {
        public UnknownErrorException(string message) : base(message) { }
    }

    /// <summary>(throw type contents).</summary>
    [Serializable]
    public partial class UserThrownKablokException : KablokException
    {
        public Sexp type;
        readonly Flowable contents;
        public UserThrownKablokException(Sexp type, Flowable contents) : base("uncaught throw of " + Printer.ToString(type))
        {
            this.type = type; this.contents = contents;
        }

        /// <summary>
        /// A runtime error: thrown as its message, so the rules' guards catch it as they catch a
        /// throw (pre-process-files and translate-files log it as an unknown exception and go on
        /// with the next file, PreprocessingMatchClosure.cs HandleThrow).
        /// </summary>
        protected UserThrownKablokException(string message) : base(message)
        {
            this.type = new StringAtom(message); this.contents = Compound.nil;
        }
        public Flowable getContents() { return contents; }
    }

    [Serializable]
    public partial class InvalidClosureException : KablokException
    {
        public InvalidClosureException() : base("unknown closure label") { }
    }

    [Serializable]
    public partial class UnknownVariableException : UserThrownKablokException
    {
        public readonly Sexp name;
        public UnknownVariableException(Sexp name) : base("unbound variable " + Printer.ToString(name)) { this.name = name; }
    }

    /// <summary>A file that a builtin reads or writes can't be had (load of a missing .ast).</summary>
    [Serializable]
    public partial class KablokFileException : UserThrownKablokException
    {
        public KablokFileException(string message) : base(message) { }
    }

    /// <summary>
    /// A runtime error of evaluation (a message no method answers, a value of the wrong kind):
    /// thrown as its message, as UnknownVariableException, so the rules' guards catch it.
    /// </summary>
    [Serializable]
    public partial class RuntimeException : UserThrownKablokException
    {
        public RuntimeException(string message) : base(message) { }
    }

    [Serializable]
    public partial class ArgumentException : KablokException
    {
        public ArgumentException(string message) : base(message) { }
    }
}
