using System.Runtime.Remoting;
using Talretec.Controls;
using Hword.Dlg;
using HwordAppModule;
using TalretecParameterSetModule;
using HwordDefine;
using Talretec.Office.Dlg;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 찾기 대화상자, 찾아 바꾸기 대화상자의 액터 클래스입니다.
	/// name="FindDlgActor"
	/// </summary>
	class FindDlgActor : HwordDlgActor
	{
        /// <summary>
        /// 이미 만들어진 모드리스 대화상자가 있으면 그것을 표시하도록 초기화를 재정의합니다.
        /// </summary>
        /// <param name="command">명령 정보</param>
        /// <returns>초기화 성공 여부</returns>
        protected override bool OnInit(HwordCommand command)
        {
            var oldInited = IsInit;
            // Mode 0 is plain find when this exact actor runs; subclasses such as
            // FindReplaceDlgActor get 1, replace. command is dereferenced below without a null
            // check.
            replaceMode = (command != null && command.Actor == nameof(FindDlgActor)) ? 0 : 1;

            // The modeless dialog is created only once and reused afterwards.
            var inited = HwordApp.ControlEngine.DlgManager.GetModeless(command.DlgName);

            // 이미 대화상자가 만들어져 있을 때
            if (inited != null)
            {
                FindDlg_Hword fd = (FindDlg_Hword)inited;
                // Reusing the existing dialog requires pushing the new mode into its set and
                // resetting it; returning false stops the base from creating another one.
                fd.Set.SetUInt(6, 6, replaceMode);
                fd.ResetReplaceMode();
                inited.Show();
                return false;
            }

            // 아직 대화상자가 생성되지 않았을 때
            if (base.OnInit(command) == false)
            {
                return false;
            }

            //대화상자가 새로 생성 되었다면,
            if (!oldInited)
            {
                this.IsModeless = true;

                (this.Dlg as FindDlg_Hword).EventHandlerOwner = this;
                (this.Dlg as FindDlg_Hword).ExecuteFind += new System.Windows.RoutedEventHandler(this.FindDlgActor_ExecuteFind);
                (this.Dlg as FindDlg_Hword).ExecuteReplace += new System.Windows.RoutedEventHandler(this.FindDlgActor_ExecuteReplace);
                (this.Dlg as FindDlg_Hword).ExecuteReplaceAll += new System.Windows.RoutedEventHandler(this.FindDlgActor_ExecuteReplaceAll);

                // 읽기 전용 문서, DRM 문서인 경우 찾아 바꾸기 대화상자를 여는 것 막기
                HwordFrame currentFrame = HwordFrameManager.Instance.ActiveFrame;
                if (currentFrame == null)
                    return false;
                // Despite its name, canModify is true for a read-only document.
                bool canModify = currentFrame.Document.GetReadOnlyMode();
                // Bit 2 of the DRM authority must be set to allow editing.
                bool canUse = (currentFrame.Document.GetDRMAuthority() & 2L) == 2L;
                if (canModify || canUse == false)
                {
                    // Mode 2 opens the dialog without replace for read-only or restricted
                    // documents.
                    replaceMode = 2;
                }
            }
            return true;
        }

		#region - 대화상자의 초기값 입력
		/// <summary>
		/// 대화상자의 초기값을 입력하는 메서드
		/// </summary>
		/// <param name="dlgSet">초기값을 입력하는 파라미터셋</param>
		protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
		{
			//찾아 바꾸기인지 체크
			dlgSet.SetUInt(6, 
				6, replaceMode);

			//나머지 값들은 일단 초기화 시켜준다... 
			dlgSet.SetString(0, "");
			dlgSet.SetString(1, "");
			dlgSet.SetUInt(4, 
				8, 0);
			dlgSet.SetUInt(2, 
				8, 0);
		}
		#endregion

		#region - 대화상자 ParameterSet 컨버터
		/// <summary>
		/// 대화상자 ParameterSet 컨버터를 생성합니다.
		/// </summary>
		/// <returns>대화상자 ParameterSet 컨버터</returns>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			// Each Add maps a dialog item to an engine item together with their types.
			ParameterSetConverter converter = new ParameterSetConverter(0, SetId);

			// 검색 문자열
			converter.Add(0, 1, 512, 1, false);

			// 바꿀 문자열
			converter.Add(1, 1, 520, 1, false);

			converter.Add(4, 8, 513, 8, false);

			converter.Add(2, 8, 514, 8, false);

			converter.Add(3, 4, 515, 4, false);

			converter.Add(7, 32768, 516, 32768, false);

			converter.Add(8, 32768, 517, 32768, false);

			converter.Add(9, 32768, 518, 32768, false);

			converter.Add(10, 4, 519, 4, false);

			converter.Add(11, 32768, 521, 32768, false);

			converter.Add(12, 32768, 522, 32768, false);

			converter.Add(13, 32768, 523, 32768, false);

			converter.Add(14, 4, 524, 4, false);

			return converter;
		}
		#endregion

		#region - 결과 반영(액션으로)
		/// <summary>
		/// 엔진 파라미터셋을 갱신하지 않습니다.
		/// </summary>
		/// <param name="engineSet">엔진 파라미터셋</param>
		protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
		{
			//아무것도 하지 않는다
		}
		#endregion

		private int replaceMode {get;set;}

        /// <summary>
        /// 찾기 액션을 실행
        /// </summary>
        /// <param name="sender">찾기 이벤트의 발생자</param>
        /// <param name="e">이벤트 인자</param>
        private void FindDlgActor_ExecuteFind(object sender, System.Windows.RoutedEventArgs e)
        {
            HwordFrame currentFrame = HwordFrameManager.Instance.ActiveFrame;
            if (currentFrame == null)
            {
                return;
            }

            // 파라메터 셋 설정
            TalretecParameterSet clickOneSet = ParameterSetConverter.ToEngineSet(Dlg.Set);

            // 명령줄 파싱한 데이터로 액션 생성
            TalretecAction aFind = currentFrame.CreateAction(53800);

            if ((currentFrame.FrameWindow) != null)
            {
                FindWS workspace = (FindWS)currentFrame.FrameWindow.WorkspaceManager.Find("IDC_WORKSPACE_Find", true);
                if (workspace != null)
                {
                    ((Talretec.Controls.Views.View)workspace).Update(-1);
                }
            }

            aFind.Execute(clickOneSet);

            aFind.Dispose();
        }

        /// <summary>
        /// 찾아 바꾸기 액션을 실행
        /// name="FindDlgActor_ExecuteReplace"
        /// </summary>
        /// <param name="sender">찾기 이벤트의 발생자</param>
        /// <param name="e">이벤트 인자</param>
        private void FindDlgActor_ExecuteReplace(object sender, System.Windows.RoutedEventArgs e)
        {
            HwordFrame currentFrame = HwordFrameManager.Instance.ActiveFrame;
            if (currentFrame == null)
            {
                return;
            }
            // 읽기 전용 입력 불가, DRM 있으면 입력 불가
            bool canModify = currentFrame.Document.GetReadOnlyMode();
            bool canUse = (currentFrame.Document.GetDRMAuthority() & 2L) == 2L;
            if (canModify || canUse == false)
            {
                return;
            }

            // 파라메터 셋 설정
            var clickOneSet = ParameterSetConverter.ToEngineSet(Dlg.Set);

            // 명령줄 파싱한 데이터로 액션 생성
            var aReplace = currentFrame.CreateAction(53801);

            // Handled mirrors the action result, so a cancelled replace leaves the event
            // unhandled.
            e.Handled = aReplace.Execute(clickOneSet);  //CANCEL버튼을 눌르면 not handling = false(ModalDialog로서의 CANCEL버튼 기능)

            aReplace.Dispose();
        }

        /// <summary>
        /// 모두 바꾸기 액션을 실행
        /// name="FindDlgActor_ExecuteReplaceAll"
        /// </summary>
        /// <param name="sender">찾기 이벤트의 발생자</param>
        /// <param name="e">이벤트 인자</param>
        private void FindDlgActor_ExecuteReplaceAll(object sender, System.Windows.RoutedEventArgs e)
        {
            HwordFrame currentFrame = HwordFrameManager.Instance.ActiveFrame;
            if (currentFrame == null)
            {
                return;
            }
            // 읽기 전용 입력 불가, DRM 있으면 입력 불가
            bool canModify = currentFrame.Document.GetReadOnlyMode();
            bool canUse = (currentFrame.Document.GetDRMAuthority() & 2L) == 2L;
            if (canModify || canUse == false)
            {
                return;
            }

            // 파라메터 셋 설정
            TalretecParameterSet clickOneSet = ParameterSetConverter.ToEngineSet(Dlg.Set);

            // 명령줄 파싱한 데이터로 액션 생성
            TalretecAction aReplaceAll = currentFrame.CreateAction(53802);

            // As with single replace, a cancelled run leaves the event unhandled.
            e.Handled = aReplaceAll.Execute(clickOneSet);  //CANCEL버튼을 눌르면 not handling = false(ModalDialog로서의 CANCEL버튼 기능)

            aReplaceAll.Dispose();
        }
    }
}
