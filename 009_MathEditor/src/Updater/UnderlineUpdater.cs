/*
 * For flag -1, 4 or 2, copies the value of GetUnderline into the button's checked state; other
 * flags and widgets that are not buttons are left as they are.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using MathEditor;

namespace MathEditor.Updater
{
    public class UnderlineUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            if (flag == -1 || flag == 4 || flag == 2)
            {
                var button = widget as Button;
                if (button == null)
                {
                    return;
                }

                button.IsChecked = MathEditorApp.Instance.AppProxy.GetUnderline();
            }
        }
    }
}
