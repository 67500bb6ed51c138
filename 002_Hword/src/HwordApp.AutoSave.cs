namespace Hword
{
    public sealed partial class HwordApp
    {
        /// <summary>
        /// Online documents are saved back automatically only while the online services are in
        /// use; the engine is told again whenever that may have changed (engine start, account menu
        /// closed).
        /// </summary>
        public void InitOnlineAutoSave()
        {
            if (EngineSiteProxy == null)
            {
                return;
            }
            bool enable = !Framework.IsOption("DisableOnlineService") && !Framework.IsOption("DisableDramezaSpace");
            EngineSiteProxy.SetOnlineAutoSave(enable);
        }
    }
}
