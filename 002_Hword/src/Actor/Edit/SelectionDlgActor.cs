using Talretec.Controls.Widgets;
using Hword.Dlg;
using Talretec.Controls.Views;
using Talretec.Controls;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 개체 선택 대화상자는 작업창 표시와 관련된 액터이다.
	/// </summary>
	class SelectionDlgActor : HwordWorkspaceToggleActor
	{
		#region - 생성자

		/// <summary>
		/// 개체 선택 워크스페이스 생성자
		/// </summary>
		public SelectionDlgActor()
		{
			// The base toggle actor shows or hides the panel with this id.
			WorkspaceId = "IDC_ObjectSelection";
		}

		#endregion
	}
}
