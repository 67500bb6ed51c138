/*
 * Empty subclass of HslUpdater; all its behaviour comes from the base class.
 */
using Talretec.Controls;

namespace Hsl.Updater.Transition
{
	class TransitionPlayUpdater : HslUpdater
	{
	}
}
