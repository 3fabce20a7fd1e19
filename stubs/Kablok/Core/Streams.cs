// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// streams of solutions. Every value is a one-element stream of itself; KStream holds the real
// (lazy) streams, theEmptyStream is failure.
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.Kablok.Runtime.evaluator.streams
{
    /// <summary>A stream of solutions; every value is one.</summary>
    public interface Flowable
    {
        Flowable apply(Flowable args, Flowable exp, Globals globals);
        Compound crossCons(Flowable tail);
        Flowable crossAppend(Flowable tail);
        Sexp getHead();
        Flowable tail();
        Flowable flatmap(InternalFunction f);
        Flowable interleave(Flowable other);
        Flowable forceAllSolutions();
        bool isSingletonStream();
        Frame getHeadAsFrame();
    }

    public interface Forzable : Flowable { }
    public interface Closure : Flowable { }
    public interface Handleable : Flowable { }

    /// <summary>The stream operations shared by values (singletons) and KStreams.</summary>
    public static partial class Streams
    {
        public static bool IsEmpty(Flowable s)
        {
            if (s == null) return true;
            KStream k = s as KStream;
            return k != null && k.isEmpty();
        }

        public static Sexp Head(Flowable s)
        {
            return s.getHead();
        }

        public static Flowable Tail(Flowable s)
        {
            return s.tail();
        }

        /// <summary>The list a stream of argument lists stands for: its first solution.</summary>
        public static Compound ToCompound(Flowable f)
        {
            if (f == null) return Compound.nil;
            Compound c = f as Compound;
            if (c != null) return c;
            if (IsEmpty(f)) throw new RuntimeException("no value where a list was expected");
            Sexp h = f.getHead();
            c = h as Compound;
            if (c != null) return c;
            SegmentAtom seg = h as SegmentAtom;
            if (seg != null) return seg.segmentValue();
            throw new RuntimeException("not a list: " + Printer.ToString(h));
        }

        /// <summary>The list a crossCons conses onto: Compound.Failed when the tail is a failure.</summary>
        public static Compound ArgsTail(Flowable tail)
        {
            if (tail == null) return Compound.nil;
            if (tail == Compound.Failed || IsEmpty(tail)) return Compound.Failed;
            return ToCompound(tail);
        }

        public static Flowable Append(Flowable a, Func<Flowable> b)
        {
            if (IsEmpty(a)) return Normalize(b());
            if (a is Sexp) return new ConsStream((Sexp)a, b);
            return new ConsStream(a.getHead(), () => Append(a.tail(), b));
        }

        /// <summary>An empty stream of any kind becomes the shared theEmptyStream.</summary>
        public static Flowable Normalize(Flowable s)
        {
            return IsEmpty(s) ? KStream.theEmptyStream : s;
        }

        /// <summary>The results of f on every element, concatenated; empty results are skipped without recursion.</summary>
        public static Flowable Flatmap(Flowable s, InternalFunction f)
        {
            while (true)
            {
                if (IsEmpty(s)) return KStream.theEmptyStream;
                if (s is Sexp) return Normalize(f.invoke((Sexp)s));
                Flowable first = f.invoke(s.getHead());
                Flowable rest = s;
                if (!IsEmpty(first)) return Append(first, () => Flatmap(rest.tail(), f));
                s = s.tail();
            }
        }

        /// <summary>Alternates the elements of a and b, starting with a.</summary>
        public static Flowable Interleave(Flowable a, Flowable b)
        {
            if (IsEmpty(a)) return Normalize(b);
            if (a is Sexp) return new ConsStream((Sexp)a, () => b);
            return new ConsStream(a.getHead(), () => Interleave(b, a.tail()));
        }

        public static Flowable Apply(Flowable s, Flowable args, Flowable exp, Globals globals)
        {
            if (IsEmpty(s) || IsEmpty(args) || args == Compound.Failed) return KStream.theEmptyStream;
            if (s is Sexp) return ((Sexp)s).apply(ToCompound(args), exp, globals);
            Compound a = ToCompound(args);
            return Flatmap(s, new LambdaInternalFunction(v => v.apply(a, exp, globals)));
        }

        public static Flowable ForceAll(Flowable s)
        {
            Flowable t = s;
            while (!IsEmpty(t) && !(t is Sexp)) t = t.tail();
            return s;
        }
    }

    [Serializable]
    public abstract partial class KStream : Flowable
    {
        public static readonly KStream theEmptyStream = new EmptyStream();
        /// <summary>Marker passed as exp when every solution of a rule is wanted lazily.</summary>
        public static readonly Sexp internalPromiseMethod = SymbolTable.getSymbol("*internal-promise-method*");

        public static Flowable singleton(object o)
        {
            Binding b = o as Binding;
            if (b != null) return b == Binding.nil ? PairFrame.nil : PairFrame.nil.addBinding(b);
            return (Sexp)o;
        }

        public abstract bool isEmpty();
        public abstract Sexp getHead();
        public abstract Flowable tail();

        public virtual Flowable apply(Flowable args, Flowable exp, Globals globals) { return Streams.Apply(this, args, exp, globals); }
        public virtual Compound crossCons(Flowable tail) { return isEmpty() ? Compound.Failed : getHead().crossCons(tail); }
        public virtual Flowable crossAppend(Flowable tail) { return isEmpty() ? Compound.Failed : getHead().crossAppend(tail); }
        public virtual Flowable flatmap(InternalFunction f) { return Streams.Flatmap(this, f); }
        public virtual Flowable interleave(Flowable other) { return Streams.Interleave(this, other); }
        public virtual Flowable forceAllSolutions() { return Streams.ForceAll(this); }
        public virtual bool isSingletonStream() { return !isEmpty() && Streams.IsEmpty(tail()); }
        public Frame getHeadAsFrame() { return (Frame)getHead(); }

        public override string ToString() { return Printer.ToString(this); }
    }

    [Serializable]
    sealed class EmptyStream : KStream
    {
        public override bool isEmpty() { return true; }
        public override Sexp getHead() { throw new KablokException("the empty stream has no head"); }
        public override Flowable tail() { return this; }
        public override Compound crossCons(Flowable tail) { return Compound.Failed; }
        public override Flowable crossAppend(Flowable tail) { return Compound.Failed; }
        public override Flowable flatmap(InternalFunction f) { return this; }
        public override Flowable forceAllSolutions() { return this; }
        public override bool isSingletonStream() { return false; }
    }

    /// <summary>A solution followed by a delayed rest, computed once.</summary>
    [Serializable]
    public sealed partial class ConsStream : KStream
    {
        readonly Sexp head;
        Func<Flowable> rest;
        Flowable restValue;

        public ConsStream(Sexp head, Func<Flowable> rest) { this.head = head; this.rest = rest; }
        public override bool isEmpty() { return false; }
        public override Sexp getHead() { return head; }
        public override Flowable tail()
        {
            if (rest != null) { restValue = Streams.Normalize(rest()); rest = null; }
            return restValue;
        }
    }

    /// <summary>A stream computed on first use.</summary>
    [Serializable]
    public abstract partial class DelayedStream : KStream, Forzable
    {
        Flowable value;
        bool forced;
        protected abstract Flowable compute();
        public Flowable force()
        {
            if (!forced) { value = Streams.Normalize(compute()); forced = true; }
            return value;
        }
        public override bool isEmpty() { return Streams.IsEmpty(force()); }
        public override Sexp getHead() { return force().getHead(); }
        public override Flowable tail() { return force().tail(); }
        public override bool isSingletonStream() { return force().isSingletonStream(); }
        public override Flowable flatmap(InternalFunction f) { return force().flatmap(f); }
        public override Flowable interleave(Flowable other) { return Streams.Interleave(force(), other); }
    }

    /// <summary>The callback of flatmap: maps one solution to a stream of solutions.</summary>
    [Serializable]
    public abstract partial class InternalFunction : Atom
    {
        /// <summary>Scratch slot the generated code writes and reads right away.</summary>
        [ThreadStatic] public static Environment addjoinresult;
        public abstract Flowable invoke(Sexp element);
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            return invoke(args == Compound.nil ? (Sexp)Compound.nil : args.car);
        }
    }

    [Serializable]
    public sealed partial class LambdaInternalFunction : InternalFunction
    {
        readonly Func<Sexp, Flowable> f;
        public LambdaInternalFunction(Func<Sexp, Flowable> f) { this.f = f; }
        public override Flowable invoke(Sexp element) { return f(element); }
    }
}
