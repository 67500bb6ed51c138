using System;
using System.Windows.Input;
using System.Windows;
using System.Collections.Generic;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using MathEditor.Updater;

namespace MathEditor
{
    /// <summary>
    /// Summary description for MathEditorFrame.
    /// 수식 편집기의 프레임 창을 담당한다.
    /// 프레임 창을 생성하여 창 이벤트를 처리하고, 로드될 때 View를 생성한다.
    /// 창이 닫히면 등록한 이벤트를 해제한다.
    /// </summary>
    public class MathEditorFrame : MathAppModule.IMathEditorFrameSiteCli
    {
        // 창의 최소 높이
        private const int minimunWindowHeight = 114 + 171; 

        /// <summary> 
        /// 메뉴 탭 ID
        /// </summary>                                                                  
        public enum MenuTabID
        {
            IDC_MathEditor    = 1,
        };

        public FrameWindow frameWindow { get; private set; }

        // Frame에서 간편입력방식 사용 여부 체크
        private Check CheckAutoComplete { get; set; }

        List<string> showingMenuIds = new List<string>();

        /// <summary>
        /// Builds the frame window and wires its events. The native frame is created later, in
        /// OnLoaded, once the window handle exists.
        /// </summary>
        public MathEditorFrame(IntPtr ownerHandle)
        {
            // 창 호출
            frameWindow = MathEditorApp.Instance.Engine.FrameManager.CreateFrame(frameWindow_Closed, false, true, true, true,
                                                                                 null);

            frameWindow.Loaded += OnLoaded;
            frameWindow.Closing += OnClosing;
            frameWindow.KeyDown += OnKeyDown;
            frameWindow.LocationChanged += OnLocationChanged;
            frameWindow.SizeChanged += OnSizeChanged;
            frameWindow.Activated += OnActivated;
            frameWindow.Deactivated += OnDeactivated;

            //창 크기
            frameWindow.GetNativeImpl().MinHeight = minimunWindowHeight;

            // ShowInTaskbar : 작업 표시줄에 창 단추를 표시하지 않는다
            (frameWindow.GetNativeImpl() as Window).ShowInTaskbar = false;

            showingMenuIds.Clear();

            // 탭메뉴의 이름
            showingMenuIds.Add(MenuTabID.IDC_MathEditor.ToString());  

            //프레임 보이기
            frameWindow.ShowMenuTabs(showingMenuIds.ToArray(), true);  
            // The owner is set last, before ShowDialog, so the modal window stays above the host
            // application's window.
            frameWindow.SelectMenuTab(MenuTabID.IDC_MathEditor.ToString(), false, false);

            //이 윈도우의 부모값은 먼저 InitInstance에서 READ했던 값
            frameWindow.SetOwnerFromHandle(ownerHandle);
        }
        /// <summary>
        /// 폼이 CLOSE될 때 각 요소들을 가장 마지막에 NULL처리한다
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void frameWindow_Closed(object sender, EventArgs e)
        {
            // Handlers are detached before frameWindow is nulled, since UnregisterEvent
            // dereferences it.
            UnregisterEvent();
            showingMenuIds = null;

            frameWindow.View = null;
            frameWindow = null;
        }
        /// <summary>
        /// 등록한 이벤트들을 REMOVE한다
        /// </summary>
        private void UnregisterEvent()
        {
            frameWindow.Loaded -= OnLoaded;
            frameWindow.Closing -= OnClosing;
            frameWindow.KeyDown -= OnKeyDown;
            frameWindow.LocationChanged -= OnLocationChanged;
            frameWindow.SizeChanged -= OnSizeChanged;
            frameWindow.Activated -= OnActivated;
            frameWindow.Deactivated -= OnDeactivated;
        }

        /// <summary>
        /// 보이기/숨기기
        /// </summary>
        public void ShowDialog()
        {
            frameWindow.ShowDialog();
        }

        /// <summary>
        /// 닫기
        /// </summary>
        public void ExitFrame()
        {
            frameWindow.Close();
        }

        /// <summary>
        /// 캐럿(Caret)의 위치가 변화된 경우
        /// </summary>
        public void OnCaretPositionChanged()
        {
            // For HCell the update goes through the prioritised path. Other hosts update directly.
            if (MathEditorApp.Instance.AppName.ToUpper() == "HCELL")
            {
                //프레임 요소의 값 변경에 대한 UPDATE
                frameWindow.UpdateUsingPriority(
                    (int)MathEditorUpdateFlag.OnCaretPositionChanged,
                    FrameWindow.UpdatePriority.Logger);
            }
            else
            {
                frameWindow.Update((int)MathEditorUpdateFlag.OnCaretPositionChanged);
            }
        }

