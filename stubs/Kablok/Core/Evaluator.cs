// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// the evaluator of s-expressions read from text.
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using System.Collections.Generic;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.Kablok.Runtime.evaluator
{
    public static partial class Evaluator
    {
        /// <summary>Evaluates every expression of text in env; gives the value of the last.</summary>
        public static Flowable EvalString(string text, Environment env, Globals globals)
        {
            Flowable result = Compound.nil;
            foreach (Sexp s in Reader.ReadAll(text)) result = Eval(s, env, globals).forceAllSolutions();
            return result;
        }

        /// <summary>
        /// The value of exp in env: a symbol's binding, a form's value, an application's result
        /// (proc.apply(args, exp, globals)); anything else stands for itself. An argument that
        /// fails makes the application fail.
        /// </summary>
        public static Flowable Eval(Sexp exp, Environment env, Globals globals)
        {
            if (exp is SymbolAtom) return env.lookupVariable(exp);
            Compound c = exp as Compound;
            if (c == null || c == Compound.nil) return exp;
            Environment saved = CurrentEnv;
            CurrentEnv = env;
            try
            {
                Flowable f;
                if (c.car is SymbolAtom && TrySpecialForm((SymbolAtom)c.car, c, env, globals, out f)) return f;
                Flowable proc = Eval(c.car, env, globals);
                if (Streams.IsEmpty(proc)) return KStream.theEmptyStream;
                List<Sexp> args = new List<Sexp>();
                for (Compound a = c.cdr; a != Compound.nil; a = a.cdr)
                {
                    Flowable v = Eval(a.car, env, globals);
                    if (Streams.IsEmpty(v)) return KStream.theEmptyStream;
                    args.Add(v.getHead());
                }
                Compound list = Compound.nil;
                for (int i = args.Count - 1; i >= 0; i--) list = new Compound(args[i], list);
                CurrentEnv = env;
                // A `$…` node that none of its head's types accepts (e.g. a `$call` of a plain
                // function: the call marker's constructors take only the directive calls) stands
                // for itself as a term, as an unbound head does (SymbolAtom.apply).
                if (SymbolAtom.IsFunctorName(c.car) && ((SymbolAtom)c.car).name[0] == '$')
                {
                    try { return proc.getHead().apply(list, c, globals) ?? KStream.theEmptyStream; }
                    catch (OutOfTheLanguageException) { return ((SymbolAtom)c.car).apply(list, c, globals); }
                }
                return proc.getHead().apply(list, c, globals) ?? KStream.theEmptyStream;
            }
            finally { CurrentEnv = saved; }
        }

        static partial void SpecialForm(SymbolAtom head, Compound exp, Environment env, Globals globals, ref Flowable result, ref bool handled);

        static bool TrySpecialForm(SymbolAtom head, Compound exp, Environment env, Globals globals, out Flowable result)
        {
            result = null;
            bool handled = false;
            SpecialForm(head, exp, env, globals, ref result, ref handled);
            return handled;
        }
    }
}
