/*
 * Per-command updaters for insertion commands, each deriving from HslUpdater or a variant of it.
 * The bare subclasses inherit all behaviour and differ only by type. The others override hooks:
 * OnVisible recomputes visibility from framework options after the base has run, and OnIsEnabled
 * chains the base check with an action query on the current HslFrame. The recent-symbol updater
 * rebuilds its item set from the recent-symbol store on each update. The linear equation updater
 * builds a nine-item list of owner-drawn placeholder images once, then re-requests each image the
 * frame says must be reset.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Office.Dlg;

using HslAppModule;

namespace Hsl.Updater.Insert
{
    /// <summary>
    /// IsVisible answers from the DisableOnlineService option alone and OnVisible applies that
    /// answer, so the two always agree.
    /// </summary>
    class WebVideoUpdater : HslUpdater, IOptionalVisibility
    {
        #region IOptionalVisibility Members

        public bool IsVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
            {
                return false;
            }
            return true;
        }
        #endregion

        protected override void OnVisible(Widget widget)
        {
            // The base runs first, so the assignment below has the final word on Visibility.
            base.OnVisible(widget);

            if (!IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
                return;
            }
            widget.Visibility = AttrType.Visibility.Visible;
        }
    }
	
    class VideoEditorUpdater : HslUpdater
    {
        
    }

    class InsertAudioDlgUpdater : HslUpdater
    {
        
    }

	class AudioRecoderDlgUpdater : HslUpdater
    {
        
    }

    class InsertFlashDlgUpdater : HslUpdater
    {
        
    }

    class ModifyVideoPathDlgUpdater : HslUpdater
    {

    }

    class ModifyAudioPathDlgUpdater : HslUpdater
    {

    }

    class HyperlinkDlgUpdater : HslUpdater
    {
    }

    class RemoveHyperlinkUpdater : HslUpdater
    {
    }

    class EditHyperlinkUpdater : HslUpdater
    {
    }

    class OpenHyperlinkUpdater : HslUpdater
    {
    }

    class SetActionDlgUpdater : HslUpdater
    {
    }

    class HeaderFooterDlgUpdater : HslUpdater
    {
    }

    class DateTimeDlgUpdater : HslUpdater
    {
    }

    class SlideNumDlgUpdater : HslUpdater
    {
    }

    class InsertRecentSymbolListUpdater : HslUpdater
    {
        readonly int maxCount = 30; // 최대 30개까지만

        /// <summary>
        /// Rebuilds the symbol list from scratch on every update. The old item set is disposed, the
        /// recent-symbol store is read for the application's name, the result is capped at
        /// maxCount, and it is wrapped in a new SymbolItems.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Symbol))
                return;

            Symbol list = widget as Symbol;
            if (list == null)
                return;

            if (list.Items != null)
            {
                // The old set is disposed before it is replaced, and Items is nulled so the widget
                // does not keep pointing at the disposed set while the new one is built.
                list.Items.Dispose();
                list.Items = null;
            }

            List<string> recentUnicodes = HslApp.RecentManager.GetRecentSymbols(HslApp.PathManager.AppName);
            // A null result is treated as an empty history, which yields an empty item set.
            if (recentUnicodes == null)
                recentUnicodes = new List<string>();

            // Example: 45 stored symbols give RemoveRange(30, 15), keeping the first 30 in store
            // order; 30 or fewer are left alone.
            if (maxCount < recentUnicodes.Count)
            {
                recentUnicodes
                    .RemoveRange(maxCount, recentUnicodes.Count - maxCount);
            }

            SymbolItems symbolItems = new SymbolItems(HslApp.ControlEngine,
                SymbolItems.ConvertToSymbolItems(recentUnicodes), "");

            list.Items = symbolItems;
            // With no recent symbols the selection is left as it was; otherwise the first entry is
            // selected.
            if (list.Items.Count != 0)
                list.SelectedIndex = 0;
        }
    }

    class InsertSymbolDlgUpdater : HslUpdater
    {
    }

    class DuplicateSlideUpdater : HslUpdater
    {
    }

    class ExecuteButtonShapeButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Enabled only if the base check passes, a frame is current and that frame reports the
        /// action id below as enabled; any missing piece disables the button.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(33669, true);
        }
        /// <summary>
        /// Supplies this command's name to the base class through GetDRMCommandName.
        /// </summary>
        protected override string GetDRMCommandName()
        {
            return "ExecuteButtonShapeButton";
        }
    }

    class InsertExecuteButtonShapeUpdater : HslUpdater
    {
        
    }
    class InsertClipartDlgUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            // Hidden only when both LightSize and TalroTo are set. The PrivateLabel check below
            // runs afterwards, so it can override this.
            widget.Visibility = widget.Engine.Framework.IsOption("LightSize") && widget.Engine.Framework.IsOption("TalroTo") ? AttrType.Visibility.Hidden : AttrType.Visibility.Visible;
            // A PrivateLabel value of 2 always forces the button visible, even in the LightSize
            // plus TalroTo case.
            if (widget.Engine.Framework.IsOption("PrivateLabel") && widget.Engine.Framework.GetOption("PrivateLabel") == 2)
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
        }
    }

    /// <summary>
    /// Inherits InsertClipartDlgUpdater's OnVisible, so the same option combination decides its
    /// visibility.
    /// </summary>
    class TextFillClipartDlgUpdater : InsertClipartDlgUpdater
    {
    }

    class TextFillPictureClipboardUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(40969, true);
        }
    }

    class InsertEquationButtonDlgUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(34824, true);
        }
    }

    class EquationEditorDlgUpdater : HslUpdater
    {
    }

    /// <summary>
    /// Fills a Linear panel with one List of owner-drawn equation images. Each starts as an empty
    /// placeholder whose RequestSource event is routed to the inherited Image_RequestSource
    /// handler.
    /// </summary>
    class InsertEquationLinearUpdater : HslOwnerDrawUpdater
    {
        /// <summary>
        /// Number of placeholder items RearrangeControl creates in the single list.
        /// </summary>
        const int m_ColCount = 9;

        /// <summary>
        /// The fixed 320 x 95 size is used for every placeholder and every reset request; ApplyDPI
        /// is set on the base.
        /// </summary>
        public InsertEquationLinearUpdater()
        {
            ImageWidth = 320;
            ImageHeight = 95;

            ApplyDPI = true;
        }

        /// <summary>
        /// Builds the list the first time, clears its selection, then walks the items. For each
        /// item the frame flags for reset, it re-requests the drawing and installs a fresh
        /// placeholder image.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Linear linear = widget as Linear;
            if (linear == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            if (frame.GetUIHelper() == null)
                return;

            // The list is built only on an empty panel. If RearrangeControl exits early, for
            // example because the math editor is disabled, the panel stays empty and the next
            // update tries again.
            if (linear.Count == 0)
                RearrangeControl(linear);

            List list = null;
            foreach (Widget w in linear.Children)
            {
                list = w as List;
                if (list != null)
                {
                    // Only the first List child is used, and its selection is cleared on every
                    // update.
                    list.SelectedIndex = -1;

                    break;
                }
            }

            if (list == null)
                return;

            // row stays 0 for the whole loop while col counts items in enumeration order. So the
            // third item is checked and reset as (ActionId, 0, 2) and fetched with GetAt(2).
            int row = 0;
            if (list != null)
            {
                int col = 0;
                foreach (Data data in list.ItemsSource)
                {
                    // Only items the frame flags for this action, position and size are touched;
                    // the others keep their current image.
                    if (frame.IsResetOwnerDraw((int)ActionId, row, col, ImageWidth, ImageHeight))
                    {
                        HslApp.ControlEngine.ImageManager.ResetOwnerDraw((int)ActionId, row, col,
                            list.ItemsSource.GetAt(col),
                            new HslOwnerDrawingInfo(row, null, 0, widget),
                            ImageWidth, ImageHeight, Image_RequestSource);

                        // A new placeholder replaces the old image, with the same tag shape and
                        // handler as those made in RearrangeControl, so its drawing is requested
                        // again.
                        data.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                        data.Image.Tag = new HslOwnerDrawingInfo(row, data, 0, widget);
                        data.Image.RequestSource += new System.Windows.RoutedEventHandler(Image_RequestSource);
                    }
                    col++;
                }
                row++;
            }

            return;
        }

        protected override bool IsDisableUpdate()
        {
            return true;
        }

        /// <summary>
        /// The panel is cleared first, so when no frame, no UI helper or no enabled math editor is
        /// found, the panel is left empty.
        /// </summary>
        void RearrangeControl(Linear linear)
        {
            linear.Clear();

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            if (!uiHelper.IsEnableMathEditor())
                return;


            int row = 0;
            // A single one-column List with Id "0" holds every placeholder and is bound to the
            // InsertEquationList command.
            List list = List.Create(HslApp.ControlEngine, null);
            list.Width = -2d;
            list.Height = -2d;
            list.Id = row.ToString();
            list.CommandRef = HslApp.CommandManager.GetCommand("InsertEquationList"); 
            list.ColCount = 1;
            list.ContainerType = ContainerType.None;
            list.ItemsAlign = ItemsAlignType.Left;
            // Creates m_ColCount (9) items, each with an empty caption and an ImageWidth x
            // ImageHeight null image tagged with row 0 and the item itself.
            for (int col = 0; col < m_ColCount; col++)
            {
                Data data = new Data();

                data.Caption = "";
                data.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                data.Image.Tag = new HslOwnerDrawingInfo(row, data, 0, linear);
                data.Image.RequestSource += new System.Windows.RoutedEventHandler(Image_RequestSource);

                list.Add(data);
            }
            linear.Add(list);

            row++;
            return;
        }

    }
}
