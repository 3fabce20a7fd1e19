using Xunit;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

/// <summary>Rules of the builtin procedures of the user environment.</summary>
public class BuiltinsTests
{
    readonly Globals g;
    readonly Environment env;

    public BuiltinsTests() { g = new Globals(); g.reinitializeKablok(); env = g.THE_USER_ENVIRONMENT; }

    string Ev(string text) { return Printer.ToString(Evaluator.EvalString(text, env, g).getHead()); }

    /// <summary>How the generated code calls a builtin: lookupVariable, then apply with an argument list.</summary>
    Flowable Call(string name, params Sexp[] args)
    {
        return env.lookupVariable(SymbolTable.getSymbol(name)).apply(Compound.list(args), null, g);
    }

    [Fact]
    public void SegmentsBuildSpliceAndSlice()
    {
        Assert.Equal("(segment 1 2 3)", Ev("(segment 1 2 3)"));
        Assert.Equal("#t", Ev("(empty-segment? (segment))"));
        Assert.Equal("(segment 0 1 2)", Ev("(cons-segment 0 (segment 1 2))"));
        Assert.Equal("(segment 1 2 3 4)", Ev("(append-segment (segment 1 2) (segment 3) '(4))"));
        Assert.Equal("(segment 2 3)", Ev("(map-segment (lambda (x) (+ x 1)) (segment 1 2))"));
        Assert.Equal("1 (segment 2) 2", Ev("(segment-first (segment 1 2))") + " " + Ev("(segment-rest (segment 1 2))") + " " + Ev("(segment-length (segment 1 2))"));
        Assert.Equal("#t #f", Ev("(segment-includes? \"a\" (segment \"b\" \"a\"))") + " " + Ev("(segment-includes? 'c (segment 'a))"));
        Assert.Equal("(segment 1 2)", Ev("(segment-nth-first 2 (segment 1 2 3))"));
        Assert.Equal("(segment 3)", Ev("(segment-nth-rest 2 (segment 1 2 3))"));
        Assert.Equal("(segment 1 2 3)", Ev("(segment-flatten (segment 1 (segment 2 3)))"));
        Assert.Equal("(segment 1 2)", Ev("(segment-unique (segment 1 2 1))"));
        Assert.Equal("(segment 1 3)", Ev("(segment-minus (segment 1 2 3) (segment 2))"));
        Assert.Equal("(segment 1 2 3)", Ev("(segment-sort (segment 3 1 2) <)"));
        Assert.Equal("(0 1 2)", Printer.ToString(new IntegerAtom(0).crossCons(Call("list->segment", Compound.list(new IntegerAtom(1), new IntegerAtom(2))).crossAppend(Compound.nil))));
    }

    [Fact]
    public void HashTablesCompareKeysByValue()
    {
        Ev("(define h (makehash)) (puthash \"k\" 1 h) (puthash 'k 2 h)");
        Assert.Equal("1", Printer.ToString(Call("gethash", new StringAtom("k"), (Sexp)env.lookupVariable(SymbolTable.getSymbol("h"))).getHead()));
        Assert.Equal("2 () 2", Ev("(gethash 'k h)") + " " + Ev("(gethash 'absent h)") + " " + Ev("(hash-table-count h)"));
        Ev("(define e (makehash-equal)) (puthash '(1 2) 'v e) (define c (hash-table-copy e)) (remhash '(1 2) e)");
        Assert.Equal("() v 0", Ev("(gethash (list 1 2) e)") + " " + Ev("(gethash (list 1 2) c)") + " " + Ev("(hash-table-count e)"));
        Ev("(define sum 0) (maphash (lambda (k v) (set! sum (+ sum v))) h)");
        Assert.Equal("3", Ev("sum"));
        Assert.Equal("0", Ev("(clrhash h) (hash-table-count h)"));
    }

    [Fact]
    public void EqualityIsByIdentityForEqAndByStructureForEqual()
    {
        Assert.Equal("#t #f #t", Ev("(equal? '(1 \"a\" (b)) (list 1 \"a\" '(b)))") + " " + Ev("(eq? '(1) '(1))") + " " + Ev("(eq? 'a 'a)"));
        Assert.Equal("#t #t #f", Ev("(null? '())") + " " + Ev("(string? \"s\")") + " " + Ev("(number? 's)"));
        Assert.Equal("(epair 1 2)", Ev("(epair 1 2)"));
        Assert.Same(Globals.FALSE, Call("equal?", new StringAtom("a"), SymbolTable.getSymbol("a")));
    }

