// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// the special forms of the evaluator of source text, procedures made by lambda, procedures
// written in .NET and output ports.
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.Kablok.Runtime.evaluator
{
    /// <summary>A procedure written in .NET: a name and a delegate over the argument list.</summary>
    [Serializable]
    public partial class PrimitiveProcedure : Atom
    {
        public readonly string name;
        readonly Func<Compound, Flowable, Globals, Flowable> body;

        public PrimitiveProcedure(string name, Func<Compound, Flowable, Globals, Flowable> body) { this.name = name; this.body = body; }

        public override Flowable apply(Compound args, Flowable exp, Globals globals) { return body(args, exp, globals); }
        public override string ToString() { return name; }
    }

    /// <summary>A procedure made by lambda (or define) in source text: parameters, body, environment.</summary>
    [Serializable]
    public partial class LambdaProcedure : Atom
    {
        readonly Sexp parameters;
        readonly Compound body;
        readonly Environment env;

        public LambdaProcedure(Sexp parameters, Compound body, Environment env) { this.parameters = parameters; this.body = body; this.env = env; }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Environment e = new Environment(env);
            Sexp p = parameters;
            Compound a = args;
            while (true)
            {
                Compound pc = p as Compound;
                if (pc == null) { if (p is SymbolAtom) e.defineVariable(p, a); break; }
                if (pc == Compound.nil) { if (a != Compound.nil) throw new OutOfTheLanguageException(new Compound(this, args)); break; }
                if (a == Compound.nil) throw new OutOfTheLanguageException(new Compound(this, args));
                e.defineVariable(pc.car, a.car);
                a = a.cdr;
                p = pc.dotted ?? pc.cdr;
            }
            return Evaluator.EvalBody(body, e, globals);
        }
    }

    /// <summary>An output port on a .NET writer (a file, the console or a string).</summary>
    [Serializable]
    public partial class Port : Atom
    {
        [NonSerialized] public readonly TextWriter writer;
        public Port(TextWriter writer) { this.writer = writer; }
        public override string ToString() { return "#<port>"; }
    }

    public static partial class Evaluator
    {
        static SymbolAtom S(string name) { return SymbolTable.getSymbol(name); }

        static readonly SymbolAtom Quote = S("quote"), Quasiquote = S("quasiquote"), Unquote = S("unquote"), UnquoteSplicing = S("unquote-splicing"),
            If = S("if"), Define = S("define"), SetBang = S("set!"), Lambda = S("lambda"), Begin = S("begin"), Let = S("let"), LetStar = S("let*"),
            Cond = S("cond"), Else = S("else"), And = S("and"), Or = S("or"), When = S("when"), Unless = S("unless"), WithOpenFile = S("with-open-file");

        /// <summary>The environment of the innermost evaluation running now (for load, eval and load-compiled called from text).</summary>
        [ThreadStatic] public static Environment CurrentEnv;

        /// <summary>Evaluates the expressions of body in order; gives the value of the last (nil for none).</summary>
        public static Flowable EvalBody(Compound body, Environment env, Globals globals)
        {
            Flowable r = Compound.nil;
            for (Compound c = body; c != Compound.nil; c = c.cdr)
            {
                r = Eval(c.car, env, globals);
                if (c.cdr != Compound.nil) r.forceAllSolutions();
            }
            return r;
        }

        /// <summary>The value an expression gives: its first solution, or null when it fails.</summary>
        static Sexp Value(Sexp exp, Environment env, Globals globals)
        {
            Flowable f = Eval(exp, env, globals);
            return Streams.IsEmpty(f) ? null : f.getHead();
        }

        static Sexp Arg(Compound exp, int n)
        {
            Compound c = exp;
            for (int i = 0; i < n; i++) c = c.cdr;
            if (c == Compound.nil) throw new OutOfTheLanguageException(exp);
            return c.car;
        }

        static partial void SpecialForm(SymbolAtom head, Compound exp, Environment env, Globals globals, ref Flowable result, ref bool handled)
        {
            // A name bound in the environment is a procedure call, even when it names a form.
            if (head != Quote && head != WithOpenFile && env.IsBound(head)) return;
            handled = true;
            if (head == Quote) { result = Arg(exp, 1); return; }
            if (head == Quasiquote) { result = QuasiQuote(Arg(exp, 1), env, globals); return; }
            if (head == If)
            {
                Sexp test = Value(Arg(exp, 1), env, globals);
                if (test == null) { result = KStream.theEmptyStream; return; }
                if (test != Globals.FALSE) result = Eval(Arg(exp, 2), env, globals);
                else result = exp.cdr.cdr.cdr == Compound.nil ? (Flowable)Globals.FALSE : Eval(Arg(exp, 3), env, globals);
                return;
            }
            if (head == Define)
            {
                Sexp target = Arg(exp, 1);
                Compound fc = target as Compound;
                if (fc != null && fc != Compound.nil)
                    result = env.defineVariable(fc.car, new LambdaProcedure(fc.dotted ?? fc.cdr, exp.cdr.cdr, env));
                else
                    result = env.defineVariable(target, exp.cdr.cdr == Compound.nil ? (Sexp)Compound.nil : Value(Arg(exp, 2), env, globals));
                return;
            }
            if (head == SetBang) { result = env.setVariable(Arg(exp, 1), Value(Arg(exp, 2), env, globals)); return; }
            if (head == Lambda) { result = new LambdaProcedure(Arg(exp, 1), exp.cdr.cdr, env); return; }
            if (head == Begin) { result = EvalBody(exp.cdr, env, globals); return; }
            if (head == Let || head == LetStar)
            {
                Environment e = new Environment(env);
                for (Compound b = (Compound)Arg(exp, 1); b != Compound.nil; b = b.cdr)
                {
                    Compound pair = b.car as Compound;
                    if (pair == null) { e.defineVariable(b.car, Compound.nil); continue; }
                    e.defineVariable(pair.car, pair.cdr == Compound.nil ? (Sexp)Compound.nil : Value(pair.cdr.car, head == Let ? env : e, globals));
                }
                result = EvalBody(exp.cdr.cdr, e, globals);
                return;
            }
            if (head == Cond)
            {
                result = Globals.FALSE;
                for (Compound c = exp.cdr; c != Compound.nil; c = c.cdr)
                {
                    Compound clause = (Compound)c.car;
                    Sexp test = clause.car == Else ? Globals.TRUE : Value(clause.car, env, globals);
                    if (test == null || test == Globals.FALSE) continue;
                    result = clause.cdr == Compound.nil ? test : EvalBody(clause.cdr, env, globals);
                    return;
                }
                return;
            }
            if (head == And)
            {
                result = Globals.TRUE;
                for (Compound c = exp.cdr; c != Compound.nil; c = c.cdr)
                {
                    Sexp v = Value(c.car, env, globals);
                    if (v == null || v == Globals.FALSE) { result = Globals.FALSE; return; }
                    result = v;
                }
                return;
            }
            if (head == Or)
            {
                result = Globals.FALSE;
                for (Compound c = exp.cdr; c != Compound.nil; c = c.cdr)
                {
                    Sexp v = Value(c.car, env, globals);
                    if (v != null && v != Globals.FALSE) { result = v; return; }
                }
                return;
            }
            if (head == When || head == Unless)
            {
                Sexp test = Value(Arg(exp, 1), env, globals);
                bool yes = test != null && test != Globals.FALSE;
                result = yes == (head == When) ? EvalBody(exp.cdr.cdr, env, globals) : Globals.FALSE;
                return;
            }
            if (head == WithOpenFile)
            {
                // (with-open-file (port filename :direction :output :if-exists :append ...) body...)
                Compound spec = (Compound)Arg(exp, 1);
                Sexp file = Value(Arg(spec, 1), env, globals);
                Compound options = Compound.nil;
                List<Sexp> opts = new List<Sexp>();
                for (Compound o = spec.cdr.cdr; o != Compound.nil; o = o.cdr) opts.Add(o.car is SymbolAtom && ((SymbolAtom)o.car).name.StartsWith(":") ? o.car : Value(o.car, env, globals));
                options = Compound.list(opts.ToArray());
                using (TextWriter w = Builtins.OpenOutput(file, options))
                {
                    Environment e = new Environment(env);
                    e.defineVariable(spec.car, new Port(w));
                    result = EvalBody(exp.cdr.cdr, e, globals).forceAllSolutions();
                }
                return;
            }
            handled = false;
        }

        static Flowable QuasiQuote(Sexp t, Environment env, Globals globals)
        {
            Compound c = t as Compound;
            if (c == null || c == Compound.nil) return t;
            if (c.car == Unquote) return Value(Arg(c, 1), env, globals);
            List<Sexp> items = new List<Sexp>();
            Compound cell = c;
            for (; cell != Compound.nil; cell = cell.cdr)
            {
                Compound item = cell.car as Compound;
                if (item != null && item != Compound.nil && item.car == UnquoteSplicing)
                {
                    Sexp v = Value(Arg(item, 1), env, globals);
                    Compound l = v == null ? Compound.nil : v.segmentValue() ?? Compound.nil;
                    for (; l != Compound.nil; l = l.cdr) items.Add(l.car);
                }
                else items.Add(QuasiQuote(cell.car, env, globals).getHead());
                if (cell.dotted != null) break;
            }
            Compound r = Compound.nil;
            for (int i = items.Count - 1; i >= 0; i--) r = new Compound(items[i], r);
            return r;
        }
    }
}
