/*
 * Runs a three-tab header and footer settings dialog (slide, handout, note) over a parameter set
 * keyed by the ItemId enum. On init, every control is looked up by its id string, the check and
 * edit controls are bound to their items, each tab's controls are filled from the set, and only
 * then are the Commanding handlers attached. Handlers write changes back to the set and most of
 * them end in DrawPreview, which reads the flags for the active tab back from the set and pushes
 * them to that tab's preview widget; the widget then calls GetPageImage for a thumbnail. The date
 * format, language and calendar combos are filled through the DateTimeDlgUtilSite helper and
 * application properties, so that helper must be assigned before the dialog initializes. OnOK
 * blocks closing when the chosen language differs from the default locale, except between SPA and
 * ESP, while Apply All closes directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hsl.Dlg
{
    /// <summary>
    /// The dialog is also the preview callback: DrawPreviewHeaderFooter hands this instance to the
    /// preview widget, which asks it for page images through GetPageImage.
    /// </summary>
    internal sealed class HeaderFooterDlg
        : ParameterSetDlg, Hsl.Controls.Widget.IHslDrawPreviewHeaderFooter
    {
        #region Item and Set 
        /// <summary>
        /// Positions of the three pages in the IDC_SlideTab control; they are compared with the
        /// tab's SelectedIndex and with the stored IDC_SlideTab value, so the page order in the
        /// layout must follow these numbers.
        /// </summary>
        private enum TabIndex
        {
            Slide = 0,
            Handout,
            Note,
        }

        /// <summary>
        /// Id of the single parameter set this dialog works with.
        /// </summary>
        public enum SetId
        {
            Main   = 0,
        }
        /// <summary>
        /// Keys into Set. Each name is spelled exactly like the control id in the layout, which
        /// GetItemID and the ItemId.IDC_SlideTab.ToString() lookups rely on; None (-1) has the same
        /// value GetItemID returns for an id it does not know.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            /// <summary>
            /// Holds the selected tab index; OnInitDialog restores the tab from it and OnOK reads
            /// it to choose which language to check.
            /// </summary>
            IDC_SlideTab                     =  0,
            IDC_HeaderFooterSlide            =  1,
            IDC_DateTimeCalType              =  2,
            IDC_ShowFooter                   =  3,
            IDC_SlideDateTime                =  4,
            IDC_SlideAutoUpdate              =  5,
            IDC_SlideDisplayType             =  6,
            IDC_SlideLanguage                =  7,
            IDC_SlideCalendarType            =  8,
            IDC_SlideDirectInput             =  9,
            IDC_SlideDirectInputEdit         = 10,
            IDC_SlideNum                     = 11,
            IDC_SlideToggleBottomText        = 12,
            IDC_SlideToggleBottomTextEdit    = 13,
            IDC_DontDisplayTitleSlide        = 14,
            IDC_HandoutDateTime              = 15,
            IDC_HandoutAutoUpdate            = 16,
            IDC_HandoutDisplayType           = 17,
            IDC_HandoutLanguage              = 18,
            IDC_HandoutCalendarType          = 19,
            IDC_HandoutDirectInput           = 20,
            IDC_HandoutDirectInputEdit       = 21,
            IDC_HandoutToggleHeader          = 22,
            IDC_HandoutToggleHeaderEdit      = 23,
            IDC_HandoutTogglePageNum         = 24,
            IDC_HandoutToggleBottomText      = 25,
            IDC_HandoutToggleBottomTextEdit  = 26,
            IDC_NoteDateTime                 = 27,
            IDC_NoteAutoUpdate               = 28,
            IDC_NoteDisplayType              = 29,
            IDC_NoteLanguage                 = 30,
            IDC_NoteCalendarType             = 31,
            IDC_NoteDirectInput              = 32,
            IDC_NoteDirectInputEdit          = 33,
            IDC_NoteToggleHeader             = 34,
            IDC_NoteToggleHeaderEdit         = 35,
            IDC_NoteTogglePageNum            = 36,
            IDC_NoteToggleBottomText         = 37,
            IDC_NoteToggleBottomTextEdit     = 38,
            /// <summary>
            /// Written as 0 by OnOK and as 1 by applyAll_Commanding just before the dialog closes.
            /// </summary>
            IDC_ApplyAll                     = 39,
        }
        #endregion

        #region MemberVariables
        /// <summary>
        /// Makes Dispose run its body once; later calls return at once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Preview flags refilled from the set by SetHeaderFooterFlag for the active tab just
        /// before each DrawPreviewHeaderFooter call.
        /// </summary>
        bool m_IsShowDateTime { set; get; }
        bool m_IsShowHeader { set; get; }
        bool m_IsShowFooter { set; get; }
        bool m_IsShowSlideNum { set; get; }

        /// <summary>
        /// Supplies locales, date format strings, date types and calendar lists. When it is null,
        /// GetLocale and CalTypeCombo fall back to a fixed locale or stop, format combos are left
        /// empty, default lookups yield -1, and OnOK returns without closing.
        /// </summary>
        public IDateTimeDlgUtilSite DateTimeDlgUtilSite
        {
            get;
            set;
        }
        #endregion

        #region Create & Initialize & Dispose
        /// <summary>
        /// Only passes the layout resource to the base; the controls are reached later, in
        /// OnInitDialog, through Find.
        /// </summary>
        public HeaderFooterDlg(Engine engine)
            : base(engine, "hshow_header_footer_dlg.xml")
        {
        }

        /// <summary>
        /// Drops the helper reference only on explicit disposal, then lets the base release its
        /// resources and marks the instance as disposed so a second call does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                DateTimeDlgUtilSite = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Base initialization must come first because the controls looked up below come from it.
        /// Any control that cannot be found returns early, which leaves bindings, handlers and the
        /// first preview undone.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Tab tab = Find("IDC_SlideTab") as Tab; if (null == tab) { return; }

            // The stored tab is applied only if the item exists; otherwise the layout's own
            // default page stays selected.
            if (Set.ItemExist((int)ItemId.IDC_SlideTab))
            {
                tab.SelectedIndex = (int)Set.GetUInt((int)ItemId.IDC_SlideTab);
            }

            // The direct casts mean a control of another type throws here, while a control that is
            // not found gives null and ends initialization.
            Check cSlideDateTimeCheck = (Check)Find("IDC_SlideDateTime"); if (null == cSlideDateTimeCheck) { return; }
            Check cHandoutDateTimeCheck = (Check)Find("IDC_HandoutDateTime"); if (null == cHandoutDateTimeCheck) { return; }
            Check cNoteDateTimeCheck = (Check)Find("IDC_NoteDateTime"); if (null == cNoteDateTimeCheck) { return; }

            Radio cSlideAutoUpdateRadio = (Radio)Find("IDC_SlideAutoUpdate"); if (null == cSlideAutoUpdateRadio) { return; }
            Radio cHandoutAutoUpdateRadio = (Radio)Find("IDC_HandoutAutoUpdate"); if (null == cHandoutAutoUpdateRadio) { return; }
            Radio cNoteAutoUpdateRadio = (Radio)Find("IDC_NoteAutoUpdate"); if (null == cNoteAutoUpdateRadio) { return; }

            Combo cSlideComboFormat = (Combo)Find("IDC_SlideDisplayType"); if (null == cSlideComboFormat) { return; }
            Combo cHandoutComboFormat = (Combo)Find("IDC_HandoutDisplayType"); if (null == cHandoutComboFormat) { return; }
            Combo cNoteComboFormat = (Combo)Find("IDC_NoteDisplayType"); if (null == cNoteComboFormat) { return; }

            Combo cSlideComboCalType = (Combo)Find("IDC_SlideCalendarType"); if (null == cSlideComboCalType) { return; }
            Combo cHandoutComboCalType = (Combo)Find("IDC_HandoutCalendarType"); if (null == cHandoutComboCalType) { return; }
            Combo cNoteComboCalType = (Combo)Find("IDC_NoteCalendarType"); if (null == cNoteComboCalType) { return; }

            Radio cSlideRadioUser = (Radio)Find("IDC_SlideDirectInput"); if (null == cSlideRadioUser) { return; }
            Radio cHandoutRadioUser = (Radio)Find("IDC_HandoutDirectInput"); if (null == cHandoutRadioUser) { return; }
            Radio cNoteRadioUser = (Radio)Find("IDC_NoteDirectInput"); if (null == cNoteRadioUser) { return; }

            Edit cSlideUserEdit = (Edit)Find("IDC_SlideDirectInputEdit"); if (null == cSlideUserEdit) { return; }
            Edit cHandoutUserEdit = (Edit)Find("IDC_HandoutDirectInputEdit"); if (null == cHandoutUserEdit) { return; }
            Edit cNoteUserEdit = (Edit)Find("IDC_NoteDirectInputEdit"); if (null == cNoteUserEdit) { return; }

            Combo cSlideComboLanguage = (Combo)Find("IDC_SlideLanguage"); if (null == cSlideComboLanguage) { return; }
            Combo cHandoutComboLanguage = (Combo)Find("IDC_HandoutLanguage"); if (null == cHandoutComboLanguage) { return; }
            Combo cNoteComboLanguage = (Combo)Find("IDC_NoteLanguage"); if (null == cNoteComboLanguage) { return; }

            Check cSlideNonumCheck = (Check)Find("IDC_SlideNum"); if (null == cSlideNonumCheck) { return; }
            Check cHandoutCheckPageNumer = (Check)Find("IDC_HandoutTogglePageNum"); if (null == cHandoutCheckPageNumer) { return; }
            Check cNoteCheckPageNum = (Check)Find("IDC_NoteTogglePageNum"); if (null == cNoteCheckPageNum) { return; }

            Check cSlideNotitleCheck = (Check)Find("IDC_DontDisplayTitleSlide"); if (null == cSlideNotitleCheck) { return; }

            Check cHandoutHeaderCheck = (Check)Find("IDC_HandoutToggleHeader"); if (null == cHandoutHeaderCheck) { return; }
            Check cNoteHeaderCheck = (Check)Find("IDC_NoteToggleHeader"); if (null == cNoteHeaderCheck) { return; }

            Edit cHandoutHeaderEdit = (Edit)Find("IDC_HandoutToggleHeaderEdit"); if (null == cHandoutHeaderEdit) { return; }
            Edit cNoteHeaderEdit = (Edit)Find("IDC_NoteToggleHeaderEdit"); if (null == cNoteHeaderEdit) { return; }

            Check cSlideFooterCheck = (Check)Find("IDC_SlideToggleBottomText"); if (null == cSlideFooterCheck) { return; }
            Check cHandoutFooterCheck = (Check)Find("IDC_HandoutToggleBottomText"); if (null == cHandoutFooterCheck) { return; }
            Check cNoteFooterCheck = (Check)Find("IDC_NoteToggleBottomText"); if (null == cNoteFooterCheck) { return; }

            Edit cSlideFooterEdit = (Edit)Find("IDC_SlideToggleBottomTextEdit"); if (null == cSlideFooterEdit) { return; }
            Edit cHandoutFooterEdit = (Edit)Find("IDC_HandoutToggleBottomTextEdit"); if (null == cHandoutFooterEdit) { return; }
            Edit cNoteFooterEdit = (Edit)Find("IDC_NoteToggleBottomTextEdit"); if (null == cNoteFooterEdit) { return; }

            // Apply All is looked up as a Button but hooked through MenuItemBase further down.
            Button btnApplyAll = (Button)Find("IDC_ApplyAll"); if (null == btnApplyAll) { return; }

            //Bind
            Binder.BindCheck((ITalretecCheckable)Find("IDC_SlideDateTime"), Set, (int)ItemId.IDC_SlideDateTime, false);
            // The auto-update radio is bound with BindSelect and the extra argument 8, as on the
            // other two tabs; the direct-input radios and the language, calendar and format combos
            // are not bound, and their items are written by hand in the handlers below.
            Binder.BindSelect((ITalretecSelectEditable)Find("IDC_SlideAutoUpdate"), Set, (int)ItemId.IDC_SlideAutoUpdate, 8);
            Binder.BindEdit((ITalretecTextEditable)Find("IDC_SlideDirectInputEdit"), Set, (int)ItemId.IDC_SlideDirectInputEdit, false);
            Binder.BindCheck((ITalretecCheckable)Find("IDC_SlideNum"), Set, (int)ItemId.IDC_SlideNum, false);
            Binder.BindCheck((ITalretecCheckable)Find("IDC_SlideToggleBottomText"), Set, (int)ItemId.IDC_SlideToggleBottomText, false);
            Binder.BindEdit((ITalretecTextEditable)Find("IDC_SlideToggleBottomTextEdit"), Set, (int)ItemId.IDC_SlideToggleBottomTextEdit, false);
            Binder.BindCheck((ITalretecCheckable)Find("IDC_DontDisplayTitleSlide"), Set, (int)ItemId.IDC_DontDisplayTitleSlide, false);

            // Handout bindings follow the slide ones and add the header check and edit, which the
            // slide tab lacks; the handout has no title-slide option.
            Binder.BindCheck((ITalretecCheckable)Find("IDC_HandoutDateTime"), Set, (int)ItemId.IDC_HandoutDateTime, false);
            Binder.BindSelect((ITalretecSelectEditable)Find("IDC_HandoutAutoUpdate"), Set, (int)ItemId.IDC_HandoutAutoUpdate, 8);
            Binder.BindEdit((ITalretecTextEditable)Find("IDC_HandoutDirectInputEdit"), Set, (int)ItemId.IDC_HandoutDirectInputEdit, false);
            Binder.BindCheck((ITalretecCheckable)Find("IDC_HandoutToggleHeader"), Set, (int)ItemId.IDC_HandoutToggleHeader, false);
            Binder.BindEdit((ITalretecTextEditable)Find("IDC_HandoutToggleHeaderEdit"), Set, (int)ItemId.IDC_HandoutToggleHeaderEdit, false);
            Binder.BindCheck((ITalretecCheckable)Find("IDC_HandoutTogglePageNum"), Set, (int)ItemId.IDC_HandoutTogglePageNum, false);
            Binder.BindCheck((ITalretecCheckable)Find("IDC_HandoutToggleBottomText"), Set, (int)ItemId.IDC_HandoutToggleBottomText, false);
            Binder.BindEdit((ITalretecTextEditable)Find("IDC_HandoutToggleBottomTextEdit"), Set, (int)ItemId.IDC_HandoutToggleBottomTextEdit, false);

            // Note bindings are the same set of items as the handout ones, under the note ids.
            Binder.BindCheck((ITalretecCheckable)Find("IDC_NoteDateTime"), Set, (int)ItemId.IDC_NoteDateTime, false);
            Binder.BindSelect((ITalretecSelectEditable)Find("IDC_NoteAutoUpdate"), Set, (int)ItemId.IDC_NoteAutoUpdate, 8);
            Binder.BindEdit((ITalretecTextEditable)Find("IDC_NoteDirectInputEdit"), Set, (int)ItemId.IDC_NoteDirectInputEdit, false);
            Binder.BindCheck((ITalretecCheckable)Find("IDC_NoteToggleHeader"), Set, (int)ItemId.IDC_NoteToggleHeader, false);
            Binder.BindEdit((ITalretecTextEditable)Find("IDC_NoteToggleHeaderEdit"), Set, (int)ItemId.IDC_NoteToggleHeaderEdit, false);
            Binder.BindCheck((ITalretecCheckable)Find("IDC_NoteTogglePageNum"), Set, (int)ItemId.IDC_NoteTogglePageNum, false);
            Binder.BindCheck((ITalretecCheckable)Find("IDC_NoteToggleBottomText"), Set, (int)ItemId.IDC_NoteToggleBottomText, false);
            Binder.BindEdit((ITalretecTextEditable)Find("IDC_NoteToggleBottomTextEdit"), Set, (int)ItemId.IDC_NoteToggleBottomTextEdit, false);

            //Slide
            InitDateTimeCtrl(cSlideDateTimeCheck,
                            cSlideComboLanguage,
                            cSlideRadioUser,
                            cSlideUserEdit,
                            cSlideComboCalType,
                            cSlideAutoUpdateRadio,
                            cSlideComboFormat);
            // InitSlideNumCtrl ticks a check only when its item is exactly 1, and it works for any
            // id that GetItemID maps, so it also serves the title-slide and page-number checks.
            InitSlideNumCtrl(cSlideNonumCheck);
            // The footer edit is enabled and filled with its stored text only when the footer item
            // is 1.
            InitHeaderFooterCtrl(cSlideFooterCheck, cSlideFooterEdit);
            InitSlideNumCtrl(cSlideNotitleCheck);

            //handout
            InitDateTimeCtrl(cHandoutDateTimeCheck,
                            cHandoutComboLanguage,
                            cHandoutRadioUser,
                            cHandoutUserEdit,
                            cHandoutComboCalType,
                            cHandoutAutoUpdateRadio,
                            cHandoutComboFormat);
            // Handout header and footer use the same check and edit logic; each pair is keyed by
            // its own ids.
            InitHeaderFooterCtrl(cHandoutHeaderCheck, cHandoutHeaderEdit);
            InitSlideNumCtrl(cHandoutCheckPageNumer);
            InitHeaderFooterCtrl(cHandoutFooterCheck, cHandoutFooterEdit);

            //note
            InitDateTimeCtrl(cNoteDateTimeCheck,
                            cNoteComboLanguage,
                            cNoteRadioUser,
                            cNoteUserEdit,
                            cNoteComboCalType,
                            cNoteAutoUpdateRadio,
                            cNoteComboFormat);
            // The note tab fills its controls in a different order from the handout tab; each call
            // touches only its own pair, so the order makes no difference.
            InitHeaderFooterCtrl(cNoteFooterCheck, cNoteFooterEdit);
            InitSlideNumCtrl(cNoteCheckPageNum);
            InitHeaderFooterCtrl(cNoteHeaderCheck, cNoteHeaderEdit);
            
            // Handlers are attached only after every control has its initial state; a tab switch
            // redraws the preview and turns OK on or off.
            tab.Commanding += new EventHandler(tabChange_Commanding);

            //slide
            cSlideDateTimeCheck.Commanding += new EventHandler(slideDateTimeCheck_Commanding);
            // Both radios of the auto-update and direct-input pair share one handler, which looks
            // only at the auto-update radio to decide which side to enable.
            cSlideAutoUpdateRadio.Commanding += new EventHandler(slideAutoUpdateRadio_Commanding);
            cSlideRadioUser.Commanding += new EventHandler(slideAutoUpdateRadio_Commanding);
            // All three format combos share displayTypeCombo_Commanding, which takes the item key
            // from the sender's own id.
            cSlideComboFormat.Commanding += new EventHandler(displayTypeCombo_Commanding);
            cSlideComboLanguage.Commanding += new EventHandler(slideLanguageCombo_Commanding);
            cSlideComboCalType.Commanding += new EventHandler(slideCalTypeCombo_Commanding);
            // The slide-number check writes its item explicitly before redrawing, unlike the
            // page-number checks of the other tabs.
            cSlideNonumCheck.Commanding += new EventHandler(slideNumCheck_Commanding);
            cSlideFooterCheck.Commanding += new EventHandler(slideFooterCheck_Commanding);
            cSlideNotitleCheck.Commanding += new EventHandler(notitleCheck_Commanding);


            //handout
            cHandoutDateTimeCheck.Commanding += new EventHandler(handoutDateTimeCheck_Commanding);
            cHandoutAutoUpdateRadio.Commanding += new EventHandler(handoutAutoUpdateRadio_Commanding);
            cHandoutRadioUser.Commanding += new EventHandler(handoutAutoUpdateRadio_Commanding);
            cHandoutComboFormat.Commanding += new EventHandler(displayTypeCombo_Commanding);
            cHandoutComboLanguage.Commanding += new EventHandler(handoutLanguageCombo_Commanding);
            cHandoutComboCalType.Commanding += new EventHandler(handoutCalTypeCombo_Commanding);
            cHandoutHeaderCheck.Commanding += new EventHandler(handoutHeaderCheck_Commanding);
            // The handout page-number handler only redraws; the item value comes from the binding
            // made above.
            cHandoutCheckPageNumer.Commanding += new EventHandler(handoutSlideNumCheck_Commanding);
            cHandoutFooterCheck.Commanding += new EventHandler(handoutFooterCheck_Commanding);

            //note
            cNoteDateTimeCheck.Commanding += new EventHandler(noteDateTimeCheck_Commanding);
            cNoteAutoUpdateRadio.Commanding += new EventHandler(noteAutoUpdateRadio_Commanding);
            cNoteRadioUser.Commanding += new EventHandler(noteAutoUpdateRadio_Commanding);
            cNoteComboFormat.Commanding += new EventHandler(displayTypeCombo_Commanding);
            cNoteComboLanguage.Commanding += new EventHandler(noteLanguageCombo_Commanding);
            cNoteComboCalType.Commanding += new EventHandler(noteCalTypeCombo_Commanding);
            cNoteHeaderCheck.Commanding += new EventHandler(noteHeaderCheck_Commanding);
            // The note page-number check reuses the handout handler, which only redraws the active
            // tab and so does not depend on the tab it came from.
            cNoteCheckPageNum.Commanding += new EventHandler(handoutSlideNumCheck_Commanding);
            cNoteFooterCheck.Commanding += new EventHandler(noteFooterCheck_Commanding);

            ((MenuItemBase)btnApplyAll).Commanding += new EventHandler(applyAll_Commanding);

            // First preview, drawn after all flags and controls are in place.
            DrawPreview();
        }

        /// <summary>
        /// Clears the Apply All flag, then picks the language item of the tab index stored in
        /// IDC_SlideTab (the set item, not the live tab control) and compares it with the helper's
        /// default locale. Closing goes on to the base only when they match or both are SPA or ESP;
        /// otherwise a warning is shown and the dialog stays open.
        /// </summary>
        protected override void OnOK()
        {
            Set.SetUInt((int)ItemId.IDC_ApplyAll, (uint)ParameterSetAction.Value, 0);
           
            int index = (int)Set.GetUInt((int)ItemId.IDC_SlideTab);          
            // A tab index outside 0 to 2 leaves locale as None, so the outcome then rests on how
            // None compares with the default locale.
            Hsl.Define.HslDef.Locale locale = Hsl.Define.HslDef.Locale.None;
            switch (index)
            {
                case (int)TabIndex.Slide:
                    locale = (Hsl.Define.HslDef.Locale)Set.GetUInt((int)ItemId.IDC_SlideLanguage);
                    break;
                case (int)TabIndex.Handout:
                    locale = (Hsl.Define.HslDef.Locale)Set.GetUInt((int)ItemId.IDC_HandoutLanguage);
                    break;
                case (int)TabIndex.Note:
                    locale = (Hsl.Define.HslDef.Locale)Set.GetUInt((int)ItemId.IDC_NoteLanguage);
                    break;
            }
            // Without the helper there is no default to compare with, and the method returns
            // without closing.
            if (null == DateTimeDlgUtilSite)
            {
                return;
            }
            Hsl.Define.HslDef.Locale defaultLocale = (Hsl.Define.HslDef.Locale)DateTimeDlgUtilSite.GetDefaultLocale();
            // Example: SPA chosen with ESP as the default passes, because neither part of the
            // inner condition holds; SPA with any other default, or two different locales outside
            // that pair, shows IDS_Different_LangID.
            if (locale != defaultLocale)
            {
                if (((locale != Hsl.Define.HslDef.Locale.SPA) && (locale != Hsl.Define.HslDef.Locale.ESP))
                    || ((defaultLocale != Hsl.Define.HslDef.Locale.SPA) && (defaultLocale != Hsl.Define.HslDef.Locale.ESP)))
                { 
                    Engine.Framework.WarningMessageUsingKey("IDS_Different_LangID");
                    return;
                }
            }
            base.OnOK();
        }
        
        /// <summary>
        /// Sets the Apply All flag to 1 and closes through the base OK path directly, so the
        /// language check in OnOK is not run for this button.
        /// </summary>
        void applyAll_Commanding(object sender, EventArgs e)
        {
            Set.SetUInt((int)ItemId.IDC_ApplyAll, (uint)ParameterSetAction.Value, 1);
            base.OnOK();
        }
        #endregion
        #region Tab Change
        /// <summary>
        /// Redraws the preview for the newly selected page, then enables OK only on the slide page
        /// (index 0) and disables it on the handout and note pages. If IDC_Ok cannot be found,
        /// nothing happens, not even the redraw.
        /// </summary>
        void tabChange_Commanding(object sender, EventArgs e)
        {
            Button cOkButton = (Button)Find("IDC_Ok"); if (null == cOkButton) { return; }
            DrawPreview();
            if (GetActiveIndex() != (int)TabIndex.Slide)
            {
                cOkButton.IsEnabled = false;
            }
            else
            {
                cOkButton.IsEnabled = true;
            }
        }
        #endregion
        #region Slide
        /// <summary>
        /// Redraws first, then sets which date/time controls are enabled from the check's new state
        /// through slideOnUpdateDateTime; the looked-up controls are not checked here because
        /// EnableDateTime stops on any null.
        /// </summary>
        void slideDateTimeCheck_Commanding(object sender, EventArgs e)
        {
            Radio cSlideAutoUpdateRadio = (Radio)Find("IDC_SlideAutoUpdate");
            Combo cSlideComboFormat = (Combo)Find("IDC_SlideDisplayType");
            Combo cSlideComboLanguage = (Combo)Find("IDC_SlideLanguage");
            Combo cSlideComboCalType = (Combo)Find("IDC_SlideCalendarType");
            Radio cSlideUserRadio = (Radio)Find("IDC_SlideDirectInput");
            Edit cSlideUserEdit = (Edit)Find("IDC_SlideDirectInputEdit");

            DrawPreview();
            slideOnUpdateDateTime(cSlideAutoUpdateRadio, cSlideComboFormat, cSlideComboLanguage, cSlideComboCalType, cSlideUserRadio, cSlideUserEdit);
        }

        /// <summary>
        /// Stores the new locale and rebuilds the calendar and format lists through
        /// OnUpdateFormatCombo, then enables the calendar combo only when it holds more than one
        /// entry. Example: a locale with a single calendar type gives Count 1 and a disabled combo.
        /// </summary>
        void slideLanguageCombo_Commanding(object sender, EventArgs e)
        {
            Combo cSlideComboLanguage = (Combo)Find("IDC_SlideLanguage");
            Combo cSlideComboCalType = (Combo)Find("IDC_SlideCalendarType");
            Combo cSlideComboFormat = (Combo)Find("IDC_SlideDisplayType");

            OnUpdateFormatCombo(cSlideComboLanguage, cSlideComboCalType, cSlideComboFormat);

            if (cSlideComboCalType.Count > 1)
            {
                cSlideComboCalType.IsEnabled = true;
            }
            else
            {
                cSlideComboCalType.IsEnabled = false;
            }
        }

        /// <summary>
        /// Used by both radios of the pair; EnableAutoUpdate works out the enabled controls from
        /// the auto-update radio alone.
        /// </summary>
        void slideAutoUpdateRadio_Commanding(object sender, EventArgs e)
        {
            Radio cSlideAutoUpdateRadio = (Radio)Find("IDC_SlideAutoUpdate");
            Combo cSlideComboFormat = (Combo)Find("IDC_SlideDisplayType");
            Combo cSlideComboLanguage = (Combo)Find("IDC_SlideLanguage");
            Combo cSlideComboCalType = (Combo)Find("IDC_SlideCalendarType");
            Edit cSlideUserEdit = (Edit)Find("IDC_SlideDirectInputEdit");
            EnableAutoUpdate(cSlideAutoUpdateRadio, cSlideComboFormat, cSlideComboLanguage, cSlideComboCalType, cSlideUserEdit);
        }

        /// <summary>
        /// Shared by the three format combos; it stores the selected position under the item that
        /// matches the sender's id.
        /// </summary>
        void displayTypeCombo_Commanding(object sender, EventArgs e)
        {
            Combo cSlideComboFormat = (Combo)sender;
            if (null == cSlideComboFormat)
            {
                return;
            }
            OnUpdateFormatData(cSlideComboFormat);
        }

        /// <summary>
        /// Passes the slide ids to the shared calendar-change logic in CalTypeCombo.
        /// </summary>
        void slideCalTypeCombo_Commanding(object sender, EventArgs e)
        {
            CalTypeCombo(sender, "IDC_SlideDisplayType", (int)ItemId.IDC_SlideLanguage, (int)ItemId.IDC_SlideCalendarType);
        }

        /// <summary>
        /// Writes 1 or 0 to the title-slide item from the check state; this handler does not redraw
        /// the preview.
        /// </summary>
        void notitleCheck_Commanding(object sender, EventArgs e)
        {
            Check cSlideNotitleCheck = (Check)Find("IDC_DontDisplayTitleSlide"); if (null == cSlideNotitleCheck) { return; }
            if (cSlideNotitleCheck.IsChecked.Value)
            {
                Set.SetUInt((int)ItemId.IDC_DontDisplayTitleSlide, (uint)ParameterSetAction.Value, 1);    // DontDisplayTitleSlide
            }
            else
            {
                Set.SetUInt((int)ItemId.IDC_DontDisplayTitleSlide, (uint)ParameterSetAction.Value, 0);    // DontDisplayTitleSlide
            }
        }

        /// <summary>
        /// Checking enables the footer edit and moves focus into it; unchecking disables it. The
        /// redraw reads the footer flag from the set, so it depends on the binding having already
        /// updated that item.
        /// </summary>
        void slideFooterCheck_Commanding(object sender, EventArgs e)
        {
            Check cSlideFooterCheck = sender as Check;
            if (null == cSlideFooterCheck)
            {
                return;
            }
            Edit cSlideFooterEdit = (Edit)Find("IDC_SlideToggleBottomTextEdit"); if (null == cSlideFooterEdit) { return; }

            if (cSlideFooterCheck.IsChecked.Value)
            {
                cSlideFooterEdit.IsEnabled = true;
                cSlideFooterEdit.Focus();
            }
            else
            {
                cSlideFooterEdit.IsEnabled = false;
            }
            DrawPreview();
        }

        /// <summary>
        /// Writes the item from the check itself before redrawing, so the preview sees the new
        /// value.
        /// </summary>
        void slideNumCheck_Commanding(object sender, EventArgs e)
        {
            Check cSlideNonumCheck = (Check)Find("IDC_SlideNum"); if (null == cSlideNonumCheck) { return; }
            if (cSlideNonumCheck.IsChecked.Value)
            {
                Set.SetUInt((int)ItemId.IDC_SlideNum, (uint)ParameterSetAction.Value, 1);    // SlideNum
            }
            else
            {
                Set.SetUInt((int)ItemId.IDC_SlideNum, (uint)ParameterSetAction.Value, 0);    // SlideNum
            }
            DrawPreview();
        }
        #endregion
        #region Handout
        /// <summary>
        /// Same flow as the slide date/time handler, using the handout control ids.
        /// </summary>
        void handoutDateTimeCheck_Commanding(object sender, EventArgs e)
        {
            Radio cHandoutAutoUpdateRadio = (Radio)Find("IDC_HandoutAutoUpdate");
            Combo cHandoutComboFormat = (Combo)Find("IDC_HandoutDisplayType");
            Combo cHandoutComboLanguage = (Combo)Find("IDC_HandoutLanguage");
            Combo cHandoutComboCalType = (Combo)Find("IDC_HandoutCalendarType");
            Radio cHandoutUserRadio = (Radio)Find("IDC_HandoutDirectInput");
            Edit cHandoutUserEdit = (Edit)Find("IDC_HandoutDirectInputEdit");

            DrawPreview();
            handoutOnUpdateDateTime(cHandoutAutoUpdateRadio, cHandoutComboFormat, cHandoutComboLanguage, cHandoutComboCalType, cHandoutUserRadio, cHandoutUserEdit);
        }

        /// <summary>
        /// Shared by both handout radios, as on the slide tab.
        /// </summary>
        void handoutAutoUpdateRadio_Commanding(object sender, EventArgs e)
        {
            Radio cHandoutAutoUpdateRadio = (Radio)Find("IDC_HandoutAutoUpdate");
            Combo cHandoutComboFormat = (Combo)Find("IDC_HandoutDisplayType");
            Combo cHandoutComboLanguage = (Combo)Find("IDC_HandoutLanguage");
            Combo cHandoutComboCalType = (Combo)Find("IDC_HandoutCalendarType");
            Edit cHandoutUserEdit = (Edit)Find("IDC_HandoutDirectInputEdit");
            EnableAutoUpdate(cHandoutAutoUpdateRadio, cHandoutComboFormat, cHandoutComboLanguage, cHandoutComboCalType, cHandoutUserEdit);
        }

        /// <summary>
        /// Stores the handout locale and rebuilds its calendar and format lists; unlike the slide
        /// handler it does not change whether the calendar combo is enabled.
        /// </summary>
        void handoutLanguageCombo_Commanding(object sender, EventArgs e)
        {
            Combo cHandoutComboLanguage = (Combo)Find("IDC_HandoutLanguage");
            Combo cHandoutComboCalType = (Combo)Find("IDC_HandoutCalendarType");
            Combo cHandoutComboFormat = (Combo)Find("IDC_HandoutDisplayType");
            OnUpdateFormatCombo(cHandoutComboLanguage, cHandoutComboCalType, cHandoutComboFormat);
        }

        /// <summary>
        /// Passes the handout ids to CalTypeCombo.
        /// </summary>
        void handoutCalTypeCombo_Commanding(object sender, EventArgs e)
        {
            CalTypeCombo(sender, "IDC_HandoutDisplayType", (int)ItemId.IDC_HandoutLanguage, (int)ItemId.IDC_HandoutCalendarType);
        }

        /// <summary>
        /// OnUpdateHeaderData writes 1 to the header item only when the box is checked; unchecking
        /// only disables the edit. The redraw then reads the header flag from the set.
        /// </summary>
        void handoutHeaderCheck_Commanding(object sender, EventArgs e)
        {
            Check cHandoutHeaderCheck = (Check)sender;
            if (null == cHandoutHeaderCheck)
            {
                return;
            }
            Edit cHandoutHeaderEdit = (Edit)Find("IDC_HandoutToggleHeaderEdit"); if (null == cHandoutHeaderEdit) { return; }
            OnUpdateHeaderData(cHandoutHeaderCheck, cHandoutHeaderEdit);
            DrawPreview();
        }

        /// <summary>
        /// Only redraws; the page-number value comes from the binding.
        /// </summary>
        void handoutSlideNumCheck_Commanding(object sender, EventArgs e)
        {
            DrawPreview();
        }

        /// <summary>
        /// Same enable-and-focus logic as the slide footer, for the handout footer edit.
        /// </summary>
        void handoutFooterCheck_Commanding(object sender, EventArgs e)
        {
            Check cHandoutFooterCheck = sender as Check;
            if (null == cHandoutFooterCheck)
            {
                return;
            }
            Edit cHandoutFooterEdit = (Edit)Find("IDC_HandoutToggleBottomTextEdit"); if (null == cHandoutFooterEdit) { return; }
            if (cHandoutFooterCheck.IsChecked.Value)
            {
                cHandoutFooterEdit.IsEnabled = true;
                cHandoutFooterEdit.Focus();
            }
            else
            {
                cHandoutFooterEdit.IsEnabled = false;
            }
            DrawPreview();
        }
        #endregion
        #region Notes
        /// <summary>
        /// Same flow as the slide date/time handler, using the note control ids.
        /// </summary>
        void noteDateTimeCheck_Commanding(object sender, EventArgs e)
        {
            Radio cNoteAutoUpdateRadio = (Radio)Find("IDC_NoteAutoUpdate");
            Combo cNoteComboFormat = (Combo)Find("IDC_NoteDisplayType");
            Combo cNoteComboLanguage = (Combo)Find("IDC_NoteLanguage");
            Combo cNoteComboCalType = (Combo)Find("IDC_NoteCalendarType");
            Radio cNoteUserRadio = (Radio)Find("IDC_NoteDirectInput");
            Edit cNoteUserEdit = (Edit)Find("IDC_NoteDirectInputEdit");

            DrawPreview();
            noteOnUpdateDateTime(cNoteAutoUpdateRadio, cNoteComboFormat, cNoteComboLanguage, cNoteComboCalType, cNoteUserRadio, cNoteUserEdit);
        }

        /// <summary>
        /// Shared by both note radios.
        /// </summary>
        void noteAutoUpdateRadio_Commanding(object sender, EventArgs e)
        {
            Radio cNoteAutoUpdateRadio = (Radio)Find("IDC_NoteAutoUpdate");
            Combo cNoteComboFormat = (Combo)Find("IDC_NoteDisplayType");
            Combo cNoteComboLanguage = (Combo)Find("IDC_NoteLanguage");
            Combo cNoteComboCalType = (Combo)Find("IDC_NoteCalendarType");
            Edit cNoteUserEdit = (Edit)Find("IDC_NoteDirectInputEdit");
            EnableAutoUpdate(cNoteAutoUpdateRadio, cNoteComboFormat, cNoteComboLanguage, cNoteComboCalType, cNoteUserEdit);
        }

        /// <summary>
        /// Stores the note locale and rebuilds its calendar and format lists.
        /// </summary>
        void noteLanguageCombo_Commanding(object sender, EventArgs e)
        {
            Combo cNoteComboLanguage = (Combo)Find("IDC_NoteLanguage");
            Combo cNoteComboCalType = (Combo)Find("IDC_NoteCalendarType");
            Combo cNoteComboFormat = (Combo)Find("IDC_NoteDisplayType");
            OnUpdateFormatCombo(cNoteComboLanguage, cNoteComboCalType, cNoteComboFormat);
        }

        /// <summary>
        /// Passes the note ids to CalTypeCombo.
        /// </summary>
        void noteCalTypeCombo_Commanding(object sender, EventArgs e)
        {
            CalTypeCombo(sender, "IDC_NoteDisplayType", (int)ItemId.IDC_NoteLanguage, (int)ItemId.IDC_NoteCalendarType);
        }

        /// <summary>
        /// Same header logic as the handout, for the note header check and edit.
        /// </summary>
        void noteHeaderCheck_Commanding(object sender, EventArgs e)
        {
            Check cNoteHeaderCheck = (Check)sender;
            if (null == cNoteHeaderCheck)
            {
                return;
            }
            Edit cNoteHeaderEdit = (Edit)Find("IDC_NoteToggleHeaderEdit"); if (null == cNoteHeaderEdit) { return; }
            OnUpdateHeaderData(cNoteHeaderCheck, cNoteHeaderEdit);
            DrawPreview();
        }

        /// <summary>
        /// Same enable-and-focus logic as the other footers, for the note footer edit.
        /// </summary>
        void noteFooterCheck_Commanding(object sender, EventArgs e)
        {
            Check cNoteFooterCheck = sender as Check;
            if (null == cNoteFooterCheck)
            {
                return;
            }
            Edit cNoteFooterEdit = (Edit)Find("IDC_NoteToggleBottomTextEdit"); if (null == cNoteFooterEdit) { return; }
            if (cNoteFooterCheck.IsChecked.Value)
            {
                cNoteFooterEdit.IsEnabled = true;
                cNoteFooterEdit.Focus();
            }
            else
            {
                cNoteFooterEdit.IsEnabled = false;
            }
            DrawPreview();
        }
        #endregion
        #region Other
        //初始化
        private void InitDateTimeCtrl(Check dateTimeCheck, Combo languageCombo, Radio directInputRadio, Edit directInputEdit,
            Combo calTypeCombo, Radio autoUpdateRadio, Combo displayTypeCombo)
        {
            // nTemp is the date/time check's stored item. Only when it is non-zero and a calendar
            // type is stored is that type kept; otherwise the locale's default calendar type is
            // computed and written back, and it is -1 when no default can be read. Example: a
            // check item of 0 with a stored calendar of 2 stores and uses the default; a check
            // item of 1 with a stored 2 keeps 2.
            int nTemp = (int)Set.GetUInt(GetItemID(dateTimeCheck.Id));
            int nLang = GetLocale(languageCombo);
            int nCaltype = GetDefaultCalType(nLang);

            if (nTemp != 0 && Set.ItemExist(GetItemID(calTypeCombo.Id)))
            {
                nCaltype = (int)Set.GetUInt(GetItemID(calTypeCombo.Id));
            }
            else
            {
                Set.SetUInt(GetItemID(calTypeCombo.Id), (uint)ParameterSetAction.Value, nCaltype);
            }
            // Loads the direct-input text before the combos are filled; its enabled state is
            // settled later by EnableDateTime.
            InitCheckableEdit(directInputRadio, directInputEdit);
            // When date/time is off, the format combo is reset to the locale default and that
            // default is stored, instead of restoring the stored index.
            InitDateTimeCombo(nLang, nCaltype, displayTypeCombo, (0 == nTemp) ? true : false);
            InitLocaleCombo(nLang, languageCombo);
            // By this point the calendar item has been read or written above, so InitCalTypeCombo
            // refills the list before it selects.
            InitCalTypeCombo(nLang, nCaltype, calTypeCombo);

            if (nTemp == 0)
            {
                EnableDateTime(0, autoUpdateRadio, displayTypeCombo, languageCombo, calTypeCombo, directInputRadio, directInputEdit);
            }
            else
            {
                dateTimeCheck.IsChecked = true;
                // The raw item value goes to EnableDateTime, which enables the controls only for
                // exactly 1; any other non-zero value ticks the check but leaves the group
                // disabled.
                EnableDateTime((int)Set.GetUInt(GetItemID(dateTimeCheck.Id)), autoUpdateRadio, displayTypeCombo, languageCombo, calTypeCombo, directInputRadio, directInputEdit);
            }
        }

        /// <summary>
        /// Prefers the stored language item, then the helper's default; with neither it returns the
        /// fixed fallback value.
        /// </summary>
        private int GetLocale(Combo languageCombo)
        {
            int nLocale = 0x0412;
            if (Set.ItemExist(GetItemID(languageCombo.Id)))
            {
                nLocale = (int)Set.GetUInt(GetItemID(languageCombo.Id));
            }
            else
            {
                if (null == DateTimeDlgUtilSite)
                {
                    return nLocale;
                }
                nLocale = DateTimeDlgUtilSite.GetDefaultLocale();
            }
            return nLocale;
        }
        
        /// <summary>
        /// Acts only when the direct-input radio is selected: it enables the edit and loads the
        /// stored text. Otherwise the edit is left unchanged for EnableDateTime to set.
        /// </summary>
        private void InitCheckableEdit(Radio Radio, Edit Edit)
        {
            if (Radio.IsChecked.Value)
            {
                Edit.IsEnabled = true;
                Edit.Text = Set.GetString(GetItemID(Edit.Id));
            }
        }

        /// <summary>
        /// Returns the combo's current position when a calendar item is stored, otherwise 0.
        /// </summary>
        private int GetCalType(Combo calTypeCombo)
        {
            int nCalType = 0;
            if (Set.ItemExist(GetItemID(calTypeCombo.Id)))
            {
                nCalType = calTypeCombo.SelectedIndex;
            }
            return nCalType;
        }

        /// <summary>
        /// Clears the format combo and refills it, in order, with the helper's strings for the
        /// locale and calendar type. Without the helper the combo stays empty and nothing is
        /// selected or stored.
        /// </summary>
        private void InitDateTimeCombo(int locale, int calType, Combo displayTypeCombo, bool isSetdefaultDateTime)
        {
            if (null == displayTypeCombo)
            {
                return;
            }

            displayTypeCombo.Clear();

            HslAppModule.HslDateTimeManager manager = new HslAppModule.HslDateTimeManager();
            if (null == manager)
            {
                return;
            }
            if (null == DateTimeDlgUtilSite)
            {
                return;
            }
            List<string> vStringList = DateTimeDlgUtilSite.GetDateTimeString(locale, calType);

            for (int i = 0; i < vStringList.Count; ++i)
            {
                Data item = new Data(vStringList[i], null);
                if (null != item)
                {
                    displayTypeCombo.Insert(i, item);
                }
            }

            // The stored format is restored only when a reset was not asked for and a format is
            // stored; in every other case the locale default is selected and stored.
            if (!isSetdefaultDateTime && Set.ItemExist(GetItemID(displayTypeCombo.Id)))
            {
                displayTypeCombo.SelectedIndex = (int)Set.GetUInt(GetItemID(displayTypeCombo.Id));
            }
            else
            {
                // The helper is known to exist here, so a -1 from GetDefaultFormatType means the
                // property set was not found; that -1 is then selected and stored.
                displayTypeCombo.SelectedIndex = GetDefaultFormatType(locale);
                Set.SetUInt(GetItemID(displayTypeCombo.Id), (uint)ParameterSetAction.Value, displayTypeCombo.SelectedIndex);
            }
        }

        /// <summary>
        /// Maps the locale to a list position through the helper; without the helper the language
        /// combo keeps its current selection.
        /// </summary>
        private void InitLocaleCombo(int locale, Combo languageCombo)
        {
            if (null == DateTimeDlgUtilSite)
            {
                return;
            }
            languageCombo.SelectedIndex = DateTimeDlgUtilSite.GetSelectedIndex(locale);
        }

        /// <summary>
        /// Refills the calendar list through the helper only when a calendar item is stored. It
        /// then selects calType if Count is greater than it; a calType of -1 passes that test
        /// whenever Count is at least 0 and sets SelectedIndex to -1.
        /// </summary>
        private void InitCalTypeCombo(int locale, int calType, Combo calTypeCombo)
        {
            if (Set.ItemExist(GetItemID(calTypeCombo.Id)))
            {
                if (null != calTypeCombo.ItemsSource)
                {
                    calTypeCombo.ItemsSource.Clear();
                }
                if (null == DateTimeDlgUtilSite)
                {
                    return;
                }
                DateTimeDlgUtilSite.UpdateCalTypeCombo(locale, calTypeCombo, Engine);
            }

            if (calTypeCombo.Count > calType)
            {
                calTypeCombo.SelectedIndex = calType;
            }
        }

        /// <summary>
        /// Sets the check from whether the item for its id equals 1; any other value, 0 included,
        /// clears it.
        /// </summary>
        private void InitSlideNumCtrl(Check checkbox)
        {
            if (1 == (int)Set.GetUInt(GetItemID(checkbox.Id)))
            {
                checkbox.IsChecked = true;
            }
            else
            {
                checkbox.IsChecked = false;
            }
        }

        /// <summary>
        /// A stored 1 ticks the check, enables the edit and loads its stored text; any other value
        /// clears the check and disables the edit without touching its text.
        /// </summary>
        private void InitHeaderFooterCtrl(Check checkbox, Edit edit)
        {
            if (1 == (int)Set.GetUInt(GetItemID(checkbox.Id)))
            {
                checkbox.IsChecked = true;
                edit.IsEnabled = true;
                edit.Text = Set.GetString(GetItemID(edit.Id));
            }
            else
            {
                checkbox.IsChecked = false;
                edit.IsEnabled = false;
            }
        }

        /// <summary>
        /// Reads the fixed title-slide item no matter which check is passed.
        /// </summary>
        private void InitNoTitleCtrl(Check checkbox)
        {
            if (1 == (int)Set.GetUInt((int)ItemId.IDC_DontDisplayTitleSlide))
            {
                checkbox.IsChecked = true;
            }
            else
            {
                checkbox.IsChecked = false;
            }
        }

        /// <summary>
        /// Disables all six controls first. When enable is 1 it re-enables both radios and then,
        /// depending on which radio is selected, either the format and language combos (and the
        /// calendar combo only when it has more than one entry) or the direct-input edit. With
        /// direct input it also copies the edit's text into the set, but only if that item already
        /// exists. Any null control returns before anything changes.
        /// </summary>
        private void EnableDateTime(int enable, Radio autoUpdateRadio, Combo displayTypeCombo
            , Combo languageCombo, Combo calTypeCombo, Radio directInputRadio, Edit directInputEdit)
        {
            if (null == autoUpdateRadio)
            {
                return;
            }
            if (null == displayTypeCombo)
            {
                return;
            }
            if (null == languageCombo)
            {
                return;
            }
            if (null == calTypeCombo)
            {
                return;
            }
            if (null == directInputRadio)
            {
                return;
            }
            if (null == directInputEdit)
            {
                return;
            }

            autoUpdateRadio.IsEnabled = false;
            displayTypeCombo.IsEnabled = false;
            languageCombo.IsEnabled = false;
            calTypeCombo.IsEnabled = false;
            directInputRadio.IsEnabled = false;
            directInputEdit.IsEnabled = false;

            if (enable == 1)
            {
                autoUpdateRadio.IsEnabled = true;
                directInputRadio.IsEnabled = true;

                if (autoUpdateRadio.IsChecked.Value)
                {
                    displayTypeCombo.IsEnabled = true;
                    languageCombo.IsEnabled = true;

                    if (calTypeCombo.Count > 1)
                    {
                        calTypeCombo.IsEnabled = true;
                    }
                    else
                    {
                        calTypeCombo.IsEnabled = false;
                    }
                }
                else if (directInputRadio.IsChecked.Value)
                {
                    if (Set.ItemExist(GetItemID(directInputEdit.Id)))
                    {
                        Set.SetString(GetItemID(directInputEdit.Id), directInputEdit.Text.ToString());
                    }
                    displayTypeCombo.IsEnabled = false;
                    languageCombo.IsEnabled = false;
                    calTypeCombo.IsEnabled = false;
                    directInputEdit.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Same choice as the enabled branch of EnableDateTime, but driven only by the auto-update
        /// radio: when it is not selected, direct input is assumed and the edit is enabled and
        /// focused. It leaves the radios alone and writes no text to the set.
        /// </summary>
        private void EnableAutoUpdate(Radio autoUpdateRadio, Combo displayTypeCombo, Combo languageCombo, Combo calTypeCombo, Edit directInputEdit)
        {
            if (null == autoUpdateRadio)
            {
                return;
            }
            if (null == displayTypeCombo)
            {
                return;
            }
            if (null == languageCombo)
            {
                return;
            }
            if (null == calTypeCombo)
            {
                return;
            }
            if (null == directInputEdit)
            {
                return;
            }

            displayTypeCombo.IsEnabled = false;
            languageCombo.IsEnabled = false;
            calTypeCombo.IsEnabled = false;
            directInputEdit.IsEnabled = false;

            if (autoUpdateRadio.IsChecked.Value)
            {
                displayTypeCombo.IsEnabled = true;
                languageCombo.IsEnabled = true;

                if (calTypeCombo.Count > 1)
                {
                    calTypeCombo.IsEnabled = true;
                }
                else
                {
                    calTypeCombo.IsEnabled = false;
                }
                directInputEdit.IsEnabled = false;
            }
            else
            {
                displayTypeCombo.IsEnabled = false;
                languageCombo.IsEnabled = false;
                calTypeCombo.IsEnabled = false;
                directInputEdit.IsEnabled = true;
                directInputEdit.Focus();
            }
        }

        /// <summary>
        /// Turns the slide date/time check into EnableDateTime's 1 or 0 flag; the handout and note
        /// versions differ only in the id of the check they read.
        /// </summary>
        private void slideOnUpdateDateTime(Radio autoUpdateRadio, Combo displayTypeCombo, Combo languageCombo, Combo calTypeCombo, Radio directInputRadio, Edit directInputEdit)
        {
            Check slideDateTimeCheck = (Check)Find("IDC_SlideDateTime"); if (null == slideDateTimeCheck) { return; }
            if (slideDateTimeCheck.IsChecked.Value)
            {
                EnableDateTime(1, autoUpdateRadio, displayTypeCombo, languageCombo, calTypeCombo, directInputRadio, directInputEdit);
            }
            else
            {
                EnableDateTime(0, autoUpdateRadio, displayTypeCombo, languageCombo, calTypeCombo, directInputRadio, directInputEdit);
            }
        }

        /// <summary>
        /// Handout version of the check-to-flag step.
        /// </summary>
        private void handoutOnUpdateDateTime(Radio autoUpdateRadio, Combo displayTypeCombo, Combo languageCombo, Combo calTypeCombo, Radio directInputRadio, Edit directInputEdit)
        {
            Check handoutDateTimeCheck = (Check)Find("IDC_HandoutDateTime"); if (null == handoutDateTimeCheck) { return; }
            if (handoutDateTimeCheck.IsChecked.Value)
            {
                EnableDateTime(1, autoUpdateRadio, displayTypeCombo, languageCombo, calTypeCombo, directInputRadio, directInputEdit);
            }
            else
            {
                EnableDateTime(0, autoUpdateRadio, displayTypeCombo, languageCombo, calTypeCombo, directInputRadio, directInputEdit);
            }
        }

        /// <summary>
        /// Note version of the check-to-flag step.
        /// </summary>
        private void noteOnUpdateDateTime(Radio autoUpdateRadio, Combo displayTypeCombo, Combo languageCombo, Combo calTypeCombo, Radio directInputRadio, Edit directInputEdit)
        {
            Check noteDateTimeCheck = (Check)Find("IDC_NoteDateTime"); if (null == noteDateTimeCheck) { return; }
            if (noteDateTimeCheck.IsChecked.Value)
            {
                EnableDateTime(1, autoUpdateRadio, displayTypeCombo, languageCombo, calTypeCombo, directInputRadio, directInputEdit);
            }
            else
            {
                EnableDateTime(0, autoUpdateRadio, displayTypeCombo, languageCombo, calTypeCombo, directInputRadio, directInputEdit);
            }
        }

        /// <summary>
        /// Runs after a language change. It clears the calendar list, maps the language position to
        /// a locale through the helper, stores that locale under the tab's language item chosen by
        /// the combo id, refills calendar types, selects and stores the default calendar when one
        /// is found, and rebuilds the format list reset to the locale default. Without the helper
        /// it stops right after clearing the calendar list.
        /// </summary>
        private void OnUpdateFormatCombo(Combo languageCombo, Combo calTypeCombo, Combo displayTypeCombo)
        {
            if (null == languageCombo)
            {
                return;
            }
            if (null == calTypeCombo)
            {
                return;
            }

            if (null != calTypeCombo.ItemsSource)
            {
                calTypeCombo.ItemsSource.Clear();
            }
            if (null == DateTimeDlgUtilSite)
            {
                return;
            }

            int locale = DateTimeDlgUtilSite.GetLocale(languageCombo.SelectedIndex);

            // An id other than these three skips the locale write but still refreshes the calendar
            // and format lists.
            if (languageCombo.Id == "IDC_SlideLanguage")
            {
                Set.SetUInt((int)ItemId.IDC_SlideLanguage, (uint)ParameterSetAction.Value, locale);
            }
            else if (languageCombo.Id == "IDC_HandoutLanguage")
            {
                Set.SetUInt((int)ItemId.IDC_HandoutLanguage, (uint)ParameterSetAction.Value, locale);
            }
            else if (languageCombo.Id == "IDC_NoteLanguage")
            {
                Set.SetUInt((int)ItemId.IDC_NoteLanguage, (uint)ParameterSetAction.Value, locale);
            }

            DateTimeDlgUtilSite.UpdateCalTypeCombo(locale, calTypeCombo, Engine);
            int defaultCalType = GetDefaultCalType(locale);
            // A -1 default leaves the calendar selection and item unchanged, yet -1 is still
            // passed on to InitDateTimeCombo as the calendar type.
            if (0 <= defaultCalType)
            {
                calTypeCombo.SelectedIndex = defaultCalType;
                Set.SetUInt(GetItemID(calTypeCombo.Id), (uint)ParameterSetAction.Value, defaultCalType);
            }
            InitDateTimeCombo(locale, defaultCalType, displayTypeCombo, true);
        }

        /// <summary>
        /// Stores the selected position, not the text, so the meaning of the stored value depends
        /// on the helper's list order for the current locale and calendar.
        /// </summary>
        private void OnUpdateFormatData(Combo combo)
        {
            Set.SetUInt(GetItemID(combo.Id), (uint)ParameterSetAction.Value, combo.SelectedIndex);
        }

        /// <summary>
        /// Reads the handout page-number item whichever check is passed.
        /// </summary>
        private void InitSlideNumHandoutCtrl(Check check)
        {
            if (1 == (int)Set.GetUInt((int)ItemId.IDC_HandoutTogglePageNum))
            {
                check.IsChecked = true;
            }
            else
            {
                check.IsChecked = false;
            }
        }

        /// <summary>
        /// Checking stores 1 under the header item, then enables and focuses the edit; unchecking
        /// only disables the edit and writes nothing.
        /// </summary>
        private void OnUpdateHeaderData(Check headerCheck, Edit headerEdit)
        {
            if (null == headerCheck)
            {
                return;
            }
            if (null == headerEdit)
            {
                return;
            }
            if (headerCheck.IsChecked.Value)
            {
                Set.SetUInt(GetItemID(headerCheck.Id), (uint)ParameterSetAction.Value, 1);
                headerEdit.IsEnabled = true;
                headerEdit.Focus();
            }
            else
            {
                headerEdit.IsEnabled = false;
            }
        }

        /// <summary>
        /// The case strings equal the ItemId names, so a new control needs both an enum member and
        /// a case here. IDC_SlideTab, IDC_HeaderFooterSlide, IDC_DateTimeCalType, IDC_ShowFooter
        /// and IDC_ApplyAll are not mapped and, like any unknown id, give -1.
        /// </summary>
        private int GetItemID(string ctrlID)
        {
            switch (ctrlID)
            {
                case "IDC_SlideDateTime": return (int)ItemId.IDC_SlideDateTime;
                case "IDC_HandoutDateTime": return (int)ItemId.IDC_HandoutDateTime;
                case "IDC_NoteDateTime": return (int)ItemId.IDC_NoteDateTime;
                case "IDC_SlideAutoUpdate": return (int)ItemId.IDC_SlideAutoUpdate;
                case "IDC_HandoutAutoUpdate": return (int)ItemId.IDC_HandoutAutoUpdate;
                case "IDC_NoteAutoUpdate": return (int)ItemId.IDC_NoteAutoUpdate;
                case "IDC_SlideDisplayType": return (int)ItemId.IDC_SlideDisplayType;
                case "IDC_HandoutDisplayType": return (int)ItemId.IDC_HandoutDisplayType;
                case "IDC_NoteDisplayType": return (int)ItemId.IDC_NoteDisplayType;
                case "IDC_SlideLanguage": return (int)ItemId.IDC_SlideLanguage;
                case "IDC_HandoutLanguage": return (int)ItemId.IDC_HandoutLanguage;
                case "IDC_NoteLanguage": return (int)ItemId.IDC_NoteLanguage;
                case "IDC_SlideCalendarType": return (int)ItemId.IDC_SlideCalendarType;
                case "IDC_HandoutCalendarType": return (int)ItemId.IDC_HandoutCalendarType;
                case "IDC_NoteCalendarType": return (int)ItemId.IDC_NoteCalendarType;
                case "IDC_SlideDirectInput": return (int)ItemId.IDC_SlideDirectInput;
                case "IDC_HandoutDirectInput": return (int)ItemId.IDC_HandoutDirectInput;
                case "IDC_NoteDirectInput": return (int)ItemId.IDC_NoteDirectInput;
                case "IDC_SlideDirectInputEdit": return (int)ItemId.IDC_SlideDirectInputEdit;
                case "IDC_HandoutDirectInputEdit": return (int)ItemId.IDC_HandoutDirectInputEdit;
                case "IDC_NoteDirectInputEdit": return (int)ItemId.IDC_NoteDirectInputEdit;
                case "IDC_SlideNum": return (int)ItemId.IDC_SlideNum;
                case "IDC_DontDisplayTitleSlide": return (int)ItemId.IDC_DontDisplayTitleSlide;
                case "IDC_SlideToggleBottomText": return (int)ItemId.IDC_SlideToggleBottomText;
                case "IDC_HandoutToggleBottomText": return (int)ItemId.IDC_HandoutToggleBottomText;
                case "IDC_NoteToggleBottomText": return (int)ItemId.IDC_NoteToggleBottomText;
                case "IDC_SlideToggleBottomTextEdit": return (int)ItemId.IDC_SlideToggleBottomTextEdit;
                case "IDC_HandoutToggleBottomTextEdit": return (int)ItemId.IDC_HandoutToggleBottomTextEdit;
                case "IDC_NoteToggleBottomTextEdit": return (int)ItemId.IDC_NoteToggleBottomTextEdit;
                case "IDC_HandoutToggleHeader": return (int)ItemId.IDC_HandoutToggleHeader;
                case "IDC_NoteToggleHeader": return (int)ItemId.IDC_NoteToggleHeader;
                case "IDC_HandoutToggleHeaderEdit": return (int)ItemId.IDC_HandoutToggleHeaderEdit;
                case "IDC_NoteToggleHeaderEdit": return (int)ItemId.IDC_NoteToggleHeaderEdit;
                case "IDC_HandoutTogglePageNum": return (int)ItemId.IDC_HandoutTogglePageNum;
                case "IDC_NoteTogglePageNum": return (int)ItemId.IDC_NoteTogglePageNum;
            }
            return -1;
        }
        #endregion
        #region Preview
        /// <summary>
        /// Loads the four preview flags for one tab; each is true only when its item equals exactly
        /// 1. The slide tab has no header, so its header flag is forced false, and an index outside
        /// 0 to 2 leaves all flags as the previous call set them.
        /// </summary>
        private void SetHeaderFooterFlag(int tabIndex)
        {
            switch (tabIndex)
            {
                default:
                    break;
                case (int)TabIndex.Slide:
                {
                    m_IsShowDateTime = (Set.GetUInt(GetItemID("IDC_SlideDateTime")) == 1) ? true : false;
                    m_IsShowHeader = false;
                    m_IsShowSlideNum = (Set.GetUInt(GetItemID("IDC_SlideNum")) == 1) ? true : false;
                    m_IsShowFooter = (Set.GetUInt(GetItemID("IDC_SlideToggleBottomText")) == 1) ? true : false;
                }              
                    break;
                case (int)TabIndex.Handout:
                {
                   m_IsShowDateTime = (Set.GetUInt(GetItemID("IDC_HandoutDateTime")) == 1) ? true : false;
                   m_IsShowHeader = (Set.GetUInt(GetItemID("IDC_HandoutToggleHeader")) == 1) ? true : false;
                   m_IsShowFooter = (Set.GetUInt(GetItemID("IDC_HandoutToggleBottomText")) == 1) ? true : false;
                   m_IsShowSlideNum = (Set.GetUInt(GetItemID("IDC_HandoutTogglePageNum")) == 1) ? true : false;
                }
                    break;
                case (int)TabIndex.Note:
                {
                   m_IsShowDateTime = (Set.GetUInt(GetItemID("IDC_NoteDateTime")) == 1) ? true : false;
                   m_IsShowHeader = (Set.GetUInt(GetItemID("IDC_NoteToggleHeader")) == 1) ? true : false;
                   m_IsShowFooter = (Set.GetUInt(GetItemID("IDC_NoteToggleBottomText")) == 1) ? true : false;
                   m_IsShowSlideNum = (Set.GetUInt(GetItemID("IDC_NoteTogglePageNum")) == 1)? true : false;
                }
                    break;
            }
        }

        /// <summary>
        /// Reads the active tab for the flag refresh and for the draw call, so both use the same
        /// tab as long as the selection does not change in between.
        /// </summary>
        private void DrawPreview()
        {
            SetHeaderFooterFlag(GetActiveIndex());
            DrawPreviewHeaderFooter(GetActiveIndex(), m_IsShowHeader, m_IsShowFooter, m_IsShowSlideNum, m_IsShowDateTime);
        }

        /// <summary>
        /// Returns the live tab selection, found by the enum name that matches the control id, or 0
        /// (slide) when the tab is missing.
        /// </summary>
        private int GetActiveIndex()
        {
            int nIndex = 0;
            Tab tab = Find(ItemId.IDC_SlideTab.ToString()) as Tab;
            if (null != tab)
            {
                nIndex = tab.SelectedIndex;

            }
            return nIndex;

        }

        /// <summary>
        /// Each tab has its own preview widget; an index outside 0 to 2 falls back to the slide
        /// preview.
        /// </summary>
        private string GetPreviewID()
        {
            Tab tab = Find(ItemId.IDC_SlideTab.ToString()) as Tab;
            int nIndex = tab.SelectedIndex;
            switch (nIndex)
            {
                case (int)TabIndex.Slide:
                {
                    return "IDC_PreviewHeaderFooter";
                }
                case (int)TabIndex.Handout:
                {
                    return "IDC_PreviewHeaderFooterHandout";
                }
                case (int)TabIndex.Note:
                {
                    return "IDC_PreviewHeaderFooterNote";
                }
            }
            return "IDC_PreviewHeaderFooter";
        }

        /// <summary>
        /// Hands this dialog to the widget as its image source, copies the flags and invalidates
        /// the widget so it repaints; the image itself is fetched later through GetPageImage. A
        /// widget that is missing or of another type gets no redraw.
        /// </summary>
        void DrawPreviewHeaderFooter(int activeIndex, bool isHeader, bool isFooter, bool isSlideNum, bool isDateTime)
        {
            Lannelia.Controls.Widget.LanneliaPreviewHeaderFooter preview = Find(GetPreviewID()) as Lannelia.Controls.Widget.LanneliaPreviewHeaderFooter;
            if (null != preview)
            {
                preview.DrawPreviewIntf = this;
                preview.ActiveIndex = activeIndex;
                preview.IsDateTime = isDateTime;
                preview.IsHeader = isHeader;
                preview.IsFooter = isFooter;
                preview.IsSlideNum = isSlideNum;

                preview.InvalidateVisual();
            }
        }
        #endregion

        #region IHslDrawPreviewHeaderFooter Members

        /// <summary>
        /// Looks up the application property set for the locale's date type and returns its integer
        /// at key 0x4000, which callers use as the format combo's default position; -1 when the
        /// helper or the property set is missing.
        /// </summary>
        private int GetDefaultFormatType(int locale)
        {
            if (null == DateTimeDlgUtilSite)
            {
                return -1;
            }
            TalretecParameterSetModule.TalretecParameterSet propTalretec
                = HslApp.Instance.AppProperty.GetProperty(DateTimeDlgUtilSite.GetDateType(locale)) as TalretecParameterSetModule.TalretecParameterSet;
            if (null == propTalretec)
            {
                return -1;
            }
            return propTalretec.GetInt(0x4000);
        }

        /// <summary>
        /// Same lookup as GetDefaultFormatType but reads key 0x4002, which callers use as the
        /// default calendar position; -1 under the same conditions.
        /// </summary>
        private int GetDefaultCalType(int locale)
        {
            if (null == DateTimeDlgUtilSite)
            {
                return -1;
            }
            TalretecParameterSetModule.TalretecParameterSet propTalretec
                = HslApp.Instance.AppProperty.GetProperty(DateTimeDlgUtilSite.GetDateType(locale)) as TalretecParameterSetModule.TalretecParameterSet;
            if (null == propTalretec)
            {
                return -1;
            }
            return propTalretec.GetInt(0x4002);
        }

        /// <summary>
        /// Shared calendar-change logic. The locale comes from the tab's stored language item, or
        /// from the helper when none is stored, and with neither it returns before anything is
        /// stored. It then stores the calendar selection, rebuilds the format list and puts the
        /// format back to position 0.
        /// </summary>
        private void CalTypeCombo(object sender,string displayType,int languageID,int calendarID)
        {
            Combo cDisplayTypeCombo = (Combo)Find(displayType); if (null == cDisplayTypeCombo) { return; }
            Combo cCalendarTypes = sender as Combo;
            if (null == cCalendarTypes)
            {
                return;
            }
            //获取语言
            int locale = 0x0412;
            if (Set.ItemExist(languageID))
            {
                locale = (int)Set.GetUInt(languageID);
            }
            else
            {
                if (null == DateTimeDlgUtilSite)
                {
                    return;
                }
                locale = DateTimeDlgUtilSite.GetDefaultLocale();
            }
            //得当日历类型
            int calType = cCalendarTypes.SelectedIndex;
            //保存日历类型给内核
            Set.SetUInt(calendarID, (uint)ParameterSetAction.Value, calType);
            //初始化对应日期菜单
            InitDateTimeCombo(locale, calType, cDisplayTypeCombo, false);
            //保存第一个菜单项给内核
            Set.SetUInt(GetItemID(cDisplayTypeCombo.Id), (uint)ParameterSetAction.Value, 0);
            // InitDateTimeCombo may have restored the stored format position, but it is replaced
            // here, so after a calendar change the format item is 0.
            cDisplayTypeCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds a thumbnail for the preview widget from the current frame. The handout and note
        /// tabs (1 and 2) use the note page size and the slide tab uses the slide size; the height
        /// is derived from the width and the page's aspect ratio. It returns null when there is no
        /// frame, no image manager or a zero bitmap handle.
        /// </summary>
        public Talretec.Controls.Image GetPageImage( 
                                                int activeIndex, 
                                                double width, 
                                                double height,
                                                bool isHeader,
                                                bool isFooter,
                                                bool isSlideNum,
                                                bool isDateTime
                                                )
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null != frame )
            {
                HslAppModule.HslUIImageManager manager = frame.GetUIImageManager();
               if ( null != manager ) {
                    SizeF cSize;
                    if (activeIndex == 1 || activeIndex == 2)
                    {
                        cSize = frame.GetSlideNoteSize();
                    }
                    else
                    {
                        cSize = frame.GetSlideSize();
                    }
                    // Example: a 720 by 540 slide gives a ratio of 0.75, so a width of 200
                    // produces an iHeight of 150.
                    float ratio = cSize.Height / cSize.Width;
                    int iHeight = (int)((double)width * ratio); ;
                    int iWidth = (int)width;
                    IntPtr hBitmap = manager.GetHeaderFooterThumbnail(activeIndex, iWidth, iHeight, isHeader, isFooter, isSlideNum, isDateTime);
                    if (IntPtr.Zero != hBitmap)
                    {
                        return Talretec.Controls.Image.CreateFromHBitmap(Engine, hBitmap);
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
