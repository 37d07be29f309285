/*
 * Checks that the settings lookup returns an embedded value for a known key and an empty string,
 * not an exception, for an unknown one.
 */
using Xunit;

namespace DorvoRix.Tests
{
    public class AppSettingsManagerTests
    {
        [Fact]
        public void ReadsEmbeddedKeyAndGivesEmptyTextForMissingKey()
        {
            Assert.Equal("Tial", AppSettingsManager.Settings["PolicyAdminSystem"]);
            Assert.Equal(string.Empty, AppSettingsManager.Settings["NoSuchKey"]);
        }
    }
}
