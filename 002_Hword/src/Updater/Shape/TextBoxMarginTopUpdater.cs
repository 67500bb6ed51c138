/*
 * Supplies the top text margin of a shape's text box from item 7 of nested item set 554. Image
 * selections, form selections and line shapes disable the box. OnGetValue returns (true,
 * ConvertTwipToEmu result) when the item exists, else (false, 0). It reads independently of
 * OnIsEnable and disposes both parameter sets.
 */
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine;
using System.Collections.Generic;
using System.Linq;

namespace Hword.Updater.Shape
{
    internal class TextBoxMarginTopUpdater : HwordNumberEditableUpdater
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
            // Starting with (false, 0) means every early return yields a value the caller can tell
            // apart from a real margin by its key.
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
                if (textBoxParameterSet.ItemExist(7))
                {
                    float fTextMarginLeft = textBoxParameterSet.GetFloat(7);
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
