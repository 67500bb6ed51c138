/*
 * Keeps the selection of the three transition gallery lists in step with the current frame's
 * transition. OnUpdate maps the list widget's Id to a group index through transitionListMap, which
 * the constructor builds once. It then reads the frame's transition ID and asks
 * GetTransitionItemIndex for that ID's position inside that group. Each ID in the switch belongs
 * to exactly one group, so only the list owning it gets a selection and the other two are cleared
 * to -1. A non-positive ID selects the first item of the basic list and clears the other two
 * lists.
 */
using System.Collections.Generic;

using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;

using HslApp = Hsl.HslApp;
namespace Hsl.Updater.Transition
{
    /// <summary>
    /// Transition list updater
    /// </summary>
    class TransitionListUpdater : HslUpdater
    {
        #region EnumSubclasses
        /// <summary>
        /// These group indices are stored as ints in transitionListMap and compared by
        /// GetTransitionItemIndex, so both places must use the same enum values for a list to find
        /// its items.
        /// </summary>
        private enum TransitionToolBarGroup
        {
            TransitionToolbarBasicGroup = 0,
            TransitionToolbarActiveGroup = 1,
            TransitionToolbarUnusalGroup = 2
        }
        #endregion

        #region ListConstants
        /// <summary>
        /// OnUpdate recognises only these three widget Ids. A list with any other Id is skipped and
        /// its selection is never touched.
        /// </summary>
        private const string BASICID = "IDC_Basic";

        private const string ACTIVEID = "IDC_Active";

        private const string UNUSALID = "IDC_Unusal";
        #endregion

        #region Variables
        /// <summary>
        /// Maps a list widget Id to its group index. It is filled once in the constructor and only
        /// read afterwards, in OnUpdate.
        /// </summary>
        private Dictionary<string, int> transitionListMap =
            new Dictionary<string, int>();
        #endregion

        #region Ctor
        /// <summary>
        /// Transition list updater ctor
        /// </summary>
        public TransitionListUpdater() : base()
        {
            // This must run before the first update. Otherwise TryGetValue finds no Id and every
            // OnUpdate call returns early, leaving all lists unchanged.
            CreateTransitionListMap();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so running this a second
        /// time on the same instance would throw instead of refilling the map.
        /// </summary>
        protected void CreateTransitionListMap()
        {
            transitionListMap.Add(BASICID, (int)TransitionToolBarGroup.TransitionToolbarBasicGroup);
            transitionListMap.Add(ACTIVEID, (int)TransitionToolBarGroup.TransitionToolbarActiveGroup);
            transitionListMap.Add(UNUSALID, (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup);
        }
        #endregion

        /// <summary>
        /// Picks the selected item of one transition list. Every failed check (wrong widget kind,
        /// null or unknown Id, no current frame) returns without changing SelectedIndex. Only the
        /// transition-ID checks write a value.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // The widget must pass both this interface check and the List cast below. Passing only
            // one of them is not enough.
            if (!(widget is ITalretecSelectEditable))
            {
                return;
            }

            List list = widget as List;
            // The null Id check has to come before TryGetValue, because Dictionary.TryGetValue
            // throws ArgumentNullException for a null key.
            if (list == null || list.Id == null)
            {
                return;
            }

            int listGroupIndex = -1;
            // listGroupIndex becomes 0, 1 or 2 here, one value per enum member.
            if (!transitionListMap.TryGetValue(list.Id, out listGroupIndex))
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return;
            }

            // IDs of zero or below never reach GetTransitionItemIndex. They are handled entirely
            // by the branch below.
            int transitionID = frame.GetTransitionID();
            if (transitionID <= 0)
            {
                // With no positive ID, the basic list shows its first item and the active and
                // unusual lists show nothing. For example, ID 0 on the active list gives
                // SelectedIndex -1.
                if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                {
                    list.SelectedIndex = 0;
                }
                else
                {
                    list.SelectedIndex = -1;
                }

                return;
            }

            // Worked example: for ID 4102 the active list gets 2, while the basic and unusual
            // lists get -1 from the branch below. For ID 16 the basic list gets 7 and the other
            // two get -1.
            int transitionItemIndex = GetTransitionItemIndex(listGroupIndex,
                                                             transitionID);
            // A -1 here covers two cases: an ID that belongs to another group, and an ID the
            // switch does not list at all. Both clear the selection instead of keeping a stale
            // one.
            if (transitionItemIndex < 0)
            {
                list.SelectedIndex = -1;

                return;
            }

            list.SelectedIndex = transitionItemIndex;
        }

        /// <summary>
        /// Returns true on every call, independent of the frame or the widget.
        /// </summary>
        protected override bool IsDisableUpdate()
        {
            return true;
        }

