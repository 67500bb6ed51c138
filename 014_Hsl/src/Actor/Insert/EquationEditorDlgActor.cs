using System;
using TalretecParameterSetModule;

namespace Hsl.Actor.Insert
{
    /// <summary>
    /// The equation editor command (action 33303): opens the equation editor (009, MathEditorApp)
    /// modally on the action's set — which may already hold the equation to edit under
    /// MathDataItem.Script — and runs the action with the typed equation when the user chose
    /// "insert".
    /// </summary>
    class EquationEditorDlgActor : HslActor
    {
        public EquationEditorDlgActor()
        {
        }

        protected override int OnModify(ref TalretecParameterSet set)
        {
            if (set == null)
            {
                set = new TalretecParameterSet(this.SetId);
            }

            HslFrame frame = HslApp.Instance.Current;
            IntPtr owner = (frame != null && frame.FrameWindow != null) ? frame.FrameWindow.GetWindowHandle(true) : IntPtr.Zero;
            string cultureName = HslApp.ControlEngine.PathManager.CultureName;

            MathEditor.MathEditorApp.Instance.Run("HShow", cultureName, new TalretecOfficeModule.CMathDataSet(set), owner);

            // 1: "insert" was pressed and the set's Script item holds the equation.
            return set.GetInt(MathAppModule.MathDataItem.Result) == 1
                ? (int)Talretec.Office.Dlg.ParameterSetDlg.DialogResults.OK
                : 0;
        }
    }
}
