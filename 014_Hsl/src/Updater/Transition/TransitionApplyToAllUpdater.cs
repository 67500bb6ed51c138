/*
 * Empty subclass that inherits all of its behavior from HslUpdater.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
namespace Hsl.Updater.Transition
{
	internal class TransitionApplyToAllUpdater : HslUpdater
	{
	}
}
