/*
 * Collects PDF export settings: the page range (all pages or a typed partial range), what to save
 * (current slide, handouts with a chosen count per page, markup or outline), print order, note
 * lines, hidden slides and quality. OnInitDialog first loads each control from the Set, then binds
 * the directly mapped controls, then attaches Commanding handlers. Those handlers keep dependent
 * controls enabled or disabled and redraw the preview whenever the target, count, order or
 * note-line choice changes. The preview is a 57×57 tile cut from one of two cached strip images.
 * OnOK validates the partial range and writes a combined save-target code back to the Set.
 */
using System;
using Talretec.Base.Type;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Int32Rect = System.Windows.Int32Rect;
using System.Windows.Media.Imaging;
using Talretec.Base;
using Talretec.Presenter;

namespace Hsl.Dlg
{
    internal class SavePDFSettingDlg : ParameterSetDlg
    {
        /// <summary>
        /// Strip image for previews without note lines; it is loaded once by CachePreviewImage and
        /// reused for every preview.
        /// </summary>
        private Image cachedSlideImage;
        /// <summary>
        /// Set after the first Dispose(bool) call so that later calls return at once and do not
        /// touch the images again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Replacing the cached image disposes the previous one and increments RefCount on the new
        /// one. Assigning the same instance again changes nothing, so RefCount is not counted
        /// twice.
        /// </summary>
        private Image CachedSlideImage
        {
            get => cachedSlideImage;
            set
            {
                if (cachedSlideImage != value)
                {
                    cachedSlideImage?.Dispose();
                    cachedSlideImage = value;
                    if (null != cachedSlideImage)
                    {
                        ++cachedSlideImage.RefCount;
                    }
                }
            }
        }
        /// <summary>
        /// Strip image for previews with note lines; it is handled the same way as
        /// cachedSlideImage.
        /// </summary>
        private Image cachedNoteImage;
        private Image CachedNoteImage
        {
            get => cachedNoteImage;
            set
            {
                if (cachedNoteImage != value)
                {
                    cachedNoteImage?.Dispose();
                    cachedNoteImage = value;
                    if (null != cachedNoteImage)
                    {
                        ++cachedNoteImage.RefCount;
                    }
                }
            }
        }
        /// <summary>
        /// Each strip holds tiles side by side in one row, and tile i starts at x = i *
        /// PreviewItemWidth.
        /// </summary>
        private readonly string PreviewSlideSourcePath = "dlg_print_slide.png";
        private readonly string PreviewNoteSourcePath = "dlg_print_note.png";
        private readonly int PreviewItemWidth = 57;
        private readonly int PreviewItemHeight = 57;

        public SavePDFSettingDlg(Engine engine) : base(engine, "hshow_save_pdf_setting_dlg.xml")
        {
        }

        /// <summary>
        /// Images are released only on the disposing path. Assigning null through the properties
        /// runs their setters, which dispose the old instances.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                CachedSlideImage = null;
                CachedNoteImage = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Controls get their initial values before InitCommanding attaches the handlers, so that
        /// setup does not run through the change handlers.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitDlgControl();
            SetupBinder();
            InitCommanding();
        }

        protected override void OnOK()
        {
            // SetId.Main has the value 0, the same as ItemId.IDC_SaveRange, so this reads the
            // stored range choice; 4 means the partial range is used.
            if (4 == Set.GetUInt((int)SetId.Main))
            {
                Edit edit = Find("IDC_Partial", true) as Edit;
                if (null == edit) return;
                if (!IsValidCheckPageNumber(edit.Text))
                {
                    string errorString = HslApp.StringManager.GetString("IDS_ERR_PAGE_RANGE", false);
                    MessageBox.Show(HslApp.ControlEngine, errorString, HslApp.ControlEngine.StringManager.AppName, MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Warning);
                    // Returns without calling base.OnOK, so nothing further is committed while the
                    // range text is invalid.
                    return;
                }
            }

            ITalretecSelectable choosen = Find("IDC_SaveTarget", true) as ITalretecSelectable;
            if (null == choosen) return;
            // IDC_SaveTarget is not bound in SetupBinder because its stored code combines the
            // target radio with the handout combo. For example, handout with combo index 2 is
            // stored as 3.
            Set.SetUInt((int)ItemId.IDC_SaveTarget, 6, ConvertPrintTarget(choosen.SelectedIndex));
            base.OnOK();
        }

