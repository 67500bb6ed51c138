
/*
 * Sets preview check boxes from the document's print-option bit mask. Each subclass stores one
 * Option mask in option. OnUpdate clears the check when every bit of that mask is set in
 * GetPrintOption, and checks the box otherwise.
 */
using Hword;

using Talretec.Foundation;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class PreviewPrintOptionUpdater : HwordUpdater
    {
        public enum Option
        {
            INVISIBLE_SHAPE = 1,//SMBV_BITMASK_INVISIBLE_SHAPE
            INVISIBLE_PICTURE = 2,//SMBV_BITMASK_INVISIBLE_PICTURE
            INVISIBLE_COMMENT = 0x4,//SMBV_BITMASK_INVISIBLE_COMMENT
            INVISIBLE_BALLOON_HELP = 0x8,//SMBV_BITMASK_INVISIBLE_BALLOON_HELP
            INVISIBLE_HIGHILIGHT = 0x10,//SMBV_BITMASK_INVISIBLE_HIGHILIGHT
            INVISIBLE_PAGE_OUTLINE = 0x20,//SMBV_BITMASK_INVISIBLE_PAGE_OUTLINE
            /// <summary>
            /// INVISIBLE_MEMO combines the 0x4 and 0x8 bits, so PreviewCommentUpdater is unchecked
            /// only when both bits are set.
            /// </summary>
            INVISIBLE_MEMO = 0xC, //(INVISIBLE_COMMENT | INVISIBLE_BALLOON_HELP)
        }
        protected int option { get; set; }

        public PreviewPrintOptionUpdater()
        {
            // With the base value 0, the test (n & 0) == 0 always holds, so a plain
            // PreviewPrintOptionUpdater is always unchecked.
            this.option = 0;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            Check check = widget as Check;
            if (check == null)
                return;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            HwordAppModule.HwordMarkerProxy markerProxy = frame.Marker;
            // The marker is only null-checked here; the option value itself comes from
            // frame.Document.
            if (markerProxy == null)
                return;

            int nOption = frame.Document.GetPrintOption();
            // Example: print option 0x0C with option 0xC gives 0xC == 0xC, so the box is
            // unchecked. Print option 0x04 gives 0x4, not 0xC, so the box is checked.
            check.IsChecked = !((nOption & this.option) == this.option);
        }
    }

    class PreviewDrawingObjectUpdater : PreviewPrintOptionUpdater
    {
        public PreviewDrawingObjectUpdater()
        {
            this.option = (int)Option.INVISIBLE_SHAPE;
        }
    }

    class PreviewPictureObjectUpdater : PreviewPrintOptionUpdater
    {
        public PreviewPictureObjectUpdater()
        {
            this.option = (int)Option.INVISIBLE_PICTURE;
        }
    }

    class PreviewTextMarkerColorUpdater : PreviewPrintOptionUpdater
    {
        public PreviewTextMarkerColorUpdater()
        {
            this.option = (int)Option.INVISIBLE_HIGHILIGHT;
        }
    }

    class PreviewCommentUpdater : PreviewPrintOptionUpdater
    {
        public PreviewCommentUpdater()
        {
            this.option = (int)Option.INVISIBLE_MEMO;
        }
    }
}
