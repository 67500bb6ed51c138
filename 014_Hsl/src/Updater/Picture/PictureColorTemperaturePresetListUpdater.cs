/*
 * Sets the list length to 7, which is also the cached thumbnail count the base OnUpdate needs
 * before it reuses its cache.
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
    class PictureColorTemperaturePresetListUpdater : PictureEffectPresetListUpdater
    {
        protected override int OnGetItemCount(string id)
        {
            return 7;
        }
    }
}
