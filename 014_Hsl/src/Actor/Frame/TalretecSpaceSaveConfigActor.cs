/*
 * Uploads the space configuration through TalretecSpaceConfigUtil and returns its result.
 */
using Talretec.Controls;
using Talretec.Office.Util;

namespace Hsl.Actor.Frame
{
    // 스페이스 환경 설정 저장 액터
    class TalretecSpaceSaveConfigActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return TalretecSpaceConfigUtil.UploadConfigs(HslApp.ControlEngine);
        }
    }
}
