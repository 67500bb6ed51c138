/*
 * Updater that adds nothing to HslUpdater beyond a constructor calling base.
 */
using HslAppModule;

namespace Hsl.Updater.UserCatalog
{
    class InitUsertCatalogUpdater : HslUpdater
    {
        public InitUsertCatalogUpdater() : base()
        {
        }
    }
}
