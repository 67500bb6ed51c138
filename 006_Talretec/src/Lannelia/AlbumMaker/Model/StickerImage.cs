/*
 * Identifies a sticker picture by an id and a path that drawing resolves against the album image
 * directory.
 */
namespace Lannelia.AlbumMaker.Model
{
    public sealed class StickerImage
    {
        public StickerImage(string id, string sourcePath)
        {
            this.Id = id;
            this.SourcePath = sourcePath;
        }

        public string Id { get; private set; }

        public string SourcePath { get; private set; }
    }
}
