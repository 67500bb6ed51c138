/*
 * Turns an edit markup node into either a Password or an Edit widget. Every attribute is read up
 * front into nullable locals, and the IsPassword flag alone picks which widget is built. Each
 * branch then applies the command, the common widget attributes, compatibility options from the
 * node's first child and the help tooltip. After that it copies only the attributes the markup
 * supplied, so missing ones keep the widget's defaults.
 */
#region Imports

using System.Windows;
using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Native;

using Talretec.Frame.UxXml;

#endregion

namespace Talretec.Frame.Loader
{
    internal sealed class EditLoader : ViewLoader
    {
        #region Constructors

        public EditLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        #endregion

        #region Functions

        public override Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // The resolved command is passed to GetCaption for the caption only; text and hint
            // text are read without it.
            Command cmd = FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
            string caption = GetCaption(node, node.Attributes[AttributeName.Caption], containerType, cmd);
            string text = GetCaption(node, node.Attributes[AttributeName.Text], containerType);
            // Nullable results let each branch tell an attribute that is absent from one that is
            // explicitly false, so a missing attribute leaves the widget default in place.
            bool? isPassword = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsPassword]);
            bool? isMultiline = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsMultiline]);
            bool? isEditable = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsEditable]);
            int? maxLength = Loader.ConvertInt(node.Attributes[AttributeName.MaxLength]);
            bool? isNumeric = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsNumeric]);
            bool? isAlphanumeric = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsAlphanumeric]);
            string hintText = GetCaption(node, node.Attributes[AttributeName.HintText], containerType);
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            Thickness? padding = Loader.ConvertThickness(node.Attributes[AttributeName.Padding], FrameEngine.UxXmlLoader);
            TextAlignment textAlign = Loader.ConvertTextAlign(node.Attributes[AttributeName.TextAlign]);

            // Only an explicit true selects Password; null or false falls through to Edit.
            // Password receives just editability, maximum length and padding, so caption, text,
            // multiline, numeric, alphanumeric, hint and width attributes are not applied to it.
            if (isPassword == true)
            {
                Password widget = Password.Create(FrameEngine.ControlEngine);
                SetCommand(widget, node);
                SetWidgetAttrs(widget, node);
                SetCompatOptions(widget, node.FirstChild);

                SetHelpToolTip(widget, containerType);

                if (isEditable.HasValue) widget.Editable = isEditable.Value;
                if (maxLength.HasValue) widget.MaxLength = maxLength.Value;
                if (padding.HasValue) widget.Padding = padding.Value;

                return widget;
            }

            else
            {
                Edit edit = Edit.Create(FrameEngine.ControlEngine);
                SetCommand(edit, node);
                SetWidgetAttrs(edit, node);
                SetCompatOptions(edit, node.FirstChild);

                SetHelpToolTip(edit, containerType);

                // Unlike Password, the Edit also records the container type it is placed in.
                edit.ContainerType = containerType;

                if (caption != null) edit.Caption = caption;
                if (text != null) edit.Text = text;
                if (isMultiline.HasValue) edit.Multiline = isMultiline.Value;
                if (isEditable.HasValue) edit.IsEditable = isEditable.Value;
                if (isNumeric.HasValue) edit.IsNumeric = isNumeric.Value;
                if (isAlphanumeric.HasValue) edit.IsAlphanumeric = isAlphanumeric.Value;
                if (hintText != null) edit.HintText = hintText;
                if (maxLength.HasValue) edit.MaxLength = maxLength.Value;
                // DefaultWidth is assigned the nullable itself, whereas the other optional
                // properties receive .Value.
                if (defaultWidth.HasValue) edit.DefaultWidth = defaultWidth;
                if (padding.HasValue) edit.Padding = padding.Value;
                // TextAlign is written unconditionally, so whatever ConvertTextAlign returns for a
                // missing attribute becomes the edit's alignment.
                edit.TextAlign = textAlign;

                return edit;
            }
        }

        #endregion
    }
}
