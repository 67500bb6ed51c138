using Hword.Dlg;
using TalretecBaseModule;
using Talretec.Controls;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 스타일 대화상자 액터
	/// </summary>
	class StyleDlgActor : HwordDlgActor
	{
	}
}
