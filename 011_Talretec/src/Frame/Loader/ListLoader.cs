/*
 * Builds a List widget bound to a data source named in the markup and configures it from many
 * attributes. Every attribute is converted up front, and the settings shared by all list kinds are
 * applied first. The element name then picks one of three paths: the horizontal element only
 * disables wrapping, the vertical element gets one fixed column plus size and scrollbar options,
 * and any other name gets row, column, item size and image stretch. Finally, whether focus follows
 * selection is either taken from markup or derived from item style, selection mode and container
 * type. Create is virtual, so a subclass can supply a different List and keep this configuration.
 */
#region Imports

using System;
using System.Windows;
using System.Windows.Media;
using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

using Talretec.Frame.UxXml;

#endregion

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Public and non-sealed, unlike the other loaders here, so subclasses can override Create and
    /// CheckXmlValidatation.
    /// </summary>
    public class ListLoader : ViewLoader
    {
        #region Constructors

        public ListLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        #endregion

        #region Functions

        public override Controls.Views.View
            Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // The id from the DataSource attribute selects the data source, which Create receives,
            // so the list is bound to it from construction.
            string dsId = Loader.ConvertId(node.Attributes[AttributeName.DataSource]);
            DataSource ds = FrameEngine.DataSourceManager.GetAt(dsId);

            List lst = Create(ds);

            int? rowCount = Loader.ConvertInt(node.Attributes[AttributeName.RowCount]);
            int? colCount = Loader.ConvertInt(node.Attributes[AttributeName.ColCount]);
            bool? isFixedColCount = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsFixedColCount]);

            ItemsAlignType? itemsAlign = Loader.ConvertItemsAlign(node.Attributes[AttributeName.ItemsAlign]);
            ListSelectionMode selectionMode = Loader.ConvertSelectionMode(node.Attributes[AttributeName.SelectionMode]);
            int? selectedIndex = Loader.ConvertInt(node.Attributes[AttributeName.SelectedIndex]);

            ListItemStyle style = Loader.ConvertListItemStyle(node.Attributes[AttributeName.Style]);
            ItemSizeStyle itemStyle = Loader.ConvertItemSizeStyle(node.Attributes[AttributeName.ItemSizeStyle]);
            double? itemWidth = Loader.ConvertDouble(node.Attributes[AttributeName.ItemWidth]);
            double? itemHeight = Loader.ConvertDouble(node.Attributes[AttributeName.ItemHeight]);
            bool? isStretchImage = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsStretchImage]);
            Color? backgroundClr = Loader.ConvertColor(node.Attributes[AttributeName.Background]);
            Color? itemBackgroundClr = Loader.ConvertColor(node.Attributes[AttributeName.ItemBackground]);
            bool? isNotRenderingAfterDataChanged = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsDelayRender]);
            System.Windows.Controls.ScrollBarVisibility? horizScrollBarVisibility = Loader.ConvertScrollBarVisibility(node.Attributes[AttributeName.HorizScrollBarVisibility]);
            System.Windows.Controls.ScrollBarVisibility? vertScrollBarVisibility = Loader.ConvertScrollBarVisibility(node.Attributes[AttributeName.VertScrollBarVisibility]);
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            double? defaultHeight = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);
            bool? isSyncSelectAndFocus = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsSyncSelectAndFocus]);
            bool? hasTooltip = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasTooltip]);
            bool? hasItemBorder = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasItemBorder]);
            // Unlike the nullable reads, this comes back as a plain enum value; HorizAlign.None is
            // treated below as not specified.
            AttrType.HorizAlign iconOnlyImageHorizAlign = Loader.ConvertHorizAlign(node.Attributes[AttributeName.IconOnlyImageHorizAlign]);
            Stretch? imageStretch = Loader.ConvertStretch(node.Attributes[AttributeName.ImageStretch]);
            bool? isForcedVirtual = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsForcedVirtual]);

            // The command is attached before the caption is computed, and a separate lookup from
            // the Command attribute supplies GetCaption's command argument.
            SetCommand(lst, node);

            Command cmd = FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
            string caption = GetCaption(node, node.Attributes[AttributeName.Caption], containerType, cmd);

            SetWidgetAttrs(lst, node);
            SetCompatOptions(lst, node.FirstChild);

            if (caption != null) lst.Caption = caption;
            if (caption != null) lst.Caption = caption;

            SetHelpToolTip(lst, containerType);

            // Style is written unconditionally and read back at the end to decide focus behaviour,
            // so it must be set before that check.
            lst.Style = style;
            lst.ItemSizeStyle = itemStyle;

            lst.ContainerType = containerType;

            if (isNotRenderingAfterDataChanged.HasValue) lst.IsDelayRender = isNotRenderingAfterDataChanged.Value;

            lst.SelectionMode = selectionMode;
            if (selectedIndex.HasValue) lst.SelectedIndex = selectedIndex.Value;
            if (backgroundClr.HasValue) lst.Background = backgroundClr.Value;
            if (itemBackgroundClr.HasValue) lst.ItemBackground = itemBackgroundClr.Value;
            if (hasTooltip.HasValue) lst.ToolTipVisibility = hasTooltip.Value;
            if (hasItemBorder.HasValue) lst.ItemBorderVisibility = hasItemBorder.Value;
            // None counts as absent, so the widget's own image alignment is kept.
            if (iconOnlyImageHorizAlign != AttrType.HorizAlign.None)
            {
                lst.IconOnlyImageHorizAlign = iconOnlyImageHorizAlign;
            }
            if (itemsAlign != null) lst.ItemsAlign = itemsAlign.Value;
            if (isStretchImage.HasValue) lst.IsStretchImage = isStretchImage.Value;

            // The element name chooses the layout. The horizontal list, and an element named
            // XPrinterList, only turn wrapping off; no size, row, column, scrollbar or
            // image-stretch attribute is applied to them.
            if (node.Name == ElementName.HorizList || node.Name == @"XPrinterList")
            {
                lst.IsWrap = false;
            }
            else if (node.Name == ElementName.VertList)
            {
                // A vertical list is forced to exactly one fixed column, so RowCount, ColCount,
                // IsFixedColCount, item size and ImageStretch from the markup are not applied
                // here.
                lst.IsFixColCount = true;
                lst.ColCount = 1;

                // Default width and height, the horizontal scrollbar setting and IsForcedVirtual
                // are honoured only on this vertical path.
                if (defaultWidth.HasValue) lst.DefaultWidth = defaultWidth.Value;
                if (defaultHeight.HasValue) lst.DefaultHeight = defaultHeight;

                if (horizScrollBarVisibility.HasValue) lst.HorizontalScrollBarVisibility = horizScrollBarVisibility.Value;
                if (vertScrollBarVisibility.HasValue)
                {
                    lst.VerticalScrollBarVisibility = vertScrollBarVisibility.Value;
                }
                else
                {
                    // Without an explicit vertical scrollbar setting, a list inside a submenu
                    // shows the vertical scrollbar when its Height attribute converts to -2. Any
                    // other height, or any other container, keeps the widget default.
                    if (containerType == ContainerType.Submenu)
                    {
                        int? height = Loader.ConvertSize(node.Attributes[AttributeName.Height]);
                        if (height == -2) lst.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                    }
                }

                if (isForcedVirtual.HasValue) lst.IsForcedVirtual = isForcedVirtual.Value;
            }
            else
            {
                // General lists take row and column counts straight from markup; a missing value
                // keeps the widget default.
                if (rowCount.HasValue) lst.RowCount = rowCount.Value;
                if (colCount.HasValue) lst.ColCount = colCount.Value;

                // When either dimension is given, ItemSize is set and the missing one becomes 0.0.
                // For example, ItemWidth 120 with no ItemHeight yields a size of 120 by 0.
                if (itemWidth != null || itemHeight != null)
                {
                    Size size = default(Size);
                    size.Width = itemWidth != null ? itemWidth.Value : 0.0;
                    size.Height = itemHeight != null ? itemHeight.Value : 0.0;

                    lst.ItemSize = size;
                }

                if (isFixedColCount.HasValue) lst.IsFixColCount = isFixedColCount.Value;

                // Same submenu rule as on the vertical path: an explicit setting wins, otherwise a
                // converted Height of -2 inside a submenu makes the scrollbar visible.
                if (vertScrollBarVisibility.HasValue)
                {
                    lst.VerticalScrollBarVisibility = vertScrollBarVisibility.Value;
                }
                else
                {
                    if (containerType == ContainerType.Submenu)
                    {
                        int? height = Loader.ConvertSize(node.Attributes[AttributeName.Height]);
                        if (height == -2) lst.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                    }
                }

                if (imageStretch.HasValue) lst.LauncherImageStretch = imageStretch.Value;
            }

            // An explicit IsSyncSelectAndFocus always wins. Otherwise focus follows selection only
            // for TextOnly or CheckableTextOnly items with Single selection outside a submenu, and
            // every other combination keeps the widget default. For example, TextOnly with Single
            // in container None gives true, while the same list in a Submenu stays at the default.
            if (isSyncSelectAndFocus.HasValue)
            {
                lst.ChangeSelectAsFocus = isSyncSelectAndFocus.Value;
            }
            else
            {
                if (lst.Style == ListItemStyle.TextOnly || lst.Style == ListItemStyle.CheckableTextOnly)
                {
                    if (selectionMode == ListSelectionMode.Single && containerType != ContainerType.Submenu)
                    {
                        lst.ChangeSelectAsFocus = true;
                    }
                }
            }

            return lst;
        }

        /// <summary>
        /// Factory hook that builds the List bound to ds through the control engine; an override
        /// can return a derived list while Load still applies every attribute.
        /// </summary>
        protected virtual Controls.Widgets.List Create(DataSource ds)
        {
            return List.Create(FrameEngine.ControlEngine, ds);
        }

        /// <summary>
        /// Returns true only for a non-null node named List, VertList or HorizList; a null node or
        /// any other name yields false.
        /// </summary>
        protected virtual bool CheckXmlValidatation(XmlNode node)
        {
            if (node == null || (ElementName.List != node.Name && ElementName.VertList != node.Name && ElementName.HorizList != node.Name))
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
