// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// the reader and printer of s-expression text.
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.Kablok.Runtime.parser
{
    /// <summary>Reads s-expressions from text.</summary>
    public partial class Reader
    {
        readonly string text;
        int pos;

        public Reader(string text) { this.text = text ?? ""; }

        public static Sexp ReadOne(string text)
        {
            Reader r = new Reader(text);
            Sexp s = r.Read();
            if (s == null) throw new KablokException("nothing to read");
            return s;
        }

        public static List<Sexp> ReadAll(string text)
        {
            Reader r = new Reader(text);
            List<Sexp> all = new List<Sexp>();
            Sexp s;
            while ((s = r.Read()) != null) all.Add(s);
            return all;
        }

        void SkipSpace()
        {
            while (pos < text.Length)
            {
                char c = text[pos];
                if (char.IsWhiteSpace(c)) pos++;
                else if (c == ';') { while (pos < text.Length && text[pos] != '\n') pos++; }
                else if (c == '#' && pos + 1 < text.Length && text[pos + 1] == '|')
                {
                    int end = text.IndexOf("|#", pos + 2, StringComparison.Ordinal);
                    pos = end < 0 ? text.Length : end + 2;
                }
                else break;
            }
        }

        /// <summary>The next expression, or null at the end of the text.</summary>
        public Sexp Read()
        {
            SkipSpace();
            if (pos >= text.Length) return null;
            char c = text[pos];
            if (c == '(' || c == '[') { pos++; return ReadList(c == '(' ? ')' : ']'); }
            if (c == ')' || c == ']') throw new KablokException("unexpected " + c + " at " + pos);
            if (c == '\'') { pos++; return new Compound(SymbolTable.getSymbol("quote"), new Compound(Required(), Compound.nil)); }
            if (c == '`') { pos++; return new Compound(SymbolTable.getSymbol("quasiquote"), new Compound(Required(), Compound.nil)); }
            if (c == ',')
            {
                pos++;
                string q = "unquote";
                if (pos < text.Length && text[pos] == '@') { pos++; q = "unquote-splicing"; }
                return new Compound(SymbolTable.getSymbol(q), new Compound(Required(), Compound.nil));
            }
            if (c == '"') { pos++; return ReadString(); }
            if (c == '#' && pos + 1 < text.Length)
            {
                char d = text[pos + 1];
                if (d == '\\') { pos += 2; return ReadChar(); }
                if (d == '(') { pos += 2; Compound items = (Compound)ReadList(')'); List<Sexp> l = new List<Sexp>(); for (Compound x = items; x != Compound.nil; x = x.cdr) l.Add(x.car); return new Kvector(l.ToArray()); }
            }
            return ReadAtom();
        }

        Sexp Required()
        {
            Sexp s = Read();
            if (s == null) throw new KablokException("unexpected end of text");
            return s;
        }

        Sexp ReadList(char close)
        {
            List<Sexp> items = new List<Sexp>();
            Compound tail = Compound.nil;
            while (true)
            {
                SkipSpace();
                if (pos >= text.Length) throw new KablokException("missing " + close);
                char c = text[pos];
                if (c == close) { pos++; break; }
                if (c == '.' && pos + 1 < text.Length && (char.IsWhiteSpace(text[pos + 1]) || text[pos + 1] == '(') && items.Count > 0)
                {
                    pos++;
                    Sexp last = Required();
                    SkipSpace();
                    if (pos >= text.Length || text[pos] != close) throw new KablokException("bad dotted list");
                    pos++;
                    Compound lc = last as Compound;
                    if (lc != null) tail = lc;
                    else
                    {
                        Compound r0 = Compound.Dotted(items[items.Count - 1], last);
                        items.RemoveAt(items.Count - 1);
                        tail = r0;
                    }
                    break;
                }
                items.Add(Required());
            }
            Compound r = tail;
            for (int i = items.Count - 1; i >= 0; i--) r = new Compound(items[i], r);
            return r;
        }

        Sexp ReadString()
        {
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                if (pos >= text.Length) throw new KablokException("unterminated string");
                char c = text[pos++];
                if (c == '"') break;
                if (c == '\\' && pos < text.Length)
                {
                    char e = text[pos++];
                    switch (e)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 't': sb.Append('\t'); break;
                        case 'r': sb.Append('\r'); break;
                        case '"': sb.Append('"'); break;
                        case '\\': sb.Append('\\'); break;
                        default: sb.Append('\\').Append(e); break;
                    }
                }
                else sb.Append(c);
            }
            return new StringAtom(sb.ToString());
        }

        Sexp ReadChar()
        {
            int start = pos;
            pos++;
            while (pos < text.Length && char.IsLetter(text[pos]) && char.IsLetter(text[start])) pos++;
            string name = text.Substring(start, pos - start);
            if (name.Length == 1) return new CharacterAtom(name[0]);
            switch (name.ToLowerInvariant())
            {
                case "space": return new CharacterAtom(' ');
                case "newline": case "linefeed": return new CharacterAtom('\n');
                case "tab": return new CharacterAtom('\t');
                case "return": return new CharacterAtom('\r');
                default: pos = start + 1; return new CharacterAtom(text[start]);
            }
        }

        Sexp ReadAtom()
        {
            int start = pos;
            while (pos < text.Length)
            {
                char c = text[pos];
                if (char.IsWhiteSpace(c) || c == '(' || c == ')' || c == '[' || c == ']' || c == '"' || c == ';' || c == '\'') break;
                pos++;
            }
            string tok = text.Substring(start, pos - start);
            if (tok == "#t") return Globals.TRUE;
            if (tok == "#f") return Globals.FALSE;
            long l;
            if (long.TryParse(tok, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l)) return new IntegerAtom(l);
            double d;
            if ((char.IsDigit(tok[0]) || ((tok[0] == '-' || tok[0] == '+' || tok[0] == '.') && tok.Length > 1 && (char.IsDigit(tok[1]) || tok[1] == '.')))
                && double.TryParse(tok, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return new FloatAtom(d);
            return SymbolTable.getSymbol(tok);
        }
    }

    /// <summary>Writes s-expressions as text: write form (strings quoted) or display form.</summary>
    public static partial class Printer
    {
        public static string ToString(Flowable f) { return Print(f, true); }

        public static string Print(Flowable f, bool write)
        {
            StringBuilder sb = new StringBuilder();
            Append(sb, f, write);
            return sb.ToString();
        }

        static void Append(StringBuilder sb, Flowable f, bool write)
        {
            if (f == null) { sb.Append("#<null>"); return; }
            if (f == KStream.theEmptyStream || f == Compound.Failed) { sb.Append("#<fail>"); return; }
            if (f is KStream) { sb.Append("#<stream>"); return; }
            if (f == Globals.TRUE) { sb.Append("#t"); return; }
            if (f == Globals.FALSE) { sb.Append("#f"); return; }
            SymbolAtom sym = f as SymbolAtom;
            if (sym != null) { sb.Append(sym.name); return; }
            StringAtom str = f as StringAtom;
            if (str != null)
            {
                if (!write) { sb.Append(str.value); return; }
                sb.Append('"');
                foreach (char c in str.value)
                {
                    if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                    else if (c == '\n') sb.Append("\\n");
                    else if (c == '\t') sb.Append("\\t");
                    else sb.Append(c);
                }
                sb.Append('"');
                return;
            }
            if (f is IntegerAtom) { sb.Append(((IntegerAtom)f).value.ToString(CultureInfo.InvariantCulture)); return; }
            if (f is FloatAtom)
            {
                string s = ((FloatAtom)f).value.ToString("R", CultureInfo.InvariantCulture);
                if (s.IndexOf('.') < 0 && s.IndexOf('E') < 0 && s.IndexOf("Inf") < 0 && s.IndexOf("NaN") < 0) s += ".0";
                sb.Append(s);
                return;
            }
            CharacterAtom ch = f as CharacterAtom;
            if (ch != null)
            {
                if (!write) { sb.Append(ch.value); return; }
                sb.Append("#\\");
                if (ch.value == ' ') sb.Append("space"); else if (ch.value == '\n') sb.Append("newline"); else sb.Append(ch.value);
                return;
            }
            QuotedAtom q = f as QuotedAtom;
            if (q != null) { sb.Append('\''); Append(sb, q.value, write); return; }
            SegmentAtom seg = f as SegmentAtom;
            if (seg != null) { sb.Append("(segment"); for (Compound c = seg.segmentValue(); c != Compound.nil; c = c.cdr) { sb.Append(' '); Append(sb, c.car, write); } sb.Append(')'); return; }
            Kvector v = f as Kvector;
            if (v != null) { sb.Append("#("); for (int i = 0; i < v.items.Length; i++) { if (i > 0) sb.Append(' '); Append(sb, v.items[i], write); } sb.Append(')'); return; }
            Compound cp = f as Compound;
            if (cp != null)
            {
                if (cp == Compound.nil) { sb.Append("()"); return; }
                if (cp.car == SymbolTable.getSymbol("quote") && cp.cdr != Compound.nil && cp.cdr.cdr == Compound.nil)
                { sb.Append('\''); Append(sb, cp.cdr.car, write); return; }
                sb.Append('(');
                bool first = true;
                for (Compound c = cp; c != Compound.nil && c != null; c = c.cdr)
                {
                    if (!first) sb.Append(' ');
                    first = false;
                    Append(sb, c.car, write);
                    if (c.dotted != null) { sb.Append(" . "); Append(sb, c.dotted, write); break; }
                }
                sb.Append(')');
                return;
            }
            KObject ko = f as KObject;
            if (ko != null && ko.constructor.functor != null) { Append(sb, new Compound(ko.constructor.functor, ko.args), write); return; }
            ObjectAtom o = f as ObjectAtom;
            if (o != null) { sb.Append("#<object ").Append(o.value).Append('>'); return; }
            if (f is evaluator.PrimitiveProcedure) { sb.Append("#<primitive ").Append(f).Append('>'); return; }
            sb.Append("#<").Append(f.GetType().Name).Append('>');
        }
    }
}
