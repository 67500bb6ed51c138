/*
 * Decides whether the hanja/hangul conversion button is enabled, based on the marker's current
 * selection. Selection types 210 and 209 disable it. Type 201 passes only when the selected shape
 * contains a text box. Every remaining case is then disabled inside a math range or a math-only
 * selection, and enabled otherwise.
 */
using Talretec.Controls.Views;
using Hword.Util;

namespace Hword.Updater.Edit
{
    /// <summary>
    /// 한자 -> 한글 변환, 한글 -> 한자 변환
    /// </summary>
    internal class ChangeTextButtonUpdater : CollapseTalroToUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordAppModule.HwordMarkerProxy oMarker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (oMarker == null)
                return false;

            switch ((int)oMarker.GetSelectionType())
            {
            //대화상자가 떠 있는 경우가 있으므로...
            case 210:
            case 209:
                return false;

            // A type 201 selection that holds a text box leaves the switch and still goes through
            // the math check below.
            case 201:
                //글상자는 활성화
                if (oMarker.HasTextboxInSeletedShape())
                    break;
                else
                    return false;
            }

            // Any type not listed in the switch also reaches this check, so a math selection
            // disables the button whatever its type.
            if ((oMarker.IsInMathRange() || oMarker.IsOnlyMathSelection()))
            {
                //수식이면 항상 비활성화
                return false;
            }

            return true;
        }
    }
}
