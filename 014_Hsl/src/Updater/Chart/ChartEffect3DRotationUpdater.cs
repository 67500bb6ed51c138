/*
 * Fills a panel's X and Y rotation spins and its right-angle-axes check from the
 * EFFECT_3D_ROTAION_SET subset of the current frame's 3D effect parameter set. The panel must be a
 * Linear. Each control is found by id through Find with true as the second argument, and a control
 * that is not found or not of the expected type is skipped. Both the subset and its parent set are
 * disposed before returning, including on the early exit when the subset is missing.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class ChartEffect3DRotationUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is null)
                return;

            Linear linear = widget as Linear;
            if (linear is null)
                return;

            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame is null)
                return;

            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper is null)
                return;

            TalretecParameterSet paramSet = uiHelper.GetChartSet(ParameterType.PMT_3DEffectSet);
            if (paramSet is null)
                return;

            TalretecParameterSet effect3DRotationSet = null;
            if (paramSet.ItemExist((uint)AddINParameter.EFFECT_3D_ROTAION_SET))
            {
                effect3DRotationSet = paramSet.GetItemSet((uint)AddINParameter.EFFECT_3D_ROTAION_SET);
            }

            // Without the rotation subset, no control is touched, so the spins and the check keep
            // whatever they last showed.
            if (effect3DRotationSet is null)
            {
                paramSet.Dispose();
                paramSet = null;
                return;
            }

            Spin spinX = linear.Find("IDC_Effect3DRotationXSpin", true) as Spin;
            if (spinX is not null)
            {
                // A missing X angle sets IsDontCare instead of writing a value. A stored angle is
                // read as a float and widened to double for the Spin.
                if (effect3DRotationSet.ItemExist((uint)AddINParameter.X_ROTATION_3D))
                {
                    spinX.Value = (double)effect3DRotationSet.GetFloat((uint)AddINParameter.X_ROTATION_3D);
                }
                else
                {
                    spinX.IsDontCare = true;
                }
            }

            Spin spinY = linear.Find("IDC_Effect3DRotationYSpin", true) as Spin;
            if (spinY is not null)
            {
                // The Y spin follows the same rule as X: a stored value is written, and a missing
                // one marks the spin as don't-care.
                if (effect3DRotationSet.ItemExist((uint)AddINParameter.Y_ROTATION_3D))
                {
                    spinY.Value = (double)effect3DRotationSet.GetFloat((uint)AddINParameter.Y_ROTATION_3D);
                }
                else
                {
                    spinY.IsDontCare = true;
                }
            }

            Check checkRightAngle = linear.Find("IDC_Effect3DRightAngleAxes", true) as Check;
            if (checkRightAngle is not null)
            {
                // Only a stored value of exactly 1 checks the box. A value of 0, 2 or any other
                // number, and a missing item, all leave it unchecked.
                if (effect3DRotationSet.ItemExist((uint)AddINParameter.RIGHT_ANGLE_AXES))
                {
                    checkRightAngle.IsChecked = (effect3DRotationSet.GetUInt((uint)AddINParameter.RIGHT_ANGLE_AXES) == 1);
                }
                else
                {
                    checkRightAngle.IsChecked = false;
                }
            }

            // The child subset is disposed before its parent set.
            effect3DRotationSet.Dispose();
            effect3DRotationSet = null;

            paramSet.Dispose();
            paramSet = null;
        }
    }
}
