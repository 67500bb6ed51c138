/*
 * Turns a Data element into a Data item: a ToolTipData when the element has a non-empty tooltip,
 * otherwise a plain Data. Caption, image and tag are set only when present. The first child node,
 * if any, is loaded as a view and stored as the item's description widget.
 */
using Talretec.Controls;
using Talretec.Frame.UxXml;
using System.Xml;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// UxXml Data load class
    /// </summary>
    internal sealed class DataLoader : Loader
    {
        /// <summary>
        /// DataLoader 생성자
        /// </summary>
        /// <param name="frameEngine">Frame Engine</param>
        public DataLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// Data Loading
        /// </summary>
        /// <param name="node">DataNode</param>
        /// <returns>프레임웍 Data</returns>
        public Data Load(XmlNode node)
        {
            if (node == null || ElementName.Data != node.Name)
            {
                return null;
            }

            Data data;

            string tooltip = GetCaption(node, node.Attributes[AttributeName.Tooltip]);
            // The tooltip is resolved first because it decides which type of object to create.
            if (string.IsNullOrEmpty(tooltip))
            {
                data = new Data();
            }
            else
            {
                data = new ToolTipData(tooltip, null, null, null);
            }

            string caption = GetCaption(node, node.Attributes[AttributeName.Caption]);

            bool customSize = false;

            Talretec.Controls.Image image = GetImage(node, node.Attributes[AttributeName.Image], ref customSize);

            string tag = ConvertString(node.Attributes[AttributeName.Tag]);

            if (caption != null)
            {
                data.Caption = caption;
            }

            if (image != null)
            {
                data.Image = image;
            }

            if (tag != null)
            {
                data.Tag = tag;
            }

            if (node.HasChildNodes)
            {
                // The loop ends after its first pass, so only the first child node is loaded as a
                // view with ContainerType.None; any later children are ignored.
                foreach (XmlNode child in node.ChildNodes)
                {
                    data.Desc = (Widget)this.FrameEngine.UxXmlLoader.LoadView(child, Talretec.Controls.ContainerType.None);
                    break;
                }
            }

            return data;
        }
    }
}
