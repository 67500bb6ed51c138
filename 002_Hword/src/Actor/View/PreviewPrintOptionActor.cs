using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using System;

namespace Hword.Actor.View
{
    /// <summary>
    /// Base class for the print-preview check items. Each subclass sets option to one bit or a set
    /// of bits in the document print option that it hides.
    /// </summary>
    class PreviewPrintOptionActor : HwordFrameActor
    {
        /// <summary>
        /// Flag values that combine with OR. A set bit hides that kind of object in preview.
        /// </summary>
        public enum Option
        {
            // 그리기 개체 : 1
            INVISIBLE_SHAPE = 1, // 안인쇄
            // 그림 개체 : 2
            INVISIBLE_PICTURE = 2,
            // 메모 개체 : 4 이면서 8
            INVISIBLE_COMMENT = 4,
            INVISIBLE_BALLOON_HELP = 8,
            // 형광펜 개체 : 16
            INVISIBLE_HIGHILIGHT = 16,
            // 용지 윤곽선 : 32
            INVISIBLE_PAGE_OUTLINE = 32,
            INVISIBLE_MEMO = INVISIBLE_COMMENT | INVISIBLE_BALLOON_HELP,
        }

        #region Object members

        protected int option { get; set; }

        public PreviewPrintOptionActor()
        {
            option = 0;
        }

        #endregion  // Object members

        #region HwordActor members

        protected override bool OnRun(RunEventArgs args)
        {
            Check check = args.Sender as Check;
            if (check == null) return false;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null) return false;

            HwordAppModule.HwordMarkerProxy markerProxy = frame.Marker;
            if (markerProxy == null) return false;


            int opt = frame.Document.GetPrintOption();
            // A checked box clears the bits and an unchecked box sets them. Subtracting only
            // happens when all of option's bits are set; otherwise the bits are set with OR, so
            // a partly set INVISIBLE_MEMO does not carry into other bits.
            if ((opt & option) == option)
            {
                opt -= (check.IsChecked == true ? option : 0);
            }
            else
            {
                opt |= (check.IsChecked == true ? 0 : option);
            }

            frame.Document.SetPrintOption(opt);
            // Redraws the view so the new option shows at once.
            frame.ActiveView.GetViewProxy().SetDrawContent(true);
            return true;
        }

        #endregion  // HwordActor members
    }
}
