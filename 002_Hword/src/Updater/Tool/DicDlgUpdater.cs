using System.IO;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using Hword;

namespace Hword.Updater.Tool
{
	/// <summary>
	/// Dictionary command, collapsed under the TalroTo option and disabled when TalretecDic.exe is
	/// missing from the app folder.
	/// </summary>
	internal class DicDlgUpdater : HwordIsVisibleUpdater, IOptionalVisibility
	{
		private bool isTalroto;
		private bool isExistTalretecDic;
		private string dicPath = "";

		public DicDlgUpdater()
		{
			// These are checked once at construction, so installing the dictionary later takes
			// effect only for a new updater.
			isTalroto = ((Talretec.Controls.Framework)HwordApp.Framework).IsOption("TalroTo");
			dicPath = PathUtil.PathToAbsolute("${App}") + "\\TalretecDic.exe";
			isExistTalretecDic = System.IO.File.Exists(dicPath);
		}

		public override bool IsVisible(Talretec.Controls.Widgets.Widget widget)
		{
			return !widget.Engine.Framework.IsOption("TalroTo");
		}

		protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
		{
			if (!IsVisible(widget))
				widget.Visibility = AttrType.Visibility.Collapsed;
		}

		protected override bool OnIsEnabled()
		{
			// TalroTo keeps it enabled even without the executable.
			if (!isTalroto && !isExistTalretecDic)
				return false;

			return true;
		}

		public bool GetIsEnabled()
		{
			return OnIsEnabled();
		}
	}
}
