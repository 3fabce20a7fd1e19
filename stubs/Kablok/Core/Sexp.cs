// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// s-expressions. A value is a singleton stream of itself.
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using System.Collections.Generic;
using System.Text;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.Kablok.Runtime.parser.sexpressions
{
    [Serializable]
    public abstract partial class Sexp : Flowable
    {
        public static Sexp _nil { get { return Compound.nil; } }

        /// <summary>The rest of a list; only cons cells have one.</summary>
        public Compound cdr;

        public virtual Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            throw new RuntimeException("not a procedure: " + Printer.ToString(this));
        }

        /// <summary>Applies this procedure; an argument list with a failed argument gives the empty stream.</summary>
        public Flowable apply(Flowable args, Flowable exp, Globals globals)
        {
            if (args == Compound.Failed || (args != null && Streams.IsEmpty(args))) return KStream.theEmptyStream;
            return apply(Streams.ToCompound(args), exp, globals);
        }

        /// <summary>(cons this tail); a failed tail stays failed.</summary>
        public virtual Compound crossCons(Flowable tail)
        {
            Compound t = Streams.ArgsTail(tail);
            return t == Compound.Failed ? t : new Compound(this, t);
        }

        public virtual Flowable crossAppend(Flowable tail) { return crossCons(tail); }

        public virtual Sexp getHead() { return this; }
        public virtual Flowable tail() { return KStream.theEmptyStream; }
        public virtual Flowable flatmap(InternalFunction f) { return Streams.Flatmap(this, f); }
        public virtual Flowable interleave(Flowable other) { return new ConsStream(this, () => other); }
        public virtual Flowable forceAllSolutions() { return this; }
        public virtual bool isSingletonStream() { return true; }
        public Frame getHeadAsFrame() { return (Frame)getHead(); }

        /// <summary>Structural equality.</summary>
        public virtual bool equalp(Flowable other) { return ReferenceEquals(this, other); }
        public bool eq(Flowable other) { return ReferenceEquals(this, other); }
        public virtual bool symbolicP() { return false; }
        public virtual bool typedExpressionp() { return false; }
        public virtual Sexp getExpression() { return this; }
        public virtual Compound segmentValue() { return null; }

        public override string ToString() { return Printer.ToString(this); }
    }

    /// <summary>An object whose bindings answer messages.</summary>
    public interface DynamicScopingObject : Flowable { }
    public interface SexpObject : Flowable { }
}

namespace Zenletia.Kablok.Runtime.parser.sexpressions.compounds
{
    [Serializable]
    public partial class Compound : Sexp
    {
        public static readonly Compound nil = new Compound();
        /// <summary>
        /// The argument list built when one argument failed (crossCons of the empty stream): there is
        /// no combination of argument values, so applying a procedure to it gives the empty stream.
        /// </summary>
        public static readonly Compound Failed = new Compound();
        public Sexp car;
        /// <summary>
        /// Whether this cell is the ending atom of an improper list: its car is the value after the
        /// dot, not an element. (a . b) is the cells a, [b] with [b] ending; a list's cdr that is an
        /// ending cell stands for its car (Rest, withEndingAtomToKons).
        /// </summary>
        public bool ending;
        /// <summary>The atom after the dot of an improper list's last cell, (a . b); null in a proper list.</summary>
        public Sexp dotted { get { return cdr != null && cdr.ending ? cdr.car : null; } }

        protected Compound() { }

        public Compound(Sexp car, Compound cdr)
        {
            this.car = car;
            this.cdr = cdr ?? nil;
        }

        /// <summary>
        /// The list value (car . tail): a list tail is kept, a segment tail stays the last element
        /// (spliced in by getExpandedListContent), any other tail becomes the ending cell.
        /// </summary>
        public static Compound Dotted(Sexp car, Sexp tail)
        {
            Compound c = tail as Compound;
            if (c != null) return new ListAtom(car, c);
            if (tail is SegmentAtom) return new ListAtom(car, new Compound(tail, nil));
            return new ListAtom(car, Ending(tail));
        }

        /// <summary>The ending cell of an improper list.</summary>
        public static Compound Ending(Sexp tail)
        {
            Compound r = new Compound(tail, nil);
            r.ending = true;
            return r;
        }

        /// <summary>The cdr as a value: the dotted atom of an improper end, else the rest of the list.</summary>
        public Sexp Rest() { return dotted ?? (Sexp)cdr; }

        public static Compound list(params Sexp[] items)
        {
            Compound r = nil;
            for (int i = items.Length - 1; i >= 0; i--) r = new Compound(items[i], r);
            return r;
        }

        public int Length()
        {
            int n = 0;
            for (Compound c = this; c != nil && c != null && !c.ending; c = c.cdr) n++;
            return n;
        }

        public Compound reverse()
        {
            Compound r = nil;
            for (Compound c = this; c != nil; c = c.cdr) r = new Compound(c.car, r);
            return r;
        }

