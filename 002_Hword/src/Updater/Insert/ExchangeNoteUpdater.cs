/*
 * Sets the exchange-note button's caption from the marker's story type, then runs the base update.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Insert
{
    class ExchangeNoteUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // A widget that is not a Button, a missing frame or a missing marker returns early and
            // also skips base.OnUpdate.
            Button btn = widget as Button;
            if (btn == null)
                return;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;
            HwordMarkerProxy marker = frame.Marker;
            if (marker == null)
                return;

            StoryType type = marker.GetStoryType();
            bool isFootnoteOrEndNote = (type == StoryType.StoryType_Footnote || type == StoryType.StoryType_Endnote);
            // A footnote story gets the footnote-to-endnote caption, an endnote story gets the
            // endnote-to-footnote caption, and any other story gets the generic caption.
            if (isFootnoteOrEndNote && type == StoryType.StoryType_Footnote)
            {
                btn.Caption = HwordApp.StringManager.GetString("IDS_FootnoteToEndnote");
            }
            else if (isFootnoteOrEndNote && type == StoryType.StoryType_Endnote)
            {
                btn.Caption = HwordApp.StringManager.GetString("IDS_EndnoteToFootnote");
            }
            else
            {
                btn.Caption = HwordApp.StringManager.GetString("IDS_ExchangeNote"); 
            }

            // Called last, after the caption has been chosen.
            base.OnUpdate(widget, flag);
        }
    }

}
