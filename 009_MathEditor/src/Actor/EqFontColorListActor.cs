/*
 * Applies the color chosen in a ColorPicker. The ARGB value goes to the app proxy, the color is
 * added to this app's recent-color list under the picker's id, and the whole frame window is
 * refreshed.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;

namespace MathEditor.Actor
{
    class EqFontColorListActor : MathEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            ColorPicker colorPicker = args.Sender as ColorPicker;
            if (colorPicker == null)
            {
                return false;
            }

            MathEditorApp.Instance.AppProxy.OnTextColorChanged(colorPicker.CurrentColor.Argb);

            string id = colorPicker.Id;
            // A picker with an empty Id is recorded under its command's name.
            if (id.Length == 0)
            {
                id = colorPicker.CommandRef.Name;
            }
            MathEditorApp.Instance.RecentManager.AddColor(MathEditorApp.Instance.Engine.ControlEngine.PathManager.AppName,
                                                 colorPicker.CurrentColor, 10, id);
            MathEditorApp.Instance.Frame.frameWindow.Update((int)UpdateCode.R_ALL);

            return true;
        }
    }
}
