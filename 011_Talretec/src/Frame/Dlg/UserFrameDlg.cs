/*
 * Runs a skin-selection dialog that offers three built-in themes through a radio group, user skins
 * listed from the app-data folder in a combo, and a toolbox background picture previewed in a
 * border. Every radio, combo, add or delete action applies the chosen skin at once through
 * Engine.FrameSite.ChangeSkin as a live preview, and originSkin keeps the skin that was active at
 * open so Cancel and other fallbacks can restore it. OnInitDialog must run first: it looks up the
 * controls, fills the combo and picks the radio index from the current skin name. applyImage
 * writes the previewed brush into the skin dictionary under "ImageBrush.ToolBoxImage", and OnOK
 * saves the picture as a png, sometimes under a derived skin name from GetImageThemeName.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;

using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Frame.Dlg
{
    // skin combobox data
    public class SkinFileData : Data
    {
        /// <summary>
        /// Tells where the skin lives: in this file, ExeDir is set for the three built-in themes
        /// and AppDataDir for skins read from or added to the user folder.
        /// </summary>
        public DirType DirType { get; set; }

        /// <summary>
        /// Caption is the bare skin name; the dialog matches it with GetItemIndex and passes it to
        /// ChangeSkin.
        /// </summary>
        public SkinFileData(string caption, DirType dirType)
        {
            Caption = caption;
            DirType = dirType;
            IsEnabled = true;
        }
    }

    /// <summary>
    /// Represent a UserFrameDlg class.
    /// </summary>
    public sealed class UserFrameDlg : Dialog
    {
        #region Fields
        /// <summary>
        /// Set last in Dispose so that a second Dispose call returns at once.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Name of the skin being previewed; the radio and combo handlers update it, and OnOK reads
        /// it to build the saved skin name.
        /// </summary>
        private string currentSkinName;
        private Radio normalTheme;
        private Combo skinNameCombo;
        /// <summary>
        /// Skin active when the dialog opened; OnCancel, skinDelete and skinAdd fall back to its
        /// Caption, and Dispose releases it.
        /// </summary>
        private SkinFileData originSkin;
        private Edit imageFileName;
        private Border previewImage;
        private Button insertPicture;
        private DialogButton okBtn;
        private Button skinModify;
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="engine">engine</param>
        public UserFrameDlg(Talretec.Controls.Engine engine) : base(engine, "common_userframe_dlg.xml")
        {
        }

        #region public Methods
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                // originSkin is only created in OnInitDialog, so it is still null if the dialog is
                // disposed before initialisation.
                if (this.originSkin != null)
                {
                    this.originSkin.Dispose();
                    this.originSkin = null;
                }
            }
            // Call base.Dispose after dispose.
            base.Dispose(disposing);

            // call here last
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
        }
        #endregion


        #region protected Methods
        // initialize dialog after document initialized.
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Controls are looked up by id in the layout file given to the base constructor; every
            // handler below relies on these fields being set here.
            this.okBtn = Find("IDC_Ok", true) as DialogButton;
            this.skinModify = Find("IDC_SkinModify", true) as Button;
            // Modify starts disabled and is enabled only when a user skin whose name is not an
            // image-theme name is selected.
            this.skinModify.IsEnabled = false;
            this.skinModify.Commanding += skinModify_Commanding;

            (Find("IDC_SkinAdd", true) as Button).Commanding += skinAdd_Commanding;
            (Find("IDC_SkinDelete", true) as Button).Commanding += skinDelete_Commanding;

            this.imageFileName = Find("IDC_ImageFieName", true) as Edit;
            this.imageFileName.Commanding += imageFileName_Commanding;

            this.previewImage = Find("IDC_PreviewImage", true) as Border;

            this.insertPicture = Find("IDC_InsertPictureDlg", true) as Button;
            this.insertPicture.Commanding += insertPicture_Commanding;

            (Find("IDC_ImageDelete", true) as Button).Commanding += imageDelete_Commanding;

            // The radio group is read through ITalretecSelectable.SelectedIndex: 0, 1 and 2 are
            // the three built-in themes, 3 means a user skin from the combo.
            this.normalTheme = Find("IDC_NormalTheme", true) as Radio;
            this.normalTheme.Commanding += normalTheme_Commanding;
            Find("IDC_LightGrayTheme", true);
            Find("IDC_DarkTheme", true);
            Find("IDC_UserTheme", true);

            this.skinNameCombo = (Combo)Find("IDC_SkinName", true);
            if (this.skinNameCombo != null)
            {
                // Each user skin file is listed by its name without extension, so captions can be
                // compared directly with PathManager.SkinName.
                var userFiles = Engine.PathManager.GetAppDataUserSkinNames();
                foreach (var item in userFiles)
                {
                    this.skinNameCombo.Add(new SkinFileData(Path.GetFileNameWithoutExtension(item), DirType.AppDataDir));
                }

                // Selects the first user skin when there is one; an empty combo keeps its default
                // selection.
                if (0 < this.skinNameCombo.Count)
                {
                    this.skinNameCombo.SelectedIndex = 0;
                }

                this.skinNameCombo.Commanding += skinNameCombo_Commanding;
            }

            // The current skin name chooses the radio index and the directory type that originSkin
            // records for Cancel.
            this.currentSkinName = Engine.PathManager.SkinName;
            if (Engine.PathManager.SkinName == SkinManager.DramezaTheme)
            {
                ((ITalretecSelectable)this.normalTheme).SelectedIndex = 0;
                this.originSkin = new SkinFileData(SkinManager.DramezaTheme, DirType.ExeDir);
            }
            else if (Engine.PathManager.SkinName == SkinManager.LightGrayTheme)
            {
                ((ITalretecSelectable)this.normalTheme).SelectedIndex = 1;
                this.originSkin = new SkinFileData(Engine.PathManager.SkinName, DirType.ExeDir);
            }
            else if (Engine.PathManager.SkinName == SkinManager.DarkTheme)
            {
                ((ITalretecSelectable)this.normalTheme).SelectedIndex = 2;
                this.originSkin = new SkinFileData(Engine.PathManager.SkinName, DirType.ExeDir);
            }
            else
            {
                // Any name other than the three built-in themes is treated as a user skin stored
                // in app data.
                this.originSkin = new SkinFileData(Engine.PathManager.SkinName, DirType.AppDataDir); // For cancel
                ((ITalretecSelectable)this.normalTheme).SelectedIndex = 3;
                // When the name is not in the combo, the index is expected to come back as -1,
                // which the second branch below handles.
                this.skinNameCombo.SelectedIndex = this.skinNameCombo.GetItemIndex(this.Engine.PathManager.SkinName);
                // With no user skins at all, the default skin is loaded and OK stays disabled
                // until normalTheme_Commanding enables it again.
                if (this.skinNameCombo.Count == 0)
                {
                    // 저장한 스킨을 지웠을때..
                    this.currentSkinName = PathManager.DefaultSkinName;
                    Engine.FrameSite.ChangeSkin(PathManager.DefaultSkinName, false);
                    this.okBtn.IsEnabled = false;
                }
                else if (this.skinNameCombo.SelectedIndex == -1)
                {
                    // combo item index -1 소스 파일이 없을때.
                    this.skinNameCombo.SelectedIndex = 0;
                    ((ITalretecSelectable)this.normalTheme).SelectedIndex = 0;
                }

                // Modify stays off for names produced by GetImageThemeName from a built-in theme;
                // for example, if the basic-skin string is "Basic" and the picture string is
                // "Pic", a user skin named "Basic_Pic" cannot be modified.
                if (this.skinNameCombo.Count == 0)
                {
                    this.skinModify.IsEnabled = false;
                }
                else if ((currentSkinName == GetImageThemeName(SkinManager.DramezaTheme)) ||
                         (currentSkinName == GetImageThemeName(SkinManager.LightGrayTheme)) ||
                         (currentSkinName == GetImageThemeName(SkinManager.DarkTheme)))
                {
                    this.skinModify.IsEnabled = false;
                }
                else
                {
                    this.skinModify.IsEnabled = true;
                }
            }

            // The preview shows the toolbox image of the skin dictionary that is currently loaded.
            GetImageBrush(this.previewImage, Engine.SkinManager.Dic, "ImageBrush.ToolBoxImage");
        }

        protected override void OnOK()
        {
            // Without the preview border nothing is saved and base.OnOK is never reached.
            if (this.previewImage == null)
            {
                return;
            }

            // Null when the preview's background brush is not an ImageBrush; each branch below
            // treats that as "no picture".
            ImageBrush imageBrush = this.previewImage.BackgroundBrush as ImageBrush;
            // User-skin mode: the combo text becomes the skin name before the picture is saved.
            if (((ITalretecSelectable)this.normalTheme).SelectedIndex == 3 && this.skinNameCombo.Text != null)
            {
                this.currentSkinName = this.skinNameCombo.Text;
                Engine.PathManager.SkinName = this.skinNameCombo.Text;
                if (imageBrush != null)
                {
                    // An ImageBrush without a source means the picked file did not load: warn,
                    // clear the name field and return without closing.
                    if (imageBrush.ImageSource == null)
                    {
                        string msg = string.Format(Engine.StringManager.GetString("IDS_PrintErrorInvalidImage", false));
                        Talretec.Controls.MessageBox.Show(Engine, msg, Engine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning);

                        this.imageFileName.Text = null;
                        this.imageFileName.Focus();

                        return;
                    }

                    // SkinName is assigned above before SkinImagePath is read to build the png
                    // target.
                    SavePng(Engine.PathManager.SkinImagePath + "\\toolbox_background.png", imageBrush.ImageSource);
                }
                else
                {
                    try
                    {
                        // No picture in user-skin mode: the skin's image folder is removed
                        // recursively, and any failure, such as a missing folder, is ignored.
                        Directory.Delete(Engine.PathManager.SkinImagePath, true);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // Built-in theme mode writes files only when a picture brush exists and the name
                // field is not empty; otherwise only the skin change below happens.
                string errorMessage = "";
                if (imageBrush != null && this.imageFileName.Text != string.Empty)
                {
                    if (imageBrush.ImageSource == null)
                    {
                        errorMessage = string.Format(Engine.StringManager.GetString("IDS_PrintErrorInvalidImage", false));
                        Talretec.Controls.MessageBox.Show(Engine, errorMessage, Engine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning);

                        this.imageFileName.Text = null;
                        this.imageFileName.Focus();

                        return;
                    }

                    // The result is stored as a user skin named by GetImageThemeName; an existing
                    // file is deleted first because File.Copy without the overwrite flag throws
                    // when the target exists.
                    string path = Engine.PathManager.GetUserSkinFilePath(GetImageThemeName(this.currentSkinName));
                    if (!File.Exists(path))
                    {
                        string dir = Path.GetDirectoryName(path);
                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }
                    }
                    else
                    {
                        File.Delete(path);
                    }

                    // Radio index 0 exports through SkinToXml, and its exceptions are swallowed;
                    // indexes 1 and 2 copy the current skin xaml file instead.
                    if (((ITalretecSelectable)this.normalTheme).SelectedIndex != 0)
                    {
                        // 일반 테마 아닌 경우, 로컬 테마 복사
                        File.Copy(Engine.PathManager.SkinXamlPath, path);
                    }
                    else
                    {
                        // 일반 테마 인 경우, 로컬에 복사
                        try
                        {
                            ResourceDictionary dic = new ResourceDictionary();
                            Engine.SkinManager.SkinToXml(GetImageThemeName(this.currentSkinName), dic);
                        }
                        catch
                        {
                        }
                    }

                    // The derived image-theme name becomes the current skin, so the png below goes
                    // to that skin's image folder.
                    Engine.PathManager.SkinName = GetImageThemeName(this.currentSkinName);
                    SavePng(Engine.PathManager.SkinImagePath + "\\toolbox_background.png", imageBrush.ImageSource);
                }
            }

            // Reapplies the final skin and flags the change on SkinManager; the information
            // message comes after base.OnOK.
            Engine.FrameSite.ChangeSkin(Engine.PathManager.SkinName, false);
            Engine.SkinManager.IsSkinChanged = true;

            base.OnOK();

            Talretec.Controls.MessageBox.Show(Engine, Engine.StringManager.GetString("IDS_SkinSettingInfo", true), "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
        }

        protected override void OnCancel()
        {
            // Restores the skin captured in OnInitDialog, undoing any live previews from the
            // radio, combo or add handlers.
            Engine.FrameSite.ChangeSkin(this.originSkin.Caption, false);

            base.OnCancel();
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        #endregion
        #region Private Methods
        // Skin Name Combo box binding event.
        private void skinNameCombo_Commanding(object sender, EventArgs e)
        {
            // The selected caption is applied at once as a preview, and the preview image is then
            // reloaded from the new skin dictionary.
            this.currentSkinName = ((SkinFileData)skinNameCombo.GetSelectedItem()).Caption;

            Engine.FrameSite.ChangeSkin(this.currentSkinName, false);
            GetImageBrush(this.previewImage, Engine.SkinManager.Dic, "ImageBrush.ToolBoxImage");

            // In user-skin mode an empty combo text leaves nothing to save, so OK is disabled.
            if (((ITalretecSelectable)this.normalTheme).SelectedIndex == 3 && skinNameCombo.Text == "")
            {
                this.okBtn.IsEnabled = false;
            }
            else
            {
                this.okBtn.IsEnabled = true;
            }

            if ((currentSkinName == GetImageThemeName(SkinManager.DramezaTheme)) ||
                (currentSkinName == GetImageThemeName(SkinManager.LightGrayTheme)) ||
                (currentSkinName == GetImageThemeName(SkinManager.DarkTheme)))
            {
                this.skinModify.IsEnabled = false;
            }
            else
            {
                this.skinModify.IsEnabled = true;
            }
        }

        // Normal theme select event.
        private void normalTheme_Commanding(object sender, EventArgs e)
        {
            // OK is enabled first; the user-skin branch disables it again when the combo is empty.
            this.okBtn.IsEnabled = true;

            if (((ITalretecSelectable)this.normalTheme).SelectedIndex == 0)
            {
                this.currentSkinName = SkinManager.DramezaTheme;
            }
            else if (((ITalretecSelectable)this.normalTheme).SelectedIndex == 1)
            {
                this.currentSkinName = SkinManager.LightGrayTheme;
            }
            else if (((ITalretecSelectable)this.normalTheme).SelectedIndex == 2)
            {
                this.currentSkinName = SkinManager.DarkTheme;
            }
            else
            {
                // For user-skin mode the combo selection decides the skin, and the first entry is
                // picked if nothing is selected.
                if (this.skinNameCombo.Count == 0)
                {
                    // 스킨이 전혀 없는경우, 버튼 비활성
                    this.okBtn.IsEnabled = false;
                    return;
                }
                else if (this.skinNameCombo.SelectedIndex == -1)
                {
                    this.skinNameCombo.SelectedIndex = 0;
                    this.currentSkinName = ((SkinFileData)this.skinNameCombo.GetSelectedItem()).Caption;
                }
                else
                {
                    this.currentSkinName = ((SkinFileData)this.skinNameCombo.GetSelectedItem()).Caption;
                }

                if ((currentSkinName == GetImageThemeName(SkinManager.DramezaTheme)) ||
                    (currentSkinName == GetImageThemeName(SkinManager.LightGrayTheme)) ||
                    (currentSkinName == GetImageThemeName(SkinManager.DarkTheme)))
                {
                    this.skinModify.IsEnabled = false;
                }
                else
                {
                    this.skinModify.IsEnabled = true;
                }
            }

            Engine.FrameSite.ChangeSkin(this.currentSkinName, true);

            // Only user skins reload the preview from the dictionary; for built-in themes the
            // current preview stays, and applyImage then writes it into the new skin, so a chosen
            // picture carries across theme changes.
            if (((ITalretecSelectable)this.normalTheme).SelectedIndex == 3)
            {
                GetImageBrush(this.previewImage, Engine.SkinManager.Dic, "ImageBrush.ToolBoxImage");
            }

            // Preview해야할 이미지, 콤보 보다 선행됨.
            this.applyImage();
        }

        // image file name text box commanding event.
        private void imageFileName_Commanding(object sender, EventArgs e)
        {
            // An empty name or a path that does not exist leaves the preview unchanged.
            if (this.imageFileName.Text != "")
            {
                if (File.Exists(this.imageFileName.Text) == false)
                {
                    return;
                }

                // The picture is shown scaled uniformly and aligned to the right edge of the
                // preview border.
                ImageBrush imageBrush = new ImageBrush(new Image(Engine, this.imageFileName.Text).Source);

                imageBrush.Stretch = Stretch.Uniform;
                imageBrush.AlignmentX = System.Windows.Media.AlignmentX.Right;
                this.previewImage.BackgroundBrush = imageBrush;
            }
        }

        // insert picture clicking event.
        private void insertPicture_Commanding(object sender, EventArgs e)
        {
            // ShowDialog returns true only when a file was confirmed; a cancelled dialog changes
            // nothing.
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = ".png";
            dlg.Filter = Engine.StringManager.GetString("IDS_OpenFillOverlayFileFilter", false);

            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                this.imageFileName.Text = dlg.FileName;
                ImageBrush imageBrush = new ImageBrush(new Image(Engine, dlg.FileName).Source);

                imageBrush.Stretch = Stretch.Uniform;
                imageBrush.AlignmentX = System.Windows.Media.AlignmentX.Right;
                this.previewImage.BackgroundBrush = imageBrush;

                // Preview해야할 이미지, 콤보 보다 선행됨.
                this.applyImage();
            }
        }

        #region appl image
        /// <summary>
        /// Acts only when the skin dictionary already has the key. If both the entry and the
        /// preview are ImageBrushes, the preview's own brush object is stored; otherwise an empty
        /// ImageBrush replaces the entry and clears the toolbox image.
        /// </summary>
        private void applyImage()
        {
            if (Engine.SkinManager.Dic.Contains("ImageBrush.ToolBoxImage"))
            {
                if (Engine.SkinManager.Dic["ImageBrush.ToolBoxImage"] is ImageBrush &&
                    this.previewImage.BackgroundBrush is ImageBrush)
                {
                    Engine.SkinManager.Dic["ImageBrush.ToolBoxImage"] = this.previewImage.BackgroundBrush;
                }
                else
                {
                    Engine.SkinManager.Dic["ImageBrush.ToolBoxImage"] = new ImageBrush();
                }
            }
        }
        #endregion

        #region Skin Add, Delete, Modify event.
        // skin remove event.
        private void skinDelete_Commanding(object sender, EventArgs e)
        {
            // With no selection there is no folder to remove.
            if (this.skinNameCombo.GetSelectedItem() == null)
            {
                return;
            }

            // Folder name is the user skin directory plus the caption, such as "<user skin
            // dir>\MySkin"; a folder that does not exist stops the handler.
            string dir = Engine.PathManager.GetUserSkinFileDir() + "\\" + this.skinNameCombo.GetSelectedItem().Caption;
            if (Directory.Exists(dir) == false)
            {
                return;
            }

            try
            {
                // The folder is deleted before the combo entry is removed, so a failed deletion
                // leaves the list unchanged and the exception is swallowed.
                Directory.Delete(dir, true);

                this.skinNameCombo.RemoveAt(this.skinNameCombo.GetItemIndex(this.skinNameCombo.GetSelectedItem().Caption));

                // After a deletion, OK and Modify are disabled and the skin from opening time is
                // restored.
                this.okBtn.IsEnabled = false;
                this.skinModify.IsEnabled = false;
                Engine.FrameSite.ChangeSkin(this.originSkin.Caption, false);
                this.currentSkinName = this.originSkin.Caption;
            }
            catch
            {
            }
        }

        // skin modify event.
        private void skinModify_Commanding(object sender, EventArgs e)
        {
            // Opens the skin editor in modify mode for the selected user skin, or with a null name
            // if nothing is selected.
            UserSkinDlg dlg = new UserSkinDlg(Engine);
            dlg.SetOwner(this);

            dlg.Modify = true;
            if (this.skinNameCombo.GetSelectedItem() != null)
            {
                dlg.SkinName = this.skinNameCombo.GetSelectedItem().Caption;
            }
            else
            {
                dlg.SkinName = null;
            }

            // A true result leaves the skin as it is; otherwise the selected skin is loaded again.
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                return;
            }

            Engine.FrameSite.ChangeSkin(this.skinNameCombo.GetSelectedItem().Caption, false);
        }

        // skin add event.
        private void skinAdd_Commanding(object sender, EventArgs e)
        {
            // The default skin is loaded before the editor opens, so the editor opens over the
            // default skin.
            Engine.FrameSite.ChangeSkin(PathManager.DefaultSkinName, true);

            UserSkinDlg dlg = new UserSkinDlg(Engine);
            dlg.SetOwner(this);

            string defaultname = Engine.StringManager.GetString("IDS_UserDefineSkin", false);
            // Random.Next(10000) gives 0 to 9999, so a name looks like "<user-define text>_4821";
            // nothing here checks whether that name is already in use.
            dlg.SkinName = string.Format("{0}_{1}", defaultname, new Random().Next(10000)).ToString();

            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                // The new skin is added as an app-data entry and selected by its name, and the
                // current preview picture is pushed into the skin.
                this.skinNameCombo.Add(new SkinFileData(dlg.SkinName, DirType.AppDataDir));
                this.skinNameCombo.SelectedIndex = this.skinNameCombo.GetItemIndex(dlg.SkinName);
                this.okBtn.IsEnabled = true;
                this.skinModify.IsEnabled = true;
                this.applyImage();
            }
            else
            {
                // On cancel the selected user skin is reloaded, or the opening skin if the combo
                // has no selection.
                if (this.skinNameCombo.GetSelectedItem() != null)
                {
                    Engine.FrameSite.ChangeSkin(this.skinNameCombo.GetSelectedItem().Caption, false);
                }
                else
                {
                    Engine.FrameSite.ChangeSkin(this.originSkin.Caption, false);
                }
            }
        }

        // image remove event.
        private void imageDelete_Commanding(object sender, EventArgs e)
        {
            // Clears the picture; applyImage then stores the preview's brush, or an empty
            // ImageBrush if the preview no longer holds an ImageBrush.
            this.imageFileName.Text = "";
            this.previewImage.Background = System.Windows.Media.Colors.White;

            applyImage();
        }
        #endregion
        #region Image related methods
        /// <summary>
        /// Does nothing if the key is missing. An ImageBrush with a source is shown, and the file
        /// name is taken from the "Image.ToolBoxImage" BitmapImage; Uri.AbsolutePath throws for
        /// relative URIs, so the catch falls back to the URI text.
        /// </summary>
        private void GetImageBrush(Border label, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key))
            {
                if (dic[key] is ImageBrush && ((ImageBrush)dic[key]).ImageSource != null)
                {
                    label.BackgroundBrush = (ImageBrush)dic[key];

                    if (dic["Image.ToolBoxImage"] as System.Windows.Media.Imaging.BitmapImage != null)
                    {
                        try
                        {
                            this.imageFileName.Text = ((System.Windows.Media.Imaging.BitmapImage)dic["Image.ToolBoxImage"]).UriSource.AbsolutePath;
                        }
                        catch
                        {
                            this.imageFileName.Text = ((System.Windows.Media.Imaging.BitmapImage)dic["Image.ToolBoxImage"]).UriSource.ToString();
                        }
                   
                    }
                }
                else
                {
                    // An entry that is not an ImageBrush, or has no source, clears the name field
                    // and shows a white background.
                    this.imageFileName.Text = "";
                    label.Background = System.Windows.Media.Colors.White;
                }
            }
        }
       
        // 비트맵 저장 함수
        private bool SavePng(string pathName, ImageSource source)
        {
            // Creates the target folder if needed; FileMode.Create overwrites an existing file.
            // Only a BitmapSource is encoded, so any other ImageSource leaves a zero-length file
            // and still returns true, while any exception returns false.
            try
            {
                string fileName = pathName;
                if (File.Exists(fileName) == false)
                {
                    string dir = Path.GetDirectoryName(fileName);
                    if (Directory.Exists(dir) == false)
                    {
                        Directory.CreateDirectory(dir);
                    }
                }

                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    if (source is System.Windows.Media.Imaging.BitmapSource)
                    {
                        var bitmap = System.Windows.Media.Imaging.BitmapFrame.Create(source as System.Windows.Media.Imaging.BitmapSource);
                        var pngBitmapEncoder = new System.Windows.Media.Imaging.PngBitmapEncoder();

                        pngBitmapEncoder.Frames.Add(bitmap);
                        pngBitmapEncoder.Save(fs);
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Maps each built-in theme to its localized name; any other name, or an empty localized
        /// string, is kept as it is, and "_" plus the picture string is added. For example, a user
        /// skin "Mine" becomes "Mine_&lt;picture text&gt;".
        /// </summary>
        private string GetImageThemeName(string skinName)
        {
            string imageThemeName = string.Empty;

            if (skinName == SkinManager.DramezaTheme)
            {
                imageThemeName = Engine.StringManager.GetString("IDS_BasicSkin", false);
            }
            else if (skinName == SkinManager.LightGrayTheme)
            {
                imageThemeName = Engine.StringManager.GetString("IDS_LightGray", false);
            }
            else if (skinName == SkinManager.DarkTheme)
            {
                imageThemeName = Engine.StringManager.GetString("IDS_DarkSkin", false);
            }

            if (string.IsNullOrEmpty(imageThemeName))
                imageThemeName = skinName;

            return $@"{imageThemeName}_{Engine.StringManager.GetString("IDS_Picture", false)}";
        }
        #endregion
    }
}
