using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 한글 입력기(Hsl.Define.HslActionType.ACTION_SHOW_HIM_KEYBOARD)에 대한 액터
    /// </summary>
	internal class HIMKeyboardDlgActor : HslActor
	{
	}
}
