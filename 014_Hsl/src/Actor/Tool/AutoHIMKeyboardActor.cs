using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 입력 보조 기능의 넣기/빼기 기능에 대한 액터
    /// </summary>
	internal class AutoHIMKeyboardActor : HslActor
	{
	}
}
