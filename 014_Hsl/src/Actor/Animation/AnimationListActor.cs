/*
 * Handles a click in the animation gallery lists by turning the list id and selected index into an
 * engine action. The list id selects one of five categories. The "none" category runs a single
 * action and only for the first entry. The other categories check the index against their default
 * effect list, pick the add or the change action from m_AddType, look up the effect id, and send
 * it in a parameter set. On success, focus is moved to the workspace panel asynchronously. The Add
 * subclass switches to add mode, and the toolbox gallery subclass keeps the default change mode.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hsl.Define;

namespace Hsl.Actor.Animation
{
    internal class AnimationListActor : HslFrameActor
    {
        private const string NONEID = "IDC_None";
        private const string APPEARID = "IDC_Appear";
        private const string EMPHASISID = "IDC_Emphasis";
        private const string EXITID = "IDC_Exit";
        private const string PATHID = "IDC_MotionPaths";

        /// <summary>
        /// true : add, false : change
        /// </summary>
        private bool m_AddType = false;

        /// <summary>
        /// Maps each gallery list id to its category: 0 none, 1 appear, 2 emphasis, 3 exit, 4
        /// motion paths. It is filled once by the constructor; filling it again would throw,
        /// because Dictionary.Add rejects duplicate keys.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, int> animationListMap = new System.Collections.Generic.Dictionary<string, int>();

        public AnimationListActor()
        {
            CreateAnimationListMap();
        }

        protected void SetAddType(bool type)
        {
            m_AddType = type;
        }

        protected void CreateAnimationListMap()
        {
            animationListMap.Add(NONEID, 0);
            animationListMap.Add(APPEARID, 1);
            animationListMap.Add(EMPHASISID, 2);
            animationListMap.Add(EXITID, 3);
            animationListMap.Add(PATHID, 4);
        }

        /// <summary>
        /// Returns false without acting when there is no current frame, the sender is not a list
        /// with an id, the id is not in the map, or nothing is selected.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            var app = HslApp.Instance;
            HslFrame frame = app.Current;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            int type = -1;
            if (animationListMap.TryGetValue(list.Id, out type) == false)
                return false;

            int selectIndex = list.SelectedIndex;
            if (type < 0 || selectIndex < 0)
                return false;

            int actionId = 0;
            int effectId = 0;
            bool result = false;
            switch (type)
            {
                // The none list acts only on its first entry; any other index returns false.
                case 0:
                    if (selectIndex != 0)
                        return result;
                    actionId = 34349;
                    result = frame.ExecuteAction(actionId);
                    return result;

                case 1:
                    // Every effect category rejects an index at or past the end of its default
                    // list before indexing into it.
                    if (HslAnimationDef.s_ApperAnimationDefaultListCount <= selectIndex)
                        return false;

                    actionId = (m_AddType ? 36256 : 36261);
                    effectId = HslAnimationDef.s_ApperAnimationDefaultList[selectIndex];
                    break;

                case 2:
                    if (HslAnimationDef.s_EmphasisAnimationDefaultListCount <= selectIndex)
                        return false;

                    actionId = (m_AddType ? 36257 : 36262);
                    effectId = HslAnimationDef.s_EmphasisAnimationDefaultList[selectIndex];
                    break;

                case 3:
                    if (HslAnimationDef.s_FinishAnimationDefaultListCount <= selectIndex)
                        return false;

                    actionId = (m_AddType ? 36258 : 36263);
                    effectId = HslAnimationDef.s_FinishAnimationDefaultList[selectIndex];
                    break;

                case 4:
                    if (HslAnimationDef.s_MovePathAnimationDefaultListCount <= selectIndex)
                        return false;

                    // The last two entries of the motion-path list use their own add and change
                    // action pair. Example: with 10 entries, index 8 uses 36024 or 36088, index 9
                    // uses 36025 or 36089, and indexes 0 to 7 use 36259 or 36264.
                    if (selectIndex == HslAnimationDef.s_MovePathAnimationDefaultListCount - 2)
                    {
                        actionId = (m_AddType ? 36024 : 36088);
                    }
                    else if (selectIndex == HslAnimationDef.s_MovePathAnimationDefaultListCount - 1)
                    {
                        actionId = (m_AddType ? 36025 : 36089);
                    }
                    else
                    {
                        actionId = (m_AddType ? 36259 : 36264);
                    }
                    effectId = HslAnimationDef.s_MovePathAnimationDefaultList[selectIndex];
                    break;

                default:
                    return false;
            }

            // The effect id and a zero flag are sent with the chosen action. The set is disposed
            // whether or not the action succeeds.
            var parameterSet = new TalretecParameterSet(707);
            parameterSet.SetUInt(16384, 9, effectId);
            parameterSet.SetUInt(16385, 6, 0);
            result = frame.ExecuteSetAction(actionId, parameterSet);
            if (result)
            {
                // Focus is set later through the dispatcher at Send priority, so the workspace
                // site is checked for null inside the delegate, when it actually runs.
                frame.FrameWindow.Dispatcher.BeginInvoke(new System.Action(delegate ()
                {
                    if (frame.WorkspaceSite != null)
                        frame.WorkspaceSite.SetFocus(53258);
                }), System.Windows.Threading.DispatcherPriority.Send);
            }

            parameterSet.Dispose();
            parameterSet = null;

            return result;

        }
    }

    internal class AddAnimationListActor : AnimationListActor
    {
        public AddAnimationListActor()
        {
            SetAddType(true);
        }
    }

    internal class AnimationToolBoxGalleryActor : AnimationListActor
    {
        public AnimationToolBoxGalleryActor()
        {
        }
    }
}
