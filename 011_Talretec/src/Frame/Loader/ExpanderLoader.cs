/*
 * Turns an Expander element into an Expander widget whose single child view is either built at
 * once or deferred. A normal call creates the widget and applies its command, caption and flags.
 * It then loads the child only if the widget ends up expanded; otherwise it keeps the element's
 * outer XML through SetLazyViewInfo. A call that passes an ILazyView as its one extra argument
 * creates no widget and only loads the child into that view.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
  internal sealed class ExpanderLoader : ViewLoader
  {
    public ExpanderLoader(FrameEngine frameEngine) : base(frameEngine)
    {
    }

    public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
    {
      // This branch is chosen only when there is exactly one extra argument and it is an
      // ILazyView; any other args fall through to building a new Expander.
      if (args.Length == 1 && args[0] is ILazyView lazyView)
      {
        // Only an element with exactly one child node has content. With no child nodes or several,
        // nothing is added and the lazy view is returned unchanged.
        if (HasChildNodes(node) && node.ChildNodes.Count == 1)
        {
          XmlNode childNode = node.ChildNodes[0];
          if (IsCommandItem(childNode) || IsPanel(childNode) || IsWidget(childNode))
            lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
        }
        return lazyView as Talretec.Controls.Views.View;
      }
      Talretec.Controls.Widgets.Expander elem = Talretec.Controls.Widgets.Expander.Create(this.FrameEngine.ControlEngine);
      SetCommand(elem, node);
      string caption = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], containerType);
      bool? isExpand = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsExpand]);
      bool? isChecked = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsChecked]);
      bool? isSupportAni = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsSupportAni]);
      bool? isForcedUpdate = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsForcedUpdate]);
      SetWidgetAttrs(elem, node);
      elem.ContainerType = containerType;
      if (caption != null)
        elem.Caption = caption;
      if (isExpand.HasValue)
        elem.IsExpand = isExpand.Value;
      if (isChecked.HasValue)
        elem.IsChecked = new bool?(isChecked.Value);
      if (isSupportAni.HasValue)
        elem.IsSupportAni = isSupportAni.Value;
      if (isForcedUpdate.HasValue)
        elem.IsForcedUpdate = isForcedUpdate.Value;
      if (HasChildNodes(node) && node.ChildNodes.Count == 1)
      {
        // IsExpand is read back from the widget after the attribute was applied. When the
        // attribute is absent, the widget's own default decides between loading the child now and
        // storing the outer XML.
        if (elem.IsExpand)
        {
          XmlNode childNode = node.ChildNodes[0];
          if (IsCommandItem(childNode) || IsPanel(childNode) || IsWidget(childNode))
            elem.Child = this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType);
        }
        else
          SetLazyViewInfo(elem, node.OuterXml);
      }
      return elem;
    }
  }
}
