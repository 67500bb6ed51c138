/*
 * Sets the load button's caption and enabled state and ties its visibility to
 * NetfficeUtil.IsVisibleDramezaSpace. The caption uses the default string id, or the EDU id when
 * the custom Netffice check passes. In OLE server mode the button is disabled.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecOfficeModule;
using HwordAppModule;
using Hword;

namespace Hword.Updater.Tool
{
	internal class LoadNetfficeDlgUpdater : HwordIsVisibleUpdater, IOptionalVisibility
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			Talretec.Controls.Widgets.Button btn = widget as Talretec.Controls.Widgets.Button;
			if (btn == null)
				return;

			string captionId = "IDS_LoadNetfficeDlg";
			NetfficeUtilProxy netfficeUtil = new NetfficeUtilProxy();
			if (netfficeUtil.IsCustomNetffice())
				captionId = "IDS_OPEN_NETFFICE_EDU";

			if (!string.IsNullOrEmpty(captionId))
				btn.Caption = HwordApp.ControlEngine.StringManager.GetString(captionId, false);

			// Outside OLE server mode IsEnabled is not touched here, so it keeps whatever state it
			// already has.
			if (HwordFrameManager.Instance.ActiveFrame.IsOleServerMode())
				btn.IsEnabled = false;
		}

		public override bool IsVisible(Talretec.Controls.Widgets.Widget widget)
		{
			return NetfficeUtil.IsVisibleDramezaSpace(widget.Engine.Framework);
		}
	}
}
