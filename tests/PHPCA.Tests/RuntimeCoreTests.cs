using System.Linq;
using Xunit;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

public class RuntimeCoreTests
{
    static readonly SymbolAtom X = SymbolTable.getSymbol("x");

    [Fact]
    public void FramesAreFunctionalAndAdjoinMakesAChildScope()
    {
        PairFrame f = PairFrame.nil.addBinding(new Binding(X, new IntegerAtom(1)));
        Assert.Null(PairFrame.nil.getBinding(X));
        Environment top = new Environment();
        top.defineVariable(X, new IntegerAtom(0));
        Environment child = top.adjoin(f);
        Assert.True(child.lookupVariable(X).getHead().equalp(new IntegerAtom(1)));
        child.setVariable(SymbolTable.getSymbol("x"), new IntegerAtom(2));
        Assert.True(top.lookupVariable(X).getHead().equalp(new IntegerAtom(0)));
    }

    [Fact]
    public void FlatmapConcatenatesAndEmptyIsTheSharedFailure()
    {
        Flowable one = new IntegerAtom(1);
        Flowable twice = one.flatmap(new LambdaInternalFunction(v => new ConsStream(v, () => v)));
        Assert.False(twice.isSingletonStream());
        Assert.Same(KStream.theEmptyStream, twice.flatmap(new LambdaInternalFunction(v => KStream.theEmptyStream)));
    }
}
