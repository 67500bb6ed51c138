/*
 * Abstract base for an add-in. It requires a frame engine at construction, declares startup and
 * shutdown hooks, and ignores data from the app unless a subclass overrides OnReceiveAppData.
 */
namespace Talretec.Foundation.Interface
{
    using System;
    public abstract class TalretecAddinBase
    {
        public TalretecAddinBase(ITalretecFrameEngine engine)
        {
            if (engine == null)
                throw new ArgumentNullException("TalretecAddinBase 생성 실패");
            FrameEngine = engine;
        }
        public ITalretecFrameEngine FrameEngine { get; private set; }
        protected abstract bool OnStartup();
        protected abstract void OnShutdown();

        /// <summary>
        /// Returns null unless a subclass overrides it.
        /// </summary>
        public virtual string OnReceiveAppData(string data, string senderFrameId)
        {
            return null;
        }
    }
}
