/*
 * Lets the user recolor the application's skin by mapping resource keys to color buttons on a
 * dialog loaded from common_userskin_dlg.xml. OnInitDialog finds the controls, builds the
 * resourceKey table and fills the buttons from the live skin dictionary; color pickers and
 * fill-empty buttons then edit the buttons' ColorInfo. SetColorButtons copies dictionary values
 * into the buttons, and SetResourceDic writes the buttons back as brushes. Apply previews the
 * edits by layering them over the default skin, OK saves them as XAML under the chosen skin name,
 * and Cancel or close switch back to the skin active at open. OnInitDialog must run before any
 * handler or Dispose, since they use the fields it fills.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Xml;
using System.Windows.Media.Imaging;
using System.Windows;
using Talretec.Controls.Views;

using System.IO;
using System.Windows.Markup;
using Microsoft.Win32;
using Talretec.Controls.Manager;

namespace Talretec.Frame.Dlg
{
    /// <summary>
    /// Skin editing dialog; every control field stays null until OnInitDialog runs.
    /// </summary>
    public sealed class UserSkinDlg1 : Dialog
    {
        /// <summary>
        /// Skin name that Cancel and close switch the frame back to; OnOK replaces it with the
        /// saved skin's caption.
        /// </summary>
        string originSkinName = null;
        string previousSkinName = null;
        /// <summary>
        /// Pickers found as IDC_ColorPicker1 to 6, kept so UnregisterEvent can detach their
        /// handlers.
        /// </summary>
        List<ColorPicker> colorPickers = new List<ColorPicker>();
        /// <summary>
        /// Buttons found as IDC_FillEmpty1 and 2, kept so their handlers can be detached.
        /// </summary>
        List<Talretec.Controls.Widgets.Button> emptyButtons = new List<Talretec.Controls.Widgets.Button>();
        /// <summary>
        /// Selected skin as loaded from its XAML file; OnOK writes the button colors into it and
        /// serializes it, so it must match the selected combo entry.
        /// </summary>
        ResourceDictionary previousSkinDic = new ResourceDictionary();
        /// <summary>
        /// Selected skin as it was on disk, compared with the buttons by ChangedDic to detect edits
        /// to a built-in skin.
        /// </summary>
        ResourceDictionary originDic = new ResourceDictionary();
        Button skinAdd = null;
        Combo skinNameCombo = null;
        Edit imageFileName = null;
        Label previewImage = null;
        ColorButton titleBarBgColor = null;
        ColorButton titleBarTextColor = null;
        ColorButton titleBarIconColor = null;
        ColorButton menuItemBgColor = null;
        ColorButton menuItemHoverBgColor = null;
        ColorButton menuItemSelectedBgColor = null;
        ColorButton menuItemTextColor = null;
        ColorButton menuItemHoverTextColor = null;
        ColorButton menuItemSelectedTextColor = null;
        ColorButton documentBgColor = null;
        ColorButton toolBoxBgColor = null;
        DialogButton applyBtn = null;
        Button defaultColor = null;
        Button insertPicture = null;
        /// <summary>
        /// Table pairing each resource key with its color button. An entry with IsSub true is
        /// written by SetResourceDic but skipped by SetColorButtons and ChangedDic, so one button
        /// can drive several keys while only one key is read back.
        /// </summary>
        List<SkinSet> resourceKey = new List<SkinSet>();
        /// <summary>
        /// Makes a second Dispose call a no-op.
        /// </summary>
        bool disposed = false;

        /// <summary>
        /// Captures the active skin name before any combo change previews another skin.
        /// </summary>
        public UserSkinDlg1(Engine engine) : base(engine, "common_userskin_dlg.xml")
        {
            originSkinName = engine.PathManager.SkinName;
            previousSkinName = engine.PathManager.SkinName;
        }

        /// <summary>
        /// Handlers are detached only on managed disposal and before the lists are nulled, because
        /// UnregisterEvent walks those lists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                UnregisterEvent();
                colorPickers = null;
                emptyButtons = null;
                previousSkinDic = null;
                originDic = null;
                resourceKey = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }
        /// <summary>
        /// Mirrors every subscription made in OnInitDialog. The control fields are dereferenced
        /// without null checks, so this assumes OnInitDialog found each control.
        /// </summary>
        private void UnregisterEvent()
        {
            applyBtn.Commanding -= ApplyBtn_Commanding;
            defaultColor.Commanding -= defaultColor_Commanding;
            imageFileName.Commanding -= imageFileName_Commanding;
            insertPicture.Commanding -= insertPicture_Commanding;
            skinNameCombo.Commanding -= skinNameCombo_Commanding;
            skinAdd.Commanding -= skinAdd_Commanding;
            if (colorPickers != null)
            {
                foreach (ColorPicker cp in colorPickers)
                {
                    cp.CurrentColorChanged -= colorPicker_CurrentColorChanged;
                }
            }
            if (emptyButtons != null)
            {
                foreach (Talretec.Controls.Widgets.Button button in emptyButtons)
                {
                    button.Commanding -= emptyButton_Commanding;
                }
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            applyBtn = Find("IDC_Apply", true) as DialogButton;
            applyBtn.Commanding += ApplyBtn_Commanding;

            defaultColor = Find("IDC_DefaulColor", true) as Button;
            defaultColor.Commanding += defaultColor_Commanding;

            imageFileName = Find("IDC_ImageFieName", true) as Edit;
            imageFileName.Commanding += imageFileName_Commanding;
            previewImage = Find("IDC_PreviewImage", true) as Label;
            insertPicture = Find("IDC_InsertPictureDlg", true) as Button;
            insertPicture.Commanding += insertPicture_Commanding;
            skinNameCombo = Find("IDC_SkinName", true) as Combo;
            // Built-in skins are tagged ExeDir and user skins AppDataDir; the tag later chooses
            // the file path lookup and whether an edited skin must be saved under a new name.
            if (skinNameCombo != null)
            {
                foreach (string skinFile in Engine.PathManager.GetSkinNames())
                {
                    skinNameCombo.Add(new SkinFileData(System.IO.Path.GetFileNameWithoutExtension(skinFile), DirType.ExeDir));
                }
                foreach (string skinFile in Engine.PathManager.GetAppDataUserSkinNames())
                {
                    skinNameCombo.Add(new SkinFileData(System.IO.Path.GetFileNameWithoutExtension(skinFile), DirType.AppDataDir));
                }
                // GetItemIndex returns -1 when the current skin name is not listed. In that case
                // the default skin is selected and the frame is switched to it.
                skinNameCombo.SelectedIndex = skinNameCombo.GetItemIndex(Engine.PathManager.SkinName);
                if (skinNameCombo.SelectedIndex == -1)
                {
                    skinNameCombo.SelectedIndex = skinNameCombo.GetItemIndex(PathManager.DefaultSkinName);
                    Engine.FrameSite.ChangeSkin(PathManager.DefaultSkinName, false);
                }
                skinNameCombo.Commanding += skinNameCombo_Commanding;
                // Baseline for ChangedDic, read from the current skin's XAML path.
                ResourceDictionary originResource = Engine.SkinManager.CreateResourceDic(Engine.PathManager.SkinXamlPath);
                originDic = originResource;
            }
            // For the default skin path MakeResourceDic returns an empty dictionary, so
            // previousSkinDic starts empty in that case.
            previousSkinDic = MakeResourceDic(Engine.PathManager.SkinXamlPath, previousSkinDic);

            skinAdd = Find("IDC_SkinAdd", true) as Button;
            skinAdd.Commanding += skinAdd_Commanding;
           
            titleBarBgColor = Find("IDC_TitleBarColor", true) as ColorButton;
            titleBarTextColor = Find("IDC_TitleBarTextColor", true) as ColorButton;
            titleBarIconColor = Find("IDC_TitleBarIconColor", true) as ColorButton;
           
            // Each SkinSet holds key, KeyType, button and IsSub. For example, titleBarTextColor
            // drives _FrameWindow.TitleBar.Text.Default (read back) and _SearchCombo.Text.Default
            // (IsSub, write only).
            resourceKey.Add(new SkinSet("_TitleBar.Background.Default", KeyType.brush, titleBarBgColor, false));
            resourceKey.Add(new SkinSet("_FrameWindow.TitleBar.Text.Default", KeyType.brush, titleBarTextColor, false));
            resourceKey.Add(new SkinSet("_TitleBar.Icon.Default", KeyType.brush, titleBarIconColor, false));
            resourceKey.Add(new SkinSet("_SearchCombo.Text.Default", KeyType.brush, titleBarTextColor, true));
            resourceKey.Add(new SkinSet("_SearchCombo.Border.Default", KeyType.brush, titleBarIconColor, true));
            menuItemBgColor = Find("IDC_MenuItemBg", true) as ColorButton;
            menuItemHoverBgColor = Find("IDC_MenuItemHoverBg", true) as ColorButton;
            menuItemSelectedBgColor = Find("IDC_MenuItemSelectedBg", true) as ColorButton;
            resourceKey.Add(new SkinSet("_MenuBarItem.Background.Default", KeyType.brush, menuItemBgColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Background.Hover", KeyType.brush, menuItemHoverBgColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Background.Checked", KeyType.brush, menuItemSelectedBgColor, false));

            ColorButton menuItemBorderColor = Find("IDC_MenuItemBorder", true) as ColorButton;
            ColorButton menuItemHoverBorderColor = Find("IDC_MenuItemHoverBorder", true) as ColorButton;
            ColorButton menuItemSelectedBorderColor = Find("IDC_MenuItemSelectedBorder", true) as ColorButton;
            resourceKey.Add(new SkinSet("_MenuBarItem.Border.Default", KeyType.brush, menuItemBorderColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Border.Hover", KeyType.brush, menuItemHoverBorderColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Border.Checked", KeyType.brush, menuItemSelectedBorderColor, false));
            menuItemTextColor = Find("IDC_MenuItemText", true) as ColorButton;
            menuItemHoverTextColor = Find("IDC_MenuItemHoverText", true) as ColorButton;
            menuItemSelectedTextColor = Find("IDC_MenuItemSelectedText", true) as ColorButton;
            resourceKey.Add(new SkinSet("_MenuBarItem.Icon.Default", KeyType.brush, menuItemTextColor, true));
            resourceKey.Add(new SkinSet("_MenuBarItem.Text.Default", KeyType.brush, menuItemTextColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Text.Hover", KeyType.brush, menuItemHoverTextColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Text.Checked", KeyType.brush, menuItemSelectedTextColor, false));

            ColorButton menuFrameColor = Find("IDC_TitleFrameLine", true) as ColorButton;
            resourceKey.Add(new SkinSet("_MenuBar.Tab.Border.Default", KeyType.brush, menuFrameColor, false));

            ColorButton toolboxFrameColor = Find("IDC_FrameInLine", true) as ColorButton;
            resourceKey.Add(new SkinSet("_ToolBox.Border.Default1", KeyType.brush, toolboxFrameColor, false));
            toolBoxBgColor = Find("IDC_ToolBoxColor", true) as ColorButton;
            // toolBoxBgColor feeds seven keys. Only _ToolBar.Background.Default has IsSub false,
            // so that key alone sets the color the button shows.
            resourceKey.Add(new SkinSet("_ToolBox.Border.Default2", KeyType.brush, toolBoxBgColor, true));
            resourceKey.Add(new SkinSet("_MenuBar.Tab.Background.Default", KeyType.brush, toolBoxBgColor, true));
            resourceKey.Add(new SkinSet("_ToolBox.Background.Default", KeyType.brush, toolBoxBgColor, true));
            resourceKey.Add(new SkinSet("_ToolBar.Background.Default", KeyType.brush, toolBoxBgColor, false));
            resourceKey.Add(new SkinSet("_FrameWidow.Resize.Background", KeyType.brush, toolBoxBgColor, true));
            resourceKey.Add(new SkinSet("_StatusBar.Background.Default", KeyType.brush, toolBoxBgColor, true));
            resourceKey.Add(new SkinSet("_Workspace.Panel.Background.Default", KeyType.brush, toolBoxBgColor, true));

            ColorButton controlBgColor = Find("IDC_ControlBg", true) as ColorButton;
            ColorButton controlHoverBgColor = Find("IDC_ControlHoverBg", true) as ColorButton;
            ColorButton controlPushBgColor = Find("IDC_ControlPushBg", true) as ColorButton;
            ColorButton controlSelectedBgColor = Find("IDC_ControlSelectedBg", true) as ColorButton;
            resourceKey.Add(new SkinSet("_Button.Background.Default", KeyType.brush, controlBgColor, false));
            resourceKey.Add(new SkinSet("Control.Background.HOver", KeyType.brush, controlHoverBgColor, false));
            resourceKey.Add(new SkinSet("Control.Background.Push", KeyType.brush, controlPushBgColor, false));
            resourceKey.Add(new SkinSet("Control.Background.Checked", KeyType.brush, controlSelectedBgColor, false));

            ColorButton controlBorderColor = Find("IDC_ControlBorder", true) as ColorButton;
            ColorButton controlHoverBorderColor = Find("IDC_ControlBorderHover", true) as ColorButton;
            ColorButton controlFocusBorderColor = Find("IDC_ControlBorderFocus", true) as ColorButton;
            resourceKey.Add(new SkinSet("_ToolBoxGallery.Border.Default", KeyType.brush, controlBorderColor, true));
            resourceKey.Add(new SkinSet("Control.Border.Default", KeyType.brush, controlBorderColor, false));
            resourceKey.Add(new SkinSet("Control.Border.HOver", KeyType.brush, controlHoverBorderColor, false));

            // Push and checked borders reuse the hover border button and are never read back.
            resourceKey.Add(new SkinSet("Control.Border.Push", KeyType.brush, controlHoverBorderColor, true));
            resourceKey.Add(new SkinSet("Control.Border.Checked", KeyType.brush, controlHoverBorderColor, true));
            resourceKey.Add(new SkinSet("Control.Border.Focus", KeyType.brush, controlFocusBorderColor, false));

            ColorButton controlIconColor = Find("IDC_ControlText", true) as ColorButton;
            ColorButton controlHoverIconColor = Find("IDC_ControlTextHover", true) as ColorButton;
            resourceKey.Add(new SkinSet("Control.Icon.Default", KeyType.brush, controlIconColor, true));
            resourceKey.Add(new SkinSet("Control.Icon.HOver", KeyType.brush, controlHoverIconColor, true));

            resourceKey.Add(new SkinSet("Control.Text.Default", KeyType.brush, controlIconColor, false));
            resourceKey.Add(new SkinSet("Control.Text.Default2", KeyType.brush, controlIconColor, true));
            resourceKey.Add(new SkinSet("Control.Text.HOver", KeyType.brush, controlHoverIconColor, false));
            resourceKey.Add(new SkinSet("Control.Text.Push", KeyType.brush, controlHoverIconColor, true));
            resourceKey.Add(new SkinSet("Control.Text.Checked", KeyType.brush, controlHoverIconColor, true));

            ColorButton separatorColor = Find("IDC_Separator", true) as ColorButton;
            // An entry with no button always receives a transparent white brush from
            // SetResourceDic, because its ColorButton is null.
            resourceKey.Add(new SkinSet("_Separator.Border.Default2", KeyType.brush, null, true));
            resourceKey.Add(new SkinSet("_Separator.Border.Default", KeyType.brush, separatorColor, false));

            ColorButton titleSeparatorColor = Find("IDC_TitleSeparator", true) as ColorButton;
            resourceKey.Add(new SkinSet("_Separator.Border.Default.TitleBar", KeyType.brush, titleSeparatorColor, false));

            ColorButton workTitleColor = Find("IDC_WorkspaceTitleText", true) as ColorButton;
            resourceKey.Add(new SkinSet("_Workspace.Title.Text.Default", KeyType.brush, workTitleColor, false));

            documentBgColor = Find("IDC_DocumentBackgroundColor", true) as ColorButton;
            resourceKey.Add(new SkinSet("Document.Background.Default", KeyType.brush, documentBgColor, false));

            // Missing pickers are skipped, so fewer than six may be wired.
            colorPickers.Clear();
            {
                int colorPickerCount = 6;
                for (int i = 1; i <= colorPickerCount; ++i)
                {
                    ColorPicker cp = Find("IDC_ColorPicker" + i.ToString(), true) as ColorPicker;
                    if (cp == null)
                        continue;

                    colorPickers.Add(cp);
                    cp.CurrentColorChanged += colorPicker_CurrentColorChanged;
                }
            }
            // Two fill-empty buttons, each of which clears the color of the ColorButton it sits
            // in.
            emptyButtons.Clear();
            {
                int colorPickerCount = 2;
                for (int i = 1; i <= colorPickerCount; ++i)
                {
                    Button cp = Find("IDC_FillEmpty" + i.ToString(), true) as Button;
                    if (emptyButtons == null)
                        continue;

                    emptyButtons.Add(cp);
                    cp.Commanding += emptyButton_Commanding;
                }
            }
            // Initial button values come from the skin manager's live dictionary, not from
            // previousSkinDic.
            SetColorButtons(Engine.SkinManager.Dic);
        }
        /// <summary>
        /// An empty text leaves the current preview unchanged.
        /// </summary>
        private void imageFileName_Commanding(object sender, EventArgs e)
        {
            if (imageFileName.Text != "")
            {
                previewImage.Image = new Image(Engine, imageFileName.Text);
            }
        }
        /// <summary>
        /// Shows an open-file dialog with a filter string from the string manager. On confirmation
        /// it puts the chosen path into the edit box and loads it as the preview.
        /// </summary>
        private void insertPicture_Commanding(object sender, EventArgs e)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.DefaultExt = ".png";
            fileDlg.Filter = Engine.StringManager.GetString("IDS_OpenFillOverlayFileFilter", false);

            bool? result = fileDlg.ShowDialog();
            if (result == true)
            {
                imageFileName.Text = fileDlg.FileName;
                previewImage.Image = new Image(Engine, fileDlg.FileName);
            }
        }
        /// <summary>
        /// Encodes a single PNG frame; FileMode.Create overwrites an existing file at filePath.
        /// </summary>
        public void SaveImageToFile(BitmapSource image, string filePath)
        {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
            {
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(image));
                encoder.Save(fileStream);
            }
        }
        /// <summary>
        /// Returns false when the combo or its text is missing. If a built-in (ExeDir) skin is
        /// selected and ChangedDic reports edits, the user must pick a new name. Accepting adds an
        /// AppDataDir entry and selects it, so OnOK saves under that name, and returns true.
        /// Declining returns false. Unedited or user skins return true.
        /// </summary>
        protected override bool OnCheckValidateValue()
        {
            if (skinNameCombo != null && skinNameCombo.Text != null)
            {
                if (((SkinFileData)skinNameCombo.GetSelectedItem()).DirType == DirType.ExeDir && ChangedDic(originDic))
                {
                    AddSkinDlg addSkinDlg = new AddSkinDlg(Engine);
                    addSkinDlg.SetOwner(this);
                    addSkinDlg.FileNameCombo = skinNameCombo;
                    addSkinDlg.ExplainText = Engine.StringManager.GetString("IDS_NotSaveName", false);
                    bool? result = addSkinDlg.ShowDialog();

                    if (result == true)
                    {
                        skinNameCombo.Add(new SkinFileData(addSkinDlg.FileName, DirType.AppDataDir));
                        skinNameCombo.SelectedIndex = skinNameCombo.GetItemIndex(addSkinDlg.FileName);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Writes the button colors into previousSkinDic, serializes it under the combo text, makes
        /// that the skin name, saves any preview image, then switches the frame. originSkinName is
        /// updated before base.OnOK so that the ChangeSkin call in OnClosed re-applies the saved
        /// skin instead of the one active at open.
        /// </summary>
        protected override void OnOK()
        {
            SetResourceDic(previousSkinDic);
            Engine.SkinManager.SkinToXml(skinNameCombo.Text, previousSkinDic);
            Engine.PathManager.SkinName = skinNameCombo.Text;
            if (previewImage.Image != null)
            {
                // The image is always written as toolbox_background.png under the skin image path.
                previewImage.Image.SavePng(Engine.PathManager.SkinImagePath + "\\toolbox_background.png");
            }

            Engine.FrameSite.ChangeSkin(((SkinFileData)skinNameCombo.GetSelectedItem()).Caption, false);
            Engine.SkinManager.IsSkinChanged = true;
            originSkinName = ((SkinFileData)skinNameCombo.GetSelectedItem()).Caption;
            base.OnOK();
        }
        /// <summary>
        /// Discards previews by switching back to the skin active when the dialog opened or last
        /// saved.
        /// </summary>
        protected override void OnCancel()
        {
            Engine.FrameSite.ChangeSkin(originSkinName, false);
            base.OnCancel();
        }
        protected override void OnClosed()
        {
            Engine.FrameSite.ChangeSkin(originSkinName, false);
            base.OnClosed();
        }
        /// <summary>
        /// Builds a fresh dictionary from the default skin XAML, merges the skin XAML code into it
        /// and makes it live. UpdateDic then layers the button values on top, and ChangeSkin(null)
        /// re-applies the live dictionary before the frame is activated again.
        /// </summary>
        private void ApplyBtn_Commanding(object sender, EventArgs e)
        {
            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(doc.NameTable);
            ResourceDictionary pas = Engine.SkinManager.CreateResourceDic(Engine.PathManager.DefaultSkinXamlPath);

            Engine.SkinManager.MergedSkinXamlCode(pas);
            Engine.SkinManager.SetDic(pas);

            UpdateDic(doc, nsMgr);
            Engine.FrameSite.ChangeSkin(null, false);
            Engine.FrameSite.CurrentFrame.Activate();
        }
        /// <summary>
        /// After a new name is accepted, the add button and the combo are both disabled, so the new
        /// skin stays selected for the rest of this dialog session.
        /// </summary>
        private void skinAdd_Commanding(object sender, EventArgs e)
        {
            AddSkinDlg addSkinDlg = new AddSkinDlg(Engine);
            addSkinDlg.SetOwner(this);
            addSkinDlg.FileNameCombo = skinNameCombo;
            bool? result = addSkinDlg.ShowDialog();

            if (result == true)
            {
                skinNameCombo.Add(new SkinFileData(addSkinDlg.FileName, DirType.AppDataDir));
                skinNameCombo.SelectedIndex = skinNameCombo.GetItemIndex(addSkinDlg.FileName);
                skinAdd.IsEnabled = false;
                skinNameCombo.IsEnabled = false;
            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// Chooses the user or built-in file path by the entry's DirType and previews the skin on
        /// the frame. It then reloads previousSkinDic and the originDic baseline from that file and
        /// clears the image fields. The buttons are refilled from the skin manager's live
        /// dictionary after the switch.
        /// </summary>
        private void skinNameCombo_Commanding(object sender, EventArgs e)
        {
            string filePath = "";
            if (((SkinFileData)skinNameCombo.GetSelectedItem()).DirType == DirType.AppDataDir)
            {
                filePath = Engine.PathManager.GetUserSkinFilePath(((SkinFileData)skinNameCombo.GetSelectedItem()).Caption);
            }
            else
            {
                filePath = Engine.PathManager.GetSkinFilePath(((SkinFileData)skinNameCombo.GetSelectedItem()).Caption);
            }
            Engine.FrameSite.ChangeSkin(((SkinFileData)skinNameCombo.GetSelectedItem()).Caption, false);
            previousSkinDic = MakeResourceDic(filePath, previousSkinDic);
            previewImage.Image = null;
            imageFileName.Text = "";

            ResourceDictionary dic = Engine.SkinManager.CreateResourceDic(filePath);
            originDic = dic;
            SetColorButtons(Engine.SkinManager.Dic);
        }
        /// <summary>
        /// If loading the default skin throws, nothing changes. Otherwise the defaults are attached
        /// as a merged dictionary of previousSkinDic, so SetColorButtons can find default values
        /// through it.
        /// </summary>
        private void defaultColor_Commanding(object sender, EventArgs e)
        {
            ResourceDictionary tempDic = null;
            try
            {
                tempDic = Engine.SkinManager.CreateResourceDic(Engine.PathManager.DefaultSkinXamlPath);
            }
            catch (Exception)
            {
                return;
            }
            if (tempDic == null)
            {
                tempDic = new ResourceDictionary();
            }
            if (previousSkinDic != null)
            {
                previousSkinDic.MergedDictionaries.Add(tempDic);
                SetColorButtons(previousSkinDic);
            }
        }
        /// <summary>
        /// On the default skin path it returns a new empty dictionary and ignores the argument. A
        /// missing file returns null. A parse failure is swallowed and the passed-in dictionary is
        /// returned. A parsed root that is not a ResourceDictionary yields null through the as
        /// cast.
        /// </summary>
        private ResourceDictionary MakeResourceDic(string xamlFilePath, ResourceDictionary resourceDic)
        {
            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(doc.NameTable);
            if (xamlFilePath.Equals(Engine.PathManager.DefaultSkinXamlPath))
            {
                resourceDic = new ResourceDictionary();
            }
            else
            {
                try
                {
                    if (File.Exists(xamlFilePath))
                    {
                        doc.Load(xamlFilePath);

                        resourceDic = XamlReader.Parse(doc.InnerXml) as ResourceDictionary;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception)
                {
                }
            }
            return resourceDic;
        }
        /// <summary>
        /// The picker sits two levels below its ColorButton, so Parent.Parent is checked before its
        /// color is copied into that button.
        /// </summary>
        private void colorPicker_CurrentColorChanged(object sender, EventArgs e)
        {
            ColorPicker colorPicker = sender as ColorPicker;
           
            if (colorPicker.Parent != null && colorPicker.Parent.Parent is ColorButton)
            {
                ((ColorButton)colorPicker.Parent.Parent).ColorInfo = colorPicker.CurrentColor;
            }
        }
        /// <summary>
        /// The fill-empty button is a direct child of its ColorButton. Clearing ColorInfo makes
        /// SetResourceDic write a transparent brush for it, and the submenu is closed.
        /// </summary>
        private void emptyButton_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button button = sender as Talretec.Controls.Widgets.Button;
            if (button.Parent != null && button.Parent is ColorButton)
            {
                ((ColorButton)button.Parent).ColorInfo = null;
                ((ColorButton)button.Parent).IsSubmenuOpen = false;
            }
        }
        /// <summary>
        /// Only a raw Color value is read; any other value leaves the button unchanged.
        /// </summary>
        private void GetColor(ColorButton colorButton, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key) && dic[key] is Color)
            {
                colorButton.ColorInfo = new ColorInfo((Color)dic[key]);
            }
        }
        /// <summary>
        /// An alpha of 0 maps to a null ColorInfo. This matches SetResourceDic, which writes
        /// ARGB(0,255,255,255) for a null color, so a cleared button round-trips as cleared. A null
        /// button is skipped.
        /// </summary>
        private void GetSolidBrushColor(ColorButton colorButton, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key) && dic[key] is SolidColorBrush && colorButton != null)
            {
                if (((SolidColorBrush)dic[key]).Color.A == 0)
                {
                    colorButton.ColorInfo = null;
                    return;
                }
                colorButton.ColorInfo = new ColorInfo(((SolidColorBrush)dic[key]).Color);
            }
        }
        /// <summary>
        /// Uses the second gradient stop's color. With fewer than two stops the button keeps its
        /// previous value.
        /// </summary>
        private void GetLinearGradientBrushColor(ColorButton colorButton, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key) && dic[key] is LinearGradientBrush)
            {
                if (((LinearGradientBrush)dic[key]).GradientStops.Count > 1)
                {
                    colorButton.ColorInfo = new ColorInfo(((LinearGradientBrush)dic[key]).GradientStops[1].Color);
                }
            }
        }
        /// <summary>
        /// Shows the brush's image in the label. The file name box is filled from the UriSource
        /// path of the Image.ToolBoxImage entry.
        /// </summary>
        private void GetImageBrush(Label label, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key) && dic[key] is ImageBrush
                && ((ImageBrush)dic[key]).ImageSource != null)
            {
                label.Image = new Image(Engine, ((ImageBrush)dic[key]).ImageSource as BitmapSource, null);
                if (((BitmapImage)dic["Image.ToolBoxImage"]) != null)
                {
                    this.imageFileName.Text = ((BitmapImage)dic["Image.ToolBoxImage"]).UriSource.AbsolutePath;
                }
            }
        }
        /// <summary>
        /// Overwrites an existing double value at key with height; it does nothing if the key is
        /// absent or holds another type.
        /// </summary>
        private void GetDouble(double height, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key) && dic[key] is double)
            {
                dic[key] = height;
            }
        }
        /// <summary>
        /// Overwrites an existing Thickness value at key; it does nothing otherwise.
        /// </summary>
        private void GetBorderThickness(Thickness thickness, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key) && dic[key] is Thickness)
            {
                dic[key] = thickness;
            }
        }
        /// <summary>
        /// Starts from the current skin file (settingTemp is replaced by MakeResourceDic's return),
        /// overwrites it with the button colors, and makes sure both toolbox image keys exist
        /// before the skin manager updates them. The result is layered onto the live dictionary and
        /// the buttons are refreshed from it.
        /// </summary>
        void UpdateDic(XmlDocument doc, XmlNamespaceManager nsMgr)
        {
            ResourceDictionary settingTemp = new ResourceDictionary();
            settingTemp = MakeResourceDic(Engine.PathManager.SkinXamlPath, settingTemp);
            SetResourceDic(settingTemp);
            if (!settingTemp.Contains("Image.ToolBoxImage"))
            {
                // The path text is stored so the key exists before UpdateBitmapImage is called on
                // it.
                settingTemp.Add("Image.ToolBoxImage", imageFileName.Text);
            }
            Engine.SkinManager.UpdateBitmapImage(settingTemp, "Image.ToolBoxImage", imageFileName.Text);


            if (!settingTemp.Contains("ImageBrush.ToolBoxImage"))
            {
                // A new brush draws the preview image unstretched and right-aligned; with no
                // preview its ImageSource stays null.
                ImageBrush img = new ImageBrush();
                img.Stretch = Stretch.None;
                img.AlignmentX = AlignmentX.Right;
                if (previewImage.Image != null)
                {
                    img.ImageSource = previewImage.Image.Source;
                }
                settingTemp.Add("ImageBrush.ToolBoxImage", img);
            }
            Engine.SkinManager.UpdateImageBrush(settingTemp, "ImageBrush.ToolBoxImage", "Image.ToolBoxImage");
            // In WPF a later merged dictionary wins over earlier ones for the same key, so these
            // edits override the base values set by ApplyBtn_Commanding.
            Engine.SkinManager.Dic.MergedDictionaries.Add(settingTemp);
            SetColorButtons(Engine.SkinManager.Dic);
        }
        /// <summary>
        /// A ResourceDictionary indexer yields null for an absent key, so missing keys and
        /// unsupported value types leave their button unchanged. Values are dispatched by type:
        /// solid brush, raw Color, or linear gradient.
        /// </summary>
        private void SetColorButtons(ResourceDictionary dic)
        {
            foreach (SkinSet skinset in resourceKey)
            {
                if (skinset.IsSub == false)
                {
                    if (dic[skinset.Key] is SolidColorBrush)
                    {
                        GetSolidBrushColor(skinset.ColorButton, dic, skinset.Key);
                    }
                    else if (dic[skinset.Key] is Color)
                    {
                        GetColor(skinset.ColorButton, dic, skinset.Key);
                    }
                    else if (dic[skinset.Key] is LinearGradientBrush)
                    {
                        GetLinearGradientBrushColor(skinset.ColorButton, dic, skinset.Key);
                    }
                }
            }
            GetImageBrush(previewImage, dic, "ImageBrush.ToolBoxImage");
        }
        /// <summary>
        /// Each brush key gets a solid brush of its button's ARGB value. A missing button or
        /// cleared color gets transparent white. Color keys get the raw ARGB color. Non-built-in
        /// skins also receive _MenuBar.Tab.Height set to 1.0.
        /// </summary>
        private void SetResourceDic(ResourceDictionary dic)
        {
            foreach (SkinSet skinset in resourceKey)
            {
                if (skinset.Type == KeyType.brush)
                {
                    if (skinset.ColorButton == null || skinset.ColorButton.ColorInfo == null)
                    {
                        Engine.SkinManager.AddResourceDicAttribute(dic, skinset.Key, new SolidColorBrush(Color.FromArgb((byte)0, (byte)255, (byte)255, (byte)255)));
                    }
                    else
                    {
                        Engine.SkinManager.AddResourceDicAttribute(dic, skinset.Key, new SolidColorBrush(skinset.ColorButton.ColorInfo.ArgbValue));
                    }
                }
                else if (skinset.Type == KeyType.color)
                {
                    Engine.SkinManager.AddResourceDicAttribute(dic, skinset.Key, skinset.ColorButton.ColorInfo.ArgbValue);
                }
            }
            if (((SkinFileData)skinNameCombo.GetSelectedItem()).DirType != DirType.ExeDir)
            {
                Engine.SkinManager.AddResourceDicAttribute(dic, "_MenuBar.Tab.Height", 1.0);
            }
        }
        /// <summary>
        /// Returns true at the first difference. Sub keys and keys absent from dic are skipped.
        /// Example: a cleared button against a stored brush with alpha 0 is unchanged; a button of
        /// #FFFF0000 against a SolidColorBrush of #FFFF0000 is unchanged; any button against a
        /// stored gradient brush counts as changed. After the keys, the toolbox image is compared.
        /// </summary>
        private bool ChangedDic(ResourceDictionary dic)
        {
            foreach (SkinSet skinset in resourceKey)
            {
                if (skinset.IsSub == true)
                    continue;
                if (dic.Contains(skinset.Key) == false)
                    continue;
                if (skinset.Type == KeyType.brush)
                {
                    if (skinset.ColorButton.ColorInfo == null)
                    {
                        if (dic[skinset.Key] is SolidColorBrush && ((SolidColorBrush)dic[skinset.Key]).Color.A == 0)
                        {
                            continue;
                        }
                        return true;
                    }
                    else if (dic[skinset.Key] is SolidColorBrush && skinset.ColorButton.ColorInfo.ArgbValue.Equals(((SolidColorBrush)dic[skinset.Key]).Color))
                    {
                        continue;
                    }
                    return true;
                }
                else if (skinset.Type == KeyType.color)
                {
                    if (skinset.ColorButton.ColorInfo.ArgbValue.Equals((Color)dic[skinset.Key]) == false)
                    {
                        return true;
                    }
                }
            }
            if (ChangedImage(dic))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Both sides empty means unchanged. A preview whose Source equals the stored brush's
        /// ImageSource under object.Equals is unchanged. Any other combination, such as a stored
        /// image with no preview, counts as changed.
        /// </summary>
        private bool ChangedImage(ResourceDictionary dic)
        {
            System.Windows.Media.ImageBrush toolBoxBrush = dic["ImageBrush.ToolBoxImage"] as System.Windows.Media.ImageBrush;
            if (previewImage.Image == null && (toolBoxBrush == null || toolBoxBrush.ImageSource == null))
            {
                return false;
            }
            if (previewImage.Image != null && object.Equals(previewImage.Image.Source, toolBoxBrush == null ? null : (BitmapSource)toolBoxBrush.ImageSource))
            {
                return false;
            }
            return true;
        }
    }
}
