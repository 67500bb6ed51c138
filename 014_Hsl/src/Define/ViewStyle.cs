namespace Hsl.Constant
{
    /// <summary>
    /// The engine's view styles: the number a layout gives each view proxy it creates and that
    /// the frame proxy reports as the active view. HslLayoutManager.GetView routes 1, 7, 9 and 10
    /// to the normal layout, 2 to the slide sorter, 3 to the slide note layout, 4 and 11 to the
    /// slide master, 5 to the handout master and 6 to the note master; print preview (8) and the
    /// normal view's thumbnail list (12) are reached through their layouts only.
    /// </summary>
    public enum ViewStyle
    {
        enumViewStyleNone = 0,
        enumViewStyleNormal = 1,
        enumViewStyleSlideSorter = 2,
        enumViewStyleSlideNote = 3,
        enumViewStyleMaster = 4,
        enumViewStyleHandoutMaster = 5,
        enumViewStyleNoteMaster = 6,
        enumViewStyleNoteText = 7,
        enumViewStylePrintPreview = 8,
        enumViewStyleSplitSecond = 9,
        enumViewStyleSplitThird = 10,
        enumViewStyleMasterThumbnail = 11,
        enumViewStyleThumbnail = 12,
    }
}

namespace Hsl.Layout
{
    /// <summary>
    /// View modes of the layouts, on the engine's view-style numbers (Hsl.Constant.ViewStyle).
    /// </summary>
    public enum ViewMode
    {
        Normal = Hsl.Constant.ViewStyle.enumViewStyleNormal,
        SlideSorter = Hsl.Constant.ViewStyle.enumViewStyleSlideSorter,
        SlideNote = Hsl.Constant.ViewStyle.enumViewStyleSlideNote,
        Master = Hsl.Constant.ViewStyle.enumViewStyleMaster,
        HandOutMaster = Hsl.Constant.ViewStyle.enumViewStyleHandoutMaster,
        NoteMaster = Hsl.Constant.ViewStyle.enumViewStyleNoteMaster,
        PrintPreview = Hsl.Constant.ViewStyle.enumViewStylePrintPreview,
    }
}

namespace Hsl
{
    /// <summary>
    /// Document view properties the layouts read.
    /// </summary>
    public static class HslDocProperty
    {
        /// <summary>
        /// The two views of the slide-master layout, on the engine's view styles
        /// (Hsl.Constant.ViewStyle): the master slide editor and its thumbnail list.
        /// </summary>
        public enum ActiveViewType
        {
            VIEW_SLIDE = Hsl.Constant.ViewStyle.enumViewStyleMaster,
            VIEW_THUMBNAIL = Hsl.Constant.ViewStyle.enumViewStyleMasterThumbnail,
        }
    }
}
