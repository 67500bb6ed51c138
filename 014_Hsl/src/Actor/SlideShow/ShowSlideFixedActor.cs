/*
 * Turns a chosen list item into a parameter set whose Index is the item index unchanged, so item 3
 * gives Index 3.
 */
using System;
using System.Linq;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using HslAppModule;


namespace Hsl.Actor.SlideShow
{
    internal class ShowSlideFixedActor : HslSelectEditableActor
    {

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet Set = new TalretecParameterSet(SetId);
            Set.SetUInt((int)ParameterSetId_ShowSlideFixedList.Index, 9, itemIndex);
            return Set;
        }
    }
}