        /// <summary>
        /// 줌 기능이 변화된 경우
        /// </summary>
        public void OnZoomSelChanged()
        {
            frameWindow.Update((int)MathEditorUpdateFlag.OnZoomSelChanged);
        }

        /// <summary>
        /// 프레임 정보 초기화 Update
        /// </summary>
        public void InitFrameInfo()
        {
            frameWindow.Update((int)MathEditorUpdateFlag.Init);
        }

        /// <summary>
        /// 간편 입력 체크여부 보기
        /// </summary>
        /// <returns></returns>
        public bool IsCheckedAutoComplete ()
        {
             // Returns false when the check control is not set.
             if (CheckAutoComplete!=null)
            {
                return CheckAutoComplete.IsChecked.Value;
            }
            return false;
        }

        public MathAppModule.MathEditorUIHelper GetUIHelper()
        {
            return MathEditorApp.Instance.AppProxy.GetUIHelper();
        }

        public bool ExecuteGroupItemSelected(int nCtrlID, int nGroupIndex, int nItemIndex, bool bPreview)
        {
            return MathEditorApp.Instance.AppProxy.ExecuteGroupItemSelected(nCtrlID, nGroupIndex, nItemIndex, bPreview);
        }

        public IntPtr GetOwnerDrawItem(int ctrlId, int groupIndex, int itemIndex, int imageWidth, int imageHeight)
        {
            var uiHelper = GetUIHelper();
            // If the native helper is unavailable, a zero handle is returned.
            if (uiHelper != null)
                return uiHelper.GetDrawItem(ctrlId, groupIndex, itemIndex, imageWidth, imageHeight);

            return IntPtr.Zero;
        }

        public string GetOwnerDrawItemCaption(int ctrlId, int groupIndex, int itemIndex)
        {
            var uiHelper = GetUIHelper();
            if (uiHelper != null)
                return uiHelper.GetItemName(ctrlId, groupIndex, itemIndex);

            return string.Empty;
        }

        //단축키 처리
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // The key is marked handled only when a shortcut actually ran.
            e.Handled = (frameWindow.ProcessShortCut(e, ShortCutMode.Frame, true).HasValue);
        }

        //다른 응용프로그램 최근 변경 감지
        private void OnActivated(object sender, EventArgs e)
        {
        }

        //다른 응용프로그램 최근 변경 이 됐을 때 (ALT+TAB) 콜백됨.
        private void OnDeactivated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 다른 디스플레이로 바꿀/이동할 때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLocationChanged(object sender, EventArgs e)
        {
        }
        //창 크기 조절시
        private void OnSizeChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 창이 로드되면 네이티브 프레임과 View를 생성한다
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoaded(object sender, EventArgs e)
        {
            // The site must be registered before CreateFrame, so native callbacks can reach this
            // frame.
            MathEditorApp .Instance.AppProxy.SetFrameSiteCli(this);
            // The view is created only if the native frame succeeds. Otherwise the window stays
            // empty.
            if (MathEditorApp.Instance.AppProxy.CreateFrame(frameWindow.GetWindowHandle(true)))
            {
                frameWindow.View = new View.MathEditorView();
                InitFrameInfo();
            }

            // 한워드에서 다른 UI에 MathEdior UI 가 들리는 현상 수정
            frameWindow.ToolBoxPanel.SetShowContextMenu(false);

            // 툴바에서 우클릭이 나타나는 현상 수정
            frameWindow.ToolBarPanel.Impl.ContextMenuOpening += Impl_ToolBarContextMenuOpening;
        }

        /// <summary>
        /// The font name combo (FontNameComboUpdater hooks it up) gets its fonts the first time
        /// its list opens.
        /// </summary>
        internal static void fontNameCombo_DropDownOpened(object sender, EventArgs e)
        {
            var fontNameCombo = sender as Talretec.Office.Controls.Widgets.FontNameCombo;
            if (fontNameCombo != null && fontNameCombo.Count == 0)
            {
                fontNameCombo.CreateCategories();
            }
        }

        private void Impl_ToolBarContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            e.Handled = true;
        }

        //창 닫기
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {   //네이티브 부분의 OnClose가 실패하면 닫기를 취소한다
            // If native close fails, the close is cancelled, so the modal loop keeps running.
            if (!MathEditorApp.Instance.AppProxy.OnClose())
                e.Cancel = true;
        }

    }

}
