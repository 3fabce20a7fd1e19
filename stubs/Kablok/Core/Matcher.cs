// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// messages to objects, type tests and the pattern matcher helpers.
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

namespace Zenletia.Kablok.Runtime.matcher
{
    public static partial class MUtils
    {
        /// <summary>(send obj message): the value that message names in the object.</summary>
        public static Flowable the_sexecuting(Flowable message, Flowable obj)
        {
            Sexp o = obj.getHead();
            Sexp m = message.getHead();
            KObject k = o as KObject;
            if (k is TermObject) ((TermObject)k).Join();
            if (k != null) return k.env.lookupVariable(m);
            Environment e = o as Environment;
            if (e != null) return e.lookupVariable(m);
            throw new RuntimeException("cannot send " + Printer.ToString(m) + " to " + Printer.ToString(o));
        }

        /// <summary>Sends each message of path in turn, each to the answer of the one before.</summary>
        public static Flowable theexecuting(Compound path, Flowable obj)
        {
            Flowable r = obj;
            for (Compound c = path; c != Compound.nil; c = c.cdr) r = the_sexecuting(c.car, r);
            return r;
        }

        /// <summary>(lambda (var) …): a new environment on env binding var to the one argument.</summary>
        public static Environment mmpat(SymbolAtom var, Sexp args, Environment env)
        {
            Compound c = args as Compound;
            return env.adjoin(PairFrame.nil.addBinding(new Binding(var, c != null && c != Compound.nil && c.cdr == Compound.nil ? c.car : args)));
        }
    }

    public static partial class AMHelper
    {
        /// <summary>Whether exp is of the type registered under type.</summary>
        public static bool isType(SymbolAtom type, Flowable exp, Environment env, Globals globals)
        {
            Sexp x = exp == null ? null : exp.getHead();
            KObject k = x as KObject;
            if (k != null && k.constructor.type == type) return true;
            Binding b = env.Find(type);
            if (b == null || b.value == null) return false;
            Sexp t = b.value.getHead();
            Property p = t as Property;
            if (p != null) return !Streams.IsEmpty(p.smatch(x, env, globals));
            TypeConstructor tc = t as TypeConstructor;
            if (tc != null)
            {
                Compound c = x as Compound;
                if (c == null || c == Compound.nil || tc.functor == null || !c.car.equalp(tc.functor)) return false;
                return !Streams.IsEmpty(tc.match(c.cdr, env, globals));
            }
            return false;
        }
    }

    public static partial class WfeHelper
    {
        /// <summary>exp when it is a form headed by functor, otherwise null.</summary>
        public static Compound wfeFunctorCheckExpression(Sexp exp, Sexp functor)
        {
            KObject k = exp as KObject;
            if (k != null) return k.constructor.functor != null && k.constructor.functor.equalp(functor) ? new Compound(k.constructor.functor, k.args) : null;
            Compound c = exp as Compound;
            if (c == null || c == Compound.nil || c.car == null || !c.car.equalp(functor)) return null;
            return c;
        }

        /// <summary>exp when it is a well-formed form (a non-empty list, or a term object as (functor . args)), otherwise null.</summary>
        public static Sexp wfeCheckExpression(Sexp exp)
        {
            KObject k = exp as KObject;
            if (k != null) return k.constructor.functor != null ? new Compound(k.constructor.functor, k.args) : null;
            Compound c = exp as Compound;
            return c != null && c != Compound.nil ? c : null;
        }
    }

    /// <summary>A matcher of one expression against a frame.</summary>
    [Serializable]
    public abstract partial class SchMatcherFunc : ClosureAtom
    {
        protected SchMatcherFunc() { }
        protected SchMatcherFunc(Environment env) : base(env) { }
        public virtual Flowable match(Sexp exp, Frame frame, Environment env, Globals globals) { return KStream.theEmptyStream; }
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            return match(args == Compound.nil ? null : args.car, PairFrame.nil, env, globals);
        }
    }

    [Serializable]
    public partial class SchMatcherFuncList
    {
        public readonly SchMatcherFunc head;
        public readonly SchMatcherFuncList rest;
        public SchMatcherFuncList(SchMatcherFunc head, SchMatcherFuncList rest) { this.head = head; this.rest = rest; }
        public SchMatcherFuncList(SchMatcherFunc head) : this(head, null) { }
    }

    /// <summary>Runs each matcher of the list on exp, each on the frames of the one before.</summary>
    public partial class MatchSchArgs
    {
        public Flowable apply(SchMatcherFuncList funcs, Sexp exp, Frame frame, Environment env, Globals globals)
        {
            Flowable frames = frame;
            for (SchMatcherFuncList f = funcs; f != null; f = f.rest)
            {
                SchMatcherFunc m = f.head;
                frames = frames.flatmap(new LambdaInternalFunction(fr => m.match(exp, (Frame)fr, env, globals)));
                if (Streams.IsEmpty(frames)) return KStream.theEmptyStream;
            }
            return frames;
        }
    }

    /// <summary>Binds var to the matched expression in each frame of a match.</summary>
    [Serializable]
    public partial class SchMatcherInternalFunction : InternalFunction
    {
        readonly SymbolAtom var;
        readonly SchMatcherFuncList funcs;
        readonly Sexp exp;
        readonly Environment env;
        public SchMatcherInternalFunction(SymbolAtom var, SchMatcherFuncList funcs, Sexp exp, Environment env)
        {
            this.var = var; this.funcs = funcs; this.exp = exp; this.env = env;
        }
        public override Flowable invoke(Sexp frame)
        {
            return ((Frame)frame).addBinding(new Binding(var, exp));
        }
    }
}

namespace Zenletia.Kablok.Runtime.evaluator
{
    public interface Apliable : Flowable { }
    public interface Applicable : Flowable { }
}

namespace Zenletia.Kablok.Runtime.utils
{
    public partial class SexpressionList
    {
        public static bool equals(Sexp a, Sexp b) { return a == null ? b == null : a.equalp(b); }
        public static Compound cdr(Compound c) { return c.cdr; }
        public static Sexp car(Compound c) { return c.car; }
    }

    public static partial class CompoundHelper
    {
        public static Compound getCdr(Sexp s) { return ((Compound)s).cdr; }
        public static Sexp getCar(Sexp s) { return ((Compound)s).car; }
    }

    public static partial class SexpReification
    {
        public static void addReificationStep(Flowable closure, Flowable args, Flowable exp, Flowable retExp) { }
    }
}
