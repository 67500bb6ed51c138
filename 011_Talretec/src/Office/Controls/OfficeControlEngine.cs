using Talretec.Controls;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Dlg;

namespace Talretec.Office.Controls
{
    /// <summary>
    /// The control engine of the office programs: the common engine with the office framework and
    /// the managers the office widgets and dialogs share (font lists, space configuration).
    /// </summary>
    public class OfficeControlEngine : Talretec.Controls.Engine
    {
        /// <summary>
        /// Font categories and font type images for the font name combos and font dialogs.
        /// </summary>
        public FontListInfoManager FontListInfoManager { get; private set; }

        /// <summary>
        /// The default fonts of the user interface culture.
        /// </summary>
        public CultureFontManager CultureFontManager { get; private set; }

        /// <summary>
        /// Set by the program when it syncs its options with the cloud space; null otherwise.
        /// </summary>
        public TalretecSpaceConfigManager TalretecSpaceConfigManager { get; set; }

        /// <summary>
        /// The flags are the base engine's; a given framework replaces the one the engine would
        /// create, and without one an OfficeFramework is created when isCreateFramework is set.
        /// </summary>
        public OfficeControlEngine(OfficeFramework framework, bool isCreateFramework, bool isCreateRecentManager,
            bool isCreateContextMenuManager, bool isCreateCompatManager, bool isActiveXMode)
            : base(false, isCreateRecentManager, isCreateContextMenuManager, isCreateCompatManager, isActiveXMode)
        {
            if (framework != null)
            {
                Framework = framework;
            }
            else if (isCreateFramework)
            {
                Framework = new OfficeFramework();
            }

            FontListInfoManager = new FontListInfoManager(this);
            CultureFontManager = new CultureFontManager(this);
        }
    }
}
