/*
 * Refreshes the glow header panel in three steps. It unchecks all six effect buttons, and redraws
 * the images of buttons 1 to 5 from the frame's UI image manager when owner drawing is to be
 * reset. It then checks the single button that matches the current text effect. Button 0 is
 * checked when the effect display flag is absent or zero; otherwise GetChildIndex picks one of
 * buttons 1 to 5.
 */
using HwordAppModule;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System;

namespace Hword.Updater.Shape
{
    class TextGlowZoneHeaderUpdater : TextEffectZoneUpdater
    {
        public TextGlowZoneHeaderUpdater()
        {
            texEffectId = 45752;
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Panel))
                return;

            var frame = HwordFrame.GetUIHelper();
            if (frame == null)
                return;

            var hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
                return;

            var UIImageMgr = hwordFrame.FrameProxy.GetUIImageManager();

            Button button = null;

            string[] type = new string[] { "IDC_Effect0", "IDC_Effect1", "IDC_Effect2", "IDC_Effect3", "IDC_Effect4", "IDC_Effect5" };

            int i = 1;
            // The reset test runs once, before the loop, with i set to 1. That single result
            // decides whether every button is redrawn.
            var isApply = hwordFrame.IsResetOwnerDraw((int)ActionID, 0, (int)i + 5, 0);
            // The loop starts at 0, so IDC_Effect0 is unchecked here but never redrawn.
            for (i = 0; i < type.Length; i++)
            {
                button = widget.Find(type[i], true) as Button;
                button.IsChecked = false;

                if (i == 0) continue;  // First button Not apply image

                if (isApply)
                {
                    // Each button's image comes from draw item i + 5 and is scaled to 26 by 26
                    // pixels. Both native bitmaps are deleted after the control image has been
                    // created from the resized one.
                    var layoutHbmp = UIImageMgr.GetDrawItem((int)ActionID, 0, (int)i + 5, 44, 44, 0);

                    System.Drawing.Image originalLayoutImg = System.Drawing.Image.FromHbitmap(layoutHbmp);
                    System.Drawing.Bitmap resizedLayoutImg = new System.Drawing.Bitmap(originalLayoutImg, 26, 26);
                    var resizedLayoutHbmp = resizedLayoutImg.GetHbitmap();
                    button.Image = Talretec.Controls.Image.CreateFromHBitmap(HwordApp.ControlEngine, resizedLayoutHbmp);
                    Talretec.Controls.Native.NativeMethods.DeleteObject(layoutHbmp);
                    Talretec.Controls.Native.NativeMethods.DeleteObject(resizedLayoutHbmp);
                }
            }

            // The parameter set is disposed when the method returns. A null set ends the update
            // with every button unchecked.
            using var paraSet = frame.GetParameterSet(ParameterType.TexeffectSetID, -1, -1);
            if (paraSet == null)
                return;
            String strCtrlName = null;
            if (paraSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXP_DISPLAYTEXEFFECT) &&
                paraSet.GetUInt((int)HwordDefine.ParameterDef.PName.EXP_DISPLAYTEXEFFECT) != 0)
            {
                // GetChildIndex adds one to the selected child, so child 0 checks IDC_Effect1. A
                // result of -1 leaves all buttons unchecked, as does any index outside 1 to 5.
                int nChildIndex = GetChildIndex();
                if (nChildIndex == -1)
                    return;

                switch (nChildIndex)
                {
                    case 1:
                        strCtrlName = "IDC_Effect1";
                        break;
                    case 2:
                        strCtrlName = "IDC_Effect2";
                        break;
                    case 3:
                        strCtrlName = "IDC_Effect3";
                        break;
                    case 4:
                        strCtrlName = "IDC_Effect4";
                        break;
                    case 5:
                        strCtrlName = "IDC_Effect5";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                strCtrlName = "IDC_Effect0";
            }
            if (strCtrlName != null)
            {
                button = widget.Find(strCtrlName, true) as Button;
                button.IsChecked = true;
            }
        }
    }
}
