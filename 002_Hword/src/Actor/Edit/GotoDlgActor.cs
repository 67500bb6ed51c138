using System.Runtime.Remoting;
using Talretec.Controls;
using Hword.Dlg;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 이동 대화상자의 UI 명령을 처리하는 대화상자 엑터이다. 
	/// name="GotoDlgActor"
	/// </summary>
	class GotoDlgActor : HwordDlgActor
	{
		/// <summary>
		/// 표시 방법 첨자 열거형
		/// </summary>
		private enum GotoOption
		{
			/// <summary>
			/// 기본
			/// </summary>
			Default,

			/// <summary>
			/// 값 증가 
			/// </summary>
			Increase,

			/// <summary>
			/// 값 감소
			/// </summary>
			Decrease,
		}

		/// <summary>
		/// Modeless Dialog에 등록된 Dialog 오브젝트를 사용하도록 OnInit(...)을 재정의합니다.
		/// </summary>
		/// <param name="command">명령 정보</param>
		/// <returns>초기화 성공 여부</returns>
		protected override bool OnInit(HwordCommand command)
		{
			// Modeless Dialog에 이미 로드된 Dialog인지 확인
			Talretec.Controls.Views.Dialog dlg = HwordApp.ControlEngine.DlgManager.GetModeless(command.DlgName);

			// 이미 만들어진 대화상자는 다시 안 만듦
			if (dlg != null)
			{
				// Modeless Dialog에 있는 Dialog를 표시
				dlg.Show();

				// Returning false shows the existing dialog without creating a new one.
				return false;
			}

            // 아직 만들어지지 않았으면 여기서 시작

			// 원래의 OnInit 호출
			if (base.OnInit(command) == false)
			{
				return false;
			}

			// Initial modeless
			this.IsModeless = true;

			Hword.Dlg.GotoDlg gotoDlg = (Hword.Dlg.GotoDlg)this.Dlg;
			gotoDlg.EventHandlerOwner = this;

			// Handlers are attached only when the dialog is first created, so each button fires
			// once.
			gotoDlg.onPrev += new System.Windows.RoutedEventHandler(GotoDlg_OnPrev);
			gotoDlg.onNext += new System.Windows.RoutedEventHandler(GotoDlg_OnNext);
			gotoDlg.onGoto += new System.Windows.RoutedEventHandler(GotoDlg_OnGoto);

            gotoDlg.BookmarkNames = GetBookmarkNames(true, true);

            return true;
		}

		/// <summary>
		/// 지금까지 기록된 커서 위치 중 이전 기록 위치로 이동한다.
		/// </summary>
		/// <param name="sender">노드가 눌린 대화상자의 컨트롤</param>
		/// <param name="e">이벤트 정보</param>
		private void GotoDlg_OnPrev(object sender, System.Windows.RoutedEventArgs e)
		{
			Hword.Dlg.GotoDlg dlg = sender as Hword.Dlg.GotoDlg;
			if (dlg != null)
			{
				var frame = HwordFrameManager.Instance.ActiveFrame;
				// A step of 1 backward from the current item of the selected kind.
				frame.Marker.GotoWhatNumber(dlg.SelectedIndexOfList, 
					1, 
					(int)GotoOption.Decrease);
			}
		}

		/// <summary>
		/// 지금까지 기록된 커서 위치 중 다음 기록 위치로 이동한다.
		/// </summary>
		/// <param name="sender">노드가 눌린 대화상자의 컨트롤</param>
		/// <param name="e">이벤트 정보</param>
		private void GotoDlg_OnNext(object sender, System.Windows.RoutedEventArgs e)
		{
			Hword.Dlg.GotoDlg dlg = sender as Hword.Dlg.GotoDlg;
			if (dlg != null)
			{
				var frame = HwordFrameManager.Instance.ActiveFrame;
				frame.Marker.GotoWhatNumber(dlg.SelectedIndexOfList,
					1,
					(int)GotoOption.Increase);
			}
		}

		/// <summary>
		/// 이동하기 버튼을 누르면, 이동 대화 상자에서 선태된 항목에 따라
		/// 파라미터를 넘겨주어 이동하기 작업을 Engine에 지시한다.
		/// </summary>
		/// <param name="sender">눌린 버튼</param>
		/// <param name="e">이벤트 인자</param>
		private void GotoDlg_OnGoto(object sender, System.Windows.RoutedEventArgs e)
		{
			Hword.Dlg.GotoDlg dlg = sender as Hword.Dlg.GotoDlg;
			if (dlg != null)
			{
				var frame = HwordFrameManager.Instance.ActiveFrame;
				var index = dlg.SelectedIndexOfList;
				// 이동할 지...
				if (index == 3)
				{
					frame.Marker.GotoBookmark(dlg.SelectedBookmarkName);
				}
				else
				{
					GotoOption option;
					var text = dlg.InputedText;
					int iText = 0;
					// Text that will not parse leaves iText at 0 and falls to the sign checks
					// below.
					try
					{
						iText = int.Parse(text);
					}
					catch (System.Exception)
					{
					}

					// A leading sign means a relative move: "-3" moves back 3 and a bare "-" moves
					// back 1.
					if (iText < 0 && text.StartsWith("-"))
					{
						iText = iText * -1;
						option = GotoOption.Decrease;
					}
					else if (iText == 0 && text.StartsWith("-"))
					{
						iText = 1;
						option = GotoOption.Decrease;
					}
					else if (iText > 0 && text.StartsWith("+"))
					{
						option = GotoOption.Increase;
					}
					else if (iText == 0 && text.StartsWith("+"))
					{
						iText = 1;
						option = GotoOption.Increase;
					}
					else
					{
						// Unsigned text is an absolute target; unparsable text sends 0.
						option = GotoOption.Default;
					}

					frame.Marker.GotoWhatNumber(index, iText, (int)option);
				}
			}
		}

		/// <summary>
		/// 책갈피 이름래스트를 반환합니다.
		/// </summary>
		/// <param name="orderedByName">책갈피를 이름순으로 정렬할지 지정합니다.</param>
		/// <param name="includeHiddenBookmark">숨은 책갈피를 보여줄지 설정합니다.</param>
		/// <returns>책갈피 이름 목록</returns>
		private string[] GetBookmarkNames(bool orderedByName, bool includeHiddenBookmark)
		{
			return HwordApp.Marker.GetBookmarkNames(orderedByName, includeHiddenBookmark);
		}
	}
}
