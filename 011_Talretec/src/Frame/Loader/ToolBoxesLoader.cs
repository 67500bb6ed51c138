/*
 * Builds a ToolBoxPanel from XML, optionally from the node named by a Source attribute. It sets
 * the panel's caption when GetCaption returns one, then loads every child with the ToolBox
 * container type and adds it. No id, mnemonic or other view attributes are applied to the panel.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Frame.UxXml;
using System.Xml;

namespace Talretec.Frame.Loader
{
    #region 工具箱面板加载器(ToolBoxes)

    /// <summary>
    /// 工具箱面板加载器
    /// </summary>
    internal sealed class ToolBoxesLoader : ViewLoader
    {
        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public ToolBoxesLoader(FrameEngine frameEngine)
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

            var toolBoxPanel = new ToolBoxPanel(this.FrameEngine.ControlEngine);
            var caption = this.GetCaption(node, node.Attributes[AttributeName.Caption], containerType);
            if (caption != null)
            {
                toolBoxPanel.Caption = caption;
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                // Each child is cast with as, so one that does not load as a ToolBox reaches Add
                // as null.
                toolBoxPanel.Add(this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.ToolBox) as ToolBox);
            }
            return toolBoxPanel;
        }
        #endregion
        #endregion
    }
    #endregion
}
