/*
 * Runs the dialog that adds a new style or edits an existing one, and reports the outcome through
 * the dialog's parameter set. Three parameter sets carry the state: a baseline of the style as it
 * was, a full working status that the controls display, and a change set that collects only the
 * user's edits. Each control handler writes into the change set and then calls DrawPreview.
 * DrawPreview merges the edits into a full status, repaints the preview and copies that status
 * back so the Update methods can refresh the controls. OnInitDialog must build the sets before
 * InitComponent reads them, and OnOK hands the change set back.
 */
using System;
using HwordAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hword.Util;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;

namespace Hword.Dlg 
{   
    public partial class StylePropertiesDlg : Talretec.Office.Dlg.ParameterSetDlg
    {
        /// <summary>
        /// Identifies the dialog's parameter sets; Main is the only one declared.
        /// </summary>
        public enum SetId
        {
            Main = 0
        }

        /// <summary>
        /// Item ids read from and written to the dialog's own parameter set: the add flag, the
        /// style index and name, the nested status and change sets, and the edit-mode flag that
        /// OnInitDialog tests against 1.
        /// </summary>
        public enum ItemId
        {
            None            = -1,
            ID_StyleIsAdd   = 0,
            ID_StyleIndex   = 1,
            ID_StyleName    = 2,
            ID_StyleStatusSet   = 3,
            ID_ChangeStyleStatusSet   = 4,
            IDC_EditMode = 5,
        };

        /// <summary>
        /// Values are indices into the font language combo. FormatLanguageCombo_Commanding and
        /// FontListCombo_Commanding map ALL to all three font-name items, KOR to the _V item, ENG
        /// to the EASTASIA item and DUAL to the WESTERN item.
        /// </summary>
        private enum LanguageType
        {
            STYLE_LANG_ALL  = 0,
            STYLE_LANG_KOR  = 1,
            STYLE_LANG_ENG  = 2,
            STYLE_LANG_DUAL = 3,
        };

        /// <summary>
        /// Values match both the stored paragraph alignment item and the positions in alignButton,
        /// so AlignButton_Commanding can store a button's array index directly.
        /// </summary>
        private enum Alignment
        {
            ALIGNMENTLEFT   = 0,
            ALIGNMENTCENTER = 1,
            ALIGNMENTRIGHT  = 2
        };

        /// <summary>
        /// Positions in lineButton and in lineSpacing, which hold 1, 1.5 and 2 in this order.
        /// </summary>
        private enum Spacing
        {
            SPACING_1   = 0,
            SPACING_15  = 1,
            SPACING_2   = 2
        };

        /// <summary>
        /// Values serve both as indices into the style type combo and as the stored style type
        /// item. When a paragraph style is edited, entry 1 is removed from the combo, so index 1
        /// then stands for FORMAT_CONNECT; see isStyleTypeTwoMenu.
        /// </summary>
        private enum StyleType
        {
            FORMAT_PARA = 0,
            FORMAT_CHAR = 1,
            FORMAT_CONNECT = 2,
            FORMAT_COUNT = 3
        };

        /// <summary>
        /// Filled by InitComponentParagraph with the left, centre and right buttons, in Alignment
        /// order.
        /// </summary>
        private Talretec.Controls.Widgets.Button[]           alignButton     = new Talretec.Controls.Widgets.Button[3];
        /// <summary>
        /// Filled with the three line spacing buttons; entry i is checked when the stored spacing
        /// equals lineSpacing[i].
        /// </summary>
        private Talretec.Controls.Widgets.Button[]           lineButton      = new Talretec.Controls.Widgets.Button[3];

        /// <summary>
        /// Index of the style being edited, or -1 when a new style is added. The base-style combo
        /// skips candidates equal to this index, so a style is not offered as its own base.
        /// </summary>
        private int                                     editStyleIndex;
        /// <summary>
        /// Spacing multiples shown by the line buttons; static, and refilled by every constructor.
        /// </summary>
        private static float[]                          lineSpacing;
        /// <summary>
        /// A twip is a twentieth of a point; used to turn the stored line spacing back into a
        /// multiple.
        /// </summary>
        private const float                             twipsPerPoint       = 20.0f;
        /// <summary>
        /// Item id under which the preview's style-manager set keeps its style subset.
        /// </summary>
        private const int                               styleManagerStyleItem = 515;
        /// <summary>
        /// Baseline the change set is compared against in DrawPreview: a copy of the edited style's
        /// status, or for a new style the defaults fetched for its base style.
        /// </summary>
        private TalretecParameterSet                         setOriginalStyleStatus    = null;
        /// <summary>
        /// Full working status read by the Update methods and the format dialogs, and rewritten at
        /// the end of each DrawPreview so it holds the baseline plus the pending edits.
        /// </summary>
        private TalretecParameterSet                         setDlgStyleStatus         = null;
        /// <summary>
        /// Pending edits only. Handlers add items here, and OnOK stores this set in place of the
        /// incoming status set.
        /// </summary>
        private TalretecParameterSet                         setChangeStyleStatus      = null;
        /// <summary>
        /// True when IDC_EditMode is 1, meaning an existing style is edited rather than a new one
        /// added.
        /// </summary>
        private bool                                    editMode;
        /// <summary>
        /// Set when a paragraph style is edited and combo entry 1 was removed;
        /// StyleTypeCombo_Commanding then maps index 1 to FORMAT_CONNECT and skips the preview and
        /// control refresh.
        /// </summary>
        private bool                                    isStyleTypeTwoMenu    = false;
        /// <summary>
        /// Underline value written when the underline button is turned on. Starts at 1 and takes
        /// the last positive underline value returned by the font dialog.
        /// </summary>
        private int                                     underlineType       = 1;

        private ITalretecTextEditable                        styleNameEdit       = null;
        private Talretec.Controls.Widgets.Combo             styleTypeCombo      = null;
        private Talretec.Controls.Widgets.Combo             styleStandardCombo  = null;
        private Talretec.Controls.Widgets.Combo             nextStyleCombo      = null;
        /// <summary>
        /// Base style index at open, recorded by InitComponentProperty; StyleTypeCombo_Commanding
        /// restores it when the type changes to a non-character type. Stays -1 if never recorded.
        /// </summary>
        private int                                     initStandardStyleIndex  = -1;
        /// <summary>
        /// Next-style index at open, after the -1 default was resolved; restored in the same way as
        /// initStandardStyleIndex.
        /// </summary>
        private int                                     initNextStyleIndex      = -1;

        private Talretec.Controls.Widgets.Combo             fontLanguageCombo   = null;
        private Talretec.Controls.Widgets.SpinCombo         fontSizeSpinCombo   = null;
        private Talretec.Controls.Widgets.Combo             fontListCombo       = null;
        private Talretec.Controls.Widgets.ColorButton       fontColorButton     = null;
        private Talretec.Controls.Widgets.Button            boldButton          = null;
        private Talretec.Controls.Widgets.Button            italicButton        = null;
        private Talretec.Controls.Widgets.Button            underlineButton     = null;
        private Talretec.Controls.Widgets.Button            increaseSpacingButton  = null;
        private Talretec.Controls.Widgets.Button            decreaseSpacingButton  = null;
        private Talretec.Controls.Widgets.Button            indentButton           = null;
        private Talretec.Controls.Widgets.Button            outdentButton          = null;
        private Talretec.Controls.Widgets.Button            formatParagraphButton  = null;
        /// <summary>
        /// Preview control; DrawPreview returns at once while this is null.
        /// </summary>
        private StyleDlgPreview                         stylePreview           = null;

        /// <summary>
        /// Passes the layout file to the base dialog; the widgets are looked up later in
        /// InitComponent, not here.
        /// </summary>
        public StylePropertiesDlg(Engine engine) : 
            base(engine, "hword_style_dlg.xml")
        {
            // Resets the shared spacing table; the order matches the Spacing enum and the three
            // line buttons.
            lineSpacing = new float[3];
            lineSpacing[0] = 1;
            lineSpacing[1] = 1.5f;
            lineSpacing[2] = 2;
        }

        /// <summary>
        /// Guards Dispose so the owned parameter sets are released once.
        /// </summary>
        bool        disposed        = false;

        /// <summary>
        /// Makes the open style-properties dialog the active window again, so that a dialog opened
        /// from it (the tab dialog) finds it as the active one.
        /// </summary>
        public static void SetCurStylePropertiesDlg()
        {
            // Without a WPF application object there is no window list to search.
            if (System.Windows.Application.Current == null)
            {
                return;
            }
            // Activates the first visible window that is a DialogImpl with DialogID
            // StylePropertiesDlg and stops there; other windows are left alone.
            foreach (System.Windows.Window window in System.Windows.Application.Current.Windows)
            {
                Talretec.Controls.Native.DialogImpl dialog = window as Talretec.Controls.Native.DialogImpl;
                if (dialog != null && dialog.IsVisible && dialog.DialogID == "StylePropertiesDlg")
                {
                    dialog.Activate();
                    return;
                }
            }
        }

        /// <summary>
        /// On an explicit dispose releases the three parameter sets, then lets the base class clean
        /// up; a second call returns at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (setOriginalStyleStatus != null)
                {
                    setOriginalStyleStatus.Dispose();
                    setOriginalStyleStatus = null;
                }
                if (setDlgStyleStatus != null)
                {
                    setDlgStyleStatus.Dispose();
                    setDlgStyleStatus = null;
                }
                if (setChangeStyleStatus != null)
                {
                    setChangeStyleStatus.Dispose();
                    setChangeStyleStatus = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Asks the active frame's UI helper for a style's name; isAlias selects the alias list
        /// instead of the display name. Returns an empty string when no frame is active.
        /// </summary>
        private string GetStyleName(int styleIndex, bool isAlias)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return "";

            return frame.FrameProxy.GetUIHelper().GetStyleName(styleIndex, isAlias, true);
        }

