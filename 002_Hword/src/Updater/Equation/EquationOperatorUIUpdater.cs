/*
 * Supplies group and item counts for the owner-drawn list of equation operator-structure presets.
 * Widget ids map to groups 0 to 2. Each group index, together with the operator-structures preset
 * constant, is passed to the UI helper for a count. Unrecognised ids, or a missing frame or
 * helper, give 0. No selection is ever reported.
 */
using System;
using System.Windows;
using Talretec.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.Equation
{
    class EquationOperatorUIUpdater : HwordListOwnerDrawUpdater
    {
        private const int MATH_PRESET_OPERATORSTRUCTURES = 37144;

        /// <summary>
        /// The images are 68 by 68 and are scaled for DPI.
        /// </summary>
        public EquationOperatorUIUpdater()
        {
            this.ImageWidth = 68;
            this.ImageHeight = 68;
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

            // For example, "IDC_CommonOperatorStructures" maps to group 2, while an unknown id
            // maps to -1 and returns 0.
            int nGroupIndex = GetGroupIndex(id);
            if (nGroupIndex < 0)
                return 0;
            return helper.GetMathPresetItemCount(MATH_PRESET_OPERATORSTRUCTURES, nGroupIndex);
        }

        protected override int OnGetGroupIndex(String id)
        {
            return GetGroupIndex(id);
        }

        /// <summary>
        /// This mapping is shared by the count and group-index overrides, so the two always stay
        /// aligned.
        /// </summary>
        private int GetGroupIndex(String id)
        {
            if (id == "IDC_BoxedFormulas")
                return 0;
            else if (id == "IDC_OperatorStructures")
                return 1;
            else if (id == "IDC_CommonOperatorStructures")
                return 2;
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
