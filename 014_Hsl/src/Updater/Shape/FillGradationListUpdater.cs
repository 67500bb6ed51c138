/*
 * Owner-drawn list updater for gradient fill presets spread over two lists, IDC_Bright and
 * IDC_Dark, each with 18 items drawn as 42×42 images. The UI helper reports one selected gradient
 * as an index plus a flag. The flag decides which list owns that index, and OnGetSelectedIndex
 * returns the index only to that list, so the other list shows no selection.
 */
using Hsl.Define;

using HslAppModule;
using Talretec.Controls.Widgets;
using System.Collections.Generic;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 填充颜色
    /// </summary>
    class FillGradationListUpdater : HslListOwnerDrawUpdater
    {
        public FillGradationListUpdater()
        {
            ImageWidth = 42;
            ImageHeight = 42;
        }

        #region IDUIBarUpdater 成员
        /// <summary>
        /// A null list is ignored; any other list starts with no selection.
        /// </summary>
        protected override void OnInitList(List list)
        {
            if (list == null)
            {
                return;
            }

            list.SelectedIndex = -1;
        }

        /// <summary>
        /// The count is fixed: every id, including null, gets 18 items.
        /// </summary>
        protected override int OnGetItemCount(string id)
        {
            return 18;
        }

        /// <summary>
        /// Maps IDC_Bright to group 0 and IDC_Dark to group 1; null and unknown ids fall into group
        /// 0.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == null)
            {
                return 0;
            }
            if (id.Equals("IDC_Bright"))
            {
                return 0;
            }
            if (id.Equals("IDC_Dark"))
            {
                return 1;
            }
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null)
            {
                return -1;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            KeyValuePair<int, bool> data = uiHelper.GetGradientBrushIndex(ParameterType.HSL_PARAMETER_TYPE_GRADIENTFILL);
            // A true flag means group 0 (IDC_Bright) and false means group 1 (IDC_Dark). Example:
            // data (5, false) gives list IDC_Dark index 5 and list IDC_Bright -1.
            int groupIndex = data.Value == true ? 0 : 1;
            int selectedIndex = data.Key;

            int groupType = OnGetGroupIndex(id);

            if (groupIndex == groupType)
            {
                return selectedIndex;
            }
            return -1;
        }
        #endregion IDUIBarUpdater 成员
    }
}
