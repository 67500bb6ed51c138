/*
 * Runs a keyword search in the active document frame and shows the hits in a result list, with up
 * and down buttons to step through them. The constructor subscribes to Initialized and
 * VisibilityChanged. OnInitialized then finds the child controls by id and wires their handlers.
 * FindKeyword moves the keyword to the top of the combo history, executes a find action on the
 * active frame with a parameter set, and fills resultList from the frame's found ranges in order.
 * A row index therefore equals the found-range index that GotoFoundRange takes. The find option
 * and the highlight flag are static, so every instance shares them, and they change only through
 * the option dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using System;
using System.Collections.Generic;

namespace Hword.Dlg
{
    // 찾기 모드에서 옵션
    public class FindWS : WorkspaceItem
    {
        /// <summary>
        /// Holds both the typed keyword (EditingText/Text) and the keyword history (its items),
        /// which FindKeyword reorders.
        /// </summary>
        Combo findStringCombo;
        Button findButton;
        Button resetButton;
        /// <summary>
        /// Rows are filled in found-range order, so SelectedIndex is passed straight to
        /// GotoFoundRange.
        /// </summary>
        List resultList;
        Button findUpButton;
        Button findDownButton;
        Button findOptionButton;

        /// <summary>
        /// Static values persist for the whole process and are shared by all FindWS instances; only
        /// FindOptionButton_Commanding assigns them.
        /// </summary>
        static uint findOption = 0;
        static bool highlight = true;
        const int DisplayMaxResultCount = 100;

        // Dispose 중복 호출을 확인하기 위한 플래그
        private bool disposed = false;

        /// <summary>
        /// 생성자
        /// </summary>
        public FindWS() : base(HwordApp.ControlEngine)
        {
            // Only the workspace's own events are wired here, because the child controls are not
            // looked up until OnInitialized runs.
            Initialized += new EventHandler(OnInitialized);
            VisibilityChanged += new EventHandler(OnVisibilityChanged);
        }

        /// <summary>
        /// 컨트롤 dispose 할때의 처리
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the handlers are detached and base.Dispose
            // runs only once.
            if (disposed)
                return;

            if (disposing)
            {
                // Removing a freshly created delegate works because delegates compare equal when
                // they have the same method and target.
                Initialized -= new EventHandler(OnInitialized);
                VisibilityChanged -= new EventHandler(OnVisibilityChanged);
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// 컨트롤이 초기화된 직후 컨트롤을 가져와서 이벤트 핸들러 등록
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        void OnInitialized(object source, EventArgs e)
        {
            //
            // Find the child controls and register event handlers
            //
            // findStringCombo
            findStringCombo = Find("IDC_COMBO_Find", true) as Combo;
            // Each lookup returns early on a missing control, so any controls after it stay null
            // and unwired.
            if (findStringCombo == null)
                return;
            findStringCombo.TextChanged += new System.Windows.Controls.TextChangedEventHandler(FindStringCombo_TextChanged);
            findStringCombo.EditLostFocused += new System.Windows.RoutedEventHandler(FindStringCombo_EditLostFocused);
            findStringCombo.EditGotFocused += new System.Windows.RoutedEventHandler(FindStringCombo_EditGotFocused);
            findStringCombo.Commanding += new EventHandler(FindCombo_Commanding);

            // findButton
            findButton = Find("IDC_BUTTON_Find", true) as Button;
            if (findButton == null)
                return;
            findButton.Commanding += new EventHandler(FindButton_Commanding);

            // resetButton
            resetButton = Find("IDC_BUTTON_Reset", true) as Button;
            if (resetButton == null)
                return;
            resetButton.Commanding += new EventHandler(ResetButton_Commanding);

            // resultList
            resultList = Find("IDC_LIST_Result", true) as List;
            if (resultList == null)
                return;
            resultList.Commanding += new EventHandler(ResultList_Commanding);

            // findUpButton
            findUpButton = Find("IDC_BUTTON_FindUp", true) as Button;
            if (findUpButton == null)
                return;
            findUpButton.Commanding += new EventHandler(FindUpButton_Commanding);

            // findDownButton
            findDownButton = Find("IDC_BUTTON_FindDown", true) as Button;
            if (findDownButton == null)
                return;
            findDownButton.Commanding += new EventHandler(FindDownButton_Commanding);

            // findOptionButton
            findOptionButton = Find("IDC_BUTTON_FindOption", true) as Button;
            if (findOptionButton == null)
                return;
            findOptionButton.Commanding += new EventHandler(FindOptionButton_Commanding);
        }

        /// <summary>
        /// Visibility 속성이 수정된 직후 켜진 상태로 변경된 에 대한 처리를 실행한다. (ex, data 초기화, control enable/disable처리)
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        void OnVisibilityChanged(object source, EventArgs e)
        {
            // Hiding the workspace does nothing; only the change to Visible refreshes the buttons
            // and the result state.
            if (VisibilityStatus != AttrType.Visibility.Visible)
                return;

            EnableControl();
        }

        public void EnableControl()
        {
            // Assumes OnInitialized found the combo and buttons. With empty text, Find and Reset
            // are disabled, old results are cleared and the document highlight is turned off.
            bool isNotEmpty = (findStringCombo.EditingText.Length > 0);
            resetButton.IsEnabled = isNotEmpty;
            findButton.IsEnabled = isNotEmpty;

            if (isNotEmpty == false)
            {
                ClearResultList();
                SetDrawFindArea(false);
            }
        }

        bool FindKeyword()
        {
            string keyString = findStringCombo.EditingText;
            // Old results are cleared before the empty check, so even an empty search empties the
            // list.
            ClearResultList();
            if (!string.IsNullOrEmpty(keyString))
            {
                // Moves an existing entry to the front rather than duplicating it: with history
                // [a, b, c], searching b gives [b, a, c]; a new keyword d gives [d, a, b, c].
                int index = findStringCombo.GetItemIndex(keyString);
                if (index > -1)
                    findStringCombo.RemoveAt(index);
                findStringCombo.Insert(0, new Data(keyString));
                if (findStringCombo.Text.Equals(keyString) == false)
                    findStringCombo.Text = keyString;

                // The only false return is when no frame is active; by then the history has
                // already been updated.
                HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
                if (activeFrame == null)
                    return false;

                // The keyword, the shared findOption and a fixed value go into the parameter set
                // for the action. Action and set are disposed right after Execute.
                TalretecParameterSet findSet = new TalretecParameterSet(9);
                findSet.SetString(512, keyString);
                findSet.SetUInt(513, 8, (int)findOption);
                findSet.SetUInt(514, 8, 2);
                TalretecAction action = activeFrame.CreateAction(53800);
                action.Execute(findSet);
                action.Dispose();
                findSet.Dispose();
                findSet = null;

                // The found ranges are enumerated and their index updated before the count is
                // read, so the count and strings below reflect this search.
                activeFrame.FrameProxy.GetFindReplace(activeFrame.Marker).EnumFoundRange();
                activeFrame.FrameProxy.GetFindReplace(activeFrame.Marker).UpdateFoundRangeIndex();

                int foundCount = HwordFrameManager.Instance.ActiveFrame.FrameProxy.GetFindReplace(HwordFrameManager.Instance.ActiveFrame.Marker).GetFoundRangeCount();
                // With no hits the list shows the not-found message, and the empty source assigned
                // below leaves no rows.
                if (foundCount == 0)
                    resultList.SetNoList(HwordApp.StringManager.GetString("IDS_FNR_FINDEND"));

                DataSource arrrayData = new DataSource(Engine);
                for (int i = 0; (i < foundCount); i++)
                {
                    string foundString = activeFrame.FrameProxy.GetFindReplace(activeFrame.Marker).GetFoundRangeString(i);
                    arrrayData.Add(new Data(foundString));
                }

                resultList.ItemsSource = arrrayData;

                // Highlighting follows the shared highlight flag, so a search can leave earlier
                // highlighting off.
                SetDrawFindArea(highlight);
            }
            // Also reached for an empty keyword, where nothing was searched.
            return true;
        }

        public override void Update(int flag)
        {
            // -1 has every bit set and would pass the mask test below, so it is rejected first.
            if (flag == -1)
                return;

            // Only the bit matters: flag 8193 clears the list, and flag 1 does not.
            if ((flag & 8192) == 8192)
            {
                // 이시점이 화면은 넘어간 직후
                ClearResultList();
            }
        }

        //Widget Event

        /// <summary>
        /// 입력 텍스트가 바뀔 경우, 이 함수 실행
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FindStringCombo_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Each keystroke re-evaluates the button states, and clearing the text also clears
            // results and highlighting.
            EnableControl();
        }

        /// <summary>
        ///  텍스트가 바뀌지 않고 Enter키를 누를 경우 Commanding 이벤트 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FindCombo_Commanding(object sender, EventArgs e)
        {
            // Enter in the combo searches just like the Find button does.
            FindKeyword();
        }

        void FindStringCombo_EditGotFocused(object sender, EventArgs e)
        {
            // The combo's event lock is released while its edit part has focus and set again when
            // focus leaves.
            findStringCombo.IsEventLock = false;
        }

        void FindStringCombo_EditLostFocused(object sender, EventArgs e)
        {
            findStringCombo.IsEventLock = true;
        }

        /// <summary>
        /// Find 액션을 실행한다... 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FindButton_Commanding(object sender, EventArgs e)
        {
            FindKeyword();
        }

        /// <summary>
        /// 리셋 버튼을 누르면 콤보컨트롤의 텍스트, 리스트 박스 초기화
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ResetButton_Commanding(object sender, EventArgs e)
        {
            // Clears the list and text, then disables both buttons directly, since clearing Text
            // may not pass through EnableControl.
            ClearResultList();
            findStringCombo.Text = "";
            findStringCombo.Focus();
            resetButton.IsEnabled = false;
            findButton.IsEnabled = false;
            SetDrawFindArea(false);
        }

        /// <summary>
        /// 결과 리스트에서 선택한 인덱스의 찾은 위치로 이동한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ResultList_Commanding(object sender, EventArgs e)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return;

            // -1 means no row is selected, so there is nothing to jump to.
            int index = resultList.SelectedIndex;
            if (index == -1)
                return;

            activeFrame.FrameProxy.GetFindReplace(activeFrame.Marker).GotoFoundRange(index);
        }

        /// <summary>
        /// 위로 버튼을 누르면 하이라이팅된 위의 단어로 바꾼다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FindUpButton_Commanding(object sender, EventArgs e)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return;

            int count = activeFrame.FrameProxy.GetFindReplace(activeFrame.Marker).GetFoundRangeCount();
            if (count == 0)
                return;

            // Wraps around: with 5 rows, no selection or row 0 goes to row 4, and row 3 goes to
            // row 2.
            int index = 0;
            index = resultList.SelectedIndex;
            if (index == -1 || index == 0)
                index = resultList.Count - 1;
            else
                index--;
            resultList.SelectedIndex = index;
            activeFrame.FrameProxy.GetFindReplace(activeFrame.Marker).GotoFoundRange(index);
        }

        /// <summary>
        /// 아래로 버튼을 누르면 하이라이팅된 아래 단어로 바꾼다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FindDownButton_Commanding(object sender, EventArgs e)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return;

            int count = activeFrame.FrameProxy.GetFindReplace(activeFrame.Marker).GetFoundRangeCount();
            if (count == 0)
                return;

            int index = 0;
            index = resultList.SelectedIndex;
            // Wraps around: with 5 rows, no selection or row 4 goes to row 0, and row 2 goes to
            // row 3.
            if (index == -1 || index == resultList.Count - 1)
                index = 0;
            else
                index++;
            resultList.SelectedIndex = index;

            activeFrame.FrameProxy.GetFindReplace(activeFrame.Marker).GotoFoundRange(index);
        }

        /// <summary>
        /// 옵션버튼을 누르면 옵션과 강조 표시가 가능한 다이얼로그를 띄운다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FindOptionButton_Commanding(object sender, EventArgs e)
        {
            WSFindOptionDlg dlg = new WSFindOptionDlg(HwordApp.ControlEngine);
            // The dialog starts from the shared values. Only a true result copies its choices
            // back, so cancelling keeps the old settings.
            dlg.FindOption = findOption;
            dlg.Highlight = highlight;
            if (dlg.ShowDialog() == true)
            {
                findOption = dlg.FindOption;
                highlight = dlg.Highlight;
            }

            dlg.Dispose();
        }

        void SetDrawFindArea(bool isHighlight)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return;

            // Only the left-top view of the active frame gets the highlight toggle; a missing view
            // is skipped.
            HwordAppView view = (HwordAppView)activeFrame.FrameView.GetView(DocumentTabItem.ViewPos.LeftTop);
            if (view != null)
                view.ViewHost.ViewProxy.SetDrawFindArea(isHighlight);
        }

        void ClearResultList()
        {
            // The null check lets Update and the other callers run before OnInitialized has found
            // the list. SetNoList("") removes any not-found message.
            if (resultList != null)
            {
                resultList.Clear();
                resultList.SetNoList("");
            }
        }
    }
}