        /// <summary>
        /// IDC_SaveRange
        /// IDC_Partial
        /// IDC_SaveTarget
        /// IDC_NumberOfSlideCombo
        /// IDC_Preview
        /// IDC_NoteLine
        /// IDC_NumberOfSlide
        /// IDC_Order
        /// IDC_PrintOrder
        /// IDC_PrintOrderV
        /// </summary>
        private void InitDlgControl()
        {
            // InitNumberOfSlideCombo must run before InitHandout, because InitHandout reads the
            // combo's SelectedIndex to decide whether the order controls are enabled.
            InitSaveRange();
            InitPartial();
            InitSaveTarget();
            InitNumberOfSlideCombo();
            InitHandout();
        }

        /// <summary>
        /// Applies the same rule as SaveRange_Commanding, but to the stored value instead of the
        /// live radio: only choice 4 enables the partial-range edit.
        /// </summary>
        private void InitSaveRange()
        {
            Edit edit = Find("IDC_Partial", true) as Edit;
            if (null == edit) return;
            if (4 == Set.GetUInt((int)SetId.Main)) edit.IsEnabled = true;
            else edit.IsEnabled = false;
        }

        private void InitPartial()
        {
            ITalretecTextEditable ihncEditable = Find("IDC_Partial", true) as ITalretecTextEditable;
            if (null == ihncEditable) return;
            ihncEditable.Text = Set.GetString((int)ItemId.IDC_Partial);
        }

        /// <summary>
        /// Maps the stored code to a radio index. For example, 0→0, 1..6→1, 7→2, 8→3.
        /// </summary>
        private void InitSaveTarget()
        {
            ITalretecSelectable choosen = Find("IDC_SaveTarget", true) as ITalretecSelectable;
            if (null == choosen) return;
            choosen.SelectedIndex = ConvertPrintTargetToIndex((int)Set.GetUInt((int)ItemId.IDC_SaveTarget));
        }

        private void InitNumberOfSlideCombo()
        {
            Combo comboNumberOfSlide = Find("IDC_NumberOfSlideCombo", true) as Combo;
            if (null == comboNumberOfSlide) return;
            Label labelPreview = Find("IDC_Preview", true) as Label;
            if (null == labelPreview) return;
            Check checkNoteLine = Find("IDC_NoteLine", true) as Check;
            if (null == checkNoteLine) return;
            // Stored code 3 selects combo index 2, code 0 selects index 1, and codes 7 or 8 select
            // index 0.
            comboNumberOfSlide.SelectedIndex = ConvertPrintTargetToSlideNumIndex((int)Set.GetUInt((int)ItemId.IDC_SaveTarget));
            labelPreview.Image = GetPreviewImage(comboNumberOfSlide.SelectedIndex, checkNoteLine.IsChecked.Value);
        }

        /// <summary>
        /// Gives the same enable pattern as SaveTarget_Commanding, derived from the stored target.
        /// The handout controls are enabled only for radio index 1, and the order controls only
        /// when the combo index is 3, 4 or 5. If any control is missing, it returns before changing
        /// any state.
        /// </summary>
        private void InitHandout()
        {
            Label labelNumberOfSlide = Find("IDC_NumberOfSlide", true) as Label;
            if (null == labelNumberOfSlide) return;
            Combo combo = Find("IDC_NumberOfSlideCombo", true) as Combo;
            if (null == combo) return;
            Check check = Find("IDC_NoteLine", true) as Check;
            if (null == check) return;
            Label labelOrder = Find("IDC_Order", true) as Label;
            if (null == labelOrder) return;
            Radio radioPrintOrder = Find("IDC_PrintOrder", true) as Radio;
            if (null == radioPrintOrder) return;
            Radio radioPrintOrderV = Find("IDC_PrintOrderV", true) as Radio;
            if (null == radioPrintOrderV) return;

            if (1 == ConvertPrintTargetToIndex((int)Set.GetUInt((int)ItemId.IDC_SaveTarget)))
            {
                labelNumberOfSlide.IsEnabled = true;
                combo.IsEnabled = true;
                check.IsEnabled = true;
                if (2 < combo.SelectedIndex)
                {
                    labelOrder.IsEnabled = true;
                    radioPrintOrder.IsEnabled = true;
                    radioPrintOrderV.IsEnabled = true;
                }
                else
                {
                    labelOrder.IsEnabled = false;
                    radioPrintOrder.IsEnabled = false;
                    radioPrintOrderV.IsEnabled = false;
                }
            }
            else
            {
                labelNumberOfSlide.IsEnabled = false;
                combo.IsEnabled = false;
                check.IsEnabled = false;
                labelOrder.IsEnabled = false;
                radioPrintOrder.IsEnabled = false;
                radioPrintOrderV.IsEnabled = false;
            }
        }

