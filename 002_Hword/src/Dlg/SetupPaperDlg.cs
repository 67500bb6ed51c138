using System;
using System.Drawing.Printing;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using Hword.Util;

namespace Hword.Dlg
{
	internal sealed class SetupPaperDlg : ParameterSetDlg
	{
		public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

		public event Func<TalretecParameterSet, TalretecParameterSet> ToDlgSet;

		public SetupPaperDlg(Engine engine) : base(engine, "branenix_page_setup_dlg.xml")
		{
		}

		public static int getActivePage()
		{
			// Static, so the last active tab is shared by every instance of the dialog.
			return SetupPaperDlg.mActivePage;
		}

		protected override void Dispose(bool disposing)
		{
			// Guarded so repeated Dispose calls release the handlers only once.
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
			HwordExtensionMethods.Dispose(this.ToEngineSet);
			HwordExtensionMethods.Dispose(this.ToDlgSet);
		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();
			HwordFrame branenixFrame = HwordFrameManager.Instance.ActiveFrame as HwordFrame;
			// The caption is replaced only for the MS2016 layout with an active frame.
			if (branenixFrame != null && HwordApp.ControlEngine.PathManager.UxXmlName == "MS2016")
			{
				base.Caption = base.Engine.StringManager.GetString("IDS_SetupPaperDlg", false);
			}
			this.InitComponent();
			this.InitComponentEvent();
			this.DrawSetupPaperPreview(0);
		}

