/*
 * Runs a page setup dialog whose widgets mirror numbered items of a parameter set held in
 * base.Set, with each item number being an ordinal of the nested ItemId enum. OnInitDialog calls
 * InitComponent to copy item values into the controls and derive the character and line grid
 * ranges. It then calls InitComponentEvent to attach change handlers, and draws the previews. Each
 * handler writes its change back into the set, recomputes dependent values, and redraws the
 * previews through the ToEngineSet conversion. Reset reloads default values through ToDlgSet and
 * reruns InitComponent. OnOK can save the settings as a user template, fixes orientation from the
 * final proportions and rejects margins that leave too little text area.
 */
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
	/// <summary>
	/// Helpers such as SetPaperType, ChangeOrientation and SetCharAndLineStatus use the stored
	/// widget fields without null checks. The layout file must therefore provide every control
	/// those helpers touch, including the width, height, page type, margin and grid spins.
	/// </summary>
	internal sealed class SetupPaperDlg : ParameterSetDlg
	{
		/// <summary>
		/// Invoked before every preview draw and before the template calls to turn the dialog's set
		/// into the set the previews and template marker use. As a Func event, invoking it returns
		/// the result of the last attached handler.
		/// </summary>
		public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

		/// <summary>
		/// Used only by the reset handler, to turn the default engine set back into a set this
		/// dialog can bind to before its controls are refilled.
		/// </summary>
		public event Func<TalretecParameterSet, TalretecParameterSet> ToDlgSet;

		/// <summary>
		/// The layout file name is handed to the base dialog. Every control looked up later with
		/// Find by its IDC_ identifier comes from that layout.
		/// </summary>
		public SetupPaperDlg(Engine engine) : base(engine, "branenix_page_setup_dlg.xml")
		{
		}

		/// <summary>
		/// The value is written by InitComponent from item 33 and updated by the tab's Commanding
		/// handler. Because the field is static, callers can still read it after this dialog
		/// instance has been closed and disposed.
		/// </summary>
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
			// The two conversion delegates are released only on the explicit dispose path.
			// base.Dispose runs in both cases before the flag is set.
			if (disposing)
			{
				this.UnregisterEvent();
			}
			base.Dispose(disposing);
			this.disposed = true;
		}

		/// <summary>
		/// Passes the two Func delegates to an extension helper. The widget handlers attached in
		/// InitComponent and InitComponentEvent are not touched here.
		/// </summary>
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
			// InitComponent must run first because InitComponentEvent attaches handlers only to
			// the widget fields it has already filled, and it skips any field left null.
			this.InitComponent();
			this.InitComponentEvent();
			// The first draw uses activeMargin 0, so no margin is highlighted until a margin spin
			// is edited or focused.
			this.DrawSetupPaperPreview(0);
		}

		private void InitComponent()
		{
			// Item 34 replaces the 425 field initializer. This gap is subtracted once per extra
			// column in every line-length formula below, so a wrong value skews all char-per-line
			// counts.
			this.defaultColumnSpace = base.Set.GetInt(34);
			Tab tab = this.Find("IDC_TAB_ActivePage", true) as Tab;
			if (tab != null)
			{
				tab.Commanding += this.activePageTab_Commanding;
				// The tab opens on the page stored in item 33. The reset handler writes the
				// current tab there first, so a reset keeps the user on the same tab.
				tab.SelectedIndex = base.Set.GetInt(33);
				SetupPaperDlg.mActivePage = tab.SelectedIndex;
			}
			// Called directly with the looked-up tab, which may be null. The handler type-tests
			// its sender, so a missing tab makes this call do nothing.
			this.activePageTab_Commanding(tab, null);
			Spin topMarginWidget = this.Find("IDC_SPIN_TopMargin", true) as Spin;
			if (topMarginWidget != null)
			{
				this.topMarginSpin = topMarginWidget;
				this.topMarginSpin.Min = 0.0;
				this.topMarginSpin.Max = (double)SetupPaperDlg.marginMax;
				// Margins are items 0 to 3 in top, bottom, left, right order, the same order as
				// the first four ItemId members. Helpers later read margins from these items, not
				// from the spins.
				Binder.BindNumberEdit(this.topMarginSpin, base.Set, 0, 3);
			}
			Spin bottomMarginWidget = this.Find("IDC_SPIN_BottomMargin", true) as Spin;
			if (bottomMarginWidget != null)
			{
				this.bottomMarginSpin = bottomMarginWidget;
				this.bottomMarginSpin.Min = 0.0;
				this.bottomMarginSpin.Max = (double)SetupPaperDlg.marginMax;
				Binder.BindNumberEdit(this.bottomMarginSpin, base.Set, 1, 3);
			}
			Spin leftMarginWidget = this.Find("IDC_SPIN_LeftMargin", true) as Spin;
			if (leftMarginWidget != null)
			{
				this.leftMarginSpin = leftMarginWidget;
				// Left and right margins have a floor of 240, while top and bottom may reach 0.
				this.leftMarginSpin.Min = 240.0;
				this.leftMarginSpin.Max = (double)SetupPaperDlg.marginMax;
				Binder.BindNumberEdit(this.leftMarginSpin, base.Set, 2, 3);
			}
			Spin rightMarginWidget = this.Find("IDC_SPIN_RightMargin", true) as Spin;
			if (rightMarginWidget != null)
			{
				this.rightMarginSpin = rightMarginWidget;
				this.rightMarginSpin.Min = 240.0;
				this.rightMarginSpin.Max = (double)SetupPaperDlg.marginMax;
				this.rightMarginSpin.Commanding += this.RightSpin_Commanding;
				Binder.BindNumberEdit(this.rightMarginSpin, base.Set, 3, 3);
			}
			// The gutter spin is only bound and given a range here and is not kept in a field.
			// InitComponentEvent finds it again by id to attach its handlers.
			Spin gutterWidget = this.Find("IDC_SPIN_PageMarginGutter", true) as Spin;
			if (gutterWidget != null)
			{
				gutterWidget.Min = 0.0;
				gutterWidget.Max = (double)SetupPaperDlg.marginMax;
				Binder.BindNumberEdit(gutterWidget, base.Set, 6, 3);
			}
			Talretec.Controls.Widgets.Label topLabelWidget = this.Find("IDC_LABEL_Top", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label bottomLabelWidget = this.Find("IDC_LABEL_Bottom", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label leftLabelWidget = this.Find("IDC_LABEL_Left", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label rightLabelWidget = this.Find("IDC_LABEL_Right", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label gutterLocationLabelWidget = this.Find("IDC_LABEL_PageMarginGutterLocation", true) as Talretec.Controls.Widgets.Label;
			// The five labels are stored only when all of them exist. SetCtrlStatus later rewrites
			// their captions for the mirrored, two-on-one and fold layouts.
			if (topLabelWidget != null && bottomLabelWidget != null && leftLabelWidget != null && rightLabelWidget != null && gutterLocationLabelWidget != null)
			{
				this.topLabel = topLabelWidget;
				this.bottomLabel = bottomLabelWidget;
				this.leftLabel = leftLabelWidget;
				this.rightLabel = rightLabelWidget;
				this.pageMarginGutterLocationLabel = gutterLocationLabelWidget;
			}
			Combo gutterLocationWidget = this.Find("IDC_COMBO_PageMarginGutterLocation", true) as Combo;
			if (gutterLocationWidget != null)
			{
				this.pageMarginGutterLocationCombo = gutterLocationWidget;
				string gutterLocationText = string.Empty;
				// The combo is cleared first, so rerunning InitComponent from reset does not
				// duplicate entries. Adding left, top and right in that order fixes index 0, 1 and
				// 2, which the gutter handlers map onto items 17 and 18.
				this.pageMarginGutterLocationCombo.Clear();
				gutterLocationText = base.Engine.StringManager.GetString("IDS_Left", false);
				this.pageMarginGutterLocationCombo.Add(new Data(gutterLocationText));
				gutterLocationText = base.Engine.StringManager.GetString("IDS_Top", false);
				this.pageMarginGutterLocationCombo.Add(new Data(gutterLocationText));
				gutterLocationText = base.Engine.StringManager.GetString("IDS_Right", false);
				this.pageMarginGutterLocationCombo.Add(new Data(gutterLocationText));
			}
			Button portraitWidget = this.Find("IDC_BUTTON_Portrait", true) as Button;
			Button landscapeWidget = this.Find("IDC_BUTTON_Landscape", true) as Button;
			if (portraitWidget != null && landscapeWidget != null)
			{
				this.portraitButton = portraitWidget;
				this.landscapeButton = landscapeWidget;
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
			Combo multiplePagesWidget = this.Find("IDC_COMBO_MultiplePages", true) as Combo;
			if (multiplePagesWidget != null)
			{
				this.multiplePagesCombo = multiplePagesWidget;
				// Items 21 to 24 are one flag each, and they are tested in order. The first flag
				// equal to 1 picks index 1 to 4; for example, item 23 set alone gives index 3, a
				// fold layout. With no flag set, index 0 is the normal layout.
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
			Combo pagePerBookWidget = this.Find("IDC_COMBO_LabelPagePerBook", true) as Combo;
			if (pagePerBookWidget != null)
			{
				this.labelPagePerBookCombo = pagePerBookWidget;
				string pagePerBookText = string.Empty;
				// The 4..40 loop below adds ten numeric entries at indexes 2 to 11. Together with
				// the two text entries the combo holds 12 items, which is what the (index - 1) * 4
				// formula in the handlers assumes.
				this.labelPagePerBookCombo.Clear();
				pagePerBookText = base.Engine.StringManager.GetString("IDS_Auto", false);
				this.labelPagePerBookCombo.Add(new Data(pagePerBookText));
				pagePerBookText = base.Engine.StringManager.GetString("IDS_DELETEALL", false);
				this.labelPagePerBookCombo.Add(new Data(pagePerBookText));
				for (int i = 4; i <= 40; i += 4)
				{
					pagePerBookText = i.ToString();
					this.labelPagePerBookCombo.Add(new Data(pagePerBookText));
				}
				this.labelPagePerBookCombo.SelectedIndex = 0;
				int pagePerBook = base.Set.GetInt(25);
				// Stored -4 selects the first item and 0 the second. Other values are matched by
				// their text among the numeric items. A value not in 4..40 step 4 leaves index 0
				// selected.
				if (pagePerBook == -4)
				{
					this.labelPagePerBookCombo.SelectedIndex = 0;
				}
				else if (pagePerBook == 0)
				{
					this.labelPagePerBookCombo.SelectedIndex = 1;
				}
				else
				{
					int itemIndex = this.labelPagePerBookCombo.GetItemIndex(pagePerBook.ToString());
					if (itemIndex >= 0)
					{
						this.labelPagePerBookCombo.SelectedIndex = itemIndex;
					}
				}
				Linear linear = this.Find("IDC_LINEAR_LabelPagePerBook", true) as Linear;
				if (linear != null)
				{
					this.labelPagePerBookLinear = linear;
					// The page-per-book row is shown only for the two fold layouts, index 3 and 4,
					// matching the visibility rule in MultiplePagesCombo_Commanding and
					// SetCtrlStatus.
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
			Spin widthWidget = this.Find("IDC_SPIN_Width", true) as Spin;
			if (widthWidget != null)
			{
				this.widthSpin = widthWidget;
				// Width and height share marginMin as their lower bound, while margins use 0 or
				// 240. Both share marginMax as the upper bound.
				this.widthSpin.Min = (double)SetupPaperDlg.marginMin;
				this.widthSpin.Max = (double)SetupPaperDlg.marginMax;
				Binder.BindNumberEdit(this.widthSpin, base.Set, 4, 4);
			}
			Spin heightWidget = this.Find("IDC_SPIN_Height", true) as Spin;
			if (heightWidget != null)
			{
				this.heightSpin = heightWidget;
				this.heightSpin.Min = (double)SetupPaperDlg.marginMin;
				this.heightSpin.Max = (double)SetupPaperDlg.marginMax;
				Binder.BindNumberEdit(this.heightSpin, base.Set, 5, 4);
			}
			Combo pageTypeWidget = this.Find("IDC_COMBO_PageType", true) as Combo;
			if (pageTypeWidget != null)
			{
				this.pageTypeCombo = pageTypeWidget;
			}
			// Runs after both size spins are bound, so the paper type combo reflects the stored
			// width and height, or the custom entry when none match.
			this.SetPaperType();
			// One PrinterSettings object is reused. Assigning PrinterName for each installed
			// printer lets IsDefaultPrinter pick out the system default printer, whose
			// PaperSources then fill both tray lists.
			PrinterSettings printerSettings = new PrinterSettings();
			// Only the default printer's paper sources are listed. Entry 0 is the default bin with
			// tag -1, and other tags are RawKind values. The last source whose RawKind equals item
			// 26 or 27 becomes the selection.
			foreach (string printer in PrinterSettings.InstalledPrinters)
			{
				printerSettings.PrinterName = printer;
				if (printerSettings.IsDefaultPrinter)
				{
					string defaultBinName = base.Engine.StringManager.GetString("IDS_DefaultBinName", false);
					Talretec.Controls.Widgets.List firstPageWidget = this.Find("IDC_LIST_FirstPage", true) as Talretec.Controls.Widgets.List;
					if (firstPageWidget != null)
					{
						this.firstPageList = firstPageWidget;
						this.firstPageList.Clear();
						// The default bin carries tag -1. FirstPageList_Commanding stores the
						// selected tag directly into item 26, so choosing it writes -1.
						this.firstPageList.Add(new Data(defaultBinName, null, -1));
						this.firstPageList.SelectedIndex = 0;
						foreach (PaperSource paperSource in printerSettings.PaperSources)
						{
							// Each printer tray is added with its RawKind as the tag. Because the
							// last match wins, a stored item 26 equal to several trays' RawKind
							// selects the lowest one in the list.
							this.firstPageList.Add(new Data(paperSource.SourceName, null, paperSource.RawKind));
							if (base.Set.GetInt(26) == paperSource.RawKind)
							{
								this.firstPageList.SelectedIndex = this.firstPageList.Count - 1;
							}
						}
					}
					Talretec.Controls.Widgets.List otherPageWidget = this.Find("IDC_LIST_OtherPage", true) as Talretec.Controls.Widgets.List;
					if (otherPageWidget != null)
					{
						this.otherPageList = otherPageWidget;
						this.otherPageList.Clear();
						this.otherPageList.Add(new Data(defaultBinName, null, -1));
						this.otherPageList.SelectedIndex = 0;
						foreach (PaperSource otherPaperSource in printerSettings.PaperSources)
						{
							this.otherPageList.Add(new Data(otherPaperSource.SourceName, null, otherPaperSource.RawKind));
							if (base.Set.GetInt(27) == otherPaperSource.RawKind)
							{
								this.otherPageList.SelectedIndex = this.otherPageList.Count - 1;
							}
						}
					}
				}
			}
			Combo sectionStartWidget = this.Find("IDC_COMBO_SectionStart", true) as Combo;
			if (sectionStartWidget != null)
			{
				this.sectionStartCombo = sectionStartWidget;
				int breakType = base.Set.GetInt(28);
				// Reverse of the swap written in SectionStartCombo_Commanding: stored 0 shows as
				// index 2, stored 2 as index 0, and anything else is used directly as the index.
				if (breakType == 0)
				{
					this.sectionStartCombo.SelectedIndex = 2;
				}
				else if (breakType == 2)
				{
					this.sectionStartCombo.SelectedIndex = 0;
				}
				else
				{
					this.sectionStartCombo.SelectedIndex = breakType;
				}
			}
			Combo sectionDirectionWidget = this.Find("IDC_COMBO_SectionDirection", true) as Combo;
			if (sectionDirectionWidget != null)
			{
				if (!base.Set.ItemExist(29))
				{
					// A set lacking item 29 gets value 0 before binding, so the combo starts on
					// its first entry instead of an undefined index.
					base.Set.SetInt(29, 5, 0);
				}
				sectionDirectionWidget.SelectedIndex = base.Set.GetInt(29);
				Binder.BindSelect(sectionDirectionWidget, base.Set, 29, 5);
			}
			// The suppress-endnote check is always bound to item 7. Whether it can be used depends
			// only on the engine property queried below, not on the set.
			Talretec.Controls.Widgets.Check suppressEndnoteWidget = this.Find("IDC_CHECK_SuppressEndnote", true) as Talretec.Controls.Widgets.Check;
			if (suppressEndnoteWidget != null)
			{
				Binder.BindCheck(suppressEndnoteWidget, base.Set, 7, false);
				int endnotePosition = 3;
				// The endnote option is enabled only when property 63 reports 2. The initial 3
				// keeps it disabled if the property is not filled in.
				HwordApp.Instance.EngineSiteProxy.GetProperty(63U, ref endnotePosition);
				if (endnotePosition == 2)
				{
					suppressEndnoteWidget.IsEnabled = true;
				}
				else
				{
					suppressEndnoteWidget.IsEnabled = false;
				}
			}
			Talretec.Controls.Widgets.Check differentOddAndEvenWidget = this.Find("IDC_CHECK_DifferentOddAndEven", true) as Talretec.Controls.Widgets.Check;
			if (differentOddAndEvenWidget != null)
			{
				Binder.BindCheck(differentOddAndEvenWidget, base.Set, 8, false);
				differentOddAndEvenWidget.Commanding += this.DifferentOddAndEvenCheck_Commanding;
			}
			Talretec.Controls.Widgets.Check differentFirstPageWidget = this.Find("IDC_CHECK_DifferentFirstPage", true) as Talretec.Controls.Widgets.Check;
			if (differentFirstPageWidget != null)
			{
				Binder.BindCheck(differentFirstPageWidget, base.Set, 9, true);
			}
			// Header and footer distances are items 10 and 11. They are bound with the same type
			// code as the margins, and no range is set here.
			Spin headerWidget = this.Find("IDC_SPIN_HeaderList", true) as Spin;
			if (headerWidget != null)
			{
				Binder.BindNumberEdit(headerWidget, base.Set, 10, 3);
			}
			Spin footerWidget = this.Find("IDC_SPIN_FooterList", true) as Spin;
			if (footerWidget != null)
			{
				Binder.BindNumberEdit(footerWidget, base.Set, 11, 3);
			}
			Combo verticalAlignmentWidget = this.Find("IDC_COMBO_VerticalAlignment", true) as Combo;
			if (verticalAlignmentWidget != null)
			{
				Binder.BindSelect(verticalAlignmentWidget, base.Set, 12, 3);
			}
			Talretec.Controls.Widgets.Radio horizontalWidget = this.Find("IDC_RADIO_Horizontal", true) as Talretec.Controls.Widgets.Radio;
			if (horizontalWidget != null)
			{
				this.horizontalRadio = horizontalWidget;
			}
			Talretec.Controls.Widgets.Radio verticalWidget = this.Find("IDC_RADIO_Vertical", true) as Talretec.Controls.Widgets.Radio;
			if (verticalWidget != null)
			{
				this.verticalRadio = verticalWidget;
			}
			// A set lacking item 30 gets text flow 0 here, which the test below shows as
			// horizontal. GetCharNum also reads item 30, so it measures the line across the page.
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
			Talretec.Controls.Widgets.Label columnsLabelWidget = this.Find("IDC_LABEL_NumberOfParagraphColumns", true) as Talretec.Controls.Widgets.Label;
			if (columnsLabelWidget != null)
			{
				this.numberOfParagraphColumnsLabel = columnsLabelWidget;
			}
			// The column count is bound to item 13 with type code 8. GetColumnNum reads item 13
			// directly, so every derivation uses the stored count even when the spin shows don't
			// care.
			Spin columnsWidget = this.Find("IDC_SPIN_NumberOfParagraphColumns", true) as Spin;
			if (columnsWidget != null)
			{
				this.numberOfParagraphColumnsSpin = columnsWidget;
				Binder.BindNumberEdit(this.numberOfParagraphColumnsSpin, base.Set, 13, 8);
				// More than four columns cannot be shown in the spin, so it is marked don't care
				// instead.
				if (base.Set.GetInt(13) > 4)
				{
					this.numberOfParagraphColumnsSpin.IsDontCare = true;
				}
			}
			// The grid type radio group is bound to item 14. A set lacking item 14 gets 0 first,
			// so SetCharAndLineStatus and the range helpers always find a grid type.
			Talretec.Controls.Widgets.Radio gridTypeWidget = this.Find("IDC_RADIO_GridTypeNone", true) as Talretec.Controls.Widgets.Radio;
			if (gridTypeWidget != null)
			{
				if (!base.Set.ItemExist(14))
				{
					base.Set.SetInt(14, 6, 0);
				}
				Binder.BindSelect(gridTypeWidget, base.Set, 14, 6);
			}
			Talretec.Controls.Widgets.Label charPerLineLabelWidget = this.Find("IDC_LABEL_CharPerLine", true) as Talretec.Controls.Widgets.Label;
			if (charPerLineLabelWidget != null)
			{
				this.charPerLineLabel = charPerLineLabelWidget;
				if (this.orientationDontcare)
				{
					this.charPerLineLabel.IsEnabled = false;
				}
			}
			Spin charPerLineWidget = this.Find("IDC_SPIN_CharPerLine", true) as Spin;
			if (charPerLineWidget != null)
			{
				this.charPerLineSpin = charPerLineWidget;
				if (this.orientationDontcare)
				{
					this.charPerLineSpin.IsEnabled = false;
				}
				// The char-per-line spin is not bound to any item. Its value is derived here from
				// page width, margins, column count and char spacing, and only the derived spacing
				// is ever written back.
				this.charPerLineSpin.Cur = (double)this.GetCharNum();
			}
			Talretec.Controls.Widgets.Label charPerLineRangeWidget = this.Find("IDC_LABEL_CharPerLineRange", true) as Talretec.Controls.Widgets.Label;
			if (charPerLineRangeWidget != null)
			{
				this.charPerLineRangeLabel = charPerLineRangeWidget;
				if (this.orientationDontcare)
				{
					this.charPerLineRangeLabel.IsEnabled = false;
				}
			}
			Talretec.Controls.Widgets.Label charSpacingLabelWidget = this.Find("IDC_LABEL_CharSpacing", true) as Talretec.Controls.Widgets.Label;
			if (charSpacingLabelWidget != null)
			{
				this.charSpacingLabel = charSpacingLabelWidget;
				if (this.orientationDontcare)
				{
					this.charSpacingLabel.IsEnabled = false;
				}
			}
			Spin charSpacingWidget = this.Find("IDC_SPIN_CharSpacing", true) as Spin;
			if (charSpacingWidget != null)
			{
				this.charSpacingSpin = charSpacingWidget;
				if (this.orientationDontcare)
				{
					this.charSpacingSpin.IsEnabled = false;
				}
				// minGridCharSpacing is still 0 on the first pass, because SetMinSpacing runs
				// further down. This minimum is replaced later by SetCharSpacingRange.
				this.charSpacingSpin.Min = (double)this.minGridCharSpacing;
				this.charSpacingSpin.Max = 31680.0;
				// Char spacing is item 15 and line spacing is item 16. The 31680 upper bound
				// equals the maxGridSpacing constant.
				Binder.BindNumberEdit(this.charSpacingSpin, base.Set, 15, 7);
			}
			Talretec.Controls.Widgets.Check charSpacingDefaultWidget = this.Find("IDC_CHECK_CharSpacingDefault", true) as Talretec.Controls.Widgets.Check;
			if (charSpacingDefaultWidget != null)
			{
				this.charSpacingDefaultCheck = charSpacingDefaultWidget;
				// Grid type 1 is the only type that leaves the current check state alone. Types 0,
				// 2 and 3 clear the default-spacing check, and SetCharAndLineStatus repeats those
				// rules whenever the grid type changes.
				int gridType = base.Set.GetInt(14);
				if (gridType == 0)
				{
					this.charSpacingDefaultCheck.IsChecked = new bool?(false);
				}
				else if (gridType == 1)
				{
					this.charSpacingDefaultCheck.IsEnabled = true;
				}
				else if (gridType == 2)
				{
					this.charSpacingDefaultCheck.IsChecked = new bool?(false);
				}
				else if (gridType == 3)
				{
					this.charSpacingDefaultCheck.IsChecked = new bool?(false);
				}
			}
			Talretec.Controls.Widgets.Label linePerPageLabelWidget = this.Find("IDC_LABEL_LinePerPage", true) as Talretec.Controls.Widgets.Label;
			if (linePerPageLabelWidget != null)
			{
				this.linePerPageLabel = linePerPageLabelWidget;
				if (this.orientationDontcare)
				{
					this.linePerPageLabel.IsEnabled = false;
				}
			}
			Spin linePerPageWidget = this.Find("IDC_SPIN_LinePerPage", true) as Spin;
			if (linePerPageWidget != null)
			{
				this.linePerPageSpin = linePerPageWidget;
				if (this.orientationDontcare)
				{
					this.linePerPageSpin.IsEnabled = false;
				}
				// Like char per line, lines per page is derived, not bound. GetLineNum divides the
				// text height by the stored line spacing in item 16.
				this.linePerPageSpin.Cur = (double)this.GetLineNum();
			}
			Talretec.Controls.Widgets.Label linePerPageRangeWidget = this.Find("IDC_LABEL_LinePerPageRange", true) as Talretec.Controls.Widgets.Label;
			if (linePerPageRangeWidget != null)
			{
				this.linePerPageRangeLabel = linePerPageRangeWidget;
				if (this.orientationDontcare)
				{
					this.linePerPageRangeLabel.IsEnabled = false;
				}
			}
			Talretec.Controls.Widgets.Label lineSpacingLabelWidget = this.Find("IDC_LABEL_LineSpacing", true) as Talretec.Controls.Widgets.Label;
			if (lineSpacingLabelWidget != null)
			{
				this.lineSpacingLabel = lineSpacingLabelWidget;
				if (this.orientationDontcare)
				{
					this.lineSpacingLabel.IsEnabled = false;
				}
			}
			Spin lineSpacingWidget = this.Find("IDC_SPIN_LineSpacing", true) as Spin;
			if (lineSpacingWidget != null)
			{
				this.lineSpacingSpin = lineSpacingWidget;
				if (this.orientationDontcare)
				{
					this.lineSpacingSpin.IsEnabled = false;
				}
				this.lineSpacingSpin.Min = (double)this.minGridLineSpacing;
				this.lineSpacingSpin.Max = 31680.0;
				Binder.BindNumberEdit(this.lineSpacingSpin, base.Set, 16, 7);
			}
			// The order matters. SetMinSpacing must run before the range helpers because
			// SetLineNumRange divides integers by minGridLineSpacing, which is 0 before the first
			// call and would throw. SetCharSpacingRange and SetLineSpacingRange also read the Max
			// values that SetCharNumRange and SetLineNumRange have just set.
			this.SetMinSpacing(this.defaultFontSize);
			this.SetCharNumRange();
			this.SetCharSpacingRange();
			this.SetLineNumRange();
			this.SetLineSpacingRange();
			this.SetCharAndLineStatus();
			Combo marginApplyToWidget = this.Find("IDC_COMBO_MarginApplyTo", true) as Combo;
			Combo pagerApplyToWidget = this.Find("IDC_COMBO_PagerApplyTo", true) as Combo;
			Combo layoutApplyToWidget = this.Find("IDC_COMBO_LayoutApplyTo", true) as Combo;
			Combo charAndLineApplyToWidget = this.Find("IDC_COMBO_CharAndLineApplyTo", true) as Combo;
			Talretec.Controls.Widgets.Label marginApplyToLabelWidget = this.Find("IDC_LABEL_MarginApplyTo", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label pagerApplyToLabelWidget = this.Find("IDC_LABEL_PagerApplyTo", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label layoutApplyToLabelWidget = this.Find("IDC_LABEL_LayoutApplyTo", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label charAndLineApplyToLabelWidget = this.Find("IDC_LABEL_CharAndLineApplyTo", true) as Talretec.Controls.Widgets.Label;
			// The apply-to combos and labels are stored only when all eight exist. Only then is
			// InitApplyToList run and SetCtrlStatus applied for the current multiple-pages
			// selection.
			if (marginApplyToWidget != null && pagerApplyToWidget != null && layoutApplyToWidget != null && charAndLineApplyToWidget != null && marginApplyToLabelWidget != null && pagerApplyToLabelWidget != null && layoutApplyToLabelWidget != null && charAndLineApplyToLabelWidget != null)
			{
				this.marginApplyToCombo = marginApplyToWidget;
				this.pagerApplyToCombo = pagerApplyToWidget;
				this.layoutApplyToCombo = layoutApplyToWidget;
				this.charAndLineApplyToCombo = charAndLineApplyToWidget;
				this.marginApplyToLabel = marginApplyToLabelWidget;
				this.pagerApplyToLabel = pagerApplyToLabelWidget;
				this.layoutApplyToLabel = layoutApplyToLabelWidget;
				this.charAndLineApplyToLabel = charAndLineApplyToLabelWidget;
				this.InitApplyToList();
				this.SetCtrlStatus(this.multiplePagesCombo.SelectedIndex);
			}
			// The gutter location is applied last because the SetCtrlStatus call above may already
			// have forced a selection for mirrored or fold layouts, and the stored flags then take
			// precedence.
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
				// With neither item 18 nor item 17 set, the gutter is on the left, index 0.
				this.pageMarginGutterLocationCombo.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Records the selected tab in the static field so getActivePage can report it. A sender
		/// that is not a Tab, including null, is ignored.
		/// </summary>
		private void activePageTab_Commanding(object sender, EventArgs e)
		{
			if (sender is Tab)
			{
				SetupPaperDlg.mActivePage = (sender as Tab).SelectedIndex;
			}
		}

		/// <summary>
		/// Attaches every change handler after InitComponent has stored the widget fields. The last
		/// steps repeat the paper type match and the grid range setup, then hook the custom-paper
		/// checks and the reset button.
		/// </summary>
		private void InitComponentEvent()
		{
			// Each margin spin is hooked on both Commanding and GotFocused. The margin preview
			// highlights a margin as soon as its spin gains focus, not only when its value
			// changes.
			if (this.topMarginSpin != null)
			{
				this.topMarginSpin.Commanding += this.TopSpin_Commanding;
				this.topMarginSpin.GotFocused += this.TopSpin_Commanding;
			}
			// The bottom and left spins are looked up again by id, not through their fields, and
			// they resolve to the same controls InitComponent stored.
			Spin bottomMarginWidget = this.Find("IDC_SPIN_BottomMargin", true) as Spin;
			if (bottomMarginWidget != null)
			{
				bottomMarginWidget.Commanding += this.BottomSpin_Commanding;
				bottomMarginWidget.GotFocused += this.BottomSpin_Commanding;
			}
			Spin leftMarginWidget = this.Find("IDC_SPIN_LeftMargin", true) as Spin;
			if (leftMarginWidget != null)
			{
				leftMarginWidget.Commanding += this.LeftSpin_Commanding;
				leftMarginWidget.GotFocused += this.LeftSpin_Commanding;
			}
			if (this.rightMarginSpin != null)
			{
				this.rightMarginSpin.Commanding += this.RightSpin_Commanding;
				this.rightMarginSpin.GotFocused += this.RightSpin_Commanding;
			}
			Spin gutterWidget = this.Find("IDC_SPIN_PageMarginGutter", true) as Spin;
			if (gutterWidget != null)
			{
				gutterWidget.Commanding += this.PageMarginGutterSpin_Commanding;
				gutterWidget.GotFocused += this.PageMarginGutterSpin_Commanding;
			}
			Talretec.Controls.Widgets.Label topLabelWidget = this.Find("IDC_LABEL_Top", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label bottomLabelWidget = this.Find("IDC_LABEL_Bottom", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label leftLabelWidget = this.Find("IDC_LABEL_Left", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label rightLabelWidget = this.Find("IDC_LABEL_Right", true) as Talretec.Controls.Widgets.Label;
			Talretec.Controls.Widgets.Label gutterLocationLabelWidget = this.Find("IDC_LABEL_PageMarginGutterLocation", true) as Talretec.Controls.Widgets.Label;
			if (this.pageMarginGutterLocationCombo != null)
			{
				this.pageMarginGutterLocationCombo.Commanding += this.PageMarginGutterLocationCombo_Commanding;
			}
			// The orientation handlers are attached only when both buttons exist, because each
			// handler reads and writes both buttons' IsChecked.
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
			// The tray list handlers are attached only inside the default printer branch. With no
			// default printer the lists stay unfilled and unhooked.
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
			Talretec.Controls.Widgets.Check differentOddAndEvenWidget = this.Find("IDC_CHECK_DifferentOddAndEven", true) as Talretec.Controls.Widgets.Check;
			if (differentOddAndEvenWidget != null)
			{
				differentOddAndEvenWidget.Commanding += this.DifferentOddAndEvenCheck_Commanding;
			}
			// The borders button is not stored. Its handler cancels this dialog before opening the
			// borders dialog.
			Button outlineShadowWidget = this.Find("IDC_BUTTON_OutlineShadow", true) as Button;
			if (outlineShadowWidget != null)
			{
				outlineShadowWidget.Commanding += this.OutlineShadowButton_Commanding;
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
			// One handler on the first radio of the grid type group handles every grid type
			// change. The binder has already stored the chosen type in item 14.
			Talretec.Controls.Widgets.Radio gridTypeWidget = this.Find("IDC_RADIO_GridTypeNone", true) as Talretec.Controls.Widgets.Radio;
			if (gridTypeWidget != null)
			{
				gridTypeWidget.Commanding += this.GridTypeRadio_Commanding;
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
			Button gridLineWidget = this.Find("IDC_BUTTON_GridLine", true) as Button;
			if (gridLineWidget != null)
			{
				gridLineWidget.Commanding += this.gridLineButton_Commanding;
			}
			Button fontStyleWidget = this.Find("IDC_BUTTON_FontStyle", true) as Button;
			if (fontStyleWidget != null)
			{
				fontStyleWidget.Commanding += this.fontStyleButton_Commanding;
			}
			// The minimum spacings and all four ranges are recomputed after the handlers are
			// attached, followed by the enable state for the current grid type.
			this.SetMinSpacing(this.defaultFontSize);
			this.SetCharNumRange();
			this.SetCharSpacingRange();
			this.SetLineNumRange();
			this.SetLineSpacingRange();
			this.SetCharAndLineStatus();
			// Hooks the four custom-paper checks, one per tab, to one shared handler that keeps
			// them in step.
			this.SetCustomPaperControl();
			Button resetWidget = this.Find("IDC_BUTTON_Reset", true) as Button;
			if (resetWidget != null)
			{
				resetWidget.Commanding += this.resetButtom_Commanding;
			}
		}

		/// <summary>
		/// A missing check is skipped. SetCustomPaperCheck_Commanding mirrors states only when all
		/// four checks are present.
		/// </summary>
		private void SetCustomPaperControl()
		{
			Talretec.Controls.Widgets.Check marginCheck = this.Find("IDC_BUTTON_SetCustomPaper_Margin", true) as Talretec.Controls.Widgets.Check;
			if (marginCheck != null)
			{
				marginCheck.Commanding += this.SetCustomPaperCheck_Commanding;
			}
			Talretec.Controls.Widgets.Check paperCheck = this.Find("IDC_BUTTON_SetCustomPaper_Paper", true) as Talretec.Controls.Widgets.Check;
			if (paperCheck != null)
			{
				paperCheck.Commanding += this.SetCustomPaperCheck_Commanding;
			}
			Talretec.Controls.Widgets.Check layoutCheck = this.Find("IDC_BUTTON_SetCustomPaper_Layout", true) as Talretec.Controls.Widgets.Check;
			if (layoutCheck != null)
			{
				layoutCheck.Commanding += this.SetCustomPaperCheck_Commanding;
			}
			Talretec.Controls.Widgets.Check charAndLineCheck = this.Find("IDC_BUTTON_SetCustomPaper_CharAndLine", true) as Talretec.Controls.Widgets.Check;
			if (charAndLineCheck != null)
			{
				charAndLineCheck.Commanding += this.SetCustomPaperCheck_Commanding;
			}
		}

		/// <summary>
		/// Called after the size spins are bound and whenever width or height changes.
		/// Precondition: widthSpin, heightSpin and pageTypeCombo are non-null.
		/// </summary>
		private void SetPaperType()
		{
			if (this.widthSpin.IsDontCare || this.heightSpin.IsDontCare)
			{
				// A spin in the don't-care state cannot be matched, so no paper type is selected.
				this.pageTypeCombo.SelectedIndex = -1;
				return;
			}
			// The spins hold twips, and PageSizeData holds millimetres, so both dimensions are
			// converted before matching.
			float widthMm = HwordUnitConverter.ConvertTwipToMilli((float)this.widthSpin.Cur);
			float heightMm = HwordUnitConverter.ConvertTwipToMilli((float)this.heightSpin.Cur);
			// Default is the last combo entry, which PageTypeCombo_Commanding treats as custom
			// size.
			int paperTypeIndex = this.pageTypeCombo.Count - 1;
			// Row i of PageSizeData is used directly as combo index i, so the table rows and the
			// combo entries must stay in the same order.
			for (int i = 0; i < this.PageSizeData.GetLength(0); i++)
			{
				// Item 19 equal to 0 means landscape. For example, a width of 297 mm and a height
				// of 210 mm match a row with 210 in column 0 and 297 in column 1.
				if (base.Set.GetInt(19) == 0)
				{
					// Sizes are compared in millimetres with a 1 mm tolerance. In landscape the
					// stored width is compared against the table's second column and the height
					// against the first.
					if (Math.Abs(this.PageSizeData[i, 0] - heightMm) < 1f && Math.Abs(this.PageSizeData[i, 1] - widthMm) < 1f)
					{
						paperTypeIndex = i;
						break;
					}
				}
				else if (Math.Abs(this.PageSizeData[i, 0] - widthMm) < 1f && Math.Abs(this.PageSizeData[i, 1] - heightMm) < 1f)
				{
					paperTypeIndex = i;
					break;
				}
			}
			this.pageTypeCombo.SelectedIndex = paperTypeIndex;
		}

		private void SetMinSpacing(int fontSize)
		{
			int gridType = base.Set.GetInt(14);
			if (gridType == 3 || this.charSpacingDefaultCheck.IsChecked == true)
			{
				// With a base font of 10 this gives a minimum char spacing of 200 (default-spacing
				// grid or type 3) or 180, and a minimum line spacing of 10*272/10 = 272.
				this.minGridCharSpacing = fontSize * 20;
			}
			else
			{
				this.minGridCharSpacing = fontSize * 18;
			}
			// Integer arithmetic truncates. A base font of 11 gives 11*272 = 2992, and 2992/10 =
			// 299.
			this.minGridLineSpacing = fontSize * SetupPaperDlg.defaultLineMinSpacing / 10;
		}

		/// <summary>
		/// Precondition: all six size and margin spin fields are non-null. Both branches swap width
		/// and height, so calling this twice in the same orientation restores the sizes but not the
		/// margins.
		/// </summary>
		private void ChangeOrientation()
		{
			// The old values are all captured before any spin is written, so each assignment below
			// reads the pre-rotation value.
			double oldWidth = this.widthSpin.Cur;
			double oldHeight = this.heightSpin.Cur;
			double oldTop = this.topMarginSpin.Cur;
			double oldBottom = this.bottomMarginSpin.Cur;
			double oldLeft = this.leftMarginSpin.Cur;
			double oldRight = this.rightMarginSpin.Cur;
			bool? isChecked = this.portraitButton.IsChecked;
			bool checkedValue = true;
			// Rotating the page by a quarter turn also rotates the margins. When portrait is
			// checked, top takes right, right takes bottom, bottom takes left and left takes top.
			// The else branch rotates the other way. Values are written back to the set as ints,
			// truncating any fraction.
			if (isChecked.GetValueOrDefault() == checkedValue & isChecked != null)
			{
				this.widthSpin.Cur = oldHeight;
				this.heightSpin.Cur = oldWidth;
				this.bottomMarginSpin.Cur = oldLeft;
				this.topMarginSpin.Cur = oldRight;
				this.leftMarginSpin.Cur = oldTop;
				this.rightMarginSpin.Cur = oldBottom;
				// Width goes to item 4 and height to item 5, and margins go to items 0 to 3, all
				// with type code 4. The set therefore stays in step with the spins without waiting
				// for the binders.
				base.Set.SetInt(4, 4, (int)oldHeight);
				base.Set.SetInt(5, 4, (int)oldWidth);
				base.Set.SetInt(1, 4, (int)oldLeft);
				base.Set.SetInt(0, 4, (int)oldRight);
				base.Set.SetInt(2, 4, (int)oldTop);
				base.Set.SetInt(3, 4, (int)oldBottom);
				base.Set.SetInt(19, 5, 1);
			}
			else
			{
				this.widthSpin.Cur = oldHeight;
				this.heightSpin.Cur = oldWidth;
				this.bottomMarginSpin.Cur = oldRight;
				this.topMarginSpin.Cur = oldLeft;
				this.leftMarginSpin.Cur = oldBottom;
				this.rightMarginSpin.Cur = oldTop;
				base.Set.SetInt(4, 4, (int)oldHeight);
				base.Set.SetInt(5, 4, (int)oldWidth);
				base.Set.SetInt(1, 4, (int)oldRight);
				base.Set.SetInt(0, 4, (int)oldLeft);
				base.Set.SetInt(2, 4, (int)oldBottom);
				base.Set.SetInt(3, 4, (int)oldTop);
				base.Set.SetInt(19, 5, 0);
			}
			// Two-on-one labels depend on orientation, so they are refreshed after the swap.
			if (this.multiplePagesCombo.SelectedIndex == 2)
			{
				this.SetCtrlStatus(2);
			}
			// Once set, this flag stops TextDirectionRadio_Commanding from rotating the page a
			// second time in the same dialog session.
			this.orientationChanged = true;
		}

		/// <summary>
		/// pageSel is a multiple-pages combo index: 0 normal, 1 mirrored, 2 two-on-one, 3 and 4
		/// fold. Every control is reset to its enabled, normal state first, so switching layouts
		/// never leaves restrictions from the previous one.
		/// </summary>
		private void SetCtrlStatus(int pageSel)
		{
			string topText = base.Engine.StringManager.GetString("IDS_Top3", false);
			string bottomText = base.Engine.StringManager.GetString("IDS_Bottom3", false);
			string leftText = base.Engine.StringManager.GetString("IDS_Left", false);
			string rightText = base.Engine.StringManager.GetString("IDS_Right", false);
			string insideText = base.Engine.StringManager.GetString("IDS_SHAPE_ALIGN_INSIDE", false);
			string outsideText = base.Engine.StringManager.GetString("IDS_SHAPE_ALIGN_OUTSIDE", false);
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
			// Except for normal, each layout disables the gutter location combo and forces a
			// selection. Mirrored margins force 0, portrait two-on-one forces 1 (top), and
			// landscape two-on-one and fold force the appended index 3.
			switch (pageSel)
			{
			case 0:
				this.topLabel.Caption = topText;
				this.bottomLabel.Caption = bottomText;
				this.leftLabel.Caption = leftText;
				this.rightLabel.Caption = rightText;
				this.pageMarginGutterLocationCombo.SelectedIndex = 0;
				return;
			// Mirrored margins rename left and right to inside and outside. The gutter is fixed at
			// index 0, so the handlers store left gutter, with items 17 and 18 both 0.
			case 1:
				this.topLabel.Caption = topText;
				this.bottomLabel.Caption = bottomText;
				this.leftLabel.Caption = insideText;
				this.rightLabel.Caption = outsideText;
				this.pageMarginGutterLocationLabel.IsEnabled = false;
				this.pageMarginGutterLocationCombo.IsEnabled = false;
				this.pageMarginGutterLocationCombo.SelectedIndex = 0;
				return;
			// Two-on-one depends on orientation. Portrait splits the sheet top to bottom, so top
			// and bottom become outside and inside. Landscape renames left and right instead.
			case 2:
			{
				bool? isChecked = this.portraitButton.IsChecked;
				bool checkedValue = true;
				if (isChecked.GetValueOrDefault() == checkedValue & isChecked != null)
				{
					this.topLabel.Caption = outsideText;
					this.bottomLabel.Caption = insideText;
					this.leftLabel.Caption = leftText;
					this.rightLabel.Caption = rightText;
					this.pageMarginGutterLocationLabel.IsEnabled = false;
					this.pageMarginGutterLocationCombo.IsEnabled = false;
					this.pageMarginGutterLocationCombo.SelectedIndex = 1;
					return;
				}
				this.topLabel.Caption = topText;
				this.bottomLabel.Caption = bottomText;
				this.leftLabel.Caption = outsideText;
				this.rightLabel.Caption = insideText;
				this.pageMarginGutterLocationLabel.IsEnabled = false;
				this.pageMarginGutterLocationCombo.IsEnabled = false;
				this.pageMarginGutterLocationCombo.Add(new Data(insideText));
				this.pageMarginGutterLocationCombo.SelectedIndex = 3;
				return;
			}
			// Both fold layouts share the mirrored captions and the appended inside entry. In
			// addition they lock orientation by disabling the unchecked button, and they disable
			// every apply-to control.
			case 3:
			case 4:
				this.topLabel.Caption = topText;
				this.bottomLabel.Caption = bottomText;
				this.leftLabel.Caption = insideText;
				this.rightLabel.Caption = outsideText;
				this.pageMarginGutterLocationLabel.IsEnabled = false;
				this.pageMarginGutterLocationCombo.IsEnabled = false;
				this.pageMarginGutterLocationCombo.Add(new Data(insideText));
				this.pageMarginGutterLocationCombo.SelectedIndex = 3;
				{
					// MultiplePagesCombo_Commanding forces landscape before calling here. In
					// practice this disables the portrait button, so the user cannot leave
					// landscape while a fold layout is chosen.
					bool? isChecked = this.portraitButton.IsChecked;
					bool checkedValue = true;
					if (isChecked.GetValueOrDefault() == checkedValue & isChecked != null)
					{
						this.landscapeButton.IsEnabled = false;
					}
					else
					{
						this.portraitButton.IsEnabled = false;
					}
				}
				// The page-per-book row is made visible again after being hidden at the top of
				// this method.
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

		/// <summary>
		/// Reads item 14, which the grid type binder keeps current. Precondition: every grid label,
		/// spin and the default-spacing check are non-null.
		/// </summary>
		private void SetCharAndLineStatus()
		{
			int gridType = base.Set.GetInt(14);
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
			if (gridType == 0)
			{
				this.charSpacingDefaultCheck.IsChecked = new bool?(false);
			}
			else if (gridType == 1)
			{
				this.numberOfParagraphColumnsLabel.IsEnabled = true;
				this.numberOfParagraphColumnsSpin.IsEnabled = true;
				this.charPerLineLabel.IsEnabled = true;
				this.charPerLineSpin.IsEnabled = true;
				this.charPerLineRangeLabel.IsEnabled = true;
				this.charSpacingLabel.IsEnabled = true;
				this.charSpacingSpin.IsEnabled = true;
				// Default char spacing is offered only for a single column. For example, grid type
				// 1 with item 13 equal to 2 leaves the check disabled.
				this.charSpacingDefaultCheck.IsEnabled = this.GetColumnNum() == 1;
				this.linePerPageLabel.IsEnabled = true;
				this.linePerPageSpin.IsEnabled = true;
				this.linePerPageRangeLabel.IsEnabled = true;
				this.lineSpacingLabel.IsEnabled = true;
				this.lineSpacingSpin.IsEnabled = true;
			}
			else if (gridType == 2)
			{
				this.linePerPageLabel.IsEnabled = true;
				this.linePerPageSpin.IsEnabled = true;
				this.linePerPageRangeLabel.IsEnabled = true;
				this.lineSpacingLabel.IsEnabled = true;
				this.lineSpacingSpin.IsEnabled = true;
				this.charSpacingDefaultCheck.IsChecked = new bool?(false);
			}
			else if (gridType == 3)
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
			bool checkedValue = true;
			// Default char spacing overrides the group above, locking the column count and char
			// spacing.
			if (isChecked.GetValueOrDefault() == checkedValue & isChecked != null)
			{
				this.numberOfParagraphColumnsLabel.IsEnabled = false;
				this.numberOfParagraphColumnsSpin.IsEnabled = false;
				this.charSpacingLabel.IsEnabled = false;
				this.charSpacingSpin.IsEnabled = false;
			}
		}

		/// <summary>
		/// Item 32 is an array of ApplyTo ordinals that supplies the apply-to choices. Each value
		/// becomes one text in all four combos, and any value outside 0 to 4 maps to an empty
		/// string.
		/// </summary>
		private void InitApplyToList()
		{
			TalretecParameterArray itemArray = base.Set.GetItemArray(32);
			for (int i = 0; i < itemArray.GetCount(); i++)
			{
				int applyTo = itemArray.GetInt(i);
				string applyToText = string.Empty;
				switch (applyTo)
				{
				// Cases 0 to 4 follow the ApplyTo enum order, from CURRENT_SECTION to ALL_SECTION.
				case 0:
					applyToText = base.Engine.StringManager.GetString("IDS_ApplyThisSection", false);
					break;
				case 1:
					applyToText = base.Engine.StringManager.GetString("IDS_ApplyThisPointForward", false);
					break;
				case 2:
					applyToText = base.Engine.StringManager.GetString("IDS_ApplySelectedText", false);
					break;
				case 3:
					applyToText = base.Engine.StringManager.GetString("IDS_ApplySelectedSections", false);
					break;
				case 4:
					applyToText = base.Engine.StringManager.GetString("IDS_FINDRANGE_NONE", false);
					break;
				}
				// Texts already present are skipped, so combo indexes match array 32 positions
				// only while that array holds no repeated values. ApplyToCombo_Commanding maps the
				// index back through the same array.
				if (this.marginApplyToCombo.GetItemIndex(applyToText) < 0)
				{
					this.marginApplyToCombo.Add(new Data(applyToText));
				}
				if (this.pagerApplyToCombo.GetItemIndex(applyToText) < 0)
				{
					this.pagerApplyToCombo.Add(new Data(applyToText));
				}
				if (this.layoutApplyToCombo.GetItemIndex(applyToText) < 0)
				{
					this.layoutApplyToCombo.Add(new Data(applyToText));
				}
				if (this.charAndLineApplyToCombo.GetItemIndex(applyToText) < 0)
				{
					this.charAndLineApplyToCombo.Add(new Data(applyToText));
				}
			}
			// The four combos share one handler, which keeps them on the same index and writes
			// item 20.
			this.marginApplyToCombo.Commanding += this.ApplyToCombo_Commanding;
			this.pagerApplyToCombo.Commanding += this.ApplyToCombo_Commanding;
			this.layoutApplyToCombo.Commanding += this.ApplyToCombo_Commanding;
			this.charAndLineApplyToCombo.Commanding += this.ApplyToCombo_Commanding;
			// The array from GetItemArray is disposed once it has been read.
			// ApplyToCombo_Commanding follows the same fetch, read and dispose pattern.
			itemArray.Dispose();
			itemArray = null;
		}

		/// <summary>
		/// Returns item 13 unchanged. A count above 4 still drives every char-per-line derivation,
		/// even though the spin shows don't care.
		/// </summary>
		private int GetColumnNum()
		{
			return base.Set.GetInt(13);
		}

		/// <summary>
		/// Returns false and leaves width unchanged when item 4 is absent, and callers then skip
		/// their calculation. Division is integer: landscape two-on-one with width 16838 yields
		/// 8419.
		/// </summary>
		private bool GetWidth(ref int width)
		{
			if (base.Set.ItemExist(4))
			{
				width = base.Set.GetInt(4);
				if (base.Set.GetInt(19) == 0 && base.Set.GetInt(22) == 1)
				{
					width /= 2;
				}
				// Fold and reversed fold halve the width in either orientation, because each page
				// is half of the landscape sheet.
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

		/// <summary>
		/// Returns false and leaves height unchanged when item 5 is absent. Callers then keep their
		/// own default of 0 lines.
		/// </summary>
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
			int charNum = 0;
			int width = 0;
			int height = 0;
			if (this.GetWidth(ref width) && this.GetHeight(ref height))
			{
				int textFlow = 0;
				int leftMargin = 0;
				int rightMargin = 0;
				int topMargin = 0;
				int bottomMargin = 0;
				int charSpacing = 0;
				if (base.Set.ItemExist(30))
				{
					textFlow = base.Set.GetUInt(30);
				}
				if (base.Set.ItemExist(2))
				{
					leftMargin = base.Set.GetInt(2);
				}
				if (base.Set.ItemExist(3))
				{
					rightMargin = base.Set.GetInt(3);
				}
				if (base.Set.ItemExist(0))
				{
					topMargin = base.Set.GetInt(0);
				}
				if (base.Set.ItemExist(1))
				{
					bottomMargin = base.Set.GetInt(1);
				}
				if (base.Set.ItemExist(15))
				{
					charSpacing = base.Set.GetInt(15);
				}
				// Absent margin or spacing items count as 0 above, so a missing margin widens the
				// measured line, while a missing spacing returns 0 below.
				int columnNum = this.GetColumnNum();
				// Item 31 survives as the line length only when the column count is negative. Any
				// count of 0 or more recomputes the length from the page.
				int lineLength = base.Set.GetInt(31);
				if (columnNum > -1)
				{
					if (textFlow == 1U || textFlow == 4U || textFlow == 5U)
					{
						// Text-flow values 1, 4 and 5 lay characters along the page height, so the
						// line is measured top to bottom. Any other value measures left to right.
						lineLength = height - topMargin - bottomMargin - (columnNum - 1) * this.defaultColumnSpace;
					}
					else
					{
						lineLength = width - leftMargin - rightMargin - (columnNum - 1) * this.defaultColumnSpace;
					}
				}
				// Zero columns or zero spacing returns 0 chars rather than dividing. The same 0 is
				// what SetCharNumRange later treats as an unset spin.
				if (columnNum == 0 || charSpacing == 0)
				{
					return 0;
				}
				// Integer division throughout. For example, width 11906, left 1800, right 1800, 2
				// columns and space 425 give 11906-3600-425 = 7881, then 7881/2 = 3940, and with
				// spacing 210 that is 18 characters. The result is clamped to at least 1.
				charNum = lineLength / columnNum / charSpacing;
				if (charNum < 1)
				{
					charNum = 1;
				}
			}
			return charNum;
		}

		/// <summary>
		/// Returns 0 when height is absent or line spacing is 0, and at least 1 otherwise. Item 16
		/// is the spacing, and the top and bottom margins default to 0 when absent.
		/// </summary>
		private int GetLineNum()
		{
			int lineNum = 0;
			int height = 0;
			if (this.GetHeight(ref height))
			{
				int topMargin = 0;
				int bottomMargin = 0;
				int lineSpacing = 0;
				if (base.Set.ItemExist(0))
				{
					topMargin = base.Set.GetInt(0);
				}
				if (base.Set.ItemExist(1))
				{
					bottomMargin = base.Set.GetInt(1);
				}
				if (base.Set.ItemExist(16))
				{
					lineSpacing = base.Set.GetInt(16);
				}
				if (lineSpacing == 0)
				{
					return 0;
				}
				// Integer division truncates. For example, height 16838, margins 1440 and 1440,
				// and spacing 312 give 13958/312 = 44 lines.
				lineNum = (height - topMargin - bottomMargin) / lineSpacing;
				if (lineNum < 1)
				{
					lineNum = 1;
				}
			}
			return lineNum;
		}

		/// <summary>
		/// Sets the char-per-line range label and spin bounds from the minimum char spacing, and
		/// clamps the current count when it exceeds the new maximum. Nothing is set when width is
		/// absent, or when the column count or minimum spacing is 0.
		/// </summary>
		private void SetCharNumRange()
		{
			int minChars = 1;
			int maxChars = 0;
			int width = 0;
			int leftMargin = 0;
			int rightMargin = 0;
			int columnNum = this.GetColumnNum();
			int gridType = base.Set.GetInt(14);
			// Default char spacing is only offered for grid type 1 with a single column.
			if (gridType == 1 && columnNum == 1)
			{
				this.charSpacingDefaultCheck.IsEnabled = true;
			}
			else
			{
				this.charSpacingDefaultCheck.IsEnabled = false;
			}
			// The enable rule above runs even when width is absent, so the default-spacing check
			// is updated before any early skip.
			if (this.GetWidth(ref width))
			{
				if (base.Set.ItemExist(2))
				{
					leftMargin = base.Set.GetInt(2);
				}
				if (base.Set.ItemExist(3))
				{
					rightMargin = base.Set.GetInt(3);
				}
				bool? isChecked = this.charSpacingDefaultCheck.IsChecked;
				bool checkedValue = true;
				if (isChecked.GetValueOrDefault() == checkedValue & isChecked != null)
				{
					// With default spacing checked, the minimum char spacing is used in place of
					// the stored right margin when measuring the line.
					rightMargin = this.minGridCharSpacing;
				}
				int lineLength = base.Set.GetInt(31);
				if (columnNum > -1)
				{
					lineLength = width - leftMargin - rightMargin - (columnNum - 1) * this.defaultColumnSpace;
				}
				if (columnNum != 0 && this.minGridCharSpacing != 0)
				{
					// For example, width 11906, left and right 1800, one column and minimum
					// spacing 180 give 8306/180 = 46, so the label reads (1~46). With default
					// spacing checked, the right margin becomes 200 and the spacing 200, which
					// gives 9906/200 = 49 and (4~49).
					maxChars = lineLength / columnNum / this.minGridCharSpacing;
					isChecked = this.charSpacingDefaultCheck.IsChecked;
					checkedValue = true;
					if (isChecked.GetValueOrDefault() == checkedValue & isChecked != null)
					{
						// Default spacing raises the lower bound from 1 to 4 characters. The same
						// rule applies to lines per page.
						minChars = 4;
					}
					this.charPerLineRangeLabel.Caption = string.Concat(new object[]
					{
						"(",
						minChars,
						"~",
						maxChars,
						")"
					});
					double cur = this.charPerLineSpin.Cur;
					// A zero current value means no count could be derived, so the spin bounds are
					// left alone.
					if (cur != 0.0)
					{
						this.charPerLineSpin.Min = (double)minChars;
						this.charPerLineSpin.Max = (double)maxChars;
						if ((int)cur > maxChars)
						{
							// Clamping the count also recomputes spacing as line length per column
							// over the new count.
							this.charPerLineSpin.Cur = (double)maxChars;
							// The first division is integer and the last is floating point, so for
							// example 8306/1/46 puts 180.56 into the spacing spin.
							this.charSpacingSpin.Cur = lineLength / columnNum / this.charPerLineSpin.Cur;
						}
					}
				}
			}
		}

		/// <summary>
		/// Must run after SetCharNumRange, because it divides by charPerLineSpin.Max. It returns
		/// early when width is absent or the column count is 0.
		/// </summary>
		private void SetCharSpacingRange()
		{
			int width = 0;
			if (!this.GetWidth(ref width))
			{
				return;
			}
			int leftMargin = 0;
			int rightMargin = 0;
			int columnNum = this.GetColumnNum();
			int lineLength = base.Set.GetInt(31);
			double min = this.charPerLineSpin.Min;
			double max = this.charPerLineSpin.Max;
			if (base.Set.ItemExist(2))
			{
				leftMargin = base.Set.GetInt(2);
			}
			if (base.Set.ItemExist(3))
			{
				rightMargin = base.Set.GetInt(3);
			}
			if (columnNum == 0)
			{
				return;
			}
			if (columnNum > 0)
			{
				lineLength = width - leftMargin - rightMargin - (columnNum - 1) * this.defaultColumnSpace;
			}
			// The minimum spacing is the line length per column over the largest allowed char
			// count, so spacing and count stay consistent.
			this.charSpacingSpin.Min = lineLength / columnNum / max;
		}

		/// <summary>
		/// Unlike the char range, the bounds are applied even when the current value is 0. The
		/// integer division needs minGridLineSpacing to be nonzero, which SetMinSpacing guarantees
		/// once it has run.
		/// </summary>
		private void SetLineNumRange()
		{
			int minLines = 1;
			int maxLines = 0;
			int height = 0;
			int topMargin = 0;
			int bottomMargin = 0;
			if (this.GetHeight(ref height))
			{
				if (base.Set.ItemExist(0))
				{
					topMargin = base.Set.GetInt(0);
				}
				if (base.Set.ItemExist(1))
				{
					bottomMargin = base.Set.GetInt(1);
				}
				// Maximum lines is the text height over the minimum line spacing, integer
				// division. For example, height 16838 with margins 1440 and 1440 gives 13958/272 =
				// 51.
				maxLines = (height - topMargin - bottomMargin) / this.minGridLineSpacing;
				bool? isChecked = this.charSpacingDefaultCheck.IsChecked;
				bool checkedValue = true;
				if (isChecked.GetValueOrDefault() == checkedValue & isChecked != null)
				{
					minLines = 4;
				}
				this.linePerPageRangeLabel.Caption = string.Concat(new object[]
				{
					"(",
					minLines,
					"~",
					maxLines,
					")"
				});
				// A lower bound of 4 with default spacing and a small page can exceed the maximum,
				// because nothing here compares the two.
				this.linePerPageSpin.Min = (double)minLines;
				this.linePerPageSpin.Max = (double)maxLines;
				double cur = this.linePerPageSpin.Cur;
				if ((int)cur > maxLines)
				{
					this.linePerPageSpin.Cur = (double)maxLines;
				}
			}
		}

		/// <summary>
		/// Must run after SetLineNumRange, because it divides by linePerPageSpin.Max. The division
		/// is floating point, so for example 13958/51 gives a minimum of about 273.7.
		/// </summary>
		private void SetLineSpacingRange()
		{
			int height = 0;
			if (!this.GetHeight(ref height))
			{
				return;
			}
			int topMargin = 0;
			int bottomMargin = 0;
			double min = this.linePerPageSpin.Min;
			double max = this.linePerPageSpin.Max;
			if (base.Set.ItemExist(0))
			{
				topMargin = base.Set.GetInt(0);
			}
			if (base.Set.ItemExist(1))
			{
				bottomMargin = base.Set.GetInt(1);
			}
			this.lineSpacingSpin.Min = (double)(height - topMargin - bottomMargin) / max;
		}

		/// <summary>
		/// Used only when default char spacing is checked. The right margin then absorbs the line
		/// length, and each character costs a fixed 10*20 = 200 twips regardless of
		/// defaultFontSize. The result is not clamped, so many characters on a narrow page can give
		/// a negative margin.
		/// </summary>
		private void SetRightMargin()
		{
			double charsPerLine = 0.0;
			int width = 0;
			int leftMargin = 0;
			int rightMargin = 0;
			if (this.GetWidth(ref width))
			{
				if (base.Set.ItemExist(2))
				{
					leftMargin = base.Set.GetInt(2);
				}
				if (base.Set.ItemExist(3))
				{
					rightMargin = base.Set.GetInt(3);
				}
				charsPerLine = this.charPerLineSpin.Cur;
				// Right margin = width - left - chars * 200. For example, 40 chars, width 11906
				// and left 1800 give 11906-1800-8000 = 2106.
				rightMargin = width - leftMargin - (int)charsPerLine * 10 * 20;
				this.rightMarginSpin.Cur = (double)rightMargin;
				base.Set.SetInt(3, 4, rightMargin);
			}
		}

		/// <summary>
		/// Refreshes the four previews, one per tab, and skips any that the layout lacks. Each
		/// preview receives its own ToEngineSet result, so the conversion runs up to four times per
		/// draw.
		/// </summary>
		private void DrawSetupPaperPreview(int activeMargin = 0)
		{
			bool isDontcare = false;
			// The preview shows "don't care" when any margin, the gutter or the width is absent
			// from the set. Height (item 5) is not checked.
			if (!base.Set.ItemExist(0) || !base.Set.ItemExist(1) || !base.Set.ItemExist(2) || !base.Set.ItemExist(3) || !base.Set.ItemExist(6) || !base.Set.ItemExist(4))
			{
				isDontcare = true;
			}
			SetupPaperDlgPreview marginPreview = this.Find("IDC_Preview_Margin", true) as SetupPaperDlgPreview;
			if (marginPreview != null)
			{
				// Only the margin preview receives the highlighted margin code. The other three
				// previews are drawn with no highlight.
				marginPreview.activeMargin = activeMargin;
				marginPreview.IsDontcare = isDontcare;
				// ToEngineSet is invoked once per preview and must have a subscriber before the
				// dialog initializes, since OnInitDialog already draws.
				marginPreview.Set = this.ToEngineSet(base.Set);
				marginPreview.InvalidateVisual();
			}
			SetupPaperDlgPreview pagerPreview = this.Find("IDC_Preview_Pager", true) as SetupPaperDlgPreview;
			if (pagerPreview != null)
			{
				pagerPreview.IsDontcare = isDontcare;
				pagerPreview.Set = this.ToEngineSet(base.Set);
				pagerPreview.InvalidateVisual();
			}
			SetupPaperDlgPreview layoutPreview = this.Find("IDC_Preview_Layout", true) as SetupPaperDlgPreview;
			if (layoutPreview != null)
			{
				layoutPreview.IsDontcare = isDontcare;
				layoutPreview.Set = this.ToEngineSet(base.Set);
				layoutPreview.InvalidateVisual();
			}
			SetupPaperDlgPreview charAndLinePreview = this.Find("IDC_Preview_CharAndLine", true) as SetupPaperDlgPreview;
			if (charAndLinePreview != null)
			{
				charAndLinePreview.IsDontcare = isDontcare;
				charAndLinePreview.Set = this.ToEngineSet(base.Set);
				charAndLinePreview.InvalidateVisual();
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

		/// <summary>
		/// Runs when the user picks a gutter side. The result is stored as two flags: item 18 for a
		/// top gutter and item 17 for a right gutter. Left clears both.
		/// </summary>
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

		/// <summary>
		/// Three cases are handled: the don't-care first click, a real switch from landscape, and a
		/// click while already portrait, which changes nothing but still redraws.
		/// </summary>
		private void PortraitButton_Commanding(object sender, EventArgs e)
		{
			bool? buttonChecked = this.portraitButton.IsChecked;
			bool uncheckedValue = false;
			// Both buttons unchecked is the "don't care" state from a set without item 19. The
			// first click only fixes portrait and returns, without swapping sizes and without
			// redrawing the preview.
			if (buttonChecked.GetValueOrDefault() == uncheckedValue & buttonChecked != null)
			{
				buttonChecked = this.landscapeButton.IsChecked;
				uncheckedValue = false;
				if (buttonChecked.GetValueOrDefault() == uncheckedValue & buttonChecked != null)
				{
					this.portraitButton.IsChecked = new bool?(true);
					base.Set.SetInt(19, 5, 1);
					return;
				}
			}
			// A switch happens only when portrait was unchecked. For example, width 16838 and
			// height 11906 are wider than tall, so ChangeOrientation swaps them and rotates the
			// margins.
			buttonChecked = this.portraitButton.IsChecked;
			uncheckedValue = false;
			if (buttonChecked.GetValueOrDefault() == uncheckedValue & buttonChecked != null)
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

		/// <summary>
		/// Mirror of the portrait handler: it stores 0 in item 19, and swaps only when the page is
		/// currently taller than wide. It is also called with null arguments to force landscape for
		/// fold layouts.
		/// </summary>
		private void LandscapeButton_Commanding(object sender, EventArgs e)
		{
			bool? buttonChecked = this.portraitButton.IsChecked;
			bool uncheckedValue = false;
			if (buttonChecked.GetValueOrDefault() == uncheckedValue & buttonChecked != null)
			{
				buttonChecked = this.landscapeButton.IsChecked;
				uncheckedValue = false;
				if (buttonChecked.GetValueOrDefault() == uncheckedValue & buttonChecked != null)
				{
					this.landscapeButton.IsChecked = new bool?(true);
					base.Set.SetInt(19, 5, 0);
					return;
				}
			}
			buttonChecked = this.landscapeButton.IsChecked;
			uncheckedValue = false;
			if (buttonChecked.GetValueOrDefault() == uncheckedValue & buttonChecked != null)
			{
				this.landscapeButton.IsChecked = new bool?(true);
				this.portraitButton.IsChecked = new bool?(false);
				base.Set.SetInt(19, 5, 0);
				// For example, width 11906 and height 16838 are taller than wide, so the page and
				// margins rotate into landscape.
				if (this.widthSpin.Cur < this.heightSpin.Cur)
				{
					this.ChangeOrientation();
				}
			}
			this.DrawSetupPaperPreview(0);
		}

		/// <summary>
		/// Runs when the user picks a multiple-pages layout. All four layout flags are cleared
		/// first, so at most one of items 21 to 24 is 1 afterwards, and index 0 leaves all of them
		/// at 0.
		/// </summary>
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
			// Item 25 is written only for fold layouts, from the current page-per-book selection,
			// so switching to a fold layout stores the shown count at once.
			if (this.multiplePagesCombo.SelectedIndex == 3 || this.multiplePagesCombo.SelectedIndex == 4)
			{
				this.labelPagePerBookLinear.Visibility = AttrType.Visibility.Visible;
				int pagePerBook = this.labelPagePerBookCombo.SelectedIndex;
				// Combo index to sheet count: index 0 (Auto) maps to -4, index 1 to 0, and index k
				// to (k-1)*4, so index 2 is 4 and index 11 is 40. This matches the 4..40 step-4
				// items added in InitComponent and the reverse mapping there.
				pagePerBook = (pagePerBook - 1) * 4;
				base.Set.SetInt(25, 4, pagePerBook);
				// Fold layouts disable the apply-to combos in SetCtrlStatus, so the scope is reset
				// to the first entry first.
				this.marginApplyToCombo.SelectedIndex = 0;
			}
			else
			{
				this.labelPagePerBookLinear.Visibility = AttrType.Visibility.Hide;
			}
			// SetCtrlStatus runs after landscape has been forced, so in the fold branch it
			// disables the portrait button instead of landscape.
			this.SetCtrlStatus(selectedIndex);
			// The gutter index is read after SetCtrlStatus because that call may have forced it,
			// for example to 0 for mirrored margins or to 1 for portrait two-on-one.
			int gutterLocation = this.pageMarginGutterLocationCombo.SelectedIndex;
			// Index 3 (the appended "inside" entry) matches no case, so items 17 and 18 keep their
			// previous values for fold and mirrored two-on-one layouts.
			switch (gutterLocation)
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

		/// <summary>
		/// Uses the same index formula as MultiplePagesCombo_Commanding: index 0 stores -4, index 1
		/// stores 0, and index 3 stores 8.
		/// </summary>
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
				// Column 0 of every row is the shorter side, so these values are portrait width
				// and height. Landscape assigns them the other way round below, and item 4 always
				// receives the current width.
				float portraitWidth = HwordUnitConverter.ConvertMilliToTwip(this.PageSizeData[selectedIndex, 0]);
				float portraitHeight = HwordUnitConverter.ConvertMilliToTwip(this.PageSizeData[selectedIndex, 1]);
				if (base.Set.GetInt(19) == 1)
				{
					this.widthSpin.Cur = (double)portraitWidth;
					this.heightSpin.Cur = (double)portraitHeight;
					base.Set.SetInt(4, 4, (int)portraitWidth);
					base.Set.SetInt(5, 4, (int)portraitHeight);
				}
				else
				{
					this.widthSpin.Cur = (double)portraitHeight;
					this.heightSpin.Cur = (double)portraitWidth;
					base.Set.SetInt(4, 4, (int)portraitHeight);
					base.Set.SetInt(5, 4, (int)portraitWidth);
				}
				this.DrawSetupPaperPreview(0);
			}
		}

		/// <summary>
		/// Manual edits to width or height re-match the paper type, so the combo moves to a named
		/// size or to the custom entry. The preview is then redrawn.
		/// </summary>
		private void WidthAndHeightSpin_Commanding(object sender, EventArgs e)
		{
			this.SetPaperType();
			this.DrawSetupPaperPreview(0);
		}

		/// <summary>
		/// The tag cast to int is either -1 for the default bin or a tray RawKind, and it goes to
		/// item 26 with type code 4.
		/// </summary>
		private void FirstPageList_Commanding(object sender, EventArgs e)
		{
			Data selectedItem = this.firstPageList.SelectedItem;
			base.Set.SetInt(26, 4, (int)selectedItem.Tag);
		}

		/// <summary>
		/// Same as the first-page list, but it writes item 27, which InitComponent matches against
		/// the tray RawKind values of the other-page list.
		/// </summary>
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
			// The borders dialog is started by name through the engine's actor manager after this
			// dialog has been cancelled.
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
			// The combo index is used as a position in array 32, which lines up only while
			// InitApplyToList added one entry per array element.
			TalretecParameterArray itemArray = base.Set.GetItemArray(32);
			int applyTo = itemArray.GetInt(selectedIndex);
			base.Set.SetInt(20, 4, applyTo);
			itemArray.Dispose();
			itemArray = null;
		}

		private void TextDirectionRadio_Commanding(object sender, EventArgs e)
		{
			bool? isChecked = this.horizontalRadio.IsChecked;
			bool checkedValue = true;
			if (isChecked.GetValueOrDefault() == checkedValue & isChecked != null)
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
				checkedValue = true;
				// The orientation flips to the opposite of the current one. For example, portrait
				// checked stores 0 in item 19 and checks landscape. Only width and height and the
				// top and right margins are exchanged, while bottom and left stay.
				bool wasPortrait = isChecked.GetValueOrDefault() == checkedValue & isChecked != null;
				TalretecParameterSet set = base.Set;
				int itemId = 19;
				int itemType = 5;
				int? orientation;
				if (!wasPortrait)
				{
					orientation = new int?(1);
				}
				else
				{
					orientation = new int?(0);
				}
				set.SetInt(itemId, itemType, orientation.GetValueOrDefault());
				this.portraitButton.IsChecked = new bool?(!wasPortrait);
				this.landscapeButton.IsChecked = new bool?(wasPortrait);
				double oldWidth = this.widthSpin.Cur;
				double oldHeight = this.heightSpin.Cur;
				double oldTop = this.topMarginSpin.Cur;
				double oldRight = this.rightMarginSpin.Cur;
				this.widthSpin.Cur = oldHeight;
				this.heightSpin.Cur = oldWidth;
				this.topMarginSpin.Cur = oldRight;
				this.rightMarginSpin.Cur = oldTop;
				base.Set.SetInt(4, 4, (int)oldHeight);
				base.Set.SetInt(5, 4, (int)oldWidth);
				base.Set.SetInt(0, 4, (int)oldRight);
				base.Set.SetInt(3, 4, (int)oldTop);
				if (this.multiplePagesCombo.SelectedIndex == 2)
				{
					this.SetCtrlStatus(2);
				}
			}
			this.DrawSetupPaperPreview(0);
		}

		/// <summary>
		/// A new column count changes the line length per column, so the char-per-line range is
		/// recomputed. The current count and spacing are changed only if the count is clamped.
		/// </summary>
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
			// SetCharAndLineStatus runs first because it can clear the default-spacing check for
			// grid types 0, 2 and 3. SetMinSpacing and SetCharNumRange then read the updated
			// check.
			this.SetCharAndLineStatus();
			bool? isChecked = this.charSpacingDefaultCheck.IsChecked;
			bool checkedValue = true;
			if (isChecked.GetValueOrDefault() == checkedValue & isChecked != null)
			{
				this.SetMinSpacing(this.defaultFontSize);
				this.SetCharNumRange();
				// With default spacing on, the right margin is recomputed from the current count
				// at 200 twips per character, so the page adapts to the grid instead of the
				// spacing.
				this.SetRightMargin();
				return;
			}
			this.SetMinSpacing(this.defaultFontSize);
			this.SetCharNumRange();
		}

		/// <summary>
		/// Runs when the char-per-line count changes. Nothing happens when width is absent. With
		/// the default check unchecked, a column count of 0 or a count of 0 leaves the spacing
		/// unchanged.
		/// </summary>
		private void CharPerLineSpin_Commanding(object sender, EventArgs e)
		{
			int width = 0;
			int leftMargin = 0;
			int rightMargin = 0;
			double charSpacing = 0.0;
			if (this.GetWidth(ref width))
			{
				if (base.Set.ItemExist(2))
				{
					leftMargin = base.Set.GetInt(2);
				}
				if (base.Set.ItemExist(3))
				{
					rightMargin = base.Set.GetInt(3);
				}
				bool? isChecked = this.charSpacingDefaultCheck.IsChecked;
				bool uncheckedValue = false;
				// For example, width 11906, left and right 1800, one column and 40 characters give
				// 8306/1/40 = 207.65 in the spin and 207 in item 15.
				if (isChecked.GetValueOrDefault() == uncheckedValue & isChecked != null)
				{
					double cur = this.charPerLineSpin.Cur;
					int columnNum = this.GetColumnNum();
					int lineLength = base.Set.GetInt(31);
					if (columnNum > -1)
					{
						lineLength = width - leftMargin - rightMargin - (columnNum - 1) * this.defaultColumnSpace;
					}
					if (columnNum != 0 && cur != 0.0)
					{
						// Without default spacing, editing the count re-derives the spacing and
						// stores it truncated in item 15. With default spacing, the right margin
						// absorbs the change instead.
						charSpacing = lineLength / columnNum / cur;
						this.charSpacingSpin.Cur = charSpacing;
						base.Set.SetInt(15, 7, (int)charSpacing);
					}
				}
				else
				{
					this.SetRightMargin();
				}
			}
		}

		/// <summary>
		/// The reverse of CharPerLineSpin_Commanding: a new spacing re-derives the count. The count
		/// goes only to the unbound char-per-line spin, and item 15 is kept current by the spacing
		/// spin's binding.
		/// </summary>
		private void CharSpacingSpin_Commanding(object sender, EventArgs e)
		{
			double charsPerLine = 0.0;
			int width = 0;
			int leftMargin = 0;
			int rightMargin = 0;
			double charSpacing = 0.0;
			if (this.GetWidth(ref width))
			{
				if (base.Set.ItemExist(2))
				{
					leftMargin = base.Set.GetInt(2);
				}
				if (base.Set.ItemExist(3))
				{
					rightMargin = base.Set.GetInt(3);
				}
				charSpacing = this.charSpacingSpin.Cur;
				int columnNum = this.GetColumnNum();
				int lineLength = base.Set.GetInt(31);
				if (columnNum > -1)
				{
					lineLength = width - leftMargin - rightMargin - (columnNum - 1) * this.defaultColumnSpace;
				}
				if (columnNum == 0)
				{
					return;
				}
				// For example, 8306/1/210 gives 39.55 characters. A spacing wider than the whole
				// line gives less than 1, which is raised to 1.
				charsPerLine = lineLength / columnNum / charSpacing;
				if (charsPerLine < 1.0)
				{
					charsPerLine = 1.0;
				}
				this.charPerLineSpin.Cur = charsPerLine;
			}
		}

		/// <summary>
		/// Same sequence as GridTypeRadio_Commanding, but without the mixed-orientation guard,
		/// because toggling the check always recomputes the ranges.
		/// </summary>
		private void charSpacingDefaultCheck_Commanding(object sender, EventArgs e)
		{
			this.SetCharAndLineStatus();
			bool? isChecked = this.charSpacingDefaultCheck.IsChecked;
			bool checkedValue = true;
			if (isChecked.GetValueOrDefault() == checkedValue & isChecked != null)
			{
				this.SetMinSpacing(this.defaultFontSize);
				this.SetCharNumRange();
				this.SetRightMargin();
				return;
			}
			this.SetMinSpacing(this.defaultFontSize);
			this.SetCharNumRange();
		}

		/// <summary>
		/// Runs when the lines-per-page count changes. Nothing happens when height is absent. For
		/// example, 13958 twips of text height at 44 lines gives 317.2 in the spacing spin and 317
		/// in item 16.
		/// </summary>
		private void LinePerPageSpin_Commanding(object sender, EventArgs e)
		{
			double linesPerPage = 0.0;
			int height = 0;
			int topMargin = 0;
			int bottomMargin = 0;
			double lineSpacing = 0.0;
			if (this.GetHeight(ref height))
			{
				if (base.Set.ItemExist(0))
				{
					topMargin = base.Set.GetInt(0);
				}
				if (base.Set.ItemExist(1))
				{
					bottomMargin = base.Set.GetInt(1);
				}
				linesPerPage = this.linePerPageSpin.Cur;
				// Line spacing = text height / lines, stored truncated in item 16.
				lineSpacing = (double)(height - topMargin - bottomMargin) / linesPerPage;
				this.lineSpacingSpin.Cur = lineSpacing;
				base.Set.SetInt(16, 7, (int)lineSpacing);
			}
		}

		private void LineSpacingSpin_Commanding(object sender, EventArgs e)
		{
			double linesPerPage = 0.0;
			int height = 0;
			int topMargin = 0;
			int bottomMargin = 0;
			double lineSpacing = 0.0;
			if (this.GetHeight(ref height))
			{
				if (base.Set.ItemExist(0))
				{
					topMargin = base.Set.GetInt(0);
				}
				if (base.Set.ItemExist(1))
				{
					bottomMargin = base.Set.GetInt(1);
				}
				lineSpacing = this.lineSpacingSpin.Cur;
				// The reverse derivation clamps to at least one line but does not write the set.
				linesPerPage = (double)(height - topMargin - bottomMargin) / lineSpacing;
				if (linesPerPage < 1.0)
				{
					linesPerPage = 1.0;
				}
				// The derived count can be fractional, for example 13958/317 is about 44.03. It is
				// passed to the spin as is.
				this.linePerPageSpin.Cur = linesPerPage;
			}
		}

		private void gridLineButton_Commanding(object sender, EventArgs e)
		{
			// The dialog is hidden while the child dialog runs and shown again after it returns.
			base.HideWindow(false);
			base.Engine.ActorManager.Run("GridGuidelineDlg", null);
			base.ShowWindow();
		}

		/// <summary>
		/// Same hide, run and show pattern as the grid guideline button. The font dialog's result
		/// is not read back here, so the minimum spacings still use defaultFontSize.
		/// </summary>
		private void fontStyleButton_Commanding(object sender, EventArgs e)
		{
			base.HideWindow(false);
			base.Engine.ActorManager.Run("FontDlg", null);
			base.ShowWindow();
		}

		/// <summary>
		/// The sender's state is copied to all four checks, so checking or unchecking any tab's box
		/// does the same on every tab. A sender that is not a Check is not handled.
		/// </summary>
		private void SetCustomPaperCheck_Commanding(object sender, EventArgs e)
		{
			Talretec.Controls.Widgets.Check marginCheck = this.Find("IDC_BUTTON_SetCustomPaper_Margin", true) as Talretec.Controls.Widgets.Check;
			Talretec.Controls.Widgets.Check paperCheck = this.Find("IDC_BUTTON_SetCustomPaper_Paper", true) as Talretec.Controls.Widgets.Check;
			Talretec.Controls.Widgets.Check layoutCheck = this.Find("IDC_BUTTON_SetCustomPaper_Layout", true) as Talretec.Controls.Widgets.Check;
			Talretec.Controls.Widgets.Check charAndLineCheck = this.Find("IDC_BUTTON_SetCustomPaper_CharAndLine", true) as Talretec.Controls.Widgets.Check;
			bool isCustom = false;
			bool? isChecked = (sender as Talretec.Controls.Widgets.Check).IsChecked;
			bool checkedValue = true;
			if (isChecked.GetValueOrDefault() == checkedValue & isChecked != null)
			{
				isCustom = true;
			}
			else
			{
				isCustom = false;
			}
			if (marginCheck != null && paperCheck != null && layoutCheck != null && charAndLineCheck != null)
			{
				marginCheck.IsChecked = new bool?(isCustom);
				paperCheck.IsChecked = new bool?(isCustom);
				// The four custom-paper checks mirror each other, one per tab.
				layoutCheck.IsChecked = new bool?(isCustom);
				charAndLineCheck.IsChecked = new bool?(isCustom);
			}
		}

		/// <summary>
		/// Writes the current settings as the user's default template unless the margin tab's
		/// custom-paper check is explicitly unchecked. Its three paths are the shipped template,
		/// its folder, and the user template target.
		/// </summary>
		private void CheckSetCustomPaper()
		{
			Talretec.Controls.Widgets.Check marginCheck = this.Find("IDC_BUTTON_SetCustomPaper_Margin", true) as Talretec.Controls.Widgets.Check;
			if (marginCheck != null)
			{
				bool? isChecked = marginCheck.IsChecked;
				bool uncheckedValue = false;
				// Only an explicitly unchecked box skips saving. A missing control or an
				// indeterminate state still writes the user template.
				if (isChecked.GetValueOrDefault() == uncheckedValue & isChecked != null)
				{
					return;
				}
			}
			// Shipped template path: the executable directory, then Hword\Docx, then the culture
			// name, then the localized template name with the .hwdt extension.
			string templateDir = Talretec.Controls.Manager.PathManager.ExeDir + "Hword\\Docx\\" + HwordApp.PathManager.CultureName;
			string filename = templateDir + "\\" + HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME", false) + ".hwdt";
			// Falls back from the culture-specific template folder to the shared one when the
			// culture file is absent.
			if (!File.Exists(filename))
			{
				templateDir = Talretec.Controls.Manager.PathManager.ExeDir + "Hword\\Docx";
				filename = templateDir + "\\" + HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME", false) + ".hwdt";
			}
			// The user folder is built from the UserData token resolved by PathUtil plus the
			// culture name. Directory.CreateDirectory does nothing when the folder already exists.
			string userTemplate = PathUtil.PathToAbsolute("${UserData}\\User\\Hword\\Template\\") + HwordApp.PathManager.CultureName + "\\";
			Directory.CreateDirectory(userTemplate);
			userTemplate = userTemplate + HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME", false) + ".hwdt";
			// Any previous user template is deleted before the marker writes the new one to the
			// same path.
			if (File.Exists(userTemplate))
			{
				File.Delete(userTemplate);
			}
			// The marker receives the engine-form set together with the shipped template and the
			// user path, so it works from the same converted values the previews show.
			TalretecParameterSet set = this.ToEngineSet(base.Set);
			HwordApp.Marker.SetCustomPaper(set, filename, templateDir, userTemplate);
		}

		/// <summary>
		/// Looks up the shipped template the same way as CheckSetCustomPaper, then asks the marker
		/// for its default paper settings and loads them into the dialog.
		/// </summary>
		private void resetButtom_Commanding(object sender, EventArgs e)
		{
			string templateDir = Talretec.Controls.Manager.PathManager.ExeDir + "Hword\\Docx\\" + HwordApp.PathManager.CultureName;
			string filename = templateDir + "\\" + HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME", false) + ".hwdt";
			if (!File.Exists(filename))
			{
				templateDir = Talretec.Controls.Manager.PathManager.ExeDir + "Hword\\Docx";
				filename = templateDir + "\\" + HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME", false) + ".hwdt";
			}
			TalretecParameterSet set = this.ToEngineSet(base.Set);
			set = HwordApp.Marker.GetDefaultPaper(set, filename, templateDir);
			// A null result leaves the dialog and its set untouched.
			if (null == set)
			{
				return;
			}
			// The dialog's set is replaced by the converted defaults. All later reads, including
			// those in InitComponent, now see the template values.
			base.Set = this.ToDlgSet(set);
			Tab tab = this.Find("IDC_TAB_ActivePage", true) as Tab;
			if (tab != null)
			{
				// The current tab is written into item 33 before InitComponent runs, because
				// InitComponent selects the tab from that item.
				base.Set.SetInt(33, 5, tab.SelectedIndex);
			}
			// InitComponent is rerun to refill every control from the new set, while
			// InitComponentEvent is not rerun, and the preview is redrawn without a highlight.
			this.InitComponent();
			this.DrawSetupPaperPreview(0);
		}

		protected override void OnOK()
		{
			int height = 0;
			int width = 0;
			int topMargin = 0;
			int bottomMargin = 0;
			int leftMargin = 0;
			int rightMargin = 0;
			int gutterMargin = 0;
			// Custom-paper saving runs before the orientation fix and the margin checks below, so
			// it stores the set as it was on entry to OnOK.
			this.CheckSetCustomPaper();
			if (base.Set.ItemExist(5))
			{
				height = base.Set.GetInt(5);
			}
			if (base.Set.ItemExist(4))
			{
				width = base.Set.GetInt(4);
			}
			// Orientation on OK follows the actual proportions. Equal width and height keep
			// whatever item 19 already holds.
			if (width > height)
			{
				base.Set.SetInt(19, 5, 0);
			}
			else if (width < height)
			{
				base.Set.SetInt(19, 5, 1);
			}
			// Margins and gutter default to 0 when absent, so a missing item never blocks OK on
			// its own.
			if (base.Set.ItemExist(0))
			{
				topMargin = base.Set.GetInt(0);
			}
			if (base.Set.ItemExist(1))
			{
				bottomMargin = base.Set.GetInt(1);
			}
			if (base.Set.ItemExist(2))
			{
				leftMargin = base.Set.GetInt(2);
			}
			if (base.Set.ItemExist(3))
			{
				rightMargin = base.Set.GetInt(3);
			}
			if (base.Set.ItemExist(6))
			{
				gutterMargin = base.Set.GetInt(6);
			}
			string appName = HwordApp.StringManager.AppName;
			// With the gutter at the top it is subtracted from the height; otherwise it is
			// subtracted from the width. Either way the text width must be at least 720, or the
			// dialog stays open with a message. A zero or missing dimension skips its checks.
			if (base.Set.GetInt(18) == 1)
			{
				// With a top gutter it takes height from the text area. For example, height 16838
				// with margins 8000 and 8000 and gutter 900 gives -62, which shows the height
				// message.
				if (height > 0 && height - topMargin - bottomMargin - gutterMargin <= 0)
				{
					string message = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_HEIGHT", false);
					HwordApp.Framework.ShowMessageBox(message, appName, Talretec.Controls.Framework.MB_ICONWARNING);
					return;
				}
				if (width > 0 && width - leftMargin - rightMargin <= 0)
				{
					string message = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_WIDTH", false);
					HwordApp.Framework.ShowMessageBox(message, appName, Talretec.Controls.Framework.MB_ICONWARNING);
					return;
				}
				// The width checks are ordered from non-positive to under 720. For example, width
				// 11906 with left 5500 and right 5800 gives 606, which fails only the column
				// check.
				if (width > 0 && width - leftMargin - rightMargin < 720)
				{
					string message = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_COLUMN", false);
					HwordApp.Framework.ShowMessageBox(message, appName, Talretec.Controls.Framework.MB_ICONWARNING);
					return;
				}
			}
			else
			{
				if (height > 0 && height - topMargin - bottomMargin <= 0)
				{
					string message = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_HEIGHT", false);
					HwordApp.Framework.ShowMessageBox(message, appName, Talretec.Controls.Framework.MB_ICONWARNING);
					return;
				}
				if (width > 0 && width - leftMargin - rightMargin - gutterMargin <= 0)
				{
					string message = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_WIDTH", false);
					HwordApp.Framework.ShowMessageBox(message, appName, Talretec.Controls.Framework.MB_ICONWARNING);
					return;
				}
				// For example, width 11906 with left and right 1800 and gutter 0 gives 8306, which
				// passes. A gutter of 7700 would leave 606 and show the column message.
				if (width > 0 && width - leftMargin - rightMargin - gutterMargin < 720)
				{
					string message = base.Engine.StringManager.GetString("IDS_PAGE_SETUP_ERROR_COLUMN", false);
					HwordApp.Framework.ShowMessageBox(message, appName, Talretec.Controls.Framework.MB_ICONWARNING);
					return;
				}
			}
			// The base OK runs only when no message was shown, so any failed check keeps the
			// dialog open with its edits.
			base.OnOK();
		}

		/// <summary>
		/// Scaled by font size over 10 in SetMinSpacing, so base font 10 gives a minimum line
		/// spacing of 272.
		/// </summary>
		private const int defaultLineMinSpacing = 272;

		/// <summary>
		/// Stays 0 until SetMinSpacing runs. It is used as an integer divisor in SetLineNumRange,
		/// so it must be set before any range is computed.
		/// </summary>
		private int minGridLineSpacing;

		/// <summary>
		/// Either 18 or 20 times the base font size, depending on grid type 3 or the
		/// default-spacing check. It is the divisor for the maximum char-per-line count.
		/// </summary>
		private int minGridCharSpacing;

		/// <summary>
		/// The gap subtracted once per extra column. InitComponent replaces this value from item 34
		/// when the dialog opens.
		/// </summary>
		private int defaultColumnSpace = 425;

		/// <summary>
		/// Matches the 31680 upper bound given to both grid spacing spins.
		/// </summary>
		private const int maxGridSpacing = 31680;

		/// <summary>
		/// Lower bound for width and height only. Margins use 0 for top and bottom and 240 for left
		/// and right.
		/// </summary>
		private const int marginMin = 145;

		/// <summary>
		/// Upper bound shared by all four margins, the gutter, width and height.
		/// </summary>
		private const int marginMax = 31675;

		/// <summary>
		/// Only read, never assigned in this class. It is passed to SetMinSpacing, which turns it
		/// into both minimum spacings.
		/// </summary>
		private int defaultFontSize = 10;

		/// <summary>
		/// Set only by ChangeOrientation. Once true, changes of text direction stop rotating the
		/// page.
		/// </summary>
		private bool orientationChanged;

		/// <summary>
		/// Set true by InitComponent when item 19 is absent. GridTypeRadio_Commanding then returns
		/// early, and InitComponent disables the grid spins and labels.
		/// </summary>
		private bool orientationDontcare;

		/// <summary>
		/// Shared by all instances and readable through getActivePage. It holds the index of the
		/// last selected tab.
		/// </summary>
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

		/// <summary>
		/// Holds left, top and right at index 0 to 2, plus an appended inside entry at index 3 for
		/// landscape two-on-one and fold layouts.
		/// </summary>
		private Combo pageMarginGutterLocationCombo;

		private Combo multiplePagesCombo;

		/// <summary>
		/// Twelve items: Auto, the second text entry, then 4 to 40 in steps of 4. It maps to item
		/// 25 through (index - 1) * 4.
		/// </summary>
		private Combo labelPagePerBookCombo;

		private Combo marginApplyToCombo;

		private Combo pagerApplyToCombo;

		private Combo layoutApplyToCombo;

		private Combo charAndLineApplyToCombo;

		/// <summary>
		/// Entries line up with PageSizeData rows, and the last entry stands for a custom size.
		/// </summary>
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

		/// <summary>
		/// Entry 0 is the default bin with tag -1. The other entries carry tray RawKind values that
		/// are stored in item 26.
		/// </summary>
		private Talretec.Controls.Widgets.List firstPageList;

		private Talretec.Controls.Widgets.List otherPageList;

		private Talretec.Controls.Widgets.Radio horizontalRadio;

		private Talretec.Controls.Widgets.Radio verticalRadio;

		/// <summary>
		/// Its checked state is read by SetMinSpacing, the range helpers and the char handlers. It
		/// decides whether spacing or the right margin absorbs count changes.
		/// </summary>
		private Talretec.Controls.Widgets.Check charSpacingDefaultCheck;

		private bool disposed;

		/// <summary>
		/// Each row holds a width and height in millimetres with the shorter side in column 0.
		/// SetPaperType matches rows within 1 mm, and PageTypeCombo_Commanding converts them to
		/// twips.
		/// </summary>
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
			/// <summary>
			/// Item 17: 1 puts the gutter on the right. The handlers set it for gutter index 2, and
			/// PageMarginGutterLocationCombo_Commanding also sets it for the appended index 3.
			/// </summary>
			ID_RtlGutter,
			ID_IsGutterTop,
			/// <summary>
			/// Item 19: 1 is portrait and 0 is landscape. An absent item means mixed orientation
			/// when the dialog opens.
			/// </summary>
			ID_IsPortrait,
			ID_ApplyTo,
			ID_MirrorMargin,
			ID_TwoOnOne,
			ID_Fold,
			ID_FoldRev,
			/// <summary>
			/// Item 25: -4 for the first entry and 0 for the second, otherwise a count from 4 to
			/// 40.
			/// </summary>
			ID_FoldSheets,
			/// <summary>
			/// Items 26 and 27 hold -1 for the default bin, or a tray RawKind from the default
			/// printer.
			/// </summary>
			ID_PaperSrcFirst,
			ID_PaperSrcOther,
			ID_BreakType,
			ID_BIDI,
			/// <summary>
			/// Item 30: 0 and 3 are shown as horizontal. The radio handler writes 0 or 4, and
			/// GetCharNum measures along the height for 1, 4 and 5.
			/// </summary>
			ID_TextFlow,
			ID_ColumnsWidth,
			/// <summary>
			/// Item 32 is an array, not a single value. Its positions define the apply-to combo
			/// entries and the values written to item 20.
			/// </summary>
			ID_ApplyToList,
			ID_ActivePage,
			ID_ColumnsSpace
		}

		/// <summary>
		/// The ordinals match the cases in InitApplyToList. Item 20 receives one of these values
		/// from array 32 when an apply-to combo changes.
		/// </summary>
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
