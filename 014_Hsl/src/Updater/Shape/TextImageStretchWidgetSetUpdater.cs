/*
 * Declares updaters that add nothing to their bases, together with four gradient preset list
 * updaters. Those four return -1 from OnGetSelectedIndex for every id, so their lists never report
 * a selected item.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    class TextImageStretchWidgetSetUpdater : HslUpdater
    {

    }

    class AttributePropertyWorkspaceUpdater : HslUpdater
    {
    }


    class GradientPresetListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// The id is ignored, including null.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }

    class OutlineGradientPresetListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }

    class TextGradientPresetListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {

            return -1;
        }
    }

    class TextOutlineGradientPresetListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }

    class ShapeAlignWidthUpdater : HslUpdater
    {
    }

    class ShapeAlignHeightUpdater : HslUpdater
    {
    }

    class ShapeAlignSizeUpdater : HslUpdater
    {
    }
}
