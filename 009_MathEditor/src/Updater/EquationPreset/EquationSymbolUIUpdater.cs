/*
 * Sorts the symbol lists into eight groups by list id and reports each group's preset count from
 * the UI helper. The base list updater creates that many 38 by 38 placeholder images and tags them
 * with the group, so the frame draws each symbol from it.
 */
using MathEditor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.Updater.EquationPreset
{
    /// <summary>
    /// 预置符号公式的Updater
    /// </summary>
    internal class EquationSymbolUIUpdater : MathEditorListOwnerDrawUpdater
    {
        public EquationSymbolUIUpdater()
        {
            // This is the smallest image size among these preset updaters, and DPI scaling is
            // applied when drawing is requested.
            ImageWidth = 38;
            ImageHeight = 38;
            ApplyDPI = true;
        }

        protected override int OnGetItemCount(string id)
        {
            var uiHelper = MathEditorApp.Instance.Frame.GetUIHelper();

            if (null == uiHelper)
                return 0;

            int groupIndex = GetGroupIndex(id);
            if (groupIndex < 0) return 0;

            return uiHelper.GetMathPresetItemCount(54865, groupIndex); 
        }

        protected override int OnGetGroupIndex(string id)
        {
            return GetGroupIndex(id);
        }

        private int GetGroupIndex(string id)
        {
            if (id == "IDC_BasicMath")
            {
                return 0;
            }
            else if (id == "IDC_GreekLetters")
            {
                return 1;
            }
            else if (id == "IDC_LetterLikeSymbols")
            {
                return 2;
            }
            else if (id == "IDC_Operator")
            {
                return 3;
            }
            else if (id == "IDC_Arrows")
            {
                return 4;
            }
            else if (id == "IDC_NagatedRelations")
            {
                return 5;
            }
            else if (id == "IDC_Script")
            {
                return 6;
            }
            else if (id == "IDC_Geometry")
            {
                return 7;
            }  
            else
            {
                // Ids other than the eight map to -1, which gives an empty list.
                return -1;
            }
        }

        protected override int OnGetSelectedIndex(string id)
        {
            // The list's SelectedIndex is set to -1 after each update.
            return -1;
        }
    }
}
