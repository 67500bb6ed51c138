// Stand-in for the engine's add-on registry (TalretecOfficeModule): no add-on is installed here, so none registers actions.
namespace TalretecOfficeModule
{
    public enum AddonModuleProgramType
    {
        Presentation = 2
    }

    public static class AddonManagerUtilProxy
    {
        /// <summary>
        /// The number of enabled add-on modules for the program; none are installed.
        /// </summary>
        public static int GetEnabledModuleCount(AddonModuleProgramType programType)
        {
            return 0;
        }
    }

    /// <summary>
    /// The actions add-ons register, by their automation id. Add-on action ids start at
    /// GetAddonActionIdStart; as no add-on is installed, no id is registered and each maps to 0.
    /// </summary>
    public static class AddonActionManagerProxy
    {
        private const int AddonActionIdStart = 0xE000;

        public static int GetAddonActionIdStart()
        {
            return AddonActionIdStart;
        }

        public static int GetActionId(string aid)
        {
            return 0;
        }
    }
}
