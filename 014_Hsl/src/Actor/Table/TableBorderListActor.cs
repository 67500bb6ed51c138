/*
 * Turns a border list pick into a style number through the frame's UI helper and sends it under
 * item 16384. After a successful run, the same style is saved as the app's table border property,
 * which TableBorderActor later reads back as its default.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
    class TableBorderListActor : HslMultiSelectEditableActor
    {
        /// <summary>
        /// Holds the style from the most recent OnGetParameterSet call; OnRun saves whatever value
        /// is here.
        /// </summary>
        int BorderStyle { get; set; }

        protected override bool OnRun(RunEventArgs args)
        {
            bool retVal = base.OnRun(args);

            // The property is written only when the base run reports success, so a failed run
            // leaves the stored style as it was.
            if(retVal == true)
            {
                HslApp.Instance.AppProperty.SetProperty(Hsl.Define.HslDef.HslFrameProperty.HSL_PROPERTY_TABLE_BORDER_STYLE, BorderStyle);
            }

            return retVal;
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // No selection, no frame or no UI helper each yields no set.
            if (itemIndex == -1)
                return null;

            var Hf = HslApp.Instance.Current;
            if (Hf == null)
                return null;

            var UiHelper = Hf.GetUIHelper();
            if (UiHelper == null)
                return null;

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            BorderStyle = UiHelper.ToBorderStyle(itemIndex);
            set.SetUInt(16384, 8, BorderStyle);
            return set;
        }
    }
}
