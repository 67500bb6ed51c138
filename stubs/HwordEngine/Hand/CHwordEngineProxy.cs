// Stand-in for the engine object: the licence is never reported valid (no licence engine here), actions are always available.
namespace HwordAppModule
{
    public partial class CHwordEngineProxy
    {
        /// <summary>
        /// The stand-in has no licence to check, so it reports the licence as expired.
        /// </summary>
        public bool IsLicenseExpired()
        {
            return true;
        }

        public bool CheckActionEnable(int actionId)
        {
            return true;
        }
    }

    public partial class CHwordEngineSiteProxy
    {
        public void SetOnlineAutoSave(bool enable)
        {
            StandInState.Set(this, "OnlineAutoSave", enable);
        }

        public bool GetOnlineAutoSave()
        {
            return StandInState.Get<bool>(this, "OnlineAutoSave");
        }
    }
}
