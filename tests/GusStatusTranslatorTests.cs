/*
 * GetVerbose turns a listed status code into its name and returns an unlisted code unchanged.
 */
using OBLAVIK.GUS.Support;
using Xunit;

namespace OBLAVIK.GUS.Tests
{
    public class GusStatusTranslatorTests
    {
        [Theory]
        [InlineData("3", "Running")]
        [InlineData("42", "42")]
        public void GetVerboseNamesListedCodesAndLeavesOthers(string code, string name)
        {
            Assert.Equal(name, GusStatusTranslator.GetVerbose(code));
        }
    }
}
