using Talretec.Controls;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// The control engine that the presentation controls take their strings, images and skin
    /// from. The program sets Engine once it has created its control engine.
    /// </summary>
    public sealed class LanneliaControlEngineSite
    {
        private static readonly LanneliaControlEngineSite s_Instance = new LanneliaControlEngineSite();

        private LanneliaControlEngineSite()
        {
        }

        public static LanneliaControlEngineSite Instance
        {
            get { return s_Instance; }
        }

        public Engine Engine { get; set; }
    }
}
