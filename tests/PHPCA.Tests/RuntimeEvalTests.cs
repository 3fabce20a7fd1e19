using System;
using System.IO;
using Xunit;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

/// <summary>The reader, the printer, the evaluator of text and MainBase.evaluate.</summary>
public class RuntimeEvalTests
{
    /// <summary>A main class in the generated shape: builds its globals on the first run.</summary>
    public class TestMain : MainBase
    {
        public int runs;
        public override Flowable mainmethod(SegmentAtom arguments)
        {
            runs++;
            if (globals == null && env == null)
            {
                globals = new Globals(); globals.reinitializeKablok(); env = globals.THE_USER_ENVIRONMENT;
                env.addBinding(new Binding(SymbolTable.getSymbol("*command-line-arguments*"), arguments));
            }
            return ((Sexp)env.defineVariable(SymbolTable.getSymbol("entry-point"), new IntegerAtom(42))).forceAllSolutions();
        }
    }

    static string Rw(string text) { return Printer.ToString(SymbolTable.parse(text)); }

    static string Ev(TestMain m, string text) { return Printer.ToString(m.evaluate(text).getHead()); }

    [Fact]
    public void ReaderReadsListsDottedPairsAndQuotes()
    {
        Assert.Equal("(a (b c) ())", Rw("(a (b c) ())"));
        Assert.Equal("(a . b)", Rw("(a . b)"));
        Assert.Equal("(a b c)", Rw("(a . (b c))"));
        Assert.Equal("'x", Rw("'x"));
        Assert.Same(SymbolTable.getSymbol("quote"), ((Compound)SymbolTable.parse("'x")).car);
        Assert.Equal("(a b)", Rw("; comment\n(a #| block |# b)"));
        Assert.Same(SymbolTable.parse("foo"), SymbolTable.getSymbol("foo"));
    }

    [Fact]
    public void ReaderReadsStringsCharactersAndNumbers()
    {
        Assert.Equal("a\"b\\c\nd", ((StringAtom)SymbolTable.parse("\"a\\\"b\\\\c\\nd\"")).value);
        Assert.Equal("\"a\\\"b\\\\c\\nd\"", Rw("\"a\\\"b\\\\c\\nd\""));
        Assert.Equal(' ', ((CharacterAtom)SymbolTable.parse("#\\space")).value);
        Assert.Equal('a', ((CharacterAtom)SymbolTable.parse("#\\a")).value);
        Assert.Equal(-12, ((IntegerAtom)SymbolTable.parse("-12")).value);
        Assert.Equal(2.5, ((FloatAtom)SymbolTable.parse("2.5")).value);
        Assert.Equal("3.0", Rw("3.0"));
        Assert.Same(Globals.TRUE, SymbolTable.parse("#t"));
        foreach (string sym in new[] { "$integer", "%id", "&type", ":-->", "*command-line-arguments*", "->seg", "-", "list*" })
            Assert.IsAssignableFrom<SymbolAtom>(SymbolTable.parse(sym));
    }

    [Fact]
    public void PrinterWritesOrDisplays()
    {
        Assert.Equal("\"s\"", Printer.Print(new StringAtom("s"), true));
        Assert.Equal("s", Printer.Print(new StringAtom("s"), false));
        Assert.Equal("#\\a", Printer.Print(new CharacterAtom('a'), true));
        Assert.Equal("(segment 1 2)", Printer.Print(Builtins.Seg(Compound.list(new IntegerAtom(1), new IntegerAtom(2))), true));
    }

    [Fact]
    public void InitializeRunsMainOnceAndEvaluateComputesInItsEnvironment()
    {
        TestMain m = new TestMain();
        m.initialize();
        m.initialize();
        Assert.Equal(1, m.runs);
        Assert.Equal("42", Ev(m, "entry-point"));
        Assert.Equal("7", Ev(m, "(+ 1 (* 2 3))"));
        Assert.Equal("(1 (2 3) csharp)", Ev(m, "(list 1 (cons 2 '(3)) 'csharp)"));
        Assert.Equal("120", Ev(m, "(define (fact n) (if (= n 0) 1 (* n (fact (- n 1))))) (fact 5)"));
        Assert.Equal("(1 2 3)", Ev(m, "(let ((x 1)) (define y 2) (set! x (list x y 3)) x)"));
        Assert.Equal("b", Ev(m, "(cond ((null? '(1)) 'a) (else 'b))"));
        Assert.Equal("#f", Ev(m, "(and 1 #f 2)"));
        Assert.Equal("(1 2 3)", Ev(m, "((lambda (a . rest) (cons a rest)) 1 2 3)"));
        Assert.Equal("(1 5 6)", Ev(m, "(let ((x 5)) `(1 ,x ,@(list 6)))"));
    }

    [Fact]
    public void WithOpenFileWritesAFile()
    {
        string path = Path.Combine(Path.GetTempPath(), "kablok-wof-" + Guid.NewGuid().ToString("N") + ".txt");
        TestMain m = new TestMain();
        m.evaluate("(with-open-file (port \"" + path.Replace("\\", "\\\\") + "\" :direction :output :if-exists :append) (write \"hi\" port) (format port \" ~A~%\" 'there))");
        m.evaluate("(call-with-output-file \"" + path.Replace("\\", "\\\\") + "\" (lambda (p) (display 'x p)) :if-exists :append)");
        Assert.Equal("\"hi\" there\nx", File.ReadAllText(path));
        File.Delete(path);
    }

    [Fact]
    public void AThrowReachesTheCallerWithItsTypeAndContents()
    {
        TestMain m = new TestMain();
        var e = Assert.Throws<UserThrownKablokException>(() => m.evaluate("(throw 'NotFound \"key\")"));
        Assert.True(e.type.equalp(SymbolTable.getSymbol("NotFound")));
        Assert.Equal("key", ((StringAtom)e.getContents()).value);
        Assert.Throws<UnknownVariableException>(() => m.evaluate("(no-such-procedure 1)"));
        Assert.Same(KStream.theEmptyStream, m.evaluate("(list 1 (fail))"));
    }

    [Fact]
    public void LoadEvaluatesAFileInTheCallersEnvironmentAndEvalTakesAnEnvironment()
    {
        string path = Path.Combine(Path.GetTempPath(), "kablok-load-" + Guid.NewGuid().ToString("N") + ".ast");
        File.WriteAllText(path, "(define loaded-x 10)\n(define (twice y) (* 2 y))\n(twice loaded-x)");
        TestMain m = new TestMain();
        Assert.Equal("20", Ev(m, "(load \"" + path.Replace("\\", "\\\\") + "\")"));
        Assert.Equal("22", Ev(m, "(twice 11)"));
        Assert.Equal("3", Ev(m, "(eval '(+ 1 2) ())"));
        Assert.Equal("5", Ev(m, "(eval 'z (<-** (<-* (<- 'z 5))))"));
        File.Delete(path);
    }

    /// <summary>A compiled module as load-compiled finds it in an assembly.</summary>
    public class CompiledModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable.getSymbol("from-module"), new StringAtom("yes"));
            return 1;
        }
    }

    [Fact]
    public void LoadCompiledRunsAModuleInTheCallersEnvironment()
    {
        TestMain m = new TestMain();
        string asm = typeof(CompiledModule).Assembly.GetName().Name;
        m.evaluate("(load-compiled \"" + asm + ":RuntimeEvalTests+CompiledModule\")");
        Assert.Equal("\"yes\"", Ev(m, "from-module"));
        m.evaluate("(load-compiled \"" + asm + ":RuntimeEvalTests+TestMain\")");
        Assert.Equal("42", Ev(m, "entry-point"));
    }
}
