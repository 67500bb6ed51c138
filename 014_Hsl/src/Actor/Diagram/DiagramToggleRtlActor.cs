namespace Hsl.Actor.Diagram
{
    // 오른쪽에서 왼쪽으로 표시 액터
    class DiagramToggleRtlActor : HslActor
    {
    }
}
