using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 서식 기능의 메모 편집(Hsl.Define.HslActionType.ACTION_MODIFY_MEMO_PROPERTY)에 대한 액터
    /// </summary>
	internal class EditMemoActor : HslActor
	{
	}
}
