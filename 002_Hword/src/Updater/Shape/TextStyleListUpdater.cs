/*
 * Drives an owner-drawn text style list with 54 by 54 item images, a fixed count of 20 items and
 * no selected item for any id. ForcedUpdate runs the base update with flag -1.
 */
using System;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// 文本样式列表拥有者绘制更新程序类。
    /// </summary>
    class TextStyleListUpdater : HwordListOwnerDrawUpdater
    {
        public TextStyleListUpdater()
        {
            ImageHeight = 54;

            ImageWidth = 54;
        }

        protected override int OnGetItemCount(String id)
        {
            return 20;
        }

        protected override int OnGetSelectedIndex(String id)
        {
            // Returns -1 for every id.
            return -1;
        }

        protected override void ForcedUpdate(Widget widget)
        {
            base.OnUpdate(widget, -1);
        }
    }
}
