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
    public partial class Binding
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
    public partial class PairFrame : Sexp, Frame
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
    public partial class Environment : Sexp
    {
        readonly Dictionary<Sexp, Binding> frame = new Dictionary<Sexp, Binding>();
        readonly List<Sexp> order = new List<Sexp>();
        public readonly Environment parent;

        /// <summary>Set on the environment of an object made by a type: its definitions replace.</summary>
        public bool ObjectSlots;

        /// <summary>The name this frame's last definition bound (see defineVariable).</summary>
        Sexp lastDefined;

        static bool IsClauseOrType(Flowable v) { return ClauseSet.IsClause(v) || v is TypeConstructor; }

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

        /// <summary>
        /// The value of name. A functor name that nothing binds (`$…`, `%…`, `&…` AST and type
        /// heads, `:…` keywords) stands for itself: applying it builds its term (SymbolAtom.apply).
        /// </summary>
        public Flowable lookupVariable(Sexp name)
        {
            Binding b = Find(name);
            if (b == null)
            {
                if (SymbolAtom.IsFunctorName(name)) return name;
                throw new UnknownVariableException(name);
            }
            return b.value;
        }

        /// <summary>
        /// Binds name in this environment's own frame. Definitions of one name made one right after
        /// the other (the previous definition in this frame was the same name) are clauses of one
        /// procedure, tried newest first (the modules register multi-clause procedures and types so,
        /// e.g. `$call`'s constructors, and the typer's `import-one-symbol` in its `&typer` body); a
        /// compiled closure defined over a type constructor keeps the constructor as the clause of
        /// last resort (e.g. `$id`: constructor, then a two-argument rule). In a module frame a
        /// compiled clause over a procedure of compiled clauses adds a clause even after other
        /// definitions: a module registers a symbol's clauses where its loader puts them
        /// (`->`: a catch-all at PreludeLoader.cs:39, the specific rules at :89-93). In an object's
        /// frame a redefinition after other definitions replaces ("Whatever runs last wins",
        /// Closures6/ModuleConstructor), as does any other value.
        /// </summary>
        public Flowable defineVariable(Sexp name, Flowable value)
        {
            Binding b;
            if (frame.TryGetValue(name, out b))
            {
                bool consecutive = (ReferenceEquals(lastDefined, name) || (!ObjectSlots && ClauseSet.IsClause(b.value) && ClauseSet.IsClause(value))) && IsClauseOrType(b.value) && IsClauseOrType(value);
                b.value = consecutive || (b.value is TypeConstructor && ClauseSet.IsClause(value)) ? ClauseSet.Add(b.value, (ClosureAtom)value) : value;
            }
            else { frame[name] = new Binding(name, value); order.Add(name); }
            // A type constructor registering itself under its type name, while it is being built,
            // is not a definition of the procedure being defined around it.
            TypeConstructor tc = value as TypeConstructor;
            if (tc == null || !ReferenceEquals(tc.type, name)) lastDefined = name;
            return name;
        }

        /// <summary>Changes the nearest existing binding of name; gives the value.</summary>
        public Flowable setVariable(Sexp name, Flowable value)
        {
            Binding b = Find(name);
            if (b == null) throw new UnknownVariableException(name);
            b.value = value;
            return value;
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

namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;

    /// <summary>
    /// The clauses defined under one name, the newest first. Under CallXOperator
    /// every clause's solutions are appended; otherwise a clause that returns the symbol it was
    /// called with (the generated code's "no rule matched") or throws OutOfTheLanguageException
    /// passes the call to the next clause.
    /// </summary>
    [Serializable]
    public partial class ClauseSet : Atom, Closure
    {
        public static readonly SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
        static readonly SymbolAtom NoMatch = SymbolTable.getSymbol("*no-clause-matched*");
        public readonly List<ClosureAtom> clauses = new List<ClosureAtom>();

        public static bool IsClause(Flowable v)
        {
            return v is ClauseSet || (v is ClosureAtom && !(v is TypeConstructor) && !(v is evaluator.LambdaProcedure) && !(v is matcher.SchMatcherFunc));
        }

        public static ClauseSet Add(Flowable old, ClosureAtom clause)
        {
            ClauseSet set = new ClauseSet();
            ClauseSet o = old as ClauseSet;
            if (o != null) set.clauses.AddRange(o.clauses); else set.clauses.Add((ClosureAtom)old);
            // The newest clause is tried first: pre-process-object is defined with its catch-all
            // clause (send pre-process) first and the ($block ...)/(segment ...) walkers after it
            // (mainclass.cs), order-files-included with (file includes) before (file ()). Type
            // constructors stay the last resort (`$call` has several, tried newest first too).
            set.clauses.Insert(0, clause);
            if (!(clause is TypeConstructor))
            {
                List<ClosureAtom> types = set.clauses.FindAll(c => c is TypeConstructor);
                set.clauses.RemoveAll(c => c is TypeConstructor);
                set.clauses.AddRange(types);
            }
            return set;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            if (exp == CallXOperator) return All(0, args, globals);
            SymbolAtom marker = exp is SymbolAtom ? (SymbolAtom)exp : NoMatch;
            foreach (ClosureAtom c in clauses)
            {
                Flowable r;
                try { r = c.apply(args, marker, globals); }
                catch (OutOfTheLanguageException) { continue; }
                if (r == null || r == marker) continue;
                return r;
            }
            if (exp is SymbolAtom) return exp;
            throw new OutOfTheLanguageException(exp ?? args);
        }

        Flowable All(int i, Compound args, Globals globals)
        {
            if (i >= clauses.Count) return KStream.theEmptyStream;
            Flowable r;
            try { r = clauses[i].apply(args, CallXOperator, globals); }
            catch (OutOfTheLanguageException) { r = KStream.theEmptyStream; }
            return Streams.Append(r, () => All(i + 1, args, globals));
        }
    }
}