    [Fact]
    public void ListsNumbersAndStrings()
    {
        Assert.Equal("(1 2 . 3) (1 2 3)", Ev("(list* 1 2 3)") + " " + Ev("(list* 1 '(2 3))"));
        Assert.Equal("3 (3) 2", Ev("(caddr '(1 2 3))") + " " + Ev("(cddr '(1 2 3))") + " " + Ev("(cdr '(1 . 2))"));
        Assert.Equal("(1 2 3 4)", Ev("(append '(1) '(2 3) '(4))"));
        Assert.Equal("3 2.5 #t 1", Ev("(quotient 7 2)") + " " + Ev("(/ 5 2)") + " " + Ev("(< 1 2 3)") + " " + Ev("(- 3 2)"));
        Assert.Equal("\"ab1\" \"bc\" foo \"12\"", Ev("(string-append \"a\" 'b 1)") + " " + Ev("(substring \"abcd\" 1 3)") + " " + Ev("(string->symbol (string-downcase \"FOO\"))") + " " + Ev("(number->string 12)"));
        Assert.Equal("#(1 2) 2", Ev("(vector 1 2)") + " " + Ev("(vector-ref (vector 1 2) 1)"));
    }

    [Fact]
    public void FormatDirectives()
    {
        Assert.Equal("a \"b\" 3\n~", ((StringAtom)Call("format", Globals.FALSE, new StringAtom("~A ~S ~D~%~~"), SymbolTable.getSymbol("a"), new StringAtom("b"), new IntegerAtom(3)).getHead()).value);
        Assert.Equal("\"x=(1 \\\"s\\\")\"", Ev("(format nil \"x=~S\" '(1 \"s\"))"));
        Assert.Throws<KablokException>(() => Ev("(format #f \"~Q\" 1)"));
    }

    [Fact]
    public void ThrowCarriesTypeAndContentsToTheHandler()
    {
        UserThrownKablokException e = Assert.Throws<UserThrownKablokException>(() => Call("throw", new QuotedAtom(SymbolTable.getSymbol("NotFound")), new IntegerAtom(1)));
        Assert.True(e.type.equalp(new QuotedAtom(SymbolTable.getSymbol("NotFound"))));
        Flowable handled = Evaluator.EvalString("(lambda (err) (list 'caught err))", env, g).flatmap(new KCatchInternalFunction(e, g));
        Assert.Equal("(caught ('NotFound 1))", Printer.ToString(handled.getHead()));
        Assert.Same(KStream.theEmptyStream, Call("fail"));
    }

    [Fact]
    public void BindingConstructorsAndKapply()
    {
        Assert.Equal("3", Ev("(kapply + '(1 2))"));
        Assert.Equal("(1 2)", Ev("(stream->list (segment 1 2))"));
        Assert.Equal("7", Ev("(lookup-variable 'q (<-** (<-* (<- 'q 7) (<- 'r 8))))"));
        Assert.Equal("#t", Ev("(eq? (system-environment) (system-environment))"));
    }

    [Fact]
    public void MapSegmentWalksSeveralSegmentsAndLoadOfAMissingFileIsCaughtAsAThrow()
    {
        Assert.Equal("(segment (1 a) (2 b))", Ev("(map-segment list (segment 1 2 3) (segment 'a 'b))"));
        var e = Assert.ThrowsAny<UserThrownKablokException>(() => Ev("(load \"/nonexistent/x.ast\")"));
        Assert.IsType<KablokFileException>(e);
        Assert.IsAssignableFrom<UserThrownKablokException>(new UnknownVariableException(SymbolTable.getSymbol("x")));
    }

    [Fact]
    public void RuntimeErrorsAreThrownAsTheirMessageSoGuardsCatchThem()
    {
        var e = Assert.ThrowsAny<UserThrownKablokException>(() => Ev("(segment-ref (segment 1) 5)"));
        Assert.Equal("\"segment-ref: index 5 out of range\"", Printer.ToString(e.type));
        e = Assert.ThrowsAny<UserThrownKablokException>(() => Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolTable.getSymbol("get"), new IntegerAtom(3)));
        Assert.Equal("\"cannot send get to 3\"", Printer.ToString(e.type));
    }
}
