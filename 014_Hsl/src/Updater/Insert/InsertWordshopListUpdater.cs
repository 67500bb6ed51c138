/*
 * Keeps everything from TextStyleListUpdater except OnGetSelectedIndex, which returns -1 for any
 * id.
 */
using Talretec.Controls.Widgets;

using TalretecOfficeModule;
using HslAppModule;

using Hsl.Updater.Shape;

namespace Hsl.Updater.Insert
{
    class InsertWordshopListUpdater : TextStyleListUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }
}
