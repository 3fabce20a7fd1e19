// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// frames, bindings and environments.
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using System.Collections.Generic;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.Kablok.Runtime.evaluator.environments
{
    [Serializable]
    public class Binding
    {
        public static readonly Binding nil = new Binding(null, null);
        public readonly Sexp name;
        public Flowable value;

        public Binding(Sexp name, Flowable value) { this.name = name; this.value = value; }

        public Sexp firstValue()
        {
            if (value == null || Streams.IsEmpty(value)) return null;
            return value.getHead();
        }
    }

    /// <summary>A set of bindings; a successful match yields one.</summary>
    public interface Frame : Flowable
    {
        Frame addBinding(Binding b);
        Binding getBinding(Sexp s);
        Flowable getValue(Sexp s);
    }

    /// <summary>An immutable frame: adding a binding gives a new frame.</summary>
    [Serializable]
    public class PairFrame : Sexp, Frame
    {
        public static readonly PairFrame nil = new PairFrame(null, null);
        readonly Binding binding;
        readonly PairFrame next;

        PairFrame(Binding binding, PairFrame next) { this.binding = binding; this.next = next; }

        public PairFrame addBinding(Binding b) { return new PairFrame(b, this); }
        Frame Frame.addBinding(Binding b) { return addBinding(b); }

        public Binding getBinding(Sexp s)
        {
            for (PairFrame f = this; f != nil; f = f.next) if (f.binding.name == s) return f.binding;
            return null;
        }

        public Flowable getValue(Sexp s) { Binding b = getBinding(s); return b == null ? null : b.value; }

        public IEnumerable<Binding> Bindings()
        {
            for (PairFrame f = this; f != nil; f = f.next) yield return f.binding;
        }

        public override bool equalp(Flowable other) { return ReferenceEquals(this, other); }
    }

    /// <summary>A chain of mutable frames; a first-class value.</summary>
    [Serializable]
    public class Environment : Sexp
    {
        readonly Dictionary<Sexp, Binding> frame = new Dictionary<Sexp, Binding>();
        readonly List<Sexp> order = new List<Sexp>();
        public readonly Environment parent;

        public Environment(Environment parent) { this.parent = parent; }
        public Environment() : this(null) { }

        public Binding Find(Sexp name)
        {
            for (Environment e = this; e != null; e = e.parent)
            {
                Binding b;
                if (e.frame.TryGetValue(name, out b)) return b;
            }
            return null;
        }

        public bool IsBound(Sexp name) { return Find(name) != null; }
        public bool IsLocallyBound(Sexp name) { return frame.ContainsKey(name); }
        public IEnumerable<Sexp> LocalNames() { return order; }

        public Flowable lookupVariable(Sexp name)
        {
            Binding b = Find(name);
            if (b == null) throw new UnknownVariableException(name);
            return b.value;
        }

        /// <summary>Binds name in this environment's own frame, replacing an earlier value there.</summary>
        public Flowable defineVariable(Sexp name, Flowable value)
        {
            Binding b;
            if (frame.TryGetValue(name, out b)) b.value = value;
            else { frame[name] = new Binding(name, value); order.Add(name); }
            return name;
        }

        /// <summary>Changes the nearest existing binding of name.</summary>
        public Flowable setVariable(Sexp name, Flowable value)
        {
            Binding b = Find(name);
            if (b == null) throw new UnknownVariableException(name);
            b.value = value;
            return name;
        }

        public void addBinding(Binding b) { defineVariable(b.name, b.value); }

        /// <summary>A child environment whose first frame holds the bindings of frame.</summary>
        public Environment adjoin(Flowable frame)
        {
            Environment child = new Environment(this);
            if (frame != null && !Streams.IsEmpty(frame))
            {
                Sexp f = frame.getHead();
                PairFrame pf = f as PairFrame;
                if (pf != null)
                    foreach (Binding b in pf.Bindings())
                        if (!child.frame.ContainsKey(b.name)) child.defineVariable(b.name, b.value);
                Environment e = f as Environment;
                if (e != null)
                    foreach (Sexp n in e.order) child.defineVariable(n, e.frame[n].value);
            }
            return child;
        }

        public Environment optimize() { return this; }

        public override bool equalp(Flowable other) { return ReferenceEquals(this, other); }
    }
}
