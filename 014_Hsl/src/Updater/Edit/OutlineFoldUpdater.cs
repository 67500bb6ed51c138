/*
 * Empty subclass of HslUpdater; all its behaviour comes from the base class.
 */
using Talretec.Controls;
using HslAppModule;
using System.Windows;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Edit
{
	class OutlineFoldUpdater : HslUpdater
	{
	}
}
