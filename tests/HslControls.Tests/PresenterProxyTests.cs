/*
 * Drives the presenter proxies against the native presenter structures they wrap, reading and
 * writing those structures through pointers. The note view proxy answers scroll and zoom queries
 * with defaults until InitNativeView attaches it to the presenter's note view; Destroy detaches it
 * again. The thumbnail view proxy reads the page count, the current index and per-page flags from
 * the presenter's show navigator. For that, the test builds a page array on the stack, hands it to
 * the navigator, and clears the navigator before returning.
 */
using HslAppModule;
using Show;
using Xunit;

namespace HslControls.Tests
{
    /// <summary>
    /// 013's presenter proxies over the engine stand-in: the note view's scroll command encoding
    /// and the thumbnail view's page rules.
    /// </summary>
    public unsafe class PresenterProxyTests
    {
        [Fact]
        public void NoteViewScrollPutsTheCommandInTheByteOfItsBar()
        {
            using (var presenter = new HslPresenterProxy())
            using (var view = new HslPresenterViewProxy(presenter, 1, null))
            {
                Assert.False(view.IsSupportScroll(1));
                // With no native view attached, scrolling is unsupported and the zoom falls back
                // to 100.
                Assert.Equal(100, view.GetZoomValue());

                view.InitNativeView(1, System.IntPtr.Zero, 0, 0);
                CHslNewPresentatorNoteView* note = presenter.GetNativePresenter()->NoteView;
                Assert.True(view.IsSupportScroll(1));
                Assert.False(view.IsSupportScroll(0));

                view.OnScroll(0, 3, 40);
                // Bar 0 puts command 3 in the low byte and 0xFF in the high byte, giving 0xFF03;
                // bar 1 swaps them to 0x03FF, and the position 40 passes through unchanged.
                Assert.Equal(0xFF03u, note->LastScrollCode);
                Assert.Equal(40u, note->ScrollPos);
                view.OnScroll(1, 3, 7);
                Assert.Equal(0x03FFu, note->LastScrollCode);

                view.Destroy(1);
                Assert.False(view.IsSupportScroll(1));
                // After Destroy a scroll is still called with no view attached, and the call only
                // has to return.
                view.OnScroll(0, 5, 1);
            }
        }

        [Fact]
        public void ThumbnailPagesAnswerFromTheShowNavigator()
        {
            using (var presenter = new HslPresenterProxy())
            using (var view = new HslPresenterThumbnailViewProxy(presenter, 0))
            {
                Assert.Equal(0, view.GetPageCount());
                // With no pages, the current index is -1 and every per-page flag query answers
                // false.
                Assert.Equal(-1, view.GetCurrentPageIndex());
                Assert.False(view.IsHideSlide(0));

                CHslShowPage* pages = stackalloc CHslShowPage[4];
                CHslTiming timing = new CHslTiming();
                CHslNextTransitionInfo transition = new CHslNextTransitionInfo { Type = 5 };
                CHslNextTransitionInfo noTransition = new CHslNextTransitionInfo();
                CHslActiveSlide slide = new CHslActiveSlide();
                slide.Base.IsEdited = 1;
                pages[0] = new CHslShowPage { Timing = &timing, Slide = &slide };
                pages[1] = new CHslShowPage { NextTransition = &transition };
                pages[2] = new CHslShowPage { NextTransition = &noTransition, IsHidden = 1 };
                pages[3] = new CHslShowPage { IsNullPage = 1, IsHidden = 1, Timing = &timing };
                CHslShowNavigator* navigator = presenter.GetNativePresenter()->Navigator;
                navigator->Pages = pages;
                navigator->PageCount = 4;
                navigator->CurrentIndex = 2;

                view.InitNativeView();
                Assert.Equal(4, view.GetPageCount());
                Assert.Equal(2, view.GetCurrentPageIndex());

                // Animated: timing, or a transition whose type is set; a null page is never.
                Assert.True(view.IsAnimationTransition(0));
                Assert.True(view.IsAnimationTransition(1));
                Assert.False(view.IsAnimationTransition(2));
                // Page 3 has timing but is a null page, and index 9 lies past the page count.
                Assert.False(view.IsAnimationTransition(3));
                Assert.False(view.IsAnimationTransition(9));

                Assert.True(view.IsHideSlide(2));
                // Page 3 is marked hidden but is a null page, and it reports not hidden.
                Assert.False(view.IsHideSlide(3));
                Assert.True(view.IsEditedSlide(0));
                Assert.False(view.IsEditedSlide(1));

                // The navigator must not keep pointers into this method's stack frame once the
                // method returns.
                navigator->Pages = null;
                navigator->PageCount = 0;
            }
        }
    }
}
