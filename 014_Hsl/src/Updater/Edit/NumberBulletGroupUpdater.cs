/*
 * Empty subclass of HslUpdater; all its behaviour comes from the base class.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;

namespace Hsl.Updater.Edit
{
	class NumberBulletGroupUpdater : HslUpdater
	{
	}
}
