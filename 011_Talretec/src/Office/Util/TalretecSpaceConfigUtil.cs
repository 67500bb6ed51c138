// Stand-in for the cloud space's option sync: no space server is reachable here, so options are never downloaded or uploaded and only the local side runs.
using Talretec.Controls;
using Talretec.Office.Controls;
using Talretec.Office.Controls.Manager;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Moves a program's options between its local configuration and the cloud space through the
    /// program's TalretecSpaceConfigManager.
    /// </summary>
    public static class TalretecSpaceConfigUtil
    {
        public static bool HasTalretecSpaceConfigManager(Talretec.Controls.Engine engine)
        {
            return GetManager(engine) != null;
        }

        /// <summary>
        /// Fetches the options kept in the space and applies them; false when there is no manager
        /// or the space cannot be reached.
        /// </summary>
        public static bool DownloadConfigs(Talretec.Controls.Engine engine)
        {
            return false;
        }

        /// <summary>
        /// Saves the current options and sends them to the space; false when there is no manager or
        /// the space cannot be reached.
        /// </summary>
        public static bool UploadConfigs(Talretec.Controls.Engine engine)
        {
            TalretecSpaceConfigManager manager = GetManager(engine);
            if (manager == null)
            {
                return false;
            }

            manager.OnSaveConfigs();
            return false;
        }

        /// <summary>
        /// Clears the options kept in the space; false when there is no manager or the space cannot
        /// be reached.
        /// </summary>
        public static bool ResetConfigs(Talretec.Controls.Engine engine)
        {
            return false;
        }

        /// <summary>
        /// On signing out the program goes back to the local options it had before the space's
        /// replaced them.
        /// </summary>
        public static void Logout(Talretec.Controls.Engine engine)
        {
            TalretecSpaceConfigManager manager = GetManager(engine);
            if (manager == null)
            {
                return;
            }

            manager.OnRestoreLocalConfigs();
            manager.OnDeleteLocalConfigs();
        }

        private static TalretecSpaceConfigManager GetManager(Talretec.Controls.Engine engine)
        {
            OfficeControlEngine officeEngine = engine as OfficeControlEngine;
            return officeEngine == null ? null : officeEngine.TalretecSpaceConfigManager;
        }
    }
}
