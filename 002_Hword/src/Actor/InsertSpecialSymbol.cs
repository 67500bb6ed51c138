/*
 * Actors that insert symbols and screenshots. InsertRecentSymbolActor inserts the most recent
 * symbol, or, when none exists, the symbol picked in an InsertSymbolDlg. It writes the symbol
 * string into item 512 of a set and runs ActionId on the active frame. InsertImage saves an image
 * to a temporary PNG, fills an image sub-set with the path, width and height, then attaches that
 * sub-set to the action's defaults and executes the action. One screenshot actor feeds it the
 * image of the selected list item, the other a capture of the current frame window.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using HwordAppModule;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Talretec.Controls.Widgets;
using System.Drawing;
using System.Drawing.Imaging;
using Hword.Dlg;
using Talretec.Util;

namespace Hword.Actor
{
    class InsertRecentSymbolActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            //获取要插入的符号，如果为空，先弹出插入符号dlg,否则直接插入
            System.Collections.Generic.List<string> recentSymbols = HwordApp.RecentManager.GetRecentSymbols(HwordApp.PathManager.AppName);
            // Created with SetId before the source is known; both branches fill the same item 512.
            TalretecParameterSetModule.TalretecParameterSet symbolParamSet = new TalretecParameterSetModule.TalretecParameterSet((int)SetId);
            if (recentSymbols == null || recentSymbols.Count < 1)
            {
                InsertSymbolDlg dlg = new InsertSymbolDlg(HwordApp.ControlEngine);
                // The dialog returns its chosen symbol in this set as item 0, which is read back
                // below.
                dlg.Set = new TalretecParameterSetModule.TalretecParameterSet(0);
                // Cancel, a null result set, or a set without item 0 each end the run with false
                // and no action.
                if (dlg.ShowDialog() == true && dlg.Set != null)
                {
                    if (dlg.Set.ItemExist(0))
                    {
                        symbolParamSet.SetString(512, dlg.Set.GetString(0));
                    }
                    else
                    {
                        dlg.Dispose();
                        return false;
                    }
                }
                else
                {
                    dlg.Dispose();
                    return false;
                }
                dlg.Dispose();
            }
            else
            {
                // Recent symbols exist, so the dialog is skipped and the first entry is inserted
                // directly.
                symbolParamSet.SetString(512, recentSymbols[0]);
            }
            bool result = false;
            result = frame.ExecuteSetAction((int)ActionId, symbolParamSet);
            symbolParamSet.Dispose();
            symbolParamSet = null;
            return result;
        }
    }

    class InsertRecentSymbolListActor : HwordFrameActor
    {
    }

    class InsertScreenShotListActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }
            List list = args.Sender as List;
            if (list == null)
            {
                return false;
            }
            // No selection (-1) leaves no item to take an image from.
            int index = list.SelectedIndex;
            if (index == -1)
            {
                return false;
            }
            // The item's image must be a Talretec.Controls.Image; any other type returns false.
            Talretec.Controls.Image image = list.GetItemAt(index).GetImage() as Talretec.Controls.Image;
            if (image == null)
            {
                return false;
            }
            return InsertImage(image, (int)ActionId, (int)SetId);
        }

        /// <summary>
        /// Shared by both screenshot actors; the image is only read here and stays owned by the
        /// caller.
        /// </summary>
        public static bool InsertImage(Talretec.Controls.Image image, int actionId, int setId)
        {
            if (image == null)
            {
                return false;
            }

            // The action receives a file path rather than pixels, so the image is written to a
            // temporary PNG first; a failed save returns false.
            string tempFile = Talretec.Office.Util.PathUtil.GetTempGuidFileName("png");
            if (!image.SavePng(tempFile))
            {
                return false;
            }

            // The action is bound to the active frame's marker, active view and document, so an
            // active frame with an active view is required.
            TalretecParameterSetModule.TalretecAction action = HwordActionManager.GetInstance().CreateAction(
                HwordFrameManager.Instance.ActiveFrame.Marker,
                HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(),
                HwordFrameManager.Instance.ActiveFrame.Document,
                actionId);
            if (action == null)
            {
                return false;
            }
            TalretecParameterSetModule.TalretecParameterSet paramSet = new TalretecParameterSetModule.TalretecParameterSet(setId);
            TalretecParameterSetModule.TalretecParameterSet imgParamSet = new TalretecParameterSetModule.TalretecParameterSet(29);
            // GetDefault fills paramSet before the image sub-set is attached, so every item not
            // written here keeps its default value.
            action.GetDefault(paramSet);
            // The image set is attached to paramSet, which is passed to Execute.
            paramSet.SetItemSet(29, imgParamSet);
            imgParamSet.SetString(512, tempFile);
            // The size comes from image.Width and image.Height, converted to float.
            imgParamSet.SetFloat(513, 10, (float)image.Width);
            imgParamSet.SetFloat(514, 10, (float)image.Height);
            bool result = action.Execute(paramSet);
            if (!result)
            {
                action.Dispose();
                action = null;
                imgParamSet.Dispose();
                imgParamSet = null;
                paramSet.Dispose();
                paramSet = null;
                return false;
            }
            action.Dispose();
            action = null;
            imgParamSet.Dispose();
            imgParamSet = null;
            paramSet.Dispose();
            paramSet = null;
            // After a successful insert the temporary PNG is deleted.
            Talretec.Util.PathUtil.Remove(tempFile);
            return true;
        }
    }

    class InsertScreenShotActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            FrameWindow frameWindow = HwordApp.FrameManager.CurrentFrame;
            if (frameWindow == null)
            {
                return false;
            }

            // The frame window's native implementation is cast to a WPF Window and captured with
            // the frame's engine.
            Talretec.Controls.Image image = CaptureWindowImpl.GetImage(
                (System.Windows.Window)(frameWindow.GetNativeImpl() as FrameWindowImpl),
                frameWindow.Engine);
            if (image != null)
            {
                bool result = InsertScreenShotListActor.InsertImage(image, (int)ActionId, (int)SetId);
                // Disposed here because InsertImage does not dispose the image it receives.
                image.Dispose();
                return result;
            }
            else
            {
                return false;
            }
        }
    }

}
