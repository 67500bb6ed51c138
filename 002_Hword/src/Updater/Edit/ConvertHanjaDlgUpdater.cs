using Talretec.Controls.Views;
using Hword.Util;

namespace Hword.Updater.Edit
{
    /// <summary>
    /// 한글->한자 변환 대화상자
    /// </summary>
    internal class ConvertHanjaDlgUpdater : CollapseTalroToUpdater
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
