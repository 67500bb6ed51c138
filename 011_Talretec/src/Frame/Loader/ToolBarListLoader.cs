/*
 * Builds a VisibilityList that lists the tool box and tool bar panels of the frame that is current
 * when the element is loaded.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class ToolBarListLoader : ViewLoader
    {
        public ToolBarListLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Widgets.VisibilityList visibilityList = Talretec.Controls.Widgets.VisibilityList.Create(this.FrameEngine.ControlEngine);
            SetCommand(visibilityList, node);
            SetWidgetAttrs(visibilityList, node);
            // With no current frame, the list gets no panels. Each panel is also added only when
            // the frame has it, so a frame with only a tool bar yields a list with just that one
            // source.
            if (this.FrameEngine.FrameManager.CurrentFrame != null)
            {
                if (this.FrameEngine.FrameManager.CurrentFrame.ToolBoxPanel != null)
                    visibilityList.AddVisibiliyObjects(this.FrameEngine.FrameManager.CurrentFrame.ToolBoxPanel);
                if (this.FrameEngine.FrameManager.CurrentFrame.ToolBarPanel != null)
                    visibilityList.AddVisibiliyObjects(this.FrameEngine.FrameManager.CurrentFrame.ToolBarPanel);
            }
            return visibilityList;
        }
    }
}
