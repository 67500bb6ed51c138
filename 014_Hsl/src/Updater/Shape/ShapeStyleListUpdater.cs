/*
 * Owner-drawn list updater for a single group of 42 shape styles drawn as 54×54 images; the
 * selected index comes directly from the current frame's UI helper.
 */
using System;
using Talretec.Controls.Widgets;
using HslAppModule;

using Hsl.Define;
namespace Hsl.Updater.Shape
{
    ///<summary>
    /// 形状样式列表
    /// </summary>
    class ShapeStyleListUpdater : HslListOwnerDrawUpdater
    {
        public ShapeStyleListUpdater()
        {
            ImageWidth = 54;
            ImageHeight = 54;
        }
        #region protected
        protected override void OnInitList(List list)
        {
            if (list == null)
            {
                return;
            }
            list.SelectedIndex = -1;
        }

        /// <summary>
        /// The count is fixed at 42 for every id.
        /// </summary>
        protected override int OnGetItemCount(String id)
        {
            return 42;
        }

        protected override int OnGetGroupIndex(String id)
        {
            // Every id maps to group 0, so the single list owns all items.
            return 0;
        }

        /// <summary>
        /// Returns -1 when there is no frame or helper; the id is ignored because the list has only
        /// one group.
        /// </summary>
        protected override int OnGetSelectedIndex(String id)
        {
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
            return uiHelper.GetShapeStyleIndex();
        }

        protected override bool IsCheckVisibleWidget()
        {
            return false;
        }    
        #endregion protected
    }
}
