// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// the builtin procedures of the user environment (lists, vectors, segments, equality, numbers,
// strings, hash tables, bindings, eval/load, throw/fail, ports and format).
using System;
using System.Linq;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.Kablok.Runtime.evaluator
{
    public static partial class Builtins
    {
        static Environment target;
        static readonly Port Console_ = new Port(Console.Out);

        static void Def(string name, Func<Compound, Flowable, Globals, Flowable> f)
        {
            target.defineVariable(SymbolTable.getSymbol(name), new PrimitiveProcedure(name, f));
        }

        static void Def(string name, Func<Compound, Flowable> f) { Def(name, (a, e, g) => f(a)); }

        static partial void InstallAll(Environment env, Globals globals)
        {
            target = env;
            foreach (string k in new[] { ":direction", ":output", ":input", ":if-exists", ":if-does-not-exist", ":append", ":create", ":supersede", ":overwrite", ":error", ":rename" })
                env.defineVariable(SymbolTable.getSymbol(k), SymbolTable.getSymbol(k));
            env.defineVariable(SymbolTable.getSymbol("nil"), Compound.nil);
            InstallLists();
            InstallSegments();
            InstallPredicates();
            InstallNumbers();
            InstallStrings();
            InstallHashes();
            InstallBindings();
            InstallControl();
            InstallOutput();
        }

        // ---- helpers ----

        public static Sexp Arg(Compound args, int n)
        {
            Compound c = args;
            for (int i = 0; i < n && c != Compound.nil; i++) c = c.cdr;
            if (c == Compound.nil) throw new OutOfTheLanguageException(args);
            return c.car;
        }

        static Sexp Opt(Compound args, int n)
        {
            Compound c = args;
            for (int i = 0; i < n && c != Compound.nil; i++) c = c.cdr;
            return c == Compound.nil ? null : c.car;
        }

        static List<Sexp> Items(Compound c)
        {
            List<Sexp> l = new List<Sexp>();
            for (; c != Compound.nil && c != null; c = c.cdr) l.Add(c.car);
            return l;
        }

        /// <summary>The elements of a list, segment, list atom or vector, as a list.</summary>
        public static Compound L(Sexp x)
        {
            if (x == null) return Compound.nil;
            Kvector v = x as Kvector;
            if (v != null) return Compound.list(v.items);
            Compound c = x.segmentValue();
            if (c == null) throw new RuntimeException("not a list: " + Printer.ToString(x));
            return c;
        }

        static Compound List(IList<Sexp> items)
        {
            Compound r = Compound.nil;
            for (int i = items.Count - 1; i >= 0; i--) r = new Compound(items[i], r);
            return r;
        }

        public static SegmentAtom Seg(Compound list) { return new SegmentAtom(list, Compound.nil); }
        static SegmentAtom Seg(IList<Sexp> items) { return Seg(List(items)); }
        static Sexp B(bool b) { return Globals.Bool(b); }
        static bool True(Sexp s) { return s != null && s != Globals.FALSE; }

        /// <summary>The first solution of applying f to args (null when it fails).</summary>
        static Sexp Call(Sexp f, Globals g, params Sexp[] args)
        {
            Flowable r = f.apply(Compound.list(args), null, g);
            return Streams.IsEmpty(r) ? null : r.getHead();
        }

        static long I(Sexp s)
        {
            if (s is IntegerAtom) return ((IntegerAtom)s).value;
            if (s is FloatAtom) return (long)((FloatAtom)s).value;
            throw new RuntimeException("not an integer: " + Printer.ToString(s));
        }

        static string Str(Sexp s)
        {
            if (s is StringAtom) return ((StringAtom)s).value;
            if (s is SymbolAtom) return ((SymbolAtom)s).name;
            return Printer.Print(s, false);
        }

        static Environment EnvOf(Sexp s, Globals g)
        {
            Environment e = s as Environment;
            if (e != null) return e;
            KObject k = s as KObject;
            if (k != null) return k.env;
            return Evaluator.CurrentEnv ?? g.THE_USER_ENVIRONMENT;
        }

        // ---- lists and vectors ----

        static void InstallLists()
        {
            Def("list", a => ListAtom.Of(a));
            Def("list*", a =>
            {
                List<Sexp> l = Items(a);
                Sexp tail = l[l.Count - 1];
                Compound r = tail as Compound ?? (tail is SegmentAtom ? tail.segmentValue() : null);
                if (r == null) { r = Compound.Dotted(l[l.Count - 2], tail); l.RemoveAt(l.Count - 1); }
                for (int i = l.Count - 2; i >= 0; i--) r = new Compound(l[i], r);
                return ListAtom.Of(r);
            });
            Def("cons", a => Compound.Dotted(Arg(a, 0), Arg(a, 1)));
            Def("car", a => L(Arg(a, 0)).car);
            Def("cdr", a => { Sexp x = Arg(a, 0); Compound c = x as Compound; return c != null ? c.Rest() : L(x).cdr; });
            foreach (string name in new[] { "cadr", "cddr", "caddr", "cdddr", "cadddr", "cddddr" })
            {
                string path = name.Substring(1, name.Length - 2);
                Def(name, a =>
                {
                    Sexp x = Arg(a, 0);
                    for (int i = path.Length - 1; i >= 0; i--) x = path[i] == 'a' ? L(x).car : (Sexp)(x as Compound ?? L(x)).Rest();
                    return x;
                });
            }
            Def("set-car!", a => { ((Compound)Arg(a, 0)).car = Arg(a, 1); return Compound.nil; });
            Def("set-cdr!", a =>
            {
                Compound c = (Compound)Arg(a, 0);
                Compound t = Arg(a, 1) as Compound;
                c.cdr = t ?? Compound.Ending(Arg(a, 1));
                return Compound.nil;
            });
            Def("reverse", a => ListAtom.Of(L(Arg(a, 0)).reverse()));
            Def("length", a => new IntegerAtom(L(Arg(a, 0)).Length()));
            Def("append", a =>
            {
                List<Sexp> l = Items(a);
                if (l.Count == 0) return Compound.nil;
                Flowable r = l[l.Count - 1];
                for (int i = l.Count - 2; i >= 0; i--) r = L(l[i]).crossAppend(r);
                Compound rc = r as Compound;
                return rc != null ? ListAtom.Of(rc) : r;
            });
            Def("sort", (a, e, g) => ListAtom.Of(List(Sorted(L(Arg(a, 0)), Arg(a, 1), g))));
            Def("vector", a => new Kvector(Items(a).ToArray()));
            Def("vector-ref", a => ((Kvector)Arg(a, 0)).items[I(Arg(a, 1))]);
            Def("vector-set!", a => { ((Kvector)Arg(a, 0)).items[I(Arg(a, 1))] = Arg(a, 2); return Compound.nil; });
            Def("vector-length", a => new IntegerAtom(((Kvector)Arg(a, 0)).items.Length));
            Def("epair", a => new Compound(SymbolTable.getSymbol("epair"), a));
            Def("bag", a => new Compound(SymbolTable.getSymbol("bag"), a));
        }

        static List<Sexp> Sorted(Compound list, Sexp less, Globals g)
        {
            List<Sexp> l = Items(list);
            // A stable insertion sort: the order of equal elements is kept.
            for (int i = 1; i < l.Count; i++)
            {
                Sexp x = l[i];
                int j = i - 1;
                while (j >= 0 && True(Call(less, g, x, l[j]))) { l[j + 1] = l[j]; j--; }
                l[j + 1] = x;
            }
            return l;
        }

        // ---- segments ----

        static Sexp IndexArgOrder(Compound a, out Sexp seq)
        {
            Sexp x = Arg(a, 0), y = Arg(a, 1);
            if (x is IntegerAtom) { seq = y; return x; }
            seq = x;
            return y;
        }

        static bool Contains(List<Sexp> l, Sexp x)
        {
            foreach (Sexp s in l) if (s.equalp(x)) return true;
            return false;
        }

        static void Flatten(Sexp x, List<Sexp> into)
        {
            if (x is SegmentAtom || (x is Compound && x != Compound.nil && !(((Compound)x).car is SymbolAtom)))
                foreach (Sexp s in Items(L(x))) Flatten(s, into);
            else if (!(x is SegmentAtom)) into.Add(x);
        }

        static void InstallSegments()
        {
            Def("segment", a => Seg(a));
            Def("list->segment", a => Seg(L(Arg(a, 0))));
            Def("segment->list", a => ListAtom.Of(L(Arg(a, 0))));
            Def("segment-first", a => L(Arg(a, 0)).car);
            Def("segment-rest", a => Seg(L(Arg(a, 0)).cdr));
            Def("segment-length", a => new IntegerAtom(L(Arg(a, 0)).Length()));
            Def("empty-segment?", a => B(L(Arg(a, 0)) == Compound.nil));
            Def("cons-segment", a => Seg(new Compound(Arg(a, 0), L(Arg(a, 1)))));
            Def("append-segment", a =>
            {
                List<Sexp> l = new List<Sexp>();
                foreach (Sexp s in Items(a)) l.AddRange(Items(L(s)));
                return Seg(l);
            });
            // (map-segment f seg1 seg2 ...): f on the first items of each, then the second ones...
            // up to the shortest (translate-files maps over sources, targets and names at once).
            Def("map-segment", (a, e, g) =>
            {
                List<Sexp> l = new List<Sexp>();
                List<List<Sexp>> segs = new List<List<Sexp>>();
                for (Compound c = a.cdr; c != Compound.nil; c = c.cdr) segs.Add(Items(L(c.car)));
                int n = segs.Count == 0 ? 0 : segs.Min(x => x.Count);
                for (int i = 0; i < n; i++) { Sexp r = Call(Arg(a, 0), g, segs.Select(x => x[i]).ToArray()); if (r != null) l.Add(r); }
                return Seg(l);
            });
            Def("segment-iterate", (a, e, g) =>
            {
                foreach (Sexp s in Items(L(Arg(a, 1)))) Arg(a, 0).apply(Compound.list(s), null, g).forceAllSolutions();
                return Compound.nil;
            });
            Def("segment-includes?", a => B(Contains(Items(L(Arg(a, 1))), Arg(a, 0))));
            Def("segment-nth-first", a =>
            {
                Sexp seq; long n = I(IndexArgOrder(a, out seq));
                List<Sexp> l = Items(L(seq));
                return Seg(l.GetRange(0, (int)Math.Min(n, l.Count)));
            });
            Def("segment-nth-rest", a =>
            {
                Sexp seq; long n = I(IndexArgOrder(a, out seq));
                Compound c = L(seq);
                for (long i = 0; i < n && c != Compound.nil; i++) c = c.cdr;
                return Seg(c);
            });
            Def("segment-ref", a =>
            {
                Sexp seq; long n = I(IndexArgOrder(a, out seq));
                List<Sexp> l = Items(L(seq));
                if (n < 0 || n >= l.Count) throw new RuntimeException("segment-ref: index " + n + " out of range");
                return l[(int)n];
            });
            Def("segment-reverse", a => Seg(L(Arg(a, 0)).reverse()));
            Def("segment-flatten", a => { List<Sexp> l = new List<Sexp>(); foreach (Sexp s in Items(L(Arg(a, 0)))) Flatten(s, l); return Seg(l); });
            Def("segment-sort", (a, e, g) => Seg(Sorted(L(Arg(a, 0)), Arg(a, 1), g)));
            Def("segment-unique", a =>
            {
                List<Sexp> l = new List<Sexp>();
                foreach (Sexp s in Items(L(Arg(a, 0)))) if (!Contains(l, s)) l.Add(s);
                return Seg(l);
            });
            Func<Compound, Flowable> minus = a =>
            {
                List<Sexp> other = Items(L(Arg(a, 1))), l = new List<Sexp>();
                foreach (Sexp s in Items(L(Arg(a, 0)))) if (!Contains(other, s)) l.Add(s);
                return Seg(l);
            };
            Def("segment-minus", minus);
            Def("segment-difference", minus);
            Def("segment-intersection", a =>
            {
                List<Sexp> other = Items(L(Arg(a, 1))), l = new List<Sexp>();
                foreach (Sexp s in Items(L(Arg(a, 0)))) if (Contains(other, s) && !Contains(l, s)) l.Add(s);
                return Seg(l);
            });
            Def("segments-union", a =>
            {
                List<Sexp> l = new List<Sexp>();
                foreach (Sexp seg in Items(a)) foreach (Sexp s in Items(L(seg))) if (!Contains(l, s)) l.Add(s);
                return Seg(l);
            });
            Def("hashtable->segment", a =>
            {
                List<Sexp> l = new List<Sexp>();
                foreach (DictionaryEntry d in ((Khash)Arg(a, 0)).entries()) l.Add(Compound.Dotted((Sexp)d.Key, (Sexp)d.Value));
                return Seg(l);
            });
            Def("segment->hashtable", a =>
            {
                KTable t = new KTable(true);
                foreach (Sexp s in Items(L(Arg(a, 0)))) { Compound p = (Compound)s; t.put(p.car, p.Rest()); }
                return t;
            });
        }

        // ---- equality and types ----

        /// <summary>eqv?: the same object, or numbers, characters or strings of equal value.</summary>
        public static bool Eqv(Sexp x, Sexp y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x is IntegerAtom || x is FloatAtom || x is CharacterAtom || x is StringAtom) return x.equalp(y);
            return false;
        }

        static void InstallPredicates()
        {
            Def("eq?", a => B(Eqv(Arg(a, 0), Arg(a, 1))));
            Def("eqv?", a => B(Eqv(Arg(a, 0), Arg(a, 1))));
            Def("equal?", a => B(Arg(a, 0).equalp(Arg(a, 1))));
            Def("not", a => B(Arg(a, 0) == Globals.FALSE));
            Def("null?", a => { Sexp x = Arg(a, 0); return B(x == Compound.nil || (x is SegmentAtom && ((SegmentAtom)x).segmentValue() == Compound.nil)); });
            Def("pair?", a => B(Arg(a, 0) is Compound && Arg(a, 0) != Compound.nil));
            Def("string?", a => B(Arg(a, 0) is StringAtom));
            Def("symbol?", a => B(Arg(a, 0) is SymbolAtom));
            Def("number?", a => B(Arg(a, 0) is IntegerAtom || Arg(a, 0) is FloatAtom));
            Def("integer?", a => B(Arg(a, 0) is IntegerAtom || (Arg(a, 0) is FloatAtom && Math.Floor(((FloatAtom)Arg(a, 0)).value) == ((FloatAtom)Arg(a, 0)).value)));
            Def("real?", a => B(Arg(a, 0) is IntegerAtom || Arg(a, 0) is FloatAtom));
            Def("boolean?", a => B(Arg(a, 0) is BooleanAtom));
            Def("char?", a => B(Arg(a, 0) is CharacterAtom));
            Def("segment?", a => B(Arg(a, 0) is SegmentAtom));
            Def("vector?", a => B(Arg(a, 0) is Kvector));
            Def("procedure?", a => B(Arg(a, 0) is ClosureAtom || Arg(a, 0) is PrimitiveProcedure || Arg(a, 0) is LambdaProcedure || Arg(a, 0) is ClauseSet));
            // Whether x is a typed value, an object of a type (pre-process-object leaves untyped atoms alone).
            Def("typed?", a => B(Arg(a, 0) is KObject || Arg(a, 0).typedExpressionp()));
        }

        // ---- numbers ----

        static Sexp Num(double d, bool isFloat) { return isFloat ? (Sexp)new FloatAtom(d) : new IntegerAtom((long)d); }
        static double D(Sexp s) { return s is FloatAtom ? ((FloatAtom)s).value : I(s); }

        static Func<Compound, Flowable> Fold(Func<long, long, long> li, Func<double, double, double> df, long unit)
        {
            return a =>
            {
                List<Sexp> l = Items(a);
                if (l.Count == 0) return new IntegerAtom(unit);
                Sexp acc = l.Count == 1 ? (Sexp)new IntegerAtom(unit) : l[0];
                for (int i = l.Count == 1 ? 0 : 1; i < l.Count; i++)
                {
                    Sexp x = l[i];
                    acc = acc is FloatAtom || x is FloatAtom ? (Sexp)new FloatAtom(df(D(acc), D(x))) : new IntegerAtom(li(I(acc), I(x)));
                }
                return acc;
            };
        }

        static Func<Compound, Flowable> Compare(Func<double, double, bool> op)
        {
            return a =>
            {
                List<Sexp> l = Items(a);
                for (int i = 0; i + 1 < l.Count; i++) if (!op(D(l[i]), D(l[i + 1]))) return Globals.FALSE;
                return Globals.TRUE;
            };
        }

        static void InstallNumbers()
        {
            Def("+", Fold((x, y) => x + y, (x, y) => x + y, 0));
            Def("-", Fold((x, y) => x - y, (x, y) => x - y, 0));
            Def("*", Fold((x, y) => x * y, (x, y) => x * y, 1));
            Def("/", a =>
            {
                Sexp x = Arg(a, 0), y = Arg(a, 1);
                if (x is IntegerAtom && y is IntegerAtom && I(x) % I(y) == 0) return new IntegerAtom(I(x) / I(y));
                return new FloatAtom(D(x) / D(y));
            });
            Def("quotient", a => new IntegerAtom(I(Arg(a, 0)) / I(Arg(a, 1))));
            Def("remainder", a => new IntegerAtom(I(Arg(a, 0)) % I(Arg(a, 1))));
            Def("modulo", a => { long m = I(Arg(a, 1)), r = I(Arg(a, 0)) % m; return new IntegerAtom(r != 0 && (r < 0) != (m < 0) ? r + m : r); });
            Def("abs", a => Num(Math.Abs(D(Arg(a, 0))), Arg(a, 0) is FloatAtom));
            Def("max", a => { Sexp m = Arg(a, 0); foreach (Sexp x in Items(a)) if (D(x) > D(m)) m = x; return m; });
            Def("min", a => { Sexp m = Arg(a, 0); foreach (Sexp x in Items(a)) if (D(x) < D(m)) m = x; return m; });
            Def("=", Compare((x, y) => x == y));
            Def("<>", a => B(D(Arg(a, 0)) != D(Arg(a, 1))));
            Def("<", Compare((x, y) => x < y));
            Def(">", Compare((x, y) => x > y));
            Def("<=", Compare((x, y) => x <= y));
            Def(">=", Compare((x, y) => x >= y));
            Def("zero?", a => B(D(Arg(a, 0)) == 0));
            Def("even?", a => B(I(Arg(a, 0)) % 2 == 0));
            Def("odd?", a => B(I(Arg(a, 0)) % 2 != 0));
        }

        // ---- strings and characters ----

        static void InstallStrings()
        {
            Def("string-append", a => { StringBuilder sb = new StringBuilder(); foreach (Sexp s in Items(a)) sb.Append(Str(s)); return new StringAtom(sb.ToString()); });
            Def("string", a => { StringBuilder sb = new StringBuilder(); foreach (Sexp s in Items(a)) sb.Append(Str(s)); return new StringAtom(sb.ToString()); });
            Def("string=?", a => B(Str(Arg(a, 0)) == Str(Arg(a, 1))));
            Def("string<?", a => B(string.CompareOrdinal(Str(Arg(a, 0)), Str(Arg(a, 1))) < 0));
            Def("string-ci=?", a => B(string.Compare(Str(Arg(a, 0)), Str(Arg(a, 1)), StringComparison.OrdinalIgnoreCase) == 0));
            Def("string-ci<=?", a => B(string.Compare(Str(Arg(a, 0)), Str(Arg(a, 1)), StringComparison.OrdinalIgnoreCase) <= 0));
            Def("string-downcase", a => new StringAtom(Str(Arg(a, 0)).ToLowerInvariant()));
            Def("string-upcase", a => new StringAtom(Str(Arg(a, 0)).ToUpperInvariant()));
            Def("string-length", a => new IntegerAtom(Str(Arg(a, 0)).Length));
            Def("substring", a =>
            {
                string s = Str(Arg(a, 0));
                int start = (int)I(Arg(a, 1));
                int end = Opt(a, 2) == null ? s.Length : (int)I(Arg(a, 2));
                return new StringAtom(s.Substring(start, end - start));
            });
            Def("make-string", a => new StringAtom(new string(Opt(a, 1) == null ? ' ' : ((CharacterAtom)Arg(a, 1)).value, (int)I(Arg(a, 0)))));
            Def("string->symbol", a => SymbolTable.getSymbol(Str(Arg(a, 0))));
            Def("symbol->string", a => new StringAtom(Str(Arg(a, 0))));
            Def("number->string", a => new StringAtom(Printer.Print(Arg(a, 0), false)));
            Def("string->number", a =>
            {
                Sexp n = Reader.ReadAll(Str(Arg(a, 0))).Count == 1 ? Reader.ReadOne(Str(Arg(a, 0))) : null;
                return n is IntegerAtom || n is FloatAtom ? n : Globals.FALSE;
            });
            Def("split-string", a =>
            {
                string sep = Opt(a, 1) == null ? " " : Str(Arg(a, 1));
                List<Sexp> l = new List<Sexp>();
                foreach (string part in Str(Arg(a, 0)).Split(new[] { sep }, StringSplitOptions.None)) l.Add(new StringAtom(part));
                return List(l);
            });
            Def("char->integer", a => new IntegerAtom((long)((CharacterAtom)Arg(a, 0)).value));
            Def("integer->char", a => new CharacterAtom((char)I(Arg(a, 0))));
            Def("char-upcase", a => new CharacterAtom(char.ToUpperInvariant(((CharacterAtom)Arg(a, 0)).value)));
            Def("char-downcase", a => new CharacterAtom(char.ToLowerInvariant(((CharacterAtom)Arg(a, 0)).value)));
        }

        // ---- hash tables ----

        static Khash Table(Compound a, out List<Sexp> rest)
        {
            rest = new List<Sexp>();
            Khash t = null;
            foreach (Sexp s in Items(a)) { if (t == null && s is Khash) t = (Khash)s; else rest.Add(s); }
            if (t == null) throw new RuntimeException("no hash table in " + Printer.ToString(a));
            return t;
        }

        static void InstallHashes()
        {
            Def("makehash", a => new KTable(false));
            Def("makehash-equal", a => new KTable(true));
            Def("hash-table", a =>
            {
                KTable t = new KTable(true);
                List<Sexp> l = Items(a);
                bool pairs = l.TrueForAll(x => x is Compound && x != Compound.nil);
                if (pairs) foreach (Sexp s in l) t.put(((Compound)s).car, ((Compound)s).Rest());
                else for (int i = 0; i + 1 < l.Count; i += 2) t.put(l[i], l[i + 1]);
                return t;
            });
            Def("gethash", a =>
            {
                List<Sexp> r; Khash t = Table(a, out r);
                Sexp v = t.get(r[0]);
                return v ?? (r.Count > 1 ? r[1] : Compound.nil);
            });
            Def("puthash", a => { List<Sexp> r; Khash t = Table(a, out r); t.put(r[0], r[1]); return r[1]; });
            Def("remhash", a => { List<Sexp> r; Khash t = Table(a, out r); t.remove(r[0]); return Compound.nil; });
            Def("clrhash", a => { List<Sexp> r; Khash t = Table(a, out r); t.clear(); return t; });
            Def("hash-table-count", a => { List<Sexp> r; return new IntegerAtom(Table(a, out r).count()); });
            Def("hash-table-copy", a =>
            {
                List<Sexp> r; Khash t = Table(a, out r);
                KTable c = new KTable(!(t is KTable) || ((KTable)t).equal);
                foreach (DictionaryEntry d in t.entries()) c.put((Sexp)d.Key, (Sexp)d.Value);
                return c;
            });
            Def("maphash", (a, e, g) =>
            {
                List<Sexp> r; Khash t = Table(a, out r);
                List<DictionaryEntry> all = new List<DictionaryEntry>();
                foreach (DictionaryEntry d in t.entries()) all.Add(d);
                foreach (DictionaryEntry d in all) r[0].apply(Compound.list((Sexp)d.Key, (Sexp)d.Value), null, g).forceAllSolutions();
                return Compound.nil;
            });
        }

        // ---- bindings and environments ----

        static PairFrame FrameOf(Sexp s)
        {
            PairFrame f = s as PairFrame;
            if (f != null) return f;
            Environment e = s as Environment;
            PairFrame r = PairFrame.nil;
            if (e != null) { foreach (Sexp n in e.LocalNames()) r = r.addBinding(new Binding(n, e.Find(n).value)); return r; }
            foreach (Sexp b in Items(L(s))) foreach (Binding x in FrameOf(b).Bindings()) r = r.addBinding(x);
            return r;
        }

        static void Sym(Compound a, out Sexp sym, out Sexp other)
        {
            Sexp x = Arg(a, 0), y = Arg(a, 1);
            if (x is SymbolAtom) { sym = x; other = y; } else { sym = y; other = x; }
        }

        static void InstallBindings()
        {
            Def("<-", a => PairFrame.nil.addBinding(new Binding(Arg(a, 0), Arg(a, 1))));
            Def("<-*", a =>
            {
                PairFrame r = PairFrame.nil;
                foreach (Sexp s in Items(a)) foreach (Binding b in FrameOf(s).Bindings()) r = r.addBinding(b);
                return r;
            });
            Def("<-**", a =>
            {
                List<Sexp> l = Items(a);
                Environment e = new Environment();
                for (int i = l.Count - 1; i >= 0; i--) e = l[i] is Environment ? (Environment)l[i] : e.adjoin(FrameOf(l[i]));
                return e;
            });
            Def("nullenv", a => new Environment());
            Def("system-environment", (a, e, g) => g.THE_USER_ENVIRONMENT);
            Def("frame-of", a => FrameOf(Arg(a, 0)));
            Func<Compound, Flowable, Globals, Flowable> get = (a, e, g) =>
            {
                Sexp sym, where; Sym(a, out sym, out where);
                Binding b = EnvOf(where, g).Find(sym);
                return b == null ? Globals.FALSE : b.value;
            };
            Def("get", get);
            Def("lookup", get);
            Def("lookup-variable", (a, e, g) => { Sexp sym, where; Sym(a, out sym, out where); return EnvOf(where, g).lookupVariable(sym); });
            Def("set", (a, e, g) =>
            {
                // (set name value) sets in the current environment, even when value is an object
                // ((set symbtype *variant*), 027 EvaluationClosure.cs:170); a third argument is
                // the environment (or object) to set in.
                List<Sexp> l = Items(a);
                Sexp env = l.Count > 2 ? l.Find(x => x is Environment || x is KObject) : null;
                l.Remove(env);
                Environment en = EnvOf(env, g);
                if (en.IsBound(l[0])) en.setVariable(l[0], l[1]); else en.defineVariable(l[0], l[1]);
                return l[1];
            });
        }

        // ---- control: eval, load, throw, fail, apply ----

        /// <summary>Reads every expression of a file and evaluates them in env; gives the value of the last.</summary>
        public static Flowable Load(string file, Environment env, Globals globals)
        {
            string path = file;
            if (!File.Exists(path) && Path.DirectorySeparatorChar == '/') path = file.Replace('\\', '/');
            Flowable r = Compound.nil;
            if (!File.Exists(path)) throw new KablokFileException("load: no file " + file);
            foreach (Sexp s in Reader.ReadAll(File.ReadAllText(path))) r = Evaluator.Eval(s, env, globals).forceAllSolutions();
            return r;
        }

        /// <summary>Runs the compiled program "Assembly:Class" in env, so what it defines lands there.</summary>
        public static Flowable LoadCompiled(string spec, Environment env, Globals globals)
        {
            int colon = spec.IndexOf(':');
            string asmName = colon < 0 ? spec : spec.Substring(0, colon);
            string className = colon < 0 ? spec : spec.Substring(colon + 1);
            Assembly asm = null;
            foreach (string dir in new[] { Path.GetDirectoryName(typeof(Builtins).Assembly.Location), AppDomain.CurrentDomain.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                string p = Path.Combine(dir ?? ".", asmName + ".dll");
                if (File.Exists(p)) { asm = Assembly.LoadFrom(p); break; }
            }
            if (asm == null) asm = Assembly.Load(asmName);
            Type t = asm.GetType(className) ?? asm.GetType(className + "." + className);
            if (t == null)
                foreach (Type x in asm.GetTypes())
                    if (x.Name == className && (typeof(MainBase).IsAssignableFrom(x) || typeof(FileBase).IsAssignableFrom(x))) { t = x; break; }
            if (t == null) throw new KablokException("load-compiled: no class " + className + " in " + asmName);
            object o = Activator.CreateInstance(t);
            MainBase m = o as MainBase;
            if (m != null)
            {
                m.env = env;
                m.globals = globals;
                Flowable r = m.mainmethod(new SegmentAtom(Compound.nil, Compound.nil));
                return r == null ? Globals.TRUE : r.forceAllSolutions();
            }
            FileBase f = o as FileBase;
            if (f != null) { f.initialize(env, globals); return Globals.TRUE; }
            throw new KablokException("load-compiled: " + t.FullName + " is neither a MainBase nor a FileBase");
        }

        static void InstallControl()
        {
            Def("eval", (a, e, g) => Evaluator.Eval(Arg(a, 0), EnvOf(Opt(a, 1), g), g));
            Def("load", (a, e, g) => Load(Str(Arg(a, 0)), Evaluator.CurrentEnv ?? g.THE_USER_ENVIRONMENT, g));
            Def("load-compiled", (a, e, g) => LoadCompiled(Str(Arg(a, 0)), Evaluator.CurrentEnv ?? g.THE_USER_ENVIRONMENT, g));
            Def("throw", a => { throw new UserThrownKablokException(Arg(a, 0), Opt(a, 1) ?? Compound.nil); });
            Def("fail", a => KStream.theEmptyStream);
            Def("kapply", (a, e, g) =>
            {
                List<Sexp> l = Items(a);
                Compound args = L(l[l.Count - 1]);
                for (int i = l.Count - 2; i >= 1; i--) args = new Compound(l[i], args);
                return l[0].apply(args, null, g);
            });
            Def("stream->list", a => { Sexp x = Arg(a, 0); return x is SegmentAtom ? x.segmentValue() : Compound.list(x); });
            Def("stream-function", a =>
            {
                Sexp f = Arg(a, 0);
                return new PrimitiveProcedure("stream-function", (args, e, g) => f.apply(args, ClauseSet.CallXOperator, g));
            });
        }

        // ---- output ----

        /// <summary>A writer on file; options are keywords such as :if-exists :append, or an encoding name.</summary>
        public static TextWriter OpenOutput(Sexp file, Compound options)
        {
            bool append = false;
            Encoding enc = new UTF8Encoding(false);
            List<Sexp> l = Items(options);
            for (int i = 0; i < l.Count; i++)
            {
                SymbolAtom k = l[i] as SymbolAtom;
                if (k != null && k.name == ":if-exists" && i + 1 < l.Count) append = l[i + 1] == SymbolTable.getSymbol(":append");
                StringAtom s = l[i] as StringAtom;
                if (s != null) enc = s.value.ToUpperInvariant() == "UTF-16LE" ? new UnicodeEncoding(false, true) : Encoding.GetEncoding(s.value);
            }
            string path = Str(file);
            if (Path.DirectorySeparatorChar == '/') path = path.Replace('\\', '/');
            return new StreamWriter(path, append, enc);
        }

        /// <summary>control with its ~ directives done: ~A display, ~S write, ~D a number, ~% newline, ~~ a tilde.</summary>
        public static string Format(string control, List<Sexp> args)
        {
            StringBuilder sb = new StringBuilder();
            int next = 0;
            for (int i = 0; i < control.Length; i++)
            {
                char c = control[i];
                if (c != '~' || i + 1 >= control.Length) { sb.Append(c); continue; }
                char d = char.ToUpperInvariant(control[++i]);
                switch (d)
                {
                    case 'A': sb.Append(Printer.Print(args[next++], false)); break;
                    case 'S': sb.Append(Printer.Print(args[next++], true)); break;
                    case 'D': sb.Append(Printer.Print(args[next++], false)); break;
                    case '%': sb.Append('\n'); break;
                    case '~': sb.Append('~'); break;
                    default: throw new KablokException("format: unknown directive ~" + control[i]);
                }
            }
            return sb.ToString();
        }

        static TextWriter Out(Sexp port) { return port == null ? Console.Out : ((Port)port).writer; }

        static void InstallOutput()
        {
            Def("current-output-port", a => Console_);
            Def("write", a => { Out(Opt(a, 1)).Write(Printer.Print(Arg(a, 0), true)); return Compound.nil; });
            Def("display", a => { Out(Opt(a, 1)).Write(Printer.Print(Arg(a, 0), false)); return Compound.nil; });
            Def("newline", a => { Out(Opt(a, 0)).Write('\n'); return Compound.nil; });
            Def("format", a =>
            {
                Sexp dest = Arg(a, 0);
                List<Sexp> rest = Items(a.cdr.cdr);
                string text = Format(Str(Arg(a, 1)), rest);
                if (dest == Globals.FALSE || dest == Compound.nil) return new StringAtom(text);
                (dest == Globals.TRUE ? Console.Out : ((Port)dest).writer).Write(text);
                return Compound.nil;
            });
            Def("call-with-output-file", (a, e, g) =>
            {
                using (TextWriter w = OpenOutput(Arg(a, 0), a.cdr.cdr))
                    return Arg(a, 1).apply(Compound.list(new Port(w)), null, g).forceAllSolutions();
            });
            Def("with-open-file", a => Opt(a, 1) ?? Compound.nil);
        }
    }

    /// <summary>A hash table of the builtins: keys compare as eqv? (makehash) or equal? (makehash-equal).</summary>
    [Serializable]
    public partial class KTable : Khash
    {
        public readonly bool equal;
        public KTable(bool equal) { this.equal = equal; }

        [Serializable]
        sealed class Key
        {
            public readonly Sexp key;
            readonly bool equal;
            public Key(Sexp key, bool equal) { this.key = key; this.equal = equal; }
            public override bool Equals(object obj)
            {
                Key k = obj as Key;
                return k != null && (equal ? key.equalp(k.key) : Builtins.Eqv(key, k.key));
            }
            public override int GetHashCode()
            {
                if (equal || key is StringAtom || key is IntegerAtom || key is FloatAtom || key is CharacterAtom) return Printer.Print(key, true).GetHashCode();
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(key);
            }
        }

        public override void put(Sexp key, Sexp value) { hashTable[new Key(key, equal)] = value; }
        public override Sexp get(Sexp key) { return (Sexp)hashTable[new Key(key, equal)]; }
        public override void remove(Sexp key) { hashTable.Remove(new Key(key, equal)); }
        public override IEnumerable entries()
        {
            foreach (DictionaryEntry e in hashTable) yield return new DictionaryEntry(((Key)e.Key).key, e.Value);
        }
    }
}
