/*
 * Turns a pick in the change-shape list into a parameter set for the base select-editable flow.
 * The clicked list id becomes a group index through ChangeShapeMap. The current frame's UI helper
 * then supplies the geometry shape type for that group and item. After each pick the sending
 * control's selection is cleared.
 */
using HslAppModule;
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using System.Windows.Forms;
using System.Windows;
using Hsl.Define;

namespace Hsl.Actor.Shape
{
    class ChangeShapeListActor : HslSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;
            return base.OnRun(args);
        }
        protected override int OnGetGroupIndex(string id)
        {
            int groupIndex = -1;
            if (string.IsNullOrEmpty(id))
                return groupIndex;
            ChangeShapeMap.GetMap().TryGetValue(id, out groupIndex);
            return groupIndex;
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Either index at -1 means nothing usable was picked, so no parameter set is built.
            if (groupIndex == -1 || itemIndex == -1)
                return null;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet parameterSet = new TalretecParameterSet(SetId);
            parameterSet.SetUInt(28672, 9, uiHelper.GetGeometryShapeType(groupIndex, itemIndex));
            return parameterSet;
        }

        protected override void OnModifyIndex(Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
            // Only the control's highlight is reset. groupIndex and itemIndex pass through
            // unchanged, so the list is left with no selected entry.
            if (sender is ITalretecSelectEditable selectEditable)
                selectEditable.SelectedIndex = -1;
        }
    }
}
