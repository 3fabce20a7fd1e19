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
    public class GenericInternalFunction : InternalFunction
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
    public class GenericPromise : DelayedStream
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
    public class ifinternalfunction : InternalFunction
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

    /// <summary>flatmap callback over handler closures: each is applied to the caught tag and contents.</summary>
    [Serializable]
    public class KCatchInternalFunction : InternalFunction
    {
        readonly KablokException exception;
        readonly Globals globals;
        public KCatchInternalFunction(KablokException e, Globals g) { exception = e; globals = g; }
        public override Flowable invoke(Sexp handler)
        {
            UserThrownKablokException u = exception as UserThrownKablokException;
            Sexp type = u != null ? u.type : (Sexp)new StringAtom(exception.Message);
            Flowable contents = u != null ? u.getContents() : Compound.nil;
            return handler.apply(new Compound(type, new Compound(contents == null ? Compound.nil : contents.getHead(), Compound.nil)), null, globals);
        }
    }

    /// <summary>A compiled module: initialize defines what the module holds.</summary>
    [Serializable]
    public class FileBase
    {
        public virtual int initialize(Environment env, Globals globals) { return 1; }
    }

    /// <summary>The main class of a compiled program.</summary>
    [Serializable]
    public abstract class MainBase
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
    public class KablokException : Exception
    {
        public KablokException() { }
        public KablokException(string message) : base(message) { }
    }

    /// <summary>No clause of a procedure matches exp.</summary>
    [Serializable]
    public class OutOfTheLanguageException : KablokException
    {
        public readonly Flowable exp;
        public OutOfTheLanguageException(Flowable exp) : base("no rule matches " + Printer.ToString(exp)) { this.exp = exp; }
    }

    [Serializable]
    public class UnknownErrorException : KablokException
    {
        public UnknownErrorException(string message) : base(message) { }
    }

    /// <summary>(throw type contents).</summary>
    [Serializable]
    public class UserThrownKablokException : KablokException
    {
        public Sexp type;
        readonly Flowable contents;
        public UserThrownKablokException(Sexp type, Flowable contents) : base("uncaught throw of " + Printer.ToString(type))
        {
            this.type = type; this.contents = contents;
        }
        public Flowable getContents() { return contents; }
    }

    [Serializable]
    public class InvalidClosureException : KablokException
    {
        public InvalidClosureException() : base("unknown closure label") { }
    }

    [Serializable]
    public class UnknownVariableException : KablokException
    {
        public readonly Sexp name;
        public UnknownVariableException(Sexp name) : base("unbound variable " + Printer.ToString(name)) { this.name = name; }
    }

    [Serializable]
    public class RuntimeException : KablokException
    {
        public RuntimeException(string message) : base(message) { }
    }

    [Serializable]
    public class ArgumentException : KablokException
    {
        public ArgumentException(string message) : base(message) { }
    }
}
