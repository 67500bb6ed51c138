using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Arguments the dialogs pass with their set items.
    /// </summary>
    public static class SetArg
    {
        /// <summary>
        /// When a dialog item takes effect: at once on every change, or only when the user asks
        /// (the "apply to all" kind). Passed where an item's type code goes, so the item is stored
        /// as an integer.
        /// </summary>
        public enum Apply
        {
            OnChange = TalretecTypeEnum.Int,
            Optional = TalretecTypeEnum.UInt
        }

        /// <summary>
        /// How a number edit stores its value; a tenth of a code is the item type the binder
        /// writes (Millimeters / 10 is a float item).
        /// </summary>
        public enum NumberEditType
        {
            Millimeters = (int)TalretecTypeEnum.Float * 10
        }
    }
}
