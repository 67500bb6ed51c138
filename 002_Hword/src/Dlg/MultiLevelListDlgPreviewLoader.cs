/*
 * Layout loader that builds a MultiLevelListDlgPreview only for a node named exactly
 * "MultiLevelListDlgPreview". It returns null for a null or differently named node. The new widget
 * then receives the node's generic widget attributes.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame.Loader;

namespace Hword.Dlg
{
    public class MultiLevelListDlgPreviewLoader : ViewLoader
    {
        #region Public Function
        public MultiLevelListDlgPreviewLoader(Talretec.Frame.FrameEngine frameEngine)
            : base(frameEngine) { }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
        {
            if (null == node || "MultiLevelListDlgPreview" != node.Name)
            {
                return null;
            }

            var preview = new MultiLevelListDlgPreview(FrameEngine.ControlEngine);
            SetWidgetAttrs(preview, node);

            return preview;
        }
        #endregion
    }
}
