/*
 * Lets the user pick a typeface used in the current slide document and a system typeface to
 * replace it with, then raises ExecuteReplace so its handlers can carry out the change.
 * OnInitDialog fills the current-font combo from the document's typefaces and then fills the
 * new-font combo from the system typefaces offered for that current font. It then binds both
 * combos to the parameter set, hooks the combo events and sets the OK button state. Choosing a
 * current font rebuilds the new-font list, and every change re-runs EnableCtrl. After a replace,
 * OnOK rebuilds both lists and selects the new typeface as the current one, because the document's
 * font set has changed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Controls;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Dlg;
using HslAppModule;
using Button = Talretec.Controls.Widgets.Button;


namespace Hsl.Dlg
{
	internal sealed class FontChangerDlg : ParameterSetDlg
	{
		/// <summary>
		/// Set once the first Dispose call completes, so any later call returns at once and does
		/// not unregister events or dispose the base a second time.
		/// </summary>
		private bool disposed = false;

		public enum SetId
		{
			Main,
		}

		public enum ItemId
		{
			None = -1,
			/// <summary>
			/// These values also serve as item indices into the parameter set: IDC_NewFont (1)
			/// holds the replacement typeface text, and IDC_CurrentFontTypeface (2) remembers the
			/// last chosen current typeface so it survives list rebuilds.
			/// </summary>
			IDC_CurrentFont = 0, IDC_NewFont, IDC_CurrentFontTypeface,
		}

		/// <summary>
		/// Raised by OnOK with this dialog as sender and null arguments; OnOK itself replaces
		/// nothing, it only raises this event and then refreshes the lists.
		/// </summary>
		public event RoutedEventHandler ExecuteReplace;

		public FontChangerDlg(Engine engine) : base(engine, "hshow_font_changer_dlg.xml")
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposed) return;

			if (disposing)
			{
				this.UnregisterEvent();
			}

			base.Dispose(disposing);
			disposed = true;
		}

		private void UnregisterEvent()
		{
			ExecuteReplace.Dispose();
		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			// Order matters: the new-font list is built from the current-font combo's text, and
			// EnableCtrl needs both combo texts in place before it judges the OK button.
			InitCtrl();
			SetupBinder();
			InitCommanding();
			EnableCtrl();
		}

		private int GetIndex(Combo combo, string caption)
		{
			return combo.ItemsSource.GetIndex(caption);
		}

		protected override void OnOK()
		{
			HslFrame slideFrame = HslApp.Instance.Current;
			if (slideFrame == null) return;

			// Captured before the replace and the list rebuilds, because InitNewFontComboCtrl
			// later clears and refills this combo and the user's choice would otherwise be lost.
			string newFontCaption = null;
			ITalretecTextEditable bindNewFontCombo = this.Find("IDC_NewFont", true) as ITalretecTextEditable;
			if (bindNewFontCombo != null)
			{
				newFontCaption = bindNewFontCombo.Text;
			}

			// Raised before the refresh so that the rebuilt current-font list reflects the
			// document after the replacement.
			this.OnExecuteReplace();

			InitCurrentFontComboCtrl();

			Combo bindCurrentFontCombo = (Combo)this.Find("IDC_CurrentFont", true);
			if (bindCurrentFontCombo != null && newFontCaption != null)
			{
				// If the new typeface is missing from the rebuilt document list, the result is
				// negative and the first item is selected instead.
				int index = bindCurrentFontCombo.FindString(newFontCaption);
				if (index < 0)
				{
					index = 0;
				}

				bindCurrentFontCombo.SelectedIndex = index;
				// Slot 9 of the Main set is the slot SetupBinder binds to this combo's selection,
				// so it is kept equal to SelectedIndex; the typeface item lets later rebuilds
				// reselect the font by name.
				Set.SetUInt((int)SetId.Main, 9, index);
				Set.SetString((int)ItemId.IDC_CurrentFontTypeface, newFontCaption);
			}

			// Rebuilt after the current combo is reselected, because the system list it offers
			// depends on the current combo's text.
			InitNewFontComboCtrl();
			EnableCtrl();
		}

		private void currentFontCombo_Commanding(object sender, EventArgs e)
		{
			if (sender is Combo)
			{
				Combo combo = sender as Combo;

				// With an empty list there is no document font to act on, so the event is ignored
				// rather than writing empty text into the typeface item and rebuilding the
				// new-font list.
				if (combo.ItemsSource.Count > 0)
				{
					this.OnSelectCurrentFontCombo(combo);
				}
			}
		}

		private void currentFontCombo_TextChanged(object sender, EventArgs e)
		{
			if (sender is Combo)
			{
				Combo combo = sender as Combo;

				if (combo.ItemsSource.Count > 0)
				{
					this.OnTextChangedCurrentFontCombo(combo);
				}
			}
		}

		private void newFontCombo_Commanding(object sender, EventArgs e)
		{
			if (sender is Combo)
			{
				Combo combo = sender as Combo;

				if (combo.ItemsSource.Count > 0)
				{
					this.OnSelectNewFontCombo(combo);
				}
			}
		}

		private void InitCtrl()
		{
			this.InitCurrentFontComboCtrl();
			this.InitNewFontComboCtrl();
		}

		private void SetupBinder()
		{
			ITalretecSelectEditable bindCurrentFontCombo = this.Find("IDC_CurrentFont", true) as ITalretecSelectEditable;
			if (bindCurrentFontCombo != null)
			{
				// The current combo's selection index lives in slot 9 of the Main set;
				// InitCurrentFontComboCtrl and OnOK also write this slot directly.
				Binder.BindSelect(bindCurrentFontCombo, Set, (int)SetId.Main, 9);
			}

			ITalretecTextEditable bindNewFontCombo = this.Find("IDC_NewFont", true) as ITalretecTextEditable;
			if (bindNewFontCombo != null)
			{
				Binder.BindEdit(bindNewFontCombo, Set, (int)ItemId.IDC_NewFont, false);
			}
		}

		private void InitCommanding()
		{
			Combo bindCurrentFontCombo = (Combo)this.Find("IDC_CurrentFont", true);
			if (bindCurrentFontCombo != null)
			{
				bindCurrentFontCombo.Commanding += new EventHandler(this.currentFontCombo_Commanding);

				// TextChanged handles typed text, which only toggles the OK button by whether the
				// text matches a listed typeface.
				bindCurrentFontCombo.TextChanged += new TextChangedEventHandler(this.currentFontCombo_TextChanged);
			}

			Combo bindNewFontCombo = (Combo)this.Find("IDC_NewFont", true);

			if (bindNewFontCombo != null)
			{
				bindNewFontCombo.Commanding += new EventHandler(this.newFontCombo_Commanding);
			}
		}


		private void InitCurrentFontComboCtrl()
		{
			// Get current font combo box
			Combo combo = (Combo)this.Find("IDC_CurrentFont", true);
			if (combo == null)
			{
				return;
			}

			// Get app frame
			HslFrame frame = HslApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			// Clear items
			combo.ItemsSource.Clear();

			// Get helper
			HslTextFontHelper helper = frame.GetTextFontHelper();
			if (helper == null)
			{
				return;
			}

			// Get image manager
			FontListInfoManager imageManager = (HslApp.ControlEngine as OfficeControlEngine).FontListInfoManager;
			if (imageManager == null)
			{
				return;
			}

			var newFontList = helper.GetDocumentFontTypeFaces();

			if (newFontList != null)
			{
				foreach (var fontName in newFontList)
				{
					// Each entry pairs the typeface name with an image the helper chooses from the
					// name and its IsSafeFont result.
					combo.Add(new Data(fontName, imageManager.GetFontTypeImage(helper.GetFontImageIndex(fontName, helper.IsSafeFont(fontName)))));
				}

				int selectedIndex = -1;

				// if CurrentFontTypeface is null, select the first item
				string currrentFontTypeFace = Set.GetString((int)ItemId.IDC_CurrentFontTypeface);
				if (string.IsNullOrEmpty(currrentFontTypeFace) == false)
				{
					selectedIndex = combo.FindString(currrentFontTypeFace);
				}

				// An empty stored typeface, or one no longer in the list (for example one just
				// removed by a replace, so FindString gives -1), falls back to the first document
				// font.
				if (selectedIndex == -1)
				{
					selectedIndex = 0;
				}

				// Kept equal to SelectedIndex because slot 9 is the bound store for this combo's
				// selection.
				Set.SetUInt((int)SetId.Main, 9, selectedIndex);
				combo.SelectedIndex = selectedIndex;
			}// if - fontList != null
		}


		private void InitNewFontComboCtrl()
		{
			// Get new font combo box
			Combo combo = (Combo)this.Find("IDC_NewFont", true);
			if (combo == null)
			{
				return;
			}

			// Get app frame
			HslFrame frame = HslApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			// Clear items
			combo.ItemsSource.Clear();

			// Get helper
			HslTextFontHelper helper = frame.GetTextFontHelper();
			if (helper == null)
			{
				return;
			}

			// Get image manager
			FontListInfoManager imageManager = (HslApp.ControlEngine as OfficeControlEngine).FontListInfoManager;
			if (imageManager == null)
			{
				return;
			}

			// Get current font
			string currentFont = string.Empty;
			Combo currentCombo = (Combo)this.Find("IDC_CurrentFont", true);
			if (currentCombo != null)
			{
				currentFont = currentCombo.Text;
			}

			// The offered list depends on the current font text, so the current combo must be
			// filled first; each pair's Value goes where the document list passes the IsSafeFont
			// result.
			var fontList = helper.GetSystemFontTypeFaces(currentFont);
			// A null or empty list leaves the combo cleared and disabled; a non-empty list
			// re-enables it.
			if (fontList != null)
			{
				if (fontList.Count > 0)
				{
					foreach (var font in fontList)
					{
						combo.Add(new Data(font.Key, imageManager.GetFontTypeImage(helper.GetFontImageIndex(font.Key, font.Value))));
					}

					// The first system typeface is preselected and copied to item IDC_NewFont,
					// replacing whatever was chosen before the rebuild.
					combo.SelectedIndex = 0;
					Set.SetString((int)ItemId.IDC_NewFont, combo.Text);

					if (combo.IsEnabled == false)
					{
						combo.IsEnabled = true;
					}
				}
				else
				{// if - fontList.size() > 0
					if (combo.IsEnabled == true)
					{
						combo.IsEnabled = false;
					}
				}
			}
			else
			{
				if (combo.IsEnabled == true)
				{
					combo.IsEnabled = false;
				}
			}
		}// InitNewFontComboCtrl() method end


		private void EnableCtrl()
		{
			Button OKButton = (Button)this.Find("IDC_Ok", true);
			if (OKButton == null)
			{
				return;
			}

			string currentFont = string.Empty;
			Combo currentCombo = (Combo)this.Find("IDC_CurrentFont", true);
			if (currentCombo != null)
			{
				currentFont = currentCombo.Text;
			}

			string newFont = string.Empty;
			Combo newCombo = (Combo)this.Find("IDC_NewFont", true);
			if (newCombo != null)
			{
				ITalretecTextable comboText = newCombo;
				if (comboText != null)
				{
					newFont = comboText.Text;
				}
			}

			// OK stays disabled unless both texts are non-empty, they differ, and the current text
			// names an item of the current list. For example, current "FontA" with new "FontA"
			// compares equal (0) and disables OK, and typed current text that is absent from the
			// list gives -1 and also disables it.
			if (string.IsNullOrEmpty(currentFont) || string.IsNullOrEmpty(newFont))
			{
				OKButton.IsEnabled = false;
				return;
			}


			// string.Compare with two arguments is culture-sensitive and case-sensitive, so names
			// that differ only in case count as different.
			if (string.Compare(currentFont, newFont) == 0)
			{
				OKButton.IsEnabled = false;
				return;
			}

			if (currentCombo.GetItemIndex(currentFont) == -1)
			{
				OKButton.IsEnabled = false;
				return;
			}

			OKButton.IsEnabled = true;
		}// EnableCtrl() method end

		private void OnSelectCurrentFontCombo(Combo combo)
		{
			// Remembering the chosen typeface lets InitCurrentFontComboCtrl reselect it by name
			// after OnOK rebuilds the list.
			Set.SetString((int)ItemId.IDC_CurrentFontTypeface, combo.Text);
			InitNewFontComboCtrl();
			EnableCtrl();
		}

		private void OnTextChangedCurrentFontCombo(Combo combo)
		{
			Button OKButton = (Button)this.Find("IDC_Ok", true);
			if (OKButton == null)
			{
				return;
			}

			// Only membership in the list is checked here; the new-font list is rebuilt when a
			// selection command arrives, not while the user types.
			int idx = combo.GetItemIndex(combo.Text);

			if (idx == -1)
			{
				OKButton.IsEnabled = false;
				return;
			}

			OKButton.IsEnabled = true;
		}

		private void OnSelectNewFontCombo(Combo combo)
		{
			EnableCtrl();
		}

		private void OnExecuteReplace()
		{
			// Copying the delegate to a local keeps the null check and the call on the same
			// handler list.
			RoutedEventHandler handler = ExecuteReplace;
			if (handler != null)
			{
				handler(this, null);
			}
		}
	}
}
