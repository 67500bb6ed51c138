using Hsl.Constant;
using Hsl.Controls.Widget;
using HslAppModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// The slide thumbnails' selection as HslThumbnailView keeps it: its view proxy (made and told
    /// of updates as its constructor does, HslThumbnailView.cs:73-75), read by SetSelectPage
    /// (:1461) on each update, and a click on a thumbnail handed on by View_ExecuteAddSelectPage (:98).
    /// </summary>
    public class ThumbnailSelectionTests : NewPresentation
    {
        public ThumbnailSelectionTests()
        {
            HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionInsertSlide);
        }

        /// <summary>HslThumbnailView's update site: UpdateChangePage queues the update that selects the pages.</summary>
        private sealed class UpdateSite : IHslViewUpdateCli
        {
            public int Updates;
            public void UpdateChangePage(bool isReDraw) { Updates++; }
        }

        [Fact]
        public void The_thumbnails_select_the_working_slide_and_a_clicked_thumbnail_becomes_it()
        {
            var view = new HslViewProxy(proxy.GetMarker(), (int)ViewStyle.enumViewStyleThumbnail, null);
            var site = new UpdateSite();
            view.SetViewUpdate(site);
            Assert.Equal(new[] { 1 }, view.GetSelectPageIndexs());

            view.AddSelectPage((int)AddSelectType.Default, view.GetPageGUID(0));

            Assert.Equal(1, site.Updates);
            Assert.Equal(new[] { 0 }, view.GetSelectPageIndexs());
            view.Dispose();
        }
    }
}
