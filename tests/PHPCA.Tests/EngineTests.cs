using System;
using System.IO;
using Xunit;
using Zenletia.PHPCA;

namespace PHPCA.Tests
{
    /// <summary>
    /// Part 003's Engine: Eval of source text in the started translator. Eval gives no
    /// value back, so the expressions write what they compute to a file with with-open-file.
    /// </summary>
    public class EngineTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));

        public EngineTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        string PathOf(string name) { return Path.Combine(dir, name); }
        static string Lit(string text) { return "\"" + text.Replace("\\", "\\\\") + "\""; }

        string WriteOut(Engine engine, string format, string args)
        {
            string file = PathOf("out.txt");
            engine.Eval("(with-open-file (port " + Lit(file) + " :direction :output :if-exists :supersede) (format port " + Lit(format) + " " + args + "))");
            return File.ReadAllText(file);
        }

        [Fact]
        public void EvalComputesArithmeticListsAndDefinitions()
        {
            Engine engine = new Engine();
            engine.Eval("(define (square x) (* x x))");

            string text = WriteOut(engine, "~A ~S ~A", "(+ 1 (* 2 3) (- 10 4)) (list 1 \"a\" 'b (cons 2 3)) (square 12)");

            Assert.Equal("13 (1 \"a\" b (2 . 3)) 144", text);
            Assert.Null(engine.GetFatalErrorString());
        }

        [Fact]
        public void AFailedEvalRethrowsAndKeepsTheMessage()
        {
            Engine engine = new Engine();

            Assert.ThrowsAny<Exception>(() => engine.Eval("(throw 'engine-test-failure)"));
            Assert.Contains("engine-test-failure", engine.GetFatalErrorString());
            // A later success leaves the last failure in place (Engine.cs).
            engine.Eval("(+ 1 2)");
            Assert.Contains("engine-test-failure", engine.GetFatalErrorString());
        }

        [Fact]
        public void WriteToLogExtRunsWithItsTextAndLink()
        {
            new Engine().Eval("(write-to-log-ext \"text\" \"link\")");
        }

        [Fact]
        public void LoadOfAnAstFileDefinesWhatItDefines()
        {
            string ast = PathOf("x.ast");
            File.WriteAllText(ast, "; a small file\n(define greeting \"hello\")\n(define (twice n) (* 2 n))\n");
            Engine engine = new Engine();

            engine.Eval("(load " + Lit(ast) + ")");

            Assert.Equal("hello 42", WriteOut(engine, "~A ~A", "greeting (twice 21)"));
        }
    }
}
