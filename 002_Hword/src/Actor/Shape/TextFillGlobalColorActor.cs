/*
 * Supplies the colour for a TextColorActor from the text colour stored in the application's
 * properties, and ignores the sender.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using Hword.Actor.Format;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextFillGlobalColorActor : TextColorActor
    {
        protected override ColorInfo OnGetColorInfo(object sender)
        {
            object storedColor = HwordApp.Instance.AppProperty.GetProperty(FrameProperty.PROPERTY_TEXT_COLOR);
            TalretecParameterSet set = storedColor as TalretecParameterSet;
            // A missing value, or one that is not a parameter set, yields null instead of a
            // colour.
            if (set == null)
            {
                return null;
            }
            return HwordParameterSetUtil.ToColorInfo(set);
        }
    }
}
