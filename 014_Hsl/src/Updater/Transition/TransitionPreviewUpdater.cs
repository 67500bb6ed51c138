/*
 * Empty subclass of HslCheckableUpdater; its checked and enabled logic is inherited.
 */
using Talretec.Controls;

namespace Hsl.Updater.Transition
{
	class TransitionPreviewUpdater : HslCheckableUpdater
	{
	}
}
