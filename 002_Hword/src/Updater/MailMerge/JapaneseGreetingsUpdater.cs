/*
 * Shows the Japanese greetings button only when the engine reports the Japanese property as true,
 * and collapses it otherwise.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.MailMerge
{
    internal class JapaneseGreetingsUpdater : HwordUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            Button button = widget as Button;
            if (button == null)
                return;

            // Without a marker, or for a widget that is not a button, the visibility is left as it
            // was.
            if (HwordApp.Marker == null)
                return;

            bool japanese = false;
            HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordDefine.Property.PT_IsJapanese, ref japanese);

            if (japanese == true)
                button.Visibility = AttrType.Visibility.Visible;
            else
                button.Visibility = AttrType.Visibility.Collapsed;
        }
    }
}
