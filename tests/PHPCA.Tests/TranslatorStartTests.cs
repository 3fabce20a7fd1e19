using Xunit;

namespace PHPCA.Tests
{
    /// <summary>Start of the translator (002) through the COM engine of 003.</summary>
    public class TranslatorStartTests
    {
        // Engine() runs mainclass.initialize(), i.e. mainmethod: every module initializer in its
        // fixed order, then the migration steps; any initializer that throws fails the test.
        [Fact]
        public void EngineRunsEveryModuleInitializer()
        {
            var error = Record.Exception(() => new Zenletia.PHPCA.Engine());
            Assert.Null(error);
        }

        // The migration steps are defined only after the last initializer returned, and the last
        // initializer's (maps-add-pre-stats, PreStats) and the first one's (>>statistics) names are
        // bound in the same environment.
        [Fact]
        public void StartEndsWithTheMigrationSteps()
        {
            var main = new Zenletia.PHPCA.mainclass();
            main.mainmethod(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(
                Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,
                Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil));
            foreach (string name in new[] { ">>statistics", "maps-add-pre-stats", "entry-point", "translate-files" })
                Assert.True(main.env.IsBound(Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(name)), name);
        }
    }
}
