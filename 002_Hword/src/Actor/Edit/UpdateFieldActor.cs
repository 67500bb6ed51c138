using Talretec.Controls;
using Hword.Marker;
using HwordAppModule;
using TalretecParameterSetModule;
using Hwp.Document;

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
