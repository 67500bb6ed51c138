/*
 * On each visibility refresh, makes every child of the background property tab visible, once the
 * widget is confirmed to be a Tab.
 */
using Talretec.Controls;
using static Talretec.Controls.Framework;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Page
{
    class BackGroundPropertyTabUpdater : HwordUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (widget == null)
                return;
            Tab tab = widget as Tab;
            if (tab == null)
                return;
            // Nothing here collapses a child, so a child hidden elsewhere becomes visible again on
            // refresh.
            for (int i = 0; i < tab.Children.Count; i++)
            {
                tab.Children[i].Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }
        }
    }
}
