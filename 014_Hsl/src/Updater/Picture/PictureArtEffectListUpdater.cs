/*
 * Reports as the selected index whatever the current frame's HslUIHelper returns from
 * GetPictrueArtEffectIndex. It returns -1 when there is no frame or the helper is not an
 * HslUIHelper.
 */
using Talretec.Foundation.Interface;
using Talretec.Foundation;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls;
using Talretec.Util;

using HslAppModule;


namespace Hsl.Updater.Picture
{
    class PictureArtEffectListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;

            HslUIHelper uiHelper = frame.GetUIHelper() as HslUIHelper;
            if (uiHelper == null)
                return -1;

            return uiHelper.GetPictrueArtEffectIndex();
        }
    }
}
