/*
 * Enables the command only outside math ranges and equation stories, and only when the active
 * frame's marker reports that content controls can be edited. Each call re-reads the marker.
 */
using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Updater.Shape
{
    class InsertWordshopUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy hwordMarkerProxy = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (null == hwordMarkerProxy)
            {
                return false;
            }

            // Both flags are read once up front, and canEditContentControl is used again in the
            // final test.
            bool canEditContentControl = hwordMarkerProxy.CanEditContentControl();
            bool inMathRange = hwordMarkerProxy.IsInMathRange();

            // A math range or a content control that cannot be edited disables the command before
            // the story type is consulted.
            if (inMathRange || canEditContentControl == false)
                return false;

            // 수식내부의 캡션과 텍스트박스는 수식도형 틀 달린 틀공유 글상자를 포함하여 사용할 수 없다.
            StoryType stType = hwordMarkerProxy.GetStoryType();
            if (stType == StoryType.hsttEquation || stType == StoryType.hsttEquationFootnote || stType == StoryType.hsttEquationHeaderFooter)
                return false;

            if ((hwordMarkerProxy.IsComposingText() || hwordMarkerProxy.HasCaret()) || canEditContentControl)
            {
                return true;
            }

            return false;
        }
    }
}
