/*
 * Sets a table-border button's checked state and icon from the border item the engine reports as
 * current. OnUpdate runs the base update, reads the border item id from the engine property, and
 * falls back to the bottom border when the id is 0. It then asks the active frame's marker whether
 * that border is set and uses the answer as IsChecked. Finally it picks an image: toolbox buttons
 * get the "lg_" icon set and all other containers the "sm_" set. Item ids outside the switch leave
 * the current image unchanged.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword;
using HwordDefine;

namespace Hword.Updater.Table
{
    internal class CellBorderButtonUpdater : HwordUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {

            base.OnUpdate(widget, flag);
            Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;

            // The ref argument starts as the bottom-border id, so that value remains if
            // GetProperty leaves it untouched.
            int titemId=(int)(HwordDefine.HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_BOTTOM);
            HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordDefine.HwordPropertyId.HWORD_PROP_TABLE_BORDERSSET_SCALE, ref titemId);
            
            bool islightgrey = false;
            // Only the ToolBox container switches to the "lg_" images; every other container type
            // keeps islightgrey false and gets the "sm_" images.
            if (button.ContainerType == ContainerType.ToolBox) islightgrey = true;
            // The fallback is applied before the marker query and the switch, so both see the same
            // id. Example: the property yields 0, so titemId becomes the bottom id, IsChecked
            // reflects the bottom border, and a non-toolbox button shows "sm_border_bottom".
            if (titemId == 0) titemId = (int)(HwordDefine.HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_BOTTOM); //Default

            HwordAppModule.HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            // The checked state is set before the icon, so it is updated even when the id matches
            // no case below.
            button.IsChecked = marker.CheckBorderStatusSet(titemId);
            
        
            
            // Each case maps one border item to a pair of image keys (toolbox and other) and
            // differs only in those two strings.
            switch((HwordSetId.HWORDSETID_BORDERS_DIALOG)(titemId))
            {
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_BOTTOM:
                    
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellborderbottom");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_bottom");
                    }
                    break;
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_TOP:
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellbordertop");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_top");
                    }
                    break;
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_LEFT:
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellborderleft");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_left");
                    }
                    break;
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_RIGHT:
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellborderright");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_right");
                    }
                    break;
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_NO:
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellbordernone");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_none");
                    }
                    break;
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_ALL:
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellborderall");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_all");
                    }
                    break;
                // The toolbox key for the outside border is "lg_cellborders", not a
                // "lg_cellborderoutside" form like the other cases.
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_OUTSIDE:
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellborders");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_outside");
                    }
                    break;
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_INSIDE:
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellborderinner");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_inside");
                    }
                    break;
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_INSIDE_HORIZONTAL:
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellborderhinside");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_hinside");
                    }
                    break;
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_INSIDE_VERTICAL:
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellbordervinside");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_vinside");
                    }
                    break;
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_DIAGONAL_DOWN:
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellborderdiagonalfalling");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_diagdown");
                    }
                    break;
                case HwordSetId.HWORDSETID_BORDERS_DIALOG.HWORDITID_BORDERS_DIAGONAL_UP:
                    if (islightgrey)
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("lg_cellborderdiagonalrising");
                    }
                    else
                    {
                        button.Image = widget.Engine.ImageManager.GetImage("sm_border_diagup");
                    }
                    break;
            }
        }
    }
}
