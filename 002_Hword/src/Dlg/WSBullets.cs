/*
 * Lets the user pick a list bullet as either a symbol character or an image file. The choice is
 * kept in the dialog's parameter set Set under the ItemId keys. Choosing a symbol stores the
 * character and a font subset and removes both image items. Choosing a picture stores the file
 * path and removes the character, and the Font button follows that choice: enabled for a
 * character, disabled for an image. After each change, Set is passed through the ToEngineSet
 * handler and the result goes to BulletDlgPreview, which asks HwordApp.Marker to render the bullet
 * at the widget's pixel size. BulletDlgPreviewLoader builds that widget from the layout's
 * BulletDlgPreview node.
 */
using System;
using System.Windows.Media;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using TalretecEO = Talretec.Enums.EO;

namespace Hword.Dlg
{
    public class BulletDlg : ParameterSetDlg
    {
        /// <summary>
        /// Keys of the items in Set. The Symbol handler removes both image items and the Picture
        /// handler removes ID_BulletChar, so a bullet is either a character or an image.
        /// </summary>
        public enum ItemId
        {
            None = -1,

            IDC_Sort = 0,
            ID_BulletChar,
            ID_ImagePath,
            ID_ImageId,
            ID_FontSet,
        }

        public enum SetId
        {
            Main = 0,
        }

        /// <summary>
        /// Kept as a field because the Symbol and Picture handlers switch its enabled state after
        /// init.
        /// </summary>
        private Button fontButton;
        /// <summary>
        /// Null when the layout has no IDC_Preview BulletDlgPreview; DrawBulletPreview then does
        /// nothing.
        /// </summary>
        private BulletDlgPreview previewWidget;

        /// <summary>
        /// Makes a second Dispose call a no-op.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Both events are invoked directly, with no null check: ToEngineSet in InitComponent and
        /// DrawBulletPreview, ShowFontDialog on the Font button. A handler must therefore be
        /// attached before the dialog initializes, or the call throws NullReferenceException.
        /// </summary>
        public event ShowDialogDelegator ShowFontDialog;
        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

        public BulletDlg(Engine engine)
            : base(engine, "hword_new_bullet_dlg.xml")
        { }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                this.UnregisterEvent();
            }

            base.Dispose(disposing);

