/*
 * Updater with only a base-calling constructor, inheriting all behaviour from HslUpdater.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.UserCatalog
{
    class LoadUsertCatalogUpdater : HslUpdater
    {
        public LoadUsertCatalogUpdater() : base()
        {
        }
    }
}
