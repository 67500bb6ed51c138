using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
  /// <summary>
  /// Builds an expander whose single child is either loaded at once or deferred until the expander
  /// is first opened.
  /// </summary>
  internal sealed class ExpanderLoader : ViewLoader
  {
    public ExpanderLoader(FrameEngine frameEngine) : base(frameEngine)
    {
    }

    public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
    {
      // A single ILazyView argument means the deferred content is now being loaded: the child is
      // created and added to that existing view, and no new expander is made.
      if (args.Length == 1 && args[0] is ILazyView lazyView)
      {
        // Content is loaded only when there is exactly one child element; zero or several children
        // leave the expander empty.
        if (HasChildNodes(node) && node.ChildNodes.Count == 1)
        {
          XmlNode node1 = node.ChildNodes[0];
          if (IsCommandItem(node1) || IsPanel(node1) || IsWidget(node1))
            lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(node1, containerType));
        }
        return lazyView as Talretec.Controls.Views.View;
      }
      Talretec.Controls.Widgets.Expander elem = Talretec.Controls.Widgets.Expander.Create(this.FrameEngine.ControlEngine);
      SetCommand((Widget) elem, node);
      string caption = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], containerType);
      bool? nullable1 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsExpand]);
      bool? nullable2 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsChecked]);
      bool? nullable3 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsSupportAni]);
      bool? nullable4 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsForcedUpdate]);
      SetWidgetAttrs((Widget) elem, node);
      elem.ContainerType = containerType;
      if (caption != null)
        elem.Caption = caption;
      if (nullable1.HasValue)
        elem.IsExpand = nullable1.Value;
      if (nullable2.HasValue)
        elem.IsChecked = new bool?(nullable2.Value);
      if (nullable3.HasValue)
        elem.IsSupportAni = nullable3.Value;
      if (nullable4.HasValue)
        elem.IsForcedUpdate = nullable4.Value;
      // A collapsed expander stores its own outer XML so the child can be built later through the
      // lazy path above.
      if (HasChildNodes(node) && node.ChildNodes.Count == 1)
      {
        // IsExpand is read after the attribute was applied, so a missing attribute falls back to
        // the widget's default.
        if (elem.IsExpand)
        {
          XmlNode node1 = node.ChildNodes[0];
          if (IsCommandItem(node1) || IsPanel(node1) || IsWidget(node1))
            elem.Child = this.FrameEngine.UxXmlLoader.LoadView(node1, containerType);
        }
        else
          SetLazyViewInfo(elem, node.OuterXml);
      }
      return (Talretec.Controls.Views.View) elem;
    }
  }
}
