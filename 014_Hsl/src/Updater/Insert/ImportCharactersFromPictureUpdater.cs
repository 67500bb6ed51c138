/*
 * Controls a command's visibility and enabling. It is hidden along with its separator sibling
 * while the "TalroTo" option is set. It is enabled only when the base check passes, a current
 * frame exists and HslEnableUtilHelper.IsOnePictureSelected returns true for that frame's proxy.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Foundation;

using TalretecOfficeModule;
using HslAppModule;

namespace Hsl.Updater.Insert
{
    /// <summary>
    /// 그림에서 문자 가져오기 대화상자 컨트롤 제어 프로세스
    /// </summary>
    class ImportCharactersFromPictureUpdater : HslUpdater, IOptionalVisibility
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
                // A missing or non-Widget result leaves w null, and then only this control is
                // hidden.
                Widget w = widget.Parent.Find("IDC_SeperatorImportCharactersFromPictureDlg", true) as Widget;	// 구분자
                if (null != w)
                    w.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
        }

        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            // With no current frame there is no selection to test, so the command reports
            // disabled.
            if (frame == null)
                return false;

            return HslEnableUtilHelper.IsOnePictureSelected(frame.FrameProxy);
        }
    }
}
