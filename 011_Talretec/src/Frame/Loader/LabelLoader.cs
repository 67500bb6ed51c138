/*
 * Builds a Label from a markup node. It reads caption, image, caption visibility, width,
 * multiline, alignment, font weight and foreground colour, then applies the common widget
 * attributes. Optional values are copied only when present. Font weight and text alignment are
 * always written, so their converters' fallback results apply whenever the markup omits them.
 */
#region Imports

using System.Windows;
using System.Windows.Media;
using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Frame.UxXml;

#endregion

namespace Talretec.Frame.Loader
{
    internal sealed class LabelLoader : ViewLoader
    {
        #region Constructors

        public LabelLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        #endregion

        #region Functions

        public override Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Label label = Label.Create(FrameEngine.ControlEngine);
            SetCommand(label, node);
            string caption = GetCaption(node, node.Attributes[AttributeName.Caption], containerType);
            bool isChanged = false;
            Image image = GetImage(node, node.Attributes[AttributeName.Image], ref isChanged);
            bool? hasCaption = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasCaption]);
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            bool? isMultiline = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsMultiline]);
            TextAlignment textAlign = Loader.ConvertTextAlign(node.Attributes[AttributeName.TextAlign]);
            FontWeight fontWeight = Loader.ConvertFontWeight(node.Attributes[AttributeName.FontWeight]);
            Color? fontColor = Loader.ConvertColor(node.Attributes[AttributeName.Foreground]);
            SetWidgetAttrs(label, node);

            // The container type is stored on the label as well as being passed to GetCaption
            // above.
            label.ContainerType = containerType;

            if (caption != null) label.Caption = caption;
            if (image != null) label.Image = image;
            // The HasCaption attribute drives CaptionVisibility: a present value is copied, and an
            // absent one keeps the widget default.
            if (hasCaption.HasValue) label.CaptionVisibility = hasCaption.Value;
            if (defaultWidth.HasValue) label.DefaultWidth = defaultWidth;
            if (isMultiline.HasValue) label.Multiline = isMultiline.Value;
            if (fontColor.HasValue) label.FontColor = fontColor.Value;
            // These two assignments are unconditional and come after SetWidgetAttrs, so they are
            // the final values this loader sets for weight and alignment.
            label.FontWeight = fontWeight;
            label.TextAlign = textAlign;

            return label;
        }

        #endregion
    }
}
