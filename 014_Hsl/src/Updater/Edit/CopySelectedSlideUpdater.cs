/*
 * Empty subclass of HslUpdater with an empty public constructor; all behaviour is inherited.
 */
using HslAppModule;
using Talretec.Controls;

namespace Hsl.Updater.Edit
{
	class CopySelectedSlideUpdater : HslUpdater
	{
		public CopySelectedSlideUpdater() {}
	}
}