        /// <summary>
        /// The cells as a value, their ending atom turned into the list's tail: an ending cell gives
        /// its atom (the rest of a pair (k . v) is v), a last element that is a segment gives the
        /// segment's elements, and other cells give the list value (ListAtom) of their elements.
        /// </summary>
        public Sexp withEndingAtomToKons()
        {
            if (this == nil) return this;
            if (ending) return car;
            if (cdr == nil && car is SegmentAtom) return ListAtom.Of(((SegmentAtom)car).segmentValue());
            Sexp rest = cdr.withEndingAtomToKons();
            if (rest == cdr && this is ListAtom) return this;
            return new ListAtom(car, rest as Compound ?? Ending(rest));
        }

        public Compound rest() { return cdr; }
        public Sexp head() { return car; }
        public bool isNil() { return this == nil; }
        public Sexp getCar() { return car; }

        public override Compound segmentValue() { return this; }

        public override Flowable crossAppend(Flowable tail)
        {
            Compound t = Streams.ArgsTail(tail);
            if (this == nil || t == Failed) return t;
            if (this == Failed) return this;
            List<Sexp> items = new List<Sexp>();
            for (Compound c = this; c != nil; c = c.cdr) items.Add(c.car);
            for (int i = items.Count - 1; i >= 0; i--) t = new Compound(items[i], t);
            return t;
        }

        public override bool equalp(Flowable other)
        {
            if (ReferenceEquals(this, other)) return true;
            Compound o = other as Compound;
            if (o == null || o == nil || this == nil) return false;
            Compound a = this;
            while (a != nil && o != nil)
            {
                if (a.car == null ? o.car != null : !a.car.equalp(o.car)) return false;
                if (a.dotted == null ? o.dotted != null : o.dotted == null || !a.dotted.equalp(o.dotted)) return false;
                a = a.cdr; o = o.cdr;
                if (a == null || o == null) return a == o;
            }
            return a == nil && o == nil;
        }
    }
}

namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms
{
    [Serializable]
    public abstract partial class Atom : Sexp { }

    [Serializable]
    public abstract partial class SymbolicAtom : Atom { }

    /// <summary>An interned symbol: one object per name, compared with ==.</summary>
    [Serializable]
    public partial class SymbolAtom : SymbolicAtom
    {
        public static SymbolAtom voidSymbol { get { return SymbolTable.getSymbol("void"); } }
        public static SymbolAtom theTrue { get { return SymbolTable.getSymbol("t"); } }
        public static SymbolAtom _close_with_period_ { get { return SymbolTable.getSymbol("."); } }

        public readonly string name;
        protected internal SymbolAtom(string name) { this.name = name; }
        public override bool symbolicP() { return true; }
        public override bool equalp(Flowable other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return name.GetHashCode(); }

        /// <summary>Whether s is a functor name that stands for itself when nothing binds it.</summary>
        public static bool IsFunctorName(Sexp s)
        {
            SymbolAtom a = s as SymbolAtom;
            return a != null && a.name.Length > 1 && "$%&:".IndexOf(a.name[0]) >= 0;
        }

        /// <summary>
        /// Applying an unbound functor builds its term: a `$…` type head gives an object of the
        /// `$joker` type over the term (TermObject), the other heads give the plain term (f . args).
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            if (!IsFunctorName(this)) return base.apply(args, exp, globals);
            if (name[0] == '$') return new TermObject(this, args, globals ?? Globals.actualglobals);
            return new Compound(this, args);
        }
    }

    [Serializable]
    public sealed partial class symbol_t : SymbolAtom
    {
        internal symbol_t(string name) : base(name) { }
    }

    [Serializable]
    public partial class BooleanAtom : Atom
    {
        public readonly bool value;
        internal BooleanAtom(bool value) { this.value = value; }
    }

    [Serializable]
    public partial class StringAtom : Atom
    {
        public readonly string value;
        public StringAtom(string value) { this.value = value ?? ""; }
        public string toUnquotedString() { return value; }
        public Compound toCharList()
        {
            Compound r = Compound.nil;
            for (int i = value.Length - 1; i >= 0; i--) r = new Compound(new CharacterAtom(value[i]), r);
            return r;
        }
        public override bool equalp(Flowable other) { StringAtom s = other as StringAtom; return s != null && s.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
    }

    [Serializable]
    public partial class IntegerAtom : Atom
    {
        public readonly long value;
        public IntegerAtom(long value) { this.value = value; }
        public IntegerAtom(int value) { this.value = value; }
        public override bool equalp(Flowable other)
        {
            if (other is IntegerAtom) return ((IntegerAtom)other).value == value;
            if (other is FloatAtom) return ((FloatAtom)other).value == value;
            return false;
        }
        public override int GetHashCode() { return value.GetHashCode(); }
    }

    [Serializable]
    public partial class FloatAtom : Atom
    {
        public readonly double value;
        public FloatAtom(double value) { this.value = value; }
        public override bool equalp(Flowable other)
        {
            if (other is FloatAtom) return ((FloatAtom)other).value == value;
            if (other is IntegerAtom) return ((IntegerAtom)other).value == value;
            return false;
        }
        public override int GetHashCode() { return value.GetHashCode(); }
    }

    [Serializable]
    public partial class CharacterAtom : Atom
    {
        public readonly char value;
        public CharacterAtom(char value) { this.value = value; }
        public override bool equalp(Flowable other) { CharacterAtom c = other as CharacterAtom; return c != null && c.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
    }

    /// <summary>(quote x).</summary>
    [Serializable]
    public partial class QuotedAtom : Atom
    {
        public readonly Sexp value;
        public QuotedAtom(Sexp value) { this.value = value; }
        public override Sexp getExpression() { return value; }
        public override bool equalp(Flowable other) { QuotedAtom q = other as QuotedAtom; return q != null && q.value.equalp(value); }
    }

    /// <summary>The cells of a list from start up to, and not including, end.</summary>
    [Serializable]
    public partial class SegmentAtom : Atom
    {
        Compound start, end;
        public SegmentAtom(Compound start, Compound end) { this.start = start ?? Compound.nil; this.end = end ?? Compound.nil; }
        public void setEnd(Compound end) { this.end = end ?? Compound.nil; }
        public Compound getStart() { return start; }
        public Compound getEnd() { return end; }
        public bool isEmpty() { return start == end || start == Compound.nil; }

        public override Compound segmentValue()
        {
            List<Sexp> items = new List<Sexp>();
            for (Compound c = start; c != end && c != Compound.nil; c = c.cdr) items.Add(c.car);
            Compound r = Compound.nil;
            for (int i = items.Count - 1; i >= 0; i--) r = new Compound(items[i], r);
            return r;
        }

        public override Flowable crossAppend(Flowable tail) { return segmentValue().crossAppend(tail); }
        public override bool equalp(Flowable other)
        {
            Sexp o = other as Sexp;
            if (o == null) return false;
            Compound v = o.segmentValue();
            return v != null && segmentValue().equalp(v);
        }
    }

    /// <summary>
    /// A list value (what list, cons, append and hashtable->segment give): the first cell of its
    /// content, which may end in a segment (spliced in when expanded) or an ending cell (the atom
    /// after the dot). The empty list is Compound.nil. Being a Compound, it is read with car/cdr
    /// where the code walks lists; the rules match it with `is ListAtom`.
    /// </summary>
    [Serializable]
    public partial class ListAtom : Compound
    {
        public ListAtom(Sexp car, Compound cdr) : base(car, cdr) { }

        /// <summary>The list value of the cells; nil stays nil.</summary>
        public static Compound Of(Compound cells)
        {
            if (cells == null || cells == nil || cells is ListAtom) return cells ?? nil;
            return new ListAtom(cells.car, cells.cdr);
        }

        /// <summary>The elements with a last segment spliced in; an ending cell stays the last cell.</summary>
        public Compound getExpandedListContent()
        {
            if (!EndsInSegment(this)) return this;
            List<Sexp> items = new List<Sexp>();
            Compound c = this;
            for (; c.cdr != nil; c = c.cdr) items.Add(c.car);
            Compound r = ((SegmentAtom)c.car).segmentValue();
            for (int i = items.Count - 1; i >= 0; i--) r = new Compound(items[i], r);
            return r;
        }

        public Compound toCons() { return this; }
        public bool isProper() { return !EndsInSegment(this) && dottedEnd(this) == null; }

        static bool EndsInSegment(Compound c)
        {
            while (c.cdr != nil) c = c.cdr;
            return !c.ending && c.car is SegmentAtom;
        }

        static Sexp dottedEnd(Compound c)
        {
            while (c.cdr != nil) c = c.cdr;
            return c.ending ? c.car : null;
        }

        public override Compound segmentValue() { return getExpandedListContent(); }
    }

    /// <summary>A vector; its expression is (vector e1 e2 ...).</summary>
    [Serializable]
    public partial class Kvector : Atom
    {
        public readonly Sexp[] items;
        public Kvector(Sexp[] items) { this.items = items; }
        public override Sexp getExpression() { return new Compound(SymbolTable.getSymbol("vector"), Compound.list(items)); }
        public override bool equalp(Flowable other)
        {
            Kvector v = other as Kvector;
            if (v == null || v.items.Length != items.Length) return false;
            for (int i = 0; i < items.Length; i++) if (!items[i].equalp(v.items[i])) return false;
            return true;
        }
    }

    /// <summary>A .NET object carried as a value.</summary>
    [Serializable]
    public partial class ObjectAtom : Atom
    {
        public readonly object value;
        public ObjectAtom(object value) { this.value = value; }
        public override bool equalp(Flowable other) { ObjectAtom o = other as ObjectAtom; return o != null && Equals(o.value, value); }
    }
}
