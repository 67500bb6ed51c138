/*
 * Runs a frame action chosen by offset: the clicked menu item's Id is parsed and added to
 * ActionId, so Id "2" with ActionId 400 runs 402.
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
	class NavigatorPageListActor : Hsl.Actor.HslFrameActor
	{
        protected override bool OnRun(RunEventArgs args)
        {
            var Hf = HslApp.Instance.Current;

            if (Hf == null)
            {
                return false;
            }

            MenuItemBase item = args.Sender as MenuItemBase;
            if (null == item)
                return false;

            // An Id that is not an integer string makes int.Parse throw here.
            return Hf.ExecuteAction(ActionId + int.Parse(item.Id));
        }
    }
}
