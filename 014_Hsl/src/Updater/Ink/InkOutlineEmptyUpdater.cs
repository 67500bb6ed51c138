/*
 * Adds no members and relies on HslCheckableUpdater's inherited behavior.
 */
namespace Hsl.Updater.Ink;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using HslAppModule;

class InkOutlineEmptyUpdater : HslCheckableUpdater
{
}
