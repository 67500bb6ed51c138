using Talretec.Controls;
using TalretecParameterSetModule;
using HwordAppModule;
using Talretec.Controls.Views;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 형태 선택 하기
	/// </summary>
	class IntersectSelectionActor : HwordActor
	{
	}
}
