/*
 * Registers four widget element names with a frame engine's UxXml loader, each mapped to a loader
 * that builds its widget through a factory delegate. Register pairs each name with one of two
 * loaders. OfficeComboLoader applies the command, caption, image, tooltip and combo attributes.
 * OfficeWidgetLoader applies only the common widget attributes. Each loader holds one factory, so
 * the same loader class builds different widget types, and every call to Load creates a fresh
 * widget from the control engine of the frame engine it was built with.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame;
using Talretec.Frame.Loader;

namespace Talretec.Office.Controls
{
    /// <summary>
    /// Loads the office combos (FontNameCombo, IncSearchCombo) from their UxXml nodes with the
    /// command, caption, image, layout and the usual combo attributes.
    /// </summary>
    internal sealed class OfficeComboLoader : ViewLoader
    {
        /// <summary>
        /// Called once per Load with the control engine; it decides which concrete Combo is built.
        /// </summary>
        private readonly Func<Talretec.Controls.Engine, Combo> create;

        public OfficeComboLoader(FrameEngine frameEngine, Func<Talretec.Controls.Engine, Combo> create)
            : base(frameEngine)
        {
            this.create = create;
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Combo combo = create(FrameEngine.ControlEngine);
            // The command is set first because the caption and image lookups below take
            // combo.CommandRef.
            SetCommand(combo, node);

            string caption = GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], containerType, combo.CommandRef);
            bool hasImage = false;
            Talretec.Controls.Image image = GetImage(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Image], ref hasImage, combo.CommandRef);
            // All optional attributes are parsed up front and each is applied below only when
            // present, so a missing attribute keeps the combo's own default instead of writing
            // null or zero.
            int? listHeight = ConvertSize(node.Attributes[Talretec.Frame.UxXml.AttributeName.ListHeight]);
            bool? isEditable = ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsEditable]);
            int? selectedIndex = ConvertInt(node.Attributes[Talretec.Frame.UxXml.AttributeName.SelectedIndex]);

            SetWidgetAttrs(combo, node);
            // Compatibility options are read from the node's first child, not from its attributes.
            SetCompatOptions(combo, node.FirstChild);
            SetHelpToolTip(combo, containerType, null);
            combo.ContainerType = containerType;

            if (caption != null)
            {
                combo.Caption = caption;
            }
            if (image != null)
            {
                combo.Image = image;
            }
            if (listHeight != null)
            {
                combo.ListHeight = (int)listHeight;
            }
            if (isEditable != null)
            {
                combo.IsEditable = (bool)isEditable;
            }
            if (selectedIndex != null)
            {
                combo.SelectedIndex = (int)selectedIndex;
            }

            return combo;
        }
    }

    /// <summary>
    /// Loads an office widget that takes only the layout attributes (DicCtrl, Clipboard).
    /// </summary>
    internal sealed class OfficeWidgetLoader : ViewLoader
    {
        private readonly Func<Talretec.Controls.Engine, Widget> create;

        public OfficeWidgetLoader(FrameEngine frameEngine, Func<Talretec.Controls.Engine, Widget> create)
            : base(frameEngine)
        {
            this.create = create;
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // containerType and the extra args are not used; only the common widget attributes are
            // applied.
            Widget widget = create(FrameEngine.ControlEngine);
            SetWidgetAttrs(widget, node);
            return widget;
        }
    }

    /// <summary>
    /// Registers the office widgets with a frame engine's UxXml loader, so layouts can name them.
    /// </summary>
    public static class LoaderRegister
    {
        public static void Register(FrameEngine frameEngine)
        {
            // With no engine or no UxXml loader, nothing is registered and no error is raised.
            if (frameEngine == null || frameEngine.UxXmlLoader == null)
            {
                return;
            }

            // The string is the element name layouts use; the lambda defers construction until a
            // layout is actually loaded.
            frameEngine.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "FontNameCombo",
                new OfficeComboLoader(frameEngine, engine => new Widgets.FontNameCombo(engine)));
            frameEngine.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "IncSearchCombo",
                new OfficeComboLoader(frameEngine, engine => new Widgets.IncSearchCombo(engine)));
            frameEngine.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "DicCtrl",
                new OfficeWidgetLoader(frameEngine, engine => new Widgets.DicCtrl(engine)));
            frameEngine.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "Clipboard",
                new OfficeWidgetLoader(frameEngine, engine => new Widgets.Clipboard(engine)));
        }
    }
}