        /// <summary>
        /// Builds the combo caption for a style. With no alias the display name is returned;
        /// otherwise the first comma-separated alias, trimmed of spaces, is followed by the display
        /// name in parentheses. Example: display name Body with aliases " Text , Main" gives "Text
        /// (Body)".
        /// </summary>
        private string GetDisplayStyleName(int styleIndex)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return "";

            String displayName = GetStyleName(styleIndex, false);
            String aliasName = GetStyleName(styleIndex, true);
            if (aliasName.Length == 0)
            {
                return displayName;
            }

            String[] aliasList = aliasName.Split(',');
            // Returns on the first pass, so only the first alias appears in the caption.
            foreach (String alias in aliasList)
            {
                String space = alias.TrimStart(' ');
                space = space.TrimEnd(' ');
                // Each Insert at Length appends, building alias, space, parenthesised display
                // name.
                space = space.Insert(space.Length, " (");
                space = space.Insert(space.Length, displayName);
                space = space.Insert(space.Length, ")");
                return space;
            }

            return displayName;
        }

        /// <summary>
        /// Reads the mode and index from the dialog set, then prepares the baseline and change
        /// sets; InitComponent runs last because the Init methods read these sets.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Only the value 1 selects edit mode; the caption and editStyleIndex change only in
            // that case.
            editMode            = this.Set.GetUInt((int)ItemId.IDC_EditMode) == 1;
            if (editMode)
            {
                this.Caption    = HwordApp.StringManager.GetString("IDS_StyleProperties");
                editStyleIndex  = this.Set.GetInt((int)ItemId.ID_StyleIndex);
            }
            else
            {
                // -1 stands for a style without an index of its own; InitComponentProperty
                // compares candidates against it.
                editStyleIndex  = -1;
            }

