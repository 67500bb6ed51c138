/*
 * For flag -1, 4 or 2, checks the button when GetParaAlign returns 0 and unchecks it otherwise;
 * other flags and non-button widgets leave it untouched.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using MathEditor;

namespace MathEditor.Updater
{
    public class ParaLeftUpdater : IUpdater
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

                button.IsChecked = (MathEditorApp.Instance.AppProxy.GetParaAlign() == 0 );
            }
        }
    }
}
