/*
 * Sets the button caption to the localized next-record string on every update, once an active
 * frame, the marker and a button are all present.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.MailMerge
{
    internal class NextRuleUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            if (HwordApp.Marker == null)
                return;

            Button button = widget as Button;
            if (button == null)
                return;
         
            button.Caption = HwordApp.StringManager.GetString("IDS_NextRecord");
        }
    }
}
