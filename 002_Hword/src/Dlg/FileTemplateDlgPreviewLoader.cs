/*
 * Creates a FileTemplateDlgPreview for an XML layout node named "FileTemplateDlgPreview" and
 * applies the node's widget attributes. It returns null for any other node or for null.
 */
using Talretec.Controls;
using System.Xml;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Loader;

namespace Hword.Dlg
{
    public class FileTemplateDlgPreviewLoader : ViewLoader
    {
        public FileTemplateDlgPreviewLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.NONE, params object[] args)
        {
            if (node == null || "FileTemplateDlgPreview" != node.Name)
                return null;

            FileTemplateDlgPreview view = new FileTemplateDlgPreview(FrameEngine.ControlEngine);
            SetWidgetAttrs(view, node);
            return view;
        }
    }
}