        /// <summary>
        /// Returns the list position of transitionID within the group listGroupIndex, or -1. Each
        /// case fixes one group and one position. The position is returned only if the caller's
        /// group matches; otherwise itemIndex stays -1. IDs missing from the switch leave through
        /// default. Several IDs share one position, so a selected position cannot be turned back
        /// into a single ID. Any change here must match the item order of the corresponding list.
        /// </summary>
        private int GetTransitionItemIndex(int listGroupIndex,
                                           int transitionID)
        {
            int itemIndex = -1;
            switch (transitionID)
            {
                // ID 0 maps to basic item 0, the same item OnUpdate selects directly for
                // non-positive IDs.
                case 0:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 0;
                    }
                    break;
                // The cases are ordered by list position, not by ID value. Basic positions 0 to 22
                // come first, then active 0 to 22, then unusual 0 to 13.
                case 4:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 1;
                    }
                    break;
                case 1:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 2;
                    }
                    break;
                case 5:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 3;
                    }
                    break;
                case 6:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 4;
                    }
                    break;
                case 19:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 5;
                    }
                    break;
                case 17:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 6;
                    }
                    break;
                // Both 15 and 16 select basic item 7, so either ID highlights the same entry.
                case 15:
                case 16:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 7;
                    }
                    break;
                // Both 12 and 13 select basic item 8.
                case 12:
                case 13:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 8;
                    }
                    break;
                case 4116:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 9;
                    }
                    break;
                // Both 7 and 8 select basic item 10.
                case 7:
                case 8:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 10;
                    }
                    break;
                case 4141:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 11;
                    }
                    break;
                // Four IDs (9, 20, 21 and 24) all select basic item 12.
                case 9:
                case 20:
                case 21:
                case 24:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 12;
                    }
                    break;
                case 4099:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 13;
                    }
                    break;
                case 4100:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 14;
                    }
                    break;
                // IDs 22, 23 and 4140 share basic item 15. These are the same three IDs that the
                // option button uses for rotation images and that the clock and list panel
                // updaters single out.
                case 22:
                case 23:
                case 4140:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 15;
                    }
                    break;
                case 11:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 16;
                    }
                    break;
                case 10:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 17;
                    }
                    break;
                case 14:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 18;
                    }
                    break;
                case 4097:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 19;
                    }
                    break;
                case 4142:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 20;
                    }
                    break;
                case 4098:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 21;
                    }
                    break;
                // ID 100 is the last basic position, 22, so the basic list needs at least 23 items
                // for this index to be valid.
                case 100:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarBasicGroup)
                    {
                        itemIndex = 22;
                    }
                    break;
                // Active group starts here. ID 2 maps to position 0 and ID 4136 to position 22.
                case 2:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 0;
                    }
                    break;
                case 3:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 1;
                    }
                    break;
                case 4102:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 2;
                    }
                    break;
                case 4110:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 3;
                    }
                    break;
                case 4103:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 4;
                    }
                    break;
                case 4131:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 5;
                    }
                    break;
                // ID 18 is the only two-digit ID in the active group and sits at position 6.
                case 18:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 6;
                    }
                    break;
                case 4104:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 7;
                    }
                    break;
                case 4134:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 8;
                    }
                    break;
                case 4108:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 9;
                    }
                    break;
                case 4101:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 10;
                    }
                    break;
                case 4111:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 11;
                    }
                    break;
                case 4112:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 12;
                    }
                    break;
                case 4129:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 13;
                    }
                    break;
                case 4107:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 14;
                    }
                    break;
                case 4106:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 15;
                    }
                    break;
                case 4105:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 16;
                    }
                    break;
                case 4109:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 17;
                    }
                    break;
                case 4128:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 18;
                    }
                    break;
                case 4130:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 19;
                    }
                    break;
                case 4133:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 20;
                    }
                    break;
                case 4143:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 21;
                    }
                    break;
                case 4136:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarActiveGroup)
                    {
                        itemIndex = 22;
                    }
                    break;
                // Unusual group starts here, covering positions 0 to 13 and ending with ID 4132.
                case 4119:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 0;
                    }
                    break;
                case 4120:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 1;
                    }
                    break;
                case 4121:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 2;
                    }
                    break;
                case 4122:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 3;
                    }
                    break;
                case 4117:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 4;
                    }
                    break;
                case 4123:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 5;
                    }
                    break;
                case 4124:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 6;
                    }
                    break;
                case 4125:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 7;
                    }
                    break;
                case 4126:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 8;
                    }
                    break;
                case 4127:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 9;
                    }
                    break;
                case 4135:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 10;
                    }
                    break;
                case 4113:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 11;
                    }
                    break;
                case 4114:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 12;
                    }
                    break;
                case 4132:
                    if (listGroupIndex == (int)TransitionToolBarGroup.TransitionToolbarUnusalGroup)
                    {
                        itemIndex = 13;
                    }
                    break;
                // An unlisted ID returns -1 directly. This is the same value a listed ID from
                // another group yields through itemIndex.
                default:
                    return -1;
            }

            return itemIndex;
        }
    }
}
