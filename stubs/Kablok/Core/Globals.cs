// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// the global state, the symbol table and the .NET interface.
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using System.Collections.Generic;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.Kablok.Runtime.evaluator
{
    [Serializable]
    public partial class Globals
    {
        public static readonly Sexp TRUE = new BooleanAtom(true);
        public static readonly Sexp FALSE = new BooleanAtom(false);
        // The one use (002 Closures6/RuleClosure7.cs) takes it as the match of an empty argument
        // list and adjoins its head, as other closures do with PairFrame.nil.
        public static readonly Flowable FAIL = PairFrame.nil;
        public static readonly Sexp SCM_NIL = Compound.nil;
        /// <summary>The instance created last.</summary>
        public static Globals actualglobals;

        public Environment THE_USER_ENVIRONMENT;

        public Globals() { actualglobals = this; }

        /// <summary>A fresh user environment holding the builtin procedures.</summary>
        public void reinitializeKablok()
        {
            THE_USER_ENVIRONMENT = new Environment();
            actualglobals = this;
            Builtins.Install(THE_USER_ENVIRONMENT, this);
        }

        public static Sexp Bool(bool b) { return b ? TRUE : FALSE; }
    }

    /// <summary>Installs the builtin procedures; filled in by the builtins of the runtime.</summary>
    public static partial class Builtins
    {
        static partial void InstallAll(Environment env, Globals globals);
        public static void Install(Environment env, Globals globals) { InstallAll(env, globals); }
    }
}

namespace Zenletia.Kablok.Runtime.parser
{
    public static partial class SymbolTable
    {
        static readonly Dictionary<string, SymbolAtom> symbols = new Dictionary<string, SymbolAtom>();

        /// <summary>The one symbol of that name.</summary>
        public static SymbolAtom getSymbol(string name)
        {
            lock (symbols)
            {
                SymbolAtom s;
                if (!symbols.TryGetValue(name, out s)) symbols[name] = s = new symbol_t(name);
                return s;
            }
        }

        /// <summary>Reads one s-expression from text.</summary>
        public static Sexp parse(string text) { return Reader.ReadOne(text); }
    }
}

namespace Zenletia.Kablok.Runtime.kni
{
    public static partial class ImportUtils
    {
        public static Flowable wrapObject(int i) { return new IntegerAtom(i); }
        public static Flowable wrapObject(string s) { return s == null ? (Flowable)Compound.nil : new StringAtom(s); }

        public static Flowable wrapSexp(object o)
        {
            if (o == null) return Compound.nil;
            Sexp s = o as Sexp;
            return s != null ? s : new ObjectAtom(o);
        }

        public static int unWrapAsInt(Flowable f)
        {
            Sexp s = f.getHead();
            if (s is IntegerAtom) return (int)((IntegerAtom)s).value;
            if (s is FloatAtom) return (int)((FloatAtom)s).value;
            if (s == Globals.TRUE) return 1;
            if (s == Globals.FALSE || s == Compound.nil) return 0;
            if (s is ObjectAtom) return Convert.ToInt32(((ObjectAtom)s).value);
            throw new exceptions.KablokException("not an integer: " + Printer.ToString(s));
        }

        public static string unWrapAsString(Flowable f)
        {
            Sexp s = f.getHead();
            if (s is StringAtom) return ((StringAtom)s).value;
            if (s is SymbolAtom) return ((SymbolAtom)s).name;
            if (s == Compound.nil) return null;
            return Printer.ToString(s);
        }
    }
}

namespace Zenletia.Kablok.Runtime.utils.java.lang
{
    public partial class Object
    {
        public static bool refeq(object a, object b) { return ReferenceEquals(a, b); }
    }
}
