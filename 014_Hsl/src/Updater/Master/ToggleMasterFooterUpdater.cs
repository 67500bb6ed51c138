/*
 * Reuses HslCheckableUpdater but returns true from IsDisableUpdate, its only override.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Master
{
	class ToggleMasterFooterUpdater : HslCheckableUpdater
	{
		protected override bool IsDisableUpdate()
		{
			return true;
		}
	}
}
