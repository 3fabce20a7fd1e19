using System;
using Xunit;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

/// <summary>Rules of the runtime core: streams, frames, environments, clauses, types, catch.</summary>
public class RuntimeCoreTests
{
    static readonly SymbolAtom X = SymbolTable.getSymbol("x");
    static readonly SymbolAtom F = SymbolTable.getSymbol("f");
    static IntegerAtom N(long n) { return new IntegerAtom(n); }
    static Flowable Two(Sexp a, Sexp b) { return new ConsStream(a, () => b); }

    /// <summary>A compiled closure in the shape of the generated ones: clause 0 takes one argument, clause 1 two.</summary>
    class Clause : ClosureAtom, DelayedCallInterface
    {
        readonly int id;
        public Clause(int id, Environment env) : base(env) { this.id = id; }
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            if (args.Length() == id + 1) return new StringAtom("clause" + id);
            if (exp == ClauseSet.CallXOperator) return KStream.theEmptyStream;
            if (exp is SymbolAtom) return exp;
            throw new OutOfTheLanguageException(exp);
        }
        public override Flowable call(int label, object[] state, Sexp arg) { return label == 0 ? (Flowable)KStream.theEmptyStream : N(label); }
    }

    class Pair : TypeConstructor
    {
        public static readonly SymbolAtom Tag = SymbolTable.getSymbol("pair-tag"), Functor = SymbolTable.getSymbol("$->"), First = SymbolTable.getSymbol("first");
        public Pair(Environment e, Globals g) : base(Functor) { env = e; globals = g; type = Tag; e.defineVariable(Tag, this); }
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            return exp.Length() == 2 ? (Flowable)PairFrame.nil.addBinding(new Binding(X, exp.car)) : KStream.theEmptyStream;
        }
        public override void execbody(Environment env, Globals globals) { env.defineVariable(First, new Clause(0, env)); }
    }

    [Fact]
    public void StreamsAreLazyAndEveryValueIsASingleton()
    {
        Sexp v = N(1);
        Assert.Same(v, v.getHead());
        Assert.True(v.isSingletonStream());
        Assert.Same(KStream.theEmptyStream, v.tail());
        bool forced = false;
        Flowable s = new ConsStream(v, () => { forced = true; return N(2); });
        Assert.False(forced);
        Assert.Equal(2, ((IntegerAtom)s.tail().getHead()).value);
        Assert.True(forced);
    }

    [Fact]
    public void EmptyResultsAreTheSharedEmptyStream()
    {
        InternalFunction none = new LambdaInternalFunction(e => new ConsStream(N(0), () => null).tail());
        Assert.Same(KStream.theEmptyStream, Two(N(1), N(2)).flatmap(none));
        Assert.Same(KStream.theEmptyStream, N(1).flatmap(none));
        Assert.Same(KStream.theEmptyStream, new GenericPromise(new Clause(0, null), 0).flatmap(none));
        Assert.Same(KStream.theEmptyStream, KStream.theEmptyStream.interleave(new GenericPromise(new Clause(0, null), 0)));
        Assert.Same(KStream.theEmptyStream, new ConsStream(N(1), () => new GenericPromise(new Clause(0, null), 0)).tail());
    }

    [Fact]
    public void FlatmapConcatenatesAndInterleaveAlternates()
    {
        Flowable f = Two(N(1), N(2)).flatmap(new LambdaInternalFunction(e => Two(e, e)));
        Assert.Equal("1 1 2 2", Show(f));
        Flowable i = Two(N(1), N(2)).interleave(Two(N(3), N(4)));
        Assert.Equal("1 3 2 4", Show(i));
        Assert.Equal("7 5", Show(N(7).interleave(new GenericPromise(new Clause(0, null), 5))));
    }

    static string Show(Flowable s)
    {
        string r = "";
        for (; !Streams.IsEmpty(s); s = s.tail()) r += (r == "" ? "" : " ") + Printer.ToString(s.getHead());
        return r;
    }

    [Fact]
    public void IfInternalFunctionTakesTheFirstLabelForAnyValueButFalse()
    {
        Clause c = new Clause(0, null);
        var iff = new IfProbe();
        Assert.Equal(1, ((IntegerAtom)Globals.TRUE.flatmap(new ifinternalfunction(1, 2, iff, null, null)).getHead()).value);
        Assert.Equal(1, ((IntegerAtom)Compound.nil.flatmap(new ifinternalfunction(1, 2, iff, null, null)).getHead()).value);
        Assert.Equal(2, ((IntegerAtom)Globals.FALSE.flatmap(new ifinternalfunction(1, 2, iff, null, null)).getHead()).value);
        Assert.Equal(3, ((IntegerAtom)N(9).flatmap(new GenericInternalFunction(c, 3)).getHead()).value);
    }

    class IfProbe : Ifable { public Flowable ifmethod(int label, Environment env, Globals globals) { return N(label); } }

    [Fact]
    public void FramesAreFunctional()
    {
        PairFrame f = PairFrame.nil.addBinding(new Binding(X, N(1)));
        Assert.Null(PairFrame.nil.getBinding(X));
        Assert.Equal(2, ((IntegerAtom)f.addBinding(new Binding(X, N(2))).getBinding(X).firstValue()).value);
        Assert.Equal(1, ((IntegerAtom)f.getBinding(X).firstValue()).value);
        Assert.Same(PairFrame.nil, KStream.singleton(Binding.nil));
    }

    [Fact]
    public void DefineBindsInTheInnermostFrameAndSetChangesTheNearestBinding()
    {
        Environment top = new Environment();
        top.defineVariable(X, N(0));
        Environment child = top.adjoin(PairFrame.nil.addBinding(new Binding(X, N(1))));
        Assert.Equal(1, ((IntegerAtom)child.lookupVariable(X)).value);
        child.setVariable(X, N(2));
        Assert.Equal(0, ((IntegerAtom)top.lookupVariable(X)).value);
        Environment inner = new Environment(top);
        inner.setVariable(X, N(5));
        Assert.Equal(5, ((IntegerAtom)top.lookupVariable(X)).value);
        inner.defineVariable(X, N(6));
        Assert.Equal(5, ((IntegerAtom)top.lookupVariable(X)).value);
        Assert.Throws<UnknownVariableException>(() => inner.lookupVariable(SymbolTable.getSymbol("unbound-here")));
    }

    [Fact]
    public void CrossConsAddsOneValueAndCrossAppendSplicesASegment()
    {
        Compound l = Compound.list(N(1), N(2));
        Assert.Equal("(3 1 2)", Printer.ToString(N(3).crossCons(l)));
        Compound nine = Compound.list(N(9), N(8));
        Assert.Equal("(9 1 2)", Printer.ToString(new SegmentAtom(nine, nine.cdr).crossAppend(l)));
        Assert.Equal("((1 2))", Printer.ToString(l.crossCons(Compound.nil)));
        Assert.Equal("(1 2)", Printer.ToString(new SegmentAtom(l, Compound.nil).crossAppend(Compound.nil)));
    }

    [Fact]
    public void AFailedArgumentMakesTheApplicationFail()
    {
        Compound args = N(1).crossCons(KStream.theEmptyStream.crossCons(Compound.nil));
        Flowable f = new Clause(0, null);
        Assert.Same(KStream.theEmptyStream, f.apply(args, null, null));
        Assert.Same(KStream.theEmptyStream, f.apply(N(2).crossAppend(args), null, null));
        Assert.Equal("\"clause0\"", Printer.ToString(f.apply(N(1).crossCons(Compound.nil), null, null)));
    }

    [Fact]
    public void ClosuresDefinedTwiceUnderANameAreClauses()
    {
        Environment env = new Environment();
        env.defineVariable(F, new Clause(0, env));
        env.defineVariable(F, new Clause(1, env));
        Flowable f = env.lookupVariable(F);
        Assert.Equal("\"clause1\"", Printer.ToString(f.apply(Compound.list(N(1), N(2)), null, null)));
        Assert.Equal("\"clause0\"", Printer.ToString(f.apply(Compound.list(N(1)), null, null)));
        Assert.Throws<OutOfTheLanguageException>(() => f.apply(Compound.nil, null, null));
        Assert.Same(KStream.theEmptyStream, f.apply(Compound.nil, ClauseSet.CallXOperator, null));
        env.defineVariable(F, N(3));
        Assert.Equal(3, ((IntegerAtom)env.lookupVariable(F)).value);
        // In a module frame a clause defined after other definitions still joins the clauses
        // (the rules module defines `->`'s catch-all apart from its specific rules).
        env.defineVariable(X, new Clause(0, env));
        env.defineVariable(F, N(0));
        env.defineVariable(X, new Clause(1, env));
        Assert.Equal("\"clause0\"", Printer.ToString(env.lookupVariable(X).apply(Compound.list(N(1)), null, null)));
        Assert.Equal("\"clause1\"", Printer.ToString(env.lookupVariable(X).apply(Compound.list(N(1), N(2)), null, null)));
    }

    [Fact]
    public void TypeConstructorsMakeObjectsThatAnswerMessages()
    {
        Environment env = new Environment();
        Pair p = new Pair(env, null);
        Sexp obj = p.apply(Compound.list(N(1), N(2)), null, null).getHead();
        Assert.Equal("\"clause0\"", Printer.ToString(MUtils.the_sexecuting(Pair.First, obj).apply(Compound.list(N(0)), null, null)));
        Assert.Equal(1, ((IntegerAtom)MUtils.the_sexecuting(X, obj)).value);
        Assert.True(AMHelper.isType(Pair.Tag, obj, env, null));
        Assert.False(AMHelper.isType(Pair.Tag, N(1), env, null));
        Assert.NotNull(WfeHelper.wfeFunctorCheckExpression(obj, Pair.Functor));
        Assert.Null(WfeHelper.wfeFunctorCheckExpression(Compound.list(X), Pair.Functor));
        Assert.Throws<OutOfTheLanguageException>(() => p.apply(Compound.list(N(1)), null, null));
    }

    /// <summary>A `$joker`-like type: one expression, bound to x; its body defines First.</summary>
    class Joker : Pair
    {
        public Joker(Environment e, Globals g) : base(e, g) { }
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            return exp.Length() == 1 ? (Flowable)PairFrame.nil.addBinding(new Binding(X, exp.car)) : KStream.theEmptyStream;
        }
    }

    [Fact]
    public void UnboundFunctorHeadsBuildTermsAndTypeTermsAnswerThroughTheJoker()
    {
        Globals g = new Globals();
        g.reinitializeKablok();
        Environment env = g.THE_USER_ENVIRONMENT;
        SymbolAtom str = SymbolTable.getSymbol("$string-test"), kw = SymbolTable.getSymbol(":integer"), node = SymbolTable.getSymbol("%id");
        Assert.Same(kw, env.lookupVariable(kw));
        Assert.Equal("(:integer 1)", Printer.ToString(env.lookupVariable(kw).apply(Compound.list(N(1)), null, g)));
        Assert.Equal("(%id 1)", Printer.ToString(env.lookupVariable(node).apply(Compound.list(N(1)), null, g)));
        Assert.Throws<UnknownVariableException>(() => env.lookupVariable(SymbolTable.getSymbol("plain-unbound")));
        Sexp t = env.lookupVariable(str).apply(Compound.nil, null, g).getHead();
        Assert.Equal("($string-test)", Printer.ToString(t));
        Assert.True(t.equalp(env.lookupVariable(str).apply(Compound.nil, null, g)));
        Assert.NotNull(WfeHelper.wfeFunctorCheckExpression(t, str));
        // $joker is defined after the term was built: its body answers the first message.
        env.defineVariable(SymbolTable.getSymbol("$joker"), new Joker(env, g));
        Assert.Equal("($string-test)", Printer.ToString(MUtils.the_sexecuting(X, t)));
        Assert.Equal("\"clause0\"", Printer.ToString(MUtils.the_sexecuting(Pair.First, t).apply(Compound.list(N(0)), null, g)));
        // In an object's environment a definition right after one of the same name adds a
        // clause; a redefinition after other definitions replaces.
        Environment slots = ((KObject)t).env;
        SymbolAtom other = SymbolTable.getSymbol("other-slot");
        slots.defineVariable(other, N(0));
        slots.defineVariable(Pair.First, new Clause(1, slots));
        Assert.Throws<OutOfTheLanguageException>(() => MUtils.the_sexecuting(Pair.First, t).apply(Compound.list(N(0)), null, g));
        slots.defineVariable(Pair.First, new Clause(0, slots));
        Assert.Equal("\"clause0\"", Printer.ToString(MUtils.the_sexecuting(Pair.First, t).apply(Compound.list(N(0)), null, g)));
        Assert.Equal("\"clause1\"", Printer.ToString(MUtils.the_sexecuting(Pair.First, t).apply(Compound.list(N(0), N(1)), null, g)));
    }

    [Fact]
    public void KCatchRunsTheHandlerOnTheThrownTypeAndContents()
    {
        Sexp seen = null;
        var handler = new PrimitiveProcedure("h", (a, e, g) => seen = a.car);
        var thrown = new UserThrownKablokException(SymbolTable.getSymbol("NotFound"), new StringAtom("x"));
        handler.flatmap(new KCatchInternalFunction(thrown, null));
        Assert.Equal("(NotFound \"x\")", Printer.ToString(seen));
    }
}
