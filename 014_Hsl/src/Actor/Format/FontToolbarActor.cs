/*
 * Handles the toolbar font name and font size combos. For a name, the current frame's UI helper
 * builds a typeface set from the selected caption, and the set is run as the actor's ActionId. On
 * success the font is recorded as recent unless its category is a theme or user category. For a
 * size, the combo value is converted to points and sent as the set-size action. When the combo
 * shows no single size, the repeat commands fall back to two fixed action ids through the action
 * manager.
 */
using System.Windows;

using TalretecParameterSetModule;

using Talretec.Controls;
using Talretec.Office.Util;

using Hsl.Define;
using Hsl.Dlg;

/////////////////////////////////////////////////////////////////////////////

namespace Hsl.Actor.Format
{
    class FontNameComboActor : HslFrameActor
    {
        /// <summary>
        /// Passed as the last argument of AddRecentFont each time a font change succeeds.
        /// </summary>
        private const int maxCount = 5;
        protected override bool OnRun(RunEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            // Without a frame or UI helper, nothing runs and false is returned.
            if (frame == null) return false;
            HslAppModule.HslUIHelper helper = frame.GetUIHelper();
            if (helper == null) return false;

            Talretec.Office.Controls.Widgets.FontNameCombo combo = args.Sender as Talretec.Office.Controls.Widgets.FontNameCombo;
            // Returns false when the sender is not a FontNameCombo, nothing is selected, or
            // BindTag is null; BindTag is later used as the category key.
            if (combo == null || combo.SelectedItem == null || combo.BindTag == null) return false;

            Talretec.Office.Controls.Manager.FontData fontData = combo.SelectedItem;
            TalretecParameterSet set = helper.GetTextFontFaceNameSet((fontData as Talretec.Controls.Data).Caption);
            // The recent-font list is touched only when the action succeeds; on failure the method
            // returns false at once.
            if (frame.ExecuteSetAction(ActionId, set))
            {
                set.Dispose();
                set = null;

                // BindTag's string is checked as a category, and theme or user categories are not
                // added to the recent fonts.
                if (!(HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager.IsThemeOrUserCategory(combo.BindTag.ToString()))
                    HslApp.RecentManager.AddRecentFont(HslApp.PathManager.AppName, combo.BindTag.ToString(), new Talretec.Office.Util.FontInfo(
                        (fontData as Talretec.Controls.Data).Caption, fontData.FontType, (HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager.LanguageIndex), maxCount);
            }
            else
                return false;            
            return true;
        }
    }

    class FontSizeComboActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return false;

            Talretec.Controls.Widgets.SpinCombo combo = args.Sender as Talretec.Controls.Widgets.SpinCombo;
            if (combo == null) return false;
            // Done_Click is not handled and always yields false.
            if (args.CommandType == CommandType.Done_Click) return false;

            // When the combo holds no single value, only the two repeat commands act, through
            // action ids 33810 and 33811 on the frame's marker. A nonzero result from DoAction
            // means failure, and any other command type returns false.
            if (combo.IsDontCare)
            {
                if (args.CommandType == CommandType.Previous_RepeatUp)
                {
                    if (HslAppModule.HslActionManager.GetInstance().DoAction(frame.GetMarker(), 33810) != 0)
                        return false;
                    return true;
                }
                else if (args.CommandType == CommandType.Previous_RepeatDown)
                {
                    if (HslAppModule.HslActionManager.GetInstance().DoAction(frame.GetMarker(), 33811) != 0)
                        return false;
                    return true;
                }
                return false;
            }

            // Converts the combo's logical value to points, using the combo's own BaseUnit.
            float value = UnitConverter.LogicalToPt((float)combo.Cur, (int)combo.BaseUnit);
            // Only the repeat commands are range-checked: RepeatUp stops at 1 pt or less and
            // RepeatDown at 3000 pt or more. Other commands skip the check.
            if (args.CommandType == CommandType.Previous_RepeatUp)
            {
                if (value <= 1f) return false;
            }
            else if (args.CommandType == CommandType.Previous_RepeatDown)
            {
                if( value >= 3000f )return false;
            }

            // The size goes into item 16395 of a set with id 619, the same item that
            // FontParaBaseActor maps to dialog item 1.
            TalretecParameterSet set = new TalretecParameterSet(619);
            set.SetFloat(16395, 10, value);

            bool ret = frame.ExecuteSetAction(HslAID.HSLAID_SET_TEXT_FONT_SIZE, set);
            set.Dispose();
            set = null;
            return ret;
        }
    }

    class FontSizeComboToolbarActor : FontSizeComboActor
    {

    }
}
