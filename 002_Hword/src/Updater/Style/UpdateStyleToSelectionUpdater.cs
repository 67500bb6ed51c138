/*
 * Captions a menu item with IDS_UpdateStyleToSelectionMenu, formatted with a shortened name of the
 * selected style. The index comes from property 112 or, failing that, 113, as in
 * ChangeStyleQFormatUpdater.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using System.Text;

namespace Hword.Updater.Style
{
    internal class UpdateStyleToSelectionUpdater : HwordUpdater
    {

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            int SeletedStyleIndex = -1;
            bool IsByWordStyle = true;
            HwordApp.Instance.EngineSiteProxy.GetProperty(112, ref SeletedStyleIndex);

            if (SeletedStyleIndex > -1)
                IsByWordStyle = false;
            else
                HwordApp.Instance.EngineSiteProxy.GetProperty(113, ref SeletedStyleIndex);

            // -1 after both reads means no style is selected, so the caption stays unchanged.
            if (SeletedStyleIndex == -1)
                return;
            int styleIndex = uiHelper.GetLocalStyleIndex(SeletedStyleIndex, IsByWordStyle);
            string scaption = uiHelper.GetDisplayStyleName(styleIndex, IsByWordStyle);

            // Keeps the first comma-separated part that is not empty once spaces are trimmed.
            // Example: " , Heading 1, H1" gives "Heading 1". If every part is blank, the caption
            // ends up empty.
            char[] mark = { ',' };
            string[] words = scaption.Split(mark);
            string caption = string.Empty;
            foreach (string word in words)
            {
                caption = word.TrimStart(' ');
                caption = caption.TrimEnd(' ');
                if (caption.Length > 0)
                    break;
            }

            // Names longer than 20 characters keep their first 20 characters plus "...". Example:
            // a 25-character name becomes 23 characters.
            if (caption.Length > 20)
                caption = caption.Substring(0, 20) + "...";

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(HwordApp.StringManager.GetFormatString("IDS_UpdateStyleToSelectionMenu"),caption);

            MenuItemBase menuItemBase = widget as MenuItemBase;
            if (menuItemBase == null)
                return;

            // MaxWidth is raised to 800 so the longer caption fits.
            menuItemBase.MaxWidth = 800.0;
            menuItemBase.Caption = sb.ToString();
        }
    }
}
