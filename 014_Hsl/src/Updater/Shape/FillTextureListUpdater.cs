/*
 * Shows no selection in the texture list, since OnGetSelectedIndex always returns -1, and declares
 * a texture options button updater with no overrides.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    // 插入文理按钮
    class FillTextureListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            int labelId = -1;
            return labelId;
        }
    }

    // 文理选项按钮
    class FillTextureOptionDlgUpdater : HslUpdater
    {
    }
}
