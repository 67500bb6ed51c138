/*
 * Supplies group and item counts for the owner-drawn list of equation matrix presets. Each widget
 * id maps to a group index from 0 to 4. That index, together with the matrix preset constant, is
 * passed to the UI helper to get the number of items. Unknown ids, or a missing frame or helper,
 * give 0 items. No item is ever reported as selected.
 */
using System;
using System.Windows;
using Talretec.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.Equation
{
    class EquationMatrixUIUpdater : HwordListOwnerDrawUpdater
    {
        private const int MATH_PRESET_MATRIX_INSERTION = 37145;

        /// <summary>
        /// The 108 by 108 image size is scaled for DPI when it is applied.
        /// </summary>
        public EquationMatrixUIUpdater()
        {
            this.ImageWidth = 108;
            this.ImageHeight = 108;
            this.ApplyDPI = true;
        }

        protected override int OnGetItemCount(String id)
        {
            HwordFrame oFrame = HwordFrameManager.Instance.ActiveFrame;
            if (oFrame == null)
                return 0;
            HwordAppModule.HwordUIHelper helper = oFrame.FrameProxy.GetUIHelper();
            if (helper == null)
                return 0;

            // For example, "IDC_Dots" gives group 1, and the helper then returns the preset count
            // for group 1.
            int nGroupIndex = GetGroupIndex(id);
            if (nGroupIndex < 0)
                return 0;
            return helper.GetMathPresetItemCount(MATH_PRESET_MATRIX_INSERTION, nGroupIndex);
        }

        protected override int OnGetGroupIndex(String id)
        {
            return GetGroupIndex(id);
        }

        /// <summary>
        /// This mapping is shared by the count and group-index overrides, so the two always agree.
        /// </summary>
        private int GetGroupIndex(String id)
        {
            if (id == "IDC_EmptyMatrices")
                return 0;
            else if (id == "IDC_Dots")
                return 1;
            else if (id == "IDC_IdentityMatrices")
                return 2;
            else if (id == "IDC_MatricesWidthBrackets")
                return 3;
            else if (id == "IDC_SparseMatrices")
                return 4;
            else
                return -1;
        }

        /// <summary>
        /// This always returns -1, whatever the id.
        /// </summary>
        protected override int OnGetSelectedIndex(String id)
        {
            return -1;
        }
    }
}
