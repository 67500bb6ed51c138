using System.IO;
using System.IO.Compression;
using HslAppModule;
using TalretecParameterSetModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// The presentation engine stand-in the commands reach (stubs/HslEngine): a frame's document
    /// kept in memory, edited by the slide actions of HslActionManager.
    /// </summary>
    public class EngineStandInTests : System.IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hsl-tests-" + Path.GetRandomFileName());

        public EngineStandInTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string MakeDeck(int slides)
        {
            string path = Path.Combine(dir, "deck.pptx");
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("ppt/presentation.xml").Open()))
                    w.Write("<p:presentation xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"><p:sldSz cx=\"9144000\" cy=\"6858000\"/></p:presentation>");
                for (int i = 1; i <= slides; i++)
                    using (StreamWriter w = new StreamWriter(zip.CreateEntry("ppt/slides/slide" + i + ".xml").Open()))
                        w.Write("<p:sld xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"><a:t>Slide " + i + "</a:t></p:sld>");
            }
            return path;
        }

        [Fact]
        public void Opening_a_package_counts_its_slides_and_reads_its_size()
        {
            HslFrameProxy frame = new HslFrameProxy();
            Assert.Equal(0, frame.OpenDocument(MakeDeck(3), null, false, false, false));
            Assert.Equal(3, frame.GetSlidePageCount());
            float width = 0, height = 0;
            frame.GetSlideSize(ref width, ref height);
            Assert.Equal(720f, width);
            Assert.Equal(540f, height);
        }

        [Fact]
        public void A_missing_file_does_not_open()
        {
            HslFrameProxy frame = new HslFrameProxy();
            Assert.Equal(-1, frame.OpenDocument(Path.Combine(dir, "none.pptx"), null, false, false, false));
            Assert.Null(frame.GetMarker());
        }

        [Fact]
        public void Slide_actions_move_insert_and_hide_slides()
        {
            HslFrameProxy frame = new HslFrameProxy();
            frame.OpenDocument(MakeDeck(2), null, false, false, false);
            HslMarker marker = frame.GetMarker();
            HslActionManager actions = HslActionManager.GetInstance();

            Assert.False(actions.IsEnabledAction(marker, HslActionManager.ActionPrevPage));
            Assert.True(actions.ExecuteAction(marker, HslActionManager.ActionNextPage));
            Assert.Equal(1, frame.GetSlidePageIndex());
            Assert.False(actions.ExecuteAction(marker, HslActionManager.ActionNextPage));

            Assert.True(actions.ExecuteAction(marker, HslActionManager.ActionInsertSlide));
            Assert.Equal(3, frame.GetSlidePageCount());
            Assert.Equal(2, frame.GetSlidePageIndex());
            Assert.True(frame.IsModifiedDocument());

            Assert.True(actions.ExecuteAction(marker, HslActionManager.ActionHideSlide));
            Assert.True(frame.IsSlideHide(2));

            TalretecParameterSet set = new TalretecParameterSet(HslActionManager.ActionChangeWorkingPage);
            set.SetUInt(HslActionManager.WorkingPageIndexItem, 0);
            using (TalretecAction action = actions.CreateAction(marker, HslActionManager.ActionChangeWorkingPage))
                Assert.True(action.Execute(set));
            Assert.Equal(0, frame.GetSlidePageIndex());
        }

        [Fact]
        public void Actions_need_a_document()
        {
            HslActionManager actions = HslActionManager.GetInstance();
            Assert.False(actions.IsEnabledAction(null, HslActionManager.ActionInsertSlide));
            Assert.False(actions.ExecuteAction(null, HslActionManager.ActionInsertSlide));
            Assert.Equal(-1, actions.DoAction(null, HslActionManager.ActionNextPage));
        }

        [Fact]
        public void Other_actions_keep_their_last_set_as_defaults()
        {
            HslActionManager actions = HslActionManager.GetInstance();
            TalretecParameterSet set = new TalretecParameterSet(9);
            set.SetInt(1, 40);
            using (TalretecAction action = actions.CreateAction(null, 61001))
                Assert.True(action.Execute(set));
            TalretecParameterSet defaults = new TalretecParameterSet(9);
            using (TalretecAction action = actions.CreateAction(null, 61001))
                Assert.True(action.GetDefault(defaults));
            Assert.Equal(40, defaults.GetInt(1));
        }
    }
}
