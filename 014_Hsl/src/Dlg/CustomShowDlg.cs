/*
 * Shows the custom shows held as a string array in the parameter set and passes New, Edit,
 * Duplicate and Delete to whoever subscribes to the matching events. After a subscriber runs, the
 * dialog rebuilds the list from the set, restores a selection, writes the selected index back to
 * the set and refreshes the buttons. At startup it fills the list, binds the selection, hooks the
 * events, selects the first entry if there is one, and only then sets button states from that
 * selection.
 */
namespace Hsl.Dlg
{
	using System;
	using System.Windows;

	using Talretec.Controls;
	using Talretec.Controls.Widgets;
	using Talretec.Foundation.Interface;
	using Talretec.Office.Dlg;

	using Talretec.Controls.Native;

	using TalretecParameterSetModule;

	internal sealed class CustomShowDlg : ParameterSetDlg
	{
		public enum ItemId
		{
			None = -1,

			IDC_CustomShowList,
			IDC_NewButton,
			IDC_EditButton,
			IDC_DuplicateButton,
			IDC_DeleteButton,
			IDC_CustomShowListData,
		}

		public enum SetId
		{
			Main = 0,
		}

		/// <summary>
		/// Guards Dispose so a second call returns at once instead of unregistering and disposing
		/// the base again.
		/// </summary>
		private bool disposed;

		#region Event

		public event RoutedEventHandler ExecuteNew;
		public event RoutedEventHandler ExecuteEdit;
		public event RoutedEventHandler ExecuteDuplicate;
		public event RoutedEventHandler ExecuteDelete;

		#endregion

		public CustomShowDlg( Engine engine ) : base(engine, "hshow_custom_show_dlg.xml")
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}

			if (disposing)
			{
				this.UnregisterEvent();
			}

			base.Dispose(disposing);

