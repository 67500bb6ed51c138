/*
 * Runs a three-tab dialog (text and table borders, page borders, shading) that edits the dialog's
 * parameter set and two sets of per-edge border arrays. The host supplies those arrays through the
 * Func events, which InitComponent invokes once, so every getter event must be subscribed before
 * the dialog initialises; FillPropertySet later hands the edited arrays back through the Set*
 * events. Each control handler changes the arrays or the set and then calls OnDrawPreview, which
 * rebuilds the edge flags from the checked buttons, writes everything back and repaints the active
 * tab's preview. OnOK also sends the chosen combo positions and line colour to the engine site
 * proxy.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using TalretecParameterSetModule;
using Talretec.Controls;
using static Talretec.Controls.Util;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Hword.Util;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Talretec.Office.Util;

namespace Hword.Dlg
{
	/// <summary>
	/// Most state lives in parallel per-edge arrays, one group for the text and table tab and one
	/// for the page tab, chosen by mActivePage. Tab 0 is the border tab, 1 the page-border tab and
	/// 2 the shading tab, as OnDrawPreview shows by refreshing the border, page-border and shading
	/// previews for those indexes. Handlers copy the active group into temporaries, edit them and
	/// copy them back, so the array objects themselves are never replaced.
	/// </summary>
	public class PageBordersDlg : ParameterSetDlg
	{
        /// <summary>
        /// Preview on the border tab. It is assigned in InitComponent only if the layout contains
        /// it; its mouse-up handler is attached there and detached again in UnregisterEvent.
        /// </summary>
        private BorderDlgPreview mBorderPreview;
        /// <summary>
        /// Preview on the page-border tab, with the same attach and detach pairing as the border
        /// preview but routed to PreviewCommanding_PageBorder.
        /// </summary>
        private PageBorderDlgPreview mPageBorderPreview;
        /// <summary>
        /// Preview on the shading tab. It takes no mouse input here and is only refreshed by
        /// OnDrawPreview.
        /// </summary>
        private ShadingDlgPreview mShadingPreview;
        /// <summary>
        /// Line-style combo of the page tab. SetArtBorder uses it without a null check, so the
        /// layout must contain it before SetArtBorder is first called from InitPageBorderComponent.
        /// </summary>
        private Combo mBorderTypeCombo;
        /// <summary>
        /// Page-tab colour button. OnOK reads its colour when the page tab is active, and
        /// SetArtBorder disables it while an art border is shown.
        /// </summary>
        private ColorButton mColorButton;
        /// <summary>
        /// Page-tab width combo. It is hidden while an art border is active, and
        /// artBorderCombo_Commanding reads its selection when the art combo returns to none.
        /// </summary>
        private Combo mWidthCombo;
        /// <summary>
        /// Spin holding the art border width in points. Every writer multiplies it by 20 to get the
        /// stored size, so a spin value of 12 becomes 240.
        /// </summary>
        private Spin mPageBorderDecoWidth;
        /// <summary>
        /// Spacing spins of the border tab, bound to the ID_BORDERLINE_SPACE_* items. OnApplyTo
        /// enables the four of them only when the target is PARAGRAPH and disables them for text,
        /// cell and table.
        /// </summary>
        private Spin mSpinTop;
        private Spin mSpinBottom;
        private Spin mSpinLeft;
        private Spin mSpinRight;
        /// <summary>
        /// Spacing spins of the page tab, bound to the ID_PAGE_BORDERLINE_SPACE_* items.
        /// RadioOffsetFrom_Commanding overwrites all four with preset values whenever the offset
        /// origin changes.
        /// </summary>
        private Spin mPageSpinTop;
        private Spin mPageSpinBottom;
        private Spin mPageSpinLeft;
        private Spin mPageSpinRight;
        /// <summary>
        /// Surround-header and surround-footer checks. They are enabled only while the page border
        /// is measured from the text (offset item 1) and disabled when it is measured from the page
        /// edge.
        /// </summary>
        private Check mHeader;
        private Check mFooter;
        /// <summary>
        /// Check bound to the always-display-in-front item; the binder keeps it in step with the
        /// set.
        /// </summary>
        private Check mZorder;
        /// <summary>
        /// Index of the tab currently driving all Get* helpers: 0 border, 1 page border, 2 shading.
        /// It also selects which array group the handlers edit.
        /// </summary>
        private int mActivePage;
        /// <summary>
        /// Reset to false in InitComponent; ChangedBorderType clears the inside lines after a box
        /// preset only when this is true on the border tab.
        /// </summary>
        private bool mIsApplyTable;
        /// <summary>
        /// Target of the border tab stored as an ApplyTo value (TEXT 5 to TABLE 8), not as a combo
        /// position; GetApplyToIndex and the switch in ApplyTo_Commanding convert between the two.
        /// </summary>
        private int mApplyTo;
        /// <summary>
        /// Read from the set at start and written back by FillPropertySet. In the shadow and 3D
        /// presets with a PARAGRAPH target it adds the inside-horizontal edge.
        /// </summary>
        private int mIsInsideH;
        /// <summary>
        /// 1 when the inside horizontal line is offered. It starts from the general include item,
        /// and OnApplyTo replaces it with the cell or table item whenever the target is CELL or
        /// TABLE.
        /// </summary>
        private int mIncludeHBorderLine;
        /// <summary>
        /// Vertical counterpart of mIncludeHBorderLine, loaded and replaced in the same places.
        /// </summary>
        private int mIncludeVBorderLine;
        /// <summary>
        /// Shadow flag written to the *_SHADOW items: 1 when the shadow preset is checked, -1 when
        /// the custom preset is checked, 0 otherwise. SetTextAndTableBorderStatus may raise it to 1
        /// from the stored item before the presets are matched.
        /// </summary>
        private int mIsShadow;
        /// <summary>
        /// Written as -1 to the *_FRAME item of the active tab each time ChangedBorderType runs.
        /// </summary>
        private int mIsFrame;
        /// <summary>
        /// Whether the selection is inside a table. When false, both apply-to combos get only the
        /// text and paragraph entries, and ChangedBorderType never fills the inside or diagonal
        /// edges.
        /// </summary>
        private bool mIsInTable;
        /// <summary>
        /// Preset most recently applied. BorderTypeCombo_Commanding replays the button for this
        /// mode so that a new line style reaches every edge the preset covers.
        /// </summary>
        private PageBordersDlg.BorderMode mBorderMode;
        /// <summary>
        /// Per-edge line style indexed by BorderType: 0 top, 1 left, 2 bottom, 3 right, 4 inside
        /// horizontal, 5 inside vertical, 6 top-left to bottom-right, 7 top-right to bottom-left.
        /// The loops here address eight entries, so each array needs at least eight, and every
        /// temporary is sized from mBorder.Length.
        /// </summary>
        private int[] mBorderLineStyle;
        /// <summary>
        /// Per-edge line width in twentieths of a point, the unit every writer converts to by
        /// multiplying points by 20: 1.5 pt is stored as 30.
        /// </summary>
        private float[] mBorderLineSize;
        /// <summary>
        /// Per-edge on/off flags, 1 for on and 0 for off. A -1 already stored survives the custom
        /// rebuild in SetBorderStatusFromStatusButton when its button is unchecked, and
        /// widthCombo_Commanding skips such entries.
        /// </summary>
        private int[] mBorder;
        /// <summary>
        /// Per-edge colour; ChangedBorderType and SetBorderStatus set it to null wherever they
        /// clear an edge.
        /// </summary>
        private ColorInfo[] mBorderColorInfo;
        /// <summary>
        /// Page-tab counterparts of the four border arrays, with the same index layout. Because
        /// temporaries are sized from mBorder.Length and filled with CopyTo, these arrays must be
        /// no longer than mBorder.
        /// </summary>
        private int[] mPageBorderLineStyle;
        private float[] mPageBorderLineSize;
        private int[] mPageBorder;
        private ColorInfo[] mPageBorderColorInfo;
        /// <summary>
        /// Page apply-to choice kept as the raw combo position, which is also what is stored in
        /// ID_PAGE_BORDERS_APPLYTO.
        /// </summary>
        private int mApplyToPageBorder;
        /// <summary>
        /// The ten scheme slots passed to every colour picker as its default palette. They are
        /// built only when a colour-scheme set is found, otherwise they stay null.
        /// </summary>
        private ColorInfo[] mThemeColors;
        /// <summary>
        /// Scheme read from the host's colour-scheme set. It is attached to each ColorInfo loaded
        /// into a colour button and given to each picker; when the set is missing, neither step
        /// happens.
        /// </summary>
        private ColorScheme mColorScheme;
        /// <summary>
        /// True while the page tab shows an art border. BorderTypeCombo_Commanding uses it to let a
        /// custom layout be left when the user switches back to a line style.
        /// </summary>
        private bool mIsArtBorderStatus;
        /// <summary>
        /// Guards Dispose so that a second call returns at once.
        /// </summary>
        private bool disposed;

		/// <summary>
		/// Getter events invoked once in InitComponent without a null check, so each must be
		/// subscribed before OnInitDialog or invoking it throws NullReferenceException. They return
		/// the border tab's per-edge style, size, flag and colour arrays.
		/// </summary>
		public event Func<int[]> BorderLineStyle;

		public event Func<float[]> BorderLineSize;

		public event Func<int[]> Border;

		public event Func<ColorInfo[]> BorderColorInfo;

		/// <summary>
		/// Converts the dialog's set into the set a preview takes. It is called for each preview in
		/// InitComponent and again for the active preview on every OnDrawPreview.
		/// </summary>
		public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

		/// <summary>
		/// Setter events called by FillPropertySet on every redraw while tab 0 or 2 is active;
		/// their int results are ignored. They receive the member arrays themselves, not copies.
		/// </summary>
		public event Func<ColorInfo[], int> SetBorderColorInfo;

		public event Func<int[], int> SetBorderLineStyle;

		public event Func<float[], int> SetBorderLineSize;

		public event Func<int[], int> SetBorders;

		/// <summary>
		/// Page-tab getters, invoked once in InitComponent under the same must-be-subscribed rule
		/// as the border getters.
		/// </summary>
		public event Func<int[]> PageBorderLineStyle;

		public event Func<float[]> PageBorderLineSize;

		public event Func<int[]> PageBorder;

		public event Func<ColorInfo[]> PageBorderColorInfo;

		/// <summary>
		/// Page-tab setters, called by FillPropertySet only while the page tab is active.
		/// </summary>
		public event Func<ColorInfo[], int> SetPageBorderColorInfo;

		public event Func<int[], int> SetPageBorderLineStyle;

		public event Func<float[], int> SetPageBorderLineSize;

		public event Func<int[], int> SetPageBorders;

		/// <summary>
		/// Only names the dialog layout; no controls exist yet, so all wiring waits for
		/// OnInitDialog.
		/// </summary>
		public PageBordersDlg(Engine engine)
			: base(engine, "hword_table_outline_shadow_dlg.xml")
		{
		}

        /// <summary>
        /// Event cleanup runs only when called with disposing true; the base class is disposed
        /// either way, and the flag is set afterwards so a repeat call does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                this.UnregisterEvent();
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// Hands each event, border and page alike, to HwordExtensionMethods.Dispose, then detaches
        /// the mouse handlers that InitComponent attached to the native preview controls.
        /// </summary>
        private void UnregisterEvent()
        {
            HwordExtensionMethods.Dispose(this.BorderLineStyle);
            HwordExtensionMethods.Dispose(this.BorderLineSize);
            HwordExtensionMethods.Dispose(this.Border);
            HwordExtensionMethods.Dispose(this.BorderColorInfo);
            HwordExtensionMethods.Dispose(this.ToEngineSet);
            HwordExtensionMethods.Dispose(this.SetBorderColorInfo);
            HwordExtensionMethods.Dispose(this.SetBorderLineStyle);
            HwordExtensionMethods.Dispose(this.SetBorderLineSize);
            HwordExtensionMethods.Dispose(this.SetBorders);

            HwordExtensionMethods.Dispose(this.PageBorderLineStyle);
            HwordExtensionMethods.Dispose(this.PageBorderLineSize);
            HwordExtensionMethods.Dispose(this.PageBorder);
            HwordExtensionMethods.Dispose(this.PageBorderColorInfo);
            HwordExtensionMethods.Dispose(this.SetPageBorderColorInfo);
            HwordExtensionMethods.Dispose(this.SetPageBorderLineStyle);
            HwordExtensionMethods.Dispose(this.SetPageBorderLineSize);
            HwordExtensionMethods.Dispose(this.SetPageBorders);

            if (this.mBorderPreview != null)
            {
                // Removing a freshly created delegate works because delegates with the same target
                // and method compare equal, so this detaches the one added in InitComponent.
                this.mBorderPreview.GetNativeImpl().MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(this.PreviewCommanding);
            }
            if (this.mPageBorderPreview != null)
            {
                this.mPageBorderPreview.GetNativeImpl().MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(this.PreviewCommanding_PageBorder);
            }
        }

		/// <summary>
		/// Base initialisation runs first, and only then are the controls looked up and wired by
		/// InitComponent.
		/// </summary>
		protected override void OnInitDialog()
		{
			base.OnInitDialog();
			this.InitComponent();
		}

		/// <summary>
		/// Wiring order matters: the host arrays are fetched before the components are built, the
		/// components before the status buttons are derived, and OnApplyTo runs before the previews
		/// are found. If no UI helper is available the method returns at once and the dialog stays
		/// unwired.
		/// </summary>
		private void InitComponent()
		{
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return;
            // The colour scheme is optional; without it the pickers keep their own palettes and
            // colour infos get no scheme reference.
            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.ClrSchParaSetGroup, -1, -1);
            if (parameterSet != null)
            {
                mColorScheme = ParameterSetUtil.ToColorScheme(parameterSet);
                mThemeColors = new ColorInfo[]
                {
                    new ColorInfo(ColorSchemeStyle.Light1),
                    new ColorInfo(ColorSchemeStyle.Dark1),
                    new ColorInfo(ColorSchemeStyle.Light2),
                    new ColorInfo(ColorSchemeStyle.Dark2),
                    new ColorInfo(ColorSchemeStyle.Accent1),
                    new ColorInfo(ColorSchemeStyle.Accent2),
                    new ColorInfo(ColorSchemeStyle.Accent3),
                    new ColorInfo(ColorSchemeStyle.Accent4),
                    new ColorInfo(ColorSchemeStyle.Accent5),
                    new ColorInfo(ColorSchemeStyle.Accent6)
                };
            }
			Tab tab = this.Find("IDC_TAB_ActivePage", true) as Tab;
			if (tab != null)
			{
				tab.Commanding += new EventHandler(this.activePageTab_Commanding);
				// Item 0 of the set is ItemId.ID_ActivePage, so the dialog reopens on the tab the
				// set names, and the binding keeps the two in step afterwards.
				tab.SelectedIndex = base.Set.GetInt(0);
				Binder.BindSelect(tab, base.Set, 0, 5);
				this.mActivePage = tab.SelectedIndex;
			}

            // internal state
            this.mIsApplyTable = false;
            // Inside-line options come from the general include items here; OnApplyTo later
            // replaces them with the cell or table items when the target requires it.
            this.mIsInsideH = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_BORDER_STATUS_BORDER_INSIDE_H);
            this.mIncludeHBorderLine = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_BORDER_STATUS_BORDER_INCLUDE_INSIDE_H_BORDERLINE);
            this.mIncludeVBorderLine = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_BORDER_STATUS_BORDER_INCLUDE_INSIDE_V_BORDERLINE);
            // Any non-zero stored value counts as being inside a table.
            this.mIsInTable = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_BORDERS_APPLYTO_IN_TABLE) != 0;
            // All eight getter events are invoked here, so the host must supply arrays of at least
            // eight entries, with the page arrays no longer than the border arrays.
            this.mBorderLineStyle = this.BorderLineStyle();
            this.mBorderLineSize = this.BorderLineSize();
            this.mBorder = this.Border();
            this.mBorderColorInfo = this.BorderColorInfo();
            this.mPageBorderLineStyle = this.PageBorderLineStyle();
            this.mPageBorderLineSize = this.PageBorderLineSize();
            this.mPageBorder = this.PageBorder();
            this.mPageBorderColorInfo = this.PageBorderColorInfo();

            // Base Component
            this.InitBaseComponent();
            // Border Comp
            this.InitBorderComponent();
            // PageBorder Comp
            this.InitPageBorderComponent();
            // Shading Comp
            this.InitShadingComponent();
            // common
            this.SetTextAndTableBorderStatus();
            // At this point no preview field is set, so the OnDrawPreview at the end of OnApplyTo
            // writes the arrays and set but repaints nothing.
            this.OnApplyTo();

            // setting preview view
            BorderDlgPreview dlgPreview = this.Find("IDC_Preview_LayoutWs1", true) as BorderDlgPreview;
            if (dlgPreview != null)
            {
                // Each preview receives a converted copy of the set now, so it has something to
                // draw before the first change.
                dlgPreview.Set = this.ToEngineSet(base.Set);
                this.mBorderPreview = dlgPreview;
                this.mBorderPreview.GetNativeImpl().MouseLeftButtonUp += new MouseButtonEventHandler(this.PreviewCommanding);
            }
            PageBorderDlgPreview pageBorderPreview = this.Find("IDC_Preview_LayoutWs2", true) as PageBorderDlgPreview;
            if (pageBorderPreview != null)
            {
                pageBorderPreview.Set = this.ToEngineSet(base.Set);
                this.mPageBorderPreview = pageBorderPreview;
                this.mPageBorderPreview.GetNativeImpl().MouseLeftButtonUp += new MouseButtonEventHandler(this.PreviewCommanding_PageBorder);
            }
            ShadingDlgPreview shadingPreview = this.Find("IDC_Preview_ShapeShading", true) as ShadingDlgPreview;
            if (shadingPreview != null)
            {
                shadingPreview.Set = this.ToEngineSet(base.Set);
                this.mShadingPreview = shadingPreview;
            }
			// Replays the tab handler with the current tab to store the page index and refresh
			// status, target and preview. If the tab was not found, tab is null and the handler
			// does nothing.
			this.activePageTab_Commanding(tab, null);
		}

        /// <summary>
        /// Builds the border tab: line style, colour, width, the eight edge buttons, the five
        /// preset buttons, the spacing spins and the apply-to combo. The edge, preset and spin
        /// lookups are not null-checked, so the layout must contain all of them.
        /// </summary>
        private void InitBaseComponent()
        {
            //[Tab] Border Component
            // set border kind combo
            Combo combo = this.Find("IDC_COMBO_LayoutWsKind", true) as Combo;

            if (combo != null)
            {
                // The stored value is a BorderStyle code, and the loop below compares it with each
                // item's code rather than its position: a stored 3 (DOUBLE_LINE) selects position
                // 6.
                int nBorderStyle = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_BORDERLINE_STYLE);    // index
                // Positions are mapped to style codes in an order different from the codes
                // themselves, for example position 2 holds DASH_SMALL_GAP (20). InitLineWidthCombo
                // switches on these positions, so reordering them changes the allowed widths.
                combo.SetItemData(0, PageBordersDlg.BorderStyle.SINGLE);
                combo.SetItemData(1, PageBordersDlg.BorderStyle.DOTTED);
                combo.SetItemData(2, PageBordersDlg.BorderStyle.DASH_SMALL_GAP);
                combo.SetItemData(3, PageBordersDlg.BorderStyle.DASHED);
                combo.SetItemData(4, PageBordersDlg.BorderStyle.DOT_DASH);
                combo.SetItemData(5, PageBordersDlg.BorderStyle.DOT_DOT_DASH);
                combo.SetItemData(6, PageBordersDlg.BorderStyle.DOUBLE_LINE);
                combo.SetItemData(7, PageBordersDlg.BorderStyle.TRIPLE);
                combo.SetItemData(8, PageBordersDlg.BorderStyle.THIN_THICK_SMALL_GAP);
                combo.SetItemData(9, PageBordersDlg.BorderStyle.THICK_THIN_SMALL_GAP);
                combo.SetItemData(10, PageBordersDlg.BorderStyle.THIN_THICK_THIN_SMALL_GAP);
                combo.SetItemData(11, PageBordersDlg.BorderStyle.THIN_THICK_MEDIUM_GAP);
                combo.SetItemData(12, PageBordersDlg.BorderStyle.THICK_THIN_MEDIUM_GAP);
                combo.SetItemData(13, PageBordersDlg.BorderStyle.THIN_THICK_THIN_MEDIUM_GAP);
                combo.SetItemData(14, PageBordersDlg.BorderStyle.THIN_THICK_LARGE_GAP);
                combo.SetItemData(15, PageBordersDlg.BorderStyle.THICK_THIN_LARGE_GAP);
                combo.SetItemData(16, PageBordersDlg.BorderStyle.THIN_THICK_THIN_LARGE_GAP);
                combo.SetItemData(17, PageBordersDlg.BorderStyle.WAVE);
                combo.SetItemData(18, PageBordersDlg.BorderStyle.DOUBLE_WAVE);
                combo.SetItemData(19, PageBordersDlg.BorderStyle.DASH_DOT_STROKED);
                combo.SetItemData(20, PageBordersDlg.BorderStyle.THREE_D_EMBOSS);
                combo.SetItemData(21, PageBordersDlg.BorderStyle.THREE_D_ENGRAVE);
                combo.SetItemData(22, PageBordersDlg.BorderStyle.OUTSET);
                combo.SetItemData(23, PageBordersDlg.BorderStyle.INSET);

                // If no item carries the stored code, the combo keeps whatever selection it had.
                for (int i = 0; i < combo.Count; i++)
                {
                    if (nBorderStyle == (int)combo.GetItemData(i))
                    {
                        combo.SelectedIndex = i;
                        break;
                    }
                }

                combo.Commanding += new EventHandler(BorderTypeCombo_Commanding);
            }

            // set border - color
            ColorButton colorButton = Find("IDC_BUTTON_BordersColor", true) as ColorButton;
            if (colorButton != null)
            {
                // A stored colour that converts to null shows the automatic-colour caption; a
                // missing colour item shows the none caption instead. The item set is disposed
                // once it has been converted.
                if (base.Set.ItemExist((int)PageBordersDlg.ItemId.ID_BORDERLINE_COLOR) == true)
                {
                    TalretecParameterSet colorSet = base.Set.GetItemSet((int)PageBordersDlg.ItemId.ID_BORDERLINE_COLOR);
                    ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(colorSet);
                    if (this.mColorScheme != null && colorInfo != null)
                    {
                        colorInfo.ColorSchemeRef = this.mColorScheme;
                    }
                    colorButton.ColorInfo = colorInfo;
                    if (colorInfo == null)
                        colorButton.Caption = HwordApp.StringManager.GetString("IDS_AutoColor");
                    colorSet.Dispose();
                    colorSet = null;
                }
                else
                {
                    colorButton.ColorInfo = null;
                    colorButton.Caption = base.Engine.StringManager.GetString("IDS_None");
                }
            }

            ColorPicker colorPicker = Find("IDC_COLORPICKER_BordersColor", true) as ColorPicker;
            if (colorPicker != null)
            {
                if (this.mColorScheme != null)
                {
                    colorPicker.ColorScheme = this.mColorScheme;
                    colorPicker.SetDefaultPaletteColors(this.mThemeColors, null);
                }
                // The handler is shared by all four pickers of the dialog; it tells them apart by
                // picker Id through GetButtonID and GetAutoButtonID.
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
                if (base.Set.ItemExist((int)PageBordersDlg.ItemId.ID_BORDERLINE_COLOR) == true)
                {
                    TalretecParameterSet colorSet = base.Set.GetItemSet((int)PageBordersDlg.ItemId.ID_BORDERLINE_COLOR);
                    ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(colorSet);
                    colorPicker.CurrentColor = colorInfo;
                    colorSet.Dispose();
                    colorSet = null;
                }
            }

            Button autoButton = Find("IDC_BUTTON_BordersColorAuto", true) as Button;
            if (autoButton != null)
            {
                autoButton.Commanding += new EventHandler(this.AutoColor_Commanding);
                // The automatic button starts checked when the picker holds no colour, matching
                // the automatic caption on the colour button.
                if (colorPicker.CurrentColor == null)
                    autoButton.IsChecked = true;
            }

            // width combo
            Combo widthCombo = Find("IDC_COMBO_PenWidth", true) as Combo;
            if (widthCombo != null)
            {
                // The set stores twentieths of a point, so dividing by 20 gives points: a stored
                // 30 becomes 1.5. Zero is left as it is.
                float curBorderWidth = base.Set.GetFloat((int)PageBordersDlg.ItemId.ID_BORDERLINE_SIZE);
                if (curBorderWidth != 0)
                    curBorderWidth /= 20;
                // InitLineWidthCombo rebuilds the list for the current style and sets a default
                // selection; the loop then overrides that default when the stored width appears in
                // the list.
                this.InitLineWidthCombo(false);
                for (int i = 0; i < widthCombo.Count; ++i)
                {
                    ITalretecData data = widthCombo.GetItemAt(i);
                    // Matching is by string form, so a stored 45 (2.25 pt) selects the item whose
                    // text is 2.25; a width missing from the style's list keeps the default.
                    if (curBorderWidth.ToString() == widthCombo.GetItemAt(i).ToString())
                    {
                        widthCombo.SelectedIndex = i;
                        break;
                    }
                }
                widthCombo.Commanding += new EventHandler(widthCombo_Commanding);
            }

            // border line button
            Button borderLineButton = Find("IDC_BUTTON_DiagonalUp", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_Left", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_Vertical", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_Right", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_TileAlignTop", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_Horizontal", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_TileAlignBottom", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_DiagonalDown", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);

            // border set button
            borderLineButton = Find("IDC_BUTTON_None", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLineSet_Commanding);
            borderLineButton = Find("IDC_BUTTON_All", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLineSet_Commanding);
            borderLineButton = Find("IDC_BUTTON_Shadow", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLineSet_Commanding);
            borderLineButton = Find("IDC_BUTTON_3D", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLineSet_Commanding);
            borderLineButton = Find("IDC_BUTTON_Custom", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLineSet_Commanding);

            // spin space
            Spin spinSpace = Find("IDC_SPIN_SpacingLeft", true) as Spin;
            spinSpace.Commanding += new EventHandler(SpinSpace_Commanding);
            Binder.BindNumberEdit(spinSpace, base.Set, (int)PageBordersDlg.ItemId.ID_BORDERLINE_SPACE_LEFT, 11);
            this.mSpinLeft = spinSpace;

            spinSpace = Find("IDC_SPIN_SpacingTop", true) as Spin;
            spinSpace.Commanding += new EventHandler(SpinSpace_Commanding);
            Binder.BindNumberEdit(spinSpace, base.Set, (int)PageBordersDlg.ItemId.ID_BORDERLINE_SPACE_TOP, 11);
            this.mSpinTop = spinSpace;

            spinSpace = Find("IDC_SPIN_SpacingRight", true) as Spin;
            spinSpace.Commanding += new EventHandler(SpinSpace_Commanding);
            Binder.BindNumberEdit(spinSpace, base.Set, (int)PageBordersDlg.ItemId.ID_BORDERLINE_SPACE_RIGHT, 11);
            this.mSpinRight = spinSpace;

            spinSpace = Find("IDC_SPIN_SpacingBottom", true) as Spin;
            spinSpace.Commanding += new EventHandler(SpinSpace_Commanding);
            Binder.BindNumberEdit(spinSpace, base.Set, (int)PageBordersDlg.ItemId.ID_BORDERLINE_SPACE_BOTTOM, 11);
            this.mSpinBottom = spinSpace;

            // setting applyto
            Combo applyToCombo = Find("IDC_COMBO_ApplyTo", true) as Combo;
            if (applyToCombo != null)
            {
                // 적용대상
                string strTmp = HwordApp.StringManager.GetString("IDS_LabelText");
                applyToCombo.Add(new Data(strTmp));
                strTmp = HwordApp.StringManager.GetString("IDS_ShadingApplyToPara");
                applyToCombo.Add(new Data(strTmp));
                if (this.mIsInTable)
                {
                    strTmp = HwordApp.StringManager.GetString("IDS_ShadingApplyToCell"); // 셀
                    applyToCombo.Add(new Data(strTmp));
                    strTmp = HwordApp.StringManager.GetString("IDS_ShadingApplyToTable"); // 표
                    applyToCombo.Add(new Data(strTmp));
                }
                int applyTo = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_BORDERS_APPLYTO);
                applyToCombo.SelectedIndex = this.GetApplyToIndex(applyTo);
                applyToCombo.Commanding += new EventHandler(this.ApplyTo_Commanding);
                // mApplyTo keeps the ApplyTo value, not the combo position.
                this.mApplyTo = applyTo;
            }

            // No preset counts as applied yet; BorderTypeCombo_Commanding turns NONE into a box
            // the first time a style is picked.
            this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_NONE;
        }

        private void InitBorderComponent()
        {
        }

        /// <summary>
        /// Builds the page tab with the same pattern as the border tab plus the art-border combo,
        /// decorative width spin, offset-from radios and header, footer and front checks. The
        /// fields it assigns are needed by SetArtBorder, OnOK and the art handlers.
        /// </summary>
        private void InitPageBorderComponent()
        {
            // set border kind combo
            this.mBorderTypeCombo = Find("IDC_COMBO_PageBordersKind", true) as Combo;
            if (this.mBorderTypeCombo != null)
            {
                // Same position-to-code mapping as the border tab's combo, so both tabs share the
                // width rules in InitLineWidthCombo.
                int nBorderStyle = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_STYLE);    // index
                this.mBorderTypeCombo.SetItemData(0, PageBordersDlg.BorderStyle.SINGLE);
                this.mBorderTypeCombo.SetItemData(1, PageBordersDlg.BorderStyle.DOTTED);
                this.mBorderTypeCombo.SetItemData(2, PageBordersDlg.BorderStyle.DASH_SMALL_GAP);
                this.mBorderTypeCombo.SetItemData(3, PageBordersDlg.BorderStyle.DASHED);
                this.mBorderTypeCombo.SetItemData(4, PageBordersDlg.BorderStyle.DOT_DASH);
                this.mBorderTypeCombo.SetItemData(5, PageBordersDlg.BorderStyle.DOT_DOT_DASH);
                this.mBorderTypeCombo.SetItemData(6, PageBordersDlg.BorderStyle.DOUBLE_LINE);
                this.mBorderTypeCombo.SetItemData(7, PageBordersDlg.BorderStyle.TRIPLE);
                this.mBorderTypeCombo.SetItemData(8, PageBordersDlg.BorderStyle.THIN_THICK_SMALL_GAP);
                this.mBorderTypeCombo.SetItemData(9, PageBordersDlg.BorderStyle.THICK_THIN_SMALL_GAP);
                this.mBorderTypeCombo.SetItemData(10, PageBordersDlg.BorderStyle.THIN_THICK_THIN_SMALL_GAP);
                this.mBorderTypeCombo.SetItemData(11, PageBordersDlg.BorderStyle.THIN_THICK_MEDIUM_GAP);
                this.mBorderTypeCombo.SetItemData(12, PageBordersDlg.BorderStyle.THICK_THIN_MEDIUM_GAP);
                this.mBorderTypeCombo.SetItemData(13, PageBordersDlg.BorderStyle.THIN_THICK_THIN_MEDIUM_GAP);
                this.mBorderTypeCombo.SetItemData(14, PageBordersDlg.BorderStyle.THIN_THICK_LARGE_GAP);
                this.mBorderTypeCombo.SetItemData(15, PageBordersDlg.BorderStyle.THICK_THIN_LARGE_GAP);
                this.mBorderTypeCombo.SetItemData(16, PageBordersDlg.BorderStyle.THIN_THICK_THIN_LARGE_GAP);
                this.mBorderTypeCombo.SetItemData(17, PageBordersDlg.BorderStyle.WAVE);
                this.mBorderTypeCombo.SetItemData(18, PageBordersDlg.BorderStyle.DOUBLE_WAVE);
                this.mBorderTypeCombo.SetItemData(19, PageBordersDlg.BorderStyle.DASH_DOT_STROKED);
                this.mBorderTypeCombo.SetItemData(20, PageBordersDlg.BorderStyle.THREE_D_EMBOSS);
                this.mBorderTypeCombo.SetItemData(21, PageBordersDlg.BorderStyle.THREE_D_ENGRAVE);
                this.mBorderTypeCombo.SetItemData(22, PageBordersDlg.BorderStyle.OUTSET);
                this.mBorderTypeCombo.SetItemData(23, PageBordersDlg.BorderStyle.INSET);

                for (int i = 0; i < this.mBorderTypeCombo.Count; i++)
                {
                    if (nBorderStyle == (int)this.mBorderTypeCombo.GetItemData(i))
                    {
                        this.mBorderTypeCombo.SelectedIndex = i;
                        break;
                    }
                }

                // This combo shares BorderTypeCombo_Commanding with the border tab; the handler
                // tells the tabs apart by mActivePage, not by the sender.
                this.mBorderTypeCombo.Commanding += new EventHandler(this.BorderTypeCombo_Commanding);
            }

            // set border - color
            this.mColorButton = Find("IDC_BUTTON_PAGE_PageBordersColor", true) as ColorButton;
            if (this.mColorButton != null)
            {
                if (base.Set.ItemExist((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_COLOR) == true)
                {
                    TalretecParameterSet colorSet = base.Set.GetItemSet((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_COLOR);
                    ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(colorSet);
                    if (this.mColorScheme != null && colorInfo != null)
                    {
                        colorInfo.ColorSchemeRef = this.mColorScheme;
                    }
                    this.mColorButton.ColorInfo = colorInfo;
                    if (colorInfo == null)
                        this.mColorButton.Caption = HwordApp.StringManager.GetString("IDS_AutoColor");
                    colorSet.Dispose();
                    colorSet = null;
                }
                else
                {
                    this.mColorButton.ColorInfo = null;
                    this.mColorButton.Caption = base.Engine.StringManager.GetString("IDS_None");
                }
            }

            ColorPicker colorPicker = Find("IDC_COLORPICKER_PAGE_BordersColor", true) as ColorPicker;
            if (colorPicker != null)
            {
                if (this.mColorScheme != null)
                {
                    colorPicker.ColorScheme = this.mColorScheme;
                    colorPicker.SetDefaultPaletteColors(this.mThemeColors, null);
                }
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
                if (base.Set.ItemExist((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_COLOR) == true)
                {
                    TalretecParameterSet colorSet = base.Set.GetItemSet((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_COLOR);
                    ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(colorSet);
                    colorPicker.CurrentColor = colorInfo;
                    colorSet.Dispose();
                    colorSet = null;
                }
            }
            Button autoButton = Find("IDC_BUTTON_PAGE_BordersColorAuto", true) as Button;
            if (autoButton != null)
            {
                autoButton.Commanding += new EventHandler(this.AutoColor_Commanding);
                if (colorPicker.CurrentColor == null)
                    autoButton.IsChecked = true;
            }

            // width combo
            this.mWidthCombo = Find("IDC_COMBO_PAGE_PenWidth", true) as Combo;
            if (this.mWidthCombo != null)
            {
                float curBorderWidth = base.Set.GetFloat((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_SIZE);
                if (curBorderWidth != 0)
                    curBorderWidth /= 20;
                // Passing true makes InitLineWidthCombo look up the page combos, since its lookups
                // are by Id rather than by the field.
                this.InitLineWidthCombo(true);
                for (int i = 0; i < this.mWidthCombo.Count; ++i)
                {
                    ITalretecData data = this.mWidthCombo.GetItemAt(i);
                    if (curBorderWidth.ToString() == this.mWidthCombo.GetItemAt(i).ToString())
                    {
                        this.mWidthCombo.SelectedIndex = i;
                        break;
                    }
                }
                this.mWidthCombo.Commanding += new EventHandler(this.widthCombo_Commanding);
            }

            // page border deco width
            this.mPageBorderDecoWidth = Find("IDC_SPIN_PAGE_BorderDecoWidth", true) as Spin;
            if (this.mPageBorderDecoWidth != null)
            {
                // The deco width starts at the spin's maximum; SetTextAndTableBorderStatus
                // overwrites it when a stored art border is found.
                this.mPageBorderDecoWidth.Cur = this.mPageBorderDecoWidth.Max;
                this.mPageBorderDecoWidth.Commanding += new EventHandler(this.pageBorderDecoWidth_Commanding);
            }

            // art border
            this.SetArtBorder(false);

            Combo artBorderCombo;
            artBorderCombo = Find("IDC_COMBO_FillOverlay", true) as Combo;
            if (artBorderCombo != null)
            {
                // Position 0 holds STYLE_NONE (-1). Every art code is 26 or higher, above every
                // line style (at most 25), which is what SetTextAndTableBorderStatus tests to
                // recognise a stored art border.
                artBorderCombo.SetItemData(0, PageBordersDlg.BorderStyle.STYLE_NONE);
                artBorderCombo.SetItemData(1, PageBordersDlg.BorderStyle.APPLES);
                artBorderCombo.SetItemData(2, PageBordersDlg.BorderStyle.HEARTS);
                artBorderCombo.SetItemData(3, PageBordersDlg.BorderStyle.HEART_GRAY);
                artBorderCombo.SetItemData(4, PageBordersDlg.BorderStyle.STARS_SHADOWED);
                artBorderCombo.SetItemData(5, PageBordersDlg.BorderStyle.MUSIC_NOTES);
                artBorderCombo.SetItemData(6, PageBordersDlg.BorderStyle.MARQUEE_TOOTHED);
                artBorderCombo.SetItemData(7, PageBordersDlg.BorderStyle.BASIC_THIN_LINES);
                artBorderCombo.SetItemData(8, PageBordersDlg.BorderStyle.TWISTED_LINES_1);
                artBorderCombo.SetItemData(9, PageBordersDlg.BorderStyle.TRIANGLE_2);
                artBorderCombo.SetItemData(10, PageBordersDlg.BorderStyle.CIRCLES_LINES);
                artBorderCombo.SetItemData(11, PageBordersDlg.BorderStyle.BASIC_BLACK_DASHES);
                artBorderCombo.SetItemData(12, PageBordersDlg.BorderStyle.COUPON_CUTOUT_DASHES);
                artBorderCombo.SetItemData(13, PageBordersDlg.BorderStyle.FLOWERS_DAISIES);
                artBorderCombo.SelectedIndex = 0;

                artBorderCombo.Commanding += new EventHandler(this.artBorderCombo_Commanding);
            }

            // border line button
            Button borderLineButton;
            // The page tab has no diagonal edges; IDC_BUTTON_PAGE_All maps to TL2BR in
            // BtnBorderLine_Commanding, and SetBorderStatus treats TL2BR on this tab as a toggle
            // for the whole box.
            borderLineButton = Find("IDC_BUTTON_PAGE_Left", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_PAGE_Vertical", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_PAGE_Right", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_PAGE_TileAlignTop", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_PAGE_Horizontal", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_PAGE_TileAlignBottom", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);
            borderLineButton = Find("IDC_BUTTON_PAGE_All", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLine_Commanding);

            // border set button
            borderLineButton = Find("IDC_BUTTON_PAGE_SET_None", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLineSet_Commanding);
            borderLineButton = Find("IDC_BUTTON_PAGE_SET_All", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLineSet_Commanding);
            borderLineButton = Find("IDC_BUTTON_PAGE_SET_Shadow", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLineSet_Commanding);
            borderLineButton = Find("IDC_BUTTON_PAGE_SET_3D", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLineSet_Commanding);
            borderLineButton = Find("IDC_BUTTON_PAGE_SET_Custom", true) as Button;
            borderLineButton.Commanding += new EventHandler(this.BtnBorderLineSet_Commanding);

            // spin spacing
            Spin spinSpace = Find("IDC_SPINIDS_PositionLeft", true) as Spin;
            spinSpace.Commanding += new EventHandler(SpinSpace_Commanding);
            Binder.BindNumberEdit(spinSpace, base.Set, (int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_SPACE_LEFT, 11);
            this.mPageSpinLeft = spinSpace;

            spinSpace = Find("IDC_SPIN_IDS_PositionTop", true) as Spin;
            spinSpace.Commanding += new EventHandler(SpinSpace_Commanding);
            Binder.BindNumberEdit(spinSpace, base.Set, (int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_SPACE_TOP, 11);
            this.mPageSpinTop = spinSpace;

            spinSpace = Find("IDC_SPIN_IDS_PositionRight", true) as Spin;
            spinSpace.Commanding += new EventHandler(SpinSpace_Commanding);
            Binder.BindNumberEdit(spinSpace, base.Set, (int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_SPACE_RIGHT, 11);
            this.mPageSpinRight = spinSpace;

            spinSpace = Find("IDC_SPIN_IDS_PositionBottom", true) as Spin;
            spinSpace.Commanding += new EventHandler(SpinSpace_Commanding);
            Binder.BindNumberEdit(spinSpace, base.Set, (int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_SPACE_BOTTOM, 11);
            this.mPageSpinBottom = spinSpace;

            // A stored 1 means the offset is measured from the text (PageBorderOffsetFrom.TEXT);
            // any other value means from the page edge, so the two radios are set opposite to each
            // other.
            int nOffsetFrom = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDER_OFFSET_FROM);
            Radio offsetFromRadio = Find("IDC_RADIO_EditText", true) as Radio;
            if (offsetFromRadio != null)
            {
                if (nOffsetFrom == 1)
                {
                    offsetFromRadio.IsChecked = true;
                }
                else
                {
                    offsetFromRadio.IsChecked = false;
                }
                offsetFromRadio.Commanding += new EventHandler(RadioOffsetFrom_Commanding);
            }
            offsetFromRadio = Find("IDC_RADIO_PageBorderEdge", true) as Radio;
            if (offsetFromRadio != null)
            {
                if (nOffsetFrom == 1)
                {
                    offsetFromRadio.IsChecked = false;
                }
                else
                {
                    offsetFromRadio.IsChecked = true;
                }
                offsetFromRadio.Commanding += new EventHandler(RadioOffsetFrom_Commanding);
            }

            Check check;
            check = Find("IDC_CHECK_SurroundHeader", true) as Check;
            if (check != null)
            {
                Binder.BindCheck(check, base.Set, (int)PageBordersDlg.ItemId.IDC_PAGE_CHECK_SurroundHeader, false);
                this.mHeader = check;
            }

            check = Find("IDC_CHECK_SurroundFooter", true) as Check;
            if (check != null)
            {
                Binder.BindCheck(check, base.Set, (int)PageBordersDlg.ItemId.IDC_PAGE_CHECK_SurroundFooter, false);
                this.mFooter = check;
            }

            check = Find("IDC_CHECK_AlwaysDisplayInFront", true) as Check;
            if (check != null)
            {
                Binder.BindCheck(check, base.Set, (int)PageBordersDlg.ItemId.IDC_PAGE_CHECK_AlwaysDisplayInFront, false);
                this.mZorder = check;
            }

            // Header and footer surrounding apply only when the offset is measured from the text,
            // so both checks follow the stored origin.
            if (nOffsetFrom == 1)
            {
                if (this.mFooter != null)
                    this.mFooter.IsEnabled = true;
                if (this.mHeader != null)
                    this.mHeader.IsEnabled = true;
            }
            else
            {
                if (this.mFooter != null)
                    this.mFooter.IsEnabled = false;
                if (this.mHeader != null)
                    this.mHeader.IsEnabled = false;
            }

            // setting applyto
            Combo applyToCombo = Find("IDC_COMBO_PAGE_ApplyTo", true) as Combo;
            if (applyToCombo != null)
            {
                int applyTo = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDERS_APPLYTO);
                // The stored page apply-to value is used directly as the combo position, with no
                // conversion.
                applyToCombo.SelectedIndex = applyTo;
                applyToCombo.Commanding += new EventHandler(this.ApplyToPageBorder_Commanding);
                this.mApplyToPageBorder = applyTo;
            }
        }

        /// <summary>
        /// Builds the shading tab: fill colour with an empty-fill button, the hatch pattern combo,
        /// hatch colour with an automatic button, and the shading apply-to combo.
        /// </summary>
        private void InitShadingComponent()
        {
            // button
            ColorButton colorButton = Find("IDC_BUTTON_FillColor", true) as ColorButton;
            if (colorButton != null)
            {
                if (base.Set.ItemExist((int)PageBordersDlg.ItemId.IDC_BUTTON_FillColor) == true)
                {
                    TalretecParameterSet colorSet = base.Set.GetItemSet((int)PageBordersDlg.ItemId.IDC_BUTTON_FillColor);
                    ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(colorSet);
                    if (this.mColorScheme != null && colorInfo != null)
                    {
                        colorInfo.ColorSchemeRef = this.mColorScheme;
                    }
                    colorButton.ColorInfo = colorInfo;
                    // For the fill, a null colour shows the none caption, unlike the border and
                    // hatch colours where null means automatic.
                    if (colorInfo == null)
                        colorButton.Caption = HwordApp.StringManager.GetString("IDS_None");
                    colorSet.Dispose();
                    colorSet = null;
                }
                else
                {
                    colorButton.ColorInfo = null;
                    colorButton.Caption = base.Engine.StringManager.GetString("IDS_None");
                }
            }

            ColorPicker colorPicker = Find("IDC_COLORPICKER_FillColor", true) as ColorPicker;
            if (colorPicker != null)
            {
                if (this.mColorScheme != null)
                {
                    colorPicker.ColorScheme = this.mColorScheme;
                    colorPicker.SetDefaultPaletteColors(this.mThemeColors, null);
                }
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
                if (base.Set.ItemExist((int)PageBordersDlg.ItemId.IDC_BUTTON_FillColor) == true)
                {
                    TalretecParameterSet colorSet = base.Set.GetItemSet((int)PageBordersDlg.ItemId.IDC_BUTTON_FillColor);
                    ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(colorSet);
                    colorPicker.CurrentColor = colorInfo;
                    colorSet.Dispose();
                    colorSet = null;
                }
            }

            // 채우기색 없음
            Button autoButton = Find("IDC_FillEmpty", true) as Button;
            if (autoButton != null)
            {
                // Empty fill uses EmptyColor_Commanding, which removes the fill item from the set
                // instead of storing a null colour.
                autoButton.Commanding += new EventHandler(this.EmptyColor_Commanding);
                if (colorPicker.CurrentColor == null)
                    autoButton.IsChecked = true;
            }

            // combobox
            Combo combo;
            combo = Find("IDC_COMBO_HatchStyle", true) as Combo;
            if (combo != null)
            {
                int nPatternStyleIndex = base.Set.GetInt((int)PageBordersDlg.ItemId.IDC_COMBO_HatchStyle);
                // The stored pattern value is turned into a combo position through the table in
                // GetPetternStyleIndex; an unknown value selects position 0.
                combo.SelectedIndex = this.GetPetternStyleIndex(nPatternStyleIndex);
                combo.Commanding += new EventHandler(this.HatchStyle_Commanding);
            }

            colorButton = Find("IDC_BUTTON_HatchColor", true) as ColorButton;
            if (colorButton != null)
            {
                if (base.Set.ItemExist((int)PageBordersDlg.ItemId.IDC_BUTTON_HatchColor) == true)
                {
                    TalretecParameterSet colorSet = base.Set.GetItemSet((int)PageBordersDlg.ItemId.IDC_BUTTON_HatchColor);
                    ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(colorSet);
                    if (this.mColorScheme != null && colorInfo != null)
                    {
                        colorInfo.ColorSchemeRef = this.mColorScheme;
                    }
                    colorButton.ColorInfo = colorInfo;
                    if (colorInfo == null)
                        colorButton.Caption = HwordApp.StringManager.GetString("IDS_AutoColor");
                    colorSet.Dispose();
                    colorSet = null;
                }
                else
                {
                    colorButton.ColorInfo = null;
                    colorButton.Caption = base.Engine.StringManager.GetString("IDS_AutoColor");
                }

                if (combo != null)
                {
                    // Position 0 is pattern value 0 (VAL_CLEAR), which has no hatch, so the hatch
                    // colour button and its label are enabled only for other patterns.
                    if (combo.SelectedIndex == 0)
                        colorButton.IsEnabled = false;
                    else
                        colorButton.IsEnabled = true;
                }

                Label name = this.Find("IDC_HatchColorName", true) as Label;
                if (name != null)
                {

                    name.IsEnabled = colorButton.IsEnabled;
                }
            }

            colorPicker = Find("IDC_COLORPICKER_HatchColor", true) as ColorPicker;
            if (colorPicker != null)
            {
                if (this.mColorScheme != null)
                {
                    colorPicker.ColorScheme = this.mColorScheme;
                    colorPicker.SetDefaultPaletteColors(this.mThemeColors, null);
                }
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
                if (base.Set.ItemExist((int)PageBordersDlg.ItemId.IDC_BUTTON_HatchColor) == true)
                {
                    TalretecParameterSet colorSet = base.Set.GetItemSet((int)PageBordersDlg.ItemId.IDC_BUTTON_HatchColor);
                    ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(colorSet);
                    colorPicker.CurrentColor = colorInfo;
                    colorSet.Dispose();
                    colorSet = null;
                }
            }
            autoButton = Find("IDC_BUTTON_HatchColorAuto", true) as Button;
            if (autoButton != null)
            {
                autoButton.Commanding += new EventHandler(this.AutoColor_Commanding);
                if (colorPicker.CurrentColor == null)
                    autoButton.IsChecked = true;
            }

            // shading apply to
            combo = Find("IDC_COMBO_ShadeApplyTo", true) as Combo;
            if (combo != null)
            {
                // 음영 적용 범위
                string strTmp = HwordApp.StringManager.GetString("IDS_LabelText");
                combo.Add(new Data(strTmp));
                strTmp = HwordApp.StringManager.GetString("IDS_ShadingApplyToPara");   // 문단에
                combo.Add(new Data(strTmp));
                if (this.mIsInTable) // 표내부일 경우에만
                {
                    strTmp = HwordApp.StringManager.GetString("IDS_ShadingApplyToCell");   // 셀에
                    combo.Add(new Data(strTmp));
                    strTmp = HwordApp.StringManager.GetString("IDS_ShadingApplyToTable");   // 표에
                    combo.Add(new Data(strTmp));
                }
                // Entries follow the same order as the border apply-to combo; the stored value is
                // an ApplyTo value converted to a position, and ApplyToShade_Commanding converts
                // back.
                int applyToIndex = base.Set.GetInt((int)PageBordersDlg.ItemId.IDC_COMBO_ShadeApplyTo);
                combo.SelectedIndex = this.GetApplyToIndex(applyToIndex);
                combo.Commanding += ApplyToShade_Commanding;
            }
        }
		/// <summary>
		/// Turns a click on the border preview into an edge. The rect gets only a width and height,
		/// so its origin is 0,0, which matches the position measured relative to the same native
		/// control.
		/// </summary>
		private void PreviewCommanding(object sender, MouseButtonEventArgs e)
		{
			System.Windows.Point position = e.GetPosition(this.mBorderPreview.GetNativeImpl());
			double width = this.mBorderPreview.GetNativeImpl().Width;
			double height = this.mBorderPreview.GetNativeImpl().Height;
			PageBordersDlg.BorderType selectedBorderType = this.GetSelectedBorderType(position, new System.Windows.Rect
			{
				Width = width,
				Height = height
			});
			// Clicks on an inside line are ignored unless that line is offered (include flag 1)
			// and its button is visible, so hidden lines cannot be toggled from the picture.
			if (selectedBorderType == PageBordersDlg.BorderType.INSIDE_H)
			{
				if (this.mIncludeHBorderLine != 1 || this.GetBtn_LineHorizontal().Visibility == AttrType.Visibility.Collapsed)
				{
					return;
				}
			}
			else if (selectedBorderType == PageBordersDlg.BorderType.INSIDE_V && (this.mIncludeVBorderLine != 1 || this.GetBtn_LineVertical().Visibility == AttrType.Visibility.Collapsed))
			{
				return;
			}
			// COUNT is the no-hit result of GetSelectedBorderType, so a click away from every edge
			// changes nothing.
			if (PageBordersDlg.BorderType.COUNT != selectedBorderType)
			{
				this.SetBorderStatus(selectedBorderType);
			}
		}

		/// <summary>
		/// Same hit-testing for the page preview; the inside-line buttons it checks come from the
		/// tab-dependent getters, which return the page buttons here.
		/// </summary>
		private void PreviewCommanding_PageBorder(object sender, MouseButtonEventArgs e)
		{
			System.Windows.Point position = e.GetPosition(this.mPageBorderPreview.GetNativeImpl());
			double width = this.mPageBorderPreview.GetNativeImpl().Width;
			double height = this.mPageBorderPreview.GetNativeImpl().Height;
			PageBordersDlg.BorderType selectedBorderType = this.GetSelectedBorderType(position, new System.Windows.Rect
			{
				Width = width,
				Height = height
			});
			if (selectedBorderType == PageBordersDlg.BorderType.INSIDE_H && (this.mIncludeHBorderLine != 1 || this.GetBtn_LineHorizontal().Visibility == AttrType.Visibility.Collapsed))
			{
				return;
			}
			if (selectedBorderType == PageBordersDlg.BorderType.INSIDE_V && (this.mIncludeVBorderLine != 1 || this.GetBtn_LineVertical().Visibility == AttrType.Visibility.Collapsed))
			{
				return;
			}
			if (PageBordersDlg.BorderType.COUNT != selectedBorderType)
			{
				this.SetBorderStatus(selectedBorderType);
			}
		}

        /// <summary>
        /// Handles tab switches, and is also called once from InitComponent with the initial tab.
        /// </summary>
        private void activePageTab_Commanding(object sender, EventArgs e)
        {
            Tab activePageTab = sender as Tab;
            if (activePageTab != null)
            {
                // When moving straight from the page tab to the shading tab, the target handling
                // is first replayed as tab 0, so the border tab's buttons and arrays are brought
                // in line with its apply-to target before the shading tab takes over.
                if (this.mActivePage == 1 && activePageTab.SelectedIndex == 2)
                {
                    this.mActivePage = 0;
                    this.OnApplyTo();
                }

                this.mActivePage = activePageTab.SelectedIndex;
                // The new tab index is written back to ID_ActivePage, after which the status
                // buttons are re-derived from that tab's arrays, the target handling runs and the
                // preview is redrawn.
                base.Set.SetInt((int)PageBordersDlg.ItemId.ID_ActivePage, 5, this.mActivePage);
                this.SetTextAndTableBorderStatus();
                this.OnApplyTo();
                this.OnDrawPreview();
            }
        }

        /// <summary>
        /// Maps the combo position to an ApplyTo value on the border tab: 0 TEXT, 1 PARAGRAPH, 2
        /// CELL, 3 TABLE. On any other tab the raw position goes to the page apply-to item instead.
        /// </summary>
        private void ApplyTo_Commanding(object sender, EventArgs e)
        {
            Combo applyTo = sender as Combo;
            if (applyTo != null)
            {
                if (this.mActivePage == 0)
                {
                    switch (applyTo.SelectedIndex)
                    {
                        case 0:
                            base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDERS_APPLYTO, 5, (int)PageBordersDlg.ApplyTo.TEXT);
                            this.mApplyTo = (int)PageBordersDlg.ApplyTo.TEXT;
                            break;
                        case 1: // 단락에
                            base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDERS_APPLYTO, 5, (int)PageBordersDlg.ApplyTo.PARAGRAPH);
                            this.mApplyTo = (int)PageBordersDlg.ApplyTo.PARAGRAPH;
                            break;
                        case 2: // 셀에
                            base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDERS_APPLYTO, 5, (int)PageBordersDlg.ApplyTo.CELL);
                            this.mApplyTo = (int)PageBordersDlg.ApplyTo.CELL;
                            break;
                        case 3: // 표에
                            base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDERS_APPLYTO, 5, (int)PageBordersDlg.ApplyTo.TABLE);
                            this.mApplyTo = (int)PageBordersDlg.ApplyTo.TABLE;
                            break;
                    }
                }
                else
                    base.Set.SetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDERS_APPLYTO, 5, applyTo.SelectedIndex);
            }
            // Runs even when the sender is not a combo, so the buttons and arrays always follow
            // the current mApplyTo.
            this.OnApplyTo();
        }

        /// <summary>
        /// Keeps the page apply-to choice as the raw combo position, both in the set and in
        /// mApplyToPageBorder, then re-applies the target handling.
        /// </summary>
        private void ApplyToPageBorder_Commanding(object sender, EventArgs e)
        {
            Combo applyTo = sender as Combo;
            if (applyTo != null)
            {
                base.Set.SetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDERS_APPLYTO, 5, applyTo.SelectedIndex);
                this.mApplyToPageBorder = applyTo.SelectedIndex;
            }
            this.OnApplyTo();
        }

        /// <summary>
        /// Handles a new line style on the border or page tab. The allowed widths are rebuilt first
        /// because they depend on the style, then OnApplyTo refreshes the status buttons before the
        /// preset is replayed.
        /// </summary>
        private void BorderTypeCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;

            int index = -1;
            if (combo != null)
            {
                InitLineWidthCombo(this.mActivePage == 1);
                this.OnApplyTo();

                // With the custom preset checked, the style change stops here so the user's own
                // edges are not replaced by a preset; leaving an art border is the exception and
                // falls through.
                if (this.CheckUserSettingType() && !this.mIsArtBorderStatus)
                    return;
                // Switching from an art border back to a line style restores the width combo and
                // forces a box, so the new style has edges to appear on.
                if (this.mIsArtBorderStatus == true)
                {
                    this.SetArtBorder(false);
                    this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_ALLBOX;
                }

                index = combo.SelectedIndex;
                PageBordersDlg.BorderStyle borderStyle = (PageBordersDlg.BorderStyle)combo.GetItemData(index);
                if (this.mActivePage == 1)
                    base.Set.SetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_STYLE, 5, (int)borderStyle);
                else
                    base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDERLINE_STYLE, 5, (int)borderStyle);

                // Picking a style with no preset applied turns on a box, so the choice is visible
                // at once.
                if (this.mBorderMode == BorderMode.BTNMODE_NONE)
                    this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_ALLBOX;

                // The preset is replayed by calling OccurCommanding on its button; for these
                // buttons the Commanding handler here is BtnBorderLineSet_Commanding, which
                // rebuilds the arrays with the new style.
                switch (this.mBorderMode)
                {
                    case PageBordersDlg.BorderMode.BTNMODE_NONE:
                        this.GetBtn_None().OccurCommanding();
                        break;
                    case PageBordersDlg.BorderMode.BTNMODE_ALLBOX:
                        this.GetBtn_AllBox().OccurCommanding();
                        break;
                    case PageBordersDlg.BorderMode.BTNMODE_SHADOWALL:
                        this.GetBtn_ShadowAll().OccurCommanding();
                        break;
                    case PageBordersDlg.BorderMode.BTNMODE_3DRULER:
                        this.GetBtn_3DRuler().OccurCommanding();
                        break;
                    case PageBordersDlg.BorderMode.BTNMODE_USER:
                        this.GetBtn_User().OccurCommanding();
                        break;
                }

                // A line style and an art border exclude each other, so the art combo is reset to
                // none and its handler is called directly to rebuild the page arrays from the line
                // style.
                Combo artBorderCombo = Find("IDC_COMBO_FillOverlay", true) as Combo;
                if (artBorderCombo != null)
                {
                    if (artBorderCombo.SelectedIndex != 0)
                    {
                        artBorderCombo.SelectedIndex = 0;
                        artBorderCombo_Commanding(artBorderCombo, null);
                    }
                }
            }

        }
        /// <summary>
        /// Shared by all four pickers. With the custom preset checked, colour changes are ignored
        /// on the border and page tabs but still apply on the shading tab.
        /// </summary>
        private void ColorPicker_CurrentColorChanged(object sender, EventArgs e)
        {
            ColorPicker picker = sender as ColorPicker;

            if (picker == null)
                return;

            if (this.CheckUserSettingType() && this.mActivePage != 2)
                return;

            // The picker Id maps to its colour button through GetButtonID; an unknown Id yields an
            // empty string and no colour is stored.
            string buttonID = this.GetButtonID(picker.Id);
            if (!string.IsNullOrEmpty(buttonID))
                this.SetButtonColorInfo(buttonID, picker.CurrentColor);

            Button btnTmp;
            string autoButtonID = this.GetAutoButtonID(picker.Id);
            // Choosing a colour unchecks the matching automatic or empty button, so the two never
            // both look selected.
            btnTmp = Find(autoButtonID, true) as Button;
            if (btnTmp != null)
                btnTmp.IsChecked = false;

            this.OnDrawPreview();
        }

        /// <summary>
        /// Clears the active tab's colour button to automatic, stores the null colour for the
        /// button mapped from this automatic button's Id, and clears its picker.
        /// </summary>
        private void AutoColor_Commanding(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                button.IsChecked = true;

                ColorButton colorButton = this.GetBtn_Color();
                if (colorButton != null)
                {
                    colorButton.ColorInfo = null;
                    colorButton.Caption = HwordApp.StringManager.GetString("IDS_AutoColor");

                    string buttonID = this.GetButtonID(button.Id);
                    // The stored colour is taken from the colour button just set to null, so
                    // SetButtonColorInfo writes a null colour into the set and onto every edge
                    // that is on.
                    if (!string.IsNullOrEmpty(buttonID))
                        this.SetButtonColorInfo(buttonID, colorButton.ColorInfo);

                    string colorpickerID = this.GetColorPickerButtonID(button.Id);
                    ColorPicker colorPicker = Find(colorpickerID, true) as ColorPicker;
                    if (colorPicker != null)
                        colorPicker.CurrentColor = null;
                }
            }

            this.OnDrawPreview();
        }

        /// <summary>
        /// Removes the fill colour item instead of storing a null colour, and raises the
        /// none-colour flag so the empty fill stays distinct from an automatic colour.
        /// </summary>
        private void EmptyColor_Commanding(object sender, EventArgs e)
        {
            if (base.Set.ItemExist((int)PageBordersDlg.ItemId.IDC_BUTTON_FillColor) == true)
            {
                base.Set.RemoveItem((int)PageBordersDlg.ItemId.IDC_BUTTON_FillColor);
            }

            // The colour button is found by walking up from the clicked control through
            // GetParentColorButton; if no ancestor is a ColorButton, only the item removal and
            // redraw happen.
            ColorButton colorButton = this.GetParentColorButton(sender as View);
            if (colorButton != null)
            {
                colorButton.ColorInfo = null;
                colorButton.Caption = HwordApp.StringManager.GetString("IDS_None");
                base.Set.SetInt((int)PageBordersDlg.ItemId.ID_SHADING_COLOR_NONECOLOR2NONECOLOR, 5, 1);

                Button autoButton = sender as Button;
                if (autoButton != null)
                {
                    autoButton.IsChecked = true;
                }

                string colorpickerID = this.GetColorPickerButtonID(autoButton.Id);
                ColorPicker colorPicker = this.Find(colorpickerID, true) as ColorPicker;
                if (colorPicker != null)
                    colorPicker.CurrentColor = null;
            }

            this.OnDrawPreview();
        }

        /// <summary>
        /// In custom mode the return below leaves the method before the redraw, so a width change
        /// then has no effect on the arrays or the preview.
        /// </summary>
        private void widthCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo != null)
            {
                if (this.CheckUserSettingType() == true)
                    return;

                // The copy only serves to test flags; line sizes are written straight into the
                // member arrays of the active tab.
                int borderCnt = mBorder.Length;
                int[] border = new int[borderCnt];
                if (this.mActivePage == 1)
                {
                    this.mPageBorder.CopyTo(border, 0);
                }
                else
                {
                    this.mBorder.CopyTo(border, 0);
                }
                for (int i = 0; i < borderCnt; i++)
                {
                    // Every entry that is not negative gets the new width, including edges that
                    // are currently off; entries holding -1 keep their old size.
                    if (border[i] < 0)
                        continue;

                    int selIndex = combo.SelectedIndex;
                    float curBorderWidth = (float)combo.GetItemData(selIndex);
                    // For example, an item of 2.25 pt gives 45.
                    int nBorderWidth = (int)(curBorderWidth * 20);   // 단위 변환(pt -> 1/20 pt)

                    if (this.mActivePage == 1)
                    {
                        this.mPageBorderLineSize[i] = nBorderWidth;
                    }
                    else
                    {
                        this.mBorderLineSize[i] = nBorderWidth;
                    }
                }
            }
            this.OnDrawPreview();
        }

        /// <summary>
        /// Applies the deco spin to the page edges. It acts only on the page tab and only on edges
        /// whose style is not STYLE_NONE; those get 0 instead.
        /// </summary>
        private void pageBorderDecoWidth_Commanding(object sender, EventArgs e)
        {
            Spin spin = sender as Spin;
            if (spin == null)
                return;

            if (this.mActivePage == 1)
            {
                int borderCnt = this.mPageBorderLineSize.Length;
                for (int i = 0; i < borderCnt; i++)
                {
                    // "없음" 선택되어 있는 경우 적용하지 않음
                    if (this.mPageBorderLineStyle[i] != (int)PageBordersDlg.BorderStyle.STYLE_NONE)
                        this.mPageBorderLineSize[i] = (float)spin.Cur * 20;
                    else
                        this.mPageBorderLineSize[i] = 0;
                }
            }
            this.OnDrawPreview();
        }

        /// <summary>
        /// On the page tab, switches between an art border and a line border. Any art item spreads
        /// the art style to the four sides; none rebuilds the sides from the line-style and width
        /// combos.
        /// </summary>
        private void artBorderCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null)
                return;
            if (this.mActivePage == 1)
            {
                int index = combo.SelectedIndex;
                int borderStyle = (int)combo.GetItemData(index);
                if (borderStyle != (int)PageBordersDlg.BorderStyle.STYLE_NONE)
                {
                    // art 양식
                    this.SetArtBorder(true);
                    // The table is indexed by art combo position and gives the deco width in
                    // points; position 2 gives 12, stored below as 240. Position 0 never reaches
                    // this line because it carries STYLE_NONE.
                    int[] artBorderWidth = { 0, 31, 12, 31, 12, 16, 8, 6, 12, 14, 31, 7, 10, 20 };  // combo index에 따른 pt값
                    this.mPageBorderDecoWidth.Cur = artBorderWidth[index];
                    float nSize_ = (float)this.mPageBorderDecoWidth.Cur * 20;
                    int borderCnt = this.mPageBorderLineStyle.Length;
                    for (int i = 0; i < borderCnt; i++)
                    {
                        // Entries 4 to 7 (inside lines and diagonals) are cleared so that only the
                        // four outer sides carry the art.
                        if (i <= 3) // art 양식은 4방향 일괄 적용
                        {
                            this.mPageBorderLineStyle[i] = borderStyle;
                            this.mPageBorderLineSize[i] = nSize_;
                        }
                        else
                        {
                            // art 양식 선택할 경우 대각선은 None 상태
                            this.mPageBorderLineStyle[i] = 0;
                            this.mPageBorderLineSize[i] = 0;
                        }
                    }

                    // With no preset applied the art would have no edges to show on, so the box
                    // preset is applied through the box button.
                    if (this.mBorderMode == PageBordersDlg.BorderMode.BTNMODE_NONE)
                    {
                        this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_ALLBOX;
                        this.GetBtn_AllBox().OccurCommanding();
                    }
                }
                else // none
                {
                    // 테두리 양식
                    if (this.mBorderTypeCombo == null)
                        return;

                    // Back in line-style mode, the width combo and colour button return before the
                    // sides are rebuilt below.
                    this.SetArtBorder(false);

                    // SetArtBorder(true) leaves the line-style combo with no selection, so
                    // position 0 is restored before its style code is read.
                    if (this.mBorderTypeCombo.SelectedIndex == -1)
                        this.mBorderTypeCombo.SelectedIndex = 0;

                    index = this.mBorderTypeCombo.SelectedIndex;
                    borderStyle = (int)this.mBorderTypeCombo.GetItemData(index);
                    index = this.mWidthCombo.SelectedIndex;
                    float curBorderWidth = (float)this.mWidthCombo.GetItemData(index);
                    int nBorderWidth = (int)(curBorderWidth * 20);   // 단위 변환(pt -> 1/20 pt)
                    int itemCnt = this.mPageBorderLineStyle.Length;
                    for (int i = 0; i < itemCnt; i++)
                    {
                        // Only edges flagged on get the style and width; the others are cleared to
                        // style 0 and size 0.
                        if (this.mPageBorder[i] == 1)
                        {
                            this.mPageBorderLineStyle[i] = borderStyle;
                            this.mPageBorderLineSize[i] = nBorderWidth;
                        }
                        else
                        {
                            this.mPageBorderLineStyle[i] = 0;
                            this.mPageBorderLineSize[i] = 0;
                        }
                    }
                }
            }
            this.OnDrawPreview();
        }

        /// <summary>
        /// Maps an edge button Id to an edge and toggles it through SetBorderStatus. The border
        /// tab's diagonal-down and the page tab's All button both map to TL2BR.
        /// </summary>
        private void BtnBorderLine_Commanding(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                switch (button.Id)
                {
                    case "IDC_BUTTON_DiagonalUp":
                        this.SetBorderStatus(PageBordersDlg.BorderType.TR2BL);
                        break;
                    case "IDC_BUTTON_Left":
                    case "IDC_BUTTON_PAGE_Left":
                        this.SetBorderStatus(PageBordersDlg.BorderType.LEFT);
                        break;
                    case "IDC_BUTTON_Vertical":
                    case "IDC_BUTTON_PAGE_Vertical":
                        this.SetBorderStatus(PageBordersDlg.BorderType.INSIDE_V);
                        break;
                    case "IDC_BUTTON_Right":
                    case "IDC_BUTTON_PAGE_Right":
                        this.SetBorderStatus(PageBordersDlg.BorderType.RIGHT);
                        break;
                    case "IDC_BUTTON_TileAlignTop":
                    case "IDC_BUTTON_PAGE_TileAlignTop":
                        this.SetBorderStatus(PageBordersDlg.BorderType.TOP);
                        break;
                    case "IDC_BUTTON_Horizontal":
                    case "IDC_BUTTON_PAGE_Horizontal":
                        this.SetBorderStatus(PageBordersDlg.BorderType.INSIDE_H);
                        break;
                    case "IDC_BUTTON_TileAlignBottom":
                    case "IDC_BUTTON_PAGE_TileAlignBottom":
                        this.SetBorderStatus(PageBordersDlg.BorderType.BOTTOM);
                        break;
                    case "IDC_BUTTON_DiagonalDown":
                    case "IDC_BUTTON_PAGE_All":
                        this.SetBorderStatus(PageBordersDlg.BorderType.TL2BR);
                        break;
                }
            }
            this.OnDrawPreview();
        }

        /// <summary>
        /// Marks the clicked preset as checked before ChangedBorderType reads the checked states,
        /// then redraws.
        /// </summary>
        private void BtnBorderLineSet_Commanding(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                button.IsChecked = true;
            }
            this.ChangedBorderType(button.Id);
            this.OnDrawPreview();
        }

        /// <summary>
        /// Spacing values already reach the set through the binding; this only redraws so the
        /// preview follows.
        /// </summary>
        private void SpinSpace_Commanding(object sender, EventArgs e)
        {
            this.OnDrawPreview();
        }

        /// <summary>
        /// Both offset radios share this handler. From text, the page spacing becomes 20 top and
        /// bottom and 80 left and right with offset item 1; from the page edge, all four become 480
        /// with offset item 0. Header and footer checks are enabled only for text.
        /// </summary>
        private void RadioOffsetFrom_Commanding(object sender, EventArgs e)
        {
            Radio radio = sender as Radio;
            if (radio != null)
            {
                if (radio.Id == "IDC_RADIO_EditText") // 문구
                {
                    this.mPageSpinTop.Cur = 20;
                    this.mPageSpinBottom.Cur = 20;
                    this.mPageSpinLeft.Cur = 80;
                    this.mPageSpinRight.Cur = 80;
                    base.Set.SetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDER_OFFSET_FROM, 5, 1);

                    if (this.mFooter != null)
                        this.mFooter.IsEnabled = true;
                    if (this.mHeader != null)
                        this.mHeader.IsEnabled = true;
                }
                else // 용지 테두리
                {
                    this.mPageSpinTop.Cur = 480;
                    this.mPageSpinBottom.Cur = 480;
                    this.mPageSpinLeft.Cur = 480;
                    this.mPageSpinRight.Cur = 480;
                    base.Set.SetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDER_OFFSET_FROM, 5, 0);

                    if (this.mFooter != null)
                        this.mFooter.IsEnabled = false;
                    if (this.mHeader != null)
                        this.mHeader.IsEnabled = false;
                }
            }
            this.OnDrawPreview();
        }

        /// <summary>
        /// Stores the pattern value for the chosen position, not the position itself. Position 0
        /// (VAL_CLEAR) disables the hatch colour and its label, and a null hatch colour shows the
        /// automatic caption.
        /// </summary>
        private void HatchStyle_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo != null)
            {
                base.Set.SetInt((int)PageBordersDlg.ItemId.IDC_COMBO_HatchStyle, 5, this.GetPetternStyleValue(combo.SelectedIndex));
                ColorButton colorButton = this.Find("IDC_BUTTON_HatchColor", true) as ColorButton;
                if (colorButton != null)
                {
                    if (combo.SelectedIndex == 0)
                        colorButton.IsEnabled = false;
                    else
                        colorButton.IsEnabled = true;

                    if (colorButton.ColorInfo == null)
                        colorButton.Caption = HwordApp.StringManager.GetString("IDS_AutoColor");

                    Label name = this.Find("IDC_HatchColorName", true) as Label;
                    if (name != null)
                    {

                        name.IsEnabled = colorButton.IsEnabled;
                    }
                }
            }
            this.OnDrawPreview();
        }
        /// <summary>
        /// Converts the combo position back to an ApplyTo value before storing it, the reverse of
        /// the mapping used when the combo was filled.
        /// </summary>
        private void ApplyToShade_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo != null)
            {
                base.Set.SetInt((int)PageBordersDlg.ItemId.IDC_COMBO_ShadeApplyTo, 5, this.GetApplyToValue(combo.SelectedIndex));
            }
            this.OnDrawPreview();
        }

        /// <summary>
        /// Every edge and preset getter returns the border tab's control when mActivePage is 0 and
        /// the page tab's control otherwise, so on the shading tab they return page controls.
        /// </summary>
        private Button GetBtn_LineDiaUp()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_DiagonalUp", true) as Button;
            return this.Find("IDC_BUTTON_Diagonal1", true) as Button;
        }

        private Button GetBtn_LineLeft()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_Left", true) as Button;
            return this.Find("IDC_BUTTON_PAGE_Left", true) as Button;
        }

        private Button GetBtn_LineVertical()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_Vertical", true) as Button;
            return this.Find("IDC_BUTTON_PAGE_Vertical", true) as Button;
        }

        private Button GetBtn_LineRight()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_Right", true) as Button;
            return this.Find("IDC_BUTTON_PAGE_Right", true) as Button;
        }

        private Button GetBtn_LineTop()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_TileAlignTop", true) as Button;
            return this.Find("IDC_BUTTON_PAGE_TileAlignTop", true) as Button;
        }

        private Button GetBtn_LineHorizontal()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_Horizontal", true) as Button;
            return this.Find("IDC_BUTTON_PAGE_Horizontal", true) as Button;
        }

        private Button GetBtn_LineBottom()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_TileAlignBottom", true) as Button;
            return this.Find("IDC_BUTTON_PAGE_TileAlignBottom", true) as Button;
        }

        private Button GetBtn_LineDiaDown()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_DiagonalDown", true) as Button;
            // On the page tab the diagonal-down slot is the All button, which is why TL2BR stands
            // for the whole page box there.
            return this.Find("IDC_BUTTON_PAGE_All", true) as Button;
        }

        /// <summary>
        /// Preset getters follow the same tab rule; ChangedBorderType and the status matching check
        /// these buttons' IsChecked to decide the preset.
        /// </summary>
        private Button GetBtn_None()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_None", true) as Button;
            return this.Find("IDC_BUTTON_PAGE_SET_None", true) as Button;
        }

        private Button GetBtn_AllBox()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_All", true) as Button;
            return this.Find("IDC_BUTTON_PAGE_SET_All", true) as Button;
        }

        private Button GetBtn_ShadowAll()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_Shadow", true) as Button;
            return this.Find("IDC_BUTTON_PAGE_SET_Shadow", true) as Button;
        }

        private Button GetBtn_3DRuler()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_3D", true) as Button;
            return this.Find("IDC_BUTTON_PAGE_SET_3D", true) as Button;
        }

        private Button GetBtn_User()
        {
            if (this.mActivePage == 0)
                return this.Find("IDC_BUTTON_Custom", true) as Button;
            return this.Find("IDC_BUTTON_PAGE_SET_Custom", true) as Button;
        }

        /// <summary>
        /// On the page tab this returns the art combo whenever an art item is chosen, so callers
        /// read an art style code; SetBorderStatus relies on that by comparing the result with the
        /// art combo.
        /// </summary>
        private Combo GetCombo_BorderType()
        {
            if (this.mActivePage == 1)
            {
                Combo artBorderCombo = this.Find("IDC_COMBO_FillOverlay", true) as Combo;
                if (artBorderCombo != null && artBorderCombo.SelectedIndex > 0)
                    return this.Find("IDC_COMBO_FillOverlay", true) as Combo;
                return this.Find("IDC_COMBO_PageBordersKind", true) as Combo;
            }
            return this.Find("IDC_COMBO_LayoutWsKind", true) as Combo;
        }

        private Combo GetCombo_Width()
        {
            if (this.mActivePage == 1)
                return this.Find("IDC_COMBO_PAGE_PenWidth", true) as Combo;
            return this.Find("IDC_COMBO_PenWidth", true) as Combo;
        }

        /// <summary>
        /// Tab 1 gives the page colour button, tab 2 the hatch colour button and tab 0 the border
        /// colour button.
        /// </summary>
        private ColorButton GetBtn_Color()
        {
            if (this.mActivePage == 1)
                return this.Find("IDC_BUTTON_PAGE_PageBordersColor", true) as ColorButton;
            if (this.mActivePage == 2)
                return this.Find("IDC_BUTTON_HatchColor", true) as ColorButton;
            return this.Find("IDC_BUTTON_BordersColor", true) as ColorButton;
        }

        /// <summary>
        /// On the border and page tabs, sends the chosen style and width combo positions and the
        /// line colour to the engine site proxy before the base handling. A position of -1 is not
        /// sent, and nothing is sent from the shading tab.
        /// </summary>
        protected override void OnOK()
        {
            int borderTypeIndex = -1;
            int borderWidthIndex = -1;
            if (this.mActivePage == 0)
            {
                Combo typeCombo = this.Find("IDC_COMBO_LayoutWsKind", true) as Combo;
                if (typeCombo != null)
                    borderTypeIndex = typeCombo.SelectedIndex;
                Combo widthCombo = this.Find("IDC_COMBO_PenWidth", true) as Combo;
                if (widthCombo != null)
                    borderWidthIndex = widthCombo.SelectedIndex;
            }
            else if (this.mActivePage == 1)
            {
                if (this.mBorderTypeCombo != null)
                    borderTypeIndex = this.mBorderTypeCombo.SelectedIndex;
                if (this.mWidthCombo != null)
                    borderWidthIndex = this.mWidthCombo.SelectedIndex;
            }

            if (this.mActivePage < 2)
            {
                if (borderTypeIndex != -1)
                    HwordApp.Instance.EngineSiteProxy.SetProperty(11u, borderTypeIndex);
                if (borderWidthIndex != -1)
                    HwordApp.Instance.EngineSiteProxy.SetProperty(14u, borderWidthIndex);

                if (this.mActivePage == 0)
                {
                    ColorButton colorButton = this.Find("IDC_BUTTON_BordersColor", true) as ColorButton;
                    if (colorButton != null)
                    {
                        // The colour is converted to a set first; if the conversion gives null, no
                        // colour property is sent.
                        TalretecParameterSet colorSet = ParameterSetUtil.ToColorParameterSet(colorButton.ColorInfo);
                        if (colorSet != null)
                            HwordApp.Instance.EngineSiteProxy.SetColorProperty(13u, colorSet);
                    }
                }
                else if (this.mColorButton != null)
                {
                    TalretecParameterSet colorSet = ParameterSetUtil.ToColorParameterSet(this.mColorButton.ColorInfo);
                    if (colorSet != null)
                        HwordApp.Instance.EngineSiteProxy.SetColorProperty(13u, colorSet);
                }
            }
            base.OnOK();
        }

        /// <summary>
        /// Fills the width combo with the widths allowed for the style at the type combo's
        /// position, then selects a default. For example, position 8 lists the widths at indexes 4
        /// to 8 (1.5, 2.25, 3, 4.5 and 6 pt) and selects the third, 3 pt; position 17 lists only
        /// 0.75 and 1.5 pt and selects 0.75.
        /// </summary>
        private void InitLineWidthCombo(bool isPage)
        {
            Combo widthCombo;
            Combo typeCombo;
            if (isPage)
            {
                widthCombo = this.Find("IDC_COMBO_PAGE_PenWidth", true) as Combo;
                typeCombo = this.Find("IDC_COMBO_PageBordersKind", true) as Combo;
            }
            else
            {
                widthCombo = this.Find("IDC_COMBO_PenWidth", true) as Combo;
                typeCombo = this.Find("IDC_COMBO_LayoutWsKind", true) as Combo;
            }
            if (widthCombo == null)
                return;

            DataSource penWidthSource = HwordApp.DataSourceManager.GetAt("IDD_PenWidthStyle");
            DataSource widthSource = new DataSource(HwordApp.ControlEngine);
            int allCount = penWidthSource.Count;
            int[] widthIndexes;
            int selectedIndex;
            // The switch is on the combo position, not on the style code; a position outside 0 to
            // 23, including -1, returns without touching the width combo.
            switch (typeCombo.SelectedIndex)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    widthIndexes = null;
                    selectedIndex = 1;
                    break;
                case 6:
                case 7:
                    widthIndexes = new int[] { 0, 1, 2, 4, 5, 6 };
                    selectedIndex = 1;
                    break;
                case 8:
                case 9:
                case 10:
                    widthIndexes = new int[] { 4, 5, 6, 7, 8 };
                    selectedIndex = 2;
                    break;
                case 11:
                case 12:
                case 14:
                case 15:
                case 16:
                    widthIndexes = null;
                    selectedIndex = 6;
                    break;
                case 13:
                    widthIndexes = null;
                    // Position 13 lists every entry of the width source except the last.
                    allCount--;
                    selectedIndex = 6;
                    break;
                case 17:
                    widthIndexes = new int[] { 2, 4 };
                    selectedIndex = 0;
                    break;
                case 18:
                    widthIndexes = new int[] { 2 };
                    selectedIndex = 0;
                    break;
                case 19:
                    widthIndexes = new int[] { 6 };
                    selectedIndex = 0;
                    break;
                case 20:
                case 21:
                    widthIndexes = new int[] { 2, 4, 5, 6, 7, 8 };
                    selectedIndex = 3;
                    break;
                case 22:
                case 23:
                    widthIndexes = null;
                    selectedIndex = 2;
                    break;
                default:
                    return;
            }

            // A null index list means all entries from 0 up to allCount; otherwise only the listed
            // entries appear, in that order.
            if (widthIndexes == null)
            {
                for (int i = 0; i < allCount; i++)
                    widthSource.Add(this.CreateBorderWidthData(i));
            }
            else
            {
                foreach (int widthIndex in widthIndexes)
                    widthSource.Add(this.CreateBorderWidthData(widthIndex));
            }
            widthCombo.ItemsSource = widthSource;
            // The default selection is a position in the new list, not an index into the full
            // width table.
            widthCombo.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Builds one width item: caption and image are taken from the shared width source at the
        /// same index, and the Tag carries the width in points, so index 4 gives 1.5. The points
        /// table has nine entries, so index must stay between 0 and 8.
        /// </summary>
        private Data CreateBorderWidthData(int index)
        {
            float[] borderWidths = { 0.25f, 0.5f, 0.75f, 1f, 1.5f, 2.25f, 3f, 4.5f, 6f };
            DataSource penWidthSource = HwordApp.DataSourceManager.GetAt("IDD_PenWidthStyle");
            Data sourceData = penWidthSource.GetAt(index);
            Data data = new Data(sourceData.Caption, sourceData.Image);
            data.Tag = borderWidths[index];
            return data;
        }

        /// <summary>
        /// True only when the active tab's custom preset is checked; a null check state counts as
        /// false.
        /// </summary>
        private bool CheckUserSettingType()
        {
            Button customButton;
            if (this.mActivePage == 1)
                customButton = this.Find("IDC_BUTTON_PAGE_SET_Custom", true) as Button;
            else
                customButton = this.Find("IDC_BUTTON_Custom", true) as Button;
            return customButton.IsChecked == true;
        }

        /// <summary>
        /// Hit-tests a point against the preview rect in a fixed order: top band (-5 to +10 px),
        /// bottom, left and right bands (±10 px), then the vertical and horizontal centre lines (±7
        /// px). With 200 × 100, (5, 5) is TOP because top is tested before left, (100, 50) is
        /// INSIDE_V, and (60, 50) is INSIDE_H.
        /// </summary>
        private PageBordersDlg.BorderType GetSelectedBorderType(System.Windows.Point mouse, System.Windows.Rect rect)
        {
            double x = mouse.X;
            double y = mouse.Y;
            double centerX = rect.Left + (rect.Right - rect.Left) / 2;
            double centerY = rect.Top + (rect.Bottom - rect.Top) / 2;

            if (rect.Top - 5 <= y && y <= rect.Top + 10 && rect.Left <= x && x <= rect.Right)
                return PageBordersDlg.BorderType.TOP;
            if (rect.Bottom - 10 <= y && y <= rect.Bottom + 10 && rect.Left <= x && x <= rect.Right)
                return PageBordersDlg.BorderType.BOTTOM;
            if (rect.Left - 10 <= x && x <= rect.Left + 10 && rect.Top <= y && y <= rect.Bottom)
                return PageBordersDlg.BorderType.LEFT;
            if (rect.Right - 10 <= x && x <= rect.Right + 10 && rect.Top <= y && y <= rect.Bottom)
                return PageBordersDlg.BorderType.RIGHT;
            if (centerX - 7 <= x && x <= centerX + 7 && rect.Top <= y && y <= rect.Bottom)
                return PageBordersDlg.BorderType.INSIDE_V;
            if (centerY - 7 <= y && y <= centerY + 7 && rect.Left <= x && x <= rect.Right)
                return PageBordersDlg.BorderType.INSIDE_H;
            // For a text target any click within 5 px of the box counts as TOP, and
            // SetBorderStatus then toggles all four sides together.
            if (this.mApplyTo == (int)PageBordersDlg.ApplyTo.TEXT && rect.Top - 5 <= y && y <= rect.Bottom + 5 && rect.Left - 5 <= x && x <= rect.Right + 5)
                return PageBordersDlg.BorderType.TOP;
            return PageBordersDlg.BorderType.COUNT;
        }

        /// <summary>
        /// Applies the preset named by ctrlID to the active tab. It checks or unchecks the edge
        /// buttons, sets the per-edge flags, styles, widths and colours, and writes the shadow and
        /// frame items; the custom preset only syncs the edge buttons from the arrays it already
        /// has.
        /// </summary>
        private void ChangedBorderType(string ctrlID)
        {
            bool isChecked = false;
            int applyTo = this.mApplyTo;
            int borderStyle = 0;
            int selIndex = 0;
            bool isArtBorder = false;
            Combo typeCombo;
            // On the page tab a chosen art item wins over the line-style combo, and widths then
            // come from the deco spin.
            if (this.mActivePage == 1)
            {
                typeCombo = this.Find("IDC_COMBO_FillOverlay", true) as Combo;
                if (typeCombo == null || typeCombo.SelectedIndex == 0)
                    typeCombo = this.Find("IDC_COMBO_PageBordersKind", true) as Combo;
                else
                    isArtBorder = true;
            }
            else
            {
                typeCombo = this.Find("IDC_COMBO_LayoutWsKind", true) as Combo;
            }
            if (typeCombo == null)
                return;

            selIndex = typeCombo.SelectedIndex;
            // A negative selection, such as the one SetArtBorder(true) leaves on the line-style
            // combo, is reset to position 0 before the style code is read.
            if (selIndex < 0)
            {
                selIndex = 0;
                typeCombo.SelectedIndex = 0;
            }
            borderStyle = (int)typeCombo.GetItemData(selIndex);

            int borderCnt = this.mBorder.Length;
            int[] border = new int[borderCnt];
            float[] lineSize = new float[borderCnt];
            int[] lineStyle = new int[borderCnt];
            ColorInfo[] colorInfos = new ColorInfo[borderCnt];
            if (this.mActivePage == 1)
            {
                this.mPageBorder.CopyTo(border, 0);
                this.mPageBorderLineSize.CopyTo(lineSize, 0);
                this.mPageBorderLineStyle.CopyTo(lineStyle, 0);
                this.mPageBorderColorInfo.CopyTo(colorInfos, 0);
            }
            else
            {
                this.mBorder.CopyTo(border, 0);
                this.mBorderLineSize.CopyTo(lineSize, 0);
                this.mBorderLineStyle.CopyTo(lineStyle, 0);
                this.mBorderColorInfo.CopyTo(colorInfos, 0);
            }

            // None leaves isChecked false; box, shadow and 3D set it true; custom leaves it
            // untouched because the custom path below never reads it.
            if (ctrlID == "IDC_BUTTON_None" || ctrlID == "IDC_BUTTON_PAGE_SET_None")
            {
                isChecked = false;
                this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_NONE;
            }
            else if (ctrlID == "IDC_BUTTON_Custom" || ctrlID == "IDC_BUTTON_PAGE_SET_Custom")
            {
                this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_USER;
            }
            else
            {
                if (ctrlID == "IDC_BUTTON_All" || ctrlID == "IDC_BUTTON_PAGE_SET_All")
                    this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_ALLBOX;
                else if (ctrlID == "IDC_BUTTON_Shadow" || ctrlID == "IDC_BUTTON_PAGE_SET_Shadow")
                    this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_SHADOWALL;
                else if (ctrlID == "IDC_BUTTON_3D" || ctrlID == "IDC_BUTTON_PAGE_SET_3D")
                    this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_3DRULER;
                isChecked = true;
            }

            // Cell and table targets are the only ones where inside lines can come from a preset.
            bool isTableOrCell = applyTo == (int)PageBordersDlg.ApplyTo.TABLE || applyTo == (int)PageBordersDlg.ApplyTo.CELL;
            if (ctrlID != "IDC_BUTTON_Custom" && ctrlID != "IDC_BUTTON_PAGE_SET_Custom")
            {
                this.GetBtn_LineTop().IsChecked = isChecked;
                this.GetBtn_LineBottom().IsChecked = isChecked;
                this.GetBtn_LineLeft().IsChecked = isChecked;
                this.GetBtn_LineRight().IsChecked = isChecked;

                // Inside-line buttons are checked only on the border tab for a cell or table
                // target with the shadow or 3D preset checked, and only where the line is offered
                // or the target is the whole table; every other case clears them.
                if (isTableOrCell && (this.GetBtn_ShadowAll().IsChecked == true || this.GetBtn_3DRuler().IsChecked == true))
                {
                    if (this.mActivePage == 0)
                    {
                        if (this.mIncludeHBorderLine == 1 || applyTo == (int)PageBordersDlg.ApplyTo.TABLE)
                            this.GetBtn_LineHorizontal().IsChecked = true;
                        if (this.mIncludeVBorderLine == 1 || applyTo == (int)PageBordersDlg.ApplyTo.TABLE)
                            this.GetBtn_LineVertical().IsChecked = true;
                    }
                }
                else
                {
                    this.GetBtn_LineHorizontal().IsChecked = false;
                    this.GetBtn_LineVertical().IsChecked = false;
                }

                // On the page tab the diagonal-down slot is the All button, so it follows the
                // preset, while on the border tab presets never set a diagonal.
                if (this.mActivePage == 1)
                    this.GetBtn_LineDiaDown().IsChecked = isChecked;
                else
                    this.GetBtn_LineDiaDown().IsChecked = false;
                this.GetBtn_LineDiaUp().IsChecked = false;

                if ((ctrlID == "IDC_BUTTON_All" || ctrlID == "IDC_BUTTON_PAGE_All") && this.mIsApplyTable && this.mActivePage == 0)
                {
                    this.GetBtn_LineHorizontal().IsChecked = false;
                    this.GetBtn_LineVertical().IsChecked = false;
                }

                // Flags per preset: none clears all eight, box sets the four outer sides, and
                // shadow or 3D set the outer sides plus any inside line that is offered. On the
                // border tab a paragraph target with mIsInsideH 1 also gets the inside horizontal
                // line.
                switch (this.mBorderMode)
                {
                    case PageBordersDlg.BorderMode.BTNMODE_NONE:
                        for (int i = 0; i < 8; i++)
                            border[i] = 0;
                        break;
                    case PageBordersDlg.BorderMode.BTNMODE_ALLBOX:
                        for (int i = 0; i < 8; i++)
                            border[i] = i < 4 ? 1 : 0;
                        break;
                    case PageBordersDlg.BorderMode.BTNMODE_SHADOWALL:
                    case PageBordersDlg.BorderMode.BTNMODE_3DRULER:
                        for (int i = 0; i < 8; i++)
                        {
                            if (i < 4)
                                border[i] = 1;
                            else if ((i == 4 && this.mIncludeHBorderLine == 1) || (i == 5 && this.mIncludeVBorderLine == 1))
                                border[i] = 1;
                            else
                                border[i] = 0;
                        }
                        if (this.mActivePage == 0)
                        {
                            if (isTableOrCell)
                            {
                                if (this.mIncludeHBorderLine == 1)
                                    border[4] = 1;
                                if (this.mIncludeVBorderLine == 1)
                                    border[5] = 1;
                            }
                            else if (applyTo == (int)PageBordersDlg.ApplyTo.PARAGRAPH && this.mIsInsideH == 1)
                            {
                                border[4] = 1;
                            }
                        }
                        break;
                    case PageBordersDlg.BorderMode.BTNMODE_USER:
                        break;
                }

                // Widths are converted from points to twentieths; an art border uses the deco
                // spin, so 12 pt gives 240.
                int borderWidth;
                if (isArtBorder)
                {
                    borderWidth = (int)(this.mPageBorderDecoWidth.Cur * 20);
                }
                else
                {
                    selIndex = this.GetCombo_Width().SelectedIndex;
                    float curBorderWidth = (float)this.GetCombo_Width().GetItemData(selIndex);
                    borderWidth = (int)(curBorderWidth * 20);   // 단위 변환(pt -> 1/20 pt)
                }
                ColorInfo colorInfo = this.GetBtn_Color().ColorInfo;

                // All eight entries are cleared before refilling, so an edge the preset leaves off
                // ends with style 0, size 0 and a null colour.
                for (int i = 0; i < 8; i++)
                {
                    lineStyle[i] = 0;
                    lineSize[i] = 0;
                    colorInfos[i] = null;
                }

                bool isBoxOr3D = this.mBorderMode == PageBordersDlg.BorderMode.BTNMODE_ALLBOX || this.mBorderMode == PageBordersDlg.BorderMode.BTNMODE_3DRULER;
                bool isBoxOrShadow = this.mBorderMode == PageBordersDlg.BorderMode.BTNMODE_ALLBOX || this.mBorderMode == PageBordersDlg.BorderMode.BTNMODE_SHADOWALL;
                for (int i = 0; i < 8; i++)
                {
                    // Inside and diagonal entries (4 and up) are filled only inside a table and
                    // never for a text or paragraph target.
                    if (!this.mIsInTable && i >= 4)
                        continue;
                    if ((applyTo == (int)PageBordersDlg.ApplyTo.TEXT || applyTo == (int)PageBordersDlg.ApplyTo.PARAGRAPH) && i >= 4)
                        continue;
                    if (border[i] != 1)
                        continue;

                    // Decides when the bottom and right sides get the reversed style so the box
                    // looks the same from outside on every side, for example a paragraph or page
                    // box, or a table box or 3D preset on the border tab.
                    bool isMirrored =
                        (applyTo == (int)PageBordersDlg.ApplyTo.TABLE && this.mActivePage != 1 && isBoxOr3D) ||
                        (applyTo == (int)PageBordersDlg.ApplyTo.CELL && (this.mIncludeVBorderLine == 1 || this.mIncludeHBorderLine == 1) && isBoxOr3D) ||
                        (applyTo == (int)PageBordersDlg.ApplyTo.CELL && this.mIncludeVBorderLine == 0 && this.mIncludeHBorderLine == 0 && this.mBorderMode == PageBordersDlg.BorderMode.BTNMODE_ALLBOX) ||
                        ((applyTo == (int)PageBordersDlg.ApplyTo.TEXT || applyTo == (int)PageBordersDlg.ApplyTo.PARAGRAPH || this.mActivePage == 1) && isBoxOrShadow);

                    int style = borderStyle;
                    // For example, THIN_THICK_SMALL_GAP (9) on a mirrored box gives 9 on top and
                    // left and 10 on bottom and right, which is the pattern CheckBoxOr3D later
                    // recognises as mirrored.
                    if (isMirrored && (i == (int)PageBordersDlg.BorderType.BOTTOM || i == (int)PageBordersDlg.BorderType.RIGHT))
                    {
                        // 아래쪽과 오른쪽은 굵기 순서를 반대로
                        switch ((PageBordersDlg.BorderStyle)borderStyle)
                        {
                            case PageBordersDlg.BorderStyle.THIN_THICK_SMALL_GAP: style = (int)PageBordersDlg.BorderStyle.THICK_THIN_SMALL_GAP; break;
                            case PageBordersDlg.BorderStyle.THICK_THIN_SMALL_GAP: style = (int)PageBordersDlg.BorderStyle.THIN_THICK_SMALL_GAP; break;
                            case PageBordersDlg.BorderStyle.THIN_THICK_MEDIUM_GAP: style = (int)PageBordersDlg.BorderStyle.THICK_THIN_MEDIUM_GAP; break;
                            case PageBordersDlg.BorderStyle.THICK_THIN_MEDIUM_GAP: style = (int)PageBordersDlg.BorderStyle.THIN_THICK_MEDIUM_GAP; break;
                            case PageBordersDlg.BorderStyle.THIN_THICK_LARGE_GAP: style = (int)PageBordersDlg.BorderStyle.THICK_THIN_LARGE_GAP; break;
                            case PageBordersDlg.BorderStyle.THICK_THIN_LARGE_GAP: style = (int)PageBordersDlg.BorderStyle.THIN_THICK_LARGE_GAP; break;
                            case PageBordersDlg.BorderStyle.THREE_D_EMBOSS: style = (int)PageBordersDlg.BorderStyle.THREE_D_ENGRAVE; break;
                            case PageBordersDlg.BorderStyle.THREE_D_ENGRAVE: style = (int)PageBordersDlg.BorderStyle.THREE_D_EMBOSS; break;
                            case PageBordersDlg.BorderStyle.OUTSET: style = (int)PageBordersDlg.BorderStyle.INSET; break;
                            case PageBordersDlg.BorderStyle.INSET: style = (int)PageBordersDlg.BorderStyle.OUTSET; break;
                        }
                    }
                    lineStyle[i] = style;
                    lineSize[i] = borderWidth;
                    colorInfos[i] = colorInfo;

                    // In the 3D preset on the border tab, a cell or table gets single inside lines
                    // of size 6 (0.3 pt), the shape SetStatusButton_MultiAreaSelected later
                    // matches as 3D.
                    if (this.mBorderMode == PageBordersDlg.BorderMode.BTNMODE_3DRULER && isTableOrCell && this.mActivePage == 0 && (i == 4 || i == 5))
                    {
                        lineSize[i] = 6;
                        lineStyle[i] = (int)PageBordersDlg.BorderStyle.SINGLE;
                    }
                }
            }
            else
            {
                // Custom branch: the arrays stay as they were and only the edge buttons are
                // synced; the inside and diagonal buttons are synced on the border tab only.
                this.GetBtn_LineTop().IsChecked = border[0] == 1;
                this.GetBtn_LineBottom().IsChecked = border[2] == 1;
                this.GetBtn_LineLeft().IsChecked = border[1] == 1;
                this.GetBtn_LineRight().IsChecked = border[3] == 1;
                if (this.mActivePage == 0)
                {
                    this.GetBtn_LineHorizontal().IsChecked = border[4] == 1;
                    this.GetBtn_LineVertical().IsChecked = border[5] == 1;
                    this.GetBtn_LineDiaDown().IsChecked = border[6] == 1;
                    this.GetBtn_LineDiaUp().IsChecked = border[7] == 1;
                }
            }

            // The temporaries replace the member contents in place, so the arrays the setter
            // events receive stay the same objects.
            if (this.mActivePage == 1)
            {
                border.CopyTo(this.mPageBorder, 0);
                lineSize.CopyTo(this.mPageBorderLineSize, 0);
                lineStyle.CopyTo(this.mPageBorderLineStyle, 0);
                colorInfos.CopyTo(this.mPageBorderColorInfo, 0);
            }
            else
            {
                border.CopyTo(this.mBorder, 0);
                lineSize.CopyTo(this.mBorderLineSize, 0);
                lineStyle.CopyTo(this.mBorderLineStyle, 0);
                colorInfos.CopyTo(this.mBorderColorInfo, 0);
            }

            // The shadow flag is 1 when the shadow preset is checked, -1 when custom is checked,
            // and 0 otherwise.
            this.mIsFrame = -1;
            this.mIsShadow = 0;
            if (this.GetBtn_ShadowAll().IsChecked.Value)
                this.mIsShadow = 1;
            else if (this.GetBtn_User().IsChecked.Value)
                this.mIsShadow = -1;

            if (this.mActivePage == 1)
            {
                base.Set.SetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_FRAME, 4, this.mIsFrame);
                base.Set.SetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_SHADOW, 4, this.mIsShadow);
                return;
            }
            base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDERLINE_FRAME, 4, this.mIsFrame);
            base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDERLINE_SHADOW, 4, this.mIsShadow);
        }

        /// <summary>
        /// Maps a picker or its automatic or empty button to the colour button they serve; any
        /// other Id gives an empty string.
        /// </summary>
        private string GetButtonID(string pickerID)
        {
            switch (pickerID)
            {
                case "IDC_COLORPICKER_BordersColor":
                case "IDC_BUTTON_BordersColorAuto":
                    return "IDC_BUTTON_BordersColor";
                case "IDC_COLORPICKER_FillColor":
                case "IDC_FillEmpty":
                    return "IDC_BUTTON_FillColor";
                case "IDC_COLORPICKER_HatchColor":
                case "IDC_BUTTON_HatchColorAuto":
                    return "IDC_BUTTON_HatchColor";
                case "IDC_COLORPICKER_PAGE_BordersColor":
                case "IDC_BUTTON_PAGE_BordersColorAuto":
                    return "IDC_BUTTON_PAGE_PageBordersColor";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps an automatic or empty button to its picker; any other Id gives an empty string,
        /// which finds no picker.
        /// </summary>
        private string GetColorPickerButtonID(string buttonID)
        {
            switch (buttonID)
            {
                case "IDC_BUTTON_BordersColorAuto":
                    return "IDC_COLORPICKER_BordersColor";
                case "IDC_FillEmpty":
                    return "IDC_COLORPICKER_FillColor";
                case "IDC_BUTTON_HatchColorAuto":
                    return "IDC_COLORPICKER_HatchColor";
                case "IDC_BUTTON_PAGE_BordersColorAuto":
                    return "IDC_COLORPICKER_PAGE_BordersColor";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps a picker to its automatic or empty button; any other Id gives an empty string,
        /// which finds no button.
        /// </summary>
        private string GetAutoButtonID(string pickerID)
        {
            switch (pickerID)
            {
                case "IDC_COLORPICKER_BordersColor":
                    return "IDC_BUTTON_BordersColorAuto";
                case "IDC_COLORPICKER_FillColor":
                    return "IDC_FillEmpty";
                case "IDC_COLORPICKER_HatchColor":
                    return "IDC_BUTTON_HatchColorAuto";
                case "IDC_COLORPICKER_PAGE_BordersColor":
                    return "IDC_BUTTON_PAGE_BordersColorAuto";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Shows the colour on the named button, stores it in the matching set item, and for border
        /// and page colours repaints every edge that is on. An Id with no colour button returns
        /// before anything is stored.
        /// </summary>
        private void SetButtonColorInfo(string buttonID, ColorInfo colorInfo)
        {
            ColorButton colorButton = this.Find(buttonID, true) as ColorButton;
            if (colorButton == null)
                return;

            colorButton.ColorInfo = colorInfo;

            int borderCnt = this.mBorder.Length;
            int[] border = new int[borderCnt];
            float[] lineSize = new float[borderCnt];
            int[] lineStyle = new int[borderCnt];
            ColorInfo[] colorInfos = new ColorInfo[borderCnt];
            if (this.mActivePage == 1)
            {
                this.mPageBorder.CopyTo(border, 0);
                this.mPageBorderLineSize.CopyTo(lineSize, 0);
                this.mPageBorderLineStyle.CopyTo(lineStyle, 0);
                this.mPageBorderColorInfo.CopyTo(colorInfos, 0);
            }
            else
            {
                this.mBorder.CopyTo(border, 0);
                this.mBorderLineSize.CopyTo(lineSize, 0);
                this.mBorderLineStyle.CopyTo(lineStyle, 0);
                this.mBorderColorInfo.CopyTo(colorInfos, 0);
            }

            TalretecParameterSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            switch (buttonID)
            {
                case "IDC_BUTTON_BordersColor":
                    base.Set.SetItemSet((int)PageBordersDlg.ItemId.ID_BORDERLINE_COLOR, colorSet);
                    break;
                case "IDC_BUTTON_FillColor":
                    base.Set.SetItemSet((int)PageBordersDlg.ItemId.IDC_BUTTON_FillColor, colorSet);
                    break;
                case "IDC_BUTTON_HatchColor":
                    base.Set.SetItemSet((int)PageBordersDlg.ItemId.IDC_BUTTON_HatchColor, colorSet);
                    break;
                case "IDC_BUTTON_PAGE_PageBordersColor":
                    base.Set.SetItemSet((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_COLOR, colorSet);
                    break;
                default:
                    // An Id not listed above stores the colour as the border line colour.
                    base.Set.SetItemSet((int)PageBordersDlg.ItemId.ID_BORDERLINE_COLOR, colorSet);
                    break;
            }
            colorSet.Dispose();
            colorSet = null;

            // Fill and hatch colours belong to shading, so they never recolour the edges; for
            // border buttons only edges with a flag above 0 take the new colour.
            if (buttonID != "IDC_BUTTON_FillColor" && buttonID != "IDC_BUTTON_HatchColor")
            {
                for (int i = 0; i < borderCnt; i++)
                {
                    if (border[i] > 0)
                        colorInfos[i] = colorInfo;
                }
            }

            if (this.mActivePage == 1)
            {
                border.CopyTo(this.mPageBorder, 0);
                lineSize.CopyTo(this.mPageBorderLineSize, 0);
                lineStyle.CopyTo(this.mPageBorderLineStyle, 0);
                colorInfos.CopyTo(this.mPageBorderColorInfo, 0);
                return;
            }
            border.CopyTo(this.mBorder, 0);
            lineSize.CopyTo(this.mBorderLineSize, 0);
            lineStyle.CopyTo(this.mBorderLineStyle, 0);
            colorInfos.CopyTo(this.mBorderColorInfo, 0);
        }

        /// <summary>
        /// Walks up the Parent chain from the given view and returns the first ColorButton found,
        /// or null when none exists or the view is null.
        /// </summary>
        private ColorButton GetParentColorButton(View view)
        {
            if (view == null)
                return null;

            ColorButton colorButton = null;
            for (; view != null; view = (View)view.Parent)
            {
                colorButton = view as ColorButton;
                if (colorButton != null)
                    break;
            }
            return colorButton;
        }

        /// <summary>
        /// Adjusts the edge buttons and spacing spins to the current target, refreshes the preset
        /// buttons' captions and images, reapplies the checked preset so the arrays match, then
        /// redraws.
        /// </summary>
        private void OnApplyTo()
        {
            if (this.mActivePage != 1)
            {
                switch (this.mApplyTo)
                {
                    case (int)PageBordersDlg.ApplyTo.TEXT:
                        {
                            this.mSpinTop.IsEnabled = false;
                            this.mSpinBottom.IsEnabled = false;
                            this.mSpinLeft.IsEnabled = false;
                            this.mSpinRight.IsEnabled = false;

                            // Text borders are all-or-nothing: if any outer side is checked, all
                            // four become checked, and inside lines and diagonals are cleared and
                            // hidden.
                            bool hasBorder = this.GetBtn_LineTop().IsChecked == true
                                || this.GetBtn_LineBottom().IsChecked == true
                                || this.GetBtn_LineLeft().IsChecked == true
                                || this.GetBtn_LineRight().IsChecked == true;
                            this.GetBtn_LineLeft().IsChecked = hasBorder;
                            this.GetBtn_LineRight().IsChecked = hasBorder;
                            this.GetBtn_LineTop().IsChecked = hasBorder;
                            this.GetBtn_LineBottom().IsChecked = hasBorder;
                            this.GetBtn_LineHorizontal().IsChecked = false;
                            this.GetBtn_LineVertical().IsChecked = false;
                            this.GetBtn_LineDiaUp().IsChecked = false;
                            this.GetBtn_LineDiaDown().IsChecked = false;
                            this.GetBtn_LineHorizontal().Visibility = AttrType.Visibility.Collapsed;
                            this.GetBtn_LineVertical().Visibility = AttrType.Visibility.Collapsed;
                            this.GetBtn_LineDiaUp().Visibility = AttrType.Visibility.Collapsed;
                            this.GetBtn_LineDiaDown().Visibility = AttrType.Visibility.Collapsed;
                        }
                        break;
                    case (int)PageBordersDlg.ApplyTo.PARAGRAPH:
                        this.mSpinTop.IsEnabled = true;
                        this.mSpinBottom.IsEnabled = true;
                        this.mSpinLeft.IsEnabled = true;
                        this.mSpinRight.IsEnabled = true;
                        this.GetBtn_LineHorizontal().IsChecked = false;
                        this.GetBtn_LineVertical().IsChecked = false;
                        this.GetBtn_LineDiaUp().IsChecked = false;
                        this.GetBtn_LineDiaDown().IsChecked = false;
                        this.GetBtn_LineHorizontal().Visibility = AttrType.Visibility.Collapsed;
                        this.GetBtn_LineVertical().Visibility = AttrType.Visibility.Collapsed;
                        this.GetBtn_LineDiaUp().Visibility = AttrType.Visibility.Collapsed;
                        this.GetBtn_LineDiaDown().Visibility = AttrType.Visibility.Collapsed;
                        break;
                    case (int)PageBordersDlg.ApplyTo.CELL:
                        {
                            this.mSpinTop.IsEnabled = false;
                            this.mSpinBottom.IsEnabled = false;
                            this.mSpinLeft.IsEnabled = false;
                            this.mSpinRight.IsEnabled = false;
                            // For a cell target the inside-line options come from the cell items,
                            // replacing the values read at start; the table target below uses the
                            // table items in the same way.
                            this.mIncludeHBorderLine = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_BORDER_STATUS_BORDER_INCLUDE_CELL_INSIDE_H_BORDERLINE);
                            this.mIncludeVBorderLine = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_BORDER_STATUS_BORDER_INCLUDE_CELL_INSIDE_V_BORDERLINE);

                            this.GetBtn_LineHorizontal().Visibility = this.mIncludeHBorderLine == 1 ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
                            this.GetBtn_LineVertical().Visibility = this.mIncludeVBorderLine == 1 ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
                            this.GetBtn_LineDiaUp().Visibility = AttrType.Visibility.Visible;
                            this.GetBtn_LineDiaDown().Visibility = AttrType.Visibility.Visible;

                            // An inside button is checked when its line is offered and either
                            // flagged on or carrying a style other than 0 and 196.
                            this.GetBtn_LineHorizontal().IsChecked = this.mIncludeHBorderLine == 1
                                && (this.mBorder[4] == 1 || (this.mBorderLineStyle[4] != 0 && this.mBorderLineStyle[4] != 196));
                            this.GetBtn_LineVertical().IsChecked = this.mIncludeVBorderLine == 1
                                && (this.mBorder[5] == 1 || (this.mBorderLineStyle[5] != 0 && this.mBorderLineStyle[5] != 196));

                            int index = this.GetCombo_BorderType().SelectedIndex;
                            PageBordersDlg.BorderStyle borderStyle = (PageBordersDlg.BorderStyle)this.GetCombo_BorderType().GetItemData(index);
                            // Diagonals are enabled only for SINGLE, DASHED, DOT_DASH,
                            // DOT_DOT_DASH and DOUBLE_LINE.
                            bool isDiagonalEnabled = borderStyle == PageBordersDlg.BorderStyle.SINGLE
                                || borderStyle == PageBordersDlg.BorderStyle.DASHED
                                || borderStyle == PageBordersDlg.BorderStyle.DOT_DASH
                                || borderStyle == PageBordersDlg.BorderStyle.DOT_DOT_DASH
                                || borderStyle == PageBordersDlg.BorderStyle.DOUBLE_LINE;
                            this.GetBtn_LineDiaUp().IsEnabled = isDiagonalEnabled;
                            this.GetBtn_LineDiaDown().IsEnabled = isDiagonalEnabled;
                            this.mIsShadow = 0;
                        }
                        break;
                    case (int)PageBordersDlg.ApplyTo.TABLE:
                        {
                            this.mIncludeHBorderLine = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_BORDER_STATUS_BORDER_INCLUDE_TABLE_INSIDE_H_BORDERLINE);
                            this.mIncludeVBorderLine = base.Set.GetInt((int)PageBordersDlg.ItemId.ID_BORDER_STATUS_BORDER_INCLUDE_TABLE_INSIDE_V_BORDERLINE);
                            this.mSpinTop.IsEnabled = false;
                            this.mSpinBottom.IsEnabled = false;
                            this.mSpinLeft.IsEnabled = false;
                            this.mSpinRight.IsEnabled = false;

                            this.GetBtn_LineHorizontal().IsChecked = this.mIncludeHBorderLine == 1
                                && (this.mBorder[4] == 1 || (this.mBorderLineStyle[4] != 0 && this.mBorderLineStyle[4] != 196));
                            this.GetBtn_LineVertical().IsChecked = this.mIncludeVBorderLine == 1
                                && (this.mBorder[5] == 1 || (this.mBorderLineStyle[5] != 0 && this.mBorderLineStyle[5] != 196));

                            this.GetBtn_LineHorizontal().Visibility = this.mIncludeHBorderLine == 1 ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
                            this.GetBtn_LineVertical().Visibility = this.mIncludeVBorderLine == 1 ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
                            this.mIsShadow = 0;

                            int index = this.GetCombo_BorderType().SelectedIndex;
                            PageBordersDlg.BorderStyle borderStyle = (PageBordersDlg.BorderStyle)this.GetCombo_BorderType().GetItemData(index);
                            bool isDiagonalEnabled = borderStyle == PageBordersDlg.BorderStyle.SINGLE
                                || borderStyle == PageBordersDlg.BorderStyle.DASHED
                                || borderStyle == PageBordersDlg.BorderStyle.DOT_DASH
                                || borderStyle == PageBordersDlg.BorderStyle.DOT_DOT_DASH
                                || borderStyle == PageBordersDlg.BorderStyle.DOUBLE_LINE;
                            this.GetBtn_LineDiaUp().IsEnabled = isDiagonalEnabled;
                            this.GetBtn_LineDiaDown().IsEnabled = isDiagonalEnabled;
                        }
                        break;
                }
            }
            else
            {
                // The page tab has no inside lines or up diagonal; only the All button in the
                // diagonal-down slot stays visible.
                this.GetBtn_LineHorizontal().Visibility = AttrType.Visibility.Collapsed;
                this.GetBtn_LineVertical().Visibility = AttrType.Visibility.Collapsed;
                this.GetBtn_LineDiaUp().Visibility = AttrType.Visibility.Collapsed;
                this.GetBtn_LineDiaDown().Visibility = AttrType.Visibility.Visible;
            }

            this.SetBtnCaptionImage_None();
            this.SetBtnCaptionImage_Box();
            this.SetBtnCaptionImage_AllShadow();
            this.SetBtnCaptionImage_3DMarking();
            this.SetBtnCaptionImage_User();

            if (this.mActivePage != 2)
            {
                // On the border tab with a text target, anything other than none is forced into a
                // box, matching the all-or-nothing rule for text.
                if (this.mActivePage == 0 && this.mApplyTo == (int)PageBordersDlg.ApplyTo.TEXT)
                {
                    if (this.GetBtn_None().IsChecked == false)
                    {
                        this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_ALLBOX;
                        this.GetBtn_AllBox().OccurCommanding();
                    }
                }
                else if (this.GetBtn_None().IsChecked == true)
                    this.ChangedBorderType(this.GetBtn_None().Id);
                else if (this.GetBtn_AllBox().IsChecked == true)
                    this.ChangedBorderType(this.GetBtn_AllBox().Id);
                else if (this.GetBtn_ShadowAll().IsChecked == true)
                    this.ChangedBorderType(this.GetBtn_ShadowAll().Id);
                else if (this.GetBtn_3DRuler().IsChecked == true)
                    this.ChangedBorderType(this.GetBtn_3DRuler().Id);
                else
                    this.ChangedBorderType(this.GetBtn_User().Id);
            }
            this.OnDrawPreview();
        }

        /// <summary>
        /// Swaps the page tab between art mode (line-style combo cleared to a none text, colour
        /// disabled, deco spin shown) and line mode (width combo shown, deco spin hidden). It uses
        /// the four page fields without null checks.
        /// </summary>
        private void SetArtBorder(bool isArtBorder)
        {
            if (isArtBorder)
            {
                this.mBorderTypeCombo.SelectedIndex = -1;
                this.mBorderTypeCombo.SetNoneEditableText(new Data(base.Engine.StringManager.GetString("IDS_None")));
                this.mColorButton.IsEnabled = false;
                this.mWidthCombo.Visibility = AttrType.Visibility.Hidden;
                this.mPageBorderDecoWidth.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                this.mBorderTypeCombo.IsEnabled = true;
                this.mColorButton.IsEnabled = true;
                this.mWidthCombo.Visibility = AttrType.Visibility.Visible;
                this.mPageBorderDecoWidth.Visibility = AttrType.Visibility.Hidden;
            }
            this.mIsArtBorderStatus = isArtBorder;
        }

        /// <summary>
        /// Picks the preset button that matches the active tab's stored arrays. On the page tab it
        /// first restores an art border from the stored styles.
        /// </summary>
        private void SetTextAndTableBorderStatus()
        {
            int borderCnt = this.mBorder.Length;
            int[] border = new int[borderCnt];
            float[] lineSize = new float[borderCnt];
            int[] lineStyle = new int[borderCnt];
            ColorInfo[] colorInfos = new ColorInfo[borderCnt];
            if (this.mActivePage == 1)
            {
                this.mPageBorder.CopyTo(border, 0);
                this.mPageBorderLineSize.CopyTo(lineSize, 0);
                this.mPageBorderLineStyle.CopyTo(lineStyle, 0);
                this.mPageBorderColorInfo.CopyTo(colorInfos, 0);

                // art 양식 여부
                bool isArtBorder = false;
                for (int i = 0; i < borderCnt; i++)
                {
                    // Art codes are all 26 or higher, so the first edge at or above APPLES marks
                    // the border as art, and the art item whose Tag equals that code is selected.
                    if (this.mPageBorderLineStyle[i] >= (int)PageBordersDlg.BorderStyle.APPLES)
                    {
                        Combo artBorderCombo = this.Find("IDC_COMBO_FillOverlay", true) as Combo;
                        if (artBorderCombo != null)
                        {
                            foreach (Data data in artBorderCombo.ItemsSource)
                            {
                                if (data.Tag != null && (int)data.Tag == this.mPageBorderLineStyle[i])
                                {
                                    artBorderCombo.SelectedIndex = data.DataSourceIndex;
                                    break;
                                }
                            }
                        }
                        isArtBorder = true;
                        break;
                    }
                }
                this.SetArtBorder(isArtBorder);
                if (isArtBorder)
                {
                    for (int i = 0; i < borderCnt; i++)
                    {
                        // The deco width is taken from the first edge with a positive size: 240
                        // becomes 12.
                        if (this.mPageBorderLineSize[i] > 0)
                        {
                            this.mPageBorderDecoWidth.Cur = this.mPageBorderLineSize[i] / 20;
                            break;
                        }
                    }
                }
            }
            else
            {
                this.mBorder.CopyTo(border, 0);
                this.mBorderLineSize.CopyTo(lineSize, 0);
                this.mBorderLineStyle.CopyTo(lineStyle, 0);
                this.mBorderColorInfo.CopyTo(colorInfos, 0);
            }

            if (this.mActivePage == 1)
            {
                // A stored shadow counts only when no art item is chosen; otherwise mIsShadow
                // keeps its previous value.
                if (base.Set.GetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_SHADOW) == 1)
                {
                    Combo artBorderCombo = this.Find("IDC_COMBO_FillOverlay", true) as Combo;
                    if (artBorderCombo != null && artBorderCombo.SelectedIndex == 0)
                        this.mIsShadow = 1;
                }
                this.SetStatusButton_OneAreaSelected(border, lineStyle, lineSize, colorInfos);
                return;
            }

            if (base.Set.GetInt((int)PageBordersDlg.ItemId.ID_BORDERLINE_SHADOW) == 1)
            {
                Combo artBorderCombo = this.Find("IDC_COMBO_FillOverlay", true) as Combo;
                if (artBorderCombo != null && artBorderCombo.SelectedIndex == 0)
                    this.mIsShadow = 1;
            }

            // Text and paragraph use the multi-area rules when an inside horizontal line is
            // offered, a cell uses them when either inside line is offered, a table always does,
            // and anything else uses the single-area rules.
            switch (this.mApplyTo)
            {
                case (int)PageBordersDlg.ApplyTo.TEXT:
                case (int)PageBordersDlg.ApplyTo.PARAGRAPH:
                    if (this.mIncludeHBorderLine == 1)
                        this.SetStatusButton_MultiAreaSelected(border, lineStyle, lineSize, colorInfos);
                    else
                        this.SetStatusButton_OneAreaSelected(border, lineStyle, lineSize, colorInfos);
                    break;
                case (int)PageBordersDlg.ApplyTo.CELL:
                    if (this.mIncludeHBorderLine != 1 && this.mIncludeVBorderLine != 1)
                        this.SetStatusButton_OneAreaSelected(border, lineStyle, lineSize, colorInfos);
                    else
                        this.SetStatusButton_MultiAreaSelected(border, lineStyle, lineSize, colorInfos);
                    break;
                case (int)PageBordersDlg.ApplyTo.TABLE:
                    this.SetStatusButton_MultiAreaSelected(border, lineStyle, lineSize, colorInfos);
                    break;
                default:
                    this.SetStatusButton_OneAreaSelected(border, lineStyle, lineSize, colorInfos);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the active tab's edge flags from the preset and edge buttons; OnDrawPreview
        /// runs it before every write-back, so the buttons take precedence over earlier flags. Only
        /// the flags change, not styles or sizes.
        /// </summary>
        private void SetBorderStatusFromStatusButton()
        {
            bool isTable = this.mApplyTo == (int)PageBordersDlg.ApplyTo.TABLE;
            bool isCell = this.mApplyTo == (int)PageBordersDlg.ApplyTo.CELL;
            int borderCnt = this.mBorder.Length;
            int[] border = new int[borderCnt];

            if (this.GetBtn_None().IsChecked == true)
            {
                for (int i = 0; i < 8; i++)
                    border[i] = 0;
                this.mIsShadow = 0;
            }
            else if (this.GetBtn_AllBox().IsChecked == true)
            {
                for (int i = 0; i < 8; i++)
                    border[i] = i < 4 ? 1 : 0;
                this.mIsShadow = 0;
            }
            else if (this.GetBtn_ShadowAll().IsChecked == true)
            {
                for (int i = 0; i < 8; i++)
                    border[i] = i < 4 ? 1 : 0;
                if (isTable)
                {
                    border[4] = 1;
                    border[5] = 1;
                }
                else if (isCell)
                {
                    border[4] = this.mIncludeHBorderLine;
                    border[5] = this.mIncludeVBorderLine;
                }
                // For cell and table targets this button acts as an all-lines preset rather than a
                // shadow (its caption becomes all), so the shadow flag stays 0 there.
                this.mIsShadow = (isTable || isCell) ? 0 : 1;
            }
            else if (this.GetBtn_3DRuler().IsChecked == true)
            {
                for (int i = 0; i < 8; i++)
                    border[i] = i < 4 ? 1 : 0;
                if (isTable)
                {
                    border[4] = 1;
                    border[5] = 1;
                    this.mPageBorder[4] = 1;
                    this.mPageBorder[5] = 1;
                    this.mPageBorderLineSize[4] = 6;
                    this.mPageBorderLineSize[5] = 6;
                    ColorButton colorButton = this.Find("IDC_BUTTON_BordersColor", true) as ColorButton;
                    if (colorButton != null)
                    {
                        this.mPageBorderColorInfo[4] = colorButton.ColorInfo;
                        this.mPageBorderColorInfo[5] = colorButton.ColorInfo;
                    }
                }
                else if (isCell)
                {
                    border[4] = this.mIncludeHBorderLine;
                    border[5] = this.mIncludeVBorderLine;
                }
            }
            else
            {
                // In the custom state each side follows its button, and a -1 already stored is
                // kept when the button is unchecked instead of becoming 0.
                border[0] = this.GetBtn_LineTop().IsChecked == true ? 1 : (this.mBorder[0] == -1 ? -1 : 0);
                border[1] = this.GetBtn_LineLeft().IsChecked == true ? 1 : (this.mBorder[1] == -1 ? -1 : 0);
                border[2] = this.GetBtn_LineBottom().IsChecked == true ? 1 : (this.mBorder[2] == -1 ? -1 : 0);
                border[3] = this.GetBtn_LineRight().IsChecked == true ? 1 : (this.mBorder[3] == -1 ? -1 : 0);
                border[6] = this.GetBtn_LineDiaDown().IsChecked == true ? 1 : (this.mBorder[6] == -1 ? -1 : 0);
                border[7] = this.GetBtn_LineDiaUp().IsChecked == true ? 1 : (this.mBorder[7] == -1 ? -1 : 0);
                this.mIsShadow = 0;
                // Inside lines that are not offered are always cleared, whatever their buttons
                // show.
                if (this.mIncludeHBorderLine == 1)
                    border[4] = this.GetBtn_LineHorizontal().IsChecked == true ? 1 : (this.mBorder[4] == -1 ? -1 : 0);
                else
                    border[4] = 0;
                if (this.mIncludeVBorderLine == 1)
                    border[5] = this.GetBtn_LineVertical().IsChecked == true ? 1 : (this.mBorder[5] == -1 ? -1 : 0);
                else
                    border[5] = 0;
            }

            if (this.mActivePage == 1)
            {
                border.CopyTo(this.mPageBorder, 0);
                return;
            }
            border.CopyTo(this.mBorder, 0);
        }

        /// <summary>
        /// Checks the custom preset, lets ChangedBorderType sync the edge buttons for it, then
        /// syncs all eight edge buttons from the active tab's flags, including inside lines and
        /// diagonals.
        /// </summary>
        private void SetUserBorderType()
        {
            this.GetBtn_User().IsChecked = true;
            this.ChangedBorderType(this.GetBtn_User().Id);

            int borderCnt = this.mBorder.Length;
            int[] border = new int[borderCnt];
            if (this.mActivePage == 1)
                this.mPageBorder.CopyTo(border, 0);
            else
                this.mBorder.CopyTo(border, 0);

            this.GetBtn_LineTop().IsChecked = border[0] == 1;
            this.GetBtn_LineBottom().IsChecked = border[2] == 1;
            this.GetBtn_LineLeft().IsChecked = border[1] == 1;
            this.GetBtn_LineRight().IsChecked = border[3] == 1;
            this.GetBtn_LineHorizontal().IsChecked = border[4] == 1;
            this.GetBtn_LineVertical().IsChecked = border[5] == 1;
            this.GetBtn_LineDiaUp().IsChecked = border[7] == 1;
            this.GetBtn_LineDiaDown().IsChecked = border[6] == 1;
        }

        /// <summary>
        /// Two edges count as equal when their sizes match, their colours match by string form (a
        /// null colour on either side counts as a match), and their styles match unless the style
        /// array passed is null. Sizes are read from the active tab's member array.
        /// </summary>
        private bool IsEqualBorderLine(int lBorderType, int rBorderType, ref int[] borderLineStyle, ref float[] borderLineSize, ref ColorInfo[] borderLineColor)
        {
            float[] lineSize = new float[this.mBorderLineSize.Length];
            if (this.mActivePage == 1)
                this.mPageBorderLineSize.CopyTo(lineSize, 0);
            else
                this.mBorderLineSize.CopyTo(lineSize, 0);

            if (lineSize[lBorderType] != lineSize[rBorderType])
                return false;

            if (borderLineColor[lBorderType] != null && borderLineColor[rBorderType] != null
                && borderLineColor[lBorderType].ToString().CompareTo(borderLineColor[rBorderType].ToString()) != 0)
                return false;

            if (borderLineStyle != null && borderLineStyle[lBorderType] != borderLineStyle[rBorderType])
                return false;

            return true;
        }

        /// <summary>
        /// Toggles one edge and then chooses the preset that fits the result. For a text target all
        /// four sides toggle together, and on the page tab TL2BR toggles the whole box; every other
        /// edge toggles alone.
        /// </summary>
        private void SetBorderStatus(PageBordersDlg.BorderType type)
        {
            int status = 0;
            int borderCnt = this.mBorder.Length;
            int[] border = new int[borderCnt];
            float[] lineSize = new float[borderCnt];
            int[] lineStyle = new int[borderCnt];
            ColorInfo[] colorInfos = new ColorInfo[borderCnt];
            if (this.mActivePage == 1)
            {
                this.mPageBorder.CopyTo(border, 0);
                this.mPageBorderLineSize.CopyTo(lineSize, 0);
                this.mPageBorderLineStyle.CopyTo(lineStyle, 0);
                this.mPageBorderColorInfo.CopyTo(colorInfos, 0);
            }
            else
            {
                this.mBorder.CopyTo(border, 0);
                this.mBorderLineSize.CopyTo(lineSize, 0);
                this.mBorderLineStyle.CopyTo(lineStyle, 0);
                this.mBorderColorInfo.CopyTo(colorInfos, 0);
            }

            Combo typeCombo = this.GetCombo_BorderType();
            if (typeCombo == null)
                return;

            bool isArtBorder = false;
            Combo artBorderCombo = this.Find("IDC_COMBO_FillOverlay", true) as Combo;
            // The art combo comes back from GetCombo_BorderType only on the page tab with an art
            // item chosen, so matching it by reference detects art mode.
            if (typeCombo == artBorderCombo)
                isArtBorder = true;

            PageBordersDlg.BorderStyle borderStyle;
            int borderWidth;
            if (!isArtBorder)
            {
                Combo widthCombo = this.GetCombo_Width();
                if (widthCombo == null)
                    return;
                int index = typeCombo.SelectedIndex;
                borderStyle = (PageBordersDlg.BorderStyle)typeCombo.GetItemData(index);
                index = widthCombo.SelectedIndex;
                float curBorderWidth = (float)widthCombo.GetItemData(index);
                borderWidth = (int)(curBorderWidth * 20);   // 단위 변환(pt -> 1/20 pt)
            }
            else
            {
                Combo artCombo = this.Find("IDC_COMBO_FillOverlay", true) as Combo;
                if (artCombo == null || this.mPageBorderDecoWidth == null)
                    return;
                int index = artCombo.SelectedIndex;
                borderStyle = (PageBordersDlg.BorderStyle)artCombo.GetItemData(index);
                borderWidth = (int)(this.mPageBorderDecoWidth.Cur * 20);
            }
            ColorInfo colorInfo = this.GetBtn_Color().ColorInfo;

            bool isTextApply = this.mActivePage == 0 && this.mApplyTo == (int)PageBordersDlg.ApplyTo.TEXT;
            bool isPageBox = this.mActivePage == 1 && type == PageBordersDlg.BorderType.TL2BR;
            // status holds the edge's flag before the toggle: 1 means it was on and is now
            // cleared.
            status = border[(int)type];
            if (isPageBox)
            {
                // For the page box the toggle is decided by whether all four sides are on; the
                // sides themselves are changed afterwards by the preset that is run.
                if (border[0] == 1 && border[1] == 1 && border[2] == 1 && border[3] == 1)
                    status = 1;
                else
                    status = 0;
            }
            else if (status == 1)
            {
                if (isTextApply)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        lineStyle[i] = 0;
                        lineSize[i] = 0;
                        border[i] = 0;
                        colorInfos[i] = null;
                    }
                }
                else
                {
                    lineStyle[(int)type] = 0;
                    lineSize[(int)type] = 0;
                    border[(int)type] = 0;
                    colorInfos[(int)type] = null;
                }
            }
            else if (isTextApply)
            {
                for (int i = 0; i < 4; i++)
                {
                    lineStyle[i] = (int)borderStyle;
                    lineSize[i] = borderWidth;
                    border[i] = 1;
                    colorInfos[i] = colorInfo;
                }
            }
            else
            {
                lineStyle[(int)type] = (int)borderStyle;
                lineSize[(int)type] = borderWidth;
                border[(int)type] = 1;
                colorInfos[(int)type] = colorInfo;
            }

            if (this.mActivePage == 1)
            {
                border.CopyTo(this.mPageBorder, 0);
                lineSize.CopyTo(this.mPageBorderLineSize, 0);
                lineStyle.CopyTo(this.mPageBorderLineStyle, 0);
                colorInfos.CopyTo(this.mPageBorderColorInfo, 0);
            }
            else
            {
                border.CopyTo(this.mBorder, 0);
                lineSize.CopyTo(this.mBorderLineSize, 0);
                lineStyle.CopyTo(this.mBorderLineStyle, 0);
                colorInfos.CopyTo(this.mBorderColorInfo, 0);
            }

            // An edge turned off leads to none for text or the page box and to custom otherwise;
            // an edge turned on leads to box for text or the page box and to custom otherwise.
            // Each preset runs through OccurCommanding on its button.
            if (status == 1)
            {
                if (isTextApply || isPageBox)
                {
                    this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_NONE;
                    this.GetBtn_None().OccurCommanding();
                }
                else
                {
                    this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_USER;
                    this.GetBtn_User().OccurCommanding();
                }
            }
            else if (isTextApply || isPageBox)
            {
                this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_ALLBOX;
                this.GetBtn_AllBox().OccurCommanding();
            }
            else
            {
                this.mBorderMode = PageBordersDlg.BorderMode.BTNMODE_USER;
                this.GetBtn_User().OccurCommanding();
            }
            // After the preset has rewritten the arrays, the preset buttons are matched again so
            // the checked button reflects the final state.
            this.SetTextAndTableBorderStatus();
        }

        /// <summary>
        /// Writes the active tab's colour into the set, then hands the matching arrays back through
        /// the setter events. The page tab also stores its apply-to choice; the other tabs store
        /// the target, table flag and inside-line options.
        /// </summary>
        private void FillPropertySet()
        {
            Combo typeCombo = this.GetCombo_BorderType();
            ColorButton colorButton = this.GetBtn_Color();
            if (typeCombo == null || colorButton == null)
                return;

            TalretecParameterSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorButton.ColorInfo);
            if (this.mActivePage == 1)
                base.Set.SetItemSet((int)PageBordersDlg.ItemId.ID_PAGE_BORDERLINE_COLOR, colorSet);
            else if (this.mActivePage == 2)
                base.Set.SetItemSet((int)PageBordersDlg.ItemId.IDC_BUTTON_HatchColor, colorSet);
            else
                base.Set.SetItemSet((int)PageBordersDlg.ItemId.ID_BORDERLINE_COLOR, colorSet);
            colorSet.Dispose();
            colorSet = null;

            if (this.mActivePage == 1)
            {
                base.Set.SetInt((int)PageBordersDlg.ItemId.ID_PAGE_BORDERS_APPLYTO, 5, this.mApplyToPageBorder);
                this.SetPageBorderColorInfo(this.mPageBorderColorInfo);
                this.SetPageBorderLineStyle(this.mPageBorderLineStyle);
                this.SetPageBorderLineSize(this.mPageBorderLineSize);
                this.SetPageBorders(this.mPageBorder);
                return;
            }

            base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDERS_APPLYTO, 5, this.mApplyTo);
            base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDERS_APPLYTO_IN_TABLE, 5, this.mIsInTable ? 1 : 0);
            base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDER_STATUS_BORDER_INCLUDE_INSIDE_H_BORDERLINE, 5, this.mIncludeHBorderLine);
            base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDER_STATUS_BORDER_INCLUDE_INSIDE_V_BORDERLINE, 5, this.mIncludeVBorderLine);
            base.Set.SetInt((int)PageBordersDlg.ItemId.ID_BORDER_STATUS_BORDER_INSIDE_H, 5, this.mIsInsideH);
            this.SetBorderColorInfo(this.mBorderColorInfo);
            this.SetBorderLineStyle(this.mBorderLineStyle);
            this.SetBorderLineSize(this.mBorderLineSize);
            this.SetBorders(this.mBorder);
        }

        private int GetPetternStyleValue(int type)
        {
            // combo index 순서의 무늬 값
            int[] patternValues =
            {
                0, 100, 5, 10, 12, 15, 20, 25, 30, 35, 37, 40, 45, 50, 55, 60, 62, 65, 70,
                75, 80, 85, 87, 90, 95, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112
            };
            // Position to pattern value: 0 gives 0, 1 gives 100 (VAL_SOLID) and 25 gives 101; a
            // position outside the table gives 0.
            if (type < 0 || type >= patternValues.Length)
                return 0;
            return patternValues[type];
        }

        private int GetPetternStyleIndex(int value)
        {
            // combo index 순서의 무늬 값
            int[] patternValues =
            {
                0, 100, 5, 10, 12, 15, 20, 25, 30, 35, 37, 40, 45, 50, 55, 60, 62, 65, 70,
                75, 80, 85, 87, 90, 95, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112
            };
            // The reverse lookup: a value not in the table, such as 113 (VAL_NIL), gives position
            // 0.
            int index = Array.IndexOf(patternValues, value);
            if (index < 0)
                return 0;
            return index;
        }

        /// <summary>
        /// ApplyTo value to combo position: TEXT 0, PARAGRAPH 1, CELL 2, TABLE 3; anything else
        /// gives 0.
        /// </summary>
        private int GetApplyToIndex(int value)
        {
            switch (value)
            {
                case (int)PageBordersDlg.ApplyTo.TEXT:
                    return 0;
                case (int)PageBordersDlg.ApplyTo.PARAGRAPH:
                    return 1;
                case (int)PageBordersDlg.ApplyTo.CELL:
                    return 2;
                case (int)PageBordersDlg.ApplyTo.TABLE:
                    return 3;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Combo position to ApplyTo value, the reverse of GetApplyToIndex; an unknown position
        /// gives TEXT.
        /// </summary>
        private int GetApplyToValue(int type)
        {
            switch (type)
            {
                case 0:
                    return (int)PageBordersDlg.ApplyTo.TEXT;
                case 1:
                    return (int)PageBordersDlg.ApplyTo.PARAGRAPH;
                case 2:
                    return (int)PageBordersDlg.ApplyTo.CELL;
                case 3:
                    return (int)PageBordersDlg.ApplyTo.TABLE;
                default:
                    return (int)PageBordersDlg.ApplyTo.TEXT;
            }
        }

        /// <summary>
        /// The preset buttons' images depend on which inside lines are offered: the _hv suffix when
        /// both are, _v when only the horizontal one is, _h when only the vertical one is. The page
        /// tab always uses the plain image.
        /// </summary>
        private void SetBtnCaptionImage_None()
        {
            this.GetBtn_None().Caption = base.Engine.StringManager.GetString("IDS_None");
            string imageName = "lg_border_non";
            if (this.mActivePage != 1)
            {
                switch (this.mApplyTo)
                {
                    case (int)PageBordersDlg.ApplyTo.TEXT:
                    case (int)PageBordersDlg.ApplyTo.PARAGRAPH:
                        if (this.mIncludeHBorderLine == 1)
                            imageName = "lg_border_non_v";
                        break;
                    case (int)PageBordersDlg.ApplyTo.CELL:
                    case (int)PageBordersDlg.ApplyTo.TABLE:
                        if (this.mIncludeHBorderLine == 1 && this.mIncludeVBorderLine == 1)
                            imageName = "lg_border_non_hv";
                        else if (this.mIncludeHBorderLine == 1)
                            imageName = "lg_border_non_v";
                        else if (this.mIncludeVBorderLine == 1)
                            imageName = "lg_border_non_h";
                        break;
                }
            }
            this.GetBtn_None().Image = HwordApp.ImageManager.GetImage(imageName);
        }

        private void SetBtnCaptionImage_Box()
        {
            this.GetBtn_AllBox().Caption = base.Engine.StringManager.GetString("IDS_Box");
            string imageName = "lg_border_box";
            if (this.mActivePage != 1)
            {
                switch (this.mApplyTo)
                {
                    case (int)PageBordersDlg.ApplyTo.TEXT:
                    case (int)PageBordersDlg.ApplyTo.PARAGRAPH:
                        if (this.mIncludeHBorderLine == 1)
                            imageName = "lg_border_box_v";
                        break;
                    case (int)PageBordersDlg.ApplyTo.CELL:
                    case (int)PageBordersDlg.ApplyTo.TABLE:
                        if (this.mIncludeHBorderLine == 1 && this.mIncludeVBorderLine == 1)
                            imageName = "lg_border_box_hv";
                        else if (this.mIncludeHBorderLine == 1)
                            imageName = "lg_border_box_v";
                        else if (this.mIncludeVBorderLine == 1)
                            imageName = "lg_border_box_h";
                        break;
                }
            }
            this.GetBtn_AllBox().Image = HwordApp.ImageManager.GetImage(imageName);
        }

        private void SetBtnCaptionImage_AllShadow()
        {
            string caption;
            string imageName;
            if (this.mActivePage == 1)
            {
                caption = HwordApp.StringManager.GetString("IDS_Shadow");
                imageName = "lg_border_shadow";
            }
            else
            {
                // For cell and table targets with an inside line offered, this button is captioned
                // as an all-lines preset; without inside lines it keeps the shadow caption and
                // image.
                switch (this.mApplyTo)
                {
                    case (int)PageBordersDlg.ApplyTo.TEXT:
                    case (int)PageBordersDlg.ApplyTo.PARAGRAPH:
                        imageName = this.mIncludeHBorderLine == 1 ? "lg_border_shadow_v" : "lg_border_shadow";
                        caption = base.Engine.StringManager.GetString("IDS_Shadow");
                        break;
                    case (int)PageBordersDlg.ApplyTo.CELL:
                    case (int)PageBordersDlg.ApplyTo.TABLE:
                        caption = base.Engine.StringManager.GetString("IDS_All");
                        if (this.mIncludeHBorderLine == 1 && this.mIncludeVBorderLine == 1)
                            imageName = "lg_border_all_hv";
                        else if (this.mIncludeHBorderLine == 1)
                            imageName = "lg_border_all_v";
                        else if (this.mIncludeVBorderLine == 1)
                            imageName = "lg_border_all_h";
                        else
                        {
                            caption = HwordApp.StringManager.GetString("IDS_Shadow");
                            imageName = "lg_border_shadow";
                        }
                        break;
                    default:
                        caption = base.Engine.StringManager.GetString("IDS_Shadow");
                        imageName = "lg_border_box";
                        break;
                }
            }
            this.GetBtn_ShadowAll().Caption = caption;
            this.GetBtn_ShadowAll().Image = HwordApp.ImageManager.GetImage(imageName);
        }

        private void SetBtnCaptionImage_3DMarking()
        {
            string caption = base.Engine.StringManager.GetString("IDS_BORDER_TABLE_3DIMENSION");
            string imageName = "lg_border_three";
            if (this.mActivePage != 1)
            {
                switch (this.mApplyTo)
                {
                    case (int)PageBordersDlg.ApplyTo.TEXT:
                    case (int)PageBordersDlg.ApplyTo.PARAGRAPH:
                        if (this.mIncludeHBorderLine == 1)
                            imageName = "lg_border_three_v";
                        break;
                    case (int)PageBordersDlg.ApplyTo.CELL:
                    case (int)PageBordersDlg.ApplyTo.TABLE:
                        // For cell and table targets with any inside line offered, the 3D button
                        // is captioned as a grid.
                        if (this.mIncludeHBorderLine == 1 || this.mIncludeVBorderLine == 1)
                            caption = base.Engine.StringManager.GetString("IDS_Grid");
                        if (this.mIncludeHBorderLine == 1 && this.mIncludeVBorderLine == 1)
                            imageName = "lg_border_marking_hv";
                        else if (this.mIncludeHBorderLine == 1)
                            imageName = "lg_border_marking_v";
                        else if (this.mIncludeVBorderLine == 1)
                            imageName = "lg_border_marking_h";
                        break;
                }
            }
            this.GetBtn_3DRuler().Caption = caption;
            this.GetBtn_3DRuler().Image = HwordApp.ImageManager.GetImage(imageName);
        }

        private void SetBtnCaptionImage_User()
        {
            string caption = base.Engine.StringManager.GetString("IDS_Custom");
            string imageName = "lg_border_custom";
            if (this.mActivePage != 1)
            {
                switch (this.mApplyTo)
                {
                    case (int)PageBordersDlg.ApplyTo.TEXT:
                    case (int)PageBordersDlg.ApplyTo.PARAGRAPH:
                        if (this.mIncludeHBorderLine == 1)
                            imageName = "lg_border_custom_v";
                        break;
                    case (int)PageBordersDlg.ApplyTo.CELL:
                    case (int)PageBordersDlg.ApplyTo.TABLE:
                        if (this.mIncludeHBorderLine == 1 && this.mIncludeVBorderLine == 1)
                            imageName = "lg_border_custom_hv";
                        else if (this.mIncludeHBorderLine == 1)
                            imageName = "lg_border_custom_v";
                        else if (this.mIncludeVBorderLine == 1)
                            imageName = "lg_border_custom_h";
                        break;
                }
            }
            this.GetBtn_User().Caption = caption;
            this.GetBtn_User().Image = HwordApp.ImageManager.GetImage(imageName);
        }

        /// <summary>
        /// Sets is3DType to 1 when all four sides are equal and top, left or bottom uses a two-tone
        /// style (9, 10, 12, 13, 15, 16, 22 or 23), and to 0 when they are equal without one. When
        /// the sides differ it gives -1 unless the mirrored pattern applies.
        /// </summary>
        private void CheckBoxOr3D(ref int is3DType, int[] borderLineStyle, float[] borderLineSize, ColorInfo[] borderColor)
        {
            is3DType = 1;
            for (int i = 0; i < 3; i++)
            {
                if (!this.IsEqualBorderLine(0, i + 1, ref borderLineStyle, ref borderLineSize, ref borderColor))
                {
                    is3DType = -1;
                    break;
                }
            }

            if (is3DType == 1)
            {
                bool hasTwoToneLine = false;
                for (int i = 0; i < 3; i++)
                {
                    int style = borderLineStyle[i];
                    if (style == 9 || style == 10 || style == 12 || style == 13 || style == 15 || style == 16 || style == 22 || style == 23)
                    {
                        hasTwoToneLine = true;
                        break;
                    }
                }
                if (!hasTwoToneLine)
                    is3DType = 0;
                return;
            }

            // 위/왼쪽과 아래/오른쪽이 서로 반대인 양식
            int[] firstStyles = { 9, 10, 12, 13, 15, 16, 22, 23, 24, 25 };
            int[] secondStyles = { 10, 9, 13, 12, 16, 15, 23, 22, 25, 24 };
            bool isMirrored = false;
            for (int i = 0; i < firstStyles.Length; i++)
            {
                if (borderLineStyle[0] == firstStyles[i] && borderLineStyle[2] == secondStyles[i]
                    && borderLineStyle[1] == firstStyles[i] && borderLineStyle[3] == secondStyles[i])
                {
                    isMirrored = true;
                    break;
                }
            }
            if (isMirrored)
            {
                int[] noLineStyle = null;
                for (int i = 0; i < 2; i++)
                {
                    if (!this.IsEqualBorderLine(0, i + 1, ref noLineStyle, ref borderLineSize, ref borderColor))
                    {
                        is3DType = -1;
                        return;
                    }
                }
                is3DType = 0;
            }
        }

        /// <summary>
        /// Matches the preset for a single area, where only the outer sides count. All four sides
        /// on with a stored shadow means shadow; all four on otherwise gives 3D, box or custom
        /// through CheckBoxOr3D; no side on means none; any other mix means custom.
        /// </summary>
        private void SetStatusButton_OneAreaSelected(int[] border, int[] borderLineStyle, float[] borderLineSize, ColorInfo[] borderColorInfo)
        {
            bool isAllBorder = border[0] == 1 && border[1] == 1 && border[2] == 1 && border[3] == 1;
            if (isAllBorder && this.mIsShadow == 1)
            {
                int is3DType = 1;
                this.CheckBoxOr3D(ref is3DType, borderLineStyle, borderLineSize, borderColorInfo);
                if (is3DType == 0)
                {
                    this.GetBtn_ShadowAll().IsChecked = true;
                    return;
                }
                for (int i = 0; i < 3; i++)
                {
                    if (!this.IsEqualBorderLine(0, i + 1, ref borderLineStyle, ref borderLineSize, ref borderColorInfo))
                    {
                        this.SetUserBorderType();
                        return;
                    }
                }
                // A top-left to bottom-right diagonal whose style is not -1 makes a shadowed box
                // custom.
                if (border[6] == 1 && borderLineStyle[6] != -1)
                {
                    this.SetUserBorderType();
                    return;
                }
                this.GetBtn_ShadowAll().IsChecked = true;
                return;
            }

            if (isAllBorder)
            {
                // Either diagonal together with a full box makes it custom.
                if (border[6] == 1 || border[7] == 1)
                {
                    this.SetUserBorderType();
                    return;
                }
                int is3DType = 1;
                this.CheckBoxOr3D(ref is3DType, borderLineStyle, borderLineSize, borderColorInfo);
                if (is3DType == 1)
                    this.GetBtn_3DRuler().IsChecked = true;
                else if (is3DType == 0)
                    this.GetBtn_AllBox().IsChecked = true;
                else
                    this.SetUserBorderType();
                return;
            }

            if (border[0] != 1 && border[1] != 1 && border[2] != 1 && border[3] != 1)
            {
                this.GetBtn_None().IsChecked = true;
                return;
            }
            this.SetUserBorderType();
        }

        /// <summary>
        /// Matches the preset for a multi-area target where inside lines matter. Either diagonal
        /// means custom; otherwise a full box is compared side by side and inside line by inside
        /// line, and anything without all four sides is none when no edge is on and custom
        /// otherwise.
        /// </summary>
        private void SetStatusButton_MultiAreaSelected(int[] border, int[] borderLineStyle, float[] borderLineSize, ColorInfo[] borderColorInfo)
        {
            if (border[6] == 1 || border[7] == 1)
            {
                this.SetUserBorderType();
                return;
            }

            bool isAllBorder = border[0] == 1 && border[1] == 1 && border[2] == 1 && border[3] == 1;
            // A table on the border tab with no inside lines offered and all sides equal counts as
            // the shadow preset.
            if (this.mActivePage == 0 && this.mApplyTo == (int)PageBordersDlg.ApplyTo.TABLE
                && this.mIncludeVBorderLine == 0 && this.mIncludeHBorderLine == 0 && isAllBorder)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (!this.IsEqualBorderLine(0, i + 1, ref borderLineStyle, ref borderLineSize, ref borderColorInfo))
                    {
                        this.SetUserBorderType();
                        return;
                    }
                }
                this.GetBtn_ShadowAll().IsChecked = true;
                return;
            }

            if (isAllBorder)
            {
                bool isDifferent = false;
                for (int i = 0; i < 3; i++)
                {
                    if (!this.IsEqualBorderLine(0, i + 1, ref borderLineStyle, ref borderLineSize, ref borderColorInfo))
                    {
                        isDifferent = true;
                        break;
                    }
                }

                // Unequal sides only pass when they form the mirrored box. A box with no inside
                // line on, or with an offered inside line off, stays a box; single inside lines of
                // size 5 or 6 make it 3D; anything else is custom.
                if (isDifferent)
                {
                    int is3DType = 1;
                    this.CheckBoxOr3D(ref is3DType, borderLineStyle, borderLineSize, borderColorInfo);
                    if (is3DType != 0)
                    {
                        this.SetUserBorderType();
                        return;
                    }
                    if (border[5] != 1 && this.mIncludeVBorderLine != 1 && border[4] != 1 && this.mIncludeHBorderLine != 1)
                    {
                        this.GetBtn_AllBox().IsChecked = true;
                        return;
                    }
                    if ((this.mIncludeHBorderLine == 1 && border[4] != 1) || (this.mIncludeVBorderLine == 1 && border[5] != 1))
                    {
                        this.GetBtn_AllBox().IsChecked = true;
                        return;
                    }
                    if (this.mIncludeVBorderLine == 1
                        && (border[5] != 1 || borderLineStyle[5] != 1 || (borderLineSize[5] != 6 && borderLineSize[5] != 5)))
                    {
                        this.SetUserBorderType();
                        return;
                    }
                    if (this.mIncludeHBorderLine == 1
                        && (border[4] != 1 || borderLineStyle[4] != 1 || (borderLineSize[4] != 6 && borderLineSize[4] != 5)))
                    {
                        this.SetUserBorderType();
                        return;
                    }
                    this.GetBtn_3DRuler().IsChecked = true;
                    return;
                }

                // Equal sides with both inside lines on: the inside lines matching the top means
                // all lines (the shadow button); single lines of size 6 mean 3D; anything else is
                // custom.
                if (this.mIncludeHBorderLine == 1 && this.mIncludeVBorderLine == 1 && border[4] == 1 && border[5] == 1)
                {
                    if (!this.IsEqualBorderLine(0, 4, ref borderLineStyle, ref borderLineSize, ref borderColorInfo)
                        || !this.IsEqualBorderLine(0, 5, ref borderLineStyle, ref borderLineSize, ref borderColorInfo))
                    {
                        if (borderLineStyle[4] == 1 && borderLineStyle[5] == 1 && borderLineSize[4] == 6 && borderLineSize[5] == 6)
                            this.GetBtn_3DRuler().IsChecked = true;
                        else
                            this.SetUserBorderType();
                        return;
                    }
                    this.GetBtn_ShadowAll().IsChecked = true;
                    return;
                }
                if (this.mIncludeHBorderLine == 1 && this.mIncludeVBorderLine == 1 && border[4] == 0 && border[5] == 0)
                {
                    this.GetBtn_AllBox().IsChecked = true;
                    return;
                }
                if (this.mIncludeHBorderLine == 1 && this.mIncludeVBorderLine == 1 && (border[4] == 1 || border[5] == 1))
                {
                    this.SetUserBorderType();
                    return;
                }
                // The same rules applied to one offered inside line at a time: on and matching the
                // top gives the shadow button, on as a single size-6 line gives 3D, off gives a
                // box.
                if (this.mIncludeHBorderLine == 1 && this.mIncludeVBorderLine != 1 && border[4] == 1)
                {
                    if (!this.IsEqualBorderLine(0, 4, ref borderLineStyle, ref borderLineSize, ref borderColorInfo))
                    {
                        if (borderLineStyle[4] == 1 && borderLineSize[4] == 6)
                            this.GetBtn_3DRuler().IsChecked = true;
                        else
                            this.SetUserBorderType();
                        return;
                    }
                    this.GetBtn_ShadowAll().IsChecked = true;
                    return;
                }
                if (this.mIncludeHBorderLine == 1 && this.mIncludeVBorderLine != 1 && border[4] == 0)
                {
                    this.GetBtn_AllBox().IsChecked = true;
                    return;
                }
                if (this.mIncludeHBorderLine != 1 && this.mIncludeVBorderLine == 1 && border[5] == 1)
                {
                    if (!this.IsEqualBorderLine(0, 5, ref borderLineStyle, ref borderLineSize, ref borderColorInfo))
                    {
                        if (borderLineStyle[5] == 1 && borderLineSize[5] == 6)
                            this.GetBtn_3DRuler().IsChecked = true;
                        else
                            this.SetUserBorderType();
                        return;
                    }
                    this.GetBtn_ShadowAll().IsChecked = true;
                    return;
                }
                if (this.mIncludeHBorderLine != 1 && this.mIncludeVBorderLine == 1 && border[5] == 0)
                {
                    this.GetBtn_AllBox().IsChecked = true;
                    return;
                }
                this.SetUserBorderType();
                return;
            }

            bool hasNoBorder = true;
            for (int i = 0; i < 8; i++)
            {
                if (border[i] == 1)
                {
                    hasNoBorder = false;
                    break;
                }
            }
            if (hasNoBorder)
            {
                this.GetBtn_None().IsChecked = true;
                return;
            }
            this.SetUserBorderType();
        }

        /// <summary>
        /// Rebuilds the flags from the buttons and writes everything back even when no tab is
        /// found; only the repaint depends on the tab. The preview is chosen by the tab's selected
        /// index rather than by mActivePage, and a missing preview just skips its repaint.
        /// </summary>
        private void OnDrawPreview()
        {
            Tab tab = this.Find("IDC_TAB_ActivePage", true) as Tab;
            this.SetBorderStatusFromStatusButton();
            this.FillPropertySet();
            if (tab == null)
                return;

            if (tab.SelectedIndex == 0)
            {
                if (this.mBorderPreview == null)
                    return;
                this.mBorderPreview.Set = this.ToEngineSet(base.Set);
                this.mBorderPreview.InvalidateVisual();
            }
            else if (tab.SelectedIndex == 1)
            {
                if (this.mPageBorderPreview == null)
                    return;
                this.mPageBorderPreview.Set = this.ToEngineSet(base.Set);
                this.mPageBorderPreview.InvalidateVisual();
            }
            else
            {
                if (this.mShadingPreview == null)
                    return;
                this.mShadingPreview.Set = this.ToEngineSet(base.Set);
                this.mShadingPreview.InvalidateVisual();
            }
        }

        /// <summary>
        /// Keys of the dialog's parameter set. Members after None are numbered in order from 0
        /// (ID_ActivePage 0, ID_BORDERLINE_STYLE 13), so inserting or reordering one shifts every
        /// later key and changes what is read from the host's set.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            ID_ActivePage,
            ID_BORDERS_BORDER_STATUS,
            ID_BORDERS_APPLYTO,
            ID_BORDERS_APPLYTO_IN_TABLE,
            ID_BORDER_STATUS_BORDER_LIST,
            ID_BORDER_STATUS_BORDER_LINE_LIST,
            ID_BORDER_STATUS_BORDER_INSIDE_H,
            ID_BORDER_STATUS_BORDER_INCLUDE_INSIDE_H_BORDERLINE,
            ID_BORDER_STATUS_BORDER_INCLUDE_INSIDE_V_BORDERLINE,
            ID_BORDER_STATUS_BORDER_INCLUDE_TABLE_INSIDE_H_BORDERLINE,
            ID_BORDER_STATUS_BORDER_INCLUDE_TABLE_INSIDE_V_BORDERLINE,
            ID_BORDER_STATUS_BORDER_INCLUDE_CELL_INSIDE_H_BORDERLINE,
            ID_BORDER_STATUS_BORDER_INCLUDE_CELL_INSIDE_V_BORDERLINE,
            ID_BORDERLINE_STYLE,
            ID_BORDERLINE_SIZE,
            ID_BORDERLINE_SPACE_TOP,
            ID_BORDERLINE_SPACE_LEFT,
            ID_BORDERLINE_SPACE_RIGHT,
            ID_BORDERLINE_SPACE_BOTTOM,
            ID_BORDERLINE_COLOR,
            ID_BORDERLINE_FRAME,
            ID_BORDERLINE_SHADOW,
            ID_BORDERLINE_UNDEFINED,
            IDC_BUTTON_BordersColor,
            IDC_COLORPICKER_BordersColor,
            IDC_BUTTON_BordersColorAuto,
            IDC_BUTTON_Left,
            IDC_BUTTON_Vertical,
            IDC_BUTTON_Right,
            IDC_BUTTON_TileAlignTop,
            IDC_BUTTON_Horizontal,
            IDC_BUTTON_TileAlignBottom,
            IDC_BUTTON_All,
            ID_PAGE_BORDERS_APPLYTO,
            ID_PAGE_BORDER_OFFSET_FROM,
            IDC_PAGE_CHECK_SurroundHeader,
            IDC_PAGE_CHECK_SurroundFooter,
            IDC_PAGE_CHECK_AlwaysDisplayInFront,
            ID_PAGE_BORDERLINE_STYLE,
            ID_PAGE_BORDERLINE_SIZE,
            ID_PAGE_BORDERLINE_SPACE_TOP,
            ID_PAGE_BORDERLINE_SPACE_LEFT,
            ID_PAGE_BORDERLINE_SPACE_RIGHT,
            ID_PAGE_BORDERLINE_SPACE_BOTTOM,
            ID_PAGE_BORDERLINE_COLOR,
            ID_PAGE_BORDERLINE_FRAME,
            ID_PAGE_BORDERLINE_SHADOW,
            ID_PAGE_BORDERLINE_UNDEFINED,
            IDC_BUTTON_PAGE_BordersColor,
            IDC_COLORPICKER_PAGE_BordersColor,
            IDC_BUTTON_PAGE_BordersColorAuto,
            IDC_BUTTON_PAGE_Left,
            IDC_BUTTON_PAGE_Vertical,
            IDC_BUTTON_PAGE_Right,
            IDC_BUTTON_PAGE_TileAlignTop,
            IDC_BUTTON_PAGE_Horizontal,
            IDC_BUTTON_PAGE_TileAlignBottom,
            IDC_BUTTON_PAGE_All,
            IDC_BUTTON_FillColor,
            IDC_COMBO_HatchStyle,
            IDC_BUTTON_HatchColor,
            IDC_COMBO_ShadeApplyTo,
            ID_SHADING_COLOR_NONECOLOR2NONECOLOR
        }

        /// <summary>
        /// Numbered in order from 0, so TEXT is 5 and TABLE 8; mApplyTo and the stored border and
        /// shading targets use these values.
        /// </summary>
        public enum ApplyTo
        {
            CURRENT_SECTION,
            NEW_SECTION,
            SELECTED_TEXT,
            SELECTED_SECTION,
            ALL_SECTION,
            TEXT,
            PARAGRAPH,
            CELL,
            TABLE
        }
        /// <summary>
        /// Matches the offset item: PAGE 0 for the page edge, TEXT 1 for the text.
        /// </summary>
        public enum PageBorderOffsetFrom
        {
            PAGE,
            TEXT
        }

        public enum PageBorderDisplay
        {
            ALL_PAGES,
            FIRST_PAGE,
            NOT_FIRST_PAGE
        }

        /// <summary>
        /// Doubles as the index into every per-edge array, 0 top to 7 top-right to bottom-left.
        /// COUNT (9) is the no-hit result of GetSelectedBorderType.
        /// </summary>
        public enum BorderType
        {
            TOP,
            LEFT,
            BOTTOM,
            RIGHT,
            INSIDE_H,
            INSIDE_V,
            TL2BR,
            TR2BL,
            BETWEEN,
            COUNT
        }

        /// <summary>
        /// The five preset buttons in the order they appear; mBorderMode holds the one last
        /// applied.
        /// </summary>
        public enum BorderMode
        {
            BTNMODE_NONE,
            BTNMODE_ALLBOX,
            BTNMODE_SHADOWALL,
            BTNMODE_3DRULER,
            BTNMODE_USER
        }

        /// <summary>
        /// Style codes stored in the arrays and the set, not combo positions; the Init* methods map
        /// positions to these codes. ART_NONE shares -1 with STYLE_NONE, and every art code is at
        /// least 26, above all line styles.
        /// </summary>
        public enum BorderStyle
        {
            STYLE_NONE = -1,
            SINGLE = 1,
            DOTTED = 4,
            DASH_SMALL_GAP = 20,
            DASHED = 5,
            DOT_DASH = 6,
            DOT_DOT_DASH = 7,
            DOUBLE_LINE = 3,
            TRIPLE = 8,
            THIN_THICK_SMALL_GAP = 9,
            THICK_THIN_SMALL_GAP = 10,
            THIN_THICK_THIN_SMALL_GAP = 11,
            THIN_THICK_MEDIUM_GAP = 12,
            THICK_THIN_MEDIUM_GAP = 13,
            THIN_THICK_THIN_MEDIUM_GAP = 14,
            THIN_THICK_LARGE_GAP = 15,
            THICK_THIN_LARGE_GAP = 16,
            THIN_THICK_THIN_LARGE_GAP = 17,
            WAVE = 18,
            DOUBLE_WAVE = 19,
            DASH_DOT_STROKED = 21,
            THREE_D_EMBOSS = 22,
            THREE_D_ENGRAVE = 23,
            OUTSET = 24,
            INSET = 25,

            ART_NONE = -1,
            APPLES = 26,
            HEARTS = 106,
            HEART_GRAY = 105,
            STARS_SHADOWED = 162,
            MUSIC_NOTES = 122,
            MARQUEE_TOOTHED = 119,
            BASIC_THIN_LINES = 35,
            TWISTED_LINES_1 = 176,
            TRIANGLE_2 = 195,
            CIRCLES_LINES = 56,
            BASIC_BLACK_DASHES = 32,
            COUPON_CUTOUT_DASHES = 67,
            FLOWERS_DAISIES = 91
        }

        // IDD_ HwordShade
        public enum ShadeValue
        {
            /// <summary>
            /// Pattern values stored for the hatch style; the position table in
            /// GetPetternStyleValue lists every value here except VAL_NIL.
            /// </summary>
            VAL_CLEAR = 0,
            VAL_PCT_5 = 5,
            VAL_PCT_10 = 10,
            VAL_PCT_12 = 12,
            VAL_PCT_15 = 15,
            VAL_PCT_20 = 20,
            VAL_PCT_25 = 25,
            VAL_PCT_30 = 30,
            VAL_PCT_35 = 35,
            VAL_PCT_37 = 37,
            VAL_PCT_40 = 40,
            VAL_PCT_45 = 45,
            VAL_PCT_50 = 50,
            VAL_PCT_55 = 55,
            VAL_PCT_60 = 60,
            VAL_PCT_62 = 62,
            VAL_PCT_65 = 65,
            VAL_PCT_70 = 70,
            VAL_PCT_75 = 75,
            VAL_PCT_80 = 80,
            VAL_PCT_85 = 85,
            VAL_PCT_87 = 87,
            VAL_PCT_90 = 90,
            VAL_PCT_95 = 95,
            VAL_SOLID = 100,
            VAL_HORZ_STRIPE = 101,
            VAL_VERT_STRIPE = 102,
            VAL_REVERSE_DIAG_STRIPE = 103,
            VAL_DIAG_STRIPE = 104,
            VAL_HORZ_CROSS = 105,
            VAL_DIAG_CROSS = 106,
            VAL_THIN_HORZ_STRIPE = 107,
            VAL_THIN_VERT_STRIPE = 108,
            VAL_THIN_REVERSE_DIAG_STRIPE = 109,
            VAL_THIN_DIAG_STRIPE = 110,
            VAL_THIN_HORZ_CROSS = 111,
            VAL_THIN_DIAG_CROSS = 112,
            VAL_NIL = 113
        }
    }
}
