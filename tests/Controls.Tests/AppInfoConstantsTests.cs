/*
 * Checks that the launcher's download tables send the add-in tools to the internal add-in setup.
 */
using Talretec.Controls.AppDownload;
using Xunit;

namespace Controls.Tests
{
    /// <summary>
    /// The launcher's app tables.
    /// </summary>
    public class AppInfoConstantsTests
    {
        [Fact]
        public void The_add_in_tools_download_through_the_internal_add_in_setup()
        {
            // Only the fifth essential entry (index 4) is pinned here; the other essential entries
            // are not checked.
            Assert.Equal(AppInfoConstants.IntAddinSetup, AppInfoConstants.EssentialAppsDownloadURL[4]);
            // Assert.Equal compares the whole sequence, so the tools table must hold exactly eight
            // entries, with indexes 1 to 4 on the add-in setup and the others null.
            Assert.Equal(new[] { null, AppInfoConstants.IntAddinSetup, AppInfoConstants.IntAddinSetup, AppInfoConstants.IntAddinSetup, AppInfoConstants.IntAddinSetup, null, null, null },
                AppInfoConstants.ToolsAppsDownloadURL);
        }
    }
}
