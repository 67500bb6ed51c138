/*
 * Removes highlighting. For a normal selection the character highlight index becomes -1; when the
 * selection type is 206, mouse-mode highlighting is switched off. Unlike TextHighLightActor, it
 * stores no property.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;


using Hword.Util;
using HwordAppModule;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中字体突出显示色ButtonActor
    /// </summary>
    internal class TextMarkerColorActor : HwordFrameActor
    {

        #region 功能处理
        protected override bool OnRun(RunEventArgs args)
        {
            HwordMarkerProxy markerProxy = HwordFrameManager.Instance.ActiveFrame.Marker;
            if ((int)markerProxy.GetSelectionType() != 206)
            {
                markerProxy.SetCharShapeHighlightIndex(-1);
                return true;
            }
            markerProxy.SetMouseModeHighLight(false);

            return true;
        }

        #endregion

    }
}
