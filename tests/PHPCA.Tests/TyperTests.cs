using Xunit;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

/// <summary>Part 027: the typer's entry, as the translator's start loads it.</summary>
public class TyperTests
{
    [Fact]
    public void EntryDefinesTyperApiInCallersEnvironment()
    {
        Globals g = new Globals(); g.reinitializeKablok(); Environment env = g.THE_USER_ENVIRONMENT;
        Builtins.LoadCompiled("PHPTyper:PHPTyper", env, g);
        Assert.NotNull(env.lookupVariable(SymbolTable.getSymbol("*typerapi*")));
        // what the typer modules define lands in the caller's env too
        Assert.NotNull(env.lookupVariable(SymbolTable.getSymbol("phpprjname")));
    }
}
