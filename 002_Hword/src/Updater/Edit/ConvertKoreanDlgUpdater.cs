using Talretec.Controls.Views;
using Hword.Util;

namespace Hword.Updater.Edit
{
    /// <summary>
    /// 한자->한글 변환 대화 상자
    /// </summary>
    internal class ConvertKoreanDlgUpdater : CollapseTalroToUpdater
    {
        protected override bool OnIsEnabled()
        {
            // ActiveFrame is used without a null check, so this assumes a frame is open.
            HwordAppModule.HwordMarkerProxy oMarker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (oMarker == null)
                return false;

            // 문서 정보 탭에서는 mark 실행이 안되므로 지정해줌
            if (oMarker.IsDocumentPropertySelected())
                return false;

            return true;
        }
    }
}
