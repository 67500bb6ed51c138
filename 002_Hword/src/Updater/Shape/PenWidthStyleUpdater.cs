/*
 * Shows the current line width in a spin-combo, or marks it as having no common value. Chart
 * selections get the width from the UI helper's value 55096. Other objects read item 568 of the
 * base-object parameter set, which holds twips, and convert it to EMU before display.
 */
using System.Collections.Generic;

using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HwordAppModule;
using Hword.Util;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class PenWidthStyleUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            SpinCombo pPenWidthStyle = widget as SpinCombo;
            if (pPenWidthStyle == null)
                return;

            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy pMarker = pFrame.Marker;
            SelectionType type = pMarker.GetSelectionType();

            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return;

            if (type == SelectionType.eSelectionChart)
            {
                // The bool key says whether a width is available; when it is false, the control
                // shows the don't-care state rather than a number.
                KeyValuePair<bool, float> kvalue = pUIHelper.GetValue(55096);
                if (kvalue.Key)
                {
                    pPenWidthStyle.Cur = kvalue.Value;
                }
                else
                {
                    pPenWidthStyle.IsDontCare = true;
                }
            }
            else
            {
                TalretecParameterSet set = pUIHelper.GetParameterSet(ParameterType.eParaSetBaseObject, -1, -1);
                if (set == null) return;
                if (set.ItemExist(568))
                {
                    // The stored width is in twips while Cur is set in EMU, so the value passes
                    // through HwordUnitConverter first.
                    float twip = set.GetFloat(568);
                    pPenWidthStyle.Cur = HwordUnitConverter.ConvertTwipToEmu(twip);
                }
                else
                {
                    pPenWidthStyle.IsDontCare = true;
                }
                set.Dispose();
                set = null;
            }
        }
    }
}
