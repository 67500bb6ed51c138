/*
 * Builds a VisibilityList whose entries come from the workspace manager of the frame that is
 * current at load time.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class WorkspaceListLoader : ViewLoader
    {
        public WorkspaceListLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Widgets.VisibilityList visibilityList = Talretec.Controls.Widgets.VisibilityList.Create(this.FrameEngine.ControlEngine);
            SetCommand(visibilityList, node);
            SetWidgetAttrs(visibilityList, node);
            // When no frame is current, the list is returned without that source; the command and
            // shared attributes are still applied.
            if (this.FrameEngine.FrameManager.CurrentFrame != null)
                visibilityList.AddVisibiliyObjects(this.FrameEngine.FrameManager.CurrentFrame.WorkspaceManager);
            return visibilityList;
        }
    }
}
