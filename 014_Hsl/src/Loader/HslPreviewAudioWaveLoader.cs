/*
 * Maps an HslPreviewAudioWave XML node to the aliased LanneliaPreviewAudioWave widget. It sets the
 * generic attributes and, only when HasBorder converts to a value, the border visibility; a null
 * or differently named node returns null.
 */
using Talretec.Frame.Loader;
using Talretec.Frame;
using System.Xml;
using Talretec.Controls.Views;
using Talretec.Controls;
using Hsl.Controls.Widget;
using Talretec.Frame.UxXml;
using Talretec.Controls.Widgets;
using HslPreviewAudioWave = Lannelia.Controls.Widget.LanneliaPreviewAudioWave;


namespace Hsl.Loader
{
    public class HslPreviewAudioWaveLoader : ViewLoader
    {
        public HslPreviewAudioWaveLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || node.Name != "HslPreviewAudioWave")
            {
                return null;
            }
            HslPreviewAudioWave widget = new HslPreviewAudioWave(this.FrameEngine.ControlEngine);
            bool? hasBorder = ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);

            SetWidgetAttrs((Widget)widget, node);
            // The OwnerDrawWidget cast inside this block needs the widget type to derive from
            // OwnerDrawWidget; otherwise it throws InvalidCastException.
            if (hasBorder != null)
            {
                ((OwnerDrawWidget)widget).BorderVisibility = hasBorder.Value;
            }

            return widget;
        }
    }
}
