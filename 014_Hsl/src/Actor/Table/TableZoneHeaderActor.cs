/*
 * Turns a border button id into a border style set. The id is mapped to a number from 0 to 11,
 * from IDC_Outside as 0 to IDC_DiagUp as 11. The frame's UI helper converts that number with
 * ToBorderStyle, and the result goes under item 16384 in a new set for SetId. TableBorderBtnActor
 * inherits this mapping unchanged.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl.Define;
using Hsl.Dlg;
using TalretecParameterSetModule;
using Hsl;
using TalretecOfficeModule;
using Hsl.Actor.Shape;

namespace Hsl.Actor.Table
{
    class TableZoneHeaderActor : Hsl.Actor.Shape.ShapeEffectZoneHeaderActor
    {
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            // Without a current frame or UI helper the caller gets null.
            var Hf = HslApp.Instance.Current;
            if (Hf == null)
                return null;

            var UiHelper = Hf.GetUIHelper();
            if (UiHelper == null)
                return null;

            // An id not listed keeps -1 and still reaches ToBorderStyle, so the result for it
            // depends on the helper.
            int borderAttr = -1;
            switch (id)
            {
                case "IDC_Outside":
                    borderAttr = 0;
                    break;
                case "IDC_All":
                    borderAttr = 1;
                    break;
                case "IDC_Inside":
                    borderAttr = 2;
                    break;
                case "IDC_None":
                    borderAttr = 3;
                    break;
                case "IDC_Top":
                    borderAttr = 4;
                    break;
                case "IDC_Bottom":
                    borderAttr = 5;
                    break;
                case "IDC_Left":
                    borderAttr = 6;
                    break;
                case "IDC_Right":
                    borderAttr = 7;
                    break;
                case "IDC_HInside":
                    borderAttr = 8;
                    break;
                case "IDC_VInside":
                    borderAttr = 9;
                    break;
                // Example: IDC_DiagDown becomes 10 before conversion, and IDC_VInside becomes 9.
                case "IDC_DiagDown":
                    borderAttr = 10;
                    break;
                case "IDC_DiagUp":
                    borderAttr = 11;
                    break;
            }

            TalretecParameterSet linedStyleSet = new TalretecParameterSet(SetId);
            int style = UiHelper.ToBorderStyle(borderAttr);
            linedStyleSet.SetUInt(16384, 8, style);
            return linedStyleSet;
        }
    }
}
