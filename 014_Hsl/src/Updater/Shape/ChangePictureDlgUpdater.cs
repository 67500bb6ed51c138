/*
 * Declares an updater that adds no members, so all of its behavior comes from HslUpdater.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    class ChangePictureDlgUpdater : HslUpdater
    {
    }
}
