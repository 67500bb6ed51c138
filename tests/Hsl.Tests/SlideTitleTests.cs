using System;
using System.IO;
using System.Linq;
using HslAppModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// A presentation whose first slide has a title and whose second has none: the slide entries of
    /// Insert > Hyperlink and Set action (HyperlinkDlg.cs:1014-1017, SetActionDlg.cs:914-919),
    /// the file name Save suggests (SaveActorUtil.cs:21-25) and the status bar's page info and master
    /// name (StatusBarPageInfoUpdater.cs:54, StatusBarMasterNameUpdater.cs:59-60).
    /// </summary>
    public class SlideTitleTests : IDisposable
    {
        private readonly HslFrameProxy proxy = HslAppProxy.GetInstance().CreateNewFrame();
        private readonly string deck = Decks.Write(Decks.Title("Quarterly results", "Calibri"), Decks.Body("Notes", "Calibri"));

        public void Dispose()
        {
            HslAppProxy.GetInstance().DestroyFrame(proxy);
            File.Delete(deck);
        }

        [Fact]
        public void Slide_links_show_each_slides_title_and_the_status_bar_its_number_and_master()
        {
            Assert.Equal(0, proxy.OpenDocument(deck, null, false, false, false));

            Assert.Equal(new[] { "1. Quarterly results", "2. Slide 2" }, Enumerable.Range(0, proxy.GetSlidePageCount()).Select(i => string.Format("{0}. {1}", i + 1, proxy.GetSlidePageTitle(i, false))));
            Assert.Equal("Quarterly results", proxy.GetSlidePageTitle(0, true));
            Assert.Equal(string.Empty, proxy.GetSlidePageTitle(1, true));

            HslUIHelper helper = proxy.GetUIHelper();
            HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionNextPage);
            Assert.Equal("Slide 2 of 2", helper.GetStatusBarPageInfo());
            Assert.Equal("Office", helper.GetStatusBarMasterName());
        }
    }
}
