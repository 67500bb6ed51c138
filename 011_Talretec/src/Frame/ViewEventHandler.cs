using System;

namespace Talretec.Frame
{
    /// <summary>
    /// Handler a program registers through FrameManager.RegisterEventHandler for an event of the
    /// view with a given id. It must be a static method: FrameManager re-creates it, from its
    /// Method, as a delegate of the view event's own type when the view is loaded.
    /// </summary>
    public delegate void ViewEventHandler(object sender, EventArgs e);
}
