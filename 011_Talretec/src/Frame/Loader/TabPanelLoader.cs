/*
 * Builds a TabPanel from UX XML, applying widget attributes and adding only the child nodes
 * recognised as panels; other children are skipped.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class TabPanelLoader : ViewLoader
    {
        public TabPanelLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            TabPanel tabPanel = TabPanel.Create(this.FrameEngine.ControlEngine);

            // 设置属性
            this.SetWidgetAttrs(tabPanel, node);
            if (HasChildNodes(node))
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    // 解析<TabButton>
                    if (IsPanel(childNode))
                    {
                        // Each panel loads with the caller's container type and is added, in
                        // document order, through an as Widget cast.
                        Widget widget = this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType) as Widget;
                        tabPanel.Add(widget);
                    }
                }
            }            

            return tabPanel;
        }
    }
}
