/*
 * Writes the translation allowance into a Label. When the remaining amount equals the total, the
 * label shows the total-amount string, the digit-grouped total and the unit. Otherwise it shows
 * the free-allowance string followed by remaining/total and the unit. OnVisible sets
 * Visibility.ONLY when the named on-premise framework option is set, and otherwise leaves the
 * visibility unchanged.
 */
using Talretec.Foundation.Interface;
using System.Text;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation;

namespace Hword.Updater.Translate
{
    class TranslateWSChargedRemainUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Label label = widget as Label;
            if (label == null)
                return;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            int nTotalAmount = frame.FrameProxy.GetTranslateManager().GetTranslateTotalAmount();
            int nRemainAmount = frame.FrameProxy.GetTranslateManager().GetTranslateRemainAmount();

            // Example: with total 500 and remaining 500, the label gets the total text plus " 500
            // " and the unit. With remaining 5, " : 5/500 " sits between the free text and the
            // unit instead.
            if (nTotalAmount == nRemainAmount)
            {
                string strTotalAmount = HwordApp.StringManager.GetString("IDS_TranslateTotalAmount");
                // "{0:n0}" groups digits using the current culture and shows no decimals, so 1500
                // becomes "1,500" under en-US.
                string strAmount = string.Format(" {0:n0} ", nTotalAmount);
                string strUnit = string.Format("{0}", HwordApp.StringManager.GetString("IDS_TranslateUnit"));
                label.Caption = strTotalAmount + strAmount + strUnit;
                return;
            }

            string strTranslateFree = string.Format("{0}", HwordApp.StringManager.GetString("IDS_TranslateFree"));
            string strAmountString = string.Format(" : {0:n0}/{1:n0} ",nRemainAmount, nTotalAmount);
            string strUnitString = string.Format("{0}", HwordApp.StringManager.GetString("IDS_TranslateUnit"));

            //Caption = 무료 제공 면수 : 5/500면
            label.Caption = strTranslateFree + strAmountString + strUnitString;
        }

        protected override void OnVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("EnableOnpremiseTrans"))
            {
                widget.Visibility = AttrType.Visibility.ONLY;
            }
        }
    }
}
