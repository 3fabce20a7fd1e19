// Kablok runtime replacement (stand-in for the maker's runtime library, written from its callers):
// the base classes of compiled procedures, types and primitives.
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using System.Collections;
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
        public readonly Environment env;
        public KObject(TypeConstructor constructor, Compound args, Environment env) { this.constructor = constructor; this.args = args; this.env = env; }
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
