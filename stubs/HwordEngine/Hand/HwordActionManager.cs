// Stand-in for the engine's action manager and widget event helper: commands run through the frame's actions on the open document; a toggle command's checked state is kept per document and read back (Bold's and Italic's in the document's Font set, as the underline the underline actions set); a gallery pick is kept by the document.
using System.Collections.Generic;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    public partial class HwordActionManager
    {
        private static readonly HwordActionManager instance = new HwordActionManager();
        /// <summary>
        /// The toggle actions the word processor's checks run through the frame (Bold, Italic,
        /// TrackChanges, the stand-in's own numbers); each run flips their checked state.
        /// </summary>
        internal static readonly HashSet<int> CheckActions = new HashSet<int> { 60680, 60681, 60689 };
        private const int TrackChangesAction = 60689;

        /// <summary>
        /// The toggles whose checked state is an item of the document's Font set
        /// (HwordUIHelper.DocumentFontSet): Bold its item 524, Italic 525 (1 on).
        /// </summary>
        private static readonly Dictionary<int, int> FontItems = new Dictionary<int, int> { { 60680, 524 }, { 60681, 525 } };

        /// <summary>
        /// The actions whose set carries the underline of the document's Font set (its item 520):
        /// Underline, the underline list and the underline colour list's style (54554).
        /// </summary>
        private static readonly HashSet<int> UnderlineActions = new HashSet<int> { 60648, 60651, 54554 };

        public static HwordActionManager GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// An action on the document (view and marker unused here), as the frame runs it; runs
        /// only with a document.
        /// </summary>
        public TalretecAction CreateAction(HwordMarkerProxy marker, HwordViewProxy view, HwordDocProxy doc, int actionId)
        {
            return doc == null || actionId <= 0 ? null : HwordFrameProxy.DocumentAction(actionId, doc);
        }

        /// <summary>
        /// Runs the action on the document and flips its checked state; 0 on success, -1 when
        /// there is no document or no action.
        /// </summary>
        public int DoAction(HwordMarkerProxy marker, HwordViewProxy view, HwordDocProxy doc, int actionId)
        {
            TalretecAction action = CreateAction(marker, view, doc, actionId);
            if (action == null)
            {
                return -1;
            }
            using (action)
            using (TalretecParameterSet set = new TalretecParameterSet(actionId))
            {
                if (!action.Execute(set))
                {
                    return -1;
                }
            }
            Toggle(doc, actionId);
            doc.SetModified(true);
            return 0;
        }

        /// <summary>
        /// Flips the action's checked state on the document (Bold and Italic in its Font set);
        /// track changes is also what IsTracking reads.
        /// </summary>
        internal static void Toggle(HwordDocProxy doc, int actionId)
        {
            bool isChecked = !IsChecked(doc, actionId);
            int item;
            if (FontItems.TryGetValue(actionId, out item))
            {
                SetFontItem(doc, item, isChecked ? 1 : 0);
                return;
            }
            StandInState.Set(doc, "Checked:" + actionId, isChecked);
            if (actionId == TrackChangesAction)
            {
                StandInState.Set(doc, "Tracking", isChecked);
            }
        }

        /// <summary>
        /// The underline that an underline action's set carries (UnderlineActions) becomes the
        /// document's.
        /// </summary>
        internal static void KeepFontItem(HwordDocProxy doc, int actionId, TalretecParameterSet set)
        {
            if (set != null && UnderlineActions.Contains(actionId) && set.ItemExist(HwordUIHelper.Underline))
            {
                SetFontItem(doc, HwordUIHelper.Underline, set.GetInt(HwordUIHelper.Underline));
            }
        }

        private static void SetFontItem(HwordDocProxy doc, int item, int value)
        {
            using (TalretecAction action = HwordFrameProxy.DocumentAction(HwordUIHelper.FontAction, doc))
            using (TalretecParameterSet font = HwordUIHelper.DocumentFontSet(doc))
            {
                font.SetInt(item, (int)TalretecTypeEnum.Int, value);
                action.Execute(font);
            }
        }

        private static bool IsChecked(HwordDocProxy doc, int actionId)
        {
            int item;
            if (!FontItems.TryGetValue(actionId, out item))
            {
                return StandInState.Get<bool>(doc, "Checked:" + actionId);
            }
            using (TalretecParameterSet font = HwordUIHelper.DocumentFontSet(doc))
            {
                return font.GetInt(item) == 1;
            }
        }

        /// <summary>
        /// An action is enabled when there is a document; it is checked after an odd number of
        /// runs (Bold and Italic while the document's Font set has them on). Always answers (true).
        /// </summary>
        public bool UpdateAction(HwordMarkerProxy marker, HwordViewProxy view, HwordDocProxy doc, int actionId, ref bool isEnabled, ref bool isChecked)
        {
            isEnabled = IsEnabledAction(marker, view, doc, actionId);
            isChecked = isEnabled && IsChecked(doc, actionId);
            return true;
        }

        public bool IsEnabledAction(HwordMarkerProxy marker, HwordViewProxy view, HwordDocProxy doc, int actionId)
        {
            return doc != null && actionId > 0;
        }
    }

    public partial class HwordFrameWidgetEventHandleHelper
    {
        /// <summary>
        /// A gallery pick: the control's action runs on the frame's document with the group
        /// (item 0) and item (item 1) picked.
        /// </summary>
        public static bool OnGroupItemSelected(HwordFrameProxy frame, int ctrlId, int groupIndex, int itemIndex)
        {
            return OnGroupItemSelected(frame, ctrlId, groupIndex, itemIndex, false);
        }

        /// <summary>
        /// The same; <paramref name="isPreview"/> (item 2) marks a live preview of the pick. The
        /// document keeps a pick that ran, not a preview, as the control's selection in the group.
        /// </summary>
        public static bool OnGroupItemSelected(HwordFrameProxy frame, int ctrlId, int groupIndex, int itemIndex, bool isPreview)
        {
            if (frame == null)
            {
                return false;
            }
            using (TalretecParameterSet set = new TalretecParameterSet(ctrlId))
            {
                set.SetInt(0, groupIndex);
                set.SetInt(1, itemIndex);
                set.SetInt(2, isPreview ? 1 : 0);
                if (!frame.ExecuteAction(ctrlId, set))
                {
                    return false;
                }
            }
            if (!isPreview)
            {
                StandInState.Set(frame.GetDocument(), PickKey(ctrlId, groupIndex), new SelectionIndex(groupIndex, itemIndex));
            }
            return true;
        }

        /// <summary>
        /// What the document keeps the control's last pick in the group under.
        /// </summary>
        internal static string PickKey(int ctrlId, int groupIndex)
        {
            return "Picked:" + ctrlId + ":" + groupIndex;
        }

        /// <summary>
        /// A list's selection: the control's action (as OnGroupItemSelected takes it, before the
        /// position) runs with the selected position (item 0).
        /// </summary>
        public static bool OnListChange(HwordFrameProxy frame, int actionId, int selectedIndex)
        {
            if (frame == null)
            {
                return false;
            }
            using (TalretecParameterSet set = new TalretecParameterSet(actionId))
            {
                set.SetInt(0, selectedIndex);
                return frame.ExecuteAction(actionId, set);
            }
        }

        /// <summary>
        /// A spin's value: the action runs with the value (item 0).
        /// </summary>
        public static bool OnSpinChange(HwordFrameProxy frame, int actionId, double value)
        {
            if (frame == null)
            {
                return false;
            }
            using (TalretecParameterSet set = new TalretecParameterSet(actionId))
            {
                set.SetDouble(0, value);
                return frame.ExecuteAction(actionId, set);
            }
        }
    }
}
