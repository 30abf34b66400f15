/*
 * Checks that each of the seven Resources strings listed below is neither null nor empty; strings
 * not listed are not checked.
 */
using PhotoBook.Properties;
using Xunit;

namespace PhotoBook.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EveryTextTheProgramShowsIsThere()
        {
            string[] texts = { Resources.AutoTurn, Resources.AutoTurnStop, Resources.FullScreen, Resources.QuitFullScreen, Resources.OK, Resources.Cancel, Resources.Symmetric };

            // Assert.All checks every item before failing, so it reports all the missing texts at
            // once rather than only the first.
            Assert.All(texts, text => Assert.False(string.IsNullOrEmpty(text)));
        }
    }
}
