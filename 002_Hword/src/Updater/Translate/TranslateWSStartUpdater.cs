using System.Text;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation;

namespace Hword.Updater.Translate
{
    /// <summary>
    /// Sets the start button's caption by translate state and enables it only for states above 1
    /// when translation is possible.
    /// </summary>
    class TranslateWSStartUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
                return;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            bool canTranslation = true;

            if (frame.FrameProxy.GetTranslateManager().GetTranslateState() == 3)
            {//번역 중지 중이라면
                button.Caption = HwordApp.StringManager.GetString("IDS_WORDART_TRANSFORM_CURVED_01");
            }
            else
            {//번역 중
                button.Caption = HwordApp.StringManager.GetString("IDS_Translation");
                // canTranslation also decides the enabled state.
                canTranslation = frame.FrameProxy.GetTranslateManager().CanTranslation(0);
            }

            button.IsEnabled = frame.FrameProxy.GetTranslateManager().GetTranslateState() > 1 && canTranslation;
        }
    }
}
