/*
 * Sets the text highlight colour. The chosen index is stored as engine-site property 18 and as the
 * app's highlight colour property. It is then applied to the selected characters, or to the mouse
 * highlight mode when the selection type is 206. Subclasses supply the index through
 * GetSelectedIndex, which returns -1 here.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Util;
using HwordAppModule;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 设置文字高亮显示的Actor
    /// </summary>
    internal class TextHighLightActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            Widget widget = args.Sender;
            if (widget == null)
            {
                return false;
            }
            int oldHighLightIndex = -1;
            HwordApp.Instance.EngineSiteProxy.GetProperty(18u, ref oldHighLightIndex);
            int highlightIndex = GetSelectedIndex(widget);
            HwordApp.Instance.EngineSiteProxy.SetProperty(18u, highlightIndex);
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_TEXT_HIGHTLIGHT_COLOR_INDEX, highlightIndex);

            HwordMarkerProxy markerProxy = HwordFrameManager.Instance.ActiveFrame.Marker;
            if ((int)markerProxy.GetSelectionType() != 206)
            {
                markerProxy.SetCharShapeHighlightIndex(highlightIndex);
                return true;
            }

            // The old index is read before property 18 is overwritten, so choosing the same index
            // again switches mouse-mode highlighting off. For example, old 3 and new 3 give false.
            bool bIsSetHighlight = !(oldHighLightIndex == highlightIndex);
            markerProxy.SetMouseModeHighLight(bIsSetHighlight);

            return true;
        }

        /// <summary>
        /// 获得高亮颜色
        /// </summary>
        /// <returns></returns>
        protected virtual int GetSelectedIndex(Widget widget)
        {
            return -1;
        }
    }
}
