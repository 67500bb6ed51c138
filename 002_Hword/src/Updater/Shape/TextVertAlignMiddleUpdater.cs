/*
 * Updates the middle vertical-align button after the base update has run. Its checked state comes
 * from querying action 55670 through the action manager, using the active frame's marker, view and
 * document. ChangeAlignString relabels the button by text flow, switching from Middle to Center
 * for vertical flows.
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
    class TextVertAlignMiddleUpdater : BaseVertAlignTopUpdater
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
            HwordActionManager.GetInstance().UpdateAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, 55670, ref b, ref bIgnoreEnable);
            // The checked state is taken from the second ref output of UpdateAction; the first
            // output is ignored.
            checkable.IsChecked = bIgnoreEnable;
        }
        protected override void ChangeAlignString(ref Widget widget, HwordCoreDef.TextFlow flowIndex)
        {
            Button button = widget as Button;

            if (button == null)
                return;

            // Horizontal flows and any unlisted flow show the Middle caption and image. All three
            // vertical flows share the Center caption and image, since centring has no side to
            // swap. A widget that is not a Button is left unchanged.
            switch (flowIndex)
            {
                case HwordCoreDef.TextFlow.LR_TB:
                case HwordCoreDef.TextFlow.LR_TB_V:
                default:
                    {
                        button.Caption = HwordApp.StringManager.GetString("IDS_Middle", false);
                        button.Image = HwordApp.ImageManager.GetImage("sm_paramiddle.png");
                    }
                    break;
                case HwordCoreDef.TextFlow.TB_RL:
                case HwordCoreDef.TextFlow.TB_RL_V:
                case HwordCoreDef.TextFlow.BT_LR:
                    {
                        button.Caption = HwordApp.StringManager.GetString("IDS_Center", false);
                        button.Image = HwordApp.ImageManager.GetImage("sm_textvertaligncenter.png");
                    }
                    break;
            }
        }
    }
}
