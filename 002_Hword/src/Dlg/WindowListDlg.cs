/*
 * Fills the common window-list dialog with the open documents of every frame, active frame first
 * and preselected. On OK it activates the frame whose tab matches the chosen entry's path or
 * caption and selects that tab.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using HwordAppModule;
using TalretecOfficeModule;
using System.IO;
using System.Windows.Controls;

namespace Hword.Dlg
{
	public class WindowListDlg : Talretec.Office.Dlg.CommonWindowListDlg
	{
		public WindowListDlg(Talretec.Controls.Engine engine)
			: base(engine, "common_windowlist_dlg.xml")
		{
		}

		protected override Talretec.Controls.Widgets.WindowList GetWindowList()
		{
			Talretec.Controls.Widgets.WindowList windowList = Talretec.Controls.Widgets.WindowList.Create(this.Engine);
			windowList.Clear();
            // The active frame is added first and marked selected. The loop below skips it, so it
            // is listed only once.
            AddTab(HwordFrameManager.Instance.ActiveFrame.FrameView, windowList, true);
			int frameCnt = HwordApp.FrameManager.GetCount();
			HwordFrame frame = null;
			for (int idx = 0; idx < frameCnt; ++idx)
			{
				frame = HwordFrameManager.Instance.GetAt(idx);
				if (frame != null && frame != HwordFrameManager.Instance.ActiveFrame)
				{
					AddTab(frame.FrameView, windowList);
				}
			}
			
			return windowList;
		}

        public void AddTab(HwordFrameView tab, Talretec.Controls.Widgets.WindowList windowList,bool isSelected = false)
		{
			// Views without a document proxy are skipped, so list positions need not match frame
			// indices.
			if (tab.DocProxy != null)
			{
                windowList.SetWindowList(tab.DocProxy.GetFilePath(), tab.DocProxy.GetTitle(), isSelected);
			}
		}

		protected override void OnOK()
		{
			// Automatic activation is switched off before base.OnOK runs, so the frame chosen
			// below is the one that ends up active.
			HwordApp.FrameManager.IsEnabledAutoActivate = false;
			base.OnOK();

			if (this.list.SelectedIndex < this.windowList.Children.Count)
			{
				Talretec.Controls.Widgets.WindowListItem item = this.windowList.Children[this.list.SelectedIndex] as Talretec.Controls.Widgets.WindowListItem;

				string tabPathName = !string.IsNullOrEmpty(item.Id) ? item.Id : item.Caption;

				// Removes the first "  ┗" marker from the name before matching it against tab path
				// names and captions.
				int removeIdx = tabPathName.IndexOf("  ┗");
				if (removeIdx > -1)
				{
					tabPathName = tabPathName.Remove(removeIdx, "  ┗".Length);
				}

				string name = tabPathName;
				HwordFrame findFrame = null;
				for (int i = 0; i < HwordApp.FrameManager.GetCount(); ++i)
				{
					findFrame = HwordFrameManager.Instance.GetAt(i);
                    for (int j = 0; j < findFrame.FrameView.TabCount; ++j)
					{
                        // Every matching tab in every frame is activated in turn, so when several
                        // match, the last one found stays active.
                        if (findFrame.FrameView.GetTabPathName(j) == name || findFrame.FrameView.GetAt(j).Caption == name)
						{
							HwordFrameManager.Instance.GetAt(i).FrameWindow.ActivateFrame();
							HwordFrameManager.Instance.GetAt(i).FrameView.SelectedIndex = j;
						}
					}
				}
			}
		}
	}
}
