/*
 * Builds a paragraph-numbering style dialog, an owner-drawn preview widget, and a loader that
 * creates the preview from layout XML. The dialog binds its controls to the parameter set. Each
 * change to the style combo, the format text or the alignment combo rechecks whether OK may be
 * enabled and then redraws the preview. The font button redraws only when the host's font dialog
 * reports success. ToEngineSet is called during initialization whenever a preview exists, so it
 * needs a subscriber before the dialog opens. The preview owns each set it is given and disposes
 * the previous one when a new one is assigned and when it is disposed.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hword.Dlg
{
    /// <summary>
    /// The dialog's controls are loaded from its layout XML and bound to items of the dialog's
    /// parameter set.
    /// </summary>
    public class ParaNumberStyleDlg : ParameterSetDlg
    {
        /// <summary>
        /// Member names serve as control ids for Find, and their ordinal values serve as item
        /// indices in the set.
        /// </summary>
        public enum ItemId
        {
            IDC_NumberStyle,        // 번호 서식
            IDC_FontStyle,          // 글자 모양
            IDC_SavePath,           // 새 번호 서식
            IDC_Sort,               // 맞춤
            ID_FontSet,             // 글꼴 설정
        }

        public enum SetId
        {
            Main = 0,
        }

        /// <summary>
        /// A true return makes the dialog redraw its preview.
        /// </summary>
        public delegate bool ShowFontDialogDelegator(ref TalretecParameterSet dlgSet);
        public event ShowFontDialogDelegator ShowFontDialog;
        /// <summary>
        /// Converts the dialog's set into the set that the preview renders. Every result is handed
        /// to the preview, which takes ownership of it.
        /// </summary>
        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

        private Combo numberStyleCombo;
        private Edit numberFormatEdit;
        private Combo alignCombo;
        private ParaNumberStyleDlgPreview previewWidget;
        private DialogButton okButton;

        public ParaNumberStyleDlg(Engine engine) :
            base(engine, "hword_new_bullet_number_dlg.xml")
        {
        }

        private bool disposed = false;
        /// <summary>
        /// The flag makes repeated calls release the host events and dispose the base only once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed) return;

            // Host event handlers are released only on explicit disposal.
            if (disposing)
                UnregisterEvent();
            
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            HwordExtensionMethods.Dispose(ShowFontDialog);
            HwordExtensionMethods.Dispose(ToEngineSet);
        }

        protected override void OnInitDialog()
        {
            // Base initialization runs first; after it, InitComponent looks up and binds the
            // controls by id.
            base.OnInitDialog();
            InitComponent();
        }

        private void InitComponent()
        {
            numberStyleCombo = Find(ItemId.IDC_NumberStyle.ToString()) as Combo;
            if (numberStyleCombo != null)
            {
                // 순서에 유의할 것, ID값이 순서대로
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle00"))); // 자동
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle01"))); // 사용자
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat1"))); // 1, 2, 3...
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle03"))); // ①,②,③...
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle04"))); // A, B, C...
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle05"))); // B, C, D...
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle06"))); // a, b, c...
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle07"))); // b, c, d...
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle08"))); // Ⅰ, Ⅱ, Ⅲ,...
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle09"))); // Ⅰ,Ⅱ,Ⅲ...
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle10"))); // ⅰ, ⅱ, ⅲ...
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle11"))); // ⅰ,ⅱ,ⅲ...
                // The four Korean-only styles are inserted before the last entry, so that entry's
                // index depends on the culture. It is 16 of 17 entries under ko-KR and 12 of 13
                // entries otherwise.
                string languageName = Engine.PathManager.CultureName;
                if (languageName.Equals("ko-KR"))
                {
                    numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle12"))); // 일, 이, 삼...
                    numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle13"))); // 일., 이., 삼...
                    numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle14"))); // 가, 나, 다...
                    numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle15"))); // 갸, 냐, 댜...
                }
                numberStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_BulletNumberStyle16"))); // 동그람 

                // Binds the combo's selection to set item 0, the IDC_NumberStyle ordinal.
                Binder.BindSelect(numberStyleCombo, Set, (int)ItemId.IDC_NumberStyle, 5);
                numberStyleCombo.Commanding += NumberStyleCombo_Commanding;
            }

            Button fontStyleButton = Find(ItemId.IDC_FontStyle.ToString()) as Button;
            if (fontStyleButton != null)
            {
                fontStyleButton.Commanding += FontButton_Commanding;
            }

            // The control with the IDC_SavePath id and item index holds the numbering format text.
            numberFormatEdit = Find(ItemId.IDC_SavePath.ToString()) as Edit;
            if (numberFormatEdit != null)
            {
                Binder.BindText(numberFormatEdit, Set, (int)ItemId.IDC_SavePath);
                // The text handler also writes the text to the set explicitly before it redraws.
                numberFormatEdit.TextChanged += NumberFormatEdit_TextChanged;
            }

            alignCombo = Find(ItemId.IDC_Sort.ToString()) as Combo;
            if (alignCombo != null)
            {
                Binder.BindSelect(alignCombo, Set, (int)ItemId.IDC_Sort, 5);
                alignCombo.Commanding += AlignCombo_Commanding;
            }

            previewWidget = Find("IDC_Preview") as ParaNumberStyleDlgPreview;
            if (previewWidget != null)
            {
                // Seeds the preview with a converted copy of the initial set, so it can draw
                // before any control changes.
                previewWidget.Set = ToEngineSet(Set);
            }

            // UpdateOkButton needs this reference. If the button is not found, enabling and
            // disabling are skipped.
            okButton = Find("IDC_Ok") as DialogButton;
        }

        private void NumberStyleCombo_Commanding(object sender, EventArgs e)
        {
            UpdateOkButton();
            DrawPreview();
        }

        private void FontButton_Commanding(object sender, EventArgs e)
        {
            // Only a local copy of the reference goes to the handler. A set that the handler
            // assigns through ref is not written back into Set.
            TalretecParameterSet tempSet = Set;
            if (ShowFontDialog(ref tempSet))
            {
                DrawPreview();
            }
        }

        private void NumberFormatEdit_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            string buffer = numberFormatEdit.Text;
            // The set is updated before DrawPreview, so ToEngineSet sees the new format text when
            // it rebuilds the preview's set.
            Set.SetString((int)ItemId.IDC_SavePath, buffer);

            UpdateOkButton();
            DrawPreview();
        }

        private void AlignCombo_Commanding(object sender, EventArgs e)
        {
            UpdateOkButton();
            DrawPreview();
        }

        /// <summary>
        /// Enables OK only if the format text has a '%' followed by a digit and the style combo is
        /// not on entry 0. Otherwise it moves the combo to entry 0 and disables OK. For example,
        /// "%1." with style index 2 enables OK, while "1.", "%x" or a trailing "%" resets the style
        /// to index 0. Nothing happens if either control is missing.
        /// </summary>
        private void UpdateOkButton()
        {
            if (numberStyleCombo != null && numberFormatEdit != null)
            {
                string numberFormat = numberFormatEdit.Text;
                int length = numberFormat.Length;
                // Scans left to right and returns at the first qualifying '%'-digit pair.
                for (int i = 0; i < length; i++)
                {
                    if (numberFormat[i] == '%')
                    {
                        // Checking i + 1 < length keeps a trailing '%' from reading past the end
                        // of the string.
                        if (i + 1 < length && (numberFormat[i + 1] == '0' || numberFormat[i + 1] == '1' || numberFormat[i + 1] == '2' || numberFormat[i + 1] == '3' ||
                            numberFormat[i + 1] == '4' || numberFormat[i + 1] == '5' || numberFormat[i + 1] == '6' || numberFormat[i + 1] == '7' ||
                            numberFormat[i + 1] == '8' || numberFormat[i + 1] == '9'))
                        {
                            // While entry 0 is selected, a valid placeholder does not enable OK.
                            // The loop keeps going and ends at the reset below.
                            if (numberStyleCombo.SelectedIndex != 0)
                            {
                                SetEnableOkButton(true);
                                return;
                            }
                        }
                    }
                }
                numberStyleCombo.SelectedIndex = 0;
                SetEnableOkButton(false);
            }
        }

        /// <summary>
        /// Writes IsEnabled only when the value actually changes.
        /// </summary>
        private void SetEnableOkButton(bool enable)
        {
            if (okButton != null)
            {
                if (okButton.IsEnabled != enable)
                {
                    okButton.IsEnabled = enable;
                }
            }
        }

        /// <summary>
        /// Replaces the preview's set with a fresh conversion of the current dialog set; the setter
        /// disposes the old one. It then invalidates the widget so OnRender draws the new
        /// numbering.
        /// </summary>
        private void DrawPreview()
        {
            if (previewWidget == null)
                return;

            previewWidget.Set = ToEngineSet(Set);
            previewWidget.InvalidateVisual();
        }
    }

    /// <summary>
    /// Creates the preview widget only for an XML element named ParaNumberStyleDlgPreview. A null
    /// node or any other element name returns null.
    /// </summary>
    public class ParaNumberStyleDlgPreviewLoader : Talretec.Frame.Loader.ViewLoader
    {
        public ParaNumberStyleDlgPreviewLoader(Talretec.Frame.FrameEngine frameEngine) :
            base(frameEngine)
        {
        }

        public override View Load(System.Xml.XmlNode node, ContainerType containerType = ContainerType.DefaultContainer, params object[] args)
        {
            if (node == null || "ParaNumberStyleDlgPreview" != node.Name)
                return null;

            ParaNumberStyleDlgPreview widget = new ParaNumberStyleDlgPreview(FrameEngine.ControlEngine);
            // Applies the element's attributes from the layout to the new widget.
            SetWidgetAttrs(widget, node);
            return widget;
        }
    }

    public sealed class ParaNumberStyleDlgPreview : OwnerDrawWidget
    {
        private TalretecParameterSet set;
        /// <summary>
        /// Assigning a set disposes the one currently held, so callers must stop using a set once
        /// they have handed it over.
        /// </summary>
        public TalretecParameterSet Set
        {
            get
            {
                return this.set;
            }
            set
            {
                if (this.set != null)
                {
                    this.set.Dispose();
                    this.set = null;
                }
                this.set = value;
            }
        }

        private System.Windows.Media.Pen basePen;
        private System.Windows.Rect rectBounds;

        public ParaNumberStyleDlgPreview(Engine engine) :
            base(engine)
        {
            set = null;
            // A black pen 0.1 units wide. It outlines the preview after the bitmap is drawn.
            basePen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0)), 0.1);
            // Only Width and Height are used; OnRender refreshes them in pixels on every paint.
            rectBounds = new System.Windows.Rect();
            rectBounds.X = 0;
            rectBounds.Y = 0;
            rectBounds.Width = 0;
            rectBounds.Height = 0;
        }

        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            if (disposed) return;

            // The owned set is released only on explicit disposal.
            if (disposing)
            {
                if (this.set != null)
                    this.set.Dispose();
                this.set = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Converts the DIP bounds to pixels and asks the marker to render the numbering for the
        /// current set into a native bitmap of that size. It then wraps the bitmap as a WPF image
        /// and draws it stretched into Bounds with a thin border.
        /// </summary>
        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            rectBounds.Width = CoordinateUtil.DipToPixel(Bounds.Width, true);
            rectBounds.Height = CoordinateUtil.DipToPixel(Bounds.Height, false);

            TalretecParameterSet set = Set;
            // The pixel sizes are truncated to integers for the native call.
            IntPtr hbitmap = HwordApp.Marker.DrawPreviewNumbering(set, (int)rectBounds.Width, (int)rectBounds.Height);
            System.Windows.Media.Imaging.BitmapSource bitmapSource =
                System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hbitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            // CreateBitmapSourceFromHBitmap copies the pixels, so the GDI handle can be deleted
            // before drawing. Without this, every repaint would leak a GDI bitmap.
            NativeMethods.DeleteObject(hbitmap);
            dc.DrawImage(bitmapSource, Bounds);
            dc.DrawRectangle(null, basePen, Bounds);
        }
    }
}
