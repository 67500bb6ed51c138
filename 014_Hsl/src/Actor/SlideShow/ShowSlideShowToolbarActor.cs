/*
 * Declares empty HslActor subclasses for slide-show toolbar commands such as arrow toggling,
 * hidden pages, the tray window and the popup menu.
 */
namespace Hsl.Actor.SlideShow
{
    class ShowArrowShowHideActor : HslActor
    {
    }

    class ShowNextHidePageActor : HslActor
    {
    }

    class ShowTrayWindowActor : HslActor
    {
    }

    class ShowSlideShowPopupMenuActor : HslActor
    {
    }

    class ShowChangeDisplayActor : HslActor
    {
    }
}
