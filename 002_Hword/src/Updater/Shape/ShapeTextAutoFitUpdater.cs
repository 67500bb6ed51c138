/*
 * Sets the text auto-fit check box from the selected object. Image selections, form selections and
 * line shapes disable the box and stop there. Otherwise the nested item set 554 is read, and the
 * box is checked when its item 4 equals 1 and cleared for any other value. If item 554 or its item
 * 4 is absent, IsChecked keeps its earlier state. Both the outer and the nested parameter sets are
 * disposed.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;
using System.Windows;
using System.Windows.Media.TextFormatting;
namespace Hword.Updater.Shape
{
    internal class ShapeTextAutoFitUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Widgets that are not ITalretecCheckable are left untouched.
            var checkBox = widget as ITalretecCheckable;
            if (checkBox == null)
            {
                return;
            }

            var frame = HwordFrameManager.Instance.ActiveFrame;
            var marker = frame.Marker;
            var type = marker.GetSelectionType();
            if (type == SelectionType.imgSelection || type == SelectionType.formSelection)
            {
                checkBox.IsEnabled = false;

                return;
            }
            else if (marker.IsLineShapeType())
            {
                checkBox.IsEnabled = false;

                return;
            }


            HwordAppModule.HwordUIHelper HwordHelper = HwordFrame.GetUIHelper();
            if (HwordHelper is null)
            {
                return;
            }

            TalretecParameterSet parameterSet = HwordHelper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);
            if (parameterSet is null)
            {
                return;
            }

            if (parameterSet.ItemExist(554))
            {
                // The nested set is disposed separately, before the outer set.
                TalretecParameterSet textBoxParameterSet = parameterSet.GetItemSet(554);
                if (textBoxParameterSet.ItemExist(4))
                {
                    var bUsingTextAutoFit = textBoxParameterSet.GetInt(4);
                    checkBox.IsChecked = bUsingTextAutoFit == 1;
                }

                textBoxParameterSet.Dispose();
                textBoxParameterSet = null;
            }

            parameterSet.Dispose();
            parameterSet = null;
        }
    }
}
