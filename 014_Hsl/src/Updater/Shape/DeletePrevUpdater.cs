/*
 * Declares DeletePrevUpdater with no members of its own, so it behaves exactly as HslUpdater does.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Talretec.Controls;

namespace Hsl.Updater.Shape
{
    class DeletePrevUpdater : HslUpdater
    {
    }
}
