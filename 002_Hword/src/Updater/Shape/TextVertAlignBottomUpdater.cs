/*
 * Updates a vertical-align button after the base update has run. Its checked state comes from
 * querying action 55671 through the action manager, using the active frame's marker, view and
 * document. ChangeAlignString relabels the button by text flow, because in vertical flows bottom
 * alignment is shown as a side.
 */
using System.Text;
using HwordAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Util;
using HwordDefine;
using Hword.Updater;

namespace Hword.Updater.Shape
{
    class TextVertAlignBottomUpdater : BaseVertAlignTopUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);

            if (widget == null)
                return;
            ITalretecCheckable checkable = widget as ITalretecCheckable;
            if (checkable == null)
                return;

            bool b = false;
            bool bIgnoreEnable = false;
            HwordActionManager.GetInstance().UpdateAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, 55671, ref b, ref bIgnoreEnable);
            // The checked state is taken from the second ref output of UpdateAction; the first
            // output is ignored.
            checkable.IsChecked = bIgnoreEnable;
        }
        protected override void ChangeAlignString(ref Widget widget, HwordCoreDef.TextFlow flowIndex)
        {
            Button button = widget as Button;

            if (button == null)
                return;

            // Horizontal flows and any unlisted flow show the bottom caption and image. TB_RL and
            // TB_RL_V show Left and BT_LR shows Right, the reverse of the top button. A widget
            // that is not a Button is left unchanged.
            switch (flowIndex)
            {
                case HwordCoreDef.TextFlow.LR_TB:
                case HwordCoreDef.TextFlow.LR_TB_V:
                default:
                    {
                        button.Caption = HwordApp.StringManager.GetString("IDS_Bottom", false);
                        button.Image = HwordApp.ImageManager.GetImage("sm_parabottom.png");
                    }
                    break;
                case HwordCoreDef.TextFlow.TB_RL:
                case HwordCoreDef.TextFlow.TB_RL_V:
                    {
                        button.Caption = HwordApp.StringManager.GetString("IDS_Left", false);
                        button.Image = HwordApp.ImageManager.GetImage("sm_textvertalignleft.png");
                    }
                    break;
                case HwordCoreDef.TextFlow.BT_LR:
                    {
                        button.Caption = HwordApp.StringManager.GetString("IDS_RIGHT", false);
                        button.Image = HwordApp.ImageManager.GetImage("sm_textvertalignright.png");
                    }
                    break;
            }
        }
    }
}
