using Xunit;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPCA.Tests
{
    /// <summary>*statements-control* (GlobalVars applies >>statements-control, StatementControl's RuleRunner).</summary>
    public class StatementControlTests
    {
        static Environment Start()
        {
            var main = new Zenletia.PHPCA.mainclass();
            main.mainmethod(new SegmentAtom(Compound.nil, Compound.nil));
            return main.env;
        }

        static Sexp Send(Environment env, string message, params Sexp[] args)
        {
            return MUtils.the_sexecuting(SymbolTable.getSymbol(message), env.lookupVariable(SymbolTable.getSymbol("*statements-control*")))
                .apply(Compound.list(args), null, null).getHead();
        }

        static string Text(Sexp s) { return Printer.ToString(s); }

        // The flow-control rules' triple: init-new-block, translate (the rules send add-pre-stats /
        // add-post-stats), apply-changes on the result, close-block. apply-changes gives the
        // %temp-block that ProcessRule splits into pre-statements, the statement and post-statements.
        [Fact]
        public void ApplyChangesPutsTheBlocksPreAndPostStatementsAroundTheStatement()
        {
            Environment env = Start();
            Send(env, "init-new-block");
            Send(env, "add-pre-stats", new StringAtom("a"), new StringAtom("b"));
            Send(env, "add-post-stats", new StringAtom("c"));
            Assert.Equal("(%temp-block \"a\" \"b\" \"x\" \"c\")", Text(Send(env, "apply-changes", new StringAtom("x"))));
            Send(env, "close-block");
            Assert.Equal("(%temp-block \"x\")", Text(Send(env, "apply-changes", new StringAtom("x"))));
        }

        // Between enable- and disable-inhibit-requests (StringPrimitives) the requests are dropped.
        [Fact]
        public void InhibitedRequestsAreNotRecorded()
        {
            Environment env = Start();
            Send(env, "init-new-block");
            Send(env, "enable-inhibit-requests");
            Send(env, "add-pre-stats", new StringAtom("dropped"));
            Send(env, "disable-inhibit-requests");
            Send(env, "add-pre-stats", new StringAtom("kept"));
            Assert.Equal("(%temp-block \"kept\" \"x\")", Text(Send(env, "apply-changes", new StringAtom("x"))));
        }

        // add-log-instruction records its instruction in the top block (its log-instructions field).
        [Fact]
        public void AddLogInstructionRecordsTheInstructionInTheTopBlock()
        {
            Environment env = Start();
            Send(env, "init-new-block");
            Send(env, "add-log-instruction", new StringAtom("L"));
            Sexp stack = MUtils.the_sexecuting(SymbolTable.getSymbol("blocks-stack"), env.lookupVariable(SymbolTable.getSymbol("*statements-control*"))).getHead();
            Compound top = (Compound)((SegmentAtom)stack).segmentValue().car;
            Assert.Equal("(segment \"L\")", Text(top.cdr.cdr.cdr.cdr.cdr.car));
        }
    }
}
