/*
 * Supplies the left text margin of a shape's text box. It follows the same pattern as the other
 * margin updaters and differs only in reading item 5 of nested set 554. Image selections, form
 * selections and line shapes disable the box. OnGetValue gives (true, ConvertTwipToEmu of the
 * stored margin) or falls back to (false, 0). It does not check OnIsEnable before reading.
 */
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine;
using System.Collections.Generic;
using System.Linq;

namespace Hword.Updater.Shape
{
    internal class TextBoxMarginLeftUpdater : HwordNumberEditableUpdater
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
            // The false pair is the default. Adding the true pair makes it the last entry, which
            // is the one Last() returns.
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
                if (textBoxParameterSet.ItemExist(5))
                {
                    float fTextMarginLeft = textBoxParameterSet.GetFloat(5);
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
