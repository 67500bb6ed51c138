/*
 * Drives the batch-translation result panel and the buttons and labels around it, each piece being
 * an updater that the host calls to decide whether a widget is enabled and how it looks. The main
 * updater accepts only a loaded frame showing one of six layout kinds. On each update it reads the
 * translation manager's result list and either clears the panel, recolors modified rows, or
 * rebuilds it as one expander per shape holding a list of translated rows, then syncs the progress
 * bar, percentage label and reset button. Clicking a row selects the matching text in the editor.
 * Right-clicking a row stores that row's data in HslUpdateWidgetManager.Instance.TranslateData,
 * which the insert updaters read to decide whether they are enabled. The other updaters repeat the
 * same frame checks and add login state, payment flags and the panel's contents.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl;
using Hsl.Actor.Tool;
using Hsl.Actor.SlideShow;
using Talretec.Controls.Views;
using System.Windows.Media;
using TalretecOfficeModule;
using HslAppModule;
using System.Collections.Generic;
using Talretec.Foundation;
using System;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Translate
{
    /// <summary>
    /// 일괄 번역 적용 결과 업데이터 객체
    /// </summary>
    internal class TranslateWSResultUpdater : HslUpdater
    {
        /// <summary>
        /// Looks a control up by id in the current frame's workspace, searching descendants when
        /// asked. The static helper is shared by the nested updaters, so every one of them reads
        /// the same result panel instance.
        /// </summary>
        private static Talretec.Controls.Views.View FindControl(string id, bool descendant)
        {
            return HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find(id, descendant);
        }

        /// <summary>
        /// Enabled only when a current frame exists, is loaded, has a layout manager and shows one
        /// of the six accepted layout kinds. Each failed check returns false before the next one
        /// reads the frame.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
                return false;

            if (!frame.IsLoaded)
                return false;

            if (frame.LayoutManager == null)
                return false;

            // Every listed layout kind falls through to the single break, and any other kind
            // disables the updater.
            switch (frame.LayoutManager.GetActiveLayoutType())
            {
                case (int)AppType.LayoutKind.EDIT:
                case (int)AppType.LayoutKind.SLIDE:
                case (int)AppType.LayoutKind.NOTE:
                case (int)AppType.LayoutKind.OUTLINE:
                case (int)AppType.LayoutKind.THUMBNAIL:
                case (int)(AppType.LayoutKind.HANDOUT_PAGE):
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Finds the four result controls and the manager, then decides among resetting, clearing,
        /// recoloring and rebuilding. Any missing control or manager ends the update with the panel
        /// left as it was.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            
            HslAppModule.HslMarker marker = frame.GetMarker();
            if (marker == null)
                return;

            // 결과 창 담는 린니어
            Talretec.Controls.Panels.Linear resultLinear = FindControl("IDC_ResultLinear", true) as Linear;
            // The result panel holds only expanders created by UpdateResult, and the other
            // handlers rely on that layout.
            if (resultLinear == null)
                return;

            // 진행 바
            Talretec.Controls.Widgets.Progress progress = FindControl("IDC_Translate_ProgressBar", true) as Progress;
            if (progress == null)
                return;

            // 번역 실행 후 슬라이드 존재 여부에 따라 패널
            Talretec.Controls.Widgets.Label progressLabel = FindControl("IDC_Translate_ProgressLabel", true) as Label;
            if (progressLabel == null)
                return;

            // 리셋 버튼
            Talretec.Controls.Widgets.Button resetButton = FindControl("IDC_BUTTON_RESET_TRANSLATE", true) as Button;

            if (resetButton == null)
                return;

            // 번역 매니저
            HslAppModule.HslTranslateManager manager = frame.FrameProxy.GetTranslateManager();
            if (manager == null)
                return;

            // Results belong to the slide the manager recorded. When that id differs from the GUID
            // of the current slide page, the panel is emptied, progress is hidden, reset is
            // disabled and the manager is reset. Stale results from another slide therefore never
            // stay on screen.
            if (manager.GetSlideId() != frame.GetSlidePageGUID(frame.GetSlidePageIndex()))
            {
                resultLinear.Clear();
                progress.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                progressLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                resetButton.IsEnabled = false;

                manager.OnTranslateReset();
                return;
            }

            // 번역 상태
            int state = manager.GetTranslateState();

            // 번역 결과가 담긴 리스트
            List<HslAppModule.TranslateData> dataList = new List<HslAppModule.TranslateData>();
            if (dataList == null)
                return;

            // The manager fills the freshly created list through the ref argument, and the whole
            // method works from this copy.
            manager.GetTranslateList(ref dataList);
            string s = "TranslateWSResultUpdater:list count | " + dataList.Count.ToString();
            Tracer.WriteLine(s);

            // With no results, the panel is cleared and hidden the same way as in the
            // slide-mismatch case. This path, however, leaves the manager's state alone.
            if (dataList.Count == 0)
            {
                // 결과 뷰를 초기화하고 다시 그린다.
                resultLinear.Clear();
                progress.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                progressLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                resetButton.IsEnabled = false;

                // A pending error is reported only when the state is at or above NotInitialized
                // and is not EndingTranslate. For example, an error flagged while EndingTranslate
                // stays pending and produces no dialog on this pass.
                if (manager.IsErrorState() && state >= (int)TranslateState.NotInitialized &&
                    state != (int)TranslateState.EndingTranslate)
                {
                    // The flag is cleared before the dialog is shown, so the next update does not
                    // report the same error again unless the manager sets the flag anew.
                    manager.SetErrorState(false);
                    TranslateLastError();
                }
                return;
            }

            // 결과 컬러 변경이면
            if (state == (int)TranslateState.ResultChange)
            {
                // In the ResultChange state the manager's update-result flag picks between a cheap
                // recolor of the existing rows and a full rebuild of the panel.
                if (manager.IsUpdateResult() == false)
                {
                    //결과창 : 색 변경만
                    UpdatColorChange(resultLinear, dataList);
                    Tracer.WriteLine("TranslateWSResultUpdater::OnUpdate | Update Result Style TranslateState.ResultChange isChange true");
                }
                else
                {
                    // 결과창 다시 그리기
                    UpdateResult(marker, resultLinear, dataList);
                    Tracer.WriteLine("TranslateWSResultUpdater::OnUpdate | Update Result Style TranslateState.ResultChange isChange false");
                }

            }
            else
            {
                // 결과창 : 처음 생성 후 다시 그리고, 리셋을 선택한 경우
                UpdateResult(marker, resultLinear, dataList);
                Tracer.WriteLine("TranslateWSResultUpdater::OnUpdate | Update Result Style else");
            }

            // The progress value is fetched after the panel is redrawn. A value of -1.0 is handled
            // inside UpdateProgressBar as the initial state.
            double progressValue = frame.FrameProxy.GetTranslateManager().GetProgressValue();

            UpdateProgressBar(progress, progressLabel, resetButton, progressValue);
            // The update-result request is cleared last, so it only affects the redraw that has
            // just run.
            manager.ResetUpdateResult();
        }

        /// <summary>
        /// Handles a click on a result row. It highlights that row across all shapes, moves focus
        /// to the editor, and selects the row's text in the document.
        /// </summary>
        private void list_Commanding(object sender, EventArgs e)
        {
            // 번역기 결과 리스트 아이템 클릭

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslMarker marker = frame.GetMarker();
            if (marker == null)
                return;

            HslTranslateManager manager = frame.FrameProxy.GetTranslateManager();
            if (manager == null)
                return;

            Talretec.Controls.Widgets.List list = sender as List;
            if (list == null)
                return;

            // A click that leaves no selected item does nothing.
            if (list.SelectedItem == null)
                return;

            // The clicked list sits inside an expander, which sits inside the result panel,
            // matching the layout UpdateResult builds.
            Talretec.Controls.Widgets.Expander expander = list.Parent as Expander;
            if (expander == null)
                return;

            Talretec.Controls.Panels.Linear mainLinear = expander.Parent as Linear;
            if (mainLinear == null)
                return;

            // selected item 선택 효과
            foreach (var child in mainLinear.Children)
            {
                // The selection is cleared in every sibling list except the clicked one, so at
                // most one row across the panel stays selected.
                Expander view = child as Expander;
                if (view == null)
                    continue;

                Talretec.Controls.Widgets.List expList = view.Child as List;
                if (expList == null)
                    continue;

                if (expList != list)
                    expList.SelectedIndex = -1;
            }

            // Focus moves to the editor before the text is selected, so the selection lands in the
            // editing view.
            frame.SetFocusEditorView();

            // The list id is the shape's itemID written by UpdateResult, so it parses back to that
            // integer.
            if (marker.IsContainedShape(int.Parse(list.Id)))
            {
                // Each row's Tag carries the TranslateData it was built from. A row without one
                // falls to the select-all branch.
                HslAppModule.TranslateData selectedData = list.SelectedItem.Tag as HslAppModule.TranslateData;

                if (selectedData != null)
                {
                    List<TranslateData> datalist = new List<TranslateData>();
                    if (datalist == null)
                        return;

                    manager.GetTranslateList(ref datalist);
                    // A row already applied to the document is found again in the manager's
                    // current list by itemID, row, col and paraIndex. It is then selected with -1
                    // for both positions, and the method returns without looking up positions.
                    for(int i = 0; i < datalist.Count; ++i)
                    {
                        if(int.Parse(list.Id) == datalist[i].itemID &&
                            selectedData.row == datalist[i].row &&
                            selectedData.col == datalist[i].col &&
                            datalist[i].paraIndex == selectedData.paraIndex &&
                            datalist[i].isModify == true) 
                        {
                            marker.SelectTextByParaIndex(int.Parse(list.Id), selectedData.paraIndex, -1, -1, selectedData.row, selectedData.col);
                            return;
                        }
                    }

                    // Rows that are not applied use the manager's start and end positions for the
                    // paragraph. For example, paraIndex 2 selects from
                    // GetStartPositionByParaIndex(2) to GetEndPositionByParaIndex(2) in that shape
                    // and cell.
                    int startPosition = (int)manager.GetStartPositionByParaIndex(selectedData.paraIndex);
                    int endPosition = (int)manager.GetEndPositionByParaIndex(selectedData.paraIndex);

                    marker.SelectTextByParaIndex(int.Parse(list.Id), selectedData.paraIndex, startPosition, endPosition, selectedData.row, selectedData.col);
                }
                else
                {
                    //선택된 개체에 전체 선택
                    if (marker.EditText() != -1)
                        marker.SelectAllText();
                }
            }
        }

        /// <summary>
        /// Opens the translation context menu for a right-clicked row. Before opening it, the row's
        /// data is published so the menu's updaters can read it.
        /// </summary>
        private void list_ExecuteContextMenu(object sender, EventArgs e)
        {
            Talretec.Controls.Views.ContextMenu menu = HslApp.ContextMenuManager.Load("IDC_WSTranslateMenu", true);
            if (menu == null)
                return;

            Talretec.Controls.Widgets.Widget widget = sender as Talretec.Controls.Widgets.Widget;
            if (widget == null)
                return;

            Talretec.Controls.Widgets.List list = sender as Talretec.Controls.Widgets.List;
            if (list == null)
                return;

            // ExecuteIndex picks the row the menu was invoked on, which is not necessarily the
            // selected one.
            ITalretecData data = list.GetItemAt(list.ExecuteIndex);
            if (data == null)
                return;

            // This shared slot is the only link between the clicked row and
            // TranslateInsertUpdater.OnIsEnabled, so it must be set before the menu opens.
            HslUpdateWidgetManager.Instance.TranslateData = data.Tag as HslAppModule.TranslateData;
            HslApp.ContextMenuManager.Open(menu, widget, widget);
        }

        //번역물 결과 UI 생성(Expander 아래에 List가 있는 구조)
        private void UpdateResult(HslAppModule.HslMarker marker, Talretec.Controls.Panels.Linear linear, List<HslAppModule.TranslateData> dataList)
        {
            // Rebuilds the panel from scratch. All rows for one itemID collect under a single
            // expander, in the order they first appear. For example, items with ids 5, 5, 7 give
            // two expanders, the first holding two rows. Creation failures stop the loop and leave
            // a partial panel.
            linear.Clear();

            for (int i = 0; i < dataList.Count; i++)
            {
                // 개체 이름을 나타낼 Expander
                Talretec.Controls.Widgets.Expander expander = Talretec.Controls.Widgets.Expander.Create(HslApp.ControlEngine);
                if (expander == null)
                    break;

                // 번역된 글을 표시할 List
                Talretec.Controls.Widgets.List list = Talretec.Controls.Widgets.List.Create(HslApp.ControlEngine, null);
                if (list == null)
                    break;

                // The list id carries the itemID, and both the click handler and the grouping
                // check below read it back from here.
                list.Id = dataList[i].itemID.ToString();
                list.Width = -2;
                list.Height = -2;
                list.Style = Talretec.Controls.Widgets.ListItemStyle.Command;
                list.ColCount = 1;
                list.IsFixColCount = true;

                // Both handlers are attached to every list created here, including lists that are
                // dropped when their rows merge into an existing expander.
                list.ExecuteContextMenu += new EventHandler(list_ExecuteContextMenu);
                list.ContainerType = Talretec.Controls.ContainerType.Panel;
                list.Commanding += new EventHandler(list_Commanding);

                expander.Caption = dataList[i].shapeName;
                expander.ContainerType = Talretec.Controls.ContainerType.Panel;


                // 번역된 문장
                string translatedText = dataList[i].translatedText;

                Talretec.Controls.Data data = new Talretec.Controls.Data();
                if (data == null)
                    break;

                data.Caption = translatedText;
                // The Tag keeps the source TranslateData, which the click and context-menu
                // handlers read back.
                data.Tag = dataList[i];

                list.Add(data);

                // 같은 개체에 같은 문장이 번역기 결과창에 포함되어 있는지 체크
                bool isContain = false;
                // The direct cast holds because the panel was cleared at the start and only
                // expanders are added below. When a match is found, the new row goes into the
                // existing list and the newly created expander is never added.
                foreach (Talretec.Controls.Widgets.Widget widget in linear.Children)
                {
                    Talretec.Controls.Widgets.Expander exp = (Talretec.Controls.Widgets.Expander)widget;

                    if (exp.Id == dataList[i].itemID.ToString())
                    {
                        Talretec.Controls.Widgets.List lst = exp.Child as List;
                        if (lst != null)
                        {
                            lst.Add(data);
                            isContain = true;
                        }
                    }
                }

                // A new expander is added only for the first row of each itemID, so expander ids
                // stay unique within the panel.
                if (!isContain)
                {
                    expander.Id = dataList[i].itemID.ToString();
                    expander.Caption = dataList[i].shapeName;
                    expander.Child = list;

                    linear.Add(expander);

                    // Shapes the marker does not report as contained get a collapsed expander and
                    // list, so their rows exist but stay hidden.
                    if (marker.IsContainedShape(int.Parse(list.Id), true) == false)
                    { // 개체가 컨테이너에 포함이 되지 않으면 숨킨다
                        expander.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                        list.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Paints modified rows red without rebuilding the panel. Rows are matched to dataList
        /// entries by one running count across all expanders in display order. For example,
        /// expanders with 2 and 1 rows map to entries 0, 1 and 2.
        /// </summary>
        private void UpdatColorChange(Talretec.Controls.Panels.Linear linear, List<HslAppModule.TranslateData> dataList)
        {
            // listIndex keeps counting across expanders and is never reset per expander.
            int listIndex = 0;
            for (int i = 0; i < linear.Count; ++i)
            {
                Talretec.Controls.Widgets.Expander exp = linear.GetAt(i) as Talretec.Controls.Widgets.Expander;

                if (exp != null)
                {
                    Talretec.Controls.Widgets.List subList = exp.Child as List;

                    if (subList != null)
                    {
                        for (int j = 0; j < subList.Count; ++j)
                        {
                            // Only modified entries are recolored. Other rows keep whatever
                            // caption color they already have.
                            if (dataList[listIndex].isModify)
                            {
                                var diagram = subList.GetItemAt(j) as Data;
                                diagram.CaptionColor = Brushes.Red;
                            }

                            ++listIndex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the progress value or hides the progress controls. A value of -1.0 marks the
        /// initial state.
        /// </summary>
        private void UpdateProgressBar(Talretec.Controls.Widgets.Progress progress, Talretec.Controls.Widgets.Label progressLabel, Talretec.Controls.Widgets.Button resetButton, double progressValue)
        {
            // The value is stored even when -1.0, before visibility is decided.
            progress.Cur = progressValue;

            // TalretecTranslatorSessionUIProxy에서 -1.0으로 반환, 번역기 결과창 초기 상태를 판단하는 용도
            if (progressValue != -1.0)
            {
                // 번역기 결과창 패널 숨김
                progress.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                progressLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                // The label shows the stored value with a percent sign, so for example 42.5
                // becomes "42.5%".
                progressLabel.Caption = string.Format("{0}%", progress.Cur.ToString());
                resetButton.IsEnabled = true;

                Tracer.WriteLine("Translate Existing result UpdateResult translate update complete");
            }
            else
            {
                // 번역기 결과창 패널 표시
                progress.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                progressLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                resetButton.IsEnabled = false;

                Tracer.WriteLine("Translate Existing result UpdateResult OnTranslateReset");
            }
        }

        // 마지막 에러 처리
        private void TranslateLastError()
        {
            // Shows the manager's last error as a message box. An error code of -1 or an empty
            // message means nothing is shown.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslTranslateManager manager = frame.FrameProxy.GetTranslateManager();
            if (manager == null) return;

            int errorCode = manager.GetLastErrorCode();
            // The code -1 means there is no error to show.
            if (errorCode == -1) return;

            string message = manager.GetLastErrorMessage();
            if (string.IsNullOrEmpty(message)) return;

            TalretecTranslatorSessionUIProxy uiProxy = new TalretecTranslatorSessionUIProxy();
            if (uiProxy == null) return;

            // Known codes get special follow-up actions, and every other code only shows the
            // message.
            switch (errorCode)
            {
                case 211: // 실시간 번역에서 USER HAVE NO PAID REMAIN (무료제한 초과)
                    // The remaining amount is refreshed before the payment flag is read, so the
                    // choice below uses current account data.
                    manager.RefreshPaidRemainAmount();
                    if (manager.GetIsPaymentFlag(2))
                    {
                        // With payment flag 2 set, confirming the dialog runs the command
                        // registered as "TranslateLogIn". Otherwise the message is shown with OK
                        // only.
                        if (HslApp.Framework.WarningMessage(message, "", Talretec.Controls.Framework.MB_OKCANCEL) == Talretec.Controls.Framework.IDOK)
                        {
                            Talretec.Controls.Command loginCommand = Hsl.HslApp.CommandManager.GetCommand("TranslateLogIn");
                            Hsl.HslApp.ActorManager.Run(loginCommand, null);
                        }
                    }
                    else
                    {
                        HslApp.Framework.WarningMessage(message, "", Talretec.Controls.Framework.MB_OK);
                    }
                    break;
                case 212: // 실시간 번역 USER HAVE NO PAID REMAIN (무료문서 유료번호 첨부X)
                    // Confirming opens the URL returned by the session proxy in the system's
                    // default handler.
                    if (HslApp.Framework.WarningMessage(message, "", Talretec.Controls.Framework.MB_OKCANCEL) == Talretec.Controls.Framework.IDOK)
                    {
                        // Any exception from launching the URL is caught and ignored, so the error
                        // handling ends normally.
                        try
                        {
                            System.Diagnostics.Process.Start(uiProxy.GetUserPaymentUrl());
                        }
                        catch (Exception)
                        {

                        }
                    }
                    break;
                case 213: // 프로세스에서 해제 (비정상 로그인)
                    HslApp.Framework.WarningMessage(message, "", Talretec.Controls.Framework.MB_OK);
                    // The message is shown first, then the session is logged out and the remaining
                    // amount is refreshed.
                    NetfficeUtil.LogoutNetffice();
                    manager.RefreshPaidRemainAmount();
                    break;
                default: // 실시간 번역 > commHttp 등 NT Test 에러메세지
                    HslApp.Framework.WarningMessage(message, "", Talretec.Controls.Framework.MB_OK);  
                    break;
            }
        }

        /// <summary>
        /// 일괄 번역 삽입(결과 창 리스트 단일 삽입) 업데이터 객체
        /// </summary>
        private class TranslateInsertUpdater : HslUpdater
        {
            /// <summary>
            /// Enables single-row insert for the row chosen through the context menu. It does not
            /// call the base check.
            /// </summary>
            protected override bool OnIsEnabled()
            {
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                    return false;

                HslAppModule.HslTranslateManager manager = frame.FrameProxy.GetTranslateManager();
                if (manager == null)
                    return false;

                // Without a row published by list_ExecuteContextMenu, the command stays disabled.
                HslAppModule.TranslateData selectedData = HslUpdateWidgetManager.Instance.TranslateData;
                if (selectedData == null)
                    return false;

                List<HslAppModule.TranslateData> dataList = new List<HslAppModule.TranslateData>();
                if (dataList == null)
                    return false;

                manager.GetTranslateList(ref dataList);

                // Rows are matched by itemID and paraIndex only. If any matching entry is already
                // modified, inserting again is disabled.
                for(int i = 0; i < dataList.Count; i++)
                {
                    if(selectedData.itemID == dataList[i].itemID && selectedData.paraIndex == dataList[i].paraIndex)
                    {
                        if(dataList[i].isModify)
                            return false;
                    }
                }

                // Reached when no matching entry is modified, including when the manager's list is
                // empty.
                return true;
            }
        }
        //전체 삽입
        private class TranslateInsertAllUpdater : HslUpdater
        {
            /// <summary>
            /// Enables insert-all when the panel has content for the current slide, at least one
            /// row is not yet applied, and the UI helper reports slide translation.
            /// </summary>
            protected override bool OnIsEnabled()
            {
                if (base.OnIsEnabled() == false)
                    return false;

                // An empty or missing panel disables the command and writes a trace line naming
                // which case occurred.
                Talretec.Controls.Panels.Linear resultLinear = FindControl("IDC_ResultLinear", true) as Linear;
                if (resultLinear == null)
                {
                    Tracer.WriteLine($"resultLinear is null");
                    return false;
                }
                if (resultLinear.Children.Count <= 0)
                {
                    Tracer.WriteLine($"resultLinear children count is 0");
                    return false;
                }

                
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                    return false;

                // 번역 매니저
                HslAppModule.HslTranslateManager manager = frame.FrameProxy.GetTranslateManager();
                if (manager == null)
                    return false;

                // Results recorded for another slide never enable insert-all.
                if (manager.GetSlideId() != frame.GetSlidePageGUID(frame.GetSlidePageIndex()))
                    return false;

                // 번역 결과가 담긴 리스트
                List<HslAppModule.TranslateData> dataList = new List<HslAppModule.TranslateData>();
                if (dataList == null)
                    return false;

                manager.GetTranslateList(ref dataList);

                // isChange stays true only if every entry is modified. An empty list also leaves
                // it true, so it disables the command too.
                bool isChange = true;
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (!dataList[i].isModify)
                    {
                        isChange = false;
                        break;
                    }
                }
                if (isChange)
                    return false;

                HslUIHelper uiHelper = frame.GetUIHelper();
                if (uiHelper == null)
                    return false;

                // The final answer comes from the UI helper once all the checks on the results
                // pass.
                return uiHelper.IsSlideTranslate();
            }
        }

        //덮어쓰기
        private class TranslateWSOverwriteUpdater : TranslateInsertUpdater
        {

        }

        //전체 덮어쓰기
        private class TranslateWSAllApplyOverwriteUpdater : TranslateInsertAllUpdater
        {

        }

        /// <summary>
        /// 일괄 번역 리셋 업데이터 객체
        /// </summary>
        private class TranslateWSResetUpdater : HslUpdater
        {
            /// <summary>
            /// Enables reset only in the accepted layouts and only while the result panel has at
            /// least one expander.
            /// </summary>
            protected override bool OnIsEnabled()
            {
                if (base.OnIsEnabled() == false)
                    return false;

                Talretec.Controls.Panels.Linear resultLinear = FindControl("IDC_ResultLinear", true) as Linear;
                if (resultLinear == null)
                    return false;

                HslFrame frame = HslApp.Instance.Current;

                if (frame == null)
                    return false;

                if (!frame.IsLoaded)
                    return false;

                if (frame.LayoutManager == null)
                    return false;

                // Same six layout kinds as the main updater.
                switch (frame.LayoutManager.GetActiveLayoutType())
                {
                    case (int)AppType.LayoutKind.EDIT:
                    case (int)AppType.LayoutKind.SLIDE:
                    case (int)AppType.LayoutKind.NOTE:
                    case (int)AppType.LayoutKind.OUTLINE:
                    case (int)AppType.LayoutKind.THUMBNAIL:
                    case (int)(AppType.LayoutKind.HANDOUT_PAGE):
                        break;
                    default:
                        return false;
                }

                // An empty panel means there is nothing to reset.
                if (resultLinear.Children.Count == 0)
                    return false;

                return true;
            }

            /// <summary>
            /// Applies only to buttons. The button is enabled when the manager's state is above
            /// NotInitialized and disabled otherwise.
            /// </summary>
            protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
            {
                if (!(widget is Talretec.Controls.Widgets.Button))
                    return;

                if (!(widget is Talretec.Controls.Widgets.Button))
                    return;

                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                    return;

                Talretec.Controls.Widgets.Button button = widget as Button;
                if (button == null)
                    return;

                // The manager is used without a null check here, unlike in the other methods.
                if (frame.FrameProxy.GetTranslateManager().GetTranslateState() <= (int)TranslateState.NotInitialized)
                {
                    button.IsEnabled = false;
                    return;
                }
                else
                {
                    button.IsEnabled = true;
                    return;
                }

            }
        }

        /// <summary>
        /// 유저 계정 관리
        /// </summary>
        private class TranslateUserAccountUpdater : HslUpdater
        {
            /// <summary>
            /// Enables the account button under the same frame and layout checks as the other
            /// updaters.
            /// </summary>
            protected override bool OnIsEnabled()
            {
                if (base.OnIsEnabled() == false)
                    return false;

                HslFrame frame = HslApp.Instance.Current;

                if (frame == null)
                    return false;

                if (!frame.IsLoaded)
                    return false;

                if (frame.LayoutManager == null)
                    return false;

                switch (frame.LayoutManager.GetActiveLayoutType())
                {
                    case (int)AppType.LayoutKind.EDIT:
                    case (int)AppType.LayoutKind.SLIDE:
                    case (int)AppType.LayoutKind.NOTE:
                    case (int)AppType.LayoutKind.OUTLINE:
                    case (int)AppType.LayoutKind.THUMBNAIL:
                    case (int)(AppType.LayoutKind.HANDOUT_PAGE):
                        break;
                    default:
                        return false;
                }


                return true;
            }

            /// <summary>
            /// The account widget starts hidden, and OnUpdate never changes its visibility.
            /// </summary>
            protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
            }

            /// <summary>
            /// Holds the button's original command so it can be put back after logging out. It is
            /// filled on the first update that sees a button.
            /// </summary>
            private Command commandRef = null;

            /// <summary>
            /// With either framework option set, the method returns at once and the button keeps
            /// its current style, menu and tooltip.
            /// </summary>
            protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
            {
                // 온프레미스 또는 Office, 에피 일 때는 진입 불가
                if (widget.Engine.Framework.IsOption("TalroTo") || widget.Engine.Framework.IsOption("EnableOnpremiseTrans"))
                    return;

                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                    return;

                HslAppModule.HslTranslateManager translateManager = frame.FrameProxy.GetTranslateManager();
                if (translateManager == null)
                    return;

                // A new session proxy is created on each update and supplies the logged-in user
                // id.
                TalretecTranslatorSessionUIProxy translatorProxy = new TalretecTranslatorSessionUIProxy();
                if (translatorProxy == null)
                    return;

                Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
                if (button != null)
                {
                    // 로그인 상태 체크해
                    string toolTip = string.Empty;

                    // The command is captured before the logged-in branch can set CommandRef to
                    // null. Otherwise there would be nothing left to restore on logout.
                    if (commandRef == null)
                        commandRef = button.CommandRef;

                    // When logged in, the button becomes a two-part drop-down with no direct
                    // command, and its tooltip is the user id.
                    if (translateManager.GetLogin())
                    {
                        // 로그인 되있으면 id 붙여서 팁 만들어
                        toolTip = translatorProxy.GetLoginUserId();

                        // 커맨드 없애고
                        button.CommandRef = null;

                        // 로그인 상태이면 버튼에 드랍메뉴 만들기
                        button.ButtonStyle = Talretec.Controls.Native.ButtonStyle.TwoPart;
                        // The menu is built only when the button has no children, so repeated
                        // updates do not add duplicate entries.
                        if (button.Children.Count < 1)
                        {
                            button.Add("TranslateUserInfo", "TranslateUserInfo");
                            button.Add(HslApp.StringManager.GetString("IDS_TranslateAccountManagement"), "TranslateAccountManagement", null, "A");
                            // 구분선
                            button.Add(Talretec.Controls.Widgets.Separator.Create(HslApp.ControlEngine), "");
                            // 번역 전문가 다이얼로그 (유료)
                            if (frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag(4))
                            {
                                // The expert entry and its separator are added only when payment
                                // flag 4 is set at the time the menu is built.
                                button.Add(HslApp.StringManager.GetString("IDS_TranslateExpert"), "TranslateExpert", null, "E");
                                // 구분선
                                button.Add(Talretec.Controls.Widgets.Separator.Create(HslApp.ControlEngine), "");
                            }
                            button.Add(HslApp.StringManager.GetString("IDS_TranslateRefresh"), "TranslateRefresh", null, "R");
                            // 구분선
                            button.Add(Talretec.Controls.Widgets.Separator.Create(HslApp.ControlEngine), "");
                            button.Add(HslApp.StringManager.GetString("IDS_Logout"), "TranslateLogOut", null, "L");
                        }
                    }
                    else
                    {
                        // 로그아웃 상태면 로그인 만들어
                        toolTip = HslApp.StringManager.GetString("IDS_Login");

                        // 로그아웃 상태이면 드랍메뉴 제거
                        button.ButtonStyle = Talretec.Controls.Native.ButtonStyle.Normal;
                        // When logged out, the drop-down entries are removed, so the next login
                        // rebuilds the menu and checks flag 4 again.
                        button.Clear();

                        // The saved command is restored only if none is set, leaving any command
                        // that is already set in place.
                        if(button.CommandRef == null)
                            button.CommandRef = commandRef;
                    }

                    // The tooltip is either the user id or the localized login text, depending on
                    // which branch ran.
                    button.ToolTip = toolTip;
                }
            }
        }

        /// <summary>
        /// 번역 적용 결과 복사
        /// </summary>
        private class TranslateWSCopyUpdater : HslUpdater
        {
            /// <summary>
            /// Enables copy only when the first expander's list has a first row with a non-empty
            /// caption. Later expanders are not examined.
            /// </summary>
            protected override bool OnIsEnabled()
            {
                if (base.OnIsEnabled() == false)
                    return false;

                Linear linear = FindControl("IDC_ResultLinear", true) as Linear;
                if (linear == null)
                    return false;

                if (linear.Children.Count == 0)
                    return false;

                // The first panel child is expected to be an expander holding a list, matching
                // what UpdateResult builds.
                Talretec.Controls.Widgets.Expander expander = linear.Children[0] as Talretec.Controls.Widgets.Expander;
                if (expander == null)
                    return false;

                Talretec.Controls.Widgets.List list = expander.Child as Talretec.Controls.Widgets.List;
                if (list == null)
                    return false;

                if (list.Count == 0)
                    return false;

                // The row's caption is the translated text that UpdateResult stored.
                ITalretecData itemData = list.GetItemAt(0);

                if (itemData == null)
                    return false;
                else if (string.IsNullOrEmpty(itemData.Caption))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// 팝업 도움말
        /// </summary>
        private class TranslateWSHelpUpdater : HslUpdater
        {
            /// <summary>
            /// The base visibility runs first, then the help widget is forced to Hidden.
            /// </summary>
            protected override void OnVisible(Widget widget)
            {
                base.OnVisible(widget);
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
            }

            /// <summary>
            /// Same frame and layout gate as the other updaters, after the base check.
            /// </summary>
            protected override bool OnIsEnabled()
            {
                if (base.OnIsEnabled() == false)
                    return false;

                HslFrame frame = HslApp.Instance.Current;

                if (frame == null)
                    return false;

                if (!frame.IsLoaded)
                    return false;

                if (frame.LayoutManager == null)
                    return false;

                switch (frame.LayoutManager.GetActiveLayoutType())
                {
                    case (int)AppType.LayoutKind.EDIT:
                    case (int)AppType.LayoutKind.SLIDE:
                    case (int)AppType.LayoutKind.NOTE:
                    case (int)AppType.LayoutKind.OUTLINE:
                    case (int)AppType.LayoutKind.THUMBNAIL:
                    case (int)(AppType.LayoutKind.HANDOUT_PAGE):
                        break;
                    default:
                        return false;
                }


                return true;
            }
        }

        /// <summary>
        /// 유저 아이디 표시
        /// </summary>
        private class TranslateUserInfoUpdater : HslUpdater
        {

            /// <summary>
            /// Shows the logged-in user id as a disabled caption. When not logged in, or when the
            /// option is set, the widget is left unchanged.
            /// </summary>
            protected override void OnUpdate(Widget widget, int flag)
            {
                // Office 일 때는 진입 불가
                if (widget.Engine.Framework.IsOption("TalroTo"))
                    return;

                TalretecTranslatorSessionUIProxy translatorProxy = new TalretecTranslatorSessionUIProxy();
                var tWidget = widget as Talretec.Controls.Widgets.Button;
                if (translatorProxy != null && tWidget != null)
                {
                    // 로그인 상태 체크해
                    string user = string.Empty;
                    // Without a login the method returns before touching the widget.
                    if (translatorProxy.IsLogined())
                        user = translatorProxy.GetLoginUserId();
                    else
                        return;

                    // The button is disabled so it acts as a label, and it gets the user id and a
                    // fixed ARGB text color.
                    tWidget.IsEnabled = false;
                    tWidget.Caption = user;
                    tWidget.SetTextColor(System.Windows.Media.Color.FromArgb(183, 51, 51, 51));
                }
            }

            /// <summary>
            /// Same frame and layout gate as the other updaters, after the base check.
            /// </summary>
            protected override bool OnIsEnabled()
            {
                if (base.OnIsEnabled() == false)
                    return false;

                HslFrame frame = HslApp.Instance.Current;

                if (frame == null)
                    return false;

                if (!frame.IsLoaded)
                    return false;

                if (frame.LayoutManager == null)
                    return false;

                switch (frame.LayoutManager.GetActiveLayoutType())
                {
                    case (int)AppType.LayoutKind.EDIT:
                    case (int)AppType.LayoutKind.SLIDE:
                    case (int)AppType.LayoutKind.NOTE:
                    case (int)AppType.LayoutKind.OUTLINE:
                    case (int)AppType.LayoutKind.THUMBNAIL:
                        case (int)(AppType.LayoutKind.HANDOUT_PAGE):
                        break;
                    default:
                        return false;
                }

                return true;
            }
        }
    }

    /// <summary>
    /// Hides the remaining-amount label when payment flag 2 is set, and starts the widget hidden.
    /// </summary>
    internal class TranslateWSPaidRemainUpdater : HslUpdater
    {
        /// <summary>
        /// The widget starts hidden regardless of login or payment state.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
        }

        /// <summary>
        /// Does nothing when the option is set or there is no frame. Non-label widgets are never
        /// changed here.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {

            // Office 일 때는 진입 불가
            if (widget.Engine.Framework.IsOption("TalroTo"))
                return;

            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
                return;

            // 번역 옵션 유료일때는 진입 불가
            if (frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag(2))
            {
                // Only labels are hidden when payment flag 2 is set.
                if (!(widget is Label))
                    return;

                if (!(widget is Label))
                    return;
                
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
            }

            
        }

        /// <summary>
        /// Same frame and layout gate as the other updaters, after the base check.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
                return false;

            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
                return false;

            if (!frame.IsLoaded)
                return false;

            if (frame.LayoutManager == null)
                return false;

            switch (frame.LayoutManager.GetActiveLayoutType())
            {
                case (int)AppType.LayoutKind.EDIT:
                case (int)AppType.LayoutKind.SLIDE:
                case (int)AppType.LayoutKind.NOTE:
                case (int)AppType.LayoutKind.OUTLINE:
                case (int)AppType.LayoutKind.THUMBNAIL:
                case (int)(AppType.LayoutKind.HANDOUT_PAGE):
                    break;
                default:
                    return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Controls the additional-payment button. It starts hidden and is reset to hidden on update.
    /// </summary>
    internal class TranslateWSAdditionalPaymentUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
        }

        /// <summary>
        /// Only buttons are handled. Every path that reaches a button leaves it Hidden.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            Talretec.Controls.Widgets.Button button = widget as Button;
            if (button == null)
                return;

            // 숨김으로 초기화
            button.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;

            // 추가 결제 노출 (유료에서 동작)
            if (!frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag(2) ||
                 widget.Engine.Framework.IsOption("TalroTo"))
            {
                // Without payment flag 2, or with the option set, the button is set Hidden again
                // before returning.
                button.Visibility = (Talretec.Foundation.Interface.AttrType.Visibility.Hidden);

                return;
            }
        }

        /// <summary>
        /// Same frame and layout gate as the other updaters, after the base check.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
                return false;

            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
                return false;

            if (!frame.IsLoaded)
                return false;

            if (frame.LayoutManager == null)
                return false;

            switch (frame.LayoutManager.GetActiveLayoutType())
            {
                case (int)AppType.LayoutKind.EDIT:
                case (int)AppType.LayoutKind.SLIDE:
                case (int)AppType.LayoutKind.NOTE:
                case (int)AppType.LayoutKind.OUTLINE:
                case (int)AppType.LayoutKind.THUMBNAIL:
                case (int)(AppType.LayoutKind.HANDOUT_PAGE):
                    break;
                default:
                    return false;
            }

            return true;
        }
    }
    //로그인(미사용)
    internal class TranslateLogInUpdater : HslUpdater
    {
        /// <summary>
        /// The login widget is hidden both when it first becomes visible and on every update.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
        }

        /// <summary>
        /// Same gate as the others: the base check, a loaded frame with a layout manager, and one
        /// of the six layout kinds.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            if (!frame.IsLoaded)
            {
                return false;
            }

            if (frame.LayoutManager == null)
            {
                return false;
            }

            // Any layout kind outside the six listed disables the widget.
            switch (frame.LayoutManager.GetActiveLayoutType())
            {
                case (int)AppType.LayoutKind.EDIT:
                case (int)AppType.LayoutKind.SLIDE:
                case (int)AppType.LayoutKind.NOTE:
                case (int)AppType.LayoutKind.OUTLINE:
                case (int)AppType.LayoutKind.THUMBNAIL:
                case (int)(AppType.LayoutKind.HANDOUT_PAGE):
                    break;
                default:
                    return false;
            }
            return true;
        }
    }
}
