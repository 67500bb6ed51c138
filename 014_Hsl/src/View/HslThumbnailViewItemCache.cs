using System;
using Hsl.Controls.ViewModel;

namespace Hsl.View
{
    /// <summary>
    /// One entry of a thumbnail list's recent-item cache: a page GUID and the item made for it,
    /// so a rebuilt list reuses the item (and its rendered image) instead of making a new one.
    /// The list owns the item; disposing the entry only lets go of it.
    /// </summary>
    public sealed class HslThumbnailViewItemCache : IDisposable
    {
        /// <summary>
        /// Entries a list keeps before dropping the oldest (enough for a whole presentation's
        /// slides to survive a list reset).
        /// </summary>
        public const int MaxCacheItemCount = 256;

        public HslThumbnailViewItemCache(string pageGuid, HslThumbnailItemBase item)
        {
            PageGUID = pageGuid;
            Item = item;
        }

        public string PageGUID { get; private set; }

        public HslThumbnailItemBase Item { get; private set; }

        public void Dispose()
        {
            PageGUID = null;
            Item = null;
        }
    }
}
