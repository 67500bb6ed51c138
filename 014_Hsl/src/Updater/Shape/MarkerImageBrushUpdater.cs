/*
 * Points the marker's image brush updater at the background set under the shape's extended fill
 * format, taken from the current frame's shape parameter set. The texture list and clipboard
 * picture updaters add nothing to their bases.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    class MarkerImageBrushUpdater : ImageBrushUpdater
    {
        /// <summary>
        /// 获取参数集
        /// </summary>
        /// <returns>参数集</returns>
        protected override TalretecParameterSet GetParameterSet()
        {
            // Returns null when there is no frame, UI helper or shape set, or when the extended
            // fill format item is missing. Each exit disposes the sets obtained so far.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }

            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.PT_Shape, -1, -1);
            if (parameterSet == null)
            {
                return null;
            }
            //参数集最顶层参数集不包含填充
            if (!parameterSet.ItemExist((int)AttrID.Shape_EX_FillFormat))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            TalretecParameterSet shapeEXFillSet = parameterSet.GetItemSet((int)AttrID.Shape_EX_FillFormat);
            if (shapeEXFillSet == null)
            {
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!shapeEXFillSet.ItemExist((int)AttrID.EX_FillFormat_Background))
            {
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            // The background set is returned as GetItemSet gives it, without a null check. It is
            // not disposed here, so the caller takes ownership of it, while both parent sets are
            // disposed before returning.
            TalretecParameterSet backgroundSet = shapeEXFillSet.GetItemSet((int)AttrID.EX_FillFormat_Background);

            shapeEXFillSet.Dispose();
            shapeEXFillSet = null;
            parameterSet.Dispose();
            parameterSet = null;

            return backgroundSet;
        }
    }


    /// <summary>
    /// 图片纹理列表下拉框更新器
    /// </summary>
    class MarkerFillTextureListUpdater : FillTextureListUpdater
    {
    }


    class MarkerInsertPictureClipboardUpdater : InsertPictureClipboardUpdater
    {
    }
}
