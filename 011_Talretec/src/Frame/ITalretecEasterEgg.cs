using System;

namespace Talretec.Frame
{
    /// <summary>
    /// The event theme a FrameEngine may carry (see FrameEngine.InitEasterEgg). FrameManager asks
    /// for its theme name when the UxXml changes, so the theme and its skin switch together.
    /// </summary>
    public interface ITalretecEasterEgg : IDisposable
    {
        string GetThemeName();

        /// <summary>Whether the event theme has been started (UserConfigDlg offers it only then).</summary>
        bool IsStarted { get; }
    }
}
