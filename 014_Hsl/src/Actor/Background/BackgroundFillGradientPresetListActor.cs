using Talretec.Controls;
using Talretec.Controls.Widgets;

using Hsl.Define;
using HslAppModule;

using TalretecParameterSetModule;

namespace Hsl.Actor.Background
{
    // 그라디어언트 프리셋들의 리스트 액터 입니다.
    class BackgroundFillGradientPresetListActor : HslSelectEditableActor
    {
    }
}
