using Xunit;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

/// <summary>Part 027: the typer's entry, as the translator's start loads it.</summary>
public class TyperTests
{
    static Environment Start(out Globals g)
    {
        g = new Globals(); g.reinitializeKablok(); Environment env = g.THE_USER_ENVIRONMENT;
        Builtins.LoadCompiled("PHPTyper:PHPTyper", env, g);
        return env;
    }

    [Fact]
    public void EntryDefinesTyperApiInCallersEnvironment()
    {
        Globals g; Environment env = Start(out g);
        Assert.NotNull(env.lookupVariable(SymbolTable.getSymbol("*typerapi*")));
        // what the typer modules define lands in the caller's env too
        Assert.NotNull(env.lookupVariable(SymbolTable.getSymbol("phpprjname")));
    }

    static Zenletia.Kablok.Runtime.parser.sexpressions.Sexp Sym(Environment env, string name)
    {
        return (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(SymbolTable.getSymbol(name));
    }

    // (send *typerapi* message args...) as 002 sends it (RuleClosure.cs: MUtils.the_sexecuting).
    static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Send(Environment env, Globals g, string message, params Zenletia.Kablok.Runtime.parser.sexpressions.Sexp[] args)
    {
        var list = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
        for (int i = args.Length - 1; i >= 0; i--) list = args[i].crossCons(list);
        var r = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolTable.getSymbol(message), env.lookupVariable(SymbolTable.getSymbol("*typerapi*"))).apply(list, null, g);
        r.forceAllSolutions();
        return r;
    }

    // 002's translate-files: (init *typerapi* phpprjname) once, then per file totype and reset.
    // *st* is 002's symbol table object; here the table it starts from (an empty hash table).
    [Fact]
    public void TyperApiAnswersInitAndReset()
    {
        Globals g; Environment env = Start(out g);
        Evaluator.EvalString("(define *st* (makehash))", env, g).forceAllSolutions();
        Send(env, g, "init", Sym(env, "phpprjname"));
        Assert.Equal("PHPProject", Sym(env, "*typer-project-name*").ToString().Trim('"'));
        Send(env, g, "reset");
        Assert.NotEqual(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, Sym(env, "*typer-project-scope*"));
    }

    // The Closures6 type constructors the literal rule applies: :integer takes no argument, and
    // :array takes exactly one vbtype (its element type); other shapes are out of the language.
    [Fact]
    public void TypeConstructorsRejectWrongArguments()
    {
        Globals g; Environment env = Start(out g);
        Assert.Throws<Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException>(() => Evaluator.EvalString("(:integer 1)", env, g).forceAllSolutions());
        Assert.Throws<Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException>(() => Evaluator.EvalString("(:array 1)", env, g).forceAllSolutions());
        Assert.Throws<Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException>(() => Evaluator.EvalString("(:array)", env, g).forceAllSolutions());
    }

    // The literal rule *totype* (Closures5 ClauseClosure 3), after init, in the project scope.
    static Environment StartAndInit(out Globals g)
    {
        Environment env = Start(out g);
        Evaluator.EvalString("(define *st* (makehash))", env, g).forceAllSolutions();
        Send(env, g, "init", Sym(env, "phpprjname"));
        return env;
    }

