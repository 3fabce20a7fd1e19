using System.Collections.Generic;
using System.IO;
using Xunit;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPCA.Tests
{
    /// <summary>
    /// The symbol-table object *st* ($$symbol-table, 002 Modules/SymbolTableProgram.cs) and
    /// *advance-control* (>>advance-control, Modules/AdvanceControlClass.cs), through the started
    /// translator (002 mainclass) and the messages the migration job sends them.
    /// </summary>
    public class SymbolTableTests
    {
        static Zenletia.PHPCA.mainclass Start()
        {
            var m = new Zenletia.PHPCA.mainclass();
            m.initialize();
            return m;
        }

        static Sexp Sym(string s) { return SymbolTable.getSymbol(s); }

        static Sexp Send(Zenletia.PHPCA.mainclass m, string target, string message, params Sexp[] args)
        {
            return MUtils.the_sexecuting(Sym(message), m.env.lookupVariable(Sym(target))).apply(Compound.list(args), null, m.globals).getHead();
        }

        static Sexp Call(Zenletia.PHPCA.mainclass m, string function, params Sexp[] args)
        {
            return m.env.lookupVariable(Sym(function)).apply(Compound.list(args), null, m.globals).getHead();
        }

        // pre-process-files: reset, then add-symbols "<file>.ast.sym"; the rules then look names up
        // with (send *st* lookup prefix name), which gives the entry (proc . value).
        [Fact]
        public void AddSymbolsThenLookupFindsTheFilesEntry()
        {
            string dir = Path.Combine(Path.GetTempPath(), "st-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string sym = Path.Combine(dir, "lib.ast.sym");
            File.WriteAllText(sym, "(let ((st (makehash)))\n (puthash \"$GLOBALS\" st (segment \"$agent\"))\n (puthash \"$CONSTANTS\" st (makehash))\n (puthash \"f.countWords\" st (list \"countWords\" 'integer))\n st)\n");
            var m = Start();

            Send(m, "*st*", "reset");
            Send(m, "*st*", "add-symbols", new StringAtom(sym));
            Sexp entry = Send(m, "*st*", "lookup", new StringAtom("f."), new StringAtom("countWords"));

            Compound value = (Compound)((Compound)entry).cdr;
            Assert.Equal("countWords", Printer.ToString(value.car).Trim('"'));
            Sexp missing = Send(m, "*st*", "get", new StringAtom("f.nothing"));
            Assert.True(missing == null || missing == Compound.nil || missing == Globals.FALSE);
            // get-function is get of the "f." key with the name lowercased (PredicateClosure 2).
            Assert.Equal(Printer.ToString(Send(m, "*st*", "get", new StringAtom("f.countwords"))), Printer.ToString(Send(m, "*st*", "get-function", new StringAtom("countWords"))));
        }

        // get-order-migration-file gives the internal names with every file after the files it
        // includes (include-file recorded index.php including lib.php).
        [Fact]
        public void GetOrderMigrationFilePutsIncludedFilesFirst()
        {
            var m = Start();
            Sexp names = m.env.lookupVariable(Sym("*map-ast-names*")).getHead();
            Call(m, "puthash", new StringAtom("index.php"), names, new StringAtom("\\src\\index"));
            Call(m, "puthash", new StringAtom("lib.php"), names, new StringAtom("\\src\\lib"));
            Send(m, "*st*", "include-file", new StringAtom("index.php"), new StringAtom("lib.php"));

            Sexp order = Send(m, "*st*", "get-order-migration-file", Call(m, "segment", new StringAtom("\\src\\index.ast"), new StringAtom("\\src\\lib.ast")));

            var got = new List<string>();
            foreach (Sexp s in Items(order.segmentValue())) got.Add(((StringAtom)s).value);
            Assert.Equal(new[] { "\\src\\lib", "\\src\\index" }, got.ToArray());
        }

        // entry-point: (send *advance-control* init-block 0.1 0.5 4), advance-block per file,
        // finish-block; each step reports the reached share through rs-update-percent.
        [Fact]
        public void AdvanceControlReportsProgressPerBlockStep()
        {
            var m = Start();
            var reported = new List<string>();
            m.env.defineVariable(Sym("rs-update-percent"), new PrimitiveProcedure("rs-update-percent", (a, e, g) => { reported.Add(Printer.ToString(a.car)); return Compound.nil; })).forceAllSolutions();

            Send(m, "*advance-control*", "init-block", new FloatAtom(0.1), new FloatAtom(0.5), new IntegerAtom(4));
            Send(m, "*advance-control*", "advance-block");
            Send(m, "*advance-control*", "finish-block");

            Assert.Equal(new[] { "10", "20", "50" }, reported.ToArray());
        }

        static IEnumerable<Sexp> Items(Compound c)
        {
            for (; c != Compound.nil; c = c.cdr) yield return c.car;
        }
    }
}
