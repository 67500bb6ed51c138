/*
 * Keeps the text-direction combo in step with the selection. OnInit makes sure the four standard
 * entries exist, then adds or removes a fifth word-art entry depending on whether a chart form is
 * selected. OnGetSelectedIndex turns the helper's text direction straight into an item index, so
 * the entry order in OnInit has to follow the enum's numbering. Both word-art variants map to the
 * one fifth entry.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class TextDirectionComboUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Returns -1 without a frame or helper; otherwise the direction's enum value is the item
        /// index, and the id argument is not consulted.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return -1;

            var textDirection = GetTextDirection();
            // The right-to-left word-art variant has no entry of its own, so it selects the shared
            // word-art item.
            if (textDirection == HslDef.TextVerticalType.TextVerticalType_WordArtVertRtl)
                return ((int)HslDef.TextVerticalType.TextVerticalType_WordArtVert);

            return (int)textDirection;
        }

        protected override void OnInit(Widget widget)
        {
            var combo = widget as Combo;
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return;

            // Filling only an empty combo keeps repeated initialisation from duplicating the
            // standard entries.
            int count = combo.Count;
            if(count == 0)
            {
                combo.Add(new Data(HslApp.StringManager.GetString("IDS_Horizontal")));
                combo.Add(new Data(HslApp.StringManager.GetString("IDS_Vertical")));
                combo.Add(new Data(HslApp.StringManager.GetString("IDS_TextDirectionVertical")));
                combo.Add(new Data(HslApp.StringManager.GetString("IDS_TextDirectionVertical270")));
                // Keeps the local count in step with the four adds, so the word-art check below
                // works on a freshly filled combo.
                count = 4;
            }
            // -1 means no chart form is selected, and the word-art entry is offered only in that
            // case. Example: empty combo with -1 gives 5 items; a later call with a chart form
            // selected and 5 items removes item 4, leaving 4.
            int chartform = helper.GetSelectedChartForm();
            if (chartform == -1 && count == 4)
            {
                combo.Add(new Data(HslApp.StringManager.GetString("IDS_TextDirectionWordArtVertical")));
            }
            else if(chartform != -1 && count == 5)
            {
                combo.RemoveAt(4);
            }
        }
        /// <summary>
        /// Falls back to NotVert when no frame or helper is available; otherwise it casts the
        /// helper's integer to the enum.
        /// </summary>
        private HslDef.TextVerticalType GetTextDirection()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return HslDef.TextVerticalType.TextVerticalType_NotVert;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return HslDef.TextVerticalType.TextVerticalType_NotVert;

            return (HslDef.TextVerticalType)helper.GetTextDirection();
        }
    }
}
