/*
 * Builds a DataGrid from an XML element: it binds the command, applies the shared widget
 * attributes and then sets the optional default width and height.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class DataGridLoader : ViewLoader
    {
        public DataGridLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Widgets.DataGrid dataGrid = Talretec.Controls.Widgets.DataGrid.Create(this.FrameEngine.ControlEngine);
            SetCommand(dataGrid, node);
            SetWidgetAttrs(dataGrid, node);
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.DefaultWidth]);
            double? defaultHeight = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.DefaultHeight]);
            // DefaultWidth and DefaultHeight take nullable values. They are set only when the
            // attribute parsed, so an absent attribute keeps the grid's existing size default.
            if (defaultWidth.HasValue)
                dataGrid.DefaultWidth = defaultWidth;
            if (defaultHeight.HasValue)
                dataGrid.DefaultHeight = defaultHeight;
            return dataGrid;
        }
    }
}
