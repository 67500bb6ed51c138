/*
 * Builds a ToolBarPanel from XML, optionally from the node named by a Source attribute. Each child
 * node is loaded through FrameEngine.UxXmlLoader as a ToolBar container, cast to ToolBar and
 * added.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Frame.UxXml;
using System.Xml;

namespace Talretec.Frame.Loader
{
    #region 工具条面板(ToolBars)加载器
    /// <summary>
    /// 工具条面板Loader
    /// </summary>
    internal sealed class ToolBarsLoader : ViewLoader
    {
        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public ToolBarsLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }
        #endregion

        #region 实例方法
        #region 加载(XmlNode node, ContainerType containerType, params object[] args)
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node.Attributes[AttributeName.Source] != null)
            {
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            var toolBarPanel = new ToolBarPanel(this.FrameEngine.ControlEngine);
            foreach (XmlNode child in node.ChildNodes)
            {
                // No view attributes or caption are applied to the panel; it only collects the
                // loaded toolbars in order, and a child that does not load as a ToolBar reaches
                // Add as null.
                toolBarPanel.Add(this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.ToolBar) as ToolBar);
            }
            return toolBarPanel;
        }
        #endregion
        #endregion
    }
    #endregion
}
