namespace Talretec.Controls
{
    /// <summary>
    /// Editing context a shortcut map belongs to, as named by the shortcut UxXml mode attribute.
    /// </summary>
    public enum ShortCutMode
    {
        None,
        Default,
        Custom,
        Edit,
        Shape,
        Table,
        Chart,
        SlideShow,
        TableEdit,
        TableCell,
        TableTabMoveCell,
        Equation,
        Preview,
        Media,
        Object,
        InTable,
        Field,
        ShapeTalroTo,
        NoneEdit,
        Launcher,
        RecordSlideShow,
        Diagram,

        /// <summary>
        /// Shortcuts of a frame that has no document view of its own (009's equation editor
        /// frame).
        /// </summary>
        Frame
    }
}
