using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Tooltip showing a command caption, shortcut, description and help image.
    /// </summary>
    public sealed class HelpToolTip : ToolTip
    {
        public HelpToolTip(Engine engine)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }
    }
}
