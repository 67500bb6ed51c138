/*
 * Runs the theme show action for a selection in one of four named theme lists, packing the list's
 * group number and selected item into a nested list set. It returns false when there is no current
 * frame, the sender is not a List, or the list's Id is not one of the known names.
 */
using Talretec.Controls;
using System.Collections.Generic;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Actor.SlideShow
{
    internal class ThemeShowListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (null == Frame)
                return false;

            List List = args.Sender as List;
            if (null == List)
                return false;

            int GroupIndex = GetGroupIndex(List.Id);
            if (-1 == GroupIndex)
                return false;

            TalretecParameterSet Set = new TalretecParameterSet(SetId);
            {
                TalretecParameterSet ListSet = new TalretecParameterSet(TalretecParameterSetId.ItemSet_List);
                {
                    ListSet.SetUInt(TalretecParameterId.List_GroupIndex, 9, GroupIndex);
                    ListSet.SetUInt(TalretecParameterId.List_ItemIndex, 9, List.SelectedIndex);
                }
                Set.SetItemSet(TalretecParameterId.ItemSet_List, ListSet);
            }

            bool res = Frame.ExecuteSetAction(ActionId, Set);
            // The outer set is disposed once the frame action has returned its result.
            Set.Dispose();
            Set = null;
            return res;
        }

        /// <summary>
        /// Maps a list Id to its group number, so IDC_Season gives 1. Any other Id gives -1, which
        /// makes OnRun return false.
        /// </summary>
        private int GetGroupIndex(string groupString)
        {
            switch (groupString)
            {
                case "IDC_Media":
                    return 0;
                case "IDC_Season":
                    return 1;
                case "IDC_Others":
                    return 2;
                case "IDC_Custom":
                    return 3;
                default:
                    return -1;
            }
        }
    }
}
