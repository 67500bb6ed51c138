/*
 * Builds a RichEdit from markup. Optional attributes are read first, and the widget then receives
 * its command, the common attributes and the help tooltip. Only attributes present in the markup
 * are copied onto it, so absent ones keep the widget's defaults.
 */
#region Imports

using System.Windows.Media;
using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Frame.UxXml;

#endregion

namespace Talretec.Frame.Loader
{
    internal sealed class RichEditLoader : ViewLoader
    {
        #region Constructors

        public RichEditLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        #endregion

        #region Functions

        public override Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            bool? isEditable = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsEditable]);
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            double? defaultHeight = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);
            bool? isAcceptReturn = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsAcceptsReturn]);
            Color? backgroundClr = Loader.ConvertColor(node.Attributes[AttributeName.Background]);

            RichEdit ed = RichEdit.Create(FrameEngine.ControlEngine);
            SetCommand(ed, node);
            SetWidgetAttrs(ed, node);

            SetHelpToolTip(ed, containerType);

            // The caption is computed only after SetCommand has run and uses the widget's
            // CommandRef as its command argument, rather than a fresh lookup from the Command
            // attribute.
            string caption = GetCaption(node, node.Attributes[AttributeName.Caption], containerType, ed.CommandRef);
            if (caption != null) ed.Caption = caption;
            if (isEditable.HasValue) ed.IsEditable = isEditable.Value;
            if (defaultWidth.HasValue) ed.DefaultWidth = defaultWidth;
            if (defaultHeight.HasValue) ed.DefaultHeight = defaultHeight;
            if (isAcceptReturn.HasValue) ed.IsAcceptsReturn = isAcceptReturn.Value;
            if (backgroundClr.HasValue) ed.Background = backgroundClr.Value;

            return ed;
        }

        #endregion
    }
}
