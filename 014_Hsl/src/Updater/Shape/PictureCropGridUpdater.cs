/*
 * Fills four spins with the crop offsets of the current picture, taken from the frame's
 * transformation set. Cropping width and height must both exist before any spin is touched; if
 * either is absent, the grid is passed to DonCareMaker.Set instead. Each side is then filled on
 * its own, so a missing spin or item leaves only that spin unchanged.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    class PictureCropGridUpdater : HslUpdater
    {
        /// <summary>
        /// The widget must be a Grid because the spins are found among its descendants by ID.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            var grid = widget as Grid;
            if (grid == null)
                return;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            TalretecParameterSet transformationSet = frame.PropertyCache.GetTransformationSet();
            if (transformationSet == null)
                return;

            // Either dimension being absent sends the grid to DonCareMaker.Set and stops, so a set
            // holding only CROPPING_WIDTH fills no spins.
            if (transformationSet.ItemExist((uint)Transformation.CROPPING_WIDTH) == false)
            {
                DonCareMaker.Set(grid);
                transformationSet = null;
                return;
            }
            if (transformationSet.ItemExist((uint)Transformation.CROPPING_HEIGHT) == false)
            {
                DonCareMaker.Set(grid);
                transformationSet = null;
                return;
            }

            // These are read only after both checks pass, so GetFloat is called only for items
            // known to exist.
            float cropping_width = transformationSet.GetFloat((uint)Transformation.CROPPING_WIDTH);
            float cropping_height = transformationSet.GetFloat((uint)Transformation.CROPPING_HEIGHT);

            // Each side is guarded twice, by the spin lookup and by ItemExist. The value is copied
            // as is, so a left offset of 12.5 shows as 12.5.
            Spin spinLeft = grid.Find("IDC_Left", true) as Spin;
            if (spinLeft != null)
            {
                if (transformationSet.ItemExist((uint)Transformation.CROPPING_LEFT))
                {
                    var left = transformationSet.GetFloat((uint)Transformation.CROPPING_LEFT);

                    spinLeft.Value = left;
                }
            }

            Spin spinTop = grid.Find("IDC_Top", true) as Spin;
            if (spinTop != null)
            {
                if (transformationSet.ItemExist((uint)Transformation.CROPPING_TOP))
                {
                    var top = transformationSet.GetFloat((uint)Transformation.CROPPING_TOP);

                    spinTop.Value = top;
                }
            }

            Spin spinRight = grid.Find("IDC_Right", true) as Spin;
            if (spinRight != null)
            {
                if (transformationSet.ItemExist((uint)Transformation.CROPPING_RIGHT))
                {
                    var right = transformationSet.GetFloat((uint)Transformation.CROPPING_RIGHT);

                    spinRight.Value = right;
                }
            }

            Spin spinBottom = grid.Find("IDC_Bottom", true) as Spin;
            if (spinBottom != null)
            {
                if (transformationSet.ItemExist((uint)Transformation.CROPPING_BOTTOM))
                {
                    var bottom = transformationSet.GetFloat((uint)Transformation.CROPPING_BOTTOM);

                    spinBottom.Value = bottom;
                }
            }

            // Only the reference is dropped; the set from the property cache is not disposed here.
            transformationSet = null;
        }
    }
}
