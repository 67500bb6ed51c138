/*
 * Backs the owner-drawn text box template gallery, which has a fixed 12 items of 108 by 133
 * pixels. OnInit binds the gallery to the floating text box command, and no item is marked
 * selected. OnIsEnable decides availability from the marker's selection and story.
 */
using Talretec.Controls;
using static Talretec.Controls.Framework;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Insert
{
    class InsertTextBoxTemplateUpdater : HwordListOwnerDrawUpdater
    {
        public InsertTextBoxTemplateUpdater() 
        {
            ImageWidth = 108;
            ImageHeight = 133;
        }

        protected override int OnGetItemCount(string id)
        {
            return 12;
        }

        protected override void OnInit(Widget widget)
        {
            ActionID = (int)ComCommandIDDef.InsertFloatingTextBox;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }

        protected override bool OnIsEnable()
        {

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            HwordMarkerProxy marker = frame.Marker;
            if (marker == null)
                return false;

            SelectionType selionType = marker.GetSelectionType();
            // A selected shape that already contains a text box disables it. Other objects go on
            // to the story checks.
            if (selionType == SelectionType.selOb)
            {
                if (marker.HasTextboxInSeletedShape())
                    return false;
            }

            StoryType storyType = marker.GetStoryType();
            var ret = true;
            // Outside these six stories, it is enabled only if the caret is not in math and
            // content controls allow editing. Inside them, && short-circuits and skips both marker
            // calls.
            if (storyType == StoryType.StoryType_Header || storyType == StoryType.StoryType_Footer || storyType == StoryType.StoryType_Cell || storyType == StoryType.StoryType_CellRef
                || storyType == StoryType.StoryType_Endnote || storyType == StoryType.StoryType_Footnote)
                ret = false;

            return ret && !marker.IsInMathRange() && marker.CanEditContentControl();
        }
    }
}
