/*
 * Creates an UndoRedo widget for a layout XML node, binds the command named on the node, then
 * applies the common widget attributes through SetWidgetAttrs.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class UndoRedoLoader : ViewLoader
    {
        public UndoRedoLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            UndoRedo widget = UndoRedo.Create(FrameEngine.ControlEngine);

            SetCommand(widget, node);

            SetWidgetAttrs(widget, node);

            return widget;
        }
    }
}
