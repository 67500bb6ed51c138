using System;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hword.Actor.Equation
{
    /// <summary>
    /// Base of the equation gallery actors: a pick opens the equation editor (009, MathEditorApp)
    /// modally on the picked preset; when the user inserts, the typed equation comes back in the
    /// set's MathDataItem.Script item and the gallery's action runs with it on the document.
    /// </summary>
    class EquationEditorActor : HwordSelectEditableActor
    {
        /// <summary>
        /// The first equation gallery's control id; 37133 to 37145 are the editor's preset lists
        /// 0xD650 to 0xD65C in the same order.
        /// </summary>
        private const int FirstGalleryId = 37133;
        private const int FirstPresetListId = 0xD650;

        protected override bool OnRunGroupItem(Talretec.Controls.RunEventArgs args, int nCtrlID)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            ITalretecSelectEditable sender = args.Sender as ITalretecSelectEditable;
            if (sender == null)
            {
                return false;
            }

            int groupIndex = OnGetGroupIndex(sender.Id);
            int itemIndex = sender.SelectedIndex;
            if (groupIndex == -1 || itemIndex == -1)
            {
                return false;
            }
            OnModifyIndex(sender as Talretec.Controls.Widgets.Widget, sender.Id, ref groupIndex, ref itemIndex);

            TalretecParameterSet set = new TalretecParameterSet(nCtrlID);
            try
            {
                string preset = new MathAppModule.MathEditorUIHelper().GetItemName(FirstPresetListId + (nCtrlID - FirstGalleryId), groupIndex, itemIndex);
                set.SetString(MathAppModule.MathDataItem.Script, preset);

                string cultureName = HwordApp.ControlEngine.PathManager.CultureName;
                MathEditor.MathEditorApp.Instance.Run("HWord", cultureName, new TalretecOfficeModule.CMathDataSet(set), frame.GetWindowHandle());

                // 1: "insert" was pressed and the Script item holds the typed equation.
                if (set.GetInt(MathAppModule.MathDataItem.Result) != 1)
                {
                    return false;
                }
                return frame.ExecuteSetAction(nCtrlID, set);
            }
            finally
            {
                set.Dispose();
            }
        }
    }
}
