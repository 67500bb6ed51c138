/*
 * Drives an owner-drawn list of diagram styles. The item count and selection come from the current
 * frame's UI helper, with 0 or -1 when there is no frame or helper. All items are in a single
 * group, images are 64 by 48 with DPI scaling, captions come from string resources, and drawing is
 * scheduled at ContextIdle priority.
 */
using System.Text;
using System.Windows;
using HslAppModule;
using Talretec.Controls.Widgets;
using Hsl.Define;
using Talretec.Controls.Views;

namespace Hsl.Updater.Diagram
{
    class DiagramStyleListUpdater : HslListOwnerDrawUpdater
    {
        public DiagramStyleListUpdater()
            : base()
        {
            ImageWidth = 64;
            ImageHeight = 48;
            ApplyDPI = true;
        }

        protected override System.Windows.Threading.DispatcherPriority GetDispatcherPriority()
        {
            return System.Windows.Threading.DispatcherPriority.ContextIdle;
        }

        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected override int OnGetItemCount(string id)
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return 0;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return 0;

            return uiHelper.GetDiagramStyleCount();
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return -1;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetDiagramStyleIndex();
        }
        protected override string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            // The resource id is a literal 0 followed by the 1-based index: item 0 gives
            // IDS_DiagramStyle01 and item 9 gives IDS_DiagramStyle010.
            return HslApp.StringManager.GetString(string.Format("IDS_DiagramStyle0{0}", itemIndex + 1), false);
        }
    }
}
