using Talretec.Controls.Widgets;


namespace Hword.Actor.View
{
    /// <summary>
    /// 页面视图中显示页边框对应的Actor
    /// </summary>
    internal class PreviewMarginBorderActor : HwordActor
    {
    }
}
