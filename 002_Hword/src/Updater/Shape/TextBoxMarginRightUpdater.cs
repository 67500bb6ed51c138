/*
 * Supplies the right text margin of a shape's text box from item 6 of nested item set 554.
 * OnIsEnable disables the box for image selections, form selections and line shapes. OnGetValue
 * returns (false, 0) when there is no UI helper or either item is absent, and otherwise the
 * converted margin paired with true. The nested set is disposed before the outer one.
 */
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine;
using System.Collections.Generic;
using System.Linq;

namespace Hword.Updater.Shape
{
    internal class TextBoxMarginRightUpdater : HwordNumberEditableUpdater
    {
        protected override bool OnIsEnable()
        {
            var frame = HwordFrameManager.Instance.ActiveFrame;
            var marker = frame.Marker;
            var type = marker.GetSelectionType();
            if (type == SelectionType.imgSelection || type == SelectionType.formSelection)
            {
                return false;
            }
            else if (marker.IsLineShapeType())
            {
                return false;
            }
            return true;
        }

        protected override KeyValuePair<bool, float> OnGetValue()
        {
            // If item 6 is never read, only the false pair exists and Last() returns (false, 0).
            var result = new Dictionary<bool, float>();
            result.Add(false, 0.0f);


            HwordAppModule.HwordUIHelper HwordHelper = HwordFrame.GetUIHelper();
            if (HwordHelper is null)
            {
                return result.Last();
            }

            TalretecParameterSet parameterSet = HwordHelper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);
            if (parameterSet.ItemExist(554))
            {
                TalretecParameterSet textBoxParameterSet = parameterSet.GetItemSet(554);
                if (textBoxParameterSet.ItemExist(6))
                {
                    float fTextMarginLeft = textBoxParameterSet.GetFloat(6);
                    result.Add(true, HwordUnitConverter.ConvertTwipToEmu(fTextMarginLeft));
                }

                textBoxParameterSet.Dispose();
                textBoxParameterSet = null;
            }

            parameterSet.Dispose();
            parameterSet = null;

            return result.Last();
        }
    }
}
