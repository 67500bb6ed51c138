/*
 * Builds an HslAnimationTimelineList from an XML node of that exact name. It applies the common
 * widget attributes and binds the command named in the node's Command attribute; any other node,
 * or null, returns null.
 */
using Talretec.Frame.Loader;
using Talretec.Frame;
using System.Xml;
using Talretec.Controls.Views;
using Talretec.Controls;
using Hsl.Controls.Widget;
using Talretec.Frame.UxXml;
using Talretec.Controls.Widgets;


namespace Hsl.Loader
{
    public class HslAnimationTimelineListLoader : ViewLoader
    {
        public HslAnimationTimelineListLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || node.Name != "HslAnimationTimelineList")
            {
                return null;
            }
            HslAnimationTimelineList widget = new HslAnimationTimelineList(this.FrameEngine.ControlEngine);
            SetWidgetAttrs(widget, node);
            // The command is looked up by name through the frame's command manager and assigned
            // without a check.
            Command command = this.FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));
            widget.CommandRef = command;
            return widget;
        }
    }
}
