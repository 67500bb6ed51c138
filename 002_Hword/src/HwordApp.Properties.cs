using System;
using Talretec.Office.Controls;
using Talretec.Office.Controls.Widgets;

namespace Hword
{
    public sealed partial class HwordApp
    {
        /// <summary>
        /// Ids of the program's own settings kept in the engine site's properties (the save
        /// dialog's "save and open" check is stored under 135).
        /// </summary>
        public enum PropID
        {
            Save_AndOpen = 135,
        }

        /// <summary>
        /// Properties of the letter wizard's greeting texts kept in the engine site.
        /// </summary>
        public enum PropertyId
        {
            HPP_Category = 0x1701,
            HPP_Item = 0x1702,
            HPP_Greeting = 0x1703,
            HPP_MonthGreeting = 0x1704,
            HPP_OpeningGreeting = 0x1705,
            HPP_Appreciation = 0x1706,
        }

        /// <summary>
        /// Online documents are saved back automatically only while the online services are in
        /// use; the engine is told again whenever that may have changed (engine start, account menu
        /// closed).
        /// </summary>
        public void InitOnlineAutoSave()
        {
            if (EngineSiteProxy == null)
            {
                return;
            }
            bool enable = !Framework.IsOption("DisableOnlineService") && !Framework.IsOption("DisableDramezaSpace");
            EngineSiteProxy.SetOnlineAutoSave(enable);
        }

        /// <summary>
        /// The font list is read again from the engine each time the font name combo opens, so
        /// fonts installed meanwhile show up in their categories.
        /// </summary>
        private static void FontNameCombo_DropDownOpened(object sender, EventArgs eventArgs)
        {
            FontNameCombo fontNameCombo = sender as FontNameCombo;
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (fontNameCombo == null || frame == null || frame.FrameProxy == null)
            {
                return;
            }
            OfficeControlEngine engine = ControlEngine as OfficeControlEngine;
            engine.FontListInfoManager.SetFontListInfo(frame.FrameProxy.GetFontListInfo());
            engine.FontListInfoManager.Init();
            fontNameCombo.CreateCategories();
        }
    }
}
