/*
 * Declares six updater classes with no members of their own. Five inherit everything from
 * HslUpdater, and RelativeOriginalSizeUpdater inherits from HslCheckableUpdater.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    class PictureSetOriginSizeUpdater : HslUpdater
    {
    }

    class ObjectSetHalfSizeUpdater : HslUpdater
    {
    }

    class ObjectSetTwoThirdSizeUpdater : HslUpdater
    {
    }

    class ObjectSetOneHalfSizeUpdater : HslUpdater
    {
    }
    class ObjectSetDoubleSizeUpdater : HslUpdater
    {
    }

    class RelativeOriginalSizeUpdater : HslCheckableUpdater
    {
    }
}
