/*
 * Updater that inherits everything from HslUpdater through a base-calling constructor.
 */
namespace Hsl.Updater.UserCatalog
{
    class RenameUsertCatalogItemUpdater : HslUpdater
    {
        public RenameUsertCatalogItemUpdater() : base()
        {
        }
    }
}
