namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Where a drag over the timeline list would drop: above (IsTop) or below row ItemIndex.
    /// IsValid gates the whole value; IsUpdate is false when the drop position did not change, so
    /// the caret need not be redrawn. A new instance is "no target".
    /// </summary>
    public class HslTimeLineMoveData
    {
        public HslTimeLineMoveData()
        {
            ItemIndex = -1;
        }

        public HslTimeLineMoveData(int itemIndex, bool isTop, bool isValid)
        {
            ItemIndex = itemIndex;
            IsTop = isTop;
            IsValid = isValid;
            IsUpdate = true;
        }

        public int ItemIndex { get; set; }
        public bool IsTop { get; set; }
        public bool IsValid { get; set; }
        public bool IsUpdate { get; set; }
    }

    /// <summary>
    /// The insert position of the timeline list; a new instance is "no insert position".
    /// </summary>
    public class HslTimeLineInsertData
    {
    }
}
