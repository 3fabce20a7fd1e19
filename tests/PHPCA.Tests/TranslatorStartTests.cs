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
    }
}
