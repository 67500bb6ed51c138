/*
 * Adds no members; its behavior is what HslUpdater provides as inherited.
 */
namespace Hsl.Updater.Ink;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl;
using Hsl.Layout;
using HslAppModule;

class InkSetOriginSizeUpdater : HslUpdater
{
}
