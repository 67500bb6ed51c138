/*
 * Inherits everything from HslUpdater; no member is overridden or added here.
 */
using Talretec.Controls;

namespace Hsl.Updater.Picture
{
    class EditAlbumMakerPicHanPhotoUpdater : HslUpdater
    {
    }
}