			this.disposed = true;
		}

		private void UnregisterEvent()
		{
			this.ExecuteNew.Dispose();
			this.ExecuteEdit.Dispose();
			this.ExecuteDuplicate.Dispose();
			this.ExecuteDelete.Dispose();
		}

		/// <summary>
		/// Order matters: the list must be filled before binding and selecting, and EnableButtons
		/// must come last so it sees the initial selection.
		/// </summary>
		protected override void OnInitDialog()
		{						
			base.OnInitDialog();

			this.InitCtrl();

			this.SetupBinder();
			this.InitCommanding();
			this.InitSelectListIndex();

			this.EnableButtons();
			this.SetFocus("IDC_NewButton");
		}

		private void List_Commanding(object sender, EventArgs e)
		{
			this.EnableButtons();
		}

		/// <summary>
		/// One handler serves all four buttons and dispatches on the button Id; any other Id is
		/// ignored.
		/// </summary>
		private void Btn_Commanding(object sender, EventArgs e)
		{
			Button btn = sender as Button;
			if (btn == null)
			{
				return;
			}

			switch (btn.Id)
			{
				case @"IDC_NewButton":
					this.OnCommandNew();
					break;

				case @"IDC_EditButton":
					this.OnCommandEdit();
					break;

				case @"IDC_DuplicateButton":
					this.OnCommandDuplicate();
					break;

				case @"IDC_DeleteButton":
					this.OnCommandDelete();
					break;
			}
		}

		private void InitCtrl()
		{
			this.InitCustomShowList();
		}

		private void SetupBinder()
		{
			var ctrl = Find("IDC_CustomShowList", true) as ITalretecSelectEditable;
			if (ctrl == null)
			{
				return;
			}

			// The same second argument, 4, is passed when UpdateSetData_CustomShowList writes the
			// index, so the binding and the manual writes address the same value.
			Binder.BindSelect(ctrl, Set, (int)ItemId.IDC_CustomShowList, 4);
		}

		private void InitCommanding()
		{
			var pCtrl = Find("IDC_CustomShowList", true) as List;

			if (pCtrl != null)
			{
				pCtrl.Commanding += List_Commanding;
			}

			var ctrl = Find("IDC_NewButton", true) as Button;
			if (ctrl != null)
			{
				ctrl.Commanding += Btn_Commanding;
			}

			ctrl = Find("IDC_EditButton", true) as Button;
			if (ctrl != null)
			{
				ctrl.Commanding += Btn_Commanding;
			}

			ctrl = Find("IDC_DuplicateButton", true) as Button;
			if (ctrl != null)
			{
				ctrl.Commanding += Btn_Commanding;
			}

			ctrl = Find("IDC_DeleteButton", true) as Button;
			if (ctrl != null)
			{
				ctrl.Commanding += Btn_Commanding;
			}
		}

		private void InitSelectListIndex()
		{
			var ctrl = Find("IDC_CustomShowList", true) as List;
			if (ctrl == null)
			{
				return;
			}

			// With an empty list nothing is selected, so EnableButtons leaves Edit, Duplicate,
			// Delete and OK disabled.
			if (ctrl.Count > 0)
			{
				this.SelectListIndex(0);
				this.UpdateSetData_CustomShowList();
			}
		}

		private void EnableButtons()
		{
			var ctrl = Find("IDC_CustomShowList", true) as List;
			if (ctrl == null)
			{
				return;
			}

			// OK is tied to the selection as well, so the dialog cannot be confirmed without a
			// chosen show.
			bool enable = true;
			if (ctrl.SelectedIndex == -1)
			{
				enable = false;
			}

			var editButton = Find("IDC_EditButton", true) as Button;
			if (editButton != null)
			{
				editButton.IsEnabled = enable;
			}

			var duplicateButton = Find("IDC_DuplicateButton", true) as Button;
			if (duplicateButton != null)
			{
				duplicateButton.IsEnabled = enable;
			}

			var deleteButton = Find("IDC_DeleteButton", true) as Button;
			if (deleteButton != null)
			{
				deleteButton.IsEnabled = enable;
			}

			var okButton = Find("IDC_Ok", true) as DialogButton;
			if (okButton != null)
			{
				okButton.IsEnabled = enable;
			}
		}

		private void SetFocus(string id)
		{
			var ctrl = Find(id, true) as Widget;
			if (ctrl != null)
			{
				ctrl.Focus();
			}
		}

		private void InitCustomShowList()
		{
			var ctrl = Find("IDC_CustomShowList", true) as List;
			if (ctrl == null)
			{
				return;
			}

			// If the data item is missing the list is left untouched rather than cleared, so after
			// a command it keeps its previous entries.
			bool exist = Set.ItemExist((int)ItemId.IDC_CustomShowListData);
			if (exist == false)
			{
				return;
			}

			ctrl.Clear();

			// 목록 추가.
			TalretecParameterArray array = Set.GetItemArray((int)ItemId.IDC_CustomShowListData);

			int cnt = (int)array.GetCount();

			for (int i = 0; i < cnt; i++)
			{
				int pos = (int)i;
				string data = array.GetString(pos);

				ctrl.Add(new Data(data));
			}
		}

		private void OnCommandNew()
		{
			var ctrl = Find("IDC_CustomShowList", true) as List;
			if (ctrl == null)
			{
				return;
			}

			// Each command handler does nothing, not even a refresh, when no one has subscribed to
			// its event.
			var delegateExecuteNew = this.ExecuteNew;
			if (delegateExecuteNew != null)
			{
				delegateExecuteNew.Invoke(ctrl, null);

				this.InitCustomShowList();
				// The list is rebuilt from the set, then the last entry is selected.
				this.SelectListIndex(ctrl.Count - 1);
				this.UpdateSetData_CustomShowList();
				this.EnableButtons();
			}
		}

		private void OnCommandEdit()
		{
			var ctrl = Find("IDC_CustomShowList", true) as List;
			if (ctrl == null)
			{
				return;
			}

			var delegateExecuteEdit = this.ExecuteEdit;
			if (delegateExecuteEdit != null)
			{
				// The index is read before the subscriber runs, because rebuilding the list
				// afterwards would lose the selection.
				int listIndex = ctrl.SelectedIndex;

				delegateExecuteEdit.Invoke(ctrl, null);

				this.InitCustomShowList();
				this.SelectListIndex(listIndex);
				this.UpdateSetData_CustomShowList();
				this.EnableButtons();
			}
		}

		private void OnCommandDuplicate()
		{
			var ctrl = Find("IDC_CustomShowList", true) as List;
			if (ctrl == null)
			{
				return;
			}

			var delegateExecuteDuplicate = this.ExecuteDuplicate;
			if (delegateExecuteDuplicate != null)
			{
				delegateExecuteDuplicate.Invoke(ctrl, null);

				this.InitCustomShowList();
				this.SelectListIndex(ctrl.Count - 1);
				this.UpdateSetData_CustomShowList();
				this.EnableButtons();
			}
		}

		private void OnCommandDelete()
		{
			var ctrl = Find("IDC_CustomShowList", true) as List;
			if (ctrl == null)
			{
				return;
			}

			var delegateExecuteDelete = this.ExecuteDelete;
			if (delegateExecuteDelete != null)
			{
				int listIndex = ctrl.SelectedIndex;

				delegateExecuteDelete.Invoke(ctrl, null);

				this.InitCustomShowList();
				// SelectListIndex clamps an index past the end; for example, deleting entry 4 of 5
				// leaves 4 entries, so entry 3 is selected.
				this.SelectListIndex(listIndex);
				this.UpdateSetData_CustomShowList();
				this.EnableButtons();
			}
		}

		private void UpdateSetData_CustomShowList()
		{
			var ctrl = Find("IDC_CustomShowList", true) as List;
			if (ctrl == null)
			{
				return;
			}

			Set.SetInt((int)ItemId.IDC_CustomShowList, 4, ctrl.SelectedIndex);
		}

		private void SelectListIndex(int index)
		{
			var ctrl = Find("IDC_CustomShowList", true) as List;
			if (ctrl == null)
			{
				return;
			}

			// An index of -1 passes this test and stays -1, and an empty list gives Count - 1 =
			// -1, so no selection is made in either case.
			if (index < ctrl.Count)
			{
				ctrl.SelectedIndex = index;
			}
			else
			{
				ctrl.SelectedIndex = ctrl.Count - 1;
			}
		}
	}
}
