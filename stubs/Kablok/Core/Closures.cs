// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// the base classes of compiled procedures, types and primitives.
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms
{
    /// <summary>A compiled procedure: apply dispatches on its closure id; call and ifmethod resume it.</summary>
    [Serializable]
    public abstract partial class ClosureAtom : Atom, Ifable, DelayedCallInterface, Closure
    {
        public Environment env;

        protected ClosureAtom() { }
        protected ClosureAtom(Environment env) { this.env = env; }
        protected ClosureAtom(SerializationInfo info, StreamingContext context) { }

        public virtual Flowable call(int label, object[] state, Sexp arg) { throw new InvalidClosureException(); }
        public virtual Flowable ifmethod(int label, Environment env, Globals globals) { throw new InvalidClosureException(); }
    }

    /// <summary>A procedure written in .NET that checks its arguments first.</summary>
    [Serializable]
    public abstract partial class NativeClosureAtom : ClosureAtom
    {
        protected NativeClosureAtom() { }
        protected NativeClosureAtom(Environment env) : base(env) { }
        public virtual void checkParameters(Compound comp) { }
    }

    /// <summary>
    /// A type: applying it matches the arguments, runs execbody in a new environment built on the
    /// match and gives that object.
    /// </summary>
    [Serializable]
    public abstract partial class TypeConstructor : ClosureAtom
    {
        public Globals globals;
        public SymbolAtom type;
        public Sexp functor;

        protected TypeConstructor() { }
        protected TypeConstructor(Sexp functor) { this.functor = functor; }
        protected TypeConstructor(Environment env) : base(env) { }

        public virtual void execbody(Environment env, Globals globals) { }
        public virtual Flowable match(Compound exp, Environment env, Globals globals) { return PairFrame.nil; }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable frames = match(args, env, globals ?? this.globals);
            if (Streams.IsEmpty(frames)) throw new OutOfTheLanguageException(new Compound(functor ?? type, args));
            KObject obj = new KObject(this, args, env.adjoin(frames.getHead()));
            obj.env.ObjectSlots = true;
            obj.env.defineVariable(SymbolTable.getSymbol("self"), obj);
            execbody(obj.env, globals ?? this.globals);
            return obj;
        }
    }

    /// <summary>A pattern type: smatch tells whether an expression is of the type.</summary>
    [Serializable]
    public abstract partial class Property : TypeConstructor
    {
        protected Property() { }
        public virtual Flowable smatch(Sexp exp, Environment env, Globals globals) { return KStream.theEmptyStream; }
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            return Streams.IsEmpty(smatch(args == Compound.nil ? null : args.car, env, globals)) ? Globals.FALSE : Globals.TRUE;
        }
    }

    /// <summary>An object made by a TypeConstructor; its environment answers messages.</summary>
    [Serializable]
    public partial class KObject : Atom, DynamicScopingObject, SexpObject
    {
        public readonly TypeConstructor constructor;
        public readonly Compound args;
        public Environment env;
        public KObject(TypeConstructor constructor, Compound args, Environment env) { this.constructor = constructor; this.args = args; this.env = env; }
    }

    /// <summary>The type of the terms of one `$…` head that nothing binds (see SymbolAtom.apply).</summary>
    [Serializable]
    public partial class TermConstructor : TypeConstructor
    {
        static readonly Dictionary<Sexp, TermConstructor> all = new Dictionary<Sexp, TermConstructor>();
        TermConstructor(SymbolAtom functor) : base(functor) { }

        public static TermConstructor For(SymbolAtom functor)
        {
            TermConstructor t;
            if (!all.TryGetValue(functor, out t)) all[functor] = t = new TermConstructor(functor);
            return t;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            return new TermObject((SymbolAtom)functor, args, globals ?? Globals.actualglobals);
        }
    }

    /// <summary>
    /// A term (functor . args) of a `$…` type head that nothing binds: an object of the `$joker`
    /// type (the type that wraps any one expression) over the term. The `$joker` type's body gives
    /// it its methods on the first message sent to it, since the modules define `$joker` after
    /// some of them have built such terms. It equals any term of the same functor and arguments.
    /// </summary>
    [Serializable]
    public partial class TermObject : KObject
    {
        static readonly SymbolAtom Joker = SymbolTable.getSymbol("$joker");
        readonly Globals globals;
        bool joined;

        public TermObject(SymbolAtom functor, Compound args, Globals globals)
            : base(TermConstructor.For(functor), args, globals.THE_USER_ENVIRONMENT)
        {
            this.globals = globals;
        }

        /// <summary>Runs the `$joker` body for this object once, when `$joker` is bound.</summary>
        public void Join()
        {
            if (joined) return;
            Binding b = env.Find(Joker);
            TypeConstructor joker = b == null ? null : b.value as TypeConstructor;
            if (joker == null) return;
            joined = true;
            Flowable frames = joker.match(new Compound(new Compound(constructor.functor, args), Compound.nil), joker.env, joker.globals ?? globals);
            if (Streams.IsEmpty(frames)) return;
            env = joker.env.adjoin(frames.getHead());
            env.ObjectSlots = true;
            env.defineVariable(SymbolTable.getSymbol("self"), this);
            constructor.type = joker.type;
            joker.execbody(env, joker.globals ?? globals);
        }

        public override bool equalp(Flowable other)
        {
            KObject k = other as KObject;
            return k != null && k.constructor.functor == constructor.functor && k.args.equalp(args);
        }

        public override int GetHashCode() { return constructor.functor.GetHashCode(); }
    }

    /// <summary>A primitive written in .NET; its name is its ToString.</summary>
    [Serializable]
    public abstract partial class PrimitiveFunctionAtom : Atom
    {
        protected PrimitiveFunctionAtom(object name) { }
    }

    /// <summary>A hash table whose keys compare with a Kablok equality.</summary>
    [Serializable]
    public partial class Khash : Atom
    {
        protected Hashtable hashTable = new Hashtable();
        protected int compID;

        public virtual void put(Sexp key, Sexp value) { hashTable[key] = value; }
        public virtual Sexp get(Sexp key) { return (Sexp)hashTable[key]; }
        public virtual void remove(Sexp key) { hashTable.Remove(key); }
        public virtual void clear() { hashTable.Clear(); }
        public virtual int count() { return hashTable.Count; }

        /// <summary>The entries as (key . value) pairs.</summary>
        public virtual IEnumerable entries()
        {
            foreach (DictionaryEntry e in hashTable)
            {
                KeyObject k = e.Key as KeyObject;
                yield return new DictionaryEntry(k != null ? k.getKey() : e.Key, e.Value);
            }
        }

        public partial class KeyObject
        {
            protected Sexp key;
            protected int compID;
            public KeyObject(Sexp key, int compId) { this.key = key; this.compID = compId; }
            public void setKey(Sexp key) { this.key = key; }
            public void setCompID(int compId) { this.compID = compId; }
            public Sexp getKey() { return key; }
            public override int GetHashCode() { return compID; }
            public override bool Equals(object obj) { KeyObject k = obj as KeyObject; return k != null && k.key.equalp(key); }
        }
    }
}

namespace Zenletia.Kablok.Runtime.evaluator.primitives
{
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

    /// <summary>A primitive whose subclass declares apply(Compound, Flowable); reached by reflection.</summary>
    [Serializable]
    public abstract partial class Primitive : Atom
    {
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            MethodInfo m = GetType().GetMethod("apply", new Type[] { typeof(Compound), typeof(Flowable) });
            if (m == null) return base.apply(args, exp, globals);
            try { return (Flowable)m.Invoke(this, new object[] { args, exp }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }
}