    static Zenletia.Kablok.Runtime.parser.sexpressions.Sexp TypeOfLiteral(string literal, out string label)
    {
        Globals g; Environment env = StartAndInit(out g);
        var t = Evaluator.EvalString("(*totype* " + literal + " *typer-project-scope*)", env, g).getHead();
        var r = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolTable.getSymbol("tostring"), t).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, g);
        label = r.getHead().ToString().Trim('"');
        return t;
    }

    [Fact]
    public void LiteralRuleTypesANumberInIntegerRangeAsInteger()
    {
        string label; var t = TypeOfLiteral("42", out label);
        Assert.Equal("(:integer)", t.ToString());
        Assert.Equal("Integer ", label);
    }

    [Fact]
    public void LiteralRuleTypesATextAsString()
    {
        string label; var t = TypeOfLiteral("\"abc\"", out label);
        Assert.Equal("(:string)", t.ToString());
        Assert.Equal("String ", label);
    }

    // a number outside the integer bounds takes the double branch, not :integer
    [Fact]
    public void LiteralRuleTypesANumberOutOfIntegerRangeAsDouble()
    {
        Globals g; Environment env = StartAndInit(out g);
        Assert.StartsWith("(:double", Evaluator.EvalString("(*totype* 5000000000 *typer-project-scope*)", env, g).getHead().ToString());
    }

    [Fact]
    public void LiteralRuleThrowsInvalidLiteralForOtherValues()
    {
        Globals g; Environment env = StartAndInit(out g);
        Assert.Throws<Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException>(() => Evaluator.EvalString("(*totype* (quote x) *typer-project-scope*)", env, g).forceAllSolutions());
    }

    // :array's label wraps its element type's label (SegmentClosureAtom / TypeLabels m6366, z16367)
    [Fact]
    public void ArrayTypeLabelWrapsElementLabel()
    {
        Globals g; Environment env = Start(out g);
        var t = Evaluator.EvalString("(:array (:integer))", env, g).getHead();
        var r = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolTable.getSymbol("tostring"), t).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, g);
        Assert.Equal("Array(Integer )", r.getHead().ToString().Trim('"'));
    }
    // The typer's local table (<-*, Closures2 BuiltinTypeConstructor) that every scope keeps as
    // local: add-binding! takes a (<- id value), ids are the same when their names are (same?),
    // bound?/free?/bound-to look a key up, update-binding! replaces its value.
    static Zenletia.Kablok.Runtime.parser.sexpressions.Sexp Ask(Globals g, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp obj, string message, params Zenletia.Kablok.Runtime.parser.sexpressions.Sexp[] args)
    {
        return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolTable.getSymbol(message), obj).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.list(args), null, g).getHead();
    }

    [Fact]
    public void LocalTableBindsIdsByName()
    {
        Globals g; Environment env = Start(out g);
        var t = Evaluator.EvalString("(<-*)", env, g).getHead();
        var v = Evaluator.EvalString("(<-*)", env, g).getHead();
        env.defineVariable(SymbolTable.getSymbol("v"), v);
        Assert.Same(t, Ask(g, t, "add-binding!", Evaluator.EvalString("(<- (&id \"$n\") v)", env, g).getHead()));
        var n = Evaluator.EvalString("(&id \"$n\")", env, g).getHead();
        var m = Evaluator.EvalString("(&id \"$m\")", env, g).getHead();
        Assert.Equal(Globals.TRUE, Ask(g, t, "bound?", n));
        Assert.Equal(Globals.FALSE, Ask(g, t, "free?", n));
        Assert.Equal(Globals.TRUE, Ask(g, t, "free?", m));
        Assert.Same(v, Ask(g, t, "bound-to", n));
        // an unbound key is its own bound-to
        Assert.Same(m, Ask(g, t, "bound-to", m));
        Ask(g, t, "update-binding!", n, new StringAtom("x"));
        Assert.Equal("\"x\"", Printer.ToString(Ask(g, t, "bound-to", n)));
        Ask(g, t, "clear");
        Assert.Equal(Globals.TRUE, Ask(g, t, "free?", n));
        // add-bindings! adds each binding of its arguments (a loop ended by break/end)
        Ask(g, t, "add-bindings!", Evaluator.EvalString("(<- (&id \"$a\") v)", env, g).getHead(), Evaluator.EvalString("(<- (&id \"$b\") v)", env, g).getHead());
        Assert.Same(v, Ask(g, t, "bound-to", Evaluator.EvalString("(&id \"$a\")", env, g).getHead()));
        Assert.Same(v, Ask(g, t, "bound-to", Evaluator.EvalString("(&id \"$b\")", env, g).getHead()));
    }

    // add-binding! takes only a binding; anything else is out of the language
    [Fact]
    public void LocalTableRejectsAnythingButABinding()
    {
        Globals g; Environment env = Start(out g);
        var t = Evaluator.EvalString("(<-*)", env, g).getHead();
        Assert.Throws<Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException>(() => Ask(g, t, "add-binding!", new StringAtom("$n")));
    }

    // typer-project-scope-add-binding (totype's step before the rules) binds the project's name
    // in the project scope to the scope's own local table.
    [Fact]
    public void ProjectScopeBindsTheProjectNameToItsLocalTable()
    {
        Globals g; Environment env = StartAndInit(out g);
        Evaluator.EvalString("(typer-project-scope-add-binding)", env, g).forceAllSolutions();
        var scope = Sym(env, "*typer-project-scope*");
        var local = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolTable.getSymbol("local"), scope).getHead();
        var id = Evaluator.EvalString("(&id \"PHPProject\")", env, g).getHead();
        Assert.Equal(Globals.TRUE, Ask(g, local, "bound?", id));
        Assert.Same(local, Ask(g, local, "bound-to", id));
    }

    // typer-project-record-local (totype's step after the rules) records each binding of the
    // project scope in the solved types, keyed by the scope's full name and the id's valfortable.
    [Fact]
    public void RecordLocalRecordsTheProjectScopesBindingsByFullName()
    {
        Globals g; Environment env = StartAndInit(out g);
        Evaluator.EvalString("(typer-project-scope-add-binding)", env, g).forceAllSolutions();
        var local = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolTable.getSymbol("local"), Sym(env, "*typer-project-scope*")).getHead();
        var n = Evaluator.EvalString("(&id \"$n\")", env, g).getHead();
        Ask(g, local, "add-binding!", Evaluator.EvalString("(<- (&id \"$n\") (<-*))", env, g).getHead());
        Ask(g, local, "update-binding!", n, Evaluator.EvalString("(:integer)", env, g).getHead());
        Evaluator.EvalString("(typer-project-record-local)", env, g).forceAllSolutions();
        Assert.Equal("(:integer)", Printer.ToString(Evaluator.EvalString("(recall-type \"~.Libraries.PHPProject.@id_$n\")", env, g).getHead()));
        Assert.Same(local, Evaluator.EvalString("(recall-type \"~.Libraries.PHPProject.@id_PHPProject\")", env, g).getHead());
    }

    // The typing job: the translator's start (002 mainclass) loads the typer; translate-files' order:
    // init once, then per file *st* reset, add-symbols, ast := (load source), totype, reset.
    static Zenletia.Kablok.Runtime.parser.sexpressions.Sexp LoadFile(out Zenletia.PHPCA.mainclass m, out StringAtom src, string ast, string sym)
    {
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "typer-" + System.Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(dir);
        string source = System.IO.Path.Combine(dir, "t.ast");
        System.IO.File.WriteAllText(source, ast);
        System.IO.File.WriteAllText(source + ".sym", sym);
        m = new Zenletia.PHPCA.mainclass(); m.initialize();
        Environment env = m.env; Globals g = m.globals;
        src = new StringAtom(source);
        Send(env, g, "init", Sym(env, "phpprjname"));
        SendTo(env, g, "*st*", "reset");
        SendTo(env, g, "*st*", "add-symbols", new StringAtom(source + ".sym"));
        return env.lookupVariable(SymbolTable.getSymbol("load")).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.list(src), null, g).getHead();
    }

    static Zenletia.Kablok.Runtime.evaluator.streams.Flowable SendTo(Environment env, Globals g, string target, string message, params Zenletia.Kablok.Runtime.parser.sexpressions.Sexp[] args)
    {
        var r = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolTable.getSymbol(message), env.lookupVariable(SymbolTable.getSymbol(target))).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.list(args), null, g);
        r.forceAllSolutions();
        return r;
    }

    const string JobAst = "($block\n ($= ($id \"$n\") 5)\n ($= ($id \"$s\") \"abc\")\n ($= ($id \"$l\") ($call ($id \"strlen\") ($id \"$s\"))))\n";
    const string JobSym = "(let ((st (makehash)))\n (puthash \"f.strlen\" st (list ($id \"strlen\") :integer))\n st)\n";

    // Up to (load source): 002's $id builds its node through the typer's &id, so the tree loads
    // only once the typer is in the translator's environment.
    [Fact]
    public void TranslatorStartLoadsTheFilesTreeThroughTheTypersIdType()
    {
        Zenletia.PHPCA.mainclass m; StringAtom src;
        var tree = LoadFile(out m, out src, JobAst, JobSym);
        Assert.Equal("($block ($= ($id \"$n\") 5) ($= ($id \"$s\") \"abc\") ($= ($id \"$l\") ($call ($id \"strlen\") ($id \"$s\"))))", Printer.ToString(tree));
    }

    // &id (Closures2) takes one name of type tstring and keys it with id-prefix.
    [Fact]
    public void IdTypeTakesOneNameOnly()
    {
        Globals g; Environment env = Start(out g);
        Assert.Equal("(&id \"$n\")", Printer.ToString(Evaluator.EvalString("(&id \"$n\")", env, g).getHead()));
        Assert.Throws<Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException>(() => Evaluator.EvalString("(&id 5)", env, g).forceAllSolutions());
        Assert.Throws<Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException>(() => Evaluator.EvalString("(&id \"a\" \"b\")", env, g).forceAllSolutions());
    }

    // processast types the file in the project scope (module and procedure scopes are set to it),
    // and typer-project-record-local records that scope's bindings in the solved types: $n
    // integer, $s string, $l what strlen gives by the .sym file.
    [Fact(Skip = "blocked: totype stops in 002's node types, which are lost code: $block has no type (a $joker term, no totype) and $='s totype clauses (002 RuleClosure3) did not survive")]
    public void TranslatorStartTypesAFileAndRecordsItsTypes()
    {
        Zenletia.PHPCA.mainclass m; StringAtom src;
        var tree = LoadFile(out m, out src, JobAst, JobSym);
        Send(m.env, m.globals, "totype", src, tree);
        foreach (var e in new[] { new[] { "$n", "(:integer)" }, new[] { "$s", "(:string)" }, new[] { "$l", "(:integer)" } })
            Assert.Equal(e[1], Printer.ToString(Evaluator.EvalString("(recall-type \"~.Libraries.PHPProject.@id_" + e[0] + "\")", m.env, m.globals).getHead()));
        Send(m.env, m.globals, "reset");
    }
}
