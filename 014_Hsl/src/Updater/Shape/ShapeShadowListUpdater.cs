/*
 * Drives the three shadow galleries (outer, inner and perspective) as group-filtered lists. Each
 * update initializes the list, applies the helper's index for the list's group and enables the
 * list from a per-id frame action.
 */
using System;
using System.Collections.Generic;
using HslAppModule;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Shape
{
    // 阴影列表
    class ShapeShadowListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Defaults to false, so the shape shadow index is read; when true, the text shadow index
        /// is used instead.
        /// </summary>
        protected bool isTextTab;

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecSelectEditable))
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            // OnInit runs before the index is set, so any selection made during init is
            // overwritten by the helper-based value.
            OnInit(widget);

            ITalretecSelectEditable select = widget as ITalretecSelectEditable;
            select.SelectedIndex = OnGetSelectedIndex(select.Id);

            switch (widget.Id)
            {
                case "IDC_OuterShadow":
                    widget.IsEnabled = frame.IsEnabledAction(45610, true);
                    break;
                case "IDC_InnerShadow":
                    widget.IsEnabled = frame.IsEnabledAction(45611, true);
                    break;
                case "IDC_PerspectiveShadow":
                    widget.IsEnabled = frame.IsEnabledAction(45612, true);
                    break;
                default:
                    // Ids other than the three shadow lists fall back to a shared action.
                    widget.IsEnabled = frame.IsEnabledAction(45458, true);
                    break;
            }
        }

        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null) return -1;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            KeyValuePair<int, int> res1 = isTextTab ? uiHelper.GetTextShadowIndex() : uiHelper.GetShapeShadowIndex();
            // Unlike the 3D material and light lists, Value carries the group and Key the index.
            // For example, Key 2 with Value 0 selects item 2 in IDC_OuterShadow only.
            int itemId = res1.Value;
            int selectedIndex = res1.Key;
            int groupId = -1;
            if (id.Equals("IDC_OuterShadow"))
            {
                groupId = 0;
            }
            else if (id.Equals("IDC_InnerShadow"))
            {
                groupId = 1;
            }
            else if (id.Equals("IDC_PerspectiveShadow"))
            {
                groupId = 2;
            }

            if (itemId == groupId)
            {
                return selectedIndex;
            }

            return -1;
        }

    }
}
