/*
 * Supplies selection, item counts and visibility for the shape-effect galleries. Single-group
 * lists read their index from the UI helper's GetShapeEffectUIIndex keyed by ActionId, so the
 * reflection, soft-edge and bevel lists reuse ShapeEffectUIListUpdater unchanged. The 3D material,
 * light and rotation updaters split one helper result into a group and an index, and only the list
 * whose id maps to that group shows a selection. The fill-overlay updaters tie a built-in sample
 * group and a user group to the helper's counts, and hide the user list and its separator while no
 * user overlay exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using HslAppModule;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Shape
{
    // 效果列表
    class ShapeEffectUIListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // The same call serves every effect gallery: ActionId tells the helper which effect's
            // current preset to report, and the result is -1 when the frame or helper is missing.
            return uiHelper.GetShapeEffectUIIndex(ActionId);
        }
    }

    // 倒影列表
    class ShapeReflectionListUpdater : ShapeEffectUIListUpdater
    {
    }

    // 发光列表
    class ShapeGlowListUpdater : HslListOwnerDrawUpdater
    {
        /// <summary>
        /// The glow gallery is one owner-drawn group of 18 fixed items drawn at 45 pixels, selected
        /// through the same ActionId-keyed helper call as ShapeEffectUIListUpdater.
        /// </summary>
        public ShapeGlowListUpdater()
        {
            ImageWidth = 45;
            ImageHeight = 45;
        }

        protected override void OnInitList(List list)
        {
            if (null == list)
                return;

            list.SelectedIndex = -1;        // 清空选择项
        }

        protected override int OnGetItemCount(string id)
        {
            return 18;
        }

        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            return uiHelper.GetShapeEffectUIIndex(ActionId);
        }
    }

    // 柔化边缘列表
    class ShapeSoftEdgeListUpdater : ShapeEffectUIListUpdater
    {

    }

    // 顶部棱台列表
    class ShapeBevelTopListUpdater : ShapeEffectUIListUpdater
    {

    }

    // 底部棱台列表
    class ShapeBevelBottomListUpdater : ShapeEffectUIListUpdater
    {

    }

    // 材料列表
    class ShapeEffect3DMaterialListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null) return -1;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // Key is the group and Value is the index within it. For example, (1, 3) gives index 3
            // in IDC_SpecialEffect and -1 in IDC_Standard and IDC_Translucent.
            KeyValuePair<int, int> res1 = uiHelper.GetShape3DMaterialIndex();
            int itemId = res1.Key;
            int selectedIndex = res1.Value;
            // An id other than the three known ones keeps -1, so it matches only when the helper
            // itself reports group -1.
            int groupId = -1;
            if (id.Equals("IDC_Standard"))
            {
                groupId = 0;
            }
            else if (id.Equals("IDC_SpecialEffect"))
            {
                groupId = 1;
            }
            else if (id.Equals("IDC_Translucent"))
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

    // 光源列表
    class ShapeEffect3DLightListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null) return -1;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // Uses the same split as the material list (Key is the group, Value the index) over
            // four groups; here IDC_SpecialEffect is group 3, not group 1 as in the material list.
            KeyValuePair<int, int> res1 = uiHelper.GetShape3DLightIndex();
            int itemId = res1.Key;
            int selectedIndex = res1.Value;
            int groupId = -1;
            if (id.Equals("IDC_Neutral"))
            {
                groupId = 0;
            }
            else if (id.Equals("IDC_Warm"))
            {
                groupId = 1;
            }
            else if (id.Equals("IDC_Cool"))
            {
                groupId = 2;
            }
            else if (id.Equals("IDC_SpecialEffect"))
            {
                groupId = 3;
            }

            if (itemId == groupId)
            {
                return selectedIndex;
            }

            return -1;
        }
    }

    // 三维旋转方式列表
    class ShapeRotation3DListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null) return -1;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // The rotation groups are IDC_Parallel 0, IDC_Perspective 1 and IDC_Oblique 2. For
            // example, (2, 0) selects item 0 only in IDC_Oblique.
            KeyValuePair<int, int> res1 = uiHelper.GetShape3DRoationIndex();
            int itemId = res1.Key;
            int selectedIndex = res1.Value;
            int groupId = -1;
            if (id.Equals("IDC_Parallel"))
            {
                groupId = 0;
            }
            else if (id.Equals("IDC_Perspective"))
            {
                groupId = 1;
            }
            else if (id.Equals("IDC_Oblique"))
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

    // 叠加
    class ShapeFillOverlayLinearUpdater : HslUpdater
    {
        /// <summary>
        /// Shows the user-overlay list and its separator inside this Linear only while the helper
        /// reports at least one user overlay (group 1), and collapses both when the count is zero
        /// or negative.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            Linear linear = widget as Linear;
            if (linear == null) return;

            bool isFind = false;

            Separator sep = linear.Find("IDC_UserSeparator", true) as Separator;
            List list = linear.Find("IDC_User", true) as List;
            if (null == list || null == sep) return;

            // The separator's visibility stands for the current state of both widgets, so they are
            // written only when the state changes: a visible separator with a count of 0 collapses
            // both, and a collapsed one with a count of 2 shows both.
            if (sep.Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Visible)
                isFind = true;

            int cnt = uiHelper.GetFillOverlayCount(1);
            if (cnt <= 0)
            {
                if (isFind)
                {
                    sep.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                    list.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                }
            }
            else
            {
                if (!isFind)
                {
                    sep.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    list.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                }
            }
        }
    }

    // 叠加列表
    class ShapeFillOverlayListUpdater : HslListOwnerDrawUpdater
    {
        /// <summary>
        /// The overlay gallery is drawn at 43 pixels in two groups, built-in samples (IDC_Sample,
        /// group 0) and user overlays (IDC_User, group 1), whose counts come from the helper.
        /// </summary>
        public ShapeFillOverlayListUpdater()
        {
            ImageWidth = 43;
            ImageHeight = 43;
        }

        protected override void OnInitList(List list)
        {
            if (null == list)
                return;

            list.SelectedIndex = -1;        // 清空选择项
        }

        protected override int OnGetItemCount(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // Frame and helper are checked before id, so if any of the three is missing the result
            // is -1; an unknown id also gives -1.
            if (id == null) return -1;
            switch (id)
            {
                case "IDC_Sample":
                    return uiHelper.GetFillOverlayCount(0);
                case "IDC_User":
                    return uiHelper.GetFillOverlayCount(1);
                default:
                    break;
            }

            return -1;
        }

        protected override int OnGetGroupIndex(string id)
        {
            if (id == null) return -1;

            switch (id)
            {
                case "IDC_Sample":
                    return 0;
                case "IDC_User":
                    return 1;
                default:
                    break;
            }

            return -1;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // The index is not split by group here, so both lists receive the same helper value.
            return uiHelper.GetShapeEffectUIIndex(ActionId);
        }

        /// <summary>
        /// Empties a list whose size no longer matches the helper's count for its id; for example,
        /// a user list of 3 items is cleared once the helper reports 4.
        /// </summary>
        protected override void OnCheckItemCount(List list)
        {
            // 检查实现项个数
            if (list.Count != OnGetItemCount(list.Id))
            {
                list.Clear();
            }
        }

        /// <summary>
        /// Captions number items from 1: item 2 of group 0 becomes the sample prefix plus 3, and
        /// every group other than 0 uses the user prefix.
        /// </summary>
        protected override string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            if (groupIndex == 0)
            {
                return String.Format("{0}{1}",
                    HslApp.StringManager.GetString("IDS_FillOverlaySample", false),
                    itemIndex + 1);
            }

            return String.Format("{0}{1}",
                    HslApp.StringManager.GetString("IDS_FillOverlayUser", false),
                    itemIndex + 1);
        }
    }
}
