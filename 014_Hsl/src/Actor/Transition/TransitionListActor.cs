using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hsl.Define;

namespace Hsl.Actor.Transition
{
    /// <summary>
    /// Runs when an item is picked in one of the three transition galleries (IDC_Basic, IDC_Active,
    /// IDC_Unusal): the gallery and the picked item give the transition, which the command's action
    /// (the transition gallery, 34309) sets with its number as the pattern value. Each table lists,
    /// item by item, the transition TransitionListUpdater selects that item for (the first one where
    /// several share an item).
    /// </summary>
    internal class TransitionListActor : HslFrameActor
    {
        private static readonly Dictionary<string, int[]> transitionTables = new Dictionary<string, int[]>
        {
            { "IDC_Basic", new int[] { 0, 4, 1, 5, 6, 19, 17, 15, 12, 4116, 7, 4141, 9, 4099, 4100, 22, 11, 10, 14, 4097, 4142, 4098, 100 } },
            { "IDC_Active", new int[] { 2, 3, 4102, 4110, 4103, 4131, 18, 4104, 4134, 4108, 4101, 4111, 4112, 4129, 4107, 4106, 4105, 4109, 4128, 4130, 4133, 4143, 4136 } },
            { "IDC_Unusal", new int[] { 4119, 4120, 4121, 4122, 4117, 4123, 4124, 4125, 4126, 4127, 4135, 4113, 4114, 4132 } },
        };

        protected override bool OnRun(RunEventArgs args)
        {
            List list = args == null ? null : args.Sender as List;
            if (list == null || list.Id == null)
            {
                return false;
            }

            int[] transitions;
            if (!transitionTables.TryGetValue(list.Id, out transitions))
            {
                return false;
            }

            int index = list.SelectedIndex;
            if (index < 0 || index >= transitions.Length)
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(ParameterSetType.PARAMETERSET_ATTR_PATTERN);
            set.SetUInt(HslDef.AttributeItem.ATTR_ITEM_VALUE, (uint)HslDef.AttributeType.ATTR_TYPE_UINT32, transitions[index]);
            bool ret = frame.ExecuteSetAction(this.ActionId, set);
            set.Dispose();
            return ret;
        }
    }
}
