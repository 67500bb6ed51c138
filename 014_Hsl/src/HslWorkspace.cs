using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using HslAppModule;
using Hsl.Dlg;
using System;
using System.Collections.Generic;

namespace Hsl
{
	/// <summary>
	/// Routes updates and calls to the docked or floating side panels. Each panel is found by a
	/// numeric ID that is mapped to an "IDC_" name. An unmapped ID or a missing panel makes a call
	/// do nothing.
	/// </summary>
	public class HslWorkspace : IHslWorkspaceSite, IDisposable
	{
		private HslFrame FrameUI { get; set; }
		public WorkspaceManager Manager { get; set; }

		public HslWorkspace(HslFrame frame)
		{
			FrameUI = frame;
			Manager = FrameUI.FrameWindow.WorkspaceManager;
		}

		#region IDisposable 멤버
		private bool disposed;

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				// After Dispose, Manager is null, so IsVisible and every lookup through
				// GetWorkspaceItem would throw.
				Manager = null;
				FrameUI = null;
			}

			disposed = true;
		}
		#endregion

		#region IHslWorkspaceSite 멤버
		// [[Add Workspace 단계 6] View Update (Dock, Float)
		public void Update(int id, bool bViewUpdate)
		{
			// [[Add Workspace 단계 2] View Update - HslFrame에 AppUpdate 추가한 후, 되게 될 함수
			// Workspace View를 Update 하기 전에 보이는 상태인지 먼저 체크 하는 것이 중요함 (Float은 Dock 상태처럼 보이지 않기 때문)

			if (!IsVisible(id))
			{
				return;
			}

			var wsItem = GetWorkspaceItem(id);

			if (wsItem != null)
			{
				wsItem.Update(2048);
			}
		}

		// 전체 Update
		public void UpdateAll(bool bViewUpdate)
		{
			// Update는 Visible 등 별도 검사 논리가 필요 없음 (그냥 Call하면 끝까지 자동으로 다 Update 해주기 때문에)
			// has no Visible logic for UpdateAll()
			HslApp.Framework.Update(2048);
		}

		public void UpdateChangeShapeSelection()
		{
			// Update Workspace -> SBU는 Workspace가 Update 되지 않으면 사용할 수 없음
			// Update workspace -> due to safe frame design, SBU can't use without Update workspace
			var selectionWS = this.GetWorkspaceItem(53277);

			// Both the object selection panel (53277) and the animation panel (53258) get update
			// code 0x0001 when the shape selection changes.
			if (selectionWS != null)
			{
				selectionWS.Update(0x0001);
			}
			
			var animationWS = this.GetWorkspaceItem(53258);

			if (animationWS != null)
			{
				animationWS.Update(0x0001);
			}
		}

		public void UpdateAnimationWorkspace()
		{
			var ws = this.GetWorkspaceItem(53258);

			if (ws != null)
			{
				ws.Update(2048);
			}
		}

		public void NotifyTranslateProgressChanged()
		{
			var ws = this.GetWorkspaceItem(53281);

			if (ws != null)
			{
				ws.Update(4096);
			}
		}

		// 보임/숨김 Docking, Float Workspace
		public void Show(int id, bool isShow)
		{
			// [[Add Workspace 단계 5] Show
			var ws = GetWorkspaceItem(id);

			if (ws != null)
			{
				if (isShow)
				{
					ws.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
					// Show가 Visible로 보이게 만들어 주는 역할, Hide 상태라면 Show 상태인 Visible로 변경하는 것
					return;
				}

				ws.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
				// Show는 Visible이지만, MFC에서 Show가 Hidden과 같은 상태이기 때문에 WPF에서도 그대로 적용되게 만든 것
			}
		}

		// 보임 상태 확인 Docking, Float Workspace
		public bool IsVisible(int id)
		{
			// An invalid manager counts as not visible, so Update does nothing until the manager
			// becomes valid.
			if (Manager.IsValid == false)
			{
				return false;
			}

			var ws = GetWorkspaceItem(id);

			if (ws != null)
			{
				// 보이는 상태를 확인하기 위해서는 Visible, Hidden, Hide 상태를 구분해야 함
				// 우리가 일반적으로 가시(Visible)라고 생각히는 상태는 Visible을 의미함
				// 반대로 가시가 아니라고 생각힐 수 있는 Hidden과 Hide는 같은 상태인데 숨겨진 상태를 뜻함
				// IsVisible은 가시성 여부를 확인하는 것이므로, Visible 상태가 아니면 false를 결과값으로 출력

				if (ws.VisibilityStatus != Talretec.Foundation.Interface.AttrType.Visibility.Visible)
				{
					return false;
				}

				return true;
			}

			return false;
		}
		#endregion

		#region IHslWorkspaceSite 멤버 (AnimationWorkspace)
		/// <summary>
		/// Returns an empty list, never null, when the animation panel is missing or is not an
		/// AnimationWS.
		/// </summary>
		public List<KeyValuePair<int, int>> GetSelectIndex()
		{
			var results = new List<KeyValuePair<int, int>>();
			var animationWorkspace = this.GetWorkspaceItem(53258);

			if (animationWorkspace != null)
			{
				var hslAnimationWS = animationWorkspace as AnimationWS;

				if (hslAnimationWS != null)
				{
					return hslAnimationWS.GetSelectIndex();
				}
			}

			return results;
		}

		// MFC rgSelItems
		public bool SetSelectIndex(List<KeyValuePair<int, int>> selectItems)
		{
			var animationWorkspace = this.GetWorkspaceItem(53258);

			if (animationWorkspace != null)
			{
				var hslAnimationWS = animationWorkspace as AnimationWS;

				if (hslAnimationWS != null)
				{
					return hslAnimationWS.SetSelectIndex(selectItems);
				}
			}
			return false;
		}

		public void AddSelectItem(List<int> indexs)
		{
			var wsItem = GetWorkspaceItem(53258);

			if (wsItem != null)
			{
				var timeLineWS = wsItem as AnimationWS;

				if (timeLineWS != null)
				{
					timeLineWS.AddSelectItem(indexs);
				}
			}
		}

		public void AddDirectSelectItem(int index)
		{
			var wsItem = GetWorkspaceItem(53258);

			if (wsItem != null)
			{
				var timeLineWS = wsItem as AnimationWS;

				if (timeLineWS != null)
				{
					timeLineWS.AddDirectSelectItem(index);
				}
			}
		}

		public void OnAnimationProgress(int nPlayedMsec)
		{
			var wsItem = GetWorkspaceItem(53258);

			if (wsItem != null)
			{
				var timeLineWS = wsItem as AnimationWS;

				if (timeLineWS != null)
				{
					timeLineWS.OnAnimationProgress(nPlayedMsec);
				}
			}
		}

		public void OnStartAnimationProgress(int index)
		{
			var wsItem = GetWorkspaceItem(53258);

			if (wsItem != null)
			{
				var timeLineWS = wsItem as AnimationWS;

				if (timeLineWS != null)
				{
					timeLineWS.OnStartAnimationProgress(index);
				}
			}
		}

		public bool OnEndAnimationProgress()
		{
			var wsItem = GetWorkspaceItem(53258);

			if (wsItem != null)
			{
				var timeLineWS = wsItem as AnimationWS;

				if (timeLineWS != null)
				{
					return timeLineWS.OnEndAnimationProgress();
				}
			}

			return false;
		}
		#endregion

		#region ISetfocusTimelineWorkspace
		/// <summary>
		/// The id argument is ignored. Focus always goes to the animation timeline list.
		/// </summary>
		public void SetFocus(int id)
		{
			var wsItem = GetWorkspaceItem(53258);

			if (wsItem != null)
			{
				var timeLineWS = wsItem as AnimationWS;

				if (timeLineWS != null)
				{
					timeLineWS.SetFocusTimelineList();
				}
			}
		}
		#endregion

		#region IHslCommentWS
		public void EditCommentItem()
		{
			var wsItem = GetWorkspaceItem(53283);

			if (wsItem != null)
			{
				var commentWS = wsItem as CommentWS;

				if (commentWS != null)
				{
					// The panel is refreshed before editing starts, so the edit works on current
					// content. ReloadCommentWS does the same steps in the opposite order: reload
					// first, then refresh.
					commentWS.Update(2048);
					commentWS.EditCommentItem();
				}
			}
		}

		public void EditExitCommentItem()
		{
			var wsItem = GetWorkspaceItem(53283);

			if (wsItem != null)
			{
				var commentWS = wsItem as CommentWS;

				if (commentWS != null)
				{
					commentWS.EditExitCommentItem();
				}
			}
		}

		public void ReloadCommentWS()
		{
			var wsItem = GetWorkspaceItem(53283);

			if (wsItem != null)
			{
				var commentWS = wsItem as CommentWS;

				if (commentWS != null)
				{
					commentWS.ReloadCommentWS();
					commentWS.Update(2048);
				}
			}
		}

		public void NotifyFocusCommentWS(KeyValuePair<int, int> index)
		{
			var wsItem = GetWorkspaceItem(53283);

			if (wsItem != null)
			{
				var commentWS = wsItem as CommentWS;

				if (commentWS != null)
				{
					commentWS.NotifyFocusCommentWS(index);
				}
			}
		}

		public void NotifyActiveCommentWS(KeyValuePair<int, int> index)
		{
			var wsItem = GetWorkspaceItem(53283);

			if (wsItem != null)
			{
				var commentWS = wsItem as CommentWS;

				if (commentWS != null)
				{
					commentWS.NotifyActiveCommentWS(index);
				}
			}
		}
		#endregion

		#region private
		/// <summary>
		/// Maps panel IDs to the names the WorkspaceManager knows. An empty string means the ID is
		/// unknown.
		/// </summary>
		private string GetIDString(int id)
		{
			switch (id)
			{
				case 53260:
					return "IDC_Transition";
				case 53258:
					return "IDC_Animation";
				case 53259:
					return "IDC_ThemeLayout";
				case 53277:
					return "IDC_ObjectSelection";
				case 53280:
					return "IDC_UserCatalog";
				case 53281:
					return "IDC_Translate";
				case 53282:
					return "IDC_PlugIn";
				case 53283:
					return "IDC_Comment";
				default:
					return "";
			}
		}

		private WorkspaceItem GetWorkspaceItem(int id)
		{
			string idString = GetIDString(id);

			if (string.IsNullOrEmpty(idString))
			{
				return null;
			}

			return Manager.Find(idString, false) as WorkspaceItem;
		}
		#endregion
	}
}