            // The working status comes from the caller through ID_StyleStatusSet; the baseline
            // starts empty and is filled below.
            setDlgStyleStatus = this.Set.GetItemSet((int)ItemId.ID_StyleStatusSet);
            setOriginalStyleStatus = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_STYLE);

            if (editMode)
            {
                // Editing: the baseline is a copy of the incoming status, and the change set
                // starts empty because nothing has been altered yet.
                setDlgStyleStatus.Clone(setOriginalStyleStatus);
                setChangeStyleStatus = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_CELLSTYLE);
            }
            else
            {
                // Adding: the baseline is the default status of the chosen base style, fetched
                // through GetStyleStatus. A change set passed in by the caller is reused so its
                // earlier edits survive; otherwise a fresh one is created.
                GetStyleStatus(setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD), ref setOriginalStyleStatus);
                if (this.Set.ItemExist((int)ItemId.ID_ChangeStyleStatusSet))
                {
                    setChangeStyleStatus = this.Set.GetItemSet((int)ItemId.ID_ChangeStyleStatusSet);
                }
                else
                {
                    setChangeStyleStatus = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_CELLSTYLE);
                }
            }
            InitComponent();
        }

        /// <summary>
        /// Validates the name, then replaces the result items in the dialog set before letting the
        /// base class close the dialog.
        /// </summary>
        protected override void OnOK()
        {
            String styleName            = styleNameEdit.Text;
            styleName = StyleDlgUtil.CheckStyleName(editStyleIndex, styleName, false);
            if (string.IsNullOrEmpty(styleName))
            {
                String msg = HwordApp.StringManager.GetString("IDS_StyleAddErrorName");
                HwordApp.Framework.WarningMessage(msg, "");
                return;
            }

            // The four result items are removed first so values from the incoming set are replaced
            // rather than left behind.
            this.Set.RemoveItem((int)ItemId.ID_StyleIsAdd);
            this.Set.RemoveItem((int)ItemId.ID_StyleIndex);
            this.Set.RemoveItem((int)ItemId.ID_StyleName);
            this.Set.RemoveItem((int)ItemId.ID_StyleStatusSet);
            if (editMode)
            {
                // Edit result: add flag 0 plus the style index. The name goes into the dialog set
                // and, as the alias item, into the change set.
                this.Set.SetInt((int)ItemId.ID_StyleIsAdd,      (int)TalretecParameterItemType.HPIT_BOOL, 0);
                this.Set.SetInt((int)ItemId.ID_StyleIndex,      (int)TalretecParameterItemType.HPIT_UINT, editStyleIndex);
                this.Set.SetString((int)ItemId.ID_StyleName,    styleName);
                setChangeStyleStatus.SetString((int)HwordAppModuleType.SID_PI_STYLE_ALIAS,           styleName);
            }
            else
            {
                // Add result: add flag 1 and the name; no index is written for a style that does
                // not exist yet.
                this.Set.SetInt((int)ItemId.ID_StyleIsAdd,      (int)TalretecParameterItemType.HPIT_BOOL, 1);
                this.Set.SetString((int)ItemId.ID_StyleName,    styleName);
                setChangeStyleStatus.SetString((int)HwordAppModuleType.SID_PI_STYLE_ALIAS,           styleName);
            }
            // The change set, not the full working status, goes back under ID_StyleStatusSet, so
            // the caller receives the pending edits rather than the whole status.
            this.Set.SetItemSet((int)ItemId.ID_StyleStatusSet,    setChangeStyleStatus);
            base.OnOK();
        }

        /// <summary>
        /// Property comes first: it writes the style type and base style into the change set, which
        /// the preview drawn at the end of InitComponentParagraph then reads.
        /// </summary>
        private void InitComponent()
        {
            InitComponentProperty();
            InitComponentFormat();
            InitComponentParagraph();
        }

        /// <summary>
        /// Rebuilds the controls from setDlgStyleStatus; callers run DrawPreview first, since that
        /// is what copies the latest edits into setDlgStyleStatus.
        /// </summary>
        private void UpdateComponent()
        {
            UpdateComponentProperty();
            UpdateComponentFormat();
            UpdateComponentParagraph();
        }

        /// <summary>
        /// Finds the name, type, base-style and next-style widgets, fills them and wires their
        /// handlers. Uses the active frame's marker directly, so a frame must be active when the
        /// dialog opens.
        /// </summary>
        private void InitComponentProperty()
        {
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            DataSource styleTypeImage = HwordApp.DataSourceManager.GetAt("IDD_HwordStyleType");

            styleNameEdit           = this.Find("IDC_Edit_Style_Name") as Edit;
            if (styleNameEdit != null)
            {
                // In edit mode the field shows the display name followed by a comma and the alias
                // list, for example Body,Text; in add mode it shows a name passed by the caller or
                // the next default name.
                if (this.editMode)
                {
                    String displayName = GetStyleName(editStyleIndex, false);
                    String aliasName = GetStyleName(editStyleIndex, true);
                    if (aliasName.Length == 0)
                    {
                        styleNameEdit.Text = displayName;
                    }
                    else
                    {
                        displayName = displayName.Insert(displayName.Length, ",");
                        displayName = displayName.Insert(displayName.Length, aliasName);
                        styleNameEdit.Text = displayName;
                    }
                    styleNameEdit.Text = displayName;
                }
                else
                {
                    if (this.Set.ItemExist((int)ItemId.ID_StyleName))
                    {
                        styleNameEdit.Text = this.Set.GetString((int)ItemId.ID_StyleName);
                    }
                    else
                    {
                        // StyleDlgUtil supplies the default name when the caller passed none.
                        styleNameEdit.Text = StyleDlgUtil.GetNextDefaultStyleName();
                    }
                }
            }

            styleTypeCombo          = this.Find("IDC_Combo_Style_Type") as Talretec.Controls.Widgets.Combo;
            if( styleTypeCombo != null )
            {
                Talretec.Controls.DataSource _styleData = HwordApp.DataSourceManager.GetAt("IDD_StylePropertiesType");
                // Entries are copied by caption from the data source, so combo indices follow its
                // order and are compared with StyleType values below.
                foreach (Data item in _styleData)
                {
                    styleTypeCombo.Add(new Data(item.Caption));
                }
                styleTypeCombo.Commanding += new System.EventHandler(StyleTypeCombo_Commanding);

                int styleType = setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE);
                
                // Editing a paragraph style drops entry 1, leaving two entries; from here index 1
                // stands for FORMAT_CONNECT.
                if (editMode == true && styleType == (int)StyleType.FORMAT_PARA)
                {
                    isStyleTypeTwoMenu = true;
                    styleTypeCombo.RemoveAt(1);
                }
                else
                {
                    isStyleTypeTwoMenu = false;
                }

                // With two entries left, a connect type is shown at index 1, the position
                // FORMAT_CHAR holds in the full list.
                if (editMode == true && isStyleTypeTwoMenu == true && styleType == (int)StyleType.FORMAT_CONNECT)
                {
                    styleType = (int)StyleType.FORMAT_CHAR;
                }

                styleTypeCombo.SelectedIndex = styleType;
                // The chosen type is recorded in the change set so DrawPreview and OnOK carry it.
                setChangeStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE, (int)TalretecParameterItemType.HPIT_BOOL, styleType);
            }

            // Candidate styles for the selected type come from the marker; both combos below are
            // built from this one list.
            ValueType[] nextStyleList = marker.GetNextStyleListIndex(styleTypeCombo.SelectedIndex);    

            styleStandardCombo      = this.Find("IDC_Combo_Style_Standard") as Talretec.Controls.Widgets.Combo;
            if (styleStandardCombo != null)
            {
                // Entry 0 is the no-base item; every other entry carries its style index as Tag,
                // which StyleStandardCombo_Commanding reads back.
                int standardStyleIndex = setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD);
                initStandardStyleIndex = standardStyleIndex;
                styleStandardCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_StyleNo")));
                foreach (int nextStyle in nextStyleList)
                {
                    // The edited style is left out so it cannot become its own base.
                    if (editStyleIndex != nextStyle)
                    {
                        int itemStyleType = marker.GetStyleType(nextStyle);
                        Data cur_style_item = new Data(GetDisplayStyleName(nextStyle), styleTypeImage.GetImage((int)itemStyleType), nextStyle);
                        styleStandardCombo.Add(cur_style_item);
                        if (standardStyleIndex == nextStyle)
                        {
                            // Count - 1 is the position of the entry just added, so the matching
                            // style becomes the selection.
                            styleStandardCombo.SelectedIndex = styleStandardCombo.Count - 1;
                        }
                    }
                }
                styleStandardCombo.FixedPopupWidth = true;
                styleStandardCombo.Commanding += new System.EventHandler(this.StyleStandardCombo_Commanding);
                
                // If the stored base style is not among the candidates, the no-base entry is
                // shown.
                if (styleStandardCombo.SelectedIndex == -1)
                {
                    styleStandardCombo.SelectedIndex = 0;
                }
            }

            nextStyleCombo          = this.Find("IDC_Combo_Next_Style") as Talretec.Controls.Widgets.Combo;
            if (nextStyleCombo != null)
            {
                // A next index of -1 for a paragraph or connect style is shown as the style
                // itself. Example: style 7 with next -1 selects the entry tagged 7.
                int nextStyleIndex = setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX);
                if (nextStyleIndex == -1)
                {
                    int pastStyleType = setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE);
                    if (pastStyleType == (int)StyleType.FORMAT_PARA || pastStyleType == (int)StyleType.FORMAT_CONNECT)
                    {
                        nextStyleIndex = setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX);
                    }
                }
                initNextStyleIndex = nextStyleIndex;
                // Unlike the base-style list, this list keeps the edited style, since a style may
                // be followed by itself.
                foreach (int nextStyle in nextStyleList)
                {
                    int itemStyleType = marker.GetStyleType(nextStyle);
                    Data cur_style_item = new Data(GetDisplayStyleName(nextStyle), styleTypeImage.GetImage((int)itemStyleType), nextStyle);
                    nextStyleCombo.Add(cur_style_item);
                    if (nextStyleIndex == nextStyle)
                    {
                        nextStyleCombo.SelectedIndex = nextStyleCombo.Count - 1;
                    }
                }

                nextStyleCombo.FixedPopupWidth = true;
                nextStyleCombo.Commanding += new System.EventHandler(NextStyleCombo_Commanding);

                // A new style has no index yet, so an extra entry with Tag -1 and the typed name
                // stands for it and is selected, overriding any match found above.
                if (!this.editMode)
                {
                    String newStyleName = styleNameEdit.Text;
                    int newStyleType = setChangeStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE);
                    Data newDataItem = new Data(newStyleName, styleTypeImage.GetImage((int)newStyleType), -1);
                    nextStyleCombo.Add(newDataItem);
                    nextStyleCombo.SelectedIndex = nextStyleCombo.Count - 1;
                }

                // Character styles have no next style: the combo is disabled and its selection
                // cleared.
                if (styleTypeCombo.SelectedIndex == (int)StyleType.FORMAT_CHAR )
                {
                    nextStyleCombo.IsEnabled = false;
                    nextStyleCombo.SelectedIndex = -1;
                }
                else
                {
                    nextStyleCombo.IsEnabled = true;
                }
            }

            // Editing style index 0 locks both the base-style and the type combo.
            if (this.editMode)
            {
                if (editStyleIndex == 0)
                {
                    styleStandardCombo.IsEnabled = false;
                    styleTypeCombo.IsEnabled = false;
                }
                else
                {
                    styleStandardCombo.IsEnabled = true;
                    if (isStyleTypeTwoMenu)
                    {
                        styleTypeCombo.IsEnabled = true;
                    }
                    else
                    {
                        styleTypeCombo.IsEnabled = false;
                    }
                    styleTypeCombo.IsEnabled = false;
                }
            }
            else
            {
                // Add mode copies the incoming base style into the change set and forces the
                // paragraph type in both the combo and the change set. The candidate lists above
                // were built before this, from the type read from the working status.
                setChangeStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD, (int)TalretecParameterItemType.HPIT_UINT, setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD));
                styleTypeCombo.SelectedIndex = (int)StyleType.FORMAT_PARA;
                setChangeStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE, (int)TalretecParameterItemType.HPIT_BOOL, (int)StyleType.FORMAT_PARA);
            }
        }

        /// <summary>
        /// Same filling as InitComponentProperty, run after an edit: combos are cleared and rebuilt
        /// from setDlgStyleStatus, but no handlers are attached and initStandardStyleIndex and
        /// initNextStyleIndex keep their values from opening.
        /// </summary>
        private void UpdateComponentProperty()
        {
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            DataSource styleTypeImage = HwordApp.DataSourceManager.GetAt("IDD_HwordStyleType");
            
            // Re-read from the dialog set on each refresh.
            editMode = this.Set.GetUInt((int)ItemId.IDC_EditMode) == 1;
            if (styleTypeCombo != null)
            {
                // Cleared first because the combo still holds the entries of the previous fill,
                // including any earlier removal.
                styleTypeCombo.Clear();
                Talretec.Controls.DataSource _styleData = HwordApp.DataSourceManager.GetAt("IDD_StylePropertiesType");
                foreach (Data item in _styleData)
                {
                    styleTypeCombo.Add(new Data(item.Caption));
                }

                int styleType = setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE);

                // The two-entry rule is applied to the freshly refilled combo, so RemoveAt(1)
                // drops the same entry again.
                if (editMode == true && styleType == (int)StyleType.FORMAT_PARA)
                {
                    isStyleTypeTwoMenu = true;
                    styleTypeCombo.RemoveAt(1);
                }
                else
                {
                    isStyleTypeTwoMenu = false;
                }

                if (editMode == true && isStyleTypeTwoMenu == true && styleType == (int)StyleType.FORMAT_CONNECT)
                {
                    styleType = (int)StyleType.FORMAT_CHAR;
                }

                styleTypeCombo.SelectedIndex = styleType;
                setChangeStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE, (int)TalretecParameterItemType.HPIT_BOOL, styleType);
            }
            // The candidate list follows the type just selected, so switching type changes both
            // lists.
            ValueType[] nextStyleList = marker.GetNextStyleListIndex(styleTypeCombo.SelectedIndex);

            if (styleStandardCombo != null)
            {
                // Rebuilt with the no-base entry first, as at open, so entry 0 keeps its meaning
                // for the handler.
                styleStandardCombo.Clear();
                styleStandardCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_StyleNo")));
                int standardStyleIndex = setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD);
                foreach (int nextStyle in nextStyleList)
                {
                    if (editStyleIndex != nextStyle)
                    {
                        int itemStyleType = marker.GetStyleType(nextStyle);
                        Data cur_style_item = new Data(GetDisplayStyleName(nextStyle), styleTypeImage.GetImage((int)itemStyleType), nextStyle);
                        styleStandardCombo.Add(cur_style_item);
                        if (standardStyleIndex == nextStyle)
                        {
                            styleStandardCombo.SelectedIndex = styleStandardCombo.Count - 1;
                        }
                    }
                }
                if (styleStandardCombo.SelectedIndex == -1)
                {
                    styleStandardCombo.SelectedIndex = 0;
                }
            }

            if (nextStyleCombo != null)
            {
                nextStyleCombo.Clear();
                // Uses the stored next index as is; for paragraph and connect types DrawPreview
                // has already turned a -1 into the style's own index.
                int nextIndex = setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX);
                foreach (int nextStyle in nextStyleList)
                {
                    int itemStyleType = marker.GetStyleType(nextStyle);
                    Data curStyleItem = new Data(GetDisplayStyleName(nextStyle), styleTypeImage.GetImage((int)itemStyleType), nextStyle);
                    nextStyleCombo.Add(curStyleItem);
                    if (nextIndex == nextStyle)
                    {
                        nextStyleCombo.SelectedIndex = nextStyleCombo.Count - 1;
                    }
                }

                if (styleTypeCombo.SelectedIndex == (int)StyleType.FORMAT_CHAR)
                {
                    nextStyleCombo.IsEnabled = false;
                    nextStyleCombo.SelectedIndex = -1;
                }
                else
                {
                    nextStyleCombo.IsEnabled = true;
                }

                // For a new style the self entry is added after the character-type check and
                // becomes the selection, even when the combo was disabled above.
                if (!editMode)
                {
                    String newStyleName = styleNameEdit.Text;
                    int newStyleType = setChangeStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE);
                    Data newDataItem = new Data(newStyleName, styleTypeImage.GetImage((int)newStyleType), -1);
                    nextStyleCombo.Add(newDataItem);
                    nextStyleCombo.SelectedIndex = nextStyleCombo.Count - 1;
                }
            }

            // In edit mode the type combo ends disabled after the branch below; style 0 also locks
            // the base-style combo.
            if (this.editMode)
            {
                if (editStyleIndex == 0)
                {
                    styleStandardCombo.IsEnabled = false;
                    styleTypeCombo.IsEnabled = false;
                }
                else
                {
                    styleStandardCombo.IsEnabled = true;
                    if (isStyleTypeTwoMenu)
                    {
                        styleTypeCombo.IsEnabled = true;
                    }
                    else
                    {
                        styleTypeCombo.IsEnabled = false;
                    }
                }
                styleTypeCombo.IsEnabled = false;
            }
        }

        /// <summary>
        /// This refreshes the basic font controls from setDlgStyleStatus. It is also called after
        /// the font dialog so the controls show the merged result.
        /// </summary>
        /// <summary>
        /// Finds the format widgets (language, font list filled from the frame's fonts, size,
        /// colour, bold, italic, underline), hooks their handlers and shows the style's values.
        /// </summary>
        private void InitComponentFormat()
        {
            // Changing the language combo moves the font list to that language's font.
            fontLanguageCombo = this.Find("IDC_Combo_FontLanguage") as Talretec.Controls.Widgets.Combo;
            if (fontLanguageCombo != null)
            {
                fontLanguageCombo.Commanding += new System.EventHandler(FormatLanguageCombo_Commanding);
            }
            fontListCombo = this.Find("IDC_Combo_FontList") as Talretec.Controls.Widgets.Combo;
            if (fontListCombo != null)
            {
                // Font names come from the active frame; with no frame the list stays empty.
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                if (frame != null)
                {
                    foreach (string fontName in frame.GetFontList())
                    {
                        fontListCombo.Add(new Data(fontName));
                    }
                }
                fontListCombo.Commanding += new System.EventHandler(FontListCombo_Commanding);
            }
            fontSizeSpinCombo = this.Find("IDC_SpinCombo_FontSize") as Talretec.Controls.Widgets.SpinCombo;
            if (fontSizeSpinCombo != null)
            {
                fontSizeSpinCombo.Commanding += new System.EventHandler(FontSizeSpinCombo_Commanding);
            }
            // The colour button only displays the colour; choices arrive through the picker and
            // the automatic-colour button.
            fontColorButton = this.Find("IDC_ColorButton_FontColor") as ColorButton;
            ColorPicker colorPicker = this.Find("IDC_ColorPicker_FontColor") as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new System.EventHandler(ColorPicker_CurrentColorChanged);
            }
            Talretec.Controls.Widgets.Button autoColorButton = this.Find("IDC_BUTTON_FontColorAuto") as Talretec.Controls.Widgets.Button;
            if (autoColorButton != null)
            {
                autoColorButton.Commanding += new System.EventHandler(AutoColor_Commanding);
            }
            boldButton = this.Find("IDC_Button_Bold") as Talretec.Controls.Widgets.Button;
            if (boldButton != null)
            {
                boldButton.Commanding += new System.EventHandler(BoldButton_Commanding);
            }
            italicButton = this.Find("IDC_Button_Italic") as Talretec.Controls.Widgets.Button;
            if (italicButton != null)
            {
                italicButton.Commanding += new System.EventHandler(ItalicButton_Commanding);
            }
            underlineButton = this.Find("IDC_Button_Underline") as Talretec.Controls.Widgets.Button;
            if (underlineButton != null)
            {
                underlineButton.Commanding += new System.EventHandler(UnderlineButton_Commanding);
            }
            // UpdateComponentFormat uses fontLanguageCombo without a check, so it runs only when
            // that combo was found.
            if (fontLanguageCombo != null)
            {
                UpdateComponentFormat();
            }
        }

        /// <summary>
        /// Reads the font subset of setDlgStyleStatus into the widgets, leaving a widget unchanged
        /// when its item is absent.
        /// </summary>
        private void UpdateComponentFormat()
        {
            TalretecParameterSet setFontProperties   = setDlgStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
            String sFontName = setFontProperties.GetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_V);
            String eFontName = setFontProperties.GetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_EASTASIA);
            String wordFontName = setFontProperties.GetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_WESTERN);
            // All three names equal selects ALL; any difference selects KOR, so ENG and DUAL are
            // not chosen by this method.
            if (sFontName.Equals(eFontName) && eFontName.Equals(wordFontName))
            {
                fontLanguageCombo.SelectedIndex = (int)LanguageType.STYLE_LANG_ALL;
            }
            else
            {
                fontLanguageCombo.SelectedIndex = (int)LanguageType.STYLE_LANG_KOR;
            }
            if (fontSizeSpinCombo != null)
            {
                float fontSize = 0;
                // A non-positive height, or an absent one, shows the spin combo as don't-care with
                // value 0; FontSizeSpinCombo_Commanding ignores that state.
                if (setFontProperties.ItemExist((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_HEIGHT))
                {
                    fontSize = setFontProperties.GetFloat((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_HEIGHT);
                    // Cur is set only when the item exists; a value of 0 or less is overridden
                    // just below.
                    fontSizeSpinCombo.Cur = fontSize;
                }
                if (fontSize <= 0)
                {
                    fontSizeSpinCombo.Cur = 0;
                    fontSizeSpinCombo.IsDontCare = true;
                }
            }
            if (fontListCombo != null && setFontProperties.ItemExist((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_V))
            {
                string fontName = setFontProperties.GetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_V);
                // The font list follows the _V name whatever language was chosen above.
                fontListCombo.SelectedIndex = fontListCombo.GetItemIndex(fontName);
            }
            if (fontColorButton != null)
            {
                // The colour goes through GetColorInfo; when the button's ColorInfo ends up null
                // it shows the automatic caption instead.
                if (setFontProperties.ItemExist((int)HwordAppModuleType.SID_PS_FONTCOLOURPROP))
                {
                    TalretecParameterSet colorSet = setFontProperties.GetItemSet((int)HwordAppModuleType.SID_PS_FONTCOLOURPROP);
                    // The colour subset is disposed once converted.
                    fontColorButton.ColorInfo = GetColorInfo(colorSet);
                    colorSet.Dispose();
                    colorSet = null;
                }

                if (fontColorButton.ColorInfo == null)
                {
                    fontColorButton.Caption = base.Engine.StringManager.GetString("IDS_Auto");
                }
            }
            // Bold, italic and underline are checked for any value above 0, so an underline kind
            // such as 2 also checks the button.
            if (boldButton != null && setFontProperties.ItemExist((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_WEIGHT))
            {
                boldButton.IsChecked = (setFontProperties.GetInt((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_WEIGHT) > 0);
            }

            if (italicButton != null && setFontProperties.ItemExist((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_ITALIC))
            {
                italicButton.IsChecked = (setFontProperties.GetInt((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_ITALIC) > 0);
            }

            if (underlineButton != null && setFontProperties.ItemExist((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_UNDERLINE))
            {
                underlineButton.IsChecked = (setFontProperties.GetInt((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_UNDERLINE) > 0);
            }
            // The subset from GetItemSet is released here, as the other methods do with theirs.
            setFontProperties.Dispose();
            setFontProperties = null;
        }

        /// <summary>
        /// Finds and wires the paragraph buttons, checks them from the working status, and draws
        /// the first preview.
        /// </summary>
        private void InitComponentParagraph()
        {
            TalretecParameterSet setParaProperties   = setDlgStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);

            alignButton[0] = this.Find("IDC_Button_ParaLeft")   as Talretec.Controls.Widgets.Button;
            alignButton[1] = this.Find("IDC_Button_ParaCenter") as Talretec.Controls.Widgets.Button;
            alignButton[2] = this.Find("IDC_Button_ParaRight")  as Talretec.Controls.Widgets.Button;
            foreach (Talretec.Controls.Widgets.Button button in alignButton)
            {
                if (button != null)
                {
                    button.Commanding += new System.EventHandler(AlignButton_Commanding);
                }
            }
            // Alignment values outside 0 to 2 leave every button unchecked.
            if (setParaProperties.ItemExist((int)HwordAppModuleType.SID_PI_PARAPROP_ALIGN))
            {
                switch (setParaProperties.GetInt((int)HwordAppModuleType.SID_PI_PARAPROP_ALIGN))
                {
                    case (int)Alignment.ALIGNMENTLEFT:
                        // The array entries are dereferenced here, so all three alignment buttons
                        // must exist in the layout.
                        alignButton[0].IsChecked = true;
                        break;
                    case (int)Alignment.ALIGNMENTCENTER:
                        alignButton[1].IsChecked = true;
                        break;
                    case (int)Alignment.ALIGNMENTRIGHT:
                        alignButton[2].IsChecked = true;
                        break;
                }
            }
            lineButton[0] = this.Find("IDC_Button_Line1") as Talretec.Controls.Widgets.Button;
            lineButton[1] = this.Find("IDC_Button_Line2") as Talretec.Controls.Widgets.Button;
            lineButton[2] = this.Find("IDC_Button_Line3") as Talretec.Controls.Widgets.Button;
            foreach (Talretec.Controls.Widgets.Button button in lineButton)
            {
                if (button != null)
                {
                    button.Commanding += new System.EventHandler(LineButton_Commanding);
                }
            }
            float curSpacing = 0;
            if (setParaProperties.ItemExist((int)HwordAppModuleType.SID_PI_PARAPROP_LINESPACING_O))
            {
                curSpacing = setParaProperties.GetInt((int)HwordAppModuleType.SID_PI_PARAPROP_LINESPACING_O);
            }
            // Set Spacing, Lspc is 12 * 20 * real Spacing.
            if (curSpacing > 0)
            {
                curSpacing = (curSpacing / 12) / twipsPerPoint;
            }
            // Exact float comparison. Example: 360 gives 360 / 12 / 20 = 1.5 and checks the second
            // button; 300 gives 1.25 and checks none; 0 or an absent item checks none.
            for (int lineCount = 0; lineCount <= 2; lineCount++)
            {
                if (curSpacing == lineSpacing[lineCount])
                {
                    lineButton[lineCount].IsChecked = true;
                }
            }

            // The two spacing buttons share one handler, as do the two margin buttons; each
            // handler tells them apart by comparing the sender.
            increaseSpacingButton       = this.Find("IDC_Button_IncreaseSpacing") as Talretec.Controls.Widgets.Button;
            if (increaseSpacingButton != null)
            {
                increaseSpacingButton.Commanding += new System.EventHandler(SpacingButton_Commanding);
            }
            decreaseSpacingButton       = this.Find("IDC_Button_DecreaseSpacing") as Talretec.Controls.Widgets.Button;
            if (decreaseSpacingButton != null)
            {
                decreaseSpacingButton.Commanding += new System.EventHandler(SpacingButton_Commanding);
            }
            outdentButton       = this.Find("IDC_Button_DecreaseMargin") as Talretec.Controls.Widgets.Button;
            if (outdentButton != null)
            {
                outdentButton.Commanding += new System.EventHandler(IndentOutdentButton_Commanding);
            }
            indentButton        = this.Find("IDC_Button_IncreaseMargin") as Talretec.Controls.Widgets.Button;
            if (indentButton != null)
            {
                indentButton.Commanding += new System.EventHandler(IndentOutdentButton_Commanding);
            }
            // The format buttons open the full font and paragraph dialogs; only the paragraph one
            // is kept in a field because UpdateComponentParagraph enables and disables it.
            Talretec.Controls.Widgets.Button formatCharButton      = this.Find("IDC_Button_FormatChar")    as Talretec.Controls.Widgets.Button;
            if (formatCharButton != null)
            {
                formatCharButton.Commanding += new System.EventHandler(FormatChar_Commanding);
            }
            formatParagraphButton       = this.Find("IDC_Button_FormatPara") as Talretec.Controls.Widgets.Button;
            if (formatParagraphButton != null)
            {
                formatParagraphButton.Commanding += new System.EventHandler(FormatParagraph_Commanding);
            }

            // Released before DrawPreview, which fetches its own subsets.
            setParaProperties.Dispose();
            setParaProperties = null;

            // The preview is drawn only if the layout contains the preview control.
            stylePreview = this.Find("IDC_Preview_Style") as StyleDlgPreview;
            if (stylePreview != null)
            {
                DrawPreview();
            }
        }

        /// <summary>
        /// Re-checks alignment and line buttons from setDlgStyleStatus and enables the paragraph
        /// controls only for paragraph and connect types.
        /// </summary>
        private void UpdateComponentParagraph()
        {
            TalretecParameterSet setParaProperties = setDlgStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);

            // All checks are cleared first, so a value outside the known ones leaves nothing
            // checked.
            foreach (Talretec.Controls.Widgets.Button button in alignButton)
            {
                if (button != null)
                {
                    button.IsChecked = false;
                }
            }            
            if (setParaProperties.ItemExist((int)HwordAppModuleType.SID_PI_PARAPROP_ALIGN))
            {
                switch (setParaProperties.GetInt((int)HwordAppModuleType.SID_PI_PARAPROP_ALIGN))
                {
                    case (int)Alignment.ALIGNMENTLEFT:
                        alignButton[0].IsChecked = true;
                        break;
                    case (int)Alignment.ALIGNMENTCENTER:
                        alignButton[1].IsChecked = true;
                        break;
                    case (int)Alignment.ALIGNMENTRIGHT:
                        alignButton[2].IsChecked = true;
                        break;
                }
            }
            foreach (Talretec.Controls.Widgets.Button button in lineButton)
            {
                button.IsChecked = false;
            }
            float curSpacing = 0;
            if (setParaProperties.ItemExist((int)HwordAppModuleType.SID_PI_PARAPROP_LINESPACING_O))
            {
                curSpacing = setParaProperties.GetInt((int)HwordAppModuleType.SID_PI_PARAPROP_LINESPACING_O);
            }
            
            // Set Spacing, Lspc is 12 * 20 * real Spacing.
            if (curSpacing > 0)
            {
                curSpacing = (curSpacing / 12) / twipsPerPoint;
            }
            for (int lineCount = 0; lineCount <= 2; lineCount++)
            {
                if (curSpacing == lineSpacing[lineCount])
                {
                    lineButton[lineCount].IsChecked = true;
                }
            }

            // Character styles lose their paragraph subset in StyleTypeCombo_Commanding, so these
            // buttons are disabled for them.
            bool isEnableImgButton = styleTypeCombo.SelectedIndex == (int)StyleType.FORMAT_PARA || styleTypeCombo.SelectedIndex == (int)StyleType.FORMAT_CONNECT;

            foreach (Talretec.Controls.Widgets.Button button in alignButton)
            {
                if (button != null)
                {
                    button.IsEnabled = isEnableImgButton;
                }
            }

            foreach (Talretec.Controls.Widgets.Button button in lineButton)
            {
                button.IsEnabled = isEnableImgButton;
            }

            // These five buttons are used without a check, so they must have been found in
            // InitComponentParagraph.
            increaseSpacingButton.IsEnabled  = isEnableImgButton;
            decreaseSpacingButton.IsEnabled  = isEnableImgButton;
            indentButton.IsEnabled           = isEnableImgButton;
            outdentButton.IsEnabled          = isEnableImgButton;
            formatParagraphButton.IsEnabled  = isEnableImgButton;
        
            setParaProperties.Dispose();
            setParaProperties = null;
        }

        /// <summary>
        /// Fills set with the default status of styleIndex: the index and a modified flag of 0 or 1
        /// are written first, then an action created on the active frame fills the rest through
        /// GetDefault. If the action cannot be created the set keeps only those two items.
        /// </summary>
        private void GetStyleStatus(int styleIndex, ref TalretecParameterSet set, bool isModified = false)
        {
            set.SetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX, (int)TalretecParameterItemType.HPIT_UINT, styleIndex);

            // DrawPreview passes true after copying the pending edits into the set; OnInitDialog
            // uses false on a set that holds nothing else.
            if(isModified == true)
            { 
                set.SetInt((int)HwordAppModuleType.SID_PI_STYLE_MODIFIED, (int)TalretecParameterItemType.HPIT_UINT, 1);
            }
            else
            {
                set.SetInt((int)HwordAppModuleType.SID_PI_STYLE_MODIFIED, (int)TalretecParameterItemType.HPIT_UINT, 0);
            }

            HwordCommand cmd = (HwordCommand)HwordApp.CommandManager.GetCommand("StyleStatus");

            int docId = (int)HwordAppModuleType.HCI_040_201;
            TalretecAction action = HwordFrameManager.Instance.ActiveFrame.CreateAction(docId);
            if (action == null)
                return ;

            // GetDefault fills set in place; the action is released right after.
            action.GetDefault(set);
            action.Dispose();
        }

        /// <summary>
        /// Turns a colour set into a ColorInfo and, when that works, attaches the theme colour
        /// scheme from the UI helper. Returns null when the conversion fails or no helper exists;
        /// callers treat null as automatic colour.
        /// </summary>
        private ColorInfo GetColorInfo(TalretecParameterSet colorSet)
        {
            ColorInfo curInfo = Util.HwordParameterSetUtil.ToColorInfo(colorSet);
            if (curInfo != null)
            {
                HwordUIHelper helper = HwordFrame.GetUIHelper();
                if (helper == null)
                    return null;

                if (helper != null)
                {
                    // The theme scheme is attached only when the helper returns a theme set.
                    TalretecParameterSet themeColorSet = helper.GetParameterSet((int)ParameterType.PT_THEME_COLOR, -1, -1);
                    if (themeColorSet != null)
                    {
                        ColorScheme curColor = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(themeColorSet);
                        curInfo.ColorSchemeRef = curColor;
                    }
                }
            }
            return curInfo;
        }

        /// <summary>
        /// Merges pending edits into a full status, shows it in the preview and copies it into
        /// setDlgStyleStatus. Most handlers call this after changing the change set, and the ones
        /// that rebuild controls call it before the Update methods because those read
        /// setDlgStyleStatus.
        /// </summary>
        private void DrawPreview()
        {
            if (stylePreview == null)
                return;

            // The font and paragraph subsets of the change set are replaced by their GetDifference
            // result against the baseline, so setChangeStyleStatus holds that result rather than
            // the subsets as written by the handlers.
            if (setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_FONTPROPERTIES))
            {
                TalretecParameterSet setDifference = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
                TalretecParameterSet setOriginal = setOriginalStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
                setDifference.GetDifference(setOriginal);
                setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES, setDifference);
                setOriginal.Dispose();
                setOriginal = null;
                setDifference.Dispose();
                setDifference = null;
            }
            if (setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_PARAPROPERTIES))
            {
                TalretecParameterSet setDifference   = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
                TalretecParameterSet setOriginal     = setOriginalStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
                setDifference.GetDifference(setOriginal);
                setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES, setDifference);
                setOriginal.Dispose();
                setOriginal = null;
                setDifference.Dispose();
                setDifference = null;
            }

            // Works on a copy so the change set itself does not receive the fetched defaults.
            TalretecParameterSet setTemp     = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_STYLE);
            setChangeStyleStatus.Clone(setTemp);
            // Editing fetches status for the style's own index, adding for its base style; both
            // are read from setDlgStyleStatus, which holds the values stored by the previous call.
            if (this.editMode)
            { 
                GetStyleStatus(setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX), ref setTemp, true);
            }
            else
            {
                GetStyleStatus(setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD), ref setTemp, true);
            }

            // The preview keeps its own style-manager set; a new one is made when it has none.
            TalretecParameterSet setOfPreview    = stylePreview.Set;
            if (setOfPreview == null)
            {
                setOfPreview = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_STYLEMANAGER);
            }

            TalretecParameterSet setOfTemp;
            if (setOfPreview.ItemExist(styleManagerStyleItem))
            {
                setOfTemp = setOfPreview.GetItemSet(styleManagerStyleItem);
            }
            else
            {
                setOfTemp = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_STYLE);
            }

            // Tells the preview whether it shows a new style (1) or an existing one (0); the base
            // index is the working status's style index.
            if (this.editMode)
            {
                setOfPreview.SetInt((int)HwordAppModuleType.SID_PI_STYLEMANAGER_NEW, (int)TalretecParameterItemType.HPIT_BOOL, 0);            
            }
            else
            {
                setOfPreview.SetInt((int)HwordAppModuleType.SID_PI_STYLEMANAGER_NEW, (int)TalretecParameterItemType.HPIT_BOOL, 1);                        
            }
            setOfPreview.SetInt((int)HwordAppModuleType.SID_PI_STYLEMANAGER_BASE_INDEX, (int)TalretecParameterItemType.HPIT_UINT, setDlgStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX));            
            // Only items present in the computed status are copied into the preview's style
            // subset; absent ones keep their earlier values.
            if (setTemp.ItemExist((int)HwordAppModuleType.SID_PI_STYLE_INDEX))
            {
                setOfTemp.SetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX));
            }
            if (setTemp.ItemExist((int)HwordAppModuleType.SID_PI_STYLE_TYPE))
            {
                setOfTemp.SetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE, (int)TalretecParameterItemType.HPIT_BOOL, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE));
            }
            if (setTemp.ItemExist((int)HwordAppModuleType.SID_PI_STYLE_STANDARD))
            {
                setOfTemp.SetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD));
            }
            if (setTemp.ItemExist((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX))
            {
                setOfTemp.SetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX));
            }
            if (setTemp.ItemExist((int)HwordAppModuleType.SID_PS_FONTPROPERTIES))
            {
                TalretecParameterSet setFontProperties = setTemp.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
                // Whole subsets are copied, replacing the preview's previous font and paragraph
                // settings.
                setOfTemp.SetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES, setFontProperties);
                setFontProperties.Dispose();
                setFontProperties = null;
            }
            if (setTemp.ItemExist((int)HwordAppModuleType.SID_PS_PARAPROPERTIES))
            {
                TalretecParameterSet setParaProperties = setTemp.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
                setOfTemp.SetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES, setParaProperties);
                setParaProperties.Dispose();
                setParaProperties = null;
            }
            if (setTemp.ItemExist((int)HwordAppModuleType.SID_PI_STYLE_PROTECT))
            {
                setOfTemp.SetInt((int)HwordAppModuleType.SID_PI_STYLE_PROTECT, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_PROTECT));
            }
            if (setTemp.ItemExist((int)HwordAppModuleType.SID_PI_STYLE_HIDDEN))
            {
                setOfTemp.SetInt((int)HwordAppModuleType.SID_PI_STYLE_HIDDEN, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_HIDDEN));
            }
            if (setTemp.ItemExist((int)HwordAppModuleType.SID_PI_STYLE_LOCKED))
            {
                setOfTemp.SetInt((int)HwordAppModuleType.SID_PI_STYLE_LOCKED, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_LOCKED));
            }
            if (setTemp.ItemExist((int)HwordAppModuleType.SID_PI_STYLE_SEMIHIDDEN))
            {
                setOfTemp.SetInt((int)HwordAppModuleType.SID_PI_STYLE_SEMIHIDDEN, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_SEMIHIDDEN));
            }
            // The style subset is stored back and the set reassigned to the control, then
            // InvalidateVisual makes it repaint.
            setOfPreview.SetItemSet(styleManagerStyleItem, setOfTemp);
            setOfTemp.Dispose();
            setOfTemp = null;
            stylePreview.Set = setOfPreview;
            stylePreview.InvalidateVisual();
        
            // Copies the computed status into setDlgStyleStatus so the Update methods, the format
            // dialogs and the next DrawPreview see it.
            setDlgStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX));
            setDlgStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE, (int)TalretecParameterItemType.HPIT_BOOL, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE));
            setDlgStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD));
            int getInt = setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX);
            // A next index of -1 becomes the style's own index for paragraph and connect types;
            // for example index 7 with next -1 stores 7. Other types keep -1.
            if( getInt == -1 )
            {
                int type = setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE);
                if(type == (int)StyleType.FORMAT_PARA || type == (int)StyleType.FORMAT_CONNECT)
                {
                    setDlgStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX));
                }
                else
                {
                    setDlgStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX));
                }
            }
            else
            {
                setDlgStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX));
            }
            // Font and paragraph subsets are copied whole, then the local copies and setTemp are
            // released.
            TalretecParameterSet setFontPropertiesCopy = setTemp.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
            TalretecParameterSet setParaPropertiesCopy = setTemp.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
            setDlgStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES, setFontPropertiesCopy);
            setDlgStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES, setParaPropertiesCopy);
            setDlgStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_PROTECT, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_PROTECT));
            setDlgStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_HIDDEN, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_HIDDEN));
            setDlgStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_LOCKED, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_LOCKED));
            setDlgStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_SEMIHIDDEN, (int)TalretecParameterItemType.HPIT_UINT, setTemp.GetInt((int)HwordAppModuleType.SID_PI_STYLE_SEMIHIDDEN));
            setParaPropertiesCopy.Dispose();
            setParaPropertiesCopy = null;
            setFontPropertiesCopy.Dispose();
            setFontPropertiesCopy = null;
            setTemp.Dispose();
            setTemp = null;
        }

        /// <summary>
        /// Records the chosen type in the change set and adjusts the items that depend on it. With
        /// two entries shown, which happens when a paragraph style is edited, index 1 means
        /// connect.
        /// </summary>
        private void StyleTypeCombo_Commanding(object sender, System.EventArgs e)
        {
            // In add mode, switching to character clears and disables the next-style combo at
            // once; UpdateComponent does the same later from the stored type.
            if (!editMode && styleTypeCombo.SelectedIndex == (int)StyleType.FORMAT_CHAR)
            {
                nextStyleCombo.SelectedIndex = -1;
                nextStyleCombo.IsEnabled = false;
            }
            
            int styleType = styleTypeCombo.SelectedIndex;
            if (isStyleTypeTwoMenu == true && styleType == (int)StyleType.FORMAT_CHAR)
            {
                styleType = (int)StyleType.FORMAT_CONNECT;
            }
            setChangeStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE, (int)TalretecParameterItemType.HPIT_BOOL, styleType);
            // A character style keeps its base only if that base is a character style too;
            // otherwise the marker's default run style becomes the base. The next style and the
            // paragraph, table and bullet subsets are removed from the pending edits.
            if (styleType == (int)StyleType.FORMAT_CHAR)
            {
                int prevStyleIndex = setChangeStyleStatus.GetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD);
                int prevStyleType = HwordApp.Marker.GetStyleType(prevStyleIndex);
                if( styleType != prevStyleType )
                    setChangeStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD, (int)TalretecParameterItemType.HPIT_UINT, HwordApp.Marker.GetDefaultRunStyleIndex());
                setChangeStyleStatus.RemoveItem((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX);
                setChangeStyleStatus.RemoveItem((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
                setChangeStyleStatus.RemoveItem((int)HwordAppModuleType.SID_PS_TABLEPROPERTIES);
                setChangeStyleStatus.RemoveItem((int)HwordAppModuleType.SID_PS_BULLET);
            }
            else
            {
                // For other types the base and next indices from opening are put back, undoing a
                // character-type replacement; -1 means none was recorded.
                if (initStandardStyleIndex > -1)
                {
                    setChangeStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD, (int)TalretecParameterItemType.HPIT_UINT, initStandardStyleIndex);
                }
                if (initNextStyleIndex > -1)
                {
                    setChangeStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX, (int)TalretecParameterItemType.HPIT_UINT, initNextStyleIndex);
                }
            }
            // With two entries the preview and controls are not refreshed here.
            if (!isStyleTypeTwoMenu)
            {
                DrawPreview();
                UpdateComponent();
            }
        }

        /// <summary>
        /// Entry 0, the no-base item, stores -1; any other entry stores its Tag. Example: choosing
        /// an entry tagged 12 stores 12. DrawPreview runs before UpdateComponent so the rebuilt
        /// lists see the new base.
        /// </summary>
        private void StyleStandardCombo_Commanding(object sender, System.EventArgs e)
        {
            int standardStyleIndex = 0;
            if (styleStandardCombo.SelectedIndex != 0)
            {
                standardStyleIndex = (int)styleStandardCombo.GetItemAt(styleStandardCombo.SelectedIndex).Tag;
            }
            else
            {
                standardStyleIndex = -1;
            }
            setChangeStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD, (int)TalretecParameterItemType.HPIT_UINT, standardStyleIndex);
            DrawPreview();
            UpdateComponent();
        }

        private void NextStyleCombo_Commanding(object sender, System.EventArgs e)
        {
            // The Tag is a style index, or -1 for the new style's own entry; DrawPreview resolves
            // a -1 as described there. No preview redraw follows this change.
            int nextStyleIndex = (int)nextStyleCombo.GetItemAt(nextStyleCombo.SelectedIndex).Tag;
            setChangeStyleStatus.SetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX, (int)TalretecParameterItemType.HPIT_UINT, nextStyleIndex);
        }

        /// <summary>
        /// Points the font list at the working status's font for the chosen language. ALL selects
        /// the shared name only when all three names match; otherwise -1 leaves no font selected.
        /// </summary>
        private void FormatLanguageCombo_Commanding(object sender, System.EventArgs e)
        {
            TalretecParameterSet setFontCopy     = setDlgStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
            int fontIndex = -1;
            
            switch (fontLanguageCombo.SelectedIndex)
            {
                case (int)LanguageType.STYLE_LANG_ALL:
                    String sName = setFontCopy.GetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_V);
                    String eName = setFontCopy.GetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_EASTASIA);
                    String wName = setFontCopy.GetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_WESTERN);
                    if (sName.Equals(eName) && eName.Equals(wName))
                    {
                        fontIndex = fontListCombo.GetItemIndex(sName);
                    }
                    else
                    {
                        fontIndex = -1;
                    }
                    break;
                case (int)LanguageType.STYLE_LANG_KOR:
                    String kName = setFontCopy.GetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_V);
                    fontIndex = fontListCombo.GetItemIndex(kName);
                    break;
                case (int)LanguageType.STYLE_LANG_ENG:
                    String eName2 = setFontCopy.GetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_EASTASIA);
                    fontIndex = fontListCombo.GetItemIndex(eName2);
                    break;
                case (int)LanguageType.STYLE_LANG_DUAL:
                    String wName2 = setFontCopy.GetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_WESTERN);
                    fontIndex = fontListCombo.GetItemIndex(wName2);
                    break;
                default:
                    break;
            }
            fontListCombo.SelectedIndex = fontIndex;

            setFontCopy.Dispose();
            setFontCopy = null;
        }

        /// <summary>
        /// Writes the chosen font name into the change set for the selected language; ALL writes
        /// all three name items. The font subset is created if absent, edited, stored back with
        /// SetItemSet and the local set released; the other font and paragraph handlers follow the
        /// same pattern.
        /// </summary>
        private void FontListCombo_Commanding(object sender, System.EventArgs e)
        {
            // The caption of the selected entry is the font name.
            string fontName = fontListCombo.GetItemAt(fontListCombo.SelectedIndex).Caption;
            TalretecParameterSet set;
            if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_FONTPROPERTIES))
            {
                set = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_FONT);
            }
            else
            {
                set = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
            }
            switch (fontLanguageCombo.SelectedIndex)
            {
                case (int)LanguageType.STYLE_LANG_ALL:
                    set.SetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_V, fontName);
                    set.SetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_EASTASIA, fontName);
                    set.SetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_WESTERN, fontName);
                    break;
                case (int)LanguageType.STYLE_LANG_KOR:
                    set.SetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_V, fontName);
                    break;
                case (int)LanguageType.STYLE_LANG_ENG:
                    set.SetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_EASTASIA, fontName);
                    break;
                case (int)LanguageType.STYLE_LANG_DUAL:
                    set.SetString((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_NAME_WESTERN, fontName);
                    break;
                default:
                    break;
            }
            setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES, set);
            set.Dispose();
            set = null;
            DrawPreview();
        }

        /// <summary>
        /// Skips a don't-care value; otherwise stores the spin value as the font height.
        /// </summary>
        private void FontSizeSpinCombo_Commanding(object sender, System.EventArgs e)
        {
            Talretec.Controls.Widgets.SpinCombo curSpinCombo = sender as Talretec.Controls.Widgets.SpinCombo;
            if (!curSpinCombo.IsDontCare)
            {
                TalretecParameterSet set;
                if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_FONTPROPERTIES))
                {
                    set = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_FONT);
                }
                else
                {
                    set = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
                }
                // The height is stored as a float and shows up in the spin combo again after the
                // next refresh from setDlgStyleStatus.
                set.SetFloat((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_HEIGHT, (int)TalretecParameterItemType.HPIT_FLOAT, (float)curSpinCombo.Cur);
                setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES, set);
                set.Dispose();
                set = null;
                DrawPreview();
            }
        }

        /// <summary>
        /// Stores a colour in the change set's font subset; null stands for automatic colour and is
        /// stored as the automatic colour set.
        /// </summary>
        private void FontColorChanged(ColorInfo colorInfo)
        {
            TalretecParameterSet set;
            if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_FONTPROPERTIES))
            {
                set = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_FONT);
            }
            else
            {
                set = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
            }
            TalretecParameterSet curInfo;
            if (colorInfo == null)
            {
                curInfo = Util.HwordParameterSetUtil.ToAutoColorParameterSet();
            }
            else
            {
                curInfo = Util.HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            }
            // The converted colour set is released after it has been stored.
            set.SetItemSet((int)HwordAppModuleType.SID_PS_FONTCOLOURPROP, curInfo);

            setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES, set);
            curInfo.Dispose();
            curInfo = null;
            set.Dispose();
            set = null;
            DrawPreview();
        }

        /// <summary>
        /// Resets the picker, checks this button, shows the automatic caption on the colour button,
        /// then records automatic colour.
        /// </summary>
        private void AutoColor_Commanding(object sender, System.EventArgs e)
        {
            ColorPicker curPicker = this.Find("IDC_ColorPicker_FontColor") as ColorPicker;
            if (curPicker != null)
            {
                curPicker.CurrentColor = null;
            }

            Talretec.Controls.Widgets.Button curButton = sender as Talretec.Controls.Widgets.Button;
            if (curButton != null)
            {
                curButton.IsChecked = true;
            }

            ColorButton colorButton = this.Find("IDC_ColorButton_FontColor") as ColorButton;
            if (colorButton != null)
            {
                // A null ColorInfo is the same state UpdateComponentFormat shows as automatic.
                colorButton.ColorInfo = null;
                colorButton.Caption = base.Engine.StringManager.GetString("IDS_Auto");
            }
            FontColorChanged(null);
        }

        /// <summary>
        /// A picked colour unchecks the automatic button and is recorded; a null CurrentColor is
        /// recorded as automatic.
        /// </summary>
        private void ColorPicker_CurrentColorChanged(object sender, System.EventArgs e)
        {
            ColorPicker curPicker = sender as ColorPicker;
            if (curPicker == null)
                return;

            Talretec.Controls.Widgets.Button autoBtn = this.Find("IDC_BUTTON_FontColorAuto") as Talretec.Controls.Widgets.Button;
            if (autoBtn != null)
            {
                autoBtn.IsChecked = false;
            }

            FontColorChanged(curPicker.CurrentColor);
        }

        /// <summary>
        /// The handler flips the check state itself, then stores weight 1 or 0 from it.
        /// </summary>
        private void BoldButton_Commanding(object sender, System.EventArgs e)
        {
            boldButton.IsChecked = !boldButton.IsChecked;
            bool boldInfo = (boldButton.IsChecked == true);
            
            TalretecParameterSet set;
            if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_FONTPROPERTIES))
            {
                set = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_FONT);
            }
            else
            {
                set = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
            }
            if (boldInfo)
            {
                set.SetInt((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_WEIGHT, (int)TalretecParameterItemType.HPIT_UINT, 1);
            }
            else
            {
                set.SetInt((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_WEIGHT, (int)TalretecParameterItemType.HPIT_UINT, 0);
            }
            setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES, set);
            set.Dispose();
            set = null;
            DrawPreview();
        }

        /// <summary>
        /// Same flow as the bold handler, for the italic item.
        /// </summary>
        private void ItalicButton_Commanding(object sender, System.EventArgs e)
        {
            italicButton.IsChecked = !italicButton.IsChecked;
            bool italicInfo = (italicButton.IsChecked == true);

            TalretecParameterSet set;
            if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_FONTPROPERTIES))
            {
                set = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_FONT);
            }
            else
            {
                set = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
            }
            if (italicInfo)
            {
                set.SetInt((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_ITALIC, (int)TalretecParameterItemType.HPIT_UINT, 1);
            }
            else
            {
                set.SetInt((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_ITALIC, (int)TalretecParameterItemType.HPIT_UINT, 0);
            }
            setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES, set);
            set.Dispose();
            set = null;
            DrawPreview();
        }

        /// <summary>
        /// Turning underline on stores underlineType, so a kind chosen earlier in the font dialog
        /// is reused; turning it off stores 0.
        /// </summary>
        private void UnderlineButton_Commanding(object sender, System.EventArgs e)
        {
            underlineButton.IsChecked = !underlineButton.IsChecked;
            bool underlineInfo = (underlineButton.IsChecked == true);

            TalretecParameterSet set;
            if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_FONTPROPERTIES))
            {
                set = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_FONT);
            }
            else
            {
                set = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
            }
            if (underlineInfo)
            {
                set.SetInt((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_UNDERLINE, (int)TalretecParameterItemType.HPIT_UINT, underlineType);
            }
            else
            {
                set.SetInt((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_UNDERLINE, (int)TalretecParameterItemType.HPIT_UINT, 0);
            }
            setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES, set);
            set.Dispose();
            set = null;
            DrawPreview();
        }

        /// <summary>
        /// Checks only the pressed button and stores its position as the alignment: 0 left, 1
        /// centre, 2 right. A sender not in the array leaves all unchecked and stores 0.
        /// </summary>
        private void AlignButton_Commanding(object sender, System.EventArgs e)
        {
            TalretecParameterSet set;
            int align = 0;
            for (int lineCount = 0; lineCount < alignButton.Length; lineCount++)
            {
                // Every button is unchecked, then only the sender is rechecked.
                alignButton[lineCount].IsChecked  = false;
                if (alignButton[lineCount] == sender as Talretec.Controls.Widgets.Button)
                {
                    align = lineCount;
                    alignButton[lineCount].IsChecked = true;
                }
            }

            if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_PARAPROPERTIES))
            {
                set = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_PARA);
            }
            else
            {
                set = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
            }

            set.SetInt((int)HwordAppModuleType.SID_PI_PARAPROP_ALIGN, (int)TalretecParameterItemType.HPIT_UINT, align);
            setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES, set);
            set.Dispose();
            set = null;
            DrawPreview();
        }

        /// <summary>
        /// Checks only the pressed line button and stores its multiple in the form
        /// InitComponentParagraph reads back: points to twips, then times 12. Example: 1.5 becomes
        /// 30 twips, stored as 360, and 360 / 12 / 20 reads back as 1.5.
        /// </summary>
        private void LineButton_Commanding(object sender, System.EventArgs e)
        {
            float selectedLine = 0;
            // Set Lspc
            for (int lineCount3 = 0; lineCount3 <= 2; lineCount3++)
            {
                lineButton[lineCount3].IsChecked = false;
                if (lineButton[lineCount3] == sender as Talretec.Controls.Widgets.Button)
                {
                    // selectedLine stays 0 when the sender is not one of the three buttons, and 0
                    // is then stored.
                    selectedLine = lineSpacing[lineCount3];
                    lineButton[lineCount3].IsChecked = true;
                }
            }
            // PToT
            selectedLine = HwordUnitConverter.ConvertPointToTwip(selectedLine);
            // Example for the largest multiple: 2 is 40 twips, stored as 480.
            selectedLine = selectedLine * 12;
            TalretecParameterSet set;
            if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_PARAPROPERTIES))
            {
                set = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_PARA);
            }
            else
            {
                set = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
            }
            // Set LspcSt
            set.SetInt((int)HwordAppModuleType.SID_PI_PARAPROP_LINESPACING_T, (int)TalretecParameterItemType.HPIT_UINT, 0);
            set.SetInt((int)HwordAppModuleType.SID_PI_PARAPROP_LINESPACING_O, (int)TalretecParameterItemType.HPIT_UINT, (int)selectedLine);
            setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES, set);
            set.Dispose();
            set = null;
            DrawPreview();
        }

        /// <summary>
        /// Widens or narrows both side margins by 6 points, starting from the working status.
        /// Example: 200 twips is 10 points; increase gives 16 points, 320 twips. The result goes
        /// into the change set.
        /// </summary>
        private void SpacingButton_Commanding(object sender, System.EventArgs e)
        {
            bool isSelectedIncrease = increaseSpacingButton == sender as Talretec.Controls.Widgets.Button;

            float leftSpacingPoint = 0, rightSpacingPoint = 0;
            float leftSpacingMargin, rightSpacingMargin;
            const int weight = 6;

            // Because DrawPreview copies each result back into setDlgStyleStatus, repeated clicks
            // build on the last computed margins.
            TalretecParameterSet set = setDlgStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
            leftSpacingMargin = set.GetInt((int)HwordAppModuleType.SID_PI_PARAPROP_MARGINLEFT);
            rightSpacingMargin = set.GetInt((int)HwordAppModuleType.SID_PI_PARAPROP_MARGINRIGHT);
            set.Dispose();
            set = null;
            //TToP
            leftSpacingPoint = HwordUnitConverter.ConvertTwipToPoint(leftSpacingMargin);
            rightSpacingPoint = HwordUnitConverter.ConvertTwipToPoint(rightSpacingMargin);
            //Increase : Decrease Spacing
            if (isSelectedIncrease)
            {
                leftSpacingPoint = leftSpacingPoint + weight;
                rightSpacingPoint = rightSpacingPoint + weight;
            }
            else
            {
                // Decrease clamps each side at 0 separately; from 4 points it gives 0 rather than
                // -2.
                leftSpacingPoint = ((leftSpacingPoint - weight) < 0) ? 0 : (leftSpacingPoint - weight);
                rightSpacingPoint = ((rightSpacingPoint - weight) < 0) ? 0 : (rightSpacingPoint - weight);
            }
            //PToT
            leftSpacingMargin = Util.HwordUnitConverter.ConvertPointToTwip(leftSpacingPoint);
            rightSpacingMargin = Util.HwordUnitConverter.ConvertPointToTwip(rightSpacingPoint);
            TalretecParameterSet setChangeStyle;
            if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_PARAPROPERTIES))
            {
                setChangeStyle = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_PARA);
            }
            else
            {
                setChangeStyle = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
            }
            setChangeStyle.SetInt((int)HwordAppModuleType.SID_PI_PARAPROP_MARGINLEFT, (int)TalretecParameterItemType.HPIT_UINT, (int)leftSpacingMargin);
            setChangeStyle.SetInt((int)HwordAppModuleType.SID_PI_PARAPROP_MARGINRIGHT, (int)TalretecParameterItemType.HPIT_UINT, (int)rightSpacingMargin);
            setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES, setChangeStyle);
            setChangeStyle.Dispose();
            setChangeStyle = null;
            DrawPreview();
        }

        /// <summary>
        /// Changes the indent held in the low 16 bits of the indentation item by 100 either way,
        /// not going below 0, and stores it with 1 in the upper half.
        /// </summary>
        private void IndentOutdentButton_Commanding(object sender, System.EventArgs e)
        {
            bool isSelectedIndent = indentButton == sender as Talretec.Controls.Widgets.Button;

            TalretecParameterSet setOriginal = setDlgStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
            TalretecParameterSet setChangeStyle;
            int originalIndent = setOriginal.GetInt((int)HwordAppModuleType.SID_PI_PARAPROP_INDENTATION);
            
            setOriginal.Dispose();
            setOriginal = null;
            // The low 16 bits are read as a signed short. Example: 0x0001012C gives 300; indent
            // gives 400, stored as 0x00010190.
            int indentSize = (short)(ushort)(originalIndent & 0xFFFF);
            if (isSelectedIndent)
            {
                indentSize = indentSize + 0x00000064;
            }
            else
            {
                // Outdent stops at 0; an indent of 50, or a negative one, also ends at 0.
                indentSize = ((indentSize - 0x00000064) > 0) ? (indentSize - 0x00000064) : 0;
            }
            
            if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_PARAPROPERTIES))
            {
                setChangeStyle = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_PARA);
            }
            else
            {
                setChangeStyle = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
            }
            // The casts keep only the low 16 bits of the new indent before the upper half is set.
            int ptot = (((int)0x00010000) | ((ushort)(short)indentSize));
            setChangeStyle.SetInt((int)HwordAppModuleType.SID_PI_PARAPROP_INDENTATION, (int)TalretecParameterItemType.HPIT_INT, ptot);
            setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES, setChangeStyle);
            setChangeStyle.Dispose();
            setChangeStyle = null;
            DrawPreview();
        }

        /// <summary>
        /// Opens the font dialog on a copy of the working font subset. A null result releases the
        /// copies and returns; otherwise the result is reduced with GetDifference against the
        /// working subset and merged into the change set.
        /// </summary>
        private void FormatChar_Commanding(object sender, System.EventArgs e)
        {
            HwordCommand cmd = (HwordCommand)HwordApp.CommandManager.GetCommand("FontDlg");

            TalretecParameterSet original = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_FONT);
            TalretecParameterSet setOriginal = setDlgStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
            setOriginal.Clone(original);

            // A null result ends the handler with no change to the edits.
            TalretecParameterSet set = HwordParameterSetUtil.ShowDialog(cmd, original);
            if (set == null)
            {
                original.Dispose();
                original = null;
                setOriginal.Dispose();
                setOriginal = null;
                return;
            }

            set.GetDifference(setOriginal);

            TalretecParameterSet setChangeStyle;
            if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_FONTPROPERTIES))
            {
                setChangeStyle = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_FONT);
            }
            else
            {
                setChangeStyle = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES);
            }
            setChangeStyle.Merge(set);
            setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES, setChangeStyle);
            // A positive underline value from the dialog becomes the kind the underline button
            // applies later.
            if (setChangeStyle.ItemExist((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_UNDERLINE)
                && setChangeStyle.GetInt((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_UNDERLINE) > 0)
            {
                underlineType = setChangeStyle.GetInt((int)HwordAppModuleType.SID_PI_FONTPROP_FONT_UNDERLINE);
            }

            set.Dispose();
            set = null;
            setChangeStyle.Dispose();
            setChangeStyle = null;

            original.Dispose();
            original = null;
            setOriginal.Dispose();
            setOriginal = null;

            // Preview first, so setDlgStyleStatus holds the merged font before the format widgets
            // are refreshed from it.
            DrawPreview();
            UpdateComponentFormat();
        }

        /// <summary>
        /// Same flow as FormatChar_Commanding for the paragraph dialog, ending with a refresh of
        /// the paragraph controls.
        /// </summary>
        private void FormatParagraph_Commanding(object sender, System.EventArgs e)
        {
            HwordCommand cmd = (HwordCommand)HwordApp.CommandManager.GetCommand("ParaDlg");

            TalretecParameterSet original = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_PARA);
            TalretecParameterSet setOriginal = setDlgStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
            setOriginal.Clone(original);

            TalretecParameterSet set = HwordParameterSetUtil.ShowDialog(cmd, original);
            if (set == null)
            {
                original.Dispose();
                original = null;
                setOriginal.Dispose();
                setOriginal = null;
                return;
            }

            set.GetDifference(setOriginal);
            TalretecParameterSet setChangeStyle;
            if (!setChangeStyleStatus.ItemExist((int)HwordAppModuleType.SID_PS_PARAPROPERTIES))
            {
                setChangeStyle = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_PARA);
            }
            else
            {
                setChangeStyle = setChangeStyleStatus.GetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES);
            }
            setChangeStyle.Merge(set);
            setChangeStyleStatus.SetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES, setChangeStyle);

            set.Dispose();
            set = null;
            setChangeStyle.Dispose();
            setChangeStyle = null;

            original.Dispose();
            original = null;
            setOriginal.Dispose();
            setOriginal = null;

            DrawPreview();
            // UpdateComponentParagraph reads setDlgStyleStatus, which DrawPreview has just
            // refreshed.
            UpdateComponentParagraph();
        }
    }
}
