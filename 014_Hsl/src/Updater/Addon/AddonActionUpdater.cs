/*
 * Drives widgets bound to add-on actions. A widget that needs updating and whose automation id
 * resolves to no add-on action is disabled and skipped. Update points the widget's HslCommand at
 * the add-on action start id before running the base update. OnUpdate sets the widget's image and
 * UI state from the resolved action id.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using TalretecOfficeModule;
using HslAppModule;
using Hsl.Updater;
using System;


namespace Hsl.Updater.Addon
{
    internal class AddonActionUpdater : HslUpdater
    {
        public override void Update(Widget widget, int flag)
        {
            if (!FrameAutomationUtil.IsUpdateWiget(widget))
                return;

            WidgetAutomationInfo automationInfo = widget.AutomationInfo as WidgetAutomationInfo;
            if (automationInfo == null)
                return;
            // Action is not found in app actions, disable widget
            if (AddonActionManagerProxy.GetActionId(automationInfo.Aid) <= 0)
            {
                // The enabled check avoids writing the property when it is already false.
                if (widget.IsEnabled)
                    widget.IsEnabled = false;
                return;
            }

            if (widget == null || !(widget.CommandRef is HslCommand))
                return;

            (widget.CommandRef as HslCommand).ActionId = AddonActionManagerProxy.GetAddonActionIdStart();

            base.Update(widget, flag);
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!FrameAutomationUtil.IsUpdateWiget(widget))
                return;

            WidgetAutomationInfo automationInfo = widget.AutomationInfo as WidgetAutomationInfo;
            if (automationInfo == null)
                return;

            // An id of zero or below means the aid has no matching action. For example, a result
            // of 0 disables the widget and leaves its image and UI unchanged.
            int actionID = AddonActionManagerProxy.GetActionId(automationInfo.Aid);
            // Action is not found in app actions, disable widget
            if (actionID <= 0)
            {
                if (widget.IsEnabled)
                    widget.IsEnabled = false;
                return;
            }

            // Image and UI state are keyed by the resolved action id, not by the add-on start id
            // given to the command in Update.
            FrameAutomationUtil.SetImage(widget, actionID);

            FrameAutomationUtil.UpdateUI(widget, actionID);
        }
    }

}
