/*
 * Updaters for the soft-keyboard commands. Visibility follows the TalroTo option, and companion
 * separators found by id are set to match. Enablement goes through the current frame's action
 * check. Two checkable updaters read their checked state from the frame's UI helper and fall back
 * to unchecked when no frame or helper exists.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Foundation;

using HslAppModule;


namespace Hsl.Updater.Tool
{
    /// <summary>
    /// IsVisible depends only on the TalroTo option, and OnVisible applies it to both the button
    /// and its separator.
    /// </summary>
    class HIMKeyboardButtonUpdater : HslUpdater, IOptionalVisibility
    {
        #region IOptionalVisibility Members

        public bool IsVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("TalroTo"))
                return false;

            return true;
        }
        #endregion

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            // The separator is looked up before the decision so that both branches can set it;
            // when it is not found, only the button changes.
            ITalretecView separator = widget.Parent.Find("IDC_HIMKeyboardButtonSeparator", false);
            if (!IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
                if (separator != null)
                    separator.Visibility = AttrType.Visibility.Hidden;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Visible;
                if (separator != null)
                    separator.Visibility = AttrType.Visibility.Visible;
            }
        }

        /// <summary>
        /// Requires the base check, a current frame and the frame's approval of the action id
        /// below.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(53374, true);
        }
        protected override string GetDRMCommandName()
        {
            return "HIMKeyboardButton";
        }
    }

    class HIMKeyboardDlgUpdater : HslUpdater
    {
    }

    class HIMKeyboardLangOptionDlgUpdater : HslUpdater
    {
    }

    class HIMKeyboardViewOptionDlgUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// The checked state mirrors IsViewSoftKeyboard on the current frame's UI helper.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            return uiHelper.IsViewSoftKeyboard();
        }
    }

    class AutoHIMKeyboardUpdater : HslCheckableUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            // The separator is searched through the parent cast to Button, passing true to Find
            // unlike the other lookups, and it gets the same visibility as this widget.
            Separator separator = (widget.Parent as Button).Find("IDC_HIMKeyboardSeparator", true) as Separator;
            if (widget.Engine.Framework.IsOption("TalroTo"))
            {
                widget.Visibility = AttrType.Visibility.Hidden;

                if (separator != null)
                    separator.Visibility = AttrType.Visibility.Hidden;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Visible;

                if (separator != null)
                    separator.Visibility = AttrType.Visibility.Visible;
            }
        }

        /// <summary>
        /// The checked state comes from the helper's IsAutoCorrect.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            return uiHelper.IsAutoCorrect();
        }
    }

    class ConfigDlgUpdater : HslUpdater
    {
    }
}
