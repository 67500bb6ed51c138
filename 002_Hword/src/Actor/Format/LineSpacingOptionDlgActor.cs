using Talretec.Controls;
using Talretec.Controls.Widgets;

using TalretecParameterSetModule;


using Hword.Dlg;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 行距选项对话框对应Actor
    /// </summary>
    internal class LineSpacingOptionDlgActor : ParaDlgActor
    {
    }
}
