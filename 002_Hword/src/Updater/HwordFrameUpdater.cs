using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Windows;
using HwordDefine;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Updater
{
    /// <summary>
    /// FrameUpdater 
    /// </summary>
    internal class HwordFrameUpdater : HwordUpdater
    {
        #region UpdateRegulator

        /// <summary>
        /// 상태 갱신
        /// </summary>
        /// <param name="widget"></param>
        protected override void OnUpdate(Widget widget, int flag)
        {

        }

        /// <summary>
        /// 주어진 Action이 현 상태에서 실행될수 있는가를 확인한다.
        /// </summary>
        /// <returns>실행될수 있으면 true, 아니면 false</returns>
        public override bool IsEnabled(HwordCommand command)
        {
            // PreEnabled runs only for a real command, so a null command skips document-level
            // checks here. The action manager is never consulted.
            if (command != null && !PreEnabled(command))
                return false;

            if (command != null && command.ActionId > 0)
            {
                if (HwordApp.Instance.EngineProxy.CheckActionEnable(command.ActionId) == false)
                    return false;
            }

            if (!OnIsEnabled())
                return false;

            return true;
        }
        #endregion Updater
    }
}
