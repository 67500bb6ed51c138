/*
 * Layout loader that creates a TwoLinesInOneDlgPreview only for a node named exactly
 * "TwoLinesInOneDlgPreview", returning null for a null or differently named node. After the
 * generic widget attributes are applied, the optional HasBorder attribute sets BorderVisibility.
 * When that attribute is absent or yields no value, the widget keeps its default border setting.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame.Loader;

namespace Hword.Dlg
{
    public class TwoLinesInOneDlgPreviewLoader : ViewLoader
    {
        #region Public Function
        public TwoLinesInOneDlgPreviewLoader(Talretec.Frame.FrameEngine frameEngine)
            : base(frameEngine) { }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
        {
            if (null == node || "TwoLinesInOneDlgPreview" != node.Name)
            {
                return null;
            }

            var preview = new TwoLinesInOneDlgPreview(FrameEngine.ControlEngine);
            SetWidgetAttrs(preview, node);
            bool? show = Talretec.Frame.Loader.Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.HasBorder]);
            if (show.HasValue)
            {
                preview.BorderVisibility = show.Value;
            }
            return preview;
        }
        #endregion
    }
}
