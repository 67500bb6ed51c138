/*
 * Builds a ColorPicker view from a markup node. The widget is created through the control engine,
 * then receives its command, the common widget attributes and the help tooltip for the container
 * type, in that order, and is returned.
 */
#region Imports

using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Frame.UxXml;

#endregion

namespace Talretec.Frame.Loader
{
    internal sealed class ColorPickerLoader : ViewLoader
    {
        #region Constructors

        public ColorPickerLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        #endregion

        #region Functions

        public override Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            ColorPicker clrTmpl = ColorPicker.Create(FrameEngine.ControlEngine);
            SetCommand(clrTmpl, node);
            SetWidgetAttrs(clrTmpl, node);
            SetHelpToolTip(clrTmpl, containerType);
            return clrTmpl;
        }

        #endregion
    }
}
