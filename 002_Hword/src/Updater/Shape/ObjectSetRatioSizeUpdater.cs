/*
 * Drives a ratio combo for the selected object. The combo is enabled only when the object has a
 * nonzero outline width and height. Its selection shows the shared width and height ratio when
 * that ratio is one of the preset percentages. The ratios come from the width and height ratio
 * updaters, and the object parameter set is disposed at the end of each call.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;
using System.Collections.Generic;

namespace Hword.Updater.Shape
{
    class ObjectSetRatioSizeUpdater : HwordUpdater
    {
        /// <summary>
        /// A missing width or height item leaves that value at 0, which disables the combo just as
        /// a real zero size does.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HwordMarkerProxy markerProxy = HwordFrameManager.Instance.ActiveFrame.Marker;

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            TalretecParameterSet paraSetPict = uiHelper.GetParameterSet(ParameterType.PARA_OBJECT, -1, -1);

            bool Enabled = true;
            float width = 0.0f;
            float height = 0.0f;
            if (paraSetPict.ItemExist(HwordDefine.Default.ParameterName.NAME_OBJ_OUTLINE_WIDTH)) width = paraSetPict.GetFloat(HwordDefine.Default.ParameterName.NAME_OBJ_OUTLINE_WIDTH);
            if (paraSetPict.ItemExist(HwordDefine.Default.ParameterName.NAME_OBJ_OUTLINE_HEIGHT)) height = paraSetPict.GetFloat(HwordDefine.Default.ParameterName.NAME_OBJ_OUTLINE_HEIGHT);
            if (width == 0 || height == 0) Enabled = false;
            paraSetPict.Dispose();
            paraSetPict = null;

            return Enabled;
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo combo = widget as Combo;
            if (combo == null) return;

            HwordMarkerProxy markerProxy = HwordFrameManager.Instance.ActiveFrame.Marker;

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            TalretecParameterSet paraSetPict = uiHelper.GetParameterSet(ParameterType.PARA_OBJECT, -1, -1);

            KeyValuePair<bool, float> widthRatio = ObjectWidthRatioUpdater.GetValue();
            KeyValuePair<bool, float> heightRatio = ObjectHeightRatioUpdater.GetValue();

            // Both ratios must be known and must round to the same integer. For example, 99.6 and
            // 100.4 both round to 100 and select the 100 entry, while 100 and 150 leave the ratio
            // at -1.
            int ratio = -1;
            if (widthRatio.Key && heightRatio.Key && (int)System.Math.Round(widthRatio.Value) == (int)System.Math.Round(heightRatio.Value))
                ratio = (int)System.Math.Round(widthRatio.Value);

            int selectedIndex = (int)SelectRatioType.SELECT_RATIO_150;
            // Any ratio other than 50, 75, 100, 150 and 200, including -1, clears the combo
            // selection with -1.
            switch (ratio)
            {
                case 50:
                    selectedIndex = (int)SelectRatioType.SELECT_RATIO_50;
                    break;
                case 75:
                    selectedIndex = (int)SelectRatioType.SELECT_RATIO_75;
                    break;
                case 100:
                    selectedIndex = (int)SelectRatioType.SELECT_RATIO_100;
                    break;
                case 150:
                    selectedIndex = (int)SelectRatioType.SELECT_RATIO_150;
                    break;
                case 200:
                    selectedIndex = (int)SelectRatioType.SELECT_RATIO_200;
                    break;
                default:
                    selectedIndex = -1;
                    break;
            }

            combo.SelectedIndex = selectedIndex;

            paraSetPict.Dispose();
            paraSetPict = null;
        }
    }
}
