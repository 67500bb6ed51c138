/*
 * Starts the theme download through InternalAddin with the "IDS_DownloadThemes" key and reports
 * success only when that call returns true.
 */
using Talretec.Controls;

using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Talretec.Util;

namespace Hword.Actor.Format
{
    /// <summary>
    /// 联网下载主题actor
    /// </summary>
    internal class DownloadThemesActor : HwordFrameActor
    {

        #region 功能处理
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {


            if (!(InternalAddin.TalretecDownloadInternalAddin("IDS_DownloadThemes")))
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
