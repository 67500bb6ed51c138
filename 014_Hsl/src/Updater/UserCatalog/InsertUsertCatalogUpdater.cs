/*
 * Updater whose only member is a constructor that calls base.
 */
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Updater.UserCatalog
{
    class InsertUsertCatalogUpdater : HslUpdater
    {
        public InsertUsertCatalogUpdater() : base()
        {
        }
    }
}
