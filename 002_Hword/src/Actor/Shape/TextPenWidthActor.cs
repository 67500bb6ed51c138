/*
 * Sets the outline width of the selection in the active frame from either a number-editable
 * control or a select-editable width list. The width is sent as a float kWidth item of a
 * line-style set under kSetObjLineStyle.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextPenWidthActor : HwordFrameActor
    {
        #region Override

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
            // The UI helper is only checked for presence and is not used further.
            if (uiHelper == null)
            {
                return false;
            }

            double value = 0;
            // A numeric value goes through ConvertEmuToTwip; a sender that is not numeric starts
            // from 0.
            if (args.Sender is ITalretecNumberEditable)
            {
                value = (args.Sender as ITalretecNumberEditable).Value;
                value = HwordUnitConverter.ConvertEmuToTwip((float)value);
            }

            ITalretecSelectEditable list = args.Sender as ITalretecSelectEditable;
            // A list selection, when present, replaces any numeric value, while index -1 keeps the
            // value computed above.
            if (list != null && list.SelectedIndex != -1)
            {
                switch (list.SelectedIndex)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        // The first four entries step by a quarter point: index 0 gives 0.25 pt
                        // and index 3 gives 0.25 × 4 = 1 pt before conversion.
                        value = HwordUnitConverter.ConvertPointToTwip(0.25f * (list.SelectedIndex + 1));
                        break;
                    case 4:
                        value = HwordUnitConverter.ConvertPointToTwip(1.5f);
                        break;
                    case 5:
                        value = HwordUnitConverter.ConvertPointToTwip(2.25f);
                        break;
                    case 6:
                        value = HwordUnitConverter.ConvertPointToTwip(3);
                        break;
                    case 7:
                        value = HwordUnitConverter.ConvertPointToTwip(4.5f);
                        break;
                    case 8:
                        value = HwordUnitConverter.ConvertPointToTwip(6);
                        break;
                    default:
                        // Indexes past 8, and negative indexes other than -1, send a width of 0.
                        value = 0;
                        break;
                }
            }
            TalretecParameterSet set = new TalretecParameterSet((int)TalretecShapeItemID.kLineStyle);
            set.SetFloat((int)TalretecShapeItemID.kLineStyle, (int)TalretecLineStyleItemID.kWidth, (float)value);
            bool isExcute = frame.ExecuteSetAction((int)TalretecShapeActionSet.kSetObjLineStyle, set);
            set.Dispose();
            set = null;

            return isExcute;
        }

        #endregion
    }

}
