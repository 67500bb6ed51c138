/*
 * Lists the frame layouts a view can take, from Null and Normal through Outline.
 */
namespace Hsl.Controls.Widget
{
    public enum HslFrameLayoutType
    {
        Null,
        Normal,
        SlideSorter,
        SlideNote,          // layout이 SlideNote가 있는 형태
        SlideMaster,
        HandoutMaster,
        SlideNoteMaster,
        PrintPreview,
        Outline
    }
}
