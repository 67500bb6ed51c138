using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Builds a group box and loads every child element into it as a widget.
    /// </summary>
    internal sealed class GroupBoxLoader : ViewLoader
    {
        public GroupBoxLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Panels.GroupBox groupBox = Talretec.Controls.Panels.GroupBox.Create(this.FrameEngine.ControlEngine);
            bool? nullable1 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsVert]);
            bool? nullable2 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.HasSeparator]);
            bool? nullable3 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsSmall]);
            string caption = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], containerType);
            string str = Loader.ConvertString(node.Attributes[Talretec.Frame.UxXml.AttributeName.Updater]);
            bool? nullable4 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsRadioOwner]);
            SetWidgetAttrs((Widget)groupBox, node);
            groupBox.ContainerType = containerType;
            if (nullable1.HasValue)
                groupBox.Vert = nullable1.Value;
            if (nullable2.HasValue)
                groupBox.HasSeparator = nullable2.Value;
            if (nullable3.HasValue)
                groupBox.Small = nullable3.Value;
            if (caption != null)
                groupBox.Caption = caption;
            // An empty updater name is treated as absent and no lookup is made.
            if (!string.IsNullOrEmpty(str))
                groupBox.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt(str);
            if (nullable4.HasValue)
                groupBox.IsRadioOwner = nullable4.Value;
            // Every child node is loaded and cast to Widget, so a child whose view is not a widget
            // throws InvalidCastException.
            foreach (XmlNode childNode in node.ChildNodes)
                groupBox.Add((Talretec.Controls.Widgets.Widget)this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
            return (Talretec.Controls.Views.View)groupBox;
        }
    }
}
