/*
 * Handles the chart trendline, error bar and chart context-menu commands. Each concrete actor
 * supplies an action ID to a shared base whose OnRun creates that action, fills a 515 parameter
 * set with the action's defaults, picks a target series and executes the action on the active
 * frame. When the selected chart form is neither pie-range nor line-range and the chart has more
 * than one series, AddTrendlineDlg asks for the series first. After the command, ShowWorkspace
 * makes the object property pane visible and selects its trendline or error bar tab. The
 * context-menu actor picks those same tabs from the selected chart form.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using HwordAppModule;
using Hword.Dlg;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    internal class ChartAnalyzeLineBaseActor : HwordFrameActor
    {
        /// <summary>
        /// Opens the object property workspace and selects the trendline tab when isTrendline is
        /// true, otherwise the error bar tab. It returns quietly when the frame window, the
        /// workspace or the IDC_ShapeProperty tab control is missing. A missing tab control still
        /// leaves the pane visible, with no tab change.
        /// </summary>
        protected void ShowWorkspace(bool isTrendline)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;

            FrameWindow frameWindow = activeFrame.FrameWindow;
            if (frameWindow == null)
            {
                return;
            }

            WorkspaceItem workspaceitem = frameWindow.WorkspaceManager.Find("IDC_WORKSPACE_ObjectPropertyDlg", false) as WorkspaceItem;
            if (workspaceitem == null)
            {
                return;
            }

            workspaceitem.VisibilityStatus = AttrType.Visibility.Visible;

            ITalretecView view = workspaceitem.Find("IDC_ShapeProperty", true);
            Tab tab = null;
            if (view is Tab)
            {
                tab = view as Tab;
            }

            if (tab == null)
            {
                return;
            }

            string strTabId = isTrendline ? "IDC_Trendline" : "IDC_ErrorBar";
            int nStartIndex = 6; // 跳过属性对话框本身自带的前六个
            // The search starts at index 6, so a tab control with six or fewer children is never
            // searched. If no child from index 6 on carries the ID, SelectedIndex keeps its
            // current value.
            for (int i = nStartIndex; i < tab.Children.Count; i++)
            {
                if (tab.Children[i].Id == strTabId)
                {
                    tab.SelectedIndex = i;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 构造趋势线/误差线 属性栏目右键菜单响应actor。
    /// </summary>
    internal class ChartAnalyzeLineContextMenuActor : HwordWorkspaceViewActor
    {
        /// <summary>
        /// This is the same object property workspace ID that ShowWorkspace looks up.
        /// </summary>
        public ChartAnalyzeLineContextMenuActor()
        {
            this.WorkspaceId = "IDC_WORKSPACE_ObjectPropertyDlg";
        }

        /// <summary>
        /// 根据选中的图表类型，选中相应的子属性栏目
        /// </summary>
        /// <param name="workspaceitem"> 形状属性workspace </param>
        protected override void OnSelectTab(WorkspaceItem workspaceitem)
        {
            // The frame and UI helper lookups only gate the method: if either is null it returns
            // without selecting a tab.
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return;
            }

            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null)
            {
                return;
            }

            // The selected chart form picks the tab. Forms 10000–35999 select the trendline tab
            // and 36000–39999 the error bar tab, so form 36500 opens error bars. Forms outside
            // both ranges get no tab ID of their own.
            int selectedForm = activeFrame.Marker.GetSelectedChartForm();
            string strTabId = string.Empty;
            if (selectedForm >= 10000 && selectedForm < 36000)
            {
                strTabId = "IDC_Trendline";
            }
            else if (selectedForm >= 36000 && selectedForm < 40000)
            {
                strTabId = "IDC_ErrorBar";
            }

            ITalretecView view = workspaceitem.Find("IDC_ShapeProperty", true);
            Tab tab = null;
            if (view is Tab)
            {
                tab = view as Tab;
            }

            if (tab == null)
            {
                return;
            }

            int nStartIndex = 6; // 跳过属性对话框本身自带的前六个
            // This is the same search as ShowWorkspace: the first match from index 6 wins, and
            // with no match the tab stays where it was.
            for (int i = nStartIndex; i < tab.Children.Count; i++)
            {
                if (tab.Children[i].Id == strTabId)
                {
                    tab.SelectedIndex = i;
                    break;
                }
            }
        }
    }

    internal class ChartTrendlineBaseActor : ChartAnalyzeLineBaseActor
    {
        /// <summary>
        /// 趋势线动作ID
        /// </summary>
        protected int actionId = -1;

        /// <summary>
        /// Each subclass passes its own action ID here. ChartTrendlineOptionActor reaches this
        /// constructor through ChartTrendlineLinearActor and so shares ID 47670.
        /// </summary>
        protected ChartTrendlineBaseActor(int actionId)
        {
            this.actionId = actionId;
        }

        /// <summary>
        /// 基类处理，当选中的图表类型系列数为 1 的时候，自动添加趋势线
        /// </summary>
        /// <param name="args"> 自定义参数 </param>
        /// <returns> 返回true或者false </returns>
        protected override bool OnRun(RunEventArgs args)
        {
            // The option actor is recognised by its type, because its action ID is the same as the
            // linear actor's. The flag is written into item 512 and decides whether line-range
            // forms execute anything.
            bool isOptionActor = (this is ChartTrendlineOptionActor);

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            HwordUIHelper pHwordUIHelper = HwordFrame.GetUIHelper();
            if (pHwordUIHelper == null)
            {
                return false;
            }

            int nActionId = this.actionId;
            // The created action is used only to load defaults into sTrendline. The actual run
            // goes through ExecuteSetAction with the same ID.
            TalretecAction talretecAction = HwordFrameManager.Instance.ActiveFrame.CreateAction(nActionId);
            if (talretecAction == null)
            {
                return false;
            }

            TalretecParameterSet sTrendline = new TalretecParameterSet(515);
            talretecAction.GetDefault(sTrendline);

            // Forms 100–999 set isPieSelected and forms 10000–35999 set isLineSelected. With both
            // flags false the form is anything else, which is the only case that may show the
            // series dialog.
            int formID = activeFrame.Marker.GetSelectedChartForm();
            bool isPieSelected = false;// 饼图类型
            bool isLineSelected = false;  // 是线类型

            if (formID >= 100 && formID < 1000)
            {
                isPieSelected = true;
            }
            else if (formID >= 10000 && formID < 36000)
            {
                isLineSelected = true;
            }

            // This starts true only for the option actor on a 10000–35999 form. That case executes
            // nothing, yet still returns success and opens the pane. Every other case starts false
            // and takes the result of ExecuteSetAction if the action runs.
            bool bRet = isLineSelected && isOptionActor;
            sTrendline.SetUInt(512, 9, isOptionActor ? 1 : 0);
            // The dialog appears only for forms outside both ranges with more than one series. For
            // example, form 5000 with three series asks the user, while a pie form with three
            // series skips the dialog and takes the else branch.
            if (!(isPieSelected || isLineSelected) && pHwordUIHelper.GetChartSeriesCount() > 1)
            {
                int nTrendlineSeries = -1;
                AddTrendlineDlg dlg = new AddTrendlineDlg(HwordApp.ControlEngine, 515, true);
                dlg.Set = sTrendline;
                // Cancelling, or a dialog set without item 0, executes nothing. Because
                // isLineSelected is false in this branch, the inner check always passes once a
                // series is chosen. On cancel, bRet stays false and the pane is not opened.
                if (dlg.ShowDialog() == true && dlg.Set.ItemExist(0))
                {
                    nTrendlineSeries = dlg.Set.GetInt(0);
                    sTrendline.SetUInt(513, 9, nTrendlineSeries); //趋势线目标系列

                    if (!(isLineSelected && isOptionActor))
                    {
                        bRet = activeFrame.ExecuteSetAction(nActionId, sTrendline);
                    }
                }

                dlg.Dispose();
                dlg = null;
            }
            else
            {
                // Without the dialog, the target starts as no series. A single-series chart is
                // pointed at series 0 instead before the action runs. The option actor on a
                // 10000–35999 form skips execution entirely.
                sTrendline.SetUInt(513, 9, -1); //-1表示没选中任何主题
                if (!(isLineSelected && isOptionActor))
                {
                    if (pHwordUIHelper.GetChartSeriesCount() == 1)
                    {
                        sTrendline.SetUInt(513, 9, 0);
                    }

                    bRet = activeFrame.ExecuteSetAction(nActionId, sTrendline);
                }
            }

            // The pane opens after a successful add, or for the option actor when a line form is selected.
            if (bRet)
            {
                ShowWorkspace(true);
            }

            // The parameter set is disposed on every path that created it. All the early returns
            // above happen before it exists.
            sTrendline.Dispose();
            sTrendline = null;
            return bRet;
        }
    }

    /// <summary>
    /// Takes the defaults of action 47669, sets target item 513 to -1 and hands that set to the
    /// base HwordActor.OnExecute. The set passed in is not used.
    /// </summary>
    internal class ChartTrendlineNoneActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            TalretecAction pTrendlineNoneAction = HwordFrameManager.Instance.ActiveFrame.CreateAction(47669);
            if (pTrendlineNoneAction == null)
            {
                return false;
            }

            TalretecParameterSet sTrendline = new TalretecParameterSet(515);
            pTrendlineNoneAction.GetDefault(sTrendline);

            sTrendline.SetUInt(513, 9, -1);
            bool bRet = base.OnExecute(sTrendline);

            sTrendline.Dispose();
            sTrendline = null;
            return bRet;
        }
    }

    internal class ChartTrendlineLinearActor : ChartTrendlineBaseActor
    {
        public ChartTrendlineLinearActor()
            : base(47670)
        { }
    }

    internal class ChartTrendlineExpActor : ChartTrendlineBaseActor
    {
        public ChartTrendlineExpActor()
            : base(47671)
        { }
    }

    internal class ChartTrendlineLinearForecastActor : ChartTrendlineBaseActor
    {
        public ChartTrendlineLinearForecastActor()
            : base(47672)
        { }
    }

    internal class ChartTrendlineMovingAvgActor : ChartTrendlineBaseActor
    {
        public ChartTrendlineMovingAvgActor()
            : base(47673)
        { }
    }

    /// <summary>
    /// Inherits action 47670 from ChartTrendlineLinearActor. OnRun recognises this type, writes 1
    /// into item 512 and opens the pane even when no trendline is added.
    /// </summary>
    internal class ChartTrendlineOptionActor : ChartTrendlineLinearActor
    {
        public ChartTrendlineOptionActor() : base()
        {

        }
    }


    internal class ChartErrorBarBaseActor : ChartAnalyzeLineBaseActor
    {
        /// <summary>
        /// 误差线动作ID
        /// </summary>
        protected int actionId = -1;

        protected ChartErrorBarBaseActor(int actionId)
        {
            this.actionId = actionId;
        }

        /// <summary>
        /// Unlike the trendline base, error bar types never show the series dialog or the pane. The
        /// action's defaults are loaded, the target is set to -1 and the action runs once. The
        /// subclasses differ only in their IDs, 47679 to 47682.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            HwordUIHelper pHwordUIHelper = HwordFrame.GetUIHelper();
            if (pHwordUIHelper == null)
            {
                return false;
            }

            int nActionId = this.actionId;
            TalretecAction talretecAction = HwordFrameManager.Instance.ActiveFrame.CreateAction(nActionId);
            if (talretecAction == null)
            {
                return false;
            }

            TalretecParameterSet sErrorBar = new TalretecParameterSet(515);
            talretecAction.GetDefault(sErrorBar);
            sErrorBar.SetUInt(513, 9, -1); //-1表示没选中任何主题

            bool bRet = activeFrame.ExecuteSetAction(nActionId, sErrorBar);

            sErrorBar.Dispose();
            sErrorBar = null;

            return bRet;
        }
    }

    /// <summary>
    /// 误差线无类型
    /// </summary>
    internal class ChartErrorBarNoneActor : ChartErrorBarBaseActor
    {
        public ChartErrorBarNoneActor()
            : base(47679)
        { }
    }

    /// <summary>
    /// 误差线标准误差线类型
    /// </summary>
    internal class ChartErrorBarStandardActor : ChartErrorBarBaseActor
    {
        public ChartErrorBarStandardActor()
            : base(47680)
        { }
    }

    /// <summary>
    /// 误差线百分比误差线类型
    /// </summary>
    internal class ChartErrorBarPercentActor : ChartErrorBarBaseActor
    {
        public ChartErrorBarPercentActor()
            : base(47681)
        { }
    }

    /// <summary>
    /// 误差线标准差误差线类型
    /// </summary>
    internal class ChartErrorBarDeviationActor : ChartErrorBarBaseActor
    {
        public ChartErrorBarDeviationActor()
            : base(47682)
        { }
    }


    internal class ChartErrorBarOptionActor : ChartAnalyzeLineBaseActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            HwordUIHelper pHwordUIHelper = HwordFrame.GetUIHelper();
            if (pHwordUIHelper == null)
            {
                return false;
            }

            // The option actor uses a fixed action ID instead of a constructor argument.
            int nActionId = 47683;
            TalretecAction talretecAction = HwordFrameManager.Instance.ActiveFrame.CreateAction(nActionId);
            if (talretecAction == null)
            {
                return false;
            }

            TalretecParameterSet sErrorBar = new TalretecParameterSet(515);
            talretecAction.GetDefault(sErrorBar);

            // Here the second range is 36000–39999, not the trendline's 10000–35999. A form in
            // that range skips execution but still opens the pane.
            int formID = activeFrame.Marker.GetSelectedChartForm();
            bool isPieSelected = false;// 饼图类型
            bool isLineSelected = false;  // 是线类型

            if (formID >= 100 && formID < 1000)
            {
                isPieSelected = true;
            }
            else if (formID >= 36000 && formID < 40000)
            {
                isLineSelected = true;
            }

            // bRet starts true, so a cancelled dialog or a skipped execution still returns true.
            // Only ExecuteSetAction can turn it false.
            bool bRet = true;
            if (!(isPieSelected || isLineSelected) && pHwordUIHelper.GetChartSeriesCount() > 1)
            {
                int nErrBarSeries = -1;
                AddTrendlineDlg dlg = new AddTrendlineDlg(HwordApp.ControlEngine, 515, false);
                dlg.Set = sErrorBar;
                if (dlg.ShowDialog() == true && dlg.Set.ItemExist(0))
                {
                    nErrBarSeries = dlg.Set.GetInt(0);
                    sErrorBar.SetUInt(513, 9, nErrBarSeries); //误差线目标系列
                    if (!isLineSelected)
                    {
                        bRet = activeFrame.ExecuteSetAction(nActionId, sErrorBar);
                    }
                }

                dlg.Dispose();
                dlg = null;
            }
            else
            {
                sErrorBar.SetUInt(513, 9, -1); //-1表示没选中任何主题
                if (!isLineSelected)
                {
                    bRet = activeFrame.ExecuteSetAction(nActionId, sErrorBar);
                }
            }

            // Unlike the trendline path, the error bar tab opens regardless of bRet.
            ShowWorkspace(false);

            sErrorBar.Dispose();
            sErrorBar = null;

            return bRet;
        }
    }
}
