namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// A program's side of syncing its options with the cloud space: it applies, saves, backs up,
    /// deletes and restores its local options when the space asks, and tells whether documents in
    /// the space are auto-saved while idle.
    /// </summary>
    public class TalretecSpaceConfigManager
    {
        /// <summary>
        /// Minutes between idle auto-saves of documents in the space.
        /// </summary>
        public const int DefaultIdleAutoSaveOnlineInterval = 10;

        public bool IdleAutoSaveOnline { get; set; }

        public int IdleAutoSaveOnlineInterval { get; set; }

        public TalretecSpaceConfigManager()
        {
            IdleAutoSaveOnline = false;
            IdleAutoSaveOnlineInterval = DefaultIdleAutoSaveOnlineInterval;
        }

        public bool IsIdleAutoSaveOnline()
        {
            return IdleAutoSaveOnline;
        }

        public int GetIdleAutoSaveOnlineInterval()
        {
            return IdleAutoSaveOnlineInterval;
        }

        /// <summary>Loads the options from the program's configuration.</summary>
        public virtual void OnApplyConfigs()
        {
        }

        /// <summary>Writes the options to the program's configuration.</summary>
        public virtual void OnSaveConfigs()
        {
        }

        /// <summary>Keeps the local options aside before the space's replace them.</summary>
        public virtual void OnBackUpLocalConfigs()
        {
        }

        /// <summary>Drops the local options kept aside.</summary>
        public virtual void OnDeleteLocalConfigs()
        {
        }

        /// <summary>Brings back the local options kept aside.</summary>
        public virtual void OnRestoreLocalConfigs()
        {
        }

        /// <summary>Called after the auto-save settings changed.</summary>
        public virtual void OnChangedAutosaveConfigs()
        {
        }
    }
}
