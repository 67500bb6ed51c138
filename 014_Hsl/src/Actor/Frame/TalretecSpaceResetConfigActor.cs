/*
 * Restores the space configuration through TalretecSpaceConfigUtil and returns its result.
 */
using Talretec.Controls;
using Talretec.Office.Util;

namespace Hsl.Actor.Frame
{
    // 스페이스 환경 설정 복원 액터
    class TalretecSpaceResetConfigActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return TalretecSpaceConfigUtil.ResetConfigs(HslApp.ControlEngine);
        }
    }
}