            disposed = true;
        }

        private void UnregisterEvent()
        {
            this.ShowFontDialog.Dispose();
            this.ToEngineSet.Dispose();
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // Without a parameter set no control is wired, so the buttons, combo and preview stay
            // inert.
            if (this.Set == null)
            {
                return;
            }

            this.InitComponent();
        }

        private void InitComponent()
        {
            Button symbolButton = Find("IDC_Symbol", true) as Button;
            if (symbolButton != null)
            {
                symbolButton.Commanding += SymbolButton_Commanding;
            }

            Button pictureButton = Find("IDC_Picture", true) as Button;
            if (pictureButton != null)
            {
                pictureButton.Commanding += PictureButton_Commanding;
            }

            fontButton = Find("IDC_Font", true) as Button;
            if (fontButton != null)
            {
                fontButton.Commanding += FontButton_Commanding;
                // An existing image bullet, given by a path or an id, starts with Font disabled,
                // matching the Picture handler, which disables the button whenever an image is
                // chosen.
                if (Set.ItemExist((int)ItemId.ID_ImagePath) || Set.ItemExist((int)ItemId.ID_ImageId))
                {
                    fontButton.IsEnabled = false;
                }
            }

            Combo sortCombo = Find("IDC_Sort", true) as Combo;
            if (sortCombo != null)
            {
                Binder.BindSelect(sortCombo, Set, (int)ItemId.IDC_Sort, 5);
                // Redraws the preview from this event so a new sort choice shows at once.
                sortCombo.BindCommanding += this.SortCombo_BindCommanding;
            }

            this.previewWidget = Find("IDC_Preview", true) as BulletDlgPreview;
            if (previewWidget != null)
            {
                // The preview receives the set returned by ToEngineSet, not Set itself, and
                // disposes it when it is replaced or when the widget is disposed.
                previewWidget.Set = this.ToEngineSet.Invoke(this.Set);
            }
        }

        private void SymbolButton_Commanding(Object sender, EventArgs e)
        {
            // The symbol dialog gets its own new parameter set, pre-filled with the current bullet
            // character when one exists and with ID_InsertAsChar set to 0.
            InsertSymbolDlg symbolDlg = new InsertSymbolDlg(this.Engine);
            symbolDlg.Set = new TalretecParameterSet((int)InsertSymbolDlg.SetId.ParamDialogText);

            if (Set.ItemExist((int)ItemId.ID_BulletChar))
            {
                symbolDlg.Set.SetString(2, Set.GetString((int)ItemId.ID_BulletChar));
            }

            symbolDlg.Set.SetInt((int)InsertSymbolDlg.ItemId.ID_InsertAsChar, (int)TalretecEO.DataType.DT_INT, 0);
            // Set changes only if the dialog returns true and yields a non-null ID_Symbol string;
            // cancel leaves everything as it was.
            bool? result = symbolDlg.ShowDialog();
            if (result == true)
            {
                TalretecParameterSet dlgSet = symbolDlg.Set;
                if (dlgSet != null && dlgSet.ItemExist((int)InsertSymbolDlg.ItemId.ID_Symbol))
                {
                    string ss = dlgSet.GetString((int)InsertSymbolDlg.ItemId.ID_Symbol);
                    if (ss != null)
                    {

                        this.Set.SetString((int)ItemId.ID_BulletChar, ss);
                        if (this.Set.ItemExist((int)ItemId.ID_ImagePath))
                        {
                            this.Set.RemoveItem((int)ItemId.ID_ImagePath);
                        }
                        if (this.Set.ItemExist((int)ItemId.ID_ImageId))
                        {
                            this.Set.RemoveItem((int)ItemId.ID_ImageId);
                        }
                        TalretecParameterSet setFont;
                        // Reuses an existing font subset so its other items survive and only the
                        // font name from the symbol dialog is overwritten; a missing subset is
                        // created with type PARAM_SET_BULLET.
                        if (this.Set.ItemExist((int)ItemId.ID_FontSet))
                        {
                            setFont = this.Set.GetItemSet((int)ItemId.ID_FontSet);
                        }
                        else
                        {
                            setFont = new TalretecParameterSet((int)ParamSetType.PARAM_SET_BULLET);
                        }
                        String fontName = dlgSet.GetString((int)InsertSymbolDlg.ItemId.ID_FontName);
                        setFont.SetString((int)ParamItemType.PARAM_ITEM_BULLET_FONT_NAME, fontName);

                        this.Set.SetItemSet((int)ItemId.ID_FontSet, setFont);
                        setFont.Dispose();
                        setFont = null;

                        // Re-enables Font, which an earlier image choice may have disabled.
                        fontButton.IsEnabled = true;
                        this.DrawBulletPreview();
                    }
                }
            }
            // Reached after both cancel and OK, so the symbol dialog is disposed either way.
            symbolDlg.Dispose();
        }

        private void PictureButton_Commanding(Object sender, EventArgs e)
        {
            HwordFileDialogManager.HwordFileDialogInfo fileInfo = null;
            // Opens the image picker parented to this dialog's handle; a false return or null info
            // leaves Set unchanged.
            if (HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.Image, "", "", false, out fileInfo, this.GetHandle()))
            {
                if (fileInfo != null)
                {
                    string filePath = fileInfo.FileName;
                    this.Set.SetString((int)ItemId.ID_ImagePath, filePath);
                    // Only the character is removed here; an existing ID_ImageId item stays in Set
                    // alongside the new path.
                    if (this.Set.ItemExist((int)ItemId.ID_BulletChar))
                    {
                        this.Set.RemoveItem((int)ItemId.ID_BulletChar);
                    }

                    fontButton.IsEnabled = false;
                    this.DrawBulletPreview();
                }
            }
        }

        private void FontButton_Commanding(Object sender, EventArgs e)
        {
            // The handler receives a local copy of the reference. Changes to the set object reach
            // Set, but assigning a new set to the ref parameter only replaces the local.
            TalretecParameterSet dlgSet = this.Set;
            bool isSet = this.ShowFontDialog.Invoke(ref dlgSet);
            // The preview is redrawn only when the handler returns true.
            if (isSet)
            {
                this.DrawBulletPreview();
            }
        }

        private void SortCombo_BindCommanding(Object sender, EventArgs e)
        {
            this.DrawBulletPreview();
        }

        /// <summary>
        /// Rebuilds the preview from the current Set. Assigning previewWidget.Set disposes the
        /// previous converted set, and InvalidateVisual queues OnRender.
        /// </summary>
        private void DrawBulletPreview()
        {
            if (this.previewWidget == null)
            {
                return;
            }
            previewWidget.Set = this.ToEngineSet.Invoke(this.Set);
            previewWidget.InvalidateVisual();
        }

        /// <summary>
        /// Handler type for ShowFontDialog; a true result makes the dialog redraw the preview.
        /// </summary>
        public delegate bool ShowDialogDelegator(ref TalretecParameterSet dlgSet);
    }

    public class BulletDlgPreviewLoader : ViewLoader
    {
        public BulletDlgPreviewLoader(FrameEngine frameEngine)
            : base(frameEngine)
        { }

        /// <summary>
        /// Returns null for a null node or any node not named BulletDlgPreview; otherwise it
        /// creates the widget and applies the node's widget attributes.
        /// </summary>
        public override View Load(XmlNode node, ContainerType containerType = default(ContainerType), params object[] args)
        {
            if (node == null || "BulletDlgPreview" != node.Name)
            {
                return null;
            }

            BulletDlgPreview curView = new BulletDlgPreview(base.FrameEngine.ControlEngine);
            base.SetWidgetAttrs(curView, node);

            return curView;
        }
    }

    public sealed class BulletDlgPreview : Talretec.Controls.Widgets.OwnerDrawWidget
    {
        private bool disposed;
        /// <summary>
        /// Owned by the widget: both the setter and Dispose dispose the held set.
        /// </summary>
        private TalretecParameterSet set;
        private Pen basePen;
        private System.Windows.Rect rectBounds;

        /// <summary>
        /// Assigning a value disposes the previously held set first, so a caller must not keep
        /// using a set after replacing it here.
        /// </summary>
        public TalretecParameterSet Set
        {
            get { return this.set; }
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

        public BulletDlgPreview(Engine engine)
            : base(engine)
        {
            this.set = null;

            // Black pen, 0.1 units wide, for the frame drawn around the preview.
            this.basePen = new Pen(new SolidColorBrush(Color.FromRgb(0, 0, 0)), 0.1);
            this.rectBounds = new System.Windows.Rect(0, 0, 0, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing && this.set != null)
            {
                this.set.Dispose();
                this.set = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        protected override void OnRender(DrawingContext dc)
        {
            // Bounds is in device-independent units while the renderer works in pixels, so each
            // side is converted and then truncated to Int32 in the call below.
            this.rectBounds.Width = CoordinateUtil.DipToPixel(Bounds.Width, true);
            this.rectBounds.Height = CoordinateUtil.DipToPixel(Bounds.Height, false);

            TalretecParameterSet dlgSet = this.Set;
            IntPtr hBitmap = HwordApp.Marker.DrawPreviewBullet(dlgSet, (Int32)this.rectBounds.Width, (Int32)this.rectBounds.Height);

            // CreateBitmapSourceFromHBitmap copies the pixels into a managed BitmapSource. That is
            // why the GDI handle can be deleted on the next line, and without DeleteObject each
            // render would leave one GDI bitmap behind.
            var bitmapSrc = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            Talretec.Controls.Native.NativeMethods.DeleteObject(hBitmap);

            // The pixel-sized image is scaled back into Bounds so it fills the widget at any DPI,
            // and the frame is drawn on top.
            dc.DrawImage(bitmapSrc, Bounds);
            dc.DrawRectangle(null, this.basePen, Bounds);
        }
    }
}
