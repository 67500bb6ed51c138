/*
 * Builds a ListView from markup whose child elements describe both the visible columns and the
 * underlying table. Header children become ListViewHeaderData entries in document order, and Col
 * children become typed DataTable columns; both collections are passed to ListView.Create. Node
 * attributes then configure the view. When IsSearchEnabled is true, the list is placed in a
 * two-row Grid under a SearchEdit, and the grid is returned instead of the list.
 */
#region Imports

using System.Windows;
using System.Xml;
using System.Collections.Generic;
using System.Data;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;

using Talretec.Frame.UxXml;

#endregion

namespace Talretec.Frame.Loader
{
    internal sealed class ListViewLoader : ViewLoader
    {
        #region Constructors

        public ListViewLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        #endregion

        #region Functions

        public override Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            bool? isSearchEnabled = null;

            List<ListViewHeaderData> header = new List<ListViewHeaderData>();
            DataTable table = new DataTable();
            // Children other than CompatOptions, Header and Col are ignored. CompatOptions is
            // skipped here because SetCompatOptions later receives node.FirstChild.
            if (HasChildNodes(node) == true)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.Name == ElementName.CompatOptions) continue;
                    else if (childNode.Name == ElementName.Header)
                    {
                        // Header captions go through GetCaption without a command argument.
                        string hCaption = GetCaption(childNode, childNode.Attributes[AttributeName.Caption], containerType);
                        string bindingName = Loader.ConvertString(childNode.Attributes[AttributeName.BindingName]);
                        ListViewItemStyle itemStyle = Loader.ConvertListViewStyle(childNode.Attributes[AttributeName.ItemStyle]);
                        double? headerWidth = Loader.ConvertDouble(childNode.Attributes[AttributeName.DefaultWidth]);
                        TextAlignment textAlign = Loader.ConvertTextAlign(childNode.Attributes[AttributeName.TextAlign]);

                        // A header with no DefaultWidth attribute gets double.NaN as its width
                        // instead of a number.
                        if (headerWidth.HasValue)
                        {
                            header.Add(new ListViewHeaderData(hCaption, bindingName, itemStyle, headerWidth.Value, textAlign, false, null));
                        }
                        else
                        {
                            header.Add(new ListViewHeaderData(hCaption, bindingName, itemStyle, double.NaN, textAlign, false, null));
                        }
                    }
                    else if (childNode.Name == ElementName.Col)
                    {
                        string bindingName = Loader.ConvertString(childNode.Attributes[AttributeName.BindingName]);
                        System.Type type = Loader.ConvertType(childNode.Attributes[AttributeName.Type]);

                        // Each Col adds a DataColumn named by its BindingName with the converted
                        // type; DataTable throws DuplicateNameException if two Col elements use
                        // the same name.
                        table.Columns.Add(new DataColumn(bindingName, type));
                    }
                }
            }

            // Both the header list and the table are complete before the view is created, because
            // every child is read first.
            ListView lst = ListView.Create(FrameEngine.ControlEngine, header, table);
            SetCommand(lst, node);

            // This command lookup only feeds GetCaption; SetCommand above has already attached the
            // node's command to the list.
            Controls.Command cmd = FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
            bool? hasHeader = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasHeader]);
            ListSelectionMode selectionMode = Loader.ConvertSelectionMode(node.Attributes[AttributeName.SelectionMode]);
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            double? defaultHeight = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);
            bool? hasColumnGripper = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasGripper]);
            System.Windows.Controls.ScrollBarVisibility? vertScrollBarVisibility = Loader.ConvertScrollBarVisibility(node.Attributes[AttributeName.VertScrollBarVisibility]);
            bool? isKeyboardFocusInItem = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsKeyboardFocusInItem]);

            string caption = GetCaption(node, node.Attributes[AttributeName.Caption], containerType, cmd);
            isSearchEnabled = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsSearchEnabled]);

            SetWidgetAttrs(lst, node);
            SetCompatOptions(lst, node.FirstChild);

            lst.ContainerType = containerType;

            // SelectionMode is written unconditionally, so the converter's fallback applies when
            // the attribute is missing.
            lst.SelectionMode = selectionMode;

            if (hasHeader.HasValue) lst.HeaderVisibility = hasHeader.Value;

            if (hasColumnGripper.HasValue) lst.GripperVisibility = hasColumnGripper.Value;

            if (defaultWidth.HasValue) lst.DefaultWidth = defaultWidth;
            if (defaultHeight.HasValue) lst.DefaultHeight = defaultHeight;

            if (vertScrollBarVisibility.HasValue) lst.VerticalScrollBarVisibility = vertScrollBarVisibility.Value;

            if (isKeyboardFocusInItem.HasValue) lst.IsKeyboardFocusInItem = isKeyboardFocusInItem.Value;

            if (caption != null) lst.Caption = caption;

            // Only an explicit true wraps the list; null or false returns the list itself. In the
            // wrapped case the caller receives a Grid with one column, the search box in row 0 and
            // the list in row 1.
            if (isSearchEnabled.HasValue && isSearchEnabled.Value)
            {
                // The SearchEdit is given the list it belongs to at construction.
                SearchEdit sch = new SearchEdit(FrameEngine.ControlEngine, lst);
                sch.Width = -2.0;

                Grid grid = Grid.Create(FrameEngine.ControlEngine);
                grid.Height = -2.0;
                grid.Width = -2.0;
                // Row and column sizes use the same numeric size values as the Width and Height
                // set just above; the row indices passed to Add must match the two rows created
                // here.
                grid.AddCol(-2.0, false);
                grid.AddRow(-1.0, false);
                grid.AddRow(-2.0, false);

                grid.Add(sch, 0, 0);
                grid.Add(lst, 1, 0);

                return grid;
            }

            return lst;
        }

        #endregion
    }
}
