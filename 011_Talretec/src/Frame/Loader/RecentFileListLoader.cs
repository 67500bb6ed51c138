/*
 * Builds a RecentFileList from an XML element, binding its command and its caption.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
  internal sealed class RecentFileListLoader : ViewLoader
  {
    public RecentFileListLoader(FrameEngine frameEngine) : base(frameEngine)
    {
    }

    public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
    {
      // The containerType is given to Create and is assigned again after SetWidgetAttrs, so the
      // caller's value is the final one.
      Talretec.Controls.Widgets.RecentFileList recentFileList = Talretec.Controls.Widgets.RecentFileList.Create(this.FrameEngine.ControlEngine, containerType);
      SetCommand(recentFileList, node);
      string caption = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], containerType);
      SetWidgetAttrs(recentFileList, node);
      // A null caption leaves the list's caption as created; an empty string is still assigned.
      if (caption != null)
        recentFileList.Caption = caption;
      recentFileList.ContainerType = containerType;
      return recentFileList;
    }
  }
}
