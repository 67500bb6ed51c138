/*
 * Builds a Hyperlink view whose caption and image come from the node's attributes. Both values are
 * resolved before SetWidgetAttrs runs but assigned only after it, so they are the last values this
 * loader writes to the widget.
 */
#region Imports

using System.Windows;
using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Frame.UxXml;

#endregion

namespace Talretec.Frame.Loader
{
    internal sealed class HyperlinkLoader : ViewLoader
    {
        #region Constructors

        public HyperlinkLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        #endregion

        #region Functions

        public override Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Hyperlink hyperlink = Hyperlink.Create(FrameEngine.ControlEngine);
            SetCommand(hyperlink, node);
            string caption = GetCaption(node, node.Attributes[AttributeName.Caption], containerType);
            bool isChanged = false;
            Image image = GetImage(node, node.Attributes[AttributeName.Image], ref isChanged);
            SetWidgetAttrs(hyperlink, node);

            // A null caption or image leaves the hyperlink's existing value untouched.
            if (caption != null) hyperlink.Caption = caption;
            if (image != null) hyperlink.Image = image;

            return hyperlink;
        }

        #endregion
    }
}
