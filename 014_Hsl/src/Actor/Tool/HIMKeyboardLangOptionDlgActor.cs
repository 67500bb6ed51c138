using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hsl.Define;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 삽입 기능의 글자판 언어 설정(Hsl.Define.HslActionType.ACTION_SHOW_HIM_KEYBOARD_LANG_OPTION)에 대한 액터
    /// </summary>
	internal class HIMKeyboardLangOptionDlgActor : HslActor
	{
	}
}
