/*
 * Declares SetShapeStyleDefaultLineUpdater with no members, so HslUpdater supplies all of its
 * behavior.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    class SetShapeStyleDefaultLineUpdater : HslUpdater
    {
    }
}
