using Hword.Dlg;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 찾아 바꾸기 대화상자의 대화상가 액터 클래스입니다.
	/// Dialog command name = IDD_FindReplace
	/// </summary>
	class FindReplaceDlgActor : FindDlgActor
	{
		#region 생성자
		/// <summary>
		/// 찾아 바꾸기 대화상자 액터의 생성자입니다.
		/// </summary>
		public FindReplaceDlgActor()
		{
		}
		#endregion 생성자
	}
}
