/*
 * Sets a selection control to the text direction of the selected shape. The control is cleared to
 * -1 first, then disabled for cell or table selections and for line shapes. Otherwise it is given
 * an index derived from item 2 of nested set 554 in the system parameter set.
 */
namespace Hword.Updater.Shape
{
    using Talretec.Controls.Widgets;
    using TalretecOfficeModule;
    using HwordAppModule;
    using TalretecParameterSetModule;
    using Talretec.Foundation.Interface;


    class ShapeTextDirectionUpdater : HwordUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            ITalretecSelectEditable selectButton = widget as ITalretecSelectEditable;
            if (selectButton == null)
            {
                return;
            }
            // Clearing first means every early return, including a missing helper or missing
            // items, leaves nothing selected.
            selectButton.SelectedIndex = -1;

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = activeFrame.Marker;

            SelectionType selectionType = marker.GetSelectionType();
            // Both sides are cast to int because the marker returns SelectionType while the
            // constants live in HwordCoreDef.SelectionType.
            if ((int)selectionType == (int)HwordDefine.HwordCoreDef.SelectionType.SELECTION_TYPE_CELL || (int)selectionType == (int)HwordDefine.HwordCoreDef.SelectionType.SELECTION_TYPE_TABLE)
            {
                selectButton.IsEnabled = false;
                return;
            }

            if (marker.IsLineShapeType())
            {
                selectButton.IsEnabled = false;
                return;
            }

            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            TalretecParameterSet parameter = helper.GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1);
            if (parameter.ItemExist(554))
            {
                TalretecParameterSet set = parameter.GetItemSet(554);
                if (set.ItemExist(2))
                {
                    int flowType = set.GetInt(2);
                    // Stored values 1, 2 and 3 move up by one and 4 wraps to 1, so stored 4 shows
                    // index 1 and stored 2 shows index 3; any other value, such as 0, is used as
                    // the index unchanged.
                    switch (flowType)
                    {
                        case 4:
                            {
                                flowType = 1;
                            }
                            break;
                        case 1:
                            {
                                flowType = 2;
                            }
                            break;
                        case 2:
                            {
                                flowType = 3;
                            }
                            break;
                        case 3:
                            {
                                flowType = 4;
                            }
                            break;
                    }
                    selectButton.SelectedIndex = flowType;
                }
                set.Dispose();
                set = null;
            }

            parameter.Dispose();
            parameter = null;
        }
    }
}
