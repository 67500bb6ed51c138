/*
 * Supplies the outline colour from the set stored under PROPERTY_TEXT_OUTLINE_COLOR, converted
 * with ParameterSetUtil rather than HwordParameterSetUtil.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextOutlineFillGlobalColorActor : TextOutlineColorActor
    {
        protected override ColorInfo OnGetColorInfo(object sender)
        {
            object storedColor = HwordApp.Instance.AppProperty.GetProperty(FrameProperty.PROPERTY_TEXT_OUTLINE_COLOR);
            TalretecParameterSet set = storedColor as TalretecParameterSet;
            if (set == null)
            {
                return null;
            }
            return ParameterSetUtil.ToColorInfo(set);
        }

    }
}
