/*
 * Drives a menu item that hosts the OLE verb submenu. Update replaces the base flow: OnIsEnabled
 * sets IsEnabled, and OnVisible then makes visibility follow IsEnabled. Only an enabled item
 * reaches OnUpdate, which rebuilds the item's children from a native menu handle that the UI
 * helper supplies. The handle is then destroyed.
 */
using System;
using Talretec.Controls;
using HslAppModule;
using Talretec.Controls.Native;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Edit
{
	class DoVerbOleUpdater : HslUpdater
	{
		public override void Update(Widget widget, int flag)
		{
			// When the item is disabled, OnUpdate is skipped, so the verb submenu is not rebuilt
			// for a disabled item.
			if (OnIsEnabled() == false)
			{
				if (widget != null)
					widget.IsEnabled = false;

				//기본적인 enable처리를 하지 않게해야함.
				OnVisible(widget);
				return;
			}

			if (widget != null)
				widget.IsEnabled = true;

			OnVisible(widget);
			OnUpdate(widget, flag);
		}
		protected override bool OnIsEnabled()
		{
			if (base.OnIsEnabled() == false)
				return false;

			var frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			// An ActionId of -1 skips the frame's action check, so the item is enabled whenever
			// the base check and the frame allow it.
			if (ActionId == -1)
				return true;

			return frame.IsEnabledAction(53600, true);
		}

		protected override void OnVisible(Widget widget)
		{
			// Visibility mirrors the IsEnabled value that Update has just set, so a disabled item
			// is collapsed rather than shown greyed.
			if (widget.IsEnabled == true)
				widget.Visibility = AttrType.Visibility.Visible;
			else
				widget.Visibility = AttrType.Visibility.Collapsed;
		}

		protected override void OnUpdate(Widget widget, int flag)
		{
			var menuItem = widget as Talretec.Controls.Widgets.MenuItemBase;
			if (menuItem == null)
				return;

			menuItem.CommandRef = null;	//command 체크가 붙어버린다면 이건 널.

			var frame = HslApp.Instance.Current;
			if (frame == null)
				return;

			var uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			var hmenuProxy = uiHelper.GetOleUIAddVerbMenu();
			// A zero handle means there is no verb menu to copy, and the item keeps its previous
			// children and visibility.
			if (hmenuProxy == System.IntPtr.Zero)
				return;

			// The item is cleared before the replace, so verbs from an earlier update do not pile
			// up.
			menuItem.Clear();
			bool result = ContextMenuManager.ReplaceMenu(HslApp.ControlEngine, menuItem, hmenuProxy);
			
			// The native handle is destroyed whether or not the replace succeeded.
			NativeMethods.DestroyMenu(hmenuProxy);
			// A failed replace collapses the item even though it stays enabled.
			if (result == false)
				widget.Visibility = AttrType.Visibility.Collapsed;
		}
	}
}