		private void InitComponent()
		{
			this.defaultColumnSpace = base.Set.GetInt(34);
			Tab tab = this.Find("IDC_TAB_ActivePage", true) as Tab;
			if (tab != null)
			{
				tab.Commanding += this.activePageTab_Commanding;
				tab.SelectedIndex = base.Set.GetInt(33);
				SetupPaperDlg.mActivePage = tab.SelectedIndex;
			}
			this.activePageTab_Commanding(tab, null);
			Spin spin = this.Find("IDC_SPIN_TopMargin", true) as Spin;
			if (spin != null)
			{
				this.topMarginSpin = spin;
				this.topMarginSpin.Min = 0.0;
				this.topMarginSpin.Max = (double)SetupPaperDlg.marginMax;
				Binder.BindNumberEdit(this.topMarginSpin, base.Set, 0, 3);
			}
			Spin spin2 = this.Find("IDC_SPIN_BottomMargin", true) as Spin;
			if (spin2 != null)
			{
				this.bottomMarginSpin = spin2;
				this.bottomMarginSpin.Min = 0.0;
				this.bottomMarginSpin.Max = (double)SetupPaperDlg.marginMax;
				Binder.BindNumberEdit(this.bottomMarginSpin, base.Set, 1, 3);
			}
			Spin spin3 = this.Find("IDC_SPIN_LeftMargin", true) as Spin;
			if (spin3 != null)
			{
				this.leftMarginSpin = spin3;
				// Left and right margins have a floor of 240, while top and bottom may reach 0.
				this.leftMarginSpin.Min = 240.0;
				this.leftMarginSpin.Max = (double)SetupPaperDlg.marginMax;
				Binder.BindNumberEdit(this.leftMarginSpin, base.Set, 2, 3);
			}
			Spin spin4 = this.Find("IDC_SPIN_RightMargin", true) as Spin;
			if (spin4 != null)
			{
				this.rightMarginSpin = spin4;
				this.rightMarginSpin.Min = 240.0;
				this.rightMarginSpin.Max = (double)SetupPaperDlg.marginMax;
				this.rightMarginSpin.Commanding += this.RightSpin_Commanding;
				Binder.BindNumberEdit(this.rightMarginSpin, base.Set, 3, 3);
			}
			Spin spin5 = this.Find("IDC_SPIN_PageMarginGutter", true) as Spin;
			if (spin5 != null)
			{
				spin5.Min = 0.0;
				spin5.Max = (double)SetupPaperDlg.marginMax;
				Binder.BindNumberEdit(spin5, base.Set, 6, 3);
			}
			Talretec.Controls.Widgets.Label label = this.Find("IDC_LABEL_Top", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label label2 = this.Find("IDC_LABEL_Bottom", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label label3 = this.Find("IDC_LABEL_Left", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label label4 = this.Find("IDC_LABEL_Right", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label label5 = this.Find("IDC_LABEL_PageMarginGutterLocation", true) as Talretec.Controls.Widgets.Label;
			if (label != null && label2 != null && label3 != null && label4 != null && label5 != null)
			{
				this.topLabel = label;
				this.bottomLabel = label2;
				this.leftLabel = label3;
				this.rightLabel = label4;
				this.pageMarginGutterLocationLabel = label5;
			}
			Combo combo = this.Find("IDC_COMBO_PageMarginGutterLocation", true) as Combo;
			if (combo != null)
			{
				this.pageMarginGutterLocationCombo = combo;
				string text = string.Empty;
				this.pageMarginGutterLocationCombo.Clear();
				text = base.Engine.StringManager.GetString("IDS_Left", false);
				this.pageMarginGutterLocationCombo.Add(new Data(text));
				text = base.Engine.StringManager.GetString("IDS_Top", false);
				this.pageMarginGutterLocationCombo.Add(new Data(text));
				text = base.Engine.StringManager.GetString("IDS_Right", false);
				this.pageMarginGutterLocationCombo.Add(new Data(text));
			}
			Button button = this.Find("IDC_BUTTON_Portrait", true) as Button;
			Button button2 = this.Find("IDC_BUTTON_Landscape", true) as Button;
			if (button != null && button2 != null)
			{
				this.portraitButton = button;
				this.landscapeButton = button2;
				// A set without item 19 means mixed orientation. Both buttons are cleared and the
				// grid controls are disabled further down.
				if (!base.Set.ItemExist(19))
				{
					this.orientationDontcare = true;
					this.portraitButton.IsChecked = new bool?(false);
					this.landscapeButton.IsChecked = new bool?(false);
				}
				else if (base.Set.GetInt(19) == 1)
				{
					this.portraitButton.IsChecked = new bool?(true);
					this.landscapeButton.IsChecked = new bool?(false);
				}
				else
				{
					this.portraitButton.IsChecked = new bool?(false);
					this.landscapeButton.IsChecked = new bool?(true);
				}
			}
			Combo combo2 = this.Find("IDC_COMBO_MultiplePages", true) as Combo;
			if (combo2 != null)
			{
				this.multiplePagesCombo = combo2;
				if (base.Set.GetInt(21) == 1)
				{
					this.multiplePagesCombo.SelectedIndex = 1;
				}
				else if (base.Set.GetInt(22) == 1)
				{
					this.multiplePagesCombo.SelectedIndex = 2;
				}
				else if (base.Set.GetInt(23) == 1)
				{
					this.multiplePagesCombo.SelectedIndex = 3;
				}
				else if (base.Set.GetInt(24) == 1)
				{
					this.multiplePagesCombo.SelectedIndex = 4;
				}
				else
				{
					this.multiplePagesCombo.SelectedIndex = 0;
				}
			}
			Combo combo3 = this.Find("IDC_COMBO_LabelPagePerBook", true) as Combo;
			if (combo3 != null)
			{
				this.labelPagePerBookCombo = combo3;
				string text2 = string.Empty;
				this.labelPagePerBookCombo.Clear();
				text2 = base.Engine.StringManager.GetString("IDS_Auto", false);
				this.labelPagePerBookCombo.Add(new Data(text2));
				text2 = base.Engine.StringManager.GetString("IDS_DELETEALL", false);
				this.labelPagePerBookCombo.Add(new Data(text2));
				for (int i = 4; i <= 40; i += 4)
				{
					text2 = i.ToString();
					this.labelPagePerBookCombo.Add(new Data(text2));
				}
				this.labelPagePerBookCombo.SelectedIndex = 0;
				int @int = base.Set.GetInt(25);
				// Stored -4 selects the first item and 0 the second. Other values are matched by
				// their text among the numeric items. A value not in 4..40 step 4 leaves index 0
				// selected.
				if (@int == -4)
				{
					this.labelPagePerBookCombo.SelectedIndex = 0;
				}
				else if (@int == 0)
				{
					this.labelPagePerBookCombo.SelectedIndex = 1;
				}
				else
				{
					int itemIndex = this.labelPagePerBookCombo.GetItemIndex(@int.ToString());
					if (itemIndex >= 0)
					{
						this.labelPagePerBookCombo.SelectedIndex = itemIndex;
					}
				}
				Linear linear = this.Find("IDC_LINEAR_LabelPagePerBook", true) as Linear;
				if (linear != null)
				{
					this.labelPagePerBookLinear = linear;
					if (this.multiplePagesCombo.SelectedIndex == 3 || this.multiplePagesCombo.SelectedIndex == 4)
					{
						this.labelPagePerBookLinear.Visibility = AttrType.Visibility.Visible;
					}
					else
					{
						this.labelPagePerBookLinear.Visibility = AttrType.Visibility.Hide;
					}
				}
			}
			Spin spin6 = this.Find("IDC_SPIN_Width", true) as Spin;
			if (spin6 != null)
			{
				this.widthSpin = spin6;
				this.widthSpin.Min = (double)SetupPaperDlg.marginMin;
				this.widthSpin.Max = (double)SetupPaperDlg.marginMax;
				Binder.BindNumberEdit(this.widthSpin, base.Set, 4, 4);
			}
			Spin spin7 = this.Find("IDC_SPIN_Height", true) as Spin;
			if (spin7 != null)
			{
				this.heightSpin = spin7;
				this.heightSpin.Min = (double)SetupPaperDlg.marginMin;
				this.heightSpin.Max = (double)SetupPaperDlg.marginMax;
				Binder.BindNumberEdit(this.heightSpin, base.Set, 5, 4);
			}
			Combo combo4 = this.Find("IDC_COMBO_PageType", true) as Combo;
			if (combo4 != null)
			{
				this.pageTypeCombo = combo4;
			}
			this.SetPaperType();
			PrinterSettings printerSettings = new PrinterSettings();
			// Only the default printer's paper sources are listed. Entry 0 is the default bin with
			// tag -1, and other tags are RawKind values. The last source whose RawKind equals item
			// 26 or 27 becomes the selection.
			foreach (string printer in PrinterSettings.InstalledPrinters)
			{
				printerSettings.PrinterName = printer;
				if (printerSettings.IsDefaultPrinter)
				{
					string text3 = base.Engine.StringManager.GetString("IDS_DefaultBinName", false);
					Talretec.Controls.Widgets.List list = this.Find("IDC_LIST_FirstPage", true) as Talretec.Controls.Widgets.List;
					if (list != null)
					{
						this.firstPageList = list;
						this.firstPageList.Clear();
						this.firstPageList.Add(new Data(text3, null, -1));
						this.firstPageList.SelectedIndex = 0;
						foreach (PaperSource paperSource in printerSettings.PaperSources)
						{
							this.firstPageList.Add(new Data(paperSource.SourceName, null, paperSource.RawKind));
							if (base.Set.GetInt(26) == paperSource.RawKind)
							{
								this.firstPageList.SelectedIndex = this.firstPageList.Count - 1;
							}
						}
					}
					Talretec.Controls.Widgets.List list2 = this.Find("IDC_LIST_OtherPage", true) as Talretec.Controls.Widgets.List;
					if (list2 != null)
					{
						this.otherPageList = list2;
						this.otherPageList.Clear();
						this.otherPageList.Add(new Data(text3, null, -1));
						this.otherPageList.SelectedIndex = 0;
						foreach (PaperSource paperSource2 in printerSettings.PaperSources)
						{
							this.otherPageList.Add(new Data(paperSource2.SourceName, null, paperSource2.RawKind));
							if (base.Set.GetInt(27) == paperSource2.RawKind)
							{
								this.otherPageList.SelectedIndex = this.otherPageList.Count - 1;
							}
						}
					}
				}
			}
			Combo combo5 = this.Find("IDC_COMBO_SectionStart", true) as Combo;
			if (combo5 != null)
			{
				this.sectionStartCombo = combo5;
				int int2 = base.Set.GetInt(28);
				// Reverse of the swap written in SectionStartCombo_Commanding: stored 0 shows as
				// index 2, stored 2 as index 0, and anything else is used directly as the index.
				if (int2 == 0)
				{
					this.sectionStartCombo.SelectedIndex = 2;
				}
				else if (int2 == 2)
				{
					this.sectionStartCombo.SelectedIndex = 0;
				}
				else
				{
					this.sectionStartCombo.SelectedIndex = int2;
				}
			}
			Combo combo6 = this.Find("IDC_COMBO_SectionDirection", true) as Combo;
			if (combo6 != null)
			{
				if (!base.Set.ItemExist(29))
				{
					base.Set.SetInt(29, 5, 0);
				}
				combo6.SelectedIndex = base.Set.GetInt(29);
				Binder.BindSelect(combo6, base.Set, 29, 5);
			}
			Talretec.Controls.Widgets.Check check = this.Find("IDC_CHECK_SuppressEndnote", true) as Talretec.Controls.Widgets.Check;
			if (check != null)
			{
				Binder.BindCheck(check, base.Set, 7, false);
				int num = 3;
				// The endnote option is enabled only when property 63 reports 2. The initial 3
				// keeps it disabled if the property is not filled in.
				HwordApp.Instance.EngineSiteProxy.GetProperty(63U, ref num);
				if (num == 2)
				{
					check.IsEnabled = true;
				}
				else
				{
					check.IsEnabled = false;
				}
			}
			Talretec.Controls.Widgets.Check check2 = this.Find("IDC_CHECK_DifferentOddAndEven", true) as Talretec.Controls.Widgets.Check;
			if (check2 != null)
			{
				Binder.BindCheck(check2, base.Set, 8, false);
				check2.Commanding += this.DifferentOddAndEvenCheck_Commanding;
			}
			Talretec.Controls.Widgets.Check check3 = this.Find("IDC_CHECK_DifferentFirstPage", true) as Talretec.Controls.Widgets.Check;
			if (check3 != null)
			{
				Binder.BindCheck(check3, base.Set, 9, true);
			}
			Spin spin8 = this.Find("IDC_SPIN_HeaderList", true) as Spin;
			if (spin8 != null)
			{
				Binder.BindNumberEdit(spin8, base.Set, 10, 3);
			}
			Spin spin9 = this.Find("IDC_SPIN_FooterList", true) as Spin;
			if (spin9 != null)
			{
				Binder.BindNumberEdit(spin9, base.Set, 11, 3);
			}
			Combo combo7 = this.Find("IDC_COMBO_VerticalAlignment", true) as Combo;
			if (combo7 != null)
			{
				Binder.BindSelect(combo7, base.Set, 12, 3);
			}
			Talretec.Controls.Widgets.Radio radio = this.Find("IDC_RADIO_Horizontal", true) as Talretec.Controls.Widgets.Radio;
			if (radio != null)
			{
				this.horizontalRadio = radio;
			}
			Talretec.Controls.Widgets.Radio radio2 = this.Find("IDC_RADIO_Vertical", true) as Talretec.Controls.Widgets.Radio;
			if (radio2 != null)
			{
				this.verticalRadio = radio2;
			}
			if (!base.Set.ItemExist(30))
			{
				base.Set.SetInt(30, 6, 0);
			}
			// Text-flow values 0 and 3 show as horizontal; every other value shows as vertical.
			if (base.Set.GetUInt(30) == 0U || base.Set.GetUInt(30) == 3U)
			{
				this.horizontalRadio.IsChecked = new bool?(true);
				this.verticalRadio.IsChecked = new bool?(false);
			}
			else
			{
				this.verticalRadio.IsChecked = new bool?(true);
				this.horizontalRadio.IsChecked = new bool?(false);
			}
			Talretec.Controls.Widgets.Label label6 = this.Find("IDC_LABEL_NumberOfParagraphColumns", true) as Talretec.Controls.Widgets.Label;
			if (label6 != null)
			{
				this.numberOfParagraphColumnsLabel = label6;
			}
			Spin spin10 = this.Find("IDC_SPIN_NumberOfParagraphColumns", true) as Spin;
			if (spin10 != null)
			{
				this.numberOfParagraphColumnsSpin = spin10;
				Binder.BindNumberEdit(this.numberOfParagraphColumnsSpin, base.Set, 13, 8);
				// More than four columns cannot be shown in the spin, so it is marked don't care
				// instead.
				if (base.Set.GetInt(13) > 4)
				{
					this.numberOfParagraphColumnsSpin.IsDontCare = true;
				}
			}
			Talretec.Controls.Widgets.Radio radio3 = this.Find("IDC_RADIO_GridTypeNone", true) as Talretec.Controls.Widgets.Radio;
			if (radio3 != null)
			{
				if (!base.Set.ItemExist(14))
				{
					base.Set.SetInt(14, 6, 0);
				}
				Binder.BindSelect(radio3, base.Set, 14, 6);
			}
			Talretec.Controls.Widgets.Label label7 = this.Find("IDC_LABEL_CharPerLine", true) as Talretec.Controls.Widgets.Label;
			if (label7 != null)
			{
				this.charPerLineLabel = label7;
				if (this.orientationDontcare)
				{
					this.charPerLineLabel.IsEnabled = false;
				}
			}
			Spin spin11 = this.Find("IDC_SPIN_CharPerLine", true) as Spin;
			if (spin11 != null)
			{
				this.charPerLineSpin = spin11;
				if (this.orientationDontcare)
				{
					this.charPerLineSpin.IsEnabled = false;
				}
				this.charPerLineSpin.Cur = (double)this.GetCharNum();
			}
			Talretec.Controls.Widgets.Label label8 = this.Find("IDC_LABEL_CharPerLineRange", true) as Talretec.Controls.Widgets.Label;
			if (label8 != null)
			{
				this.charPerLineRangeLabel = label8;
				if (this.orientationDontcare)
				{
					this.charPerLineRangeLabel.IsEnabled = false;
				}
			}
			Talretec.Controls.Widgets.Label label9 = this.Find("IDC_LABEL_CharSpacing", true) as Talretec.Controls.Widgets.Label;
			if (label9 != null)
			{
				this.charSpacingLabel = label9;
				if (this.orientationDontcare)
				{
					this.charSpacingLabel.IsEnabled = false;
				}
			}
			Spin spin12 = this.Find("IDC_SPIN_CharSpacing", true) as Spin;
			if (spin12 != null)
			{
				this.charSpacingSpin = spin12;
				if (this.orientationDontcare)
				{
					this.charSpacingSpin.IsEnabled = false;
				}
				this.charSpacingSpin.Min = (double)this.minGridCharSpacing;
				this.charSpacingSpin.Max = 31680.0;
				Binder.BindNumberEdit(this.charSpacingSpin, base.Set, 15, 7);
			}
			Talretec.Controls.Widgets.Check check4 = this.Find("IDC_CHECK_CharSpacingDefault", true) as Talretec.Controls.Widgets.Check;
			if (check4 != null)
			{
				this.charSpacingDefaultCheck = check4;
				int int3 = base.Set.GetInt(14);
				if (int3 == 0)
				{
					this.charSpacingDefaultCheck.IsChecked = new bool?(false);
				}
				else if (int3 == 1)
				{
					this.charSpacingDefaultCheck.IsEnabled = true;
				}
				else if (int3 == 2)
				{
					this.charSpacingDefaultCheck.IsChecked = new bool?(false);
				}
				else if (int3 == 3)
				{
					this.charSpacingDefaultCheck.IsChecked = new bool?(false);
				}
			}
			Talretec.Controls.Widgets.Label label10 = this.Find("IDC_LABEL_LinePerPage", true) as Talretec.Controls.Widgets.Label;
			if (label10 != null)
			{
				this.linePerPageLabel = label10;
				if (this.orientationDontcare)
				{
					this.linePerPageLabel.IsEnabled = false;
				}
			}
			Spin spin13 = this.Find("IDC_SPIN_LinePerPage", true) as Spin;
			if (spin13 != null)
			{
				this.linePerPageSpin = spin13;
				if (this.orientationDontcare)
				{
					this.linePerPageSpin.IsEnabled = false;
				}
				this.linePerPageSpin.Cur = (double)this.GetLineNum();
			}
			Talretec.Controls.Widgets.Label label11 = this.Find("IDC_LABEL_LinePerPageRange", true) as Talretec.Controls.Widgets.Label;
			if (label11 != null)
			{
				this.linePerPageRangeLabel = label11;
				if (this.orientationDontcare)
				{
					this.linePerPageRangeLabel.IsEnabled = false;
				}
			}
			Talretec.Controls.Widgets.Label label12 = this.Find("IDC_LABEL_LineSpacing", true) as Talretec.Controls.Widgets.Label;
			if (label12 != null)
			{
				this.lineSpacingLabel = label12;
				if (this.orientationDontcare)
				{
					this.lineSpacingLabel.IsEnabled = false;
				}
			}
			Spin spin14 = this.Find("IDC_SPIN_LineSpacing", true) as Spin;
			if (spin14 != null)
			{
				this.lineSpacingSpin = spin14;
				if (this.orientationDontcare)
				{
					this.lineSpacingSpin.IsEnabled = false;
				}
				this.lineSpacingSpin.Min = (double)this.minGridLineSpacing;
				this.lineSpacingSpin.Max = 31680.0;
				Binder.BindNumberEdit(this.lineSpacingSpin, base.Set, 16, 7);
			}
			this.SetMinSpacing(this.defaultFontSize);
			this.SetCharNumRange();
			this.SetCharSpacingRange();
			this.SetLineNumRange();
			this.SetLineSpacingRange();
			this.SetCharAndLineStatus();
			Combo combo8 = this.Find("IDC_COMBO_MarginApplyTo", true) as Combo;
			Combo combo9 = this.Find("IDC_COMBO_PagerApplyTo", true) as Combo;
			Combo combo10 = this.Find("IDC_COMBO_LayoutApplyTo", true) as Combo;
			Combo combo11 = this.Find("IDC_COMBO_CharAndLineApplyTo", true) as Combo;
			Talretec.Controls.Widgets.Label label13 = this.Find("IDC_LABEL_MarginApplyTo", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label label14 = this.Find("IDC_LABEL_PagerApplyTo", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label label15 = this.Find("IDC_LABEL_LayoutApplyTo", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label label16 = this.Find("IDC_LABEL_CharAndLineApplyTo", true) as Talretec.Controls.Widgets.Label;
			if (combo8 != null && combo9 != null && combo10 != null && combo11 != null && label13 != null && label14 != null && label15 != null && label16 != null)
			{
				this.marginApplyToCombo = combo8;
				this.pagerApplyToCombo = combo9;
				this.layoutApplyToCombo = combo10;
				this.charAndLineApplyToCombo = combo11;
				this.marginApplyToLabel = label13;
				this.pagerApplyToLabel = label14;
				this.layoutApplyToLabel = label15;
				this.charAndLineApplyToLabel = label16;
				this.InitApplyToList();
				this.SetCtrlStatus(this.multiplePagesCombo.SelectedIndex);
			}
			if (this.pageMarginGutterLocationCombo != null)
			{
				if (base.Set.GetInt(18) == 1)
				{
					this.pageMarginGutterLocationCombo.SelectedIndex = 1;
					// Top gutter wins over right gutter when both flags are set.
					return;
				}
				if (base.Set.GetInt(17) == 1)
				{
					this.pageMarginGutterLocationCombo.SelectedIndex = 2;
					return;
				}
				this.pageMarginGutterLocationCombo.SelectedIndex = 0;
			}
		}

		private void activePageTab_Commanding(object sender, EventArgs e)
		{
			if (sender is Tab)
			{
				SetupPaperDlg.mActivePage = (sender as Tab).SelectedIndex;
			}
		}

		private void InitComponentEvent()
		{
			if (this.topMarginSpin != null)
			{
				this.topMarginSpin.Commanding += this.TopSpin_Commanding;
				this.topMarginSpin.GotFocused += this.TopSpin_Commanding;
			}
			Spin spin = this.Find("IDC_SPIN_BottomMargin", true) as Spin;
			if (spin != null)
			{
				spin.Commanding += this.BottomSpin_Commanding;
				spin.GotFocused += this.BottomSpin_Commanding;
			}
			Spin spin2 = this.Find("IDC_SPIN_LeftMargin", true) as Spin;
			if (spin2 != null)
			{
				spin2.Commanding += this.LeftSpin_Commanding;
				spin2.GotFocused += this.LeftSpin_Commanding;
			}
			if (this.rightMarginSpin != null)
			{
				this.rightMarginSpin.Commanding += this.RightSpin_Commanding;
				this.rightMarginSpin.GotFocused += this.RightSpin_Commanding;
			}
			Spin spin3 = this.Find("IDC_SPIN_PageMarginGutter", true) as Spin;
			if (spin3 != null)
			{
				spin3.Commanding += this.PageMarginGutterSpin_Commanding;
				spin3.GotFocused += this.PageMarginGutterSpin_Commanding;
			}
			Talretec.Controls.Widgets.Label label = this.Find("IDC_LABEL_Top", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label label2 = this.Find("IDC_LABEL_Bottom", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label label3 = this.Find("IDC_LABEL_Left", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label label4 = this.Find("IDC_LABEL_Right", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label label5 = this.Find("IDC_LABEL_PageMarginGutterLocation", true) as Talretec.Controls.Widgets.Label;
			if (this.pageMarginGutterLocationCombo != null)
			{
				this.pageMarginGutterLocationCombo.Commanding += this.PageMarginGutterLocationCombo_Commanding;
			}
			if (this.portraitButton != null && this.landscapeButton != null)
			{
				this.portraitButton.Commanding += this.PortraitButton_Commanding;
				this.landscapeButton.Commanding += this.LandscapeButton_Commanding;
			}
			if (this.multiplePagesCombo != null)
			{
				this.multiplePagesCombo.Commanding += this.MultiplePagesCombo_Commanding;
			}
			if (this.labelPagePerBookCombo != null)
			{
				this.labelPagePerBookCombo.Commanding += this.LabelPagePerBookCombo_Commanding;
			}
			if (this.widthSpin != null)
			{
				this.widthSpin.Commanding += this.WidthAndHeightSpin_Commanding;
			}
			if (this.heightSpin != null)
			{
				this.heightSpin.Commanding += this.WidthAndHeightSpin_Commanding;
			}
			if (this.pageTypeCombo != null)
			{
				this.pageTypeCombo.Commanding += this.PageTypeCombo_Commanding;
			}
			this.SetPaperType();
			PrinterSettings printerSettings = new PrinterSettings();
			// Tray handlers are attached only when a default printer exists, matching when the
			// lists were filled.
			foreach (string printer in PrinterSettings.InstalledPrinters)
			{
				printerSettings.PrinterName = printer;
				if (printerSettings.IsDefaultPrinter)
				{
					if (this.firstPageList != null)
					{
						this.firstPageList.Commanding += this.FirstPageList_Commanding;
					}
					if (this.otherPageList != null)
					{
						this.otherPageList.Commanding += this.OtherPageList_Commanding;
					}
				}
			}
			if (this.sectionStartCombo != null)
			{
				this.sectionStartCombo.Commanding += this.SectionStartCombo_Commanding;
			}
			Talretec.Controls.Widgets.Check check = this.Find("IDC_CHECK_DifferentOddAndEven", true) as Talretec.Controls.Widgets.Check;
			if (check != null)
			{
				check.Commanding += this.DifferentOddAndEvenCheck_Commanding;
			}
			Button button = this.Find("IDC_BUTTON_OutlineShadow", true) as Button;
			if (button != null)
			{
				button.Commanding += this.OutlineShadowButton_Commanding;
			}
			if (this.horizontalRadio != null)
			{
				this.horizontalRadio.Commanding += this.TextDirectionRadio_Commanding;
			}
			if (this.verticalRadio != null)
			{
				this.verticalRadio.Commanding += this.TextDirectionRadio_Commanding;
			}
			if (this.numberOfParagraphColumnsSpin != null)
			{
				this.numberOfParagraphColumnsSpin.Commanding += this.NumberOfParagraphColumnsSpin_Commanding;
			}
			Talretec.Controls.Widgets.Radio radio = this.Find("IDC_RADIO_GridTypeNone", true) as Talretec.Controls.Widgets.Radio;
			if (radio != null)
			{
				radio.Commanding += this.GridTypeRadio_Commanding;
			}
			if (this.charPerLineSpin != null)
			{
				this.charPerLineSpin.Commanding += this.CharPerLineSpin_Commanding;
			}
			if (this.charSpacingSpin != null)
			{
				this.charSpacingSpin.Commanding += this.CharSpacingSpin_Commanding;
			}
			if (this.charSpacingDefaultCheck != null)
			{
				this.charSpacingDefaultCheck.Commanding += this.charSpacingDefaultCheck_Commanding;
			}
			if (this.linePerPageSpin != null)
			{
				this.linePerPageSpin.Commanding += this.LinePerPageSpin_Commanding;
			}
			if (this.lineSpacingSpin != null)
			{
				this.lineSpacingSpin.Commanding += this.LineSpacingSpin_Commanding;
			}
			Button button2 = this.Find("IDC_BUTTON_GridLine", true) as Button;
			if (button2 != null)
			{
				button2.Commanding += this.gridLineButton_Commanding;
			}
			Button button3 = this.Find("IDC_BUTTON_FontStyle", true) as Button;
			if (button3 != null)
			{
				button3.Commanding += this.fontStyleButton_Commanding;
			}
			this.SetMinSpacing(this.defaultFontSize);
			this.SetCharNumRange();
			this.SetCharSpacingRange();
			this.SetLineNumRange();
			this.SetLineSpacingRange();
			this.SetCharAndLineStatus();
			this.SetCustomPaperControl();
			Button button4 = this.Find("IDC_BUTTON_Reset", true) as Button;
			if (button4 != null)
			{
				button4.Commanding += this.resetButtom_Commanding;
			}
		}

		private void SetCustomPaperControl()
		{
			Talretec.Controls.Widgets.Check check = this.Find("IDC_BUTTON_SetCustomPaper_Margin", true) as Talretec.Controls.Widgets.Check;
			if (check != null)
			{
				check.Commanding += this.SetCustomPaperCheck_Commanding;
			}
			Talretec.Controls.Widgets.Check check2 = this.Find("IDC_BUTTON_SetCustomPaper_Paper", true) as Talretec.Controls.Widgets.Check;
			if (check2 != null)
			{
				check2.Commanding += this.SetCustomPaperCheck_Commanding;
			}
			Talretec.Controls.Widgets.Check check3 = this.Find("IDC_BUTTON_SetCustomPaper_Layout", true) as Talretec.Controls.Widgets.Check;
			if (check3 != null)
			{
				check3.Commanding += this.SetCustomPaperCheck_Commanding;
			}
			Talretec.Controls.Widgets.Check check4 = this.Find("IDC_BUTTON_SetCustomPaper_CharAndLine", true) as Talretec.Controls.Widgets.Check;
			if (check4 != null)
			{
				check4.Commanding += this.SetCustomPaperCheck_Commanding;
			}
		}

		private void SetPaperType()
		{
			if (this.widthSpin.IsDontCare || this.heightSpin.IsDontCare)
			{
				// A spin in the don't-care state cannot be matched, so no paper type is selected.
				this.pageTypeCombo.SelectedIndex = -1;
				return;
			}
			float num = HwordUnitConverter.ConvertTwipToMilli((float)this.widthSpin.Cur);
			float num2 = HwordUnitConverter.ConvertTwipToMilli((float)this.heightSpin.Cur);
			// Default is the last combo entry, which PageTypeCombo_Commanding treats as custom
			// size.
			int num3 = this.pageTypeCombo.Count - 1;
			for (int i = 0; i < this.PageSizeData.GetLength(0); i++)
			{
				if (base.Set.GetInt(19) == 0)
				{
					// Sizes are compared in millimetres with a 1 mm tolerance. In landscape the
					// stored width is compared against the table's second column and the height
					// against the first.
					if (Math.Abs(this.PageSizeData[i, 0] - num2) < 1f && Math.Abs(this.PageSizeData[i, 1] - num) < 1f)
					{
						num3 = i;
						break;
					}
				}
				else if (Math.Abs(this.PageSizeData[i, 0] - num) < 1f && Math.Abs(this.PageSizeData[i, 1] - num2) < 1f)
				{
					num3 = i;
					break;
				}
			}
			this.pageTypeCombo.SelectedIndex = num3;
		}

		private void SetMinSpacing(int fontSize)
		{
			int @int = base.Set.GetInt(14);
			if (@int == 3 || this.charSpacingDefaultCheck.IsChecked == true)
			{
				// With a base font of 10 this gives a minimum char spacing of 200 (default-spacing
				// grid or type 3) or 180, and a minimum line spacing of 10*272/10 = 272.
				this.minGridCharSpacing = fontSize * 20;
			}
			else
			{
				this.minGridCharSpacing = fontSize * 18;
			}
			this.minGridLineSpacing = fontSize * SetupPaperDlg.defaultLineMinSpacing / 10;
		}

		private void ChangeOrientation()
		{
			double cur = this.widthSpin.Cur;
			double cur2 = this.heightSpin.Cur;
			double cur3 = this.topMarginSpin.Cur;
			double cur4 = this.bottomMarginSpin.Cur;
			double cur5 = this.leftMarginSpin.Cur;
			double cur6 = this.rightMarginSpin.Cur;
			bool? isChecked = this.portraitButton.IsChecked;
			bool flag = true;
			// Rotating the page by a quarter turn also rotates the margins. When portrait is
			// checked, top takes right, right takes bottom, bottom takes left and left takes top.
			// The else branch rotates the other way. Values are written back to the set as ints,
			// truncating any fraction.
			if (isChecked.GetValueOrDefault() == flag & isChecked != null)
			{
				this.widthSpin.Cur = cur2;
				this.heightSpin.Cur = cur;
				this.bottomMarginSpin.Cur = cur5;
				this.topMarginSpin.Cur = cur6;
				this.leftMarginSpin.Cur = cur3;
				this.rightMarginSpin.Cur = cur4;
				base.Set.SetInt(4, 4, (int)cur2);
				base.Set.SetInt(5, 4, (int)cur);
				base.Set.SetInt(1, 4, (int)cur5);
				base.Set.SetInt(0, 4, (int)cur6);
				base.Set.SetInt(2, 4, (int)cur3);
				base.Set.SetInt(3, 4, (int)cur4);
				base.Set.SetInt(19, 5, 1);
			}
			else
			{
				this.widthSpin.Cur = cur2;
				this.heightSpin.Cur = cur;
				this.bottomMarginSpin.Cur = cur6;
				this.topMarginSpin.Cur = cur5;
				this.leftMarginSpin.Cur = cur4;
				this.rightMarginSpin.Cur = cur3;
				base.Set.SetInt(4, 4, (int)cur2);
				base.Set.SetInt(5, 4, (int)cur);
				base.Set.SetInt(1, 4, (int)cur6);
				base.Set.SetInt(0, 4, (int)cur5);
				base.Set.SetInt(2, 4, (int)cur4);
				base.Set.SetInt(3, 4, (int)cur3);
				base.Set.SetInt(19, 5, 0);
			}
			// Two-on-one labels depend on orientation, so they are refreshed after the swap.
			if (this.multiplePagesCombo.SelectedIndex == 2)
			{
				this.SetCtrlStatus(2);
			}
			this.orientationChanged = true;
		}

		private void SetCtrlStatus(int pageSel)
		{
			string @string = base.Engine.StringManager.GetString("IDS_Top3", false);
			string string2 = base.Engine.StringManager.GetString("IDS_Bottom3", false);
			string string3 = base.Engine.StringManager.GetString("IDS_Left", false);
			string string4 = base.Engine.StringManager.GetString("IDS_Right", false);
			string string5 = base.Engine.StringManager.GetString("IDS_SHAPE_ALIGN_INSIDE", false);
			string string6 = base.Engine.StringManager.GetString("IDS_SHAPE_ALIGN_OUTSIDE", false);
			// A fourth "inside" item is appended for some layouts. It is removed first so repeated
			// calls never stack extra items and index 3 always means that appended entry.
			if (this.pageMarginGutterLocationCombo.Count == 4)
			{
				this.pageMarginGutterLocationCombo.RemoveAt(3);
			}
			this.pageMarginGutterLocationLabel.IsEnabled = true;
			this.pageMarginGutterLocationCombo.IsEnabled = true;
			this.portraitButton.IsEnabled = true;
			this.landscapeButton.IsEnabled = true;
			this.labelPagePerBookLinear.Visibility = AttrType.Visibility.Hide;
			this.marginApplyToCombo.IsEnabled = true;
			this.pagerApplyToCombo.IsEnabled = true;
			this.layoutApplyToCombo.IsEnabled = true;
			this.charAndLineApplyToCombo.IsEnabled = true;
			this.marginApplyToLabel.IsEnabled = true;
			this.pagerApplyToLabel.IsEnabled = true;
			this.layoutApplyToLabel.IsEnabled = true;
			this.charAndLineApplyToLabel.IsEnabled = true;
			switch (pageSel)
			{
			case 0:
				this.topLabel.Caption = @string;
				this.bottomLabel.Caption = string2;
				this.leftLabel.Caption = string3;
				this.rightLabel.Caption = string4;
				this.pageMarginGutterLocationCombo.SelectedIndex = 0;
				return;
			case 1:
				this.topLabel.Caption = @string;
				this.bottomLabel.Caption = string2;
				this.leftLabel.Caption = string5;
				this.rightLabel.Caption = string6;
				this.pageMarginGutterLocationLabel.IsEnabled = false;
				this.pageMarginGutterLocationCombo.IsEnabled = false;
				this.pageMarginGutterLocationCombo.SelectedIndex = 0;
				return;
			case 2:
			{
				bool? isChecked = this.portraitButton.IsChecked;
				bool flag = true;
				if (isChecked.GetValueOrDefault() == flag & isChecked != null)
				{
					this.topLabel.Caption = string6;
					this.bottomLabel.Caption = string5;
					this.leftLabel.Caption = string3;
					this.rightLabel.Caption = string4;
					this.pageMarginGutterLocationLabel.IsEnabled = false;
					this.pageMarginGutterLocationCombo.IsEnabled = false;
					this.pageMarginGutterLocationCombo.SelectedIndex = 1;
					return;
				}
				this.topLabel.Caption = @string;
				this.bottomLabel.Caption = string2;
				this.leftLabel.Caption = string6;
				this.rightLabel.Caption = string5;
				this.pageMarginGutterLocationLabel.IsEnabled = false;
				this.pageMarginGutterLocationCombo.IsEnabled = false;
				this.pageMarginGutterLocationCombo.Add(new Data(string5));
				this.pageMarginGutterLocationCombo.SelectedIndex = 3;
				return;
			}
			case 3:
			case 4:
				this.topLabel.Caption = @string;
				this.bottomLabel.Caption = string2;
				this.leftLabel.Caption = string5;
				this.rightLabel.Caption = string6;
				this.pageMarginGutterLocationLabel.IsEnabled = false;
				this.pageMarginGutterLocationCombo.IsEnabled = false;
				this.pageMarginGutterLocationCombo.Add(new Data(string5));
				this.pageMarginGutterLocationCombo.SelectedIndex = 3;
				{
					bool? isChecked = this.portraitButton.IsChecked;
					bool flag = true;
					if (isChecked.GetValueOrDefault() == flag & isChecked != null)
					{
						this.landscapeButton.IsEnabled = false;
					}
					else
					{
						this.portraitButton.IsEnabled = false;
					}
				}
				this.labelPagePerBookLinear.Visibility = AttrType.Visibility.Visible;
				this.marginApplyToCombo.IsEnabled = false;
				this.pagerApplyToCombo.IsEnabled = false;
				this.layoutApplyToCombo.IsEnabled = false;
				this.charAndLineApplyToCombo.IsEnabled = false;
				this.marginApplyToLabel.IsEnabled = false;
				this.pagerApplyToLabel.IsEnabled = false;
				this.layoutApplyToLabel.IsEnabled = false;
				this.charAndLineApplyToLabel.IsEnabled = false;
				return;
			default:
				return;
			}
		}

		private void SetCharAndLineStatus()
		{
			int @int = base.Set.GetInt(14);
			this.charPerLineLabel.IsEnabled = false;
			this.charPerLineSpin.IsEnabled = false;
			this.charPerLineRangeLabel.IsEnabled = false;
			this.charSpacingLabel.IsEnabled = false;
			this.charSpacingSpin.IsEnabled = false;
			this.charSpacingDefaultCheck.IsEnabled = false;
			this.linePerPageLabel.IsEnabled = false;
			this.linePerPageSpin.IsEnabled = false;
			this.linePerPageRangeLabel.IsEnabled = false;
			this.lineSpacingLabel.IsEnabled = false;
			this.lineSpacingSpin.IsEnabled = false;
			// Every grid control is disabled first, then each grid type enables its own group: 1
			// enables all, 2 only lines, 3 char and line counts.
			if (@int == 0)
			{
				this.charSpacingDefaultCheck.IsChecked = new bool?(false);
			}
			else if (@int == 1)
			{
				this.numberOfParagraphColumnsLabel.IsEnabled = true;
				this.numberOfParagraphColumnsSpin.IsEnabled = true;
				this.charPerLineLabel.IsEnabled = true;
				this.charPerLineSpin.IsEnabled = true;
				this.charPerLineRangeLabel.IsEnabled = true;
				this.charSpacingLabel.IsEnabled = true;
				this.charSpacingSpin.IsEnabled = true;
				this.charSpacingDefaultCheck.IsEnabled = this.GetColumnNum() == 1;
				this.linePerPageLabel.IsEnabled = true;
				this.linePerPageSpin.IsEnabled = true;
				this.linePerPageRangeLabel.IsEnabled = true;
				this.lineSpacingLabel.IsEnabled = true;
				this.lineSpacingSpin.IsEnabled = true;
			}
			else if (@int == 2)
			{
				this.linePerPageLabel.IsEnabled = true;
				this.linePerPageSpin.IsEnabled = true;
				this.linePerPageRangeLabel.IsEnabled = true;
				this.lineSpacingLabel.IsEnabled = true;
				this.lineSpacingSpin.IsEnabled = true;
				this.charSpacingDefaultCheck.IsChecked = new bool?(false);
			}
			else if (@int == 3)
			{
				this.charPerLineLabel.IsEnabled = true;
				this.charPerLineSpin.IsEnabled = true;
				this.charPerLineRangeLabel.IsEnabled = true;
				this.linePerPageLabel.IsEnabled = true;
				this.linePerPageSpin.IsEnabled = true;
				this.linePerPageRangeLabel.IsEnabled = true;
				this.charSpacingDefaultCheck.IsChecked = new bool?(false);
			}
			bool? isChecked = this.charSpacingDefaultCheck.IsChecked;
			bool flag = true;
			// Default char spacing overrides the group above, locking the column count and char
			// spacing.
			if (isChecked.GetValueOrDefault() == flag & isChecked != null)
			{
				this.numberOfParagraphColumnsLabel.IsEnabled = false;
				this.numberOfParagraphColumnsSpin.IsEnabled = false;
				this.charSpacingLabel.IsEnabled = false;
				this.charSpacingSpin.IsEnabled = false;
			}
		}

		private void InitApplyToList()
		{
			TalretecParameterArray itemArray = base.Set.GetItemArray(32);
			for (int i = 0; i < itemArray.GetCount(); i++)
			{
				int @int = itemArray.GetInt(i);
				string text = string.Empty;
				switch (@int)
				{
				case 0:
					text = base.Engine.StringManager.GetString("IDS_ApplyThisSection", false);
					break;
				case 1:
					text = base.Engine.StringManager.GetString("IDS_ApplyThisPointForward", false);
					break;
				case 2:
					text = base.Engine.StringManager.GetString("IDS_ApplySelectedText", false);
					break;
				case 3:
					text = base.Engine.StringManager.GetString("IDS_ApplySelectedSections", false);
					break;
				case 4:
					text = base.Engine.StringManager.GetString("IDS_FINDRANGE_NONE", false);
					break;
				}
				// Texts already present are skipped, so combo indexes match array 32 positions
				// only while that array holds no repeated values. ApplyToCombo_Commanding maps the
				// index back through the same array.
				if (this.marginApplyToCombo.GetItemIndex(text) < 0)
				{
					this.marginApplyToCombo.Add(new Data(text));
				}
				if (this.pagerApplyToCombo.GetItemIndex(text) < 0)
				{
					this.pagerApplyToCombo.Add(new Data(text));
				}
				if (this.layoutApplyToCombo.GetItemIndex(text) < 0)
				{
					this.layoutApplyToCombo.Add(new Data(text));
				}
				if (this.charAndLineApplyToCombo.GetItemIndex(text) < 0)
				{
					this.charAndLineApplyToCombo.Add(new Data(text));
				}
			}
			this.marginApplyToCombo.Commanding += this.ApplyToCombo_Commanding;
			this.pagerApplyToCombo.Commanding += this.ApplyToCombo_Commanding;
			this.layoutApplyToCombo.Commanding += this.ApplyToCombo_Commanding;
			this.charAndLineApplyToCombo.Commanding += this.ApplyToCombo_Commanding;
			itemArray.Dispose();
			itemArray = null;
		}

		private int GetColumnNum()
		{
			return base.Set.GetInt(13);
		}

		private bool GetWidth(ref int width)
		{
			if (base.Set.ItemExist(4))
			{
				width = base.Set.GetInt(4);
				if (base.Set.GetInt(19) == 0 && base.Set.GetInt(22) == 1)
				{
					width /= 2;
				}
				if (base.Set.GetInt(23) == 1 || base.Set.GetInt(24) == 1)
				{
					width /= 2;
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		private bool GetHeight(ref int height)
		{
			if (base.Set.ItemExist(5))
			{
				height = base.Set.GetInt(5);
				// Height is halved only for portrait two-on-one, the mirror of GetWidth. Every
				// char/line count, range and margin derivation goes through these two helpers, so
				// they work on a single page of the sheet.
				if (base.Set.GetInt(19) == 1 && base.Set.GetInt(22) == 1)
				{
					height /= 2;
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		private int GetCharNum()
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			if (this.GetWidth(ref num2) && this.GetHeight(ref num3))
			{
				int num4 = 0;
				int num5 = 0;
				int num6 = 0;
				int num7 = 0;
				int num8 = 0;
				int num9 = 0;
				if (base.Set.ItemExist(30))
				{
					num4 = base.Set.GetUInt(30);
				}
				if (base.Set.ItemExist(2))
				{
					num5 = base.Set.GetInt(2);
				}
				if (base.Set.ItemExist(3))
				{
					num6 = base.Set.GetInt(3);
				}
				if (base.Set.ItemExist(0))
				{
					num7 = base.Set.GetInt(0);
				}
				if (base.Set.ItemExist(1))
				{
					num8 = base.Set.GetInt(1);
				}
				if (base.Set.ItemExist(15))
				{
					num9 = base.Set.GetInt(15);
				}
				int columnNum = this.GetColumnNum();
				int num12 = base.Set.GetInt(31);
				if (columnNum > -1)
				{
					if (num4 == 1U || num4 == 4U || num4 == 5U)
					{
						// Text-flow values 1, 4 and 5 lay characters along the page height, so the
						// line is measured top to bottom. Any other value measures left to right.
						num12 = num3 - num7 - num8 - (columnNum - 1) * this.defaultColumnSpace;
					}
					else
					{
						num12 = num2 - num5 - num6 - (columnNum - 1) * this.defaultColumnSpace;
					}
				}
				// Zero spacing returns 0 chars rather than dividing. The same 0 is what
				// SetCharNumRange later treats as an unset spin.
				if (num9 == 0)
				{
					return 0;
				}
				// Integer division throughout. For example, width 11906, left 1800, right 1800, 2
				// columns and space 425 give 11906-3600-425 = 7881, then 7881/2 = 3940, and with
				// spacing 210 that is 18 characters. The result is clamped to at least 1.
				num = num12 / columnNum / num9;
				if (num < 1)
				{
					num = 1;
				}
			}
			return num;
		}

		private int GetLineNum()
		{
			int num = 0;
			int num3 = 0;
			if (this.GetHeight(ref num3))
			{
				int num4 = 0;
				int num5 = 0;
				int num8 = 0;
				if (base.Set.ItemExist(0))
				{
					num4 = base.Set.GetInt(0);
				}
				if (base.Set.ItemExist(1))
				{
					num5 = base.Set.GetInt(1);
				}
				if (base.Set.ItemExist(16))
				{
					num8 = base.Set.GetInt(16);
				}
				if (num8 == 0)
				{
					return 0;
				}
				num = (num3 - num4 - num5) / num8;
				if (num < 1)
				{
					num = 1;
				}
			}
			return num;
		}

		private void SetCharNumRange()
		{
			int num = 1;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			int columnNum = this.GetColumnNum();
			int @int = base.Set.GetInt(14);
			// Default char spacing is only offered for grid type 1 with a single column.
			if (@int == 1 && columnNum == 1)
			{
				this.charSpacingDefaultCheck.IsEnabled = true;
			}
			else
			{
				this.charSpacingDefaultCheck.IsEnabled = false;
			}
			if (this.GetWidth(ref num3))
			{
				if (base.Set.ItemExist(2))
				{
					num4 = base.Set.GetInt(2);
				}
				if (base.Set.ItemExist(3))
				{
					num5 = base.Set.GetInt(3);
				}
				bool? isChecked = this.charSpacingDefaultCheck.IsChecked;
				bool flag = true;
				if (isChecked.GetValueOrDefault() == flag & isChecked != null)
				{
					// With default spacing checked, the minimum char spacing is used in place of
					// the stored right margin when measuring the line.
					num5 = this.minGridCharSpacing;
				}
				int num6 = base.Set.GetInt(31);
				if (columnNum > -1)
				{
					num6 = num3 - num4 - num5 - (columnNum - 1) * this.defaultColumnSpace;
				}
				if (columnNum != 0 && this.minGridCharSpacing != 0)
				{
					num2 = num6 / columnNum / this.minGridCharSpacing;
					isChecked = this.charSpacingDefaultCheck.IsChecked;
					flag = true;
					if (isChecked.GetValueOrDefault() == flag & isChecked != null)
					{
						// Default spacing raises the lower bound from 1 to 4 characters. The same
						// rule applies to lines per page.
						num = 4;
					}
					this.charPerLineRangeLabel.Caption = string.Concat(new object[]
					{
						"(",
						num,
						"~",
						num2,
						")"
					});
					double cur = this.charPerLineSpin.Cur;
					// A zero current value means no count could be derived, so the spin bounds are
					// left alone.
					if (cur != 0.0)
					{
						this.charPerLineSpin.Min = (double)num;
						this.charPerLineSpin.Max = (double)num2;
						if ((int)cur > num2)
						{
							// Clamping the count also recomputes spacing as line length per column
							// over the new count.
							this.charPerLineSpin.Cur = (double)num2;
							this.charSpacingSpin.Cur = num6 / columnNum / this.charPerLineSpin.Cur;
						}
					}
				}
			}
		}

		private void SetCharSpacingRange()
		{
			int width = 0;
			if (!this.GetWidth(ref width))
			{
				return;
			}
			int num = 0;
			int num2 = 0;
			int columnNum = this.GetColumnNum();
			int num3 = base.Set.GetInt(31);
			double min = this.charPerLineSpin.Min;
			double max = this.charPerLineSpin.Max;
			if (base.Set.ItemExist(2))
			{
				num = base.Set.GetInt(2);
			}
			if (base.Set.ItemExist(3))
			{
				num2 = base.Set.GetInt(3);
			}
			if (columnNum == 0)
			{
				return;
			}
			if (columnNum > 0)
			{
				num3 = width - num - num2 - (columnNum - 1) * this.defaultColumnSpace;
			}
			// The minimum spacing is the line length per column over the largest allowed char
			// count, so spacing and count stay consistent.
			this.charSpacingSpin.Min = num3 / columnNum / max;
		}

		private void SetLineNumRange()
		{
			int num = 1;
			int num2 = 0;
			int height = 0;
			int num3 = 0;
			int num4 = 0;
			if (this.GetHeight(ref height))
			{
				if (base.Set.ItemExist(0))
				{
					num3 = base.Set.GetInt(0);
				}
				if (base.Set.ItemExist(1))
				{
					num4 = base.Set.GetInt(1);
				}
				// Maximum lines is the text height over the minimum line spacing, integer
				// division. For example, height 16838 with margins 1440 and 1440 gives 13958/272 =
				// 51.
				num2 = (height - num3 - num4) / this.minGridLineSpacing;
				bool? isChecked = this.charSpacingDefaultCheck.IsChecked;
				bool flag = true;
				if (isChecked.GetValueOrDefault() == flag & isChecked != null)
				{
					num = 4;
				}
				this.linePerPageRangeLabel.Caption = string.Concat(new object[]
				{
					"(",
					num,
					"~",
					num2,
					")"
				});
				this.linePerPageSpin.Min = (double)num;
				this.linePerPageSpin.Max = (double)num2;
				double cur = this.linePerPageSpin.Cur;
				if ((int)cur > num2)
				{
					this.linePerPageSpin.Cur = (double)num2;
				}
			}
		}

		private void SetLineSpacingRange()
		{
			int height = 0;
			if (!this.GetHeight(ref height))
			{
				return;
			}
			int num = 0;
			int num2 = 0;
			double min = this.linePerPageSpin.Min;
			double max = this.linePerPageSpin.Max;
			if (base.Set.ItemExist(0))
			{
				num = base.Set.GetInt(0);
			}
			if (base.Set.ItemExist(1))
			{
				num2 = base.Set.GetInt(1);
			}
			this.lineSpacingSpin.Min = (double)(height - num - num2) / max;
		}

		private void SetRightMargin()
		{
			double num = 0.0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			if (this.GetWidth(ref num2))
			{
				if (base.Set.ItemExist(2))
				{
					num3 = base.Set.GetInt(2);
				}
				if (base.Set.ItemExist(3))
				{
					num4 = base.Set.GetInt(3);
				}
				num = this.charPerLineSpin.Cur;
				// Right margin = width - left - chars * 200. For example, 40 chars, width 11906
				// and left 1800 give 11906-1800-8000 = 2106.
				num4 = num2 - num3 - (int)num * 10 * 20;
				this.rightMarginSpin.Cur = (double)num4;
				base.Set.SetInt(3, 4, num4);
			}
		}

		private void DrawSetupPaperPreview(int activeMargin = 0)
		{
			bool flag = false;
			// The preview shows "don't care" when any margin, the gutter or the width is absent
			// from the set. Height (item 5) is not checked.
			if (!base.Set.ItemExist(0) || !base.Set.ItemExist(1) || !base.Set.ItemExist(2) || !base.Set.ItemExist(3) || !base.Set.ItemExist(6) || !base.Set.ItemExist(4))
			{
				flag = true;
			}
			SetupPaperDlgPreview setupPaperDlgPreview = this.Find("IDC_Preview_Margin", true) as SetupPaperDlgPreview;
			if (setupPaperDlgPreview != null)
			{
				setupPaperDlgPreview.activeMargin = activeMargin;
				setupPaperDlgPreview.IsDontcare = flag;
				// ToEngineSet is invoked once per preview and must have a subscriber before the
				// dialog initializes, since OnInitDialog already draws.
				setupPaperDlgPreview.Set = this.ToEngineSet(base.Set);
				setupPaperDlgPreview.InvalidateVisual();
			}
			SetupPaperDlgPreview setupPaperDlgPreview2 = this.Find("IDC_Preview_Pager", true) as SetupPaperDlgPreview;
			if (setupPaperDlgPreview2 != null)
			{
				setupPaperDlgPreview2.IsDontcare = flag;
				setupPaperDlgPreview2.Set = this.ToEngineSet(base.Set);
				setupPaperDlgPreview2.InvalidateVisual();
			}
			SetupPaperDlgPreview setupPaperDlgPreview3 = this.Find("IDC_Preview_Layout", true) as SetupPaperDlgPreview;
			if (setupPaperDlgPreview3 != null)
			{
				setupPaperDlgPreview3.IsDontcare = flag;
				setupPaperDlgPreview3.Set = this.ToEngineSet(base.Set);
				setupPaperDlgPreview3.InvalidateVisual();
			}
			SetupPaperDlgPreview setupPaperDlgPreview4 = this.Find("IDC_Preview_CharAndLine", true) as SetupPaperDlgPreview;
			if (setupPaperDlgPreview4 != null)
			{
				setupPaperDlgPreview4.IsDontcare = flag;
				setupPaperDlgPreview4.Set = this.ToEngineSet(base.Set);
				setupPaperDlgPreview4.InvalidateVisual();
			}
		}

		private void TopSpin_Commanding(object sender, EventArgs e)
		{
			// activeMargin codes used by the handlers: 0 none, 1 left, 2 right, 3 top, 4 bottom, 5
			// gutter.
			this.DrawSetupPaperPreview(3);
		}

		private void BottomSpin_Commanding(object sender, EventArgs e)
		{
			this.DrawSetupPaperPreview(4);
		}

		private void LeftSpin_Commanding(object sender, EventArgs e)
		{
			this.DrawSetupPaperPreview(1);
		}

		private void RightSpin_Commanding(object sender, EventArgs e)
		{
			this.DrawSetupPaperPreview(2);
		}

		private void PageMarginGutterSpin_Commanding(object sender, EventArgs e)
		{
			this.DrawSetupPaperPreview(5);
		}

		private void PageMarginGutterLocationCombo_Commanding(object sender, EventArgs e)
		{
			switch (this.pageMarginGutterLocationCombo.SelectedIndex)
			{
			case 0:
				base.Set.SetInt(18, 5, 0);
				base.Set.SetInt(17, 5, 0);
				break;
			case 1:
				base.Set.SetInt(18, 5, 1);
				base.Set.SetInt(17, 5, 0);
				break;
			// Any index other than 0 or 1, including the appended index 3, is stored as right-side
			// gutter (item 17).
			default:
				base.Set.SetInt(18, 5, 0);
				base.Set.SetInt(17, 5, 1);
				break;
			}
			this.DrawSetupPaperPreview(5);
		}

		private void PortraitButton_Commanding(object sender, EventArgs e)
		{
			bool? flag = this.portraitButton.IsChecked;
			bool flag2 = false;
			// Both buttons unchecked is the "don't care" state from a set without item 19. The
			// first click only fixes portrait and returns, without swapping sizes and without
			// redrawing the preview.
			if (flag.GetValueOrDefault() == flag2 & flag != null)
			{
				flag = this.landscapeButton.IsChecked;
				flag2 = false;
				if (flag.GetValueOrDefault() == flag2 & flag != null)
				{
					this.portraitButton.IsChecked = new bool?(true);
					base.Set.SetInt(19, 5, 1);
					return;
				}
			}
			flag = this.portraitButton.IsChecked;
			flag2 = false;
			if (flag.GetValueOrDefault() == flag2 & flag != null)
			{
				this.portraitButton.IsChecked = new bool?(true);
				this.landscapeButton.IsChecked = new bool?(false);
				base.Set.SetInt(19, 5, 1);
				// Width and height are swapped only when the page is currently wider than tall, so
				// a page that already has portrait proportions is left as is.
				if (this.widthSpin.Cur > this.heightSpin.Cur)
				{
					this.ChangeOrientation();
				}
			}
			this.DrawSetupPaperPreview(0);
		}

		private void LandscapeButton_Commanding(object sender, EventArgs e)
		{
			bool? flag = this.portraitButton.IsChecked;
			bool flag2 = false;
			if (flag.GetValueOrDefault() == flag2 & flag != null)
			{
				flag = this.landscapeButton.IsChecked;
				flag2 = false;
				if (flag.GetValueOrDefault() == flag2 & flag != null)
				{
					this.landscapeButton.IsChecked = new bool?(true);
					base.Set.SetInt(19, 5, 0);
					return;
				}
			}
			flag = this.landscapeButton.IsChecked;
			flag2 = false;
			if (flag.GetValueOrDefault() == flag2 & flag != null)
			{
				this.landscapeButton.IsChecked = new bool?(true);
				this.portraitButton.IsChecked = new bool?(false);
				base.Set.SetInt(19, 5, 0);
				if (this.widthSpin.Cur < this.heightSpin.Cur)
				{
					this.ChangeOrientation();
				}
			}
			this.DrawSetupPaperPreview(0);
		}

		private void MultiplePagesCombo_Commanding(object sender, EventArgs e)
		{
			base.Set.SetInt(21, 5, 0);
			base.Set.SetInt(22, 5, 0);
			base.Set.SetInt(23, 5, 0);
			base.Set.SetInt(24, 5, 0);
			int selectedIndex = this.multiplePagesCombo.SelectedIndex;
			switch (selectedIndex)
			{
			case 1:
				base.Set.SetInt(21, 5, 1);
				break;
			case 2:
				base.Set.SetInt(22, 5, 1);
				break;
			case 3:
				base.Set.SetInt(23, 5, 1);
				// Fold layouts force landscape through the handler. A null sender is fine because
				// the handler reads only the button fields.
				this.LandscapeButton_Commanding(null, null);
				break;
			case 4:
				base.Set.SetInt(24, 5, 1);
				this.LandscapeButton_Commanding(null, null);
				break;
			}
			if (this.multiplePagesCombo.SelectedIndex == 3 || this.multiplePagesCombo.SelectedIndex == 4)
			{
				this.labelPagePerBookLinear.Visibility = AttrType.Visibility.Visible;
				int selectedIndex2 = this.labelPagePerBookCombo.SelectedIndex;
				// Combo index to sheet count: index 0 (Auto) maps to -4, index 1 to 0, and index k
				// to (k-1)*4, so index 2 is 4 and index 11 is 40. This matches the 4..40 step-4
				// items added in InitComponent and the reverse mapping there.
				selectedIndex2 = (selectedIndex2 - 1) * 4;
				base.Set.SetInt(25, 4, selectedIndex2);
				// Fold layouts disable the apply-to combos in SetCtrlStatus, so the scope is reset
				// to the first entry first.
				this.marginApplyToCombo.SelectedIndex = 0;
			}
			else
			{
				this.labelPagePerBookLinear.Visibility = AttrType.Visibility.Hide;
			}
			this.SetCtrlStatus(selectedIndex);
			int num = this.pageMarginGutterLocationCombo.SelectedIndex;
			// Index 3 (the appended "inside" entry) matches no case, so items 17 and 18 keep their
			// previous values for fold and mirrored two-on-one layouts.
			switch (num)
			{
			case 0:
				base.Set.SetInt(18, 5, 0);
				base.Set.SetInt(17, 5, 0);
				break;
			case 1:
				base.Set.SetInt(18, 5, 1);
				base.Set.SetInt(17, 5, 0);
				break;
			case 2:
				base.Set.SetInt(18, 5, 0);
				base.Set.SetInt(17, 5, 1);
				break;
			}
			this.DrawSetupPaperPreview(0);
		}

		private void LabelPagePerBookCombo_Commanding(object sender, EventArgs e)
		{
			int selectedIndex = this.labelPagePerBookCombo.SelectedIndex;
			selectedIndex = (selectedIndex - 1) * 4;
			base.Set.SetInt(25, 4, selectedIndex);
		}

		private void PageTypeCombo_Commanding(object sender, EventArgs e)
		{
			int selectedIndex = this.pageTypeCombo.SelectedIndex;
			// The last entry is custom size and changes nothing.
			if (selectedIndex + 1 != this.pageTypeCombo.Count)
			{
				// Row 0 is read with its columns swapped relative to every other row, so its first
				// column supplies the height.
				float num = HwordUnitConverter.ConvertMilliToTwip(this.PageSizeData[selectedIndex, (selectedIndex == 0) ? 1 : 0]);
				float num2 = HwordUnitConverter.ConvertMilliToTwip(this.PageSizeData[selectedIndex, (selectedIndex == 0) ? 0 : 1]);
				if (base.Set.GetInt(19) == 1)
				{
					this.widthSpin.Cur = (double)num;
					this.heightSpin.Cur = (double)num2;
					base.Set.SetInt(4, 4, (int)num);
					base.Set.SetInt(5, 4, (int)num2);
				}
				else
				{
					this.widthSpin.Cur = (double)num2;
					this.heightSpin.Cur = (double)num;
					base.Set.SetInt(4, 4, (int)num2);
					base.Set.SetInt(5, 4, (int)num);
				}
				this.DrawSetupPaperPreview(0);
			}
		}

		private void WidthAndHeightSpin_Commanding(object sender, EventArgs e)
		{
			this.SetPaperType();
			this.DrawSetupPaperPreview(0);
		}

		private void FirstPageList_Commanding(object sender, EventArgs e)
		{
			Data selectedItem = this.firstPageList.SelectedItem;
			base.Set.SetInt(26, 4, (int)selectedItem.Tag);
		}

		private void OtherPageList_Commanding(object sender, EventArgs e)
		{
			Data selectedItem = this.otherPageList.SelectedItem;
			base.Set.SetInt(27, 4, (int)selectedItem.Tag);
		}

		private void SectionStartCombo_Commanding(object sender, EventArgs e)
		{
			int selectedIndex = this.sectionStartCombo.SelectedIndex;
			if (selectedIndex != 0)
			{
				if (selectedIndex == 2)
				{
					selectedIndex = 0;
				}
			}
			else
			{
				selectedIndex = 2;
			}
			// The section-start combo order swaps values 0 and 2 relative to item 28, and keeps
			// every other value as is. InitComponent applies the same swap when reading, so both
			// sides must change together.
			base.Set.SetInt(28, 7, selectedIndex);
		}

		private void DifferentOddAndEvenCheck_Commanding(object sender, EventArgs e)
		{
			this.DrawSetupPaperPreview(0);
		}

		private void OutlineShadowButton_Commanding(object sender, EventArgs e)
		{
			// This dialog is cancelled before the borders dialog runs, so pending edits here are
			// discarded.
			this.OnCancel();
			base.Engine.ActorManager.Run("PageBordersDlg", null);
		}

		private void ApplyToCombo_Commanding(object sender, EventArgs e)
		{
			// All four tabs share one scope, so changing any combo syncs the others before storing
			// the mapped value in item 20.
			int selectedIndex = (sender as Combo).SelectedIndex;
			this.marginApplyToCombo.SelectedIndex = selectedIndex;
			this.pagerApplyToCombo.SelectedIndex = selectedIndex;
			this.layoutApplyToCombo.SelectedIndex = selectedIndex;
			this.charAndLineApplyToCombo.SelectedIndex = selectedIndex;
			TalretecParameterArray itemArray = base.Set.GetItemArray(32);
			int num = itemArray.GetInt(selectedIndex);
			base.Set.SetInt(20, 4, num);
			itemArray.Dispose();
			itemArray = null;
		}

		private void TextDirectionRadio_Commanding(object sender, EventArgs e)
		{
			bool? isChecked = this.horizontalRadio.IsChecked;
			bool flag = true;
			if (isChecked.GetValueOrDefault() == flag & isChecked != null)
			{
				// Only 0 and 4 are written, while InitComponent treats both 0 and 3 as horizontal.
				base.Set.SetInt(30, 6, 0);
			}
			else
			{
				base.Set.SetInt(30, 6, 4);
			}
			// Changing text direction also flips orientation and swaps width/height and top/right
			// margins, unless the orientation was already changed in this dialog session.
			// orientationChanged is set only by ChangeOrientation and never reset here.
			if (!this.orientationChanged)
			{
				isChecked = this.portraitButton.IsChecked;
				flag = true;
				bool flag2 = isChecked.GetValueOrDefault() == flag & isChecked != null;
				TalretecParameterSet set = base.Set;
				int itemId = 19;
				int itemType = 5;
				int? num;
				if (!flag2)
				{
					num = new int?(1);
				}
				else
				{
					num = new int?(0);
				}
				set.SetInt(itemId, itemType, num.GetValueOrDefault());
				this.portraitButton.IsChecked = new bool?(!flag2);
				this.landscapeButton.IsChecked = new bool?(flag2);
				double cur = this.widthSpin.Cur;
				double cur2 = this.heightSpin.Cur;
				double cur3 = this.topMarginSpin.Cur;
				double cur4 = this.rightMarginSpin.Cur;
				this.widthSpin.Cur = cur2;
				this.heightSpin.Cur = cur;
				this.topMarginSpin.Cur = cur4;
				this.rightMarginSpin.Cur = cur3;
				base.Set.SetInt(4, 4, (int)cur2);
				base.Set.SetInt(5, 4, (int)cur);
				base.Set.SetInt(0, 4, (int)cur4);
				base.Set.SetInt(3, 4, (int)cur3);
				if (this.multiplePagesCombo.SelectedIndex == 2)
				{
					this.SetCtrlStatus(2);
				}
			}
			this.DrawSetupPaperPreview(0);
		}

		private void NumberOfParagraphColumnsSpin_Commanding(object sender, EventArgs e)
		{
			this.SetCharNumRange();
			this.DrawSetupPaperPreview(0);
		}

		private void GridTypeRadio_Commanding(object sender, EventArgs e)
		{
			// With mixed orientation the grid controls stay disabled and their ranges are not
			// recomputed.
			if (this.orientationDontcare)
			{
				return;
			}
			this.SetCharAndLineStatus();
			bool? isChecked = this.charSpacingDefaultCheck.IsChecked;
			bool flag = true;
			if (isChecked.GetValueOrDefault() == flag & isChecked != null)
			{
				this.SetMinSpacing(this.defaultFontSize);
				this.SetCharNumRange();
				this.SetRightMargin();
				return;
			}
			this.SetMinSpacing(this.defaultFontSize);
			this.SetCharNumRange();
		}

		private void CharPerLineSpin_Commanding(object sender, EventArgs e)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			double num4 = 0.0;
			if (this.GetWidth(ref num))
			{
				if (base.Set.ItemExist(2))
				{
					num2 = base.Set.GetInt(2);
				}
				if (base.Set.ItemExist(3))
				{
					num3 = base.Set.GetInt(3);
				}
				bool? isChecked = this.charSpacingDefaultCheck.IsChecked;
				bool flag = false;
				if (isChecked.GetValueOrDefault() == flag & isChecked != null)
				{
					double cur = this.charPerLineSpin.Cur;
					int columnNum = this.GetColumnNum();
					int num5 = base.Set.GetInt(31);
					if (columnNum > -1)
					{
						num5 = num - num2 - num3 - (columnNum - 1) * this.defaultColumnSpace;
					}
					if (columnNum != 0 && cur != 0.0)
					{
						// Without default spacing, editing the count re-derives the spacing and
						// stores it truncated in item 15. With default spacing, the right margin
						// absorbs the change instead.
						num4 = num5 / columnNum / cur;
						this.charSpacingSpin.Cur = num4;
						base.Set.SetInt(15, 7, (int)num4);
					}
				}
				else
				{
					this.SetRightMargin();
				}
			}
		}

		private void CharSpacingSpin_Commanding(object sender, EventArgs e)
		{
			double num = 0.0;
			int width = 0;
			int num2 = 0;
			int num3 = 0;
			double charSpacing = 0.0;
			if (this.GetWidth(ref width))
			{
				if (base.Set.ItemExist(2))
				{
					num2 = base.Set.GetInt(2);
				}
				if (base.Set.ItemExist(3))
				{
					num3 = base.Set.GetInt(3);
				}
				charSpacing = this.charSpacingSpin.Cur;
				int columnNum = this.GetColumnNum();
				int num4 = base.Set.GetInt(31);
				if (columnNum > -1)
				{
					num4 = width - num2 - num3 - (columnNum - 1) * this.defaultColumnSpace;
				}
				num = num4 / columnNum / charSpacing;
				if (num < 1.0)
				{
					num = 1.0;
				}
				this.charPerLineSpin.Cur = num;
			}
		}

		private void charSpacingDefaultCheck_Commanding(object sender, EventArgs e)
		{
			this.SetCharAndLineStatus();
			bool? isChecked = this.charSpacingDefaultCheck.IsChecked;
			bool flag = true;
			if (isChecked.GetValueOrDefault() == flag & isChecked != null)
			{
				this.SetMinSpacing(this.defaultFontSize);
				this.SetCharNumRange();
				this.SetRightMargin();
				return;
			}
			this.SetMinSpacing(this.defaultFontSize);
			this.SetCharNumRange();
		}

		private void LinePerPageSpin_Commanding(object sender, EventArgs e)
		{
			double num = 0.0;
			int height = 0;
			int num2 = 0;
			int num3 = 0;
			double num4 = 0.0;
			if (this.GetHeight(ref height))
			{
				if (base.Set.ItemExist(0))
				{
					num2 = base.Set.GetInt(0);
				}
				if (base.Set.ItemExist(1))
				{
					num3 = base.Set.GetInt(1);
				}
				num = this.linePerPageSpin.Cur;
				// Line spacing = text height / lines, stored truncated in item 16.
				num4 = (double)(height - num2 - num3) / num;
				this.lineSpacingSpin.Cur = num4;
				base.Set.SetInt(16, 7, (int)num4);
			}
		}

		private void LineSpacingSpin_Commanding(object sender, EventArgs e)
		{
			double num = 0.0;
			int height = 0;
			int num2 = 0;
			int num3 = 0;
			double lineSpacing = 0.0;
			if (this.GetHeight(ref height))
			{
				if (base.Set.ItemExist(0))
				{
					num2 = base.Set.GetInt(0);
				}
				if (base.Set.ItemExist(1))
				{
					num3 = base.Set.GetInt(1);
				}
				lineSpacing = this.lineSpacingSpin.Cur;
				// The reverse derivation clamps to at least one line but does not write the set.
				num = (double)(height - num2 - num3) / lineSpacing;
				if (num < 1.0)
				{
					num = 1.0;
				}
				this.linePerPageSpin.Cur = num;
			}
		}

		private void gridLineButton_Commanding(object sender, EventArgs e)
		{
			// The dialog is hidden while the child dialog runs and shown again after it returns.
			base.HideWindow(false);
			base.Engine.ActorManager.Run("GridGuidelineDlg", null);
			base.ShowWindow();
		}

		private void fontStyleButton_Commanding(object sender, EventArgs e)
		{
			base.HideWindow(false);
			base.Engine.ActorManager.Run("FontDlg", null);
			base.ShowWindow();
		}

		private void SetCustomPaperCheck_Commanding(object sender, EventArgs e)
		{
			Talretec.Controls.Widgets.Check check = this.Find("IDC_BUTTON_SetCustomPaper_Margin", true) as Talretec.Controls.Widgets.Check;
			Talretec.Controls.Widgets.Check check2 = this.Find("IDC_BUTTON_SetCustomPaper_Paper", true) as Talretec.Controls.Widgets.Check;
			Talretec.Controls.Widgets.Check check3 = this.Find("IDC_BUTTON_SetCustomPaper_Layout", true) as Talretec.Controls.Widgets.Check;
			Talretec.Controls.Widgets.Check check4 = this.Find("IDC_BUTTON_SetCustomPaper_CharAndLine", true) as Talretec.Controls.Widgets.Check;
			bool flag = false;
			bool? isChecked = (sender as Talretec.Controls.Widgets.Check).IsChecked;
			bool flag2 = true;
			if (isChecked.GetValueOrDefault() == flag2 & isChecked != null)
			{
				flag = true;
			}
			else
			{
				flag = false;
			}
			if (check != null && check2 != null && check3 != null && check4 != null)
			{
				check.IsChecked = new bool?(flag);
				check2.IsChecked = new bool?(flag);
				// The four custom-paper checks mirror each other, one per tab.
				check3.IsChecked = new bool?(flag);
				check4.IsChecked = new bool?(flag);
			}
		}

		private void CheckSetCustomPaper()
		{
			Talretec.Controls.Widgets.Check check = this.Find("IDC_BUTTON_SetCustomPaper_Margin", true) as Talretec.Controls.Widgets.Check;
			if (check != null)
			{
				bool? isChecked = check.IsChecked;
				bool flag = false;
				// Only an explicitly unchecked box skips saving. A missing control or an
				// indeterminate state still writes the user template.
				if (isChecked.GetValueOrDefault() == flag & isChecked != null)
				{
					return;
				}
			}
			string text = Talretec.Controls.Manager.PathManager.ExeDir + "Hword\\Docx\\" + HwordApp.PathManager.CultureName;
			string filename = text + "\\" + HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME", false) + ".hwdt";
			// Falls back from the culture-specific template folder to the shared one when the
			// culture file is absent.
			if (!File.Exists(filename))
			{
				text = Talretec.Controls.Manager.PathManager.ExeDir + "Hword\\Docx";
				filename = text + "\\" + HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME", false) + ".hwdt";
			}
			string text2 = PathUtil.PathToAbsolute("${UserData}\\User\\Hword\\Template\\") + HwordApp.PathManager.CultureName + "\\";
			Directory.CreateDirectory(text2);
			text2 = text2 + HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME", false) + ".hwdt";
			// Any previous user template is deleted before the marker writes the new one to the
			// same path.
			if (File.Exists(text2))
			{
				File.Delete(text2);
			}
			TalretecParameterSet set = this.ToEngineSet(base.Set);
			HwordApp.Marker.SetCustomPaper(set, filename, text, text2);
		}

		private void resetButtom_Commanding(object sender, EventArgs e)
		{
			string text = Talretec.Controls.Manager.PathManager.ExeDir + "Hword\\Docx\\" + HwordApp.PathManager.CultureName;
			string filename = text + "\\" + HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME", false) + ".hwdt";
			if (!File.Exists(filename))
			{
				text = Talretec.Controls.Manager.PathManager.ExeDir + "Hword\\Docx";
				filename = text + "\\" + HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME", false) + ".hwdt";
			}
			TalretecParameterSet set = this.ToEngineSet(base.Set);
			set = HwordApp.Marker.GetDefaultPaper(set, filename, text);
			// A null result leaves the dialog and its set untouched.
			if (null == set)
			{
				return;
			}
			base.Set = this.ToDlgSet(set);
			Tab tab = this.Find("IDC_TAB_ActivePage", true) as Tab;
			if (tab != null)
			{
				// The current tab is written into item 33 before InitComponent runs, because
				// InitComponent selects the tab from that item.
				base.Set.SetInt(33, 5, tab.SelectedIndex);
			}
			this.InitComponent();
			this.DrawSetupPaperPreview(0);
		}

		protected override void OnOK()
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			int num6 = 0;
			int num7 = 0;
			this.CheckSetCustomPaper();
			if (base.Set.ItemExist(5))
			{
				num = base.Set.GetInt(5);
			}
			if (base.Set.ItemExist(4))
			{
				num2 = base.Set.GetInt(4);
			}
			// Orientation on OK follows the actual proportions. Equal width and height keep
			// whatever item 19 already holds.
			if (num2 > num)
			{
				base.Set.SetInt(19, 5, 0);
			}
			else if (num2 < num)
			{
				base.Set.SetInt(19, 5, 1);
			}
			if (base.Set.ItemExist(0))
			{
				num3 = base.Set.GetInt(0);
			}
			if (base.Set.ItemExist(1))
			{
				num4 = base.Set.GetInt(1);
			}
			if (base.Set.ItemExist(2))
			{
				num5 = base.Set.GetInt(2);
			}
			if (base.Set.ItemExist(3))
			{
				num6 = base.Set.GetInt(3);
			}
			if (base.Set.ItemExist(6))
			{
				num7 = base.Set.GetInt(6);
			}
			string text = HwordApp.StringManager.AppName;
			// With the gutter at the top it is subtracted from the height; otherwise it is
			// subtracted from the width. Either way the text width must be at least 720, or the
			// dialog stays open with a message. A zero or missing dimension skips its checks.
			if (base.Set.GetInt(18) == 1)
			{
				if (num > 0 && num - num3 - num4 - num7 <= 0)
				{
					string @string = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_HEIGHT", false);
					HwordApp.Framework.ShowMessageBox(@string, text, 48);
					return;
				}
				if (num2 > 0 && num2 - num5 - num6 <= 0)
				{
					string string2 = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_WIDTH", false);
					HwordApp.Framework.ShowMessageBox(string2, text, 48);
					return;
				}
				if (num2 > 0 && num2 - num5 - num6 < 720)
				{
					string string5 = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_COLUMN", false);
					HwordApp.Framework.ShowMessageBox(string5, text, 48);
					return;
				}
			}
			else
			{
				if (num > 0 && num - num3 - num4 <= 0)
				{
					string string3 = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_HEIGHT", false);
					HwordApp.Framework.ShowMessageBox(string3, text, 48);
					return;
				}
				if (num2 > 0 && num2 - num5 - num6 - num7 <= 0)
				{
					string string4 = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_WIDTH", false);
					HwordApp.Framework.ShowMessageBox(string4, text, 48);
					return;
				}
				if (num2 > 0 && num2 - num5 - num6 - num7 < 720)
				{
					string string6 = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_COLUMN", false);
					HwordApp.Framework.ShowMessageBox(string6, text, 48);
					return;
				}
			}
			base.OnOK();
		}

		private const int defaultLineMinSpacing = 272;

		private int minGridLineSpacing;

		private int minGridCharSpacing;

		private int defaultColumnSpace = 425;

		private const int maxGridSpacing = 31680;

		private const int marginMin = 145;

		private const int marginMax = 31675;

		private int defaultFontSize = 10;

		private bool orientationChanged;

		private bool orientationDontcare;

		private static int mActivePage;

		private Spin topMarginSpin;

		private Spin bottomMarginSpin;

		private Spin leftMarginSpin;

		private Spin rightMarginSpin;

		private Spin widthSpin;

		private Spin heightSpin;

		private Spin numberOfParagraphColumnsSpin;

		private Spin charPerLineSpin;

		private Spin charSpacingSpin;

		private Spin linePerPageSpin;

		private Spin lineSpacingSpin;

		private Combo pageMarginGutterLocationCombo;

		private Combo multiplePagesCombo;

		private Combo labelPagePerBookCombo;

		private Combo marginApplyToCombo;

		private Combo pagerApplyToCombo;

		private Combo layoutApplyToCombo;

		private Combo charAndLineApplyToCombo;

		private Combo pageTypeCombo;

		private Combo sectionStartCombo;

		private Talretec.Controls.Widgets.Label marginApplyToLabel;

		private Talretec.Controls.Widgets.Label pagerApplyToLabel;

		private Talretec.Controls.Widgets.Label layoutApplyToLabel;

		private Talretec.Controls.Widgets.Label charAndLineApplyToLabel;

		private Talretec.Controls.Widgets.Label topLabel;

		private Talretec.Controls.Widgets.Label bottomLabel;

		private Talretec.Controls.Widgets.Label leftLabel;

		private Talretec.Controls.Widgets.Label rightLabel;

		private Talretec.Controls.Widgets.Label pageMarginGutterLocationLabel;

		private Talretec.Controls.Widgets.Label numberOfParagraphColumnsLabel;

		private Talretec.Controls.Widgets.Label charPerLineLabel;

		private Talretec.Controls.Widgets.Label charPerLineRangeLabel;

		private Talretec.Controls.Widgets.Label charSpacingLabel;

		private Talretec.Controls.Widgets.Label linePerPageLabel;

		private Talretec.Controls.Widgets.Label linePerPageRangeLabel;

		private Talretec.Controls.Widgets.Label lineSpacingLabel;

		private Talretec.Controls.Widgets.Button portraitButton;

		private Talretec.Controls.Widgets.Button landscapeButton;

		private Linear labelPagePerBookLinear;

		private Talretec.Controls.Widgets.List firstPageList;

		private Talretec.Controls.Widgets.List otherPageList;

		private Talretec.Controls.Widgets.Radio horizontalRadio;

		private Talretec.Controls.Widgets.Radio verticalRadio;

		private Talretec.Controls.Widgets.Check charSpacingDefaultCheck;

		private bool disposed;

		private float[,] PageSizeData = new float[,]
		{
			{
				279.4f,
				335.3f
			},
			{
				215.9f,
				279.4f
			},
			{
				182f,
				257f
			},
			{
				257f,
				364f
			},
			{
				210f,
				297f
			},
			{
				297f,
				420f
			},
			{
				215.9f,
				355.6f
			},
			{
				105f,
				148f
			},
			{
				148f,
				210f
			},
			{
				148f,
				225f
			},
			{
				176f,
				248f
			},
			{
				184.1f,
				266.7f
			},
			{
				215.9f,
				329.9f
			},
			{
				110f,
				220f
			},
			{
				162f,
				229f
			},
			{
				176f,
				250f
			},
			{
				98.4f,
				190.5f
			},
			{
				230f,
				279.4f
			},
			{
				159f,
				234f
			}
		};

		public enum SetId
		{
			Main
		}

		/// <summary>
		/// Every numeric item id passed to base.Set in this class is the ordinal of this enum. None
		/// is -1, so IDC_TopMargin is 0 and ID_ColumnsSpace is 34. Reordering or inserting members
		/// silently remaps every GetInt/SetInt call.
		/// </summary>
		public enum ItemId
		{
			None = -1,
			IDC_TopMargin,
			IDC_BottomMargin,
			IDC_LeftMargin,
			IDC_RightMargin,
			IDC_Width,
			IDC_Height,
			IDC_GutterMargin,
			IDC_SuppressEndnote,
			IDC_DifferentOddAndEven,
			IDC_DifferentFirstPage,
			IDC_HeaderMargin,
			IDC_FooterMargin,
			IDC_VerticalAlignment,
			IDC_NumberOfParagraphColumns,
			IDC_GridType,
			IDC_GridCharSpacing,
			IDC_GridLineSpacing,
			ID_RtlGutter,
			ID_IsGutterTop,
			ID_IsPortrait,
			ID_ApplyTo,
			ID_MirrorMargin,
			ID_TwoOnOne,
			ID_Fold,
			ID_FoldRev,
			ID_FoldSheets,
			ID_PaperSrcFirst,
			ID_PaperSrcOther,
			ID_BreakType,
			ID_BIDI,
			ID_TextFlow,
			ID_ColumnsWidth,
			ID_ApplyToList,
			ID_ActivePage,
			ID_ColumnsSpace
		}

		public enum ApplyTo
		{
			CURRENT_SECTION,
			NEW_SECTION,
			SELECTED_TEXT,
			SELECTED_SECTION,
			ALL_SECTION
		}
	}
}
