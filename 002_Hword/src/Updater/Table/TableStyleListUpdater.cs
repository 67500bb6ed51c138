/*
 * Drives the owner-drawn table-style gallery, which has two groups. The id "IDC_General" maps to
 * category 0 with 2 items; any other id maps to category 1 with 36 items. OnGetGroupIndex fetches
 * the current style index for the category from the UI helper and caches it in currentIndex.
 * OnGetSelectedIndex only returns that cache, so it is current only if OnGetGroupIndex ran first
 * for the same id.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using static Talretec.Controls.Data;
using Talretec.Foundation;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Table
{
    class TableStyleListUpdater : HwordListOwnerDrawUpdater
    {
        protected int currentIndex = -1;

        public TableStyleListUpdater()
        {
            this.ImageWidth = 56;//IDB_08_5_TABLESTYLE_PREVIEW
            this.ImageHeight = 41;//IDB_08_5_TABLESTYLE_PREVIEW
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            // Without an active frame the base refresh is skipped and the gallery keeps its
            // current contents.
            base.OnUpdate(widget, flag);
        }

        protected override int OnGetGroupIndex(string id)
        {
            // Reset first, so a missing UI helper leaves -1 rather than a stale index from the
            // previous group.
            currentIndex = -1;

            int Category = 0;
            if (id == "IDC_General")
            {
                Category = 0;
            }
            else
            {
                Category = 1;
            }

            HwordAppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();

            if (uiHelper == null)
                return Category;

            currentIndex = uiHelper.GetCurTableStyleIndex(Category);

            return Category;
        }

        /// <summary>
        /// A forced refresh goes through the same active-frame check, passing -1 as the flag.
        /// </summary>
        protected override void ForcedUpdate(Widget widget)
        {
            OnUpdate(widget,-1);
        }

        protected override int OnGetItemCount(string id)
        {
            if(id == "IDC_General")
            {
                return 2;
            }
            else
            {
                return 36;
            }
        }
        protected override int OnGetSelectedIndex(string id)
        {
            return currentIndex;
        }

        protected override bool IsOwnerDrawItemClear()
        {
            return false;
        }
    }
}
