/*
 * Number-editable updater with no members of its own; all its behaviour comes from
 * HslNumberEditableUpdater.
 */
using System.Windows;

using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Foundation.Interface;

using HslAppModule;

namespace Hsl.Updater.Shape
{
    class ObjectRotationUpdater : HslNumberEditableUpdater
	{
	}
}
