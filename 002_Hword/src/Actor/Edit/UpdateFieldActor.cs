using Talretec.Controls;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 필드 업데이트 액터
	/// </summary>
	class UpdateFieldActor : HwordActor
	{
		#region - 생성자

		/// <summary>
		/// 필드 업데이트 액터의 생성자
		/// </summary>
		public UpdateFieldActor()
		{
		}

		#endregion
	}
}
