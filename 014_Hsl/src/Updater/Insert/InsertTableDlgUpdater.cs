/*
 * An empty HslUpdater subclass; every member it has is inherited unchanged.
 */
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Updater.Insert
{
    class InsertTableDlgUpdater : HslUpdater
    {
    }
}
