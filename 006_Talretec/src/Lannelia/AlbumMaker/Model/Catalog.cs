/*
 * Keeps a dictionary of Image records keyed by string id.
 */
namespace Lannelia.AlbumMaker.Model
{
    using System.Collections.Generic;

    public sealed class Catalog
    {
        public Dictionary<string, Image> Images = new Dictionary<string, Image>();
    }
}
