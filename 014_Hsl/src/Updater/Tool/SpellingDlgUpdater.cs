/*
 * Updaters for the spelling and dictionary dialog buttons. The spelling button is always hidden,
 * and the dictionary button follows the TalroTo option and copies its visibility onto a separator.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;

using HslAppModule;


namespace Hsl.Updater.Tool
{
    class SpellingDlgUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            // Set unconditionally after the base, so nothing the base decides can show this
            // widget.
            widget.Visibility = AttrType.Visibility.Hidden;
        }
    }

    class InputRuleDlgUpdater : HslUpdater
    {
        
    }

    class DicDlgUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            ITalretecView separator = widget.Parent.Find("IDC_DicDlgSeparator", false);

            if (widget.Engine.Framework.IsOption("TalroTo"))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }

            if (separator != null)
            {
                separator.Visibility = widget.Visibility;
            }
        }

        /// <summary>
        /// Does not consult base.OnIsEnabled. Enabled when IsExistTalretecDic reports a dictionary
        /// or, failing that, when the LightSize option is set; only a missing dictionary without
        /// LightSize disables it.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!HslActionUtil.IsExistTalretecDic())
            {
                if (!HslApp.Framework.IsOption("LightSize"))
                    return false;
            }         

            return true;
        }
    }
    
}
