/*
 * Declares an updater that adds nothing to HslUpdater, so all behaviour comes from the base.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HslAppModule;
using System.Windows;

namespace Hsl.Updater.Chart
{
    class ChangeChartRowColUpdater : HslUpdater
    {
    }
}
