/*
 * Shows or hides its control by the "TalroTo" framework option. IsVisible answers false while that
 * option is set. OnVisible uses that answer to hide the control together with a separator it finds
 * through the parent, or to show the control otherwise.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Insert
{
    /// <summary>
    /// 그림에서 문자 가져오기 대화상자 컨트롤 제어 프로세스
    /// </summary>
    class ImportCharactersFromPictureDlgUpdater : HslUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Hidden whenever the TalroTo option is set.
        /// </summary>
        public bool IsVisible(Widget widget)
        {
            if (HslApp.Framework.IsOption("TalroTo"))
                return false;

            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            if (!IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Hide;
                // A lookup that yields nothing, or something that is not a Widget, leaves w null,
                // so only the control itself is hidden.
                Widget w = widget.Parent.Find("IDC_SeperatorImportCharactersFromPictureDlg", true) as Widget;	// 구분자
                if (null != w)
                    w.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
        }
    }
}
