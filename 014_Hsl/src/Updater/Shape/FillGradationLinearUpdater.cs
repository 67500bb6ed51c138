/*
 * Switches a Linear widget between one and two gradient-list sections, following the gradient
 * group type that the current frame's UI helper reports. GetGradientGroupType supplies that type
 * and falls back to None. OnUpdate finds two separator/list pairs by id, reads which separators
 * are visible, then shows or hides the pairs and sets the separator captions. Equal-stop and
 * bright-only types keep only the IDC_Bright pair, dark-only keeps only the IDC_Dark pair, and any
 * other type shows both, each with its own caption. When the popup goes from both sections to one,
 * or from exactly one to both, the enclosing PopupBorder is first told to reset its height
 * measure.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;
using HslAppModule;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 分组类型
    /// </summary>
    class FillGradationLinearUpdater : HslUpdater
    {
        /// <summary>
        /// OnUpdate casts these values to int and compares them with the group type from the UI
        /// helper; None is also what GetGradientGroupType returns when there is no frame or helper.
        /// </summary>
        protected enum GroupType
        {
            None = 0x00,                //无分组
            EqualGradientStop = 0x01,   //等距渐变
            SolidBrush = 0x02,          //纯色
            BrightOnly = 0x03,          //只包含浅色
            DarkOnly = 0x04,            //只包含深色
        }

        /// <summary>
        /// A subclass may override this. This version asks the current frame's UI helper and
        /// returns None (0) when the frame or helper is missing, which sends OnUpdate down its
        /// show-both branch.
        /// </summary>
        protected virtual int GetGradientGroupType()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return (int)GroupType.None;
            }

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return (int)GroupType.None;
            }

            return uiHelper.GetGradientGroupType();
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }
            // Only a Linear container is handled; a null widget or any other type leaves the
            // layout untouched.
            Linear linear = widget as Linear;
            if (linear == null)
            {
                return;
            }

            int groupType = GetGradientGroupType();
            // brightSeparator and bright hold the IDC_Dark section, while darkSeparator and dark
            // hold the IDC_Bright section. If any of the four widgets is not found, the method
            // returns before changing anything.
            Separator brightSeparator = linear.Find("IDC_DarkSeparator", true) as Separator;
            if(brightSeparator == null)
            {
                return;
            }
            List bright = linear.Find("IDC_Dark", true) as List;
            if(bright == null)
            {
                return;
            }
            Separator darkSeparator = linear.Find("IDC_BrightSeparator", true) as Separator;
            if (darkSeparator == null)
            {
                return;
            }
            List dark = linear.Find("IDC_Bright", true) as List;
            if (dark == null)
            {
                return;
            }
           
            // Each separator's visibility stands for the state of its whole section; the lists'
            // own visibility is never read.
            bool bBright = false;
            bool bDark = false;
            if (brightSeparator.Visibility == Visibility.Visible)
            {
                bBright = true;
            }
            if (darkSeparator.Visibility == Visibility.Visible)
            {
                bDark = true;
            }
            // Keeps only the IDC_Bright section. The height reset happens only when both sections
            // were visible, because one of them is about to disappear; the reset is done before
            // any visibility changes.
            if ((groupType == (int)GroupType.EqualGradientStop) || (groupType == (int)GroupType.BrightOnly))
            {
                if (bBright && bDark)
                {
                    PopupBorder popupBorder = Util.FindParent<PopupBorder>(linear.GetNativeImpl());
                    if (popupBorder != null)
                    {
                        popupBorder.ResetHeightMeasure();
                    }
                }
                if(bBright)
                {
                    brightSeparator.Visibility = Visibility.Hidden;
                    bright.Visibility = Visibility.Hidden;

                }
                if (!bDark)
                {
                    darkSeparator.Visibility = Visibility.Visible;
                    dark.Visibility = Visibility.Visible;
                }
                // The one remaining section is relabelled with the single gradation caption in
                // place of the per-list caption that the last branch assigns.
                darkSeparator.Caption = HslApp.StringManager.GetString("IDS_Gradation", false);
                
            }
            else if (groupType == (int)GroupType.DarkOnly)
            {
                // Mirrors the branch above: the IDC_Dark section stays and the IDC_Bright section
                // is hidden, with the same reset only when both were visible.
                if (bBright && bDark)
                {
                    PopupBorder popupBorder = Util.FindParent<PopupBorder>(linear.GetNativeImpl());
                    if (popupBorder != null)
                    {
                        popupBorder.ResetHeightMeasure();
                    }
                }
                if (!bBright)
                {
                    brightSeparator.Visibility = Visibility.Visible;
                    bright.Visibility = Visibility.Visible;
                }
                if (bDark)
                {
                    darkSeparator.Visibility = Visibility.Hidden;
                    dark.Visibility = Visibility.Hidden;
                }
                brightSeparator.Caption = HslApp.StringManager.GetString("IDS_Gradation", false);               
            }
            else
            {
                // True when exactly one separator is visible, meaning the popup is about to grow
                // from one section to two; for example, bBright true with bDark false satisfies
                // the first half.
                if (bBright && !bDark || !bBright && bDark != false)
                {
                    PopupBorder popupBorder = Util.FindParent<PopupBorder>(linear.GetNativeImpl());
                    if (popupBorder != null)
                    {
                        popupBorder.ResetHeightMeasure();
                    }
                }
                if (!bBright)
                {
                    brightSeparator.Visibility = Visibility.Visible;
                    bright.Visibility = Visibility.Visible;
                }
                if (!bDark)
                {
                    darkSeparator.Visibility = Visibility.Visible;
                    dark.Visibility = Visibility.Visible;
                }
                // Both sections end up visible with separate captions: IDC_BrightSeparator gets
                // the bright-list string and IDC_DarkSeparator gets the dark-list string.
                darkSeparator.Caption = HslApp.StringManager.GetString("IDS_FillGradationBrightList", false);               //分组标题
                brightSeparator.Caption = HslApp.StringManager.GetString("IDS_FillGradationDarkList", false);
            }
        }
    }
}
