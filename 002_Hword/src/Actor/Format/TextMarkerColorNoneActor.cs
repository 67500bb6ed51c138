using Talretec.Controls;
using Talretec.Controls.Widgets;



namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中突出显示文字无颜色ListButton对应Actor
    /// </summary>
    internal class TextMarkerColorNoneActor : TextHighLightActor
    {
    }
}
