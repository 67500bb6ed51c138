/*
 * Page-layout widgets run through these actors when a cover, watermark, header or footer entry is
 * picked, a background fill color is chosen, or the background workspace is toggled. The list
 * actors share one path. Each takes the active frame and reads the selected index from the sending
 * widget. It then hands the frame proxy, an action id, a group index and that item index to
 * HwordFrameWidgetEventHandleHelper.OnGroupItemSelected and returns its result. A missing frame, a
 * wrong sender type or an empty selection ends the run with false before anything is sent. The two
 * color actors build the same nested parameter set from a ColorInfo, and the toggle actor only
 * names its workspace.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using HwordAppModule;
using HwordDefine;
using HwordDefine.Default;
using Hword.Util;
using TalretecParameterSetModule;

namespace Hword.Actor.Page
{
    class PageCoverListActor : HwordSelectEditableActor
    {
        /// <summary>
        /// The cover list sends the selection as the item index in group 0. With no active frame, a
        /// sender that is not a List, or no selection (index -1), it returns false and nothing is
        /// dispatched.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            List list = args.Sender as List;
            if (list == null)
                return false;

            int nSelectedIndex = list.SelectedIndex;
            if (nSelectedIndex < 0)
                return false;

            return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, WordDefine.ACT_COVER_CREATE, 0, nSelectedIndex);
        }
    }

    class BackgroundFillColorListActor : HwordColorPickerActor
    {
        public BackgroundFillColorListActor()
            : base(FrameProperty.PROPERTY_WORKSPACE_FILL_COLOR)
        {
        }

        /// <summary>
        /// Builds an outer set for the fill view and nests the converted color set under the
        /// advance fill color item. The nested set is disposed right after it is attached. The
        /// outer set is returned undisposed, so the caller is left holding it.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_FILL_FILLET_VIEW);
            TalretecParameterSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            setParameter.SetItemSet(WordDefine.OPT_FRAME_ADVANCE_FILL_COLOR, colorSet);
            colorSet.Dispose();
            colorSet = null;

            return setParameter;
        }
    }

    class BackgroundWorkspaceToggleActor : HwordWorkspaceToggleActor
    {
        public BackgroundWorkspaceToggleActor()
        {
            // Only the workspace id differs from the base toggle actor; it picks which workspace
            // this actor toggles.
            WorkspaceId = "IDC_Background";
        }
    }
    class BackgroundFillZoneHeaderColorActor : HwordColorButtonActor
    {
        public BackgroundFillZoneHeaderColorActor()
            : base(FrameProperty.PROPERTY_WORKSPACE_FILL_COLOR, string.Empty)
        {
        }

        /// <summary>
        /// Produces the same set as the fill color picker above, so the header button and the list
        /// apply the color through one engine item.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_FILL_FILLET_VIEW);
            TalretecParameterSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            setParameter.SetItemSet(WordDefine.OPT_FRAME_ADVANCE_FILL_COLOR, colorSet);
            colorSet.Dispose();
            colorSet = null;

            return setParameter;
        }
    }

    class WaterMarkListActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Overwritten with the command type of each run, before the sender is checked.
        /// </summary>
        CommandType commandType = CommandType.None;

        protected override bool OnRun(RunEventArgs args)
        {
            System.Console.WriteLine("WaterMarkListActor");
            if (args == null)
                return false;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            commandType = args.CommandType;


            ITalretecSelectEditable selectEditable = args.Sender as ITalretecSelectEditable;
            if (selectEditable == null)
                return false;

            // The group index comes from OnGetGroupIndex, which in this class returns 0 for every
            // id. An item index of -1 means no watermark is selected.
            int groupIndex = OnGetGroupIndex(selectEditable.Id);
            if (groupIndex == -1)
                return false;

            int itemIndex = selectEditable.SelectedIndex;
            if (itemIndex == -1)
                return false;
            // OnModifyIndex may rewrite both indices through ref before dispatch, so the values
            // sent are the adjusted ones rather than the raw widget selection.
            OnModifyIndex((selectEditable as Widget), selectEditable.Id, ref groupIndex, ref itemIndex);
       
            return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, WordDefine.ACT_BACKGROUND_VIEW_WATERMARK_SELECTED, groupIndex, itemIndex);
        }

        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }
    }

    class HeaderListActor : HwordSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            List list = args.Sender as List;
            if (list == null)
                return false;

            int nSelectedIndex = list.SelectedIndex;
            if (nSelectedIndex < 0)
                return false;

            // Header and footer lists use the same single-group dispatch as the cover list and
            // differ only in the action id they send.
            return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, WordDefine.ACT_VIEW_GROUND_HEADER_FOOTER_SUNKEN_RILIEVO_SELECTED, 0, nSelectedIndex);
        }
    }

    class FooterListActor : HwordSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            List list = args.Sender as List;
            if (list == null)
                return false;

            int nSelectedIndex = list.SelectedIndex;
            if (nSelectedIndex < 0)
                return false;

            return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 54091, 0, nSelectedIndex);
        }
    }
}