        /// <summary>
        /// Accepts comma-separated items, each either a page number or a "from-to" pair, and both
        /// numbers must pass IsValidNumber. For example, with IDC_EndPageNum 10, "1,3-5" passes
        /// while "0", "3-" and "11" fail.
        /// </summary>
        private bool IsValidCheckPageNumber(string rangeStr)
        {
            // range check
            string[] rangeItems = rangeStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // RemoveEmptyEntries turns input such as "" or ",," into an empty array, which is
            // rejected here.
            if (null == rangeItems || 0 == rangeItems.Length) return false;
            for (int i = 0; i < rangeItems.Length; ++i)
            {
                string splitStr = rangeItems[i];
                // when splitStr contain ‘-’ char
                if (splitStr.Contains("-"))
                {
                    // Splits at the first '-' only. In "2-4-6" the right part "4-6" contains '-',
                    // which is not numeric, so IsValidNumber fails.
                    int index = splitStr.IndexOf("-");
                    string leftStr = splitStr.Substring(0, index);
                    string rightStr = splitStr.Substring(index + 1);
                    if (0 == leftStr.Length || 0 == rightStr.Length) return false;
                    if (!IsValidNumber(leftStr) || !IsValidNumber(rightStr)) return false;
                }
                else
                {
                    if (!IsValidNumber(splitStr)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Passes only if every character is numeric and the value lies in 1..IDC_EndPageNum. An
        /// empty string passes the character loop and then fails to parse. Char.IsNumber also
        /// accepts non-ASCII numerals that the parse rejects, and a very long digit string does
        /// not fit in an int; both are treated as invalid.
        /// </summary>
        private bool IsValidNumber(string splitStr)
        {
            // check string
            for (int j = 0; j < splitStr.Length; ++j)
            {
                if (!Char.IsNumber(splitStr[j]))
                {
                    return false;
                }
            }
            // check number
            int maxNum = (int)Set.GetUInt((int)ItemId.IDC_EndPageNum);
            if (!int.TryParse(splitStr, out int pageNumber)) return false;
            // With IDC_EndPageNum 10, "10" passes, while "11" and "0" fail.
            if (pageNumber > maxNum || 0 == pageNumber) return false;
            return true;
        }

        /// <summary>
        /// Ties each control found to the Set slot of the same name. A control that is missing is
        /// skipped instead of failing the dialog.
        /// </summary>
        private void SetupBinder()
        {
            ITalretecSelectEditable ihncSelectable;
            ihncSelectable = Find("IDC_SaveRange", true) as ITalretecSelectEditable;
            if (null != ihncSelectable)
            {
                Binder.BindSelect(ihncSelectable, Set, (int)ItemId.IDC_SaveRange, 6);
            }
            ITalretecTextEditable ihncEditable;
            ihncEditable = Find("IDC_Partial", true) as ITalretecTextEditable;
            if (null != ihncEditable)
            {
                Binder.BindEdit(ihncEditable, Set, (int)ItemId.IDC_Partial, false);
            }
            ITalretecCheckable checkHiddenSlide;
            checkHiddenSlide = Find("IDC_PrintHiddenSlide", true) as ITalretecCheckable;
            if (null != checkHiddenSlide)
            {
                Binder.BindCheck(checkHiddenSlide, Set, (int)ItemId.IDC_PrintHiddenSlide, false);
            }
            ITalretecSelectEditable printOrder;
            printOrder = Find("IDC_PrintOrder", true) as ITalretecSelectEditable;
            if (null != printOrder)
            {
                Binder.BindSelect(printOrder, Set, (int)ItemId.IDC_PrintOrder, 6);
            }
            ITalretecCheckable checkNoteLine;
            checkNoteLine = Find("IDC_NoteLine", true) as ITalretecCheckable;
            if (null != checkNoteLine)
            {
                Binder.BindCheck(checkNoteLine, Set, (int)ItemId.IDC_NoteLine, false);
            }
            ITalretecSelectEditable saveQuality;
            saveQuality = Find("IDC_SaveQuality", true) as ITalretecSelectEditable;
            if (null != saveQuality)
            {
                Binder.BindSelect(saveQuality, Set, (int)ItemId.IDC_SaveQuality, 8);
            }
        }

        /// <summary>
        /// Only the first radio of the print-order pair (IDC_PrintOrder) gets a handler. The
        /// note-line check and the slide-count combo also refresh the preview.
        /// </summary>
        private void InitCommanding()
        {
            Radio radioSaveRange = Find("IDC_SaveRange", true) as Radio;
            if (null != radioSaveRange)
            {
                radioSaveRange.Commanding += new EventHandler(SaveRange_Commanding);
            }
            Radio radioSaveTarget = Find("IDC_SaveTarget", true) as Radio;
            if (null != radioSaveTarget)
            {
                radioSaveTarget.Commanding += new EventHandler(SaveTarget_Commanding);
            }
            Radio radioPrintOrder = Find("IDC_PrintOrder", true) as Radio;
            if (null != radioPrintOrder)
            {
                radioPrintOrder.Commanding += new EventHandler(Order_Commanding);
            }
            Check checkNoteLine = Find("IDC_NoteLine", true) as Check;
            if (null != checkNoteLine)
            {
                checkNoteLine.Commanding += new EventHandler(NoteLine_Commanding);
            }
            Combo comboNumberOfSlide = Find("IDC_NumberOfSlideCombo", true) as Combo;
            if (null != comboNumberOfSlide)
            {
                comboNumberOfSlide.Commanding += new EventHandler(NumberOfSlide_Commanding);
            }
        }

        /// <summary>
        /// The partial-range edit is enabled only when radio index 4 is selected.
        /// </summary>
        private void SaveRange_Commanding(object sender, EventArgs e)
        {
            ITalretecSelectable ihncSelect = sender as ITalretecSelectable;
            if (null == ihncSelect) return;
            Edit edit = Find("IDC_Partial", true) as Edit;
            if (null == edit) return;
            if (4 == ihncSelect.SelectedIndex) edit.IsEnabled = true;
            else edit.IsEnabled = false;
        }

        /// <summary>
        /// Enables handout options only for target index 1. The order controls also need a combo
        /// index above 2, meaning the three largest slide counts. If any control is missing, it
        /// returns before changing any state.
        /// </summary>
        private void SaveTarget_Commanding(object sender, EventArgs e)
        {
            ITalretecSelectable ihncSelect = sender as ITalretecSelectable;
            if (null == ihncSelect) return;
            Label labelNumberOfSlide = Find("IDC_NumberOfSlide", true) as Label;
            if (null == labelNumberOfSlide) return;
            Combo combo = Find("IDC_NumberOfSlideCombo", true) as Combo;
            if (null == combo) return;
            Check check = Find("IDC_NoteLine", true) as Check;
            if (null == check) return;
            Label labelOrder = Find("IDC_Order", true) as Label;
            if (null == labelOrder) return;
            Radio radioPrintOrder = Find("IDC_PrintOrder", true) as Radio;
            if (null == radioPrintOrder) return;
            Radio radioPrintOrderV = Find("IDC_PrintOrderV", true) as Radio;
            if (null == radioPrintOrderV) return;

            if (1 == ihncSelect.SelectedIndex)
            {
                labelNumberOfSlide.IsEnabled = true;
                combo.IsEnabled = true;
                check.IsEnabled = true;
                if (2 < combo.SelectedIndex)
                {
                    labelOrder.IsEnabled = true;
                    radioPrintOrder.IsEnabled = true;
                    radioPrintOrderV.IsEnabled = true;
                }
                else
                {
                    labelOrder.IsEnabled = false;
                    radioPrintOrder.IsEnabled = false;
                    radioPrintOrderV.IsEnabled = false;
                }
            }
            else
            {
                labelNumberOfSlide.IsEnabled = false;
                combo.IsEnabled = false;
                check.IsEnabled = false;
                labelOrder.IsEnabled = false;
                radioPrintOrder.IsEnabled = false;
                radioPrintOrderV.IsEnabled = false;
            }
        }

        /// <summary>
        /// The preview tile depends on the print order, so switching the order redraws it with the
        /// current combo and note-line state.
        /// </summary>
        private void Order_Commanding(object sender, EventArgs e)
        {
            Check checkNoteLine = Find("IDC_NoteLine", true) as Check;
            if (null == checkNoteLine) return;
            Label labelPreview = Find("IDC_Preview", true) as Label;
            if (null == labelPreview) return;
            Combo comboNumberOfSlide = Find("IDC_NumberOfSlideCombo", true) as Combo;
            if (null == comboNumberOfSlide) return;
            labelPreview.Image = GetPreviewImage(comboNumberOfSlide.SelectedIndex, checkNoteLine.IsChecked.Value);
        }

        /// <summary>
        /// Reads the checked state from the sender to choose between the note strip and the slide
        /// strip.
        /// </summary>
        private void NoteLine_Commanding(object sender, EventArgs e)
        {
            ITalretecCheckable check = sender as ITalretecCheckable;
            if (null == check) return;
            Label labelPreview = Find("IDC_Preview", true) as Label;
            if (null == labelPreview) return;
            Combo comboNumberOfSlide = Find("IDC_NumberOfSlideCombo", true) as Combo;
            if (null == comboNumberOfSlide) return;
            labelPreview.Image = GetPreviewImage(comboNumberOfSlide.SelectedIndex, check.IsChecked.Value);
        }

        /// <summary>
        /// Applies the same index-above-2 rule as SaveTarget_Commanding to the order controls, then
        /// redraws the preview for the new count.
        /// </summary>
        private void NumberOfSlide_Commanding(object sender, EventArgs e)
        {
            ITalretecSelectEditable checkBoxSlide = sender as ITalretecSelectEditable;
            if (null == checkBoxSlide) return;
            Label labelOrder = Find("IDC_Order", true) as Label;
            if (null == labelOrder) return;
            Label labelPreview = Find("IDC_Preview", true) as Label;
            if (null == labelPreview) return;
            Check checkNoteLine = Find("IDC_NoteLine", true) as Check;
            if (null == checkNoteLine) return;
            Radio radioPrintOrder = Find("IDC_PrintOrder", true) as Radio;
            if (null == radioPrintOrder) return;
            Radio radioPrintOrderV = Find("IDC_PrintOrderV", true) as Radio;
            if (null == radioPrintOrderV) return;
            if (2 < checkBoxSlide.SelectedIndex)
            {
                labelOrder.IsEnabled = true;
                radioPrintOrder.IsEnabled = true;
                radioPrintOrderV.IsEnabled = true;
            }
            else
            {
                labelOrder.IsEnabled = false;
                radioPrintOrder.IsEnabled = false;
                radioPrintOrderV.IsEnabled = false;
            }
            labelPreview.Image = GetPreviewImage(checkBoxSlide.SelectedIndex, checkNoteLine.IsChecked.Value);
        }

        /// <summary>
        /// The inverse of ConvertPrintTarget: stored codes 1..6 all map to the handout radio. Any
        /// code outside 0..8 falls back to index 0.
        /// </summary>
        private int ConvertPrintTargetToIndex(int saveTarget)
        {
            if (0 == saveTarget)
            {
                return 0; // current slide
            }
            else if (0 < saveTarget && saveTarget < 7)
            {
                return 1; // handout
            }
            else if (7 == saveTarget)
            {
                return 2; // markup
            }
            else if (8 == saveTarget)
            {
                return 3; // outline
            }
            return 0;
        }

        /// <summary>
        /// Stored handout codes 1..6 map to combo indexes 0..5, matching combo index + 1 in
        /// ConvertPrintTarget. Code 0 selects index 1, and any other code selects 0.
        /// </summary>
        private int ConvertPrintTargetToSlideNumIndex(int saveTarget)
        {
            if (0 == saveTarget)
            {
                return 1; // handout 1page
            }
            else if (0 < saveTarget && saveTarget < 7)
            {
                return saveTarget - 1; // saveTarget(2,3,4,5,6)
            }
            return 0;
        }

        /// <summary>
        /// Produces the stored code from the radio index. For example, radio 1 with combo index 4
        /// gives 5, radio 2 gives 7, and radio 3 gives 8.
        /// </summary>
        private int ConvertPrintTarget(int radioIndex)
        {
            switch (radioIndex)
            {
                case 0: return 0; // current slide
                case 1: // handout
                    {
                        Combo combo = Find("IDC_NumberOfSlideCombo", true) as Combo;
                        if (null == combo) return 0;
                        return combo.SelectedIndex + 1;
                    }
                case 2: return 7; // Markup
                case 3: return 8; // Outline
                default: return 0;
            }
        }

        /// <summary>
        /// Loads each strip only while its cache is empty, so repeated previews reuse the same two
        /// images.
        /// </summary>
        private void CachePreviewImage()
        {
            if (null == CachedSlideImage)
            {
                CachedSlideImage = Engine.ImageManager.GetImage(PreviewSlideSourcePath);
            }
            if (null == CachedNoteImage)
            {
                CachedNoteImage = Engine.ImageManager.GetImage(PreviewNoteSourcePath);
            }
        }

        /// <summary>
        /// Returns null when the print-order control is missing, which leaves the label with no
        /// image.
        /// </summary>
        private Image GetPreviewImage(int itemIndex, bool isNote)
        {
            ITalretecSelectable printOrder = Find("IDC_PrintOrder", true) as ITalretecSelectable;
            if (null == printOrder) return null;
            CachePreviewImage();
            // The direction comes from the Set, while the print order comes from the live radio.
            bool isCommaOrder = 1 == Set.GetUInt((int)ItemId.IDC_HandsoutDirection) ? true : false;
            // Combo indexes 0–2 keep their tile. Indexes 3–5 move right by 1–3 tiles depending on
            // the order/direction pair, and direction 1 then adds 9. For example, index 4 with
            // order 0 and direction not 1 gives tile 6 (x=342), while direction 1 gives 5+9=14
            // (x=798).
            switch (itemIndex)
            {
                case 3:
                    if (0 == printOrder.SelectedIndex)
                    {
                        if (!isCommaOrder) ++itemIndex;
                    }
                    else
                    {
                        if (isCommaOrder) ++itemIndex;
                    }
                    break;
                case 4:
                    if (0 == printOrder.SelectedIndex)
                    {
                        if (!isCommaOrder) itemIndex += 2;
                        else ++itemIndex;
                    }
                    else
                    {
                        if (!isCommaOrder) ++itemIndex;
                        else itemIndex += 2;
                    }
                    break;
                case 5:
                    if (0 == printOrder.SelectedIndex)
                    {
                        if (!isCommaOrder) itemIndex += 3;
                        else itemIndex += 2;
                    }
                    else
                    {
                        if (!isCommaOrder) itemIndex += 2;
                        else itemIndex += 3;
                    }
                    break;
            }
            // crossed
            if (isCommaOrder) itemIndex += 6 + 3;

            Talretec.Presenter.Pixels imagePixels;
            if (isNote)
            {
                // Crops a tile from the note strip at x = itemIndex * 57, y = 0.
                imagePixels = PixelsUtil.BitmapSourceToPixels((CachedNoteImage?.Source as BitmapSource), new Int32Rect(itemIndex * PreviewItemWidth, 0, PreviewItemWidth, PreviewItemHeight));
            }
            else
            {
                imagePixels = PixelsUtil.BitmapSourceToPixels((CachedSlideImage?.Source as BitmapSource), new Int32Rect(itemIndex * PreviewItemWidth, 0, PreviewItemWidth, PreviewItemHeight));
            }
            // A new Image is built on every call from the cropped pixels.
            BitmapSource bitmapSource = PixelsUtil.PixelsToBitmapSource(imagePixels);
            return new Image(Engine, bitmapSource);
        }

        /// <summary>
        /// The numeric values are the Set slot keys, from None -1 through IDC_HandsoutDirection 14.
        /// Reordering the members changes which slot each name reads. The same names are also
        /// passed to Find as control identifiers.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_SaveRange,
            IDC_Partial,
            IDC_StartPageNum,
            IDC_EndPageNum,
            IDC_SaveTarget,
            IDC_PrintHiddenSlide,
            IDC_NumberOfSlide,
            IDC_NumberOfSlideCombo,
            IDC_Order,
            IDC_PrintOrder,
            IDC_PrintOrderV,
            IDC_Preview,
            IDC_NoteLine,
            IDC_SaveQuality,
            IDC_HandsoutDirection,
        }

        /// <summary>
        /// Main equals 0 and so addresses the same Set slot as ItemId.IDC_SaveRange.
        /// </summary>
        public enum SetId
        {
            Main,
        }
    }
}
