/*
 * Updater whose only member is a constructor that calls base.
 */
namespace Hsl.Updater.UserCatalog
{
    class RemoveUsertCatalogItemUpdater : HslUpdater
    {
        public RemoveUsertCatalogItemUpdater() : base()
        {
        }
    }
}
