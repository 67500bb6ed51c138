/*
 * Writes translation progress into a label and controls the label's visibility and availability.
 * OnUpdate reads the state, the total and the remaining amount from the current frame's translate
 * manager, then picks a caption. States 0 and 1 get a total-only caption, as does any other state
 * once the remaining amount reaches the total; otherwise the caption shows remaining of total.
 * Each format string is looked up by id, with a plain numeric fallback when the lookup returns
 * null.
 */
using System;
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Translate
{
    class TranslateWSRemainUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Label label = widget as Label;
            if (label is null)
            {
                return;
            }

            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame is null)
            {
                return;
            }

            // The translate manager is fetched separately for each of the three reads.
            int state = hslFrame.FrameProxy.GetTranslateManager().GetTranslateState();
            int total = hslFrame.FrameProxy.GetTranslateManager().GetTranslateTotalAmount();
            int remain = hslFrame.FrameProxy.GetTranslateManager().GetTranslateRemainAmount();

            // States 0 and 1 show only the total, using the alternate format when the TalroTo
            // option is set.
            if (state == 0 || state == 1)    // HWP_XML_TRANSLATE_NONE || HWP_XML_TRANSLATE_PREPARE
            {
                string caption = HslApp.StringManager.GetFormatString("IDS_TranslateTotalRemainFormat");
                if (HslApp.ControlEngine.Framework.IsOption("TalroTo"))
                {
                    caption = HslApp.StringManager.GetFormatString("IDS_TranslateTotalRemainTalroTo");
                }

                if (caption is not null)
                {
                    label.Caption = String.Format(caption, total);
                }
                else
                {
                    label.Caption = total.ToString();
                }
            }
            else
            {
                // In any other state, progress appears only while remain is below total. For
                // example, remain 3 and total 10 are formatted as (3, 10) with a format string,
                // and give the caption "3/10" without one.
                if (remain < total)
                {
                    string caption = HslApp.StringManager.GetFormatString("IDS_TraslateRemainFormat");
                    if (caption is not null)
                    {
                        label.Caption = String.Format(caption, remain, total);
                    }
                    else
                    {
                        label.Caption = String.Format("{0}/{1}", remain, total);
                    }
                }
                else
                {
                    // When remain equals or exceeds total, for example both 10, the caption falls
                    // back to the same total-only text as states 0 and 1, including the TalroTo
                    // variant.
                    string caption = HslApp.StringManager.GetFormatString("IDS_TranslateTotalRemainFormat");
                    if (HslApp.ControlEngine.Framework.IsOption("TalroTo"))
                    {
                        caption = HslApp.StringManager.GetFormatString("IDS_TranslateTotalRemainTalroTo");
                    }
                    if (caption is not null)
                    {
                        label.Caption = String.Format(caption, total);
                    }
                    else
                    {
                        label.Caption = total.ToString();
                    }
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        //
        //  protected members
        //
        ////////////////////////////////////////////////////////////////////////////
        #region protected members    

        protected override void OnVisible(Widget widget)
        {
            // The base visibility is applied first and the collapse is applied after it, so with
            // EnableOnpremiseTrans set the label stays hidden whatever the base decided.
            base.OnVisible(widget);

            if (widget.Engine.Framework.IsOption("EnableOnpremiseTrans"))   //사내망 번역 지원
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The base must agree, the current frame must exist, be loaded and have a layout manager,
        /// and the active layout must be EXCELL_EDIT or one of the five slide layouts.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame is null)
            {
                return false;
            }

            if (hslFrame.IsLoaded == false)
            {
                return false;
            }

            if (hslFrame.LayoutManager is null)
            {
                return false;
            }

            int active = hslFrame.LayoutManager.GetActiveLayoutType();

            if (active != HslUIHelper.LayoutType.EXCELL_EDIT &&
                active != HslUIHelper.LayoutType.SLIDE_PREVIEW &&
                active != HslUIHelper.LayoutType.SLIDE_EDIT &&
                active != HslUIHelper.LayoutType.SLIDE_SHOW &&
                active != HslUIHelper.LayoutType.SLIDE_SORTER &&
                active != HslUIHelper.LayoutType.SLIDE_NOTES)
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
