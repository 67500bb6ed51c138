/*
 * A dash style list in which item 0 runs action 33240 with no set and -1 does nothing. Every other
 * item goes through the base handling for SType_DashStyle.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hsl.Actor.Table
{
    class TableDashStyleListActor : Hsl.Actor.HslSelectEditableActor
    {
        public TableDashStyleListActor() : base()
        {
            ParameterType = HslAppModule.ParameterType.SType_DashStyle;
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
                return null;

            // Item 0 sends no set; OnGetActionId routes it to 33240 instead.
            if (itemIndex == 0)
                return null;

            return base.OnGetParameterSet(groupIndex, itemIndex);
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            // -1 maps to no action, matching the null set above.
            if (itemIndex == -1)
                return -1;

            if (itemIndex == 0)
                return 33240;

            return base.OnGetActionId(groupIndex, itemIndex);
        }
    }
}
