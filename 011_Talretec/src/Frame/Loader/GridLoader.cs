/*
 * Builds a Grid panel from UX XML in a single pass over its children. Column-definition elements
 * add columns, and each row element adds one row and places its command, panel and widget children
 * into cells of that row. A cell's column comes from an explicit ColIndex or from a running
 * counter advanced by each cell's span, and the row counter advances once per row element. The
 * container type is passed down to every child load and adjusts button and alignment settings for
 * submenu and toolbox containers.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Windows;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class GridLoader : ViewLoader
    {
        public GridLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // 创建布局
            Grid grid = Grid.Create(this.FrameEngine.ControlEngine);

            // 加载Command
            this.SetCommand(grid, node);

            bool? hasBorder = ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasBorder]);
            bool? isRadioOwner = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsRadioOwner]);

            // 设置属性
            this.SetPanelAttrs(grid, node);
            if (hasBorder != null) grid.BorderVisibility = hasBorder.Value;
            if (isRadioOwner != null) grid.IsRadioOwner = isRadioOwner.Value;

            // Zero-based index of the row being filled; column-definition elements do not advance
            // it.
            int row = 0;
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // 添加列
                if (IsColDef(childNode))
                {
                    double? width = ConvertSize(childNode.Attributes[UxXml.AttributeName.Width]);
                    double? minWidth = ConvertSize(childNode.Attributes[UxXml.AttributeName.MinWidth]);
                    // A missing width is passed as -1 and a missing minimum width as 0.
                    grid.AddCol(width.HasValue ? width.Value : -1, false, minWidth.HasValue ? minWidth.Value : 0);
                }

                // 添加行
                else if (IsRow(childNode))
                {
                    double? height = ConvertSize(childNode.Attributes[UxXml.AttributeName.Height]);
                    double? minHeight = ConvertSize(childNode.Attributes[UxXml.AttributeName.MinHeight]);
                    // Rows use the same defaults as columns: -1 for a missing height and 0 for a
                    // missing minimum height.
                    grid.AddRow(height.HasValue ? height.Value : -1, false, minHeight.HasValue ? minHeight.Value : 0);

                    // 处理一行
                    int col = 0;
                    // 加载Row下属的Control
                    foreach (XmlNode cn in childNode.ChildNodes)
                    {
                        if (cn.NodeType == XmlNodeType.Comment)
                            continue;

                        // Only command items, panels and widgets become cells; any other element
                        // is skipped without moving the column counter.
                        if (!(IsCommandItem(cn) || IsPanel(cn) || IsWidget(cn)))
                            continue;

                        // 计算属性
                        int? iCol = ConvertInt(cn.Attributes[UxXml.AttributeName.ColIndex]);
                        int? colSpan = ConvertInt(cn.Attributes[UxXml.AttributeName.ColSpan]);
                        // Spans default to 1 when the attribute is absent.
                        if (!colSpan.HasValue) colSpan = 1;
                        int? rowSpan = ConvertInt(cn.Attributes[UxXml.AttributeName.RowSpan]);
                        if (!rowSpan.HasValue) rowSpan = 1;

                        Widget widget = this.FrameEngine.UxXmlLoader.LoadView(cn, containerType) as Widget;

                        if (containerType == ContainerType.Submenu && widget != null && widget is Talretec.Controls.Widgets.Button)
                            (widget as Talretec.Controls.Widgets.Button).ContainerType = ContainerType.SubmenuPanel;                        

                        if (widget != null)
                        {
                            if (containerType == ContainerType.ToolBox
                                || containerType == ContainerType.ToolBoxSmall
                                || containerType == ContainerType.ToolBoxHorizSmall)
                            {
                                widget.VertAlign = Talretec.Foundation.Interface.AttrType.VertAlign.Center;
                            }
                        }

                        // 设置属性                        
                        grid.Add(widget, row, iCol.HasValue ? iCol.Value : col, colSpan.Value, rowSpan.Value);
                        // The counter advances by the span even when ColIndex was given, so it
                        // never jumps to the explicit index. For example, cells with spans 2 and 1
                        // land at columns 0 and 2, but if the second has ColIndex 5, a third
                        // unindexed cell still lands at 3.
                        col += colSpan.Value;
                    }

                    row++;
                }
            }

            // 返回Panel
            return grid;
        }
    }
}
