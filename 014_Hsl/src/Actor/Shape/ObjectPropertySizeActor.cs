/*
 * Frame actors that each turn one control's state into a parameter set and run the frame's set
 * action. They cover picture replacement through a file dialog, album title and message text, and
 * the horizontal and vertical measure-from combos. Each one checks the arguments, the sender type
 * and the current frame, builds the set with this.SetId, calls ExecuteSetAction with
 * this.ActionId, then disposes the set. It returns the action's result. The measure-from actors
 * send the current spin position again, together with an optional half-page inverted value, so a
 * change of reference point reaches the frame with the position it refers to.
 */
using System;
using System.Windows;

using Talretec.Controls.Widgets;

using TalretecParameterSetModule;
using Talretec.Office.Presentation;

using HWP = Talretec.Office.Presentation;

using Talretec.Controls;
using System.Diagnostics;

namespace Hsl.Actor.Shape
{
    class ChangePictureDlgActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;

            HslFrame hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return false;

            var pSet = new TalretecParameterSet(this.SetId);
            HslFileDialogManager.HslFileDialogInfo info = null;
            // The set is created before the dialog opens. If the dialog returns false, the
            // still-empty set is passed to ExecuteSetAction all the same.
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.ChangeToImage, "", out info))
            {
                Debug.Assert(info.FileNames.Length >= 0);

                // The array is sized from the number of file names, and only slot 0 is filled,
                // with the single FileName.
                TalretecParameterArray paramArray = new TalretecParameterArray(info.FileNames.Length);
                paramArray.SetString(0, info.FileName);
                pSet.SetItemArray((int)PictureParam.Id.PublicImagePathList, paramArray);
                // The include-in-document choice is sent as 1 or 0 at the picture level.
                pSet.SetUInt((int)PictureParam.Id.IsInclude, (int)PictureParam.Level.Picture, (info.IsIncludeDocument == true) ? 1U : 0);
                paramArray.Dispose();
                paramArray = null;
            }

            // The set is disposed after the action runs, whether it succeeded or not.
            bool ret = hslFrame.ExecuteSetAction(this.ActionId, pSet);
            pSet.Dispose();
            pSet = null;

            return ret;
        }

    }

    class ReplaceTextTitleActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;

            var edit = args.Sender as Talretec.Controls.Widgets.Edit;
            if (null == edit)
                return false;

            HslFrame hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return false;

            var pSet = new TalretecParameterSet(this.SetId);
            // The edit text is sent exactly as typed, including an empty string.
            pSet.SetString((int)AlbumParam.Id.Title, edit.Text);
            bool ret = hslFrame.ExecuteSetAction(this.ActionId, pSet);
            pSet.Dispose();
            pSet = null;

            return ret;
        }

    }

    class ReplaceTextMessageActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;

            var edit = args.Sender as Talretec.Controls.Widgets.Edit;
            if (null == edit)
                return false;

            HslFrame hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return false;

            var pSet = new TalretecParameterSet(this.SetId);
            // Same flow as the title actor, but the text goes to the album message field.
            pSet.SetString((int)AlbumParam.Id.Message, edit.Text);
            bool ret = hslFrame.ExecuteSetAction(this.ActionId, pSet);
            pSet.Dispose();
            pSet = null;

            return ret;
        }

    }

    class HorizMeasureFromActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;

            var combo = args.Sender as Combo;
            if (null == combo)
                return false;

            HslFrame hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return false;

            // The sender, already known to be a Combo, is treated as a View. The search for the X
            // position spin starts two levels up from it.
            var port = ((Talretec.Controls.Views.View)args.Sender).Parent.Parent.Find("IDC_ObjectPositionX", true) as Spin;
            if (null == port)
                return false;

            var pSet = new TalretecParameterSet(this.SetId);
            // The spin's current value is sent again, so the position is applied against the newly
            // chosen reference.
            pSet.SetFloat((int)ObjectPropertyParam.Id.PositionX, (int)ObjectPropertyParam.Level.Position, Convert.ToSingle(port.Value));
            if (combo.SelectedIndex == 1)
            {
                var uiHelper = hslFrame.GetUIHelper();
                if (null != uiHelper)
                {
                    var pageSize = (Size)uiHelper.GetPageSize();
                    // A page width of 800 adds an inverted X of 400; if the UI helper is missing,
                    // only the plain position goes out.
                    pSet.SetFloat((int)ObjectPropertyParam.Id.PositionXInverted, (int)ObjectPropertyParam.Level.Position, Convert.ToSingle(pageSize.Width / 2.0));
                }
            }

            bool ret = hslFrame.ExecuteSetAction(this.ActionId, pSet);
            pSet.Dispose();
            pSet = null;

            return ret;
        }

    }

    class VertMeasureFromActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;

            var combo = args.Sender as Combo;
            if (null == combo)
                return false;

            HslFrame hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return false;

            // The search for the Y position spin also starts two levels up from the combo.
            var port = ((Talretec.Controls.Views.View)args.Sender).Parent.Parent.Find("IDC_ObjectPositionY", true) as Spin;
            if (null == port)
                return false;

            var pSet = new TalretecParameterSet(this.SetId);
            pSet.SetFloat((int)ObjectPropertyParam.Id.PositionY, (int)ObjectPropertyParam.Level.Position, Convert.ToSingle(port.Value));
            if (combo.SelectedIndex == 1)
            {
                var uiHelper = hslFrame.GetUIHelper();
                if (null != uiHelper)
                {
                    var pageSize = (Size)uiHelper.GetPageSize();
                    // A page height of 1100 adds an inverted Y of 550.
                    pSet.SetFloat((int)ObjectPropertyParam.Id.PositionYInverted, (int)ObjectPropertyParam.Level.Position, Convert.ToSingle(pageSize.Height / 2.0));
                }
            }

            bool ret = hslFrame.ExecuteSetAction(this.ActionId, pSet);
            pSet.Dispose();
            pSet = null;

            return ret;
        }

    }    
}
