using Talretec.Controls.Widgets;
using Talretec.Controls;
using HslAppModule;

namespace Hsl.Updater.Edit
{
	// 디자인 > 슬라이드 테마 그룹
	class SlideThemeDesignButtonUpdater : HslUpdater
	{
		/// <summary>
		/// The button is enabled only when the base check passes, a frame is open and that frame
		/// reports action 34151 as enabled.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			if (base.OnIsEnabled() == false)
				return false;

			var frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			if (frame.IsEnabledAction(34151, true) == false)
				return false;

			return true;
		}

		protected override string GetDRMCommandName()
		{
			return "SlideThemeDesignButton";
		}

		/// <summary>
		/// With the TalroTo option the button is always shown; otherwise it is shown only when the
		/// slide theme folder exists on disk.
		/// </summary>
		protected override void OnVisible(Widget widget)
		{
			if (widget != null)
				if (widget.Engine.Framework.IsOption("TalroTo") == true)
				{
					widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
					return;
				}

			// Reached with a null widget as well, and the assignments below then dereference it.
			string path = HslBasePath.GetFilePath(EBasePath.SlideThemePath);

			if( System.IO.Directory.Exists( path ) == false )
				widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
			else
				widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
		}
	}
    // 테마갤러리 메뉴 노출 처리
    class SlideThemeDesignButtonAddinUpdater : HslUpdater
    {
        /// <summary>
        /// Mirror image of SlideThemeDesignButtonUpdater.OnVisible: the gallery entry is hidden
        /// under TalroTo and shown only when the slide theme folder is missing.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if (widget != null)
            {
                if (widget.Engine.Framework.IsOption("TalroTo") == true)
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                    return;
                }
            }

            string path = HslBasePath.GetFilePath(EBasePath.SlideThemePath);
            if (System.IO.Directory.Exists(path) == false)
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            else
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
        }
    }
}
