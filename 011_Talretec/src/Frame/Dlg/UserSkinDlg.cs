/*
 * Lets the user create or edit a custom skin by assigning colors to frame resource keys such as
 * the title bar, menu items and document background. On init, the dialog pairs each resource key
 * with a ColorButton in a list of SkinSet entries. It reads the current colors from the engine's
 * skin ResourceDictionary into those buttons, and wires up the color pickers and the fill-empty
 * buttons that clear a color. Preview writes the button colors back into the shared dictionary and
 * reapplies it without saving. OK first validates the name, then writes the colors, saves the
 * dictionary to XML under that name and switches to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using MessageBox = Talretec.Controls.MessageBox;

namespace Talretec.Frame.Dlg
{
	/// <summary>
	/// Dialog built from the common_userskin_dlg.xml layout. OnInitDialog copies SkinName and
	/// Modify into the name field, so both need to be set before it runs.
	/// </summary>
	public sealed class UserSkinDlg : Dialog
	{
		/// <summary>
		/// Only these buttons are kept as fields; the other buttons found in OnInitDialog are
		/// reached only through their SkinSet entries.
		/// </summary>
		private ColorButton titleBarBgColor;
		private ColorButton titleBarTextColor;
		private ColorButton titleBarIconColor;
		private ColorButton menuItemTextColor;
		private ColorButton documentBgColor;
		private DialogButton applyBtn;
		private Edit skinNameEdit;
		/// <summary>
		/// Set by the first Dispose call, so later calls return at once.
		/// </summary>
		private bool disposed;

		public string SkinName { get; set; }
		/// <summary>
		/// When true, the name cannot be edited and CheckValidateValue skips every name check, so
		/// OK saves over the skin with that name.
		/// </summary>
		public bool Modify { get; set; }

		/// <summary>
		/// Pickers and fill-empty buttons are looked up by numbered IDs: IDC_ColorPicker1 to
		/// IDC_ColorPicker7 and IDC_FillEmpty1 to IDC_FillEmpty2.
		/// </summary>
		int colorPickerCount = 7;
		int fillEmptyCount = 2;
		List<Button> emptyButtons = new List<Button>();
		List<ColorPicker> colorPickers = new List<ColorPicker>();
		/// <summary>
		/// Maps each skin resource key to the ColorButton that edits it. SetColorButtons reads
		/// through this list and SetResourceDic writes through it.
		/// </summary>
		List<SkinSet> resourceKey = new List<SkinSet>();

		public UserSkinDlg(Engine engine)
			: base(engine, "common_userskin_dlg.xml")
		{
		}


		#region IDisposable Member

		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				UnregisterEvent();
			}

			base.Dispose(disposing);

			disposed = true;
		}

		private void UnregisterEvent()
		{
		}

		#endregion

		protected override void OnLoaded()
		{
			base.OnLoaded();
		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();
			applyBtn = Find("IDC_Preview", true) as DialogButton;
			// Apply acts as a preview that changes the live skin without writing a file.
			applyBtn.Commanding += new System.EventHandler(applyBtn_Commanding);
			skinNameEdit = (Edit)Find("IDC_SkinName", true);
			skinNameEdit.Text = this.SkinName;
			// An existing skin keeps its name, because the saved file is keyed by that name.
			skinNameEdit.IsEditable = !this.Modify;

			string appName = this.Engine.PathManager.AppName;
			// For these two application names, the editing group box is collapsed.
			if (appName == "HCell" || appName == "Hpdf")
			{
				(Find("IDC_GroupBox_EditingPart", true) as Widget).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
			}

			titleBarBgColor = (ColorButton)Find("IDC_TitleBarColor", true);
			titleBarTextColor = (ColorButton)Find("IDC_TitleBarTextColor", true);
			titleBarIconColor = (ColorButton)Find("IDC_TitleBarIconColor", true);

			resourceKey.Add(new SkinSet(SolidBrushKey.titleBarBg, KeyType.brush, titleBarBgColor));
			resourceKey.Add(new SkinSet(SolidBrushKey.titleBarText, KeyType.brush, titleBarTextColor));
			resourceKey.Add(new SkinSet(SolidBrushKey.titleBarIcon, KeyType.brush, titleBarIconColor));
			// Sub entries reuse another key's button, so the search combo text and border follow
			// the title bar text and icon colors. They are written on save but skipped on load, so
			// the primary key decides what the button shows.
			resourceKey.Add(new SkinSet(SolidBrushKey.searchComboText, KeyType.brush, titleBarTextColor, true));
			resourceKey.Add(new SkinSet(SolidBrushKey.searchComboBorder, KeyType.brush, titleBarIconColor, true));

			menuItemTextColor = (ColorButton)Find("IDC_MenuItemText", true);
			ColorButton menuItemSelectedBorder = (ColorButton)Find("IDC_MenuItemSelectedBorder", true);
			resourceKey.Add(new SkinSet(SolidBrushKey.menuItemSelectedBorder, KeyType.brush, menuItemSelectedBorder));
			menuItemTextColor = (ColorButton)Find("IDC_MenuItemText", true);
			// menuItemIcon is a sub entry on the menu text button, so on save the icons and the
			// menu text get the same color.
			resourceKey.Add(new SkinSet(SolidBrushKey.menuItemIcon, KeyType.brush, menuItemTextColor, true));
			resourceKey.Add(new SkinSet(SolidBrushKey.menuItemText, KeyType.brush, menuItemTextColor));

			ColorButton titleSeparotorLine = (ColorButton)Find("IDC_TitleSeparator", true);
			resourceKey.Add(new SkinSet(SolidBrushKey.titleBarSeparator, KeyType.brush, titleSeparotorLine));

			documentBgColor = (ColorButton)Find("IDC_DocumentBackgroundColor", true);
			resourceKey.Add(new SkinSet(SolidBrushKey.documentBg, KeyType.brush, documentBgColor));

			this.colorPickers.Clear();
			// IDs that do not resolve are skipped, so fewer than seven pickers is fine. Each
			// picker that is found updates its own enclosing ColorButton.
			for (int i = 1; i <= this.colorPickerCount; i++ )
			{
				ColorPicker colorPicker = (ColorPicker)Find("IDC_ColorPicker" + i, true);
				if (colorPicker != null)
				{
					colorPickers.Add(colorPicker);
					colorPicker.CurrentColorChanged += new System.EventHandler(colorPicker_CurrentColorChanged);
				}
			}
			// The buttons must be filled before the fill-empty loop below, because that loop reads
			// their ColorInfo to set each button's initial check state.
			SetColorButtons(Engine.SkinManager.Dic);
			this.emptyButtons.Clear();
			for (int i = 1; i <= this.fillEmptyCount; i++ )
			{
				Button button = (Button)Find("IDC_FillEmpty" + i, true);
				if (button != null && button is Button)
				{
					// A fill-empty button starts checked when its parent ColorButton has no color,
					// or holds fully transparent white, which is the value SetResourceDic writes
					// for an empty color.
					if ((button as Button).Parent != null && (button as Button).Parent is ColorButton
						&& ((((button as Button).Parent as ColorButton).ColorInfo == null) || (((button as Button).Parent as ColorButton).ColorInfo.Argb == System.Windows.Media.Color.FromArgb(0, 255, 255, 255))))
					{
						button.IsChecked = true;
					}
					emptyButtons.Add(button);
					button.Commanding += new System.EventHandler(emptyButton_Commanding);
				}
			}
		}

		protected override void OnOK()
		{
			// On invalid input the dialog stays open and nothing is written.
			if(CheckValidateValue() == false)
				return;
			base.OnOK();
			this.SkinName = skinNameEdit.Text;
			// Order matters: the shared dictionary is updated first, then serialized under the new
			// name, then the frame switches to that skin.
			SetResourceDic(Engine.SkinManager.Dic);		
			Engine.SkinManager.SkinToXml(skinNameEdit.Text, Engine.SkinManager.Dic);
			Engine.FrameSite.ChangeSkin(skinNameEdit.Text, false);
		}

		/// <summary>
		/// Returns true only when the name is non-empty, has no invalid file name characters, and
		/// matches no existing skin file and no reserved name. Each failure shows a message before
		/// returning false. Names are compared case-sensitively against file names without their
		/// extension, so "Blue" collides with "Blue.xml" but "blue" does not.
		/// </summary>
		private bool CheckValidateValue()
		{
			if (this.Modify)
				return true;
			if (skinNameEdit.Text != null && skinNameEdit.Text != "")
			{
				if (IsValidFilename(skinNameEdit.Text) == false)
				{
					MessageBox.Show(this.Engine, this.Engine.StringManager.GetString("IDS_TALRETEC_BASE_ERROR_INVALID_FILE_NAME"),
									this.Engine.StringManager.AppName, MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
					return false;
				}
				string msgStr = this.Engine.StringManager.GetString("IDS_DuplicationName");
				var names = Engine.PathManager.GetSkinNames();
				foreach (string name in names)
				{
					if (skinNameEdit.Text.Equals((Path.GetFileNameWithoutExtension(name))))
					{
						MessageBox.Show(Engine,
								  msgStr, 
								 Engine.StringManager.AppName, MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
						return false;
					}
					// Also rejects the three reserved names built from string resources.
					if (IsDuplicationSkinName(skinNameEdit.Text))
					{
						MessageBox.Show(Engine,
										msgStr,
										 Engine.StringManager.AppName, MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
						return false;
					}
				}
				// User skins in the app data location are checked separately from the skin names
				// listed above.
				var appDataNames = Engine.PathManager.GetAppDataUserSkinNames();
				foreach (string name in appDataNames)
				{
					if (skinNameEdit.Text.Equals((Path.GetFileNameWithoutExtension(name))))
					{
						MessageBox.Show(Engine,
								   msgStr,
								  Engine.StringManager.AppName, MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
						return false;
					}
				}
				return true;
			}
			else
			{
				MessageBox.Show(Engine,
									this.Engine.StringManager.GetString("IDS_NullSpinValue"),
									this.Engine.StringManager.GetString("IDS_CustomSkin"), MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
				return false;
			}
		}

		/// <summary>
		/// Builds one regex character class from the platform's invalid file name characters,
		/// escaped for regex use. A name such as "a/b" matches '/' and is rejected.
		/// </summary>
		private bool IsValidFilename(string testName)
		{
			Regex containsABadCharacter = new Regex("[" + Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars())) + "]");
			if (containsABadCharacter.IsMatch(testName)) { return false; };
			return true;
		}

		protected override void OnCancel()
		{
			base.OnCancel();
		}

		protected override void OnClosed()
		{
			base.OnClosed();
		}

		/// <summary>
		/// Writes the current button colors into the live dictionary and reapplies it with a null
		/// name, so nothing is saved to XML. It then activates the current frame.
		/// </summary>
		private void applyBtn_Commanding(object sender, System.EventArgs e)
		{
			SetResourceDic(Engine.SkinManager.Dic);
			Engine.FrameSite.ChangeSkin(null, false);
			Engine.FrameSite.CurrentFrame.Activate();
		}

		/// <summary>
		/// A picker sits two levels below its ColorButton, so the grandparent receives the chosen
		/// color. The first fill-empty button found inside that ColorButton is checked only when
		/// the new color is null, and the loop stops there.
		/// </summary>
		private void colorPicker_CurrentColorChanged(object sender, EventArgs e)
		{
			ColorPicker ctrl = sender as ColorPicker;
			if (ctrl.Parent != null && ctrl.Parent.Parent is ColorButton)
			{
				ColorButton colorButton = ctrl.Parent.Parent as ColorButton;
				colorButton.ColorInfo = ctrl.CurrentColor;
				for (int i = 1; i <= this.fillEmptyCount; i++)
				{
					Button button = (ctrl.Parent.Parent as ColorButton).Find("IDC_FillEmpty" + i, true) as Button;
					if (button != null)
					{
						button.IsChecked = (colorButton.ColorInfo) == null ? true : false;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Clearing sets the parent ColorButton's color to null, which SetResourceDic saves as
		/// transparent white, and closes the button's dropdown.
		/// </summary>
		private void emptyButton_Commanding(object sender, EventArgs e)
		{
			Button ctrl = sender as Button;
			if (ctrl.Parent != null && ctrl.Parent is ColorButton)
			{
				ctrl.IsChecked = true;
				(ctrl.Parent as ColorButton).ColorInfo = null;
				(ctrl.Parent as ColorButton).IsSubmenuOpen = false;
			}
		}

		/// <summary>
		/// Only primary entries are read. A missing key, or a resource of any other type, leaves
		/// the button as it was.
		/// </summary>
		private void SetColorButtons(ResourceDictionary dic)
		{
			foreach (SkinSet skinSet in resourceKey)
			{
				if (skinSet.IsSub == false)
				{
					if (dic[skinSet.Key] is SolidColorBrush)
						GetSolidBrushColor(skinSet.ColorButton, dic, skinSet.Key);
					else if (dic[skinSet.Key] is Color)
						GetColor(skinSet.ColorButton, dic, skinSet.Key);
					else if (dic[skinSet.Key] is LinearGradientBrush)
						GetLinearGradientBrushColor(skinSet.ColorButton, dic, skinSet.Key);
				}
			}
		}

		private void GetColor(ColorButton colorButton, ResourceDictionary dic, string key)
		{
			if (dic.Contains(key) && dic[key] is Color)
			{
				colorButton.ColorInfo = new ColorInfo((Color)dic[key]);
			}
		}

		/// <summary>
		/// An alpha of zero is read back as no color, so a cleared color survives a save and
		/// reload: the transparent white written by SetResourceDic becomes null again here.
		/// </summary>
		private void GetSolidBrushColor(ColorButton colorButton, ResourceDictionary dic, string key)
		{
			if (dic.Contains(key) && dic[key] is SolidColorBrush)
			{
				if (colorButton != null)
				{
					if ((dic[key] as SolidColorBrush).Color.A == 0)
					{
						colorButton.ColorInfo = null;
						return;
					}
					colorButton.ColorInfo = new ColorInfo((dic[key] as SolidColorBrush).Color);
				}
			}
		}

		/// <summary>
		/// Takes the color of the second gradient stop (index 1). With fewer than two stops, the
		/// button is left unchanged.
		/// </summary>
		private void GetLinearGradientBrushColor(ColorButton colorButton, ResourceDictionary dic, string key)
		{
			if (dic.Contains(key) && dic[key] is LinearGradientBrush)
			{
				if ((dic[key] as LinearGradientBrush).GradientStops.Count > 1)
				{
					colorButton.ColorInfo = new ColorInfo((dic[key] as LinearGradientBrush).GradientStops[1].Color);
				}
			}
		}

		/// <summary>
		/// Overwrites every brush entry. A missing button or a null color becomes a SolidColorBrush
		/// of ARGB (0,255,255,255); otherwise the chosen color is used. Color-type entries store
		/// the color value instead of a brush. The menu bar height key is always set to 1 at the
		/// end.
		/// </summary>
		private void SetResourceDic(ResourceDictionary dic)
		{
			foreach (SkinSet skinSet in resourceKey)
			{
				if (skinSet.Type == KeyType.brush)
				{
					if (skinSet.ColorButton == null || skinSet.ColorButton.ColorInfo == null)
					{
						Engine.SkinManager.AddResourceDicAttribute(dic, skinSet.Key, new SolidColorBrush(Color.FromArgb(0, 255, 255, 255)));
					}
					else
					{
						Engine.SkinManager.AddResourceDicAttribute(dic, skinSet.Key, new SolidColorBrush(skinSet.ColorButton.ColorInfo.ArgbValue));
					}

				}
				else if(skinSet.Type == KeyType.color)
					Engine.SkinManager.AddResourceDicAttribute(dic, skinSet.Key, skinSet.ColorButton.ColorInfo.ArgbValue);
			}
			Engine.SkinManager.AddResourceDicAttribute(dic, Talretec.Frame.Dlg.Double.menubarHeight, 1d);
		}

		/// <summary>
		/// Compares against names formed as "{0}_{1}" from string resources. Three skin-name
		/// strings are each joined by an underscore to the same picture string.
		/// </summary>
		private bool IsDuplicationSkinName(string skinName)
		{
			if (skinName == string.Format("{0}_{1}", this.Engine.StringManager.GetString("IDS_BasicSkin"), this.Engine.StringManager.GetString("IDS_Picture")))
				return true;
			if (skinName == string.Format("{0}_{1}", this.Engine.StringManager.GetString("IDS_LightGray"), this.Engine.StringManager.GetString("IDS_Picture")))
				return true;
			if (skinName == string.Format("{0}_{1}", this.Engine.StringManager.GetString("IDS_DarkSkin"), this.Engine.StringManager.GetString("IDS_Picture")))
				return true;
			return false;
		}
	}

	/// <summary>
	/// Holder classes for the resource key strings used in the skin dictionary.
	/// </summary>
	public class ImageKey
	{
		public const string toolBoxImage = "Image.ToolBoxImage";
	}

	public class ImageBrushKey
	{
		public const string toolBoxImageBrush = "ImageBrush.ToolBoxImage";
	}

	/// <summary>
	/// Resource keys for solid brushes. Some constants share a string value, such as menuItemText
	/// and MenuBarText, so writing either one updates the same resource.
	/// </summary>
	public class SolidBrushKey
	{
		public const string titleBarBg = "_TitleBar.Background.Default";
		public const string titleBarText = "_FrameWindow.TitleBar.Text.Default";
		public const string titleBarIcon = "_TitleBar.Icon.Default";

		public const string searchComboText = "_SearchCombo.Text.Default";
		public const string searchComboBorder = "_SearchCombo.Border.Default";

		public const string frameInLine = "_FrameWindow.Border.Default";

		// ToolBox Line
		public const string ToolBarLine = "_ToolBox.Border.Default1";
		public const string ToolBarLine2 = "_ToolBox.Border.Default2";

		public const string menubarLine = "_MenuBar.Tab.Border.Default";
		public const string menubarLine2 = "_MenuBar.Tab.Background.Default";
		public const string menuItemBg = "_MenuBarItem.Background.Default";
		public const string menuItemHoverBg = "_MenuBarItem.Background.Hover";
		public const string menuItemSelectedBg = "_MenuBarItem.Background.Checked";
		public const string menuItemBorder = "_MenuBarItem.Border.Default";
		public const string menuItemHoverBorder = "_MenuBarItem.Border.Hover";
		public const string menuItemSelectedBorder = "_MenuBarItem.Border.Checked";
		public const string menuItemIcon = "_MenuBarItem.Icon.Default";
		public const string menuItemText = "_MenuBarItem.Text.Default";
		public const string menuItemHoverText = "_MenuBarItem.Text.Hover";
		public const string menuItemSelectedText = "_MenuBarItem.Text.Checked";
		public const string MenuBarText = "_MenuBarItem.Text.Default";
		public const string MenuBarIcon = "_MenuBarItem.Icon.Default";

		public const string resizeBarBg = "_FrameWidow.Resize.Background";



		public const string toolBarBg = "_ToolBar.Background.Default";

		public const string statusBarBg = "_StatusBar.Background.Default";

		public const string workspaceBg = "_Workspace.Panel.Background.Default";

		public const string controlBg = "_Button.Background.Default";
		public const string controlHoverBg = "Control.Background.HOver";
		public const string controlPushBg = "Control.Background.Push";
		public const string controlSelectedBg = "Control.Background.Checked";

		public const string controlBorder = "Control.Border.Default";
		public const string toolBoxGalleryBorder = "_ToolBoxGallery.Border.Default";
		public const string controlBorderHover = "Control.Border.HOver";
		public const string controlBorderPush = "Control.Border.Push";
		public const string controlBorderChecked = "Control.Border.Checked";
		public const string controlBorderFocus = "Control.Border.Focus";

		public const string controlText = "Control.Text.Default";
		public const string controlText2 = "Control.Text.Default2";
		public const string controlTextHover = "Control.Text.HOver";

		public const string controlIcon = "Control.Icon.Default";
		public const string controlIconHover = "Control.Icon.HOver";

		public const string controlTextPush = "Control.Text.Push";
		public const string controlTextChecked = "Control.Text.Checked";

		public const string separator = "_Separator.Border.Default";
		public const string separator2 = "_Separator.Border.Default2";
		public const string titleBarSeparator = "_Separator.Border.Default.TitleBar";

		public const string workspaceTitleText = "_Workspace.Title.Text.Default";
		public const string documentBg = "Document.Background.Default";

	}

	public class LinearGradientBrushKey
	{
		public const string toolBoxBg = "_ToolBox.Background.Default";
	}

	public class GradientStopKey
	{
		public const string toolBoxBgGradientStop1 = "_ToolBox.GradientStop1";
		public const string toolBoxBgGradientStop2 = "_ToolBox.GradientStop2";
	}

	public class BorderThicknessKey
	{
		public const string toolboxBorder = "_ToolBox.Thickness1";
	}

	/// <summary>
	/// Holds the key of a double-valued resource: the menu bar tab height that SetResourceDic sets.
	/// </summary>
	public class Double
	{
		public const string menubarHeight = "_MenuBar.Tab.Height";
	}

	/// <summary>
	/// Maps one resource key to the ColorButton that edits it. IsSub marks keys that copy another
	/// entry's button; they are written on save but never read back.
	/// </summary>
	public class SkinSet
	{
		public string Key { get; set; }

		public KeyType Type { get; set; }

		public ColorButton ColorButton { get; set; }

		public bool IsSub { get; set; }

		public SkinSet(string key, KeyType type, ColorButton colorButton, bool isSub = false)
		{
			this.Key = key;
			this.Type = type;
			this.ColorButton = colorButton;
			this.IsSub = isSub;
		}
	}
}
