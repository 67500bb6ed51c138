/*
 * Updater with only a base-calling constructor and no behaviour of its own.
 */
using System. Text;

namespace Hsl.Updater.UserCatalog
{
    class SaveUsertCatalogUpdater : HslUpdater
    {
        public SaveUsertCatalogUpdater() : base()
        {
        }
    }
}
