/*
 * Turns a Zone element into a Zone widget with a caption, expansion state, header style, optional
 * named updater, header view and body view. Header and Body child elements are handled separately.
 * The header is loaded at once, while the body is loaded only if the zone is expanded and is
 * otherwise deferred by storing the zone's outer XML. A call that passes an ILazyView as its
 * single extra argument builds no zone and only loads the body content into that view.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class ZoneLoader : ViewLoader
    {
        public ZoneLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (args.Length == 1 && args[0] is ILazyView lazyView)
            {
                if (HasChildNodes(node))
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        // A Body qualifies only when it has exactly one child node of a command
                        // item, panel or widget kind. The first match is loaded and the scan
                        // stops, so any later Body elements are ignored.
                        if (childNode.Name == UxXml.ElementName.Body && childNode.HasChildNodes && childNode.ChildNodes.Count == 1)
                        {
                            XmlNode bodyNode = childNode.ChildNodes[0];
                            if (IsCommandItem(bodyNode) || IsPanel(bodyNode) || IsWidget(bodyNode))
                            {
                                lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(bodyNode, containerType));
                                break;
                            }
                        }
                    }
                }
                return lazyView as Talretec.Controls.Views.View;
            }
            Talretec.Controls.Widgets.Zone zone = Talretec.Controls.Widgets.Zone.Create(this.FrameEngine.ControlEngine);
            string caption = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], containerType);
            bool? isExpand = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsExpand]);
            HeaderStyle? headerStyle = Loader.ConvertHeaderStyle(node.Attributes[Talretec.Frame.UxXml.AttributeName.HeaderStyle]);
            string updaterName = Loader.ConvertString(node.Attributes[Talretec.Frame.UxXml.AttributeName.Updater]);
            SetWidgetAttrs(zone, node);
            zone.ContainerType = containerType;
            if (caption != null)
                zone.Caption = caption;
            if (isExpand.HasValue)
                zone.IsExpanded = isExpand.Value;
            if (headerStyle.HasValue)
                zone.HeaderStyle = headerStyle.Value;
            if (!string.IsNullOrEmpty(updaterName))
                zone.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt(updaterName);
            if (HasChildNodes(node))
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.Name == UxXml.ElementName.Header)
                    {
                        // Only the Header's first child node is considered, and it is skipped when
                        // Loader.IsIgnoringNode reports it; a header with several children loads
                        // just the first one.
                        if (childNode.HasChildNodes && !Loader.IsIgnoringNode(childNode.ChildNodes[0]))
                            zone.Header = this.FrameEngine.UxXmlLoader.LoadView(childNode.ChildNodes[0], containerType);
                    }
                    else if (childNode.Name == UxXml.ElementName.Body && childNode.HasChildNodes && childNode.ChildNodes.Count == 1)
                    {
                        // IsExpanded is read after the attribute was applied, so an absent
                        // IsExpand leaves the choice to the zone's default. When the zone is
                        // collapsed, the whole zone element's OuterXml is stored rather than the
                        // Body's, which is the shape the lazy branch above expects when it
                        // searches for a Body child.
                        if (zone.IsExpanded)
                        {
                            XmlNode bodyNode = childNode.ChildNodes[0];
                            if (IsCommandItem(bodyNode) || IsPanel(bodyNode) || IsWidget(bodyNode))
                                zone.Body = this.FrameEngine.UxXmlLoader.LoadView(bodyNode, containerType);
                        }
                        else
                            SetLazyViewInfo(zone, node.OuterXml);
                    }
                }
            }
            return zone;
        }
    }
}
