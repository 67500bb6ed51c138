/*
 * Mirrors the marker's table-erase mode in a button's check state. After the base update it reads
 * IsTableDeleteState from the active frame's marker and copies it to IsChecked.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using HwordDefine;
using Hword;

namespace Hword.Updater.Table
{
    internal class EraseTableUpdater : HwordUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (null == frame)
            {
                return;
            }

            bool nState = frame.Marker.IsTableDeleteState();

            // Widgets that are not buttons are skipped, so only the base update applies to them.
            Talretec.Controls.Widgets.Button btn = widget as Talretec.Controls.Widgets.Button;
            if (null != btn)
            {
                btn.IsChecked = nState;
            }
        }
    }
}
