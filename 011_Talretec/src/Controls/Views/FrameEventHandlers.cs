using System;
using Talretec.Controls.Native;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// Handler of a frame window's life-cycle events (created, loaded, closed).
    /// </summary>
    public delegate void FrameEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Handler told whether an OLE object became active in place.
    /// </summary>
    public delegate void ActiveOleInPlaceEventHandler(object sender, ItemEventArgs<bool> e);

    /// <summary>
    /// Handler of the frame window's message hook; it may set the result and Handled.
    /// </summary>
    public delegate void WindowMessageProcHandler(object sender, WindowMessageEventArgs e);

    /// <summary>
    /// Handler asked whether a child window under the input point takes the input.
    /// </summary>
    public delegate void PostProcessInputWndHandler(object sender, PostProcessInpuArgs e);
}
