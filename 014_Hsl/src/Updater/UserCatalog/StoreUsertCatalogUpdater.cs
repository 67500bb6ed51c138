/*
 * Updater whose constructor only calls base, adding no behaviour.
 */
using HslAppModule;

namespace Hsl.Updater.UserCatalog
{
    class StoreUsertCatalogUpdater : HslUpdater
    {
        public StoreUsertCatalogUpdater() : base()
        {
        }
    }
}
