using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Util;

namespace Hword.Updater.DicSearch
{
    /// <summary>
    /// 찾기
    /// </summary>
    class SearchDicUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        public override bool IsVisible(Widget widget)
        {
            // Hidden only when TalroTo and LightSize are both set.
            return !widget.Engine.Framework.IsOption("TalroTo") ||
                    !widget.Engine.Framework.IsOption("LightSize");
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            // enable disable은 view에서 처리 
            Button pButton = widget as Button;
            if (pButton == null)
                return;
            // Always enabled here, since enable state is handled by the view.
            pButton.IsEnabled = true;            
        }
    }
}
