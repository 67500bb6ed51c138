/*
 * Keeps the font name combo in step with the current font. ForcedUpdate calls OnUpdate only when a
 * document is open. OnUpdate writes the current font name into the combo and chooses its type icon
 * through the frame's marker.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;
using static HwordDefine.HwordCoreDef;


namespace Hword.Updater.Format
{
    class FontNameComboUpdater : HwordUpdater
    {
        protected override void ForcedUpdate(Widget widget)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return;
            if (activeFrame.Document == null)
                return;

            OnUpdate(widget, -1);
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;
            Talretec.Office.Controls.Widgets.FontNameCombo combo = widget as Talretec.Office.Controls.Widgets.FontNameCombo;
            if (combo == null)
                return;

            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
                return;

            string curFonstName = "";
            // While the drop-down is open, the text is not touched and curFonstName stays empty,
            // so the icon falls back to index 1.
            if (!combo.IsDropDownOpen)
            {
                curFonstName = helper.GetCurrentFont();
                combo.Text = curFonstName;
            }

            int fonstImageIndex = 1;
            if (curFonstName.Length > 0)
            {
                // GetFontImageIndex receives both the font name and whether it passes the
                // SchemaMinimum safe-font check.
                bool safeFont = helper.IsSafeFont(curFonstName, (int)SafeFontLevel.SchemaMinimum);
                fonstImageIndex = frame.Marker.GetFontImageIndex(curFonstName, safeFont);
            }
            combo.SetTypeIcon(fonstImageIndex);
        }
    }
}
