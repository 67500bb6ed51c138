/*
 * Checks HslTextBulletManager's mapping from a bullet character to three things: a gallery
 * thumbnail index, a symbol-font code, and the document's font id for symbol bullets. A character
 * outside the presets gets -1 for the thumbnail, and its code comes back unchanged.
 */
using HslAppModule;
using Xunit;

namespace HslControls.Tests
{
    public class TextBulletManagerTests
    {
        [Fact]
        public void PresetBulletsMapToTheirGalleryThumbnailAndSymbolCodes()
        {
            var manager = new HslTextBulletManager();
            Assert.Equal(1, manager.GetBulletThumbnailImageIndex(16, "\u2022"));
            Assert.Equal(3, manager.GetBulletThumbnailImageIndex(16, "\u00A7"));
            // A Wingdings symbol stored in its private-use form is the same preset.
            Assert.Equal(3, manager.GetBulletThumbnailImageIndex(16, "\uF0A7"));
            Assert.Equal(-1, manager.GetBulletThumbnailImageIndex(16, "*"));
            Assert.Equal(-1, manager.GetBulletThumbnailImageIndex(16, ""));

            // The section sign maps to its private-use form 0xF000 + 0xA7, while the bullet
            // character keeps its own code.
            Assert.Equal(0xF0A7, manager.GetSlideWingdingsBulletCodeToUnicode("\u00A7"));
            Assert.Equal(0x2022, manager.GetSlideWingdingsBulletCodeToUnicode("\u2022"));
            Assert.Equal('*', manager.GetSlideWingdingsBulletCodeToUnicode("*"));
        }

        [Fact]
        public void SymbolBulletsTakeTheDocumentsWingdingsFont()
        {
            var manager = new HslTextBulletManager();
            var marker = new HslMarker();
            int wingdings = manager.GetBulletLanguageFontID(marker, "\u00A7");
            Assert.True(wingdings >= 0);
            Assert.Equal(wingdings, manager.GetBulletLanguageFontID(marker, "\uF0FC"));
            // A plain bullet needs no symbol font, and without a marker no font id is found.
            Assert.Equal(-1, manager.GetBulletLanguageFontID(marker, "\u2022"));
            Assert.Equal(-1, manager.GetBulletLanguageFontID(null, "\u00A7"));
        }
    }
}
