/*
 * Sets the list length to 25, the number of cached thumbnails the base OnUpdate requires before it
 * reuses them.
 */
using Talretec.Foundation.Interface;
using Talretec.Foundation;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls;
using Talretec.Util;

using TalretecOfficeModule;
using HslAppModule;

namespace Hsl.Updater.Picture
{
    class PictureLuminancePresetListUpdater : PictureEffectPresetListUpdater
    {
        protected override int OnGetItemCount(string id)
        {
            return 25;
        }
    }
}
