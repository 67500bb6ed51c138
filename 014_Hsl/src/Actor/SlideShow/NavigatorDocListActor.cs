/*
 * Runs a frame action picked by the clicked menu item: the item's numeric Id is added to ActionId,
 * so Id "3" with an ActionId of 500 runs action 503.
 */
using Hsl.Define;

using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;


namespace Hsl.Actor.SlideShow
{
    class NavigatorDocListActor : Hsl.Actor.HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var Hf = HslApp.Instance.Current;

            if (null == Hf)
                return false;

            MenuItemBase item = args.Sender as MenuItemBase;
            if (null == item)
                return false;

            // int.Parse throws if the item's Id is not an integer string.
            return Hf.ExecuteAction(ActionId + int.Parse(item.Id));
        }
    }
}
