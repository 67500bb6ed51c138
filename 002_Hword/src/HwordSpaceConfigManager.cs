using System.Linq;

using Talretec.Office.Controls.Manager;

namespace Hword
{
	/// <summary>
	/// 应用状态配置的加载与保存
	/// </summary>
    class HwordSpaceConfigManager : TalretecSpaceConfigManager
    {
        /// <summary>
        /// Applying configs and restoring the local backup both just reload app state from the
        /// engine.
        /// </summary>
        public override void OnApplyConfigs()
        {
            HwordApp.Instance.EngineSiteProxy.LoadAppState();
        }

        /// <summary>
        /// save configs to default space
        /// </summary>
        public override void OnSaveConfigs()
        {
            HwordApp.Instance.EngineSiteProxy.SaveAppState();
        }

        /// <summary>
        /// restore configs from backup in local space
        /// </summary>
        public override void OnRestoreLocalConfigs()
        {
            HwordApp.Instance.EngineSiteProxy.LoadAppState();
        }

        /// <summary>
        /// backup configs into local space
        /// </summary>
        public override void OnBackUpLocalConfigs()
        {
            HwordApp.Instance.EngineSiteProxy.SaveAppState();
        }
    }
}
