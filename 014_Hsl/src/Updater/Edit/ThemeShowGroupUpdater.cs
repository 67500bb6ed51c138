/*
 * Empty subclass of HslUpdater; all its behaviour comes from the base class.
 */
using Talretec.Controls;
using HslAppModule;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Edit
{
	class ThemeShowGroupUpdater : HslUpdater
	{ 
	}
}
