/*
 * Turns a chosen monitor list item into a MonitorIndex parameter, shifting it down by one so item
 * 1 becomes 0 and item 0 becomes -1.
 */
using System;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HslAppModule;
namespace Hsl.Actor.SlideShow
{
    internal class MonitorActor : HslSelectEditableActor
    {

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            set.SetInt((int)ParameterSetId_MonitorList.MonitorIndex, (int)TalretecParameterType.Int32, itemIndex - 1);
            return set;
        }
    }
}
