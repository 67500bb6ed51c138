using System;
using HslAppModule;

namespace Hsl.RemoteControl
{
    /// <summary>
    /// Remote control of a running show: made by the frame's show manager when a show starts and
    /// disposed with it. CreateShowControlManager binds it to the frame proxy whose show it
    /// drives; Next, Previous and End run the show's actions on that frame.
    /// </summary>
    public sealed class HslShowControlManager : IDisposable
    {
        // Show navigation actions of the running show (commands ShowNext, ShowPrevious and
        // QuitRunShow).
        private const int ActionShowNext = 34504;
        private const int ActionShowPrev = 34503;
        private const int ActionQuitShow = (int)FrameType.FrameSlideshowType;

        private HslFrame frameUI;
        private bool disposed;

        public HslShowControlManager(HslFrame frameUI)
        {
            this.frameUI = frameUI;
        }

        public HslFrameProxy FrameProxy { get; private set; }

        /// <summary>
        /// True once bound to a frame proxy, until disposed.
        /// </summary>
        public bool IsCreated
        {
            get { return !disposed && FrameProxy != null; }
        }

        public void CreateShowControlManager(HslFrameProxy frameProxy)
        {
            if (disposed)
            {
                return;
            }
            FrameProxy = frameProxy;
        }

        public bool Next()
        {
            return Run(ActionShowNext);
        }

        public bool Previous()
        {
            return Run(ActionShowPrev);
        }

        public bool End()
        {
            return Run(ActionQuitShow);
        }

        private bool Run(int actionId)
        {
            return IsCreated && frameUI != null && frameUI.ExecuteAction(actionId);
        }

        public void Dispose()
        {
            FrameProxy = null;
            frameUI = null;
            disposed = true;
        }
    }
}
