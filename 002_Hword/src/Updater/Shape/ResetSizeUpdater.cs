/*
 * Enables the widget for picture selections and fills a label inside it with the picture's stored
 * width or height, converted from twips into the document's default unit. The width label is used
 * when the panel has one, and the height label only otherwise. When no picture is selected, the
 * label caption is cleared. A missing picture item, panel or label ends the update early.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Util;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;
using Button = Talretec.Controls.Widgets.Button;

namespace Hword.Updater.Shape
{
	class ResetSizeUpdater : HwordUpdater
	{
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordMarkerProxy markerProxy = HwordFrameManager.Instance.ActiveFrame.Marker;

            // The enabled state is set before the Linear check, so a widget that is not a panel
            // still gets it.
            bool enabled = markerProxy.GetSelectionType() == SelectionType.SEL_PICTURE;
            (widget as Talretec.Controls.Views.View).IsEnabled = enabled;
            float OrgWidth = 0;
            float OrgHeight = 0;

			if (widget == null) return;
			Linear linear = widget as Linear;
			if (linear == null) return;

            // Size items that are absent leave the value at 0.
            if (enabled)
            {
                HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
                TalretecParameterSet objSet = uiHelper.GetParameterSet(ParameterType.PARA_OBJECT, -1, -1);
                if (!objSet.ItemExist(HwordDefine.Default.ParameterName.NAME_OBJ_PICTURE)) return;
                TalretecParameterSet paraSetPict = objSet.GetItemSet(HwordDefine.Default.ParameterName.NAME_OBJ_PICTURE);
                if (paraSetPict == null) return;
                if (paraSetPict.ItemExist(HwordDefine.Default.ParameterName.NAME_PICTURE_SIZE_CX)) OrgWidth = paraSetPict.GetFloat(HwordDefine.Default.ParameterName.NAME_PICTURE_SIZE_CX);
                if (paraSetPict.ItemExist(HwordDefine.Default.ParameterName.NAME_PICTURE_SIZE_CY)) OrgHeight = paraSetPict.GetFloat(HwordDefine.Default.ParameterName.NAME_PICTURE_SIZE_CY);
            }

            float curValue = 0;
            // A panel holding IDC_OriginalWidth shows the width. Only a panel without that label
            // is searched for IDC_OriginalHeight.
            ITalretecView ctInsertSizeInfo = linear.Find("IDC_OriginalWidth", true);
            curValue = OrgWidth;
            if (ctInsertSizeInfo == null)
            {
                ctInsertSizeInfo = linear.Find("IDC_OriginalHeight", true);
                curValue = OrgHeight;
                if (ctInsertSizeInfo == null) return;
            }

			Label pLabel = ctInsertSizeInfo as Label;
			if (pLabel == null)
				return;

			if (enabled)
			{
			    HwordUIHelper uIHelper = HwordFrameManager.Instance.ActiveFrame.FrameProxy.GetUIHelper();
                HwordCoreDef.UnitType type = (HwordCoreDef.UnitType)uIHelper.GetDefualtUnit();
                
				// Pica and pixel values are derived from the inch value by multiplying by 6 and by
				// 96. For example, 1.5 inches shows as 9 pi and 144 px.
				float inch = HwordUnitConverter.ConvertTwipToInch(curValue);
				switch (type)
				{
                    case HwordCoreDef.UnitType.UNIT_POINT:
						// The "#.##" format drops trailing zeros and the leading zero, so 0.5
						// shows as ".5" and 0 shows no digits at all.
						pLabel.Caption = HwordUnitConverter.ConvertTwipToPoint(curValue).ToString("#.##") + " pt";
						break;
                    case HwordCoreDef.UnitType.UNIT_MILI:
						pLabel.Caption = HwordUnitConverter.ConvertTwipToMilli(curValue).ToString("#.##") + " mm";
						break;
                    case HwordCoreDef.UnitType.UNIT_CENTIMETER:
						pLabel.Caption = HwordUnitConverter.ConvertTwipToCm(curValue).ToString("#.##") + " cm";
						break;
                    case HwordCoreDef.UnitType.UNIT_INCH:
						pLabel.Caption = HwordUnitConverter.ConvertTwipToInch(curValue).ToString("#.##") + " ″";
						break;
                    case HwordCoreDef.UnitType.UNIT_HEAN_PICA:
						pLabel.Caption = (inch * 6).ToString("#.##") + " pi";
						break;
                    case HwordCoreDef.UnitType.UNIT_PIXEL:
						pLabel.Caption = (inch * 96).ToString("#.##") + " px";
						break;
                    // Unlisted units leave the caption as it was.
                    default:
						break;
				}
			}
			else
			{
				pLabel.Caption = "";
			}
        }
    }
}
