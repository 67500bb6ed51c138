/*
 * Sets a check box from the selected shape's text settings. It is disabled for cell or table
 * selections and for line shapes, and is otherwise checked when item 1 of nested set 554 equals 1
 * and unchecked for any other value.
 */
namespace Hword.Updater.Shape
{
    using Talretec.Controls.Widgets;
    using TalretecOfficeModule;
    using HwordAppModule;
    using TalretecParameterSetModule;
    using Talretec.Foundation.Interface;
    ///<summary>
    /// 개체에 있는 글상자 회전 Updater 입니다.
    /// </summary>
    class ShapeTextNoRoationUpdater : HwordUpdater
    {
        /// <summary>
        /// Unlike the text direction updater, the check state is not reset first, so when the
        /// helper, set 554 or item 1 is missing the box keeps its previous state.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            ITalretecCheckable check = widget as ITalretecCheckable;
            if (check == null)
            {
                return;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = activeFrame.Marker;

            SelectionType selectionType = marker.GetSelectionType();
            if ((int)selectionType == (int)HwordDefine.HwordCoreDef.SelectionType.SELECTION_TYPE_CELL || (int)selectionType == (int)HwordDefine.HwordCoreDef.SelectionType.SELECTION_TYPE_TABLE)
            {
                check.IsEnabled = false;
                return;
            }

            if (marker.IsLineShapeType())
            {
                check.IsEnabled = false;
                return;
            }

            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }
            TalretecParameterSet parameter = helper.GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1);
            if (parameter == null)
            {
                return;
            }
            if (parameter.ItemExist(554))
            {
                TalretecParameterSet set = parameter.GetItemSet(554);
                if (set.ItemExist(1))
                {
                    int flowType = set.GetInt(1);
                    // Example: a stored 0 or 2 both leave the box unchecked.
                    check.IsChecked = flowType == 1;
                }
                set.Dispose();
                set = null;
            }

            parameter.Dispose();
            parameter = null;
        }
    }
}
