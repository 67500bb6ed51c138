using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Key tip mode of a frame window, switched by Alt and started from the frame's menu tabs,
    /// quick menu and current tool box.
    /// </summary>
    public sealed class FrameMnemonicManager : MnemonicManager
    {
        public FrameMnemonicManager(Engine engine, FrameWindow frame, FrameWindowImpl impl)
            : base(engine, frame)
        {
            this.FrameImpl = impl;
        }

        public FrameWindowImpl FrameImpl { get; private set; }
    }
}
