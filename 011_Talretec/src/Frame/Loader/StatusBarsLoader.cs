/*
 * Builds a StatusBarPanel from XML, optionally reading its content from the node named by a Source
 * attribute. Every child node is loaded through FrameEngine.UxXmlLoader with the StatusBar
 * container type and added to the panel. No id, mnemonic or other view attributes are applied to
 * the panel itself.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Frame.UxXml;
using System.Xml;

namespace Talretec.Frame.Loader
{
    #region 状态条面板(StatusBars)加载器
    /// <summary>
    /// 状态条图板加载器
    /// </summary>
    internal sealed class StatusBarsLoader : ViewLoader
    {
        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public StatusBarsLoader(FrameEngine frameEngine)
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

            var statusBarPanel = new StatusBarPanel(this.FrameEngine.ControlEngine);
            foreach (XmlNode child in node.ChildNodes)
            {
                // Each child is cast with as, so a child that does not load as a StatusBar reaches
                // Add as null.
                statusBarPanel.Add(this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.StatusBar) as StatusBar);
            }
            return statusBarPanel;
        }
        #endregion
        #endregion
    }
    #endregion
}
