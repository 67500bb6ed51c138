/*
 * Sets the stored shading colour property to null, then lets the base modify the parameter set and
 * returns its result.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Hword.Util;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中文字底纹为无ButtonActor
    /// </summary>
    internal class TextShadingEmptyActor : HwordActor
    {
        protected override int OnModify(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_SHADE_COLOR, null);
            return base.OnModify(ref set);
        }

    }
}
