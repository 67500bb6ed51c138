/*
 * Builds a TreeView from an XML element. It applies the command and size defaults, then scans the
 * child elements for an optional TreeAgent and for TreeViewItem roots.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
  internal sealed class TreeViewLoader : ViewLoader
  {
    public TreeViewLoader(FrameEngine frameEngine) : base(frameEngine)
    {
    }

    public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
    {
      Talretec.Controls.Widgets.TreeView treeView = Talretec.Controls.Widgets.TreeView.Create(this.FrameEngine.ControlEngine);
      SetCommand(treeView, node);
      double? defaultWidth = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.DefaultWidth]);
      double? defaultHeight = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.DefaultHeight]);
      SetWidgetAttrs(treeView, node);
      treeView.ContainerType = containerType;
      if (defaultWidth.HasValue)
        treeView.DefaultWidth = defaultWidth;
      if (defaultHeight.HasValue)
        treeView.DefaultHeight = defaultHeight;
      TreeAgent treeAgent = null;
      if (HasChildNodes(node))
      {
        foreach (XmlNode childNode in node.ChildNodes)
        {
          if (childNode.Name == Talretec.Frame.UxXml.ElementName.TreeAgent)
          {
            // Each TreeAgent element creates a new agent bound to this tree and gives it its own
            // command and shared attributes. It replaces any earlier agent, so when there are
            // several, the last one wins.
            treeAgent = TreeAgent.Create(this.FrameEngine.ControlEngine, treeView);
            Command command = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(childNode.Attributes[Talretec.Frame.UxXml.AttributeName.Command]));
            SetWidgetAttrs(treeAgent, childNode);
            treeAgent.CommandRef = command;
          }
          // Items are loaded with the default containerType; child elements with other names are
          // ignored.
          if (childNode.Name == Talretec.Frame.UxXml.ElementName.TreeViewItem)
            treeView.AddItem(this.FrameEngine.UxXmlLoader.LoadView(childNode) as Talretec.Controls.Widgets.TreeViewItem);
        }
      }
      // Assigned even when no TreeAgent element was found, in which case the tree's TreeAgent is
      // set to null.
      treeView.TreeAgent = treeAgent;
      return treeView;
    }
  }
}
