/*
 * Feeds the ink object position dialog. On each update, the X and Y edit updaters read their
 * companion measure-from combo. When its index is 1, they shift the base class value by half the
 * page width or height, taken from the current frame's UI helper. The measure-from combos fall
 * back to their first entry when nothing is selected. Other updaters set the lock-aspect-ratio
 * check from the ink property set and fill the replace-text title and message edits from the
 * helper.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using HslAppModule;
using ITalretecCheckableControl = Talretec.Foundation.Interface.ITalretecCheckable;

namespace Hsl.Updater.Ink
{
    //====================================================================
    // IDC_InkObjectPositionXEdit
    internal class InkObjectPositionXUpdater : HslNumberEditableUpdater
    {
        /// <summary>
        /// Holds 0 for the value as the base class returns it, or 1 for the value shifted by half
        /// the page width. OnUpdate writes it and OnGetValue reads whatever was last stored.
        /// </summary>
        private int m_Type;

        //----------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Reset on each update, so choosing any index other than 1 drops the offset.
            m_Type = 0;

            var combo = widget.Parent.Find("IDC_HorizMeasureFrom", true) as Combo;
            if (combo.SelectedIndex == 1)
            {
                m_Type = 1;
            }

            // m_Type is settled before the base update runs.
            base.OnUpdate(widget, flag);
        }

        //----------------------------------------------------------
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            var value = base.OnGetValue();

            if (m_Type == 1)
            {
                var hslFrame = HslApp.Instance.Current;
                if (hslFrame != null)
                {
                    HslUIHelper helper = hslFrame.GetUIHelper();
                    if (helper != null)
                    {
                        var page_size = helper.GetPageSize();
                        // Example: with a page width of 600, a base value of 350 becomes 350 - 300
                        // = 50, and 200 becomes -100. The Key flag of the base result is kept.
                        // With no frame or no helper, the unshifted value is returned.
                        value = new KeyValuePair<bool, float>(value.Key, value.Value - Convert.ToSingle((page_size.Width / 2)));
                    }
                }
            }

            return value;
        }
    }//class

    //====================================================================
    // IDC_InkObjectPositionYEdit
    internal class InkObjectPositionYUpdater : HslNumberEditableUpdater
    {
        /// <summary>
        /// Works like m_Type in the X updater, but tied to the vertical measure-from combo and half
        /// the page height.
        /// </summary>
        private int m_Type;

        //----------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            m_Type = 0;

            var combo = widget.Parent.Find("IDC_VertMeasureFrom", true) as Combo;
            if (combo.SelectedIndex == 1)
            {
                m_Type = 1;
            }

            base.OnUpdate(widget, flag);
        }

        //----------------------------------------------------------
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            var value = base.OnGetValue();

            if (m_Type == 1)
            {
                var hslFrame = HslApp.Instance.Current;
                if (hslFrame != null)
                {
                    HslUIHelper helper = hslFrame.GetUIHelper();
                    if (helper != null)
                    {
                        var page_size = helper.GetPageSize();
                        // Example: with a page height of 800, a base value of 500 becomes 500 -
                        // 400 = 100.
                        value = new KeyValuePair<bool, float>(value.Key, value.Value - Convert.ToSingle((page_size.Height / 2)));
                    }
                }
            }

            return value;
        }
    }//class

    //====================================================================
    // IDC_InkHorizMeasureFrom
    internal class InkHorizMeasureFromUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo combo = widget as Combo;
            if (combo == null)
            {
                return;
            }

            // -1 means no selection. Choosing index 0 makes the position edits use the value
            // without the half-page shift.
            if (combo.SelectedIndex == -1)
            {
                combo.SelectedIndex = 0;
            }
        }
    }//class

    //====================================================================
    // IDC_InkVertMeasureFrom
    internal class InkVertMeasureFromUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo combo = widget as Combo;
            if (combo == null)
            {
                return;
            }

            // Applies the same fallback to index 0 as the horizontal combo, which keeps the Y edit
            // unshifted.
            if (combo.SelectedIndex == -1)
            {
                combo.SelectedIndex = 0;
            }
        }
    }//class

    //====================================================================
    // IDC_InkLockAspectRatio
    internal class InkLockAspectRatioUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Reads the check from the ink property set under key 0xA003. IsChecked is set to null
        /// when the helper returns no set.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            HslUIHelper helper = hslFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            bool? value = null;

            var nvprSet = helper.GetInkNvprSet();
            if(nvprSet != null)
            {
                value = NvPrUtil.GetCheck(nvprSet, 0xA003);
            }

            (widget as ITalretecCheckableControl).IsChecked = value;

            // The property set is disposed here once its value has been read and IsChecked
            // assigned.
            if (nvprSet != null)
            {
                nvprSet.Dispose();
            }
            nvprSet = null;
        }
    }//class

    //====================================================================
    // IDC_InkReplaceTextTitle
    internal class InkReplaceTextTitleUpdater : HslUpdater
    {
        /// <summary>
        /// Copies the helper's ink replace-text title into the edit on each update, overwriting any
        /// text already in it. Nothing changes when the widget is not an Edit or when there is no
        /// frame or helper.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Talretec.Controls.Widgets.Edit edit = widget as Talretec.Controls.Widgets.Edit;
            if (edit == null)
            {
                return;
            }

            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            HslUIHelper helper = hslFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            var title = helper.GetInkReplaceTextTitle();
            edit.Text = title;
        }
    }//class

    //====================================================================
    // IDC_InkReplaceTextMessage
    internal class InkReplaceTextMessageUpdater : HslUpdater
    {
        /// <summary>
        /// Copies the helper's ink replace-text content into the edit on each update, with the same
        /// overwrite and early-return rules as the title.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Talretec.Controls.Widgets.Edit edit = widget as Talretec.Controls.Widgets.Edit;
            if (edit == null)
            {
                return;
            }

            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            HslUIHelper helper = hslFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            var content = helper.GetInkReplaceTextContent();
            edit.Text = content;
        }
    }//class
}
