/*
 * Sizes the owner-drawn table preset list and reports its item count, which it gets from the
 * active frame for preset id 35.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using static Talretec.Controls.Data;
using Talretec.Foundation;
using TalretecParameterSetModule;

namespace Hword.Updater.Table
{
    class InsertTablePresetListUpdater : HwordListOwnerDrawUpdater
    {
        public InsertTablePresetListUpdater()
        {
            this.ImageWidth = 358;//IDB_08_3_TTITABLE_PRE_INSERT
            this.ImageHeight = 208;//IDB_08_3_TTITABLE_PRE_INSERT
        }
        protected override int OnGetItemCount(string id)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            // Without an active frame the list reports zero items.
            if (frame == null)
                return 0;

            return frame.GetPresetItemCount(35);
        }
    }
}
