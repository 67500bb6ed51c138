/*
 * Builds a GroupBox panel from an XML element. It applies layout flags, caption, an optional named
 * updater and radio ownership, then loads every child element as a widget inside the panel.
 * Children receive the same containerType as the group box itself.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class GroupBoxLoader : ViewLoader
    {
        public GroupBoxLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Panels.GroupBox groupBox = Talretec.Controls.Panels.GroupBox.Create(this.FrameEngine.ControlEngine);
            bool? isVert = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsVert]);
            bool? hasSeparator = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.HasSeparator]);
            bool? isSmall = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsSmall]);
            string caption = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], containerType);
            string updaterName = Loader.ConvertString(node.Attributes[Talretec.Frame.UxXml.AttributeName.Updater]);
            bool? isRadioOwner = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsRadioOwner]);
            SetWidgetAttrs(groupBox, node);
            groupBox.ContainerType = containerType;
            if (isVert.HasValue)
                groupBox.Vert = isVert.Value;
            if (hasSeparator.HasValue)
                groupBox.HasSeparator = hasSeparator.Value;
            if (isSmall.HasValue)
                groupBox.Small = isSmall.Value;
            if (caption != null)
                groupBox.Caption = caption;
            // The updater is looked up by name in the control engine's UpdaterManager only when
            // the attribute is non-empty. An absent or empty name leaves Updater as the panel's
            // default.
            if (!string.IsNullOrEmpty(updaterName))
                groupBox.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt(updaterName);
            if (isRadioOwner.HasValue)
                groupBox.IsRadioOwner = isRadioOwner.Value;
            // All child nodes are loaded in document order, with no filter on element name. The
            // cast throws InvalidCastException if LoadView returns a view that is not a Widget,
            // while a null result is passed to Add as null.
            foreach (XmlNode childNode in node.ChildNodes)
                groupBox.Add((Talretec.Controls.Widgets.Widget)this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
            return groupBox;
        }
    }
}
