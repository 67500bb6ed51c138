/*
 * Builds a SpinCombo widget from a layout XML node. Its items come from a data source registered
 * under the node's DataSource id or, failing that, from the node's child elements, each giving one
 * caption and image. After creation the loader applies the command, common attributes, compat
 * options and help tooltip. Optional attributes are then parsed into nullable values and copied to
 * the widget only when they hold a value, so absent attributes keep the widget's defaults.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class SpinComboLoader : ViewLoader
    {
        public SpinComboLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            DataSource dataSource = FrameEngine.DataSourceManager.GetAt(ConvertId(node.Attributes[UxXml.AttributeName.DataSource]));
            // Inline items are built only when no registered source matched and the node has
            // children; with neither, dataSource stays null and reaches Create as null.
            if (dataSource == null && HasChildNodes(node))
            {
                dataSource = new DataSource(FrameEngine.ControlEngine);
                foreach (XmlNode child in node.ChildNodes)
                {
                    // compat option node
                    if (child.Name == UxXml.ElementName.CompatOptions)
                    {
                        continue;
                    }
                    // GetImage takes this flag by ref, and a fresh flag per child keeps one item's
                    // result from carrying into the next.
                    bool _hasBorder = false;
                    // Each remaining child becomes one Data item built from its caption and image;
                    // no command is passed for the caption lookup.
                    dataSource.Add(new Data(GetCaption(child, child.Attributes[UxXml.AttributeName.Caption], containerType, null),
                        GetImage(child, child.Attributes[UxXml.AttributeName.Image], ref _hasBorder, null, null)));
                }
            }

            SpinCombo widget = SpinCombo.Create(FrameEngine.ControlEngine, dataSource);
            SetCommand(widget, node);
            SetWidgetAttrs(widget, node);
            // Only the node's first child is passed to SetCompatOptions, while the loop above
            // skipped compat elements wherever they appeared.
            SetCompatOptions(widget, node.FirstChild);
            SetHelpToolTip(widget, containerType, null);

            // The caption is resolved after SetCommand, so widget.CommandRef already holds the
            // bound command when GetCaption receives it.
            string caption = GetCaption(node, node.Attributes[UxXml.AttributeName.Caption], containerType, widget.CommandRef);
            // Each attribute parses to null when absent, and null means the matching property is
            // left alone. For example, with min="0" max="100" and no Precision, Min becomes 0, Max
            // becomes 100 and Precision keeps the widget's own value.
            double? min = ConvertDouble(node.Attributes[UxXml.AttributeName.Min]);
            double? max = ConvertDouble(node.Attributes[UxXml.AttributeName.Max]);
            double? increase = ConvertDouble(node.Attributes[UxXml.AttributeName.Increase]);
            int? precision = ConvertInt(node.Attributes[UxXml.AttributeName.Precision]);
            double? baseUnit = ConvertDouble(node.Attributes[UxXml.AttributeName.BaseUnit]);
            UnitType? unitType = ConvertUnitType(node.Attributes[UxXml.AttributeName.Unit]);
            ComboItemStyle? style = ConvertComboItemStyle(node.Attributes[UxXml.AttributeName.Style]);
            double? cur = ConvertDouble(node.Attributes[UxXml.AttributeName.Cur]);
            int? ratio = ConvertInt(node.Attributes[UxXml.AttributeName.Ratio]);
            bool? hasUnitCh = ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasUnitCh]);
            bool? hasUnitPercent = ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasUnitPercent]);
            bool? isFixedUnit = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsFixedUnit]);
            bool? isPopupUnitPoint = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsPopupUnitPoint]);
            bool? isAutoIncrease = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsAutoIncrease]);
            int? listHeight = ConvertSize(node.Attributes[UxXml.AttributeName.ListHeight]);
            int? selectedIndex = ConvertInt(node.Attributes[UxXml.AttributeName.SelectedIndex]);

            int? width = ConvertSize(node.Attributes[UxXml.AttributeName.Width]);

            bool needRebuildLongestWidth = false;
            // needRebuildLongestWidth only fills GetImage's ref parameter for the node's own
            // image.
            Controls.Image cacheImage = GetImage(node, node.Attributes[UxXml.AttributeName.Image], ref needRebuildLongestWidth, null, null);
            // The DataSource id is looked up a second time here; a null result leaves ItemsSource
            // as Create set it up from dataSource.
            DataSource cacheDataSource = FrameEngine.DataSourceManager.GetAt(ConvertId(node.Attributes[UxXml.AttributeName.DataSource]));
            bool? isEditable = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsEditable]);

            {
                // ContainerType is the one property in this block that is assigned
                // unconditionally.
                widget.ContainerType = containerType;

                if (caption != null)
                {
                    widget.Caption = caption;
                }
                if (min.HasValue)
                {
                    widget.Min = min.Value;
                }
                if (max.HasValue)
                {
                    widget.Max = max.Value;
                }
                if (increase.HasValue)
                {
                    widget.Increase = increase.Value;
                }
                if (unitType.HasValue)
                {
                    widget.Unit = unitType.Value;
                }
                if (precision.HasValue)
                {
                    widget.Precision = precision.Value;
                }
                if (baseUnit.HasValue)
                {
                    widget.BaseUnit = baseUnit.Value;
                }
                if (cur.HasValue)
                {
                    // Cur is written only after the range, step, unit, precision and base unit
                    // have been applied.
                    widget.Cur = cur.Value;
                }
                if (cacheImage != null)
                {
                    widget.Image = cacheImage;
                }
                if (cacheDataSource != null)
                {
                    widget.ItemsSource = cacheDataSource;
                }
                if (ratio != null)
                {
                    widget.Ratio = ratio.Value;
                }
                if (hasUnitCh != null)
                {
                    widget.HasUnitCh = hasUnitCh.Value;
                }
                if (hasUnitPercent != null)
                {
                    widget.HasUnitPercent = hasUnitPercent.Value;
                }
                if (isFixedUnit != null)
                {
                    widget.IsFixedUnit = isFixedUnit.Value;
                }
                if (isPopupUnitPoint != null)
                {
                    widget.IsPopupUnitPoint = isPopupUnitPoint.Value;
                }
                if (isAutoIncrease != null)
                {
                    widget.AutoCrease = isAutoIncrease.Value;
                }
                if (style != null)
                {
                    widget.Style = style.Value;
                }
                if (listHeight != null)
                {
                    widget.ListHeight = listHeight.Value;
                }
                if (isEditable != null)
                {
                    widget.IsEditable = isEditable.Value;
                }
            }

            return widget;
        }
    }
}
