/*
 * Up/down bar commands. Each subclass supplies an action ID, and the shared OnRun executes it with
 * a new, empty 0x203 parameter set without loading the action's defaults. The option actor uses
 * the same ID 47676 as ChartUpDownBarActor. It differs only in making the object property pane
 * visible afterwards.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{

    internal class ChartUpDownBarBaseActor : HwordFrameActor
    {
        protected int actionId = -1;

        protected ChartUpDownBarBaseActor(int actionId)
        {
            this.actionId = actionId;
        }

        /// <summary>
        /// 显示对象属性栏
        /// </summary>
        protected void ShowWorkspace()
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;

            // This only makes the pane visible; unlike the trendline and error bar version, it
            // selects no tab. OnRun has already checked the active frame before calling here.
            FrameWindow frameWindow = activeFrame.FrameWindow;
            if (frameWindow == null)
            {
                return;
            }

            WorkspaceItem workspaceitem = frameWindow.WorkspaceManager.Find("IDC_WORKSPACE_ObjectPropertyDlg", false) as WorkspaceItem;
            if (workspaceitem != null)
            {
                workspaceitem.VisibilityStatus = AttrType.Visibility.Visible;
            }
        }

        protected override bool OnRun(RunEventArgs args)
        {
            bool isOptionActor = (this is ChartUpDownBarOptionActor);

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
            // The created action serves only as an existence check: an ID the frame cannot create
            // returns false before anything runs.
            TalretecAction talretecAction = HwordFrameManager.Instance.ActiveFrame.CreateAction(nActionId);
            if (talretecAction == null)
            {
                return false;
            }
            TalretecParameterSet sUpDownBar = new TalretecParameterSet(0x203);

            bool bRet = activeFrame.ExecuteSetAction(nActionId, sUpDownBar);
            // The pane opens for the option actor even when ExecuteSetAction returned false.
            if (isOptionActor)
            {
                ShowWorkspace();
            }

            sUpDownBar.Dispose();
            sUpDownBar = null;
            return bRet;
        }
    }

    internal class ChartUpDownBarNoneActor : ChartUpDownBarBaseActor
    {
        public ChartUpDownBarNoneActor()
            : base(47675)
        { }
    }

    internal class ChartUpDownBarActor : ChartUpDownBarBaseActor
    {
        public ChartUpDownBarActor()
            : base(47676)
        { }
    }
    internal class ChartUpDownBarOptionActor : ChartUpDownBarBaseActor
    {
        /// <summary>
        /// Uses the same action as ChartUpDownBarActor; OnRun's type check is what adds the pane.
        /// </summary>
        public ChartUpDownBarOptionActor()
            : base(47676)
        { }
    }
}
