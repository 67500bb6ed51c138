/*
 * Creates a GradationSlider for a markup node and applies only its command and the common widget
 * attributes. Unlike several sibling loaders, it sets no help tooltip and does not use the
 * container type or the extra arguments.
 */
#region Imports

using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Frame.UxXml;

#endregion

namespace Talretec.Frame.Loader
{
    internal sealed class GradationSliderLoader : ViewLoader
    {
        #region Constructors

        public GradationSliderLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        #endregion

        #region Functions

        public override Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            GradationSlider gslider = GradationSlider.Create(FrameEngine.ControlEngine);
            SetCommand(gslider, node);
            SetWidgetAttrs(gslider, node);
            return gslider;
        }

        #endregion
    }
}
