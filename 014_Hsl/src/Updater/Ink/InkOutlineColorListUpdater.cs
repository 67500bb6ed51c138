/*
 * Ties the base color-picker updater to ParameterType.InkColor through its constructor and adds
 * nothing else.
 */
namespace Hsl.Updater.Ink;

using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HslAppModule;

class InkOutlineColorListUpdater : HslColorPickerUpdater
{
    public InkOutlineColorListUpdater() : base(ParameterType.InkColor)
    {
    }
}
