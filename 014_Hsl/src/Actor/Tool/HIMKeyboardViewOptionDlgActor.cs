using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 삽입 기능의 글자판보기(Hsl.Define.HslActionType.ACTION_SHOW_HIM_KEYBOARD_VIEW_OPTION)에 대한 액터
    /// </summary>
	internal class HIMKeyboardViewOptionDlgActor : HslActor
	{
	}
}
