/*
 * Sets the preset thumbnail list to 16 items. OnUpdate in PictureEffectPresetListUpdater reuses
 * its cached thumbnails only when exactly that many are stored.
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
    /// <summary>
    /// 画面効果プリセットリスト更新プロセス
    /// </summary>
    class PictureArtEffectPresetListUpdater : PictureEffectPresetListUpdater
    {
        protected override int OnGetItemCount(string id)
        {
            return 16;
        }
    }
}
