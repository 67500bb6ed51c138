/*
 * Empty subclass of HslUpdater; all its behaviour comes from the base class.
 */
using Talretec.Controls;
using HslAppModule;

namespace Hsl.Updater.Edit
{
	class OriginSlideUpdater : HslUpdater
	{
	}
}
