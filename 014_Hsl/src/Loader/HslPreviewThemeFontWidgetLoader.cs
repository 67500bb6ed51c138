/*
 * Loads an HslPreviewThemeFontWidget from a node of that name. It applies the shared widget
 * attributes first, then an optional border flag, then an optional language type from the
 * LanguageStyle attribute. A null or differently named node returns null.
 */
using Hsl.Controls.Widget;
using Talretec.Frame.Loader;
using Talretec.Frame;
using System.Xml;
using Talretec.Controls.Views;
using Talretec.Controls;
using Talretec.Frame.UxXml;
using Talretec.Controls.Widgets;
using System;

namespace Hsl.Loader
{
    public class HslPreviewThemeFontWidgetLoader : ViewLoader
    {
        public HslPreviewThemeFontWidgetLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || node.Name != "HslPreviewThemeFontWidget")
            {
                return null;
            }
            HslPreviewThemeFontWidget widget = new HslPreviewThemeFontWidget(this.FrameEngine.ControlEngine);
            bool? hasBorder = ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);

            SetWidgetAttrs((Widget)widget, node);
            if (hasBorder != null)
            {
                ((OwnerDrawWidget)widget).BorderVisibility = hasBorder.Value;
            }

            // LanguageStyle is read as an int and cast straight to the LanguageType enum. C#
            // accepts any int there, so an undefined number is stored as it is, and a null result
            // leaves Type unchanged.
            int? languageType = ConvertInt(node.Attributes[AttributeName.LanguageStyle]);
            if (languageType != null)
            {
                widget.Type = (HslPreviewThemeFontWidget.LanguageType)languageType.Value;
            }

            return widget;
        }
    }
}
