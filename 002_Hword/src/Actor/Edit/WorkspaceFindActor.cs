using Talretec.Controls.Views;
using Talretec.Controls;
using Hword.Dlg;
using TalretecParameterSetModule;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 찾기 및 찾아 바꾸기 워크스페이스
	/// </summary>
	class WorkspaceFindActor : HwordWorkspaceViewActor
	{
		#region - 생성자

		/// <summary>
		/// 찾기 워크스페이스의 생성자
		/// </summary>
		public WorkspaceFindActor()
		{
			// The base view actor uses this id to locate the find workspace.
			WorkspaceId = "IDC_WORKSPACE_Find";
		}

		#endregion
	}
}
