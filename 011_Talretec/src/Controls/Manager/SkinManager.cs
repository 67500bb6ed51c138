/*
 * Builds the application-wide WPF resource dictionary that carries skin styles, colours, images
 * and fonts, and hands out cached skin images. Reading Dic builds the dictionary on first use
 * through InitInternal. InitInternal_NoFrame picks either the default skin or a user skin file
 * plus the app skin file, then installs the result as Application.Current.Resources, and
 * InitInternal points every frame window at it. SetDefaultSkin ends in MergedSkinXamlCode, which
 * layers culture, touch, high-contrast, font and tooltip resources on top. ChangeUserSkin and
 * ChangeTouchSkin rebuild by calling Init and then InitInternal. GetImage keeps a ref-counted
 * cache of Image objects, which Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using Talretec.Controls.Views;
using Talretec.Util;

namespace Talretec.Controls.Manager
{
    public sealed class SkinManager : IDisposable
    {
        /// <summary>
        /// Supplies PathManager, FrameSite and ImageManager to every build step; Dispose sets it to
        /// null.
        /// </summary>
        private Engine Engine { get; set; }

        /// <summary>
        /// Null means not built yet. Init resets it to null, and InitInternal_NoFrame replaces it
        /// with a fresh instance.
        /// </summary>
        private ResourceDictionary dic = null;
        public ResourceDictionary Dic
        {
            get
            {
                // The first read after construction or after Init triggers a full build, including
                // reassigning every frame window's Dic.
                if (dic == null)
                {
                    InitInternal();
                }

                return dic;
            }
        }

        public static readonly string DramezaTheme = "Drameza2016";
        public static readonly string LightGrayTheme = "LightGrayTheme";
        public static readonly string DarkTheme = "DarkTheme";

        /// <summary>
        /// When true, MergedSkinXamlCode merges the touch skin dictionary. ChangeTouchSkin flips it
        /// and rebuilds; setting it directly takes effect only on the next build.
        /// </summary>
        public bool IsTouch { get; set; }

        public bool IsSkinChanged { get; set; }

        public SkinManager(Engine controlEngine)
        {
            this.Engine = controlEngine;

            IsTouch = false;
        }

        #region IDisposable 구현

        /// <summary>
        /// Created on the first GetImage call. It is keyed by the exact string the caller passed,
        /// and each hand-out raises that entry's RefCount by one.
        /// </summary>
        private Dictionary<string, Image> skinImages = null;
        private bool disposed = false;

        public void Dispose()
        {
            this.Dispose(true);
        }
        /// <summary>
        /// The disposed flag turns every call after the first into a no-op.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (skinImages != null)
                {
                    foreach (Image image in skinImages.Values)
                    {
                        // Each cached image's count is forced to zero before it is disposed,
                        // whatever callers still hold it.
                        image.RefCount = 0;
                        image.Dispose();
                    }
                    skinImages = null;
                }

                Engine = null;
            }

            disposed = true;
        }

        #endregion 

        /// <summary>
        /// Only drops the built dictionary; isExternalUse (Engine.Init passes false) is not read.
        /// The next Dic access or InitInternal call rebuilds it from the current path settings.
        /// </summary>
        public void Init(bool isExternalUse = false)
        {
            if (dic != null)
            {
                dic = null;
            }
        }
        public void InitInternal()
        {
            // The dictionary is built and installed as application resources first, so the frame
            // loop below hands each window the new dictionary.
            InitInternal_NoFrame();

            // A null result from GetFrames just skips the frame update.
            Dictionary<string, Controls.Views.FrameWindow> dicFrames = Engine.FrameSite.GetFrames();
            if (dicFrames != null)
            {
                foreach (FrameWindow window in dicFrames.Values)
                {
                    window.Dic = Application.Current.Resources;
                }
            }
        }
        public void InitInternal_NoFrame()
        {
            dic = new ResourceDictionary();
            // The default skin is used when the skin path equals the default path and high
            // contrast is off, or when the skin file does not exist. Example: with high contrast
            // on and the default path selected, the else branch loads the default file as a user
            // skin, if that file exists.
            if ((Engine.PathManager.SkinXamlPath.Equals(Engine.PathManager.DefaultSkinXamlPath) && !SystemParameters.HighContrast) || !File.Exists(Engine.PathManager.SkinXamlPath))
            {
                SetDefaultSkin();
            }
            else
            {
                // CreateResourceDic first runs SetDefaultSkin on dic. So dic already holds the app
                // skin and the MergedSkinXamlCode layers before the user and app skin dictionaries
                // are merged here.
                ResourceDictionary sourceDic = CreateResourceDic(Engine.PathManager.SkinXamlPath);
                ResourceDictionary languageDic = LoadDictionary(Engine.PathManager.AppSkinXamlPath);

                // BeginInit/EndInit batch the merges so the dictionary reports one change instead
                // of one per add.
                dic.BeginInit();

                if (sourceDic != null)
                {
                    dic.MergedDictionaries.Add(sourceDic);
                }

                if (languageDic != null)
                {
                    dic.MergedDictionaries.Add(languageDic);
                }

                dic.EndInit();
            }

            // Both branches end here, so the application always switches to the dictionary just
            // built.
            Application.Current.Resources = dic;
        }

        public void SetDefaultSkin()
        {
            try
            {
                // SetDefaultSkin is public, so it can run before any build; in that case it
                // creates the dictionary itself.
                if (dic == null)
                {
                    dic = new ResourceDictionary();
                }
                else
                {
                    dic.Clear();
                }

                ResourceDictionary languageDic = new ResourceDictionary();

                // Assigning Source loads the relative pack resource at once. If the app skin
                // resource cannot be loaded, the catch below falls back to the skin URI.
                languageDic.Source = new Uri(Engine.PathManager.AppSkinXamlUri, UriKind.Relative);

                dic.BeginInit();

                if (languageDic != null)
                {
                    dic.MergedDictionaries.Add(languageDic);
                }

                dic.EndInit();

            }
            catch
            {
                // Fallback: the whole dictionary is loaded from SkinXamlUri instead of merging the
                // app skin.
                dic.Source = new Uri(Engine.PathManager.SkinXamlUri, UriKind.Relative);
            }
            // Runs after both the normal path and the fallback, so the culture, touch,
            // high-contrast, font and tooltip layers are always added.
            MergedSkinXamlCode(dic);
        }

        /// <summary>
        /// Returns null only when the path is a file URI whose file is missing. If loading the
        /// source throws, it returns an empty dictionary. A relative path makes new Uri throw, and
        /// that exception escapes the method.
        /// </summary>
        public ResourceDictionary LoadDictionary(string fileName)
        {
            ResourceDictionary resultDic = new ResourceDictionary();

            string path = fileName;
            Uri uri = new Uri(path);
            if (uri.IsFile && !File.Exists(path))
            {
                return null;
            }

            try
            {
                resultDic.Source = uri;

                return resultDic;
            }
            catch
            {
            }

            return resultDic;
        }

        /// <summary>
        /// Side effect: resets dic to the default skin before loading the user skin. The caller
        /// then merges the returned dictionary on top.
        /// </summary>
        public ResourceDictionary CreateResourceDic(string UserSkinPath)
        {
            SetDefaultSkin();

            ResourceDictionary tempSourceResource = LoadDictionary(UserSkinPath);

            return tempSourceResource;
        }
        /// <summary>
        /// Going through the Dic property builds the dictionary first if needed. Only merged
        /// dictionaries are replaced; entries stored directly in Dic stay.
        /// </summary>
        public void SetDic(ResourceDictionary resultDic)
        {
            Dic.BeginInit();
            Dic.MergedDictionaries.Clear();
            Dic.MergedDictionaries.Add(resultDic);
            Dic.EndInit();
        }
        /// <summary>
        /// XmlDocument to ResourceDictionary
        /// </summary>
        public ResourceDictionary XmlToDic(XmlDocument source)
        {
            try
            {
                // Returns null when the parsed root is not a ResourceDictionary, and an empty
                // dictionary when parsing throws.
                return XamlReader.Parse(source.InnerXml) as ResourceDictionary;
            }
            catch (Exception)
            {
                return new ResourceDictionary();
            }
        }

        /// <summary>
        /// Overlays keyed elements from the file at path onto resultSkinDoc. Each child element of
        /// the file's first node that has an x:Key replaces the first element anywhere in
        /// resultSkinDoc with the same key, or is appended to the root if none matches. nsMgr must
        /// map the x prefix for the XPath lookup.
        /// </summary>
        public void MergedSkinFile(XmlDocument resultSkinDoc, XmlNamespaceManager nsMgr, string path)
        {
            if (File.Exists(path))
            {
                try
                {
                    XmlDocument tempResultDoc = new XmlDocument();
                    // A null resolver stops Load from fetching external DTDs or entities.
                    tempResultDoc.XmlResolver = null;
                    tempResultDoc.Load(path);

                    // FirstChild must be the root element. If the file starts with an XML
                    // declaration or a comment, FirstChild is that node, its child count is 0, and
                    // nothing is merged.
                    if (tempResultDoc.FirstChild != null && tempResultDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        XmlAttribute tempAttrKey = null;
                        XmlNode tempFindNode = null;
                        StringBuilder tempAttrKeyXPathString = new StringBuilder();

                        foreach (XmlNode node in tempResultDoc.FirstChild.ChildNodes)
                        {
                            if (node.NodeType == XmlNodeType.Element)
                            {
                                tempAttrKey = node.Attributes["x:Key"];
                                if (tempAttrKey != null)
                                {
                                    tempAttrKeyXPathString.Clear();
                                    // The key is inserted into the XPath as-is. A key that
                                    // contains an apostrophe yields an invalid expression, and the
                                    // catch then ends the merge.
                                    tempAttrKeyXPathString.AppendFormat("//*[@x:Key='{0}']", tempAttrKey.Value);
                                    tempFindNode = resultSkinDoc.SelectSingleNode(tempAttrKeyXPathString.ToString(), nsMgr);

                                    if (tempFindNode != null)
                                    {
                                        // ImportNode makes a deep copy owned by resultSkinDoc,
                                        // because nodes cannot move between documents.
                                        // ReplaceChild requires the match to be a direct child of
                                        // the root; a deeper match throws, and the catch ends the
                                        // merge.
                                        resultSkinDoc.FirstChild.ReplaceChild(resultSkinDoc.ImportNode(node, true), tempFindNode);
                                    }
                                    else
                                    {
                                        resultSkinDoc.FirstChild.AppendChild(resultSkinDoc.ImportNode(node, true));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Layers are added in order: wide-font culture, image reload, touch, high contrast, fonts,
        /// tooltip. WPF searches direct entries before merged dictionaries and the last merged
        /// dictionary first, so the tooltip dictionary outranks the earlier merges and the direct
        /// high-contrast and font entries outrank all of them.
        /// </summary>
        public void MergedSkinXamlCode(ResourceDictionary resultDic)
        {
            // Only the my-MM culture gets the wide skin dictionary.
            if (Engine.PathManager.CultureName == "my-MM")
            {
                try
                {
                    ResourceDictionary mergeDic = new ResourceDictionary();

                    mergeDic.Source = new Uri("Talretec.Foundation.UI;component/Themes/Skin/skin_wide.xaml", UriKind.Relative);
                    resultDic.MergedDictionaries.Add(mergeDic);

                }
                catch (Exception)
                {

                }
            }

            // Runs before the touch and high-contrast layers are added.
            UpdateImageResources(resultDic);

            if (IsTouch)
            {
                try
                {
                    ResourceDictionary mergeDic = new ResourceDictionary();

                    mergeDic.Source = new Uri("Talretec.Foundation.UI;component/Themes/Skin/skin_touch.xaml", UriKind.Relative);
                    resultDic.MergedDictionaries.Add(mergeDic);
                }
                catch (Exception)
                {

                }
            }

            if (SystemParameters.HighContrast)
            {
                UpdateHighContrastResources(resultDic);
            }

            ProfileUtil.Begin($"SkinManager::MergedSkinXamlCode - UpdateImageResources");
            ProfileUtil.End($"SkinManager::MergedSkinXamlCode - UpdateImageResources");

            ProfileUtil.Begin($"SkinManager::MergedSkinXamlCode - FontFamilyName");
            try
            {
                // The font family is looked up per culture. For example, culture ko-KR reads key
                // FontFamilyName.ko-KR, which must hold a string or familyName becomes null.
                string fontFamilyNameString = "FontFamilyName." + this.Engine.PathManager.CultureName;
                string familyName = resultDic[fontFamilyNameString] as string;
                string fontsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
                // If an EUDC font file exists in the Windows Fonts folder, it is appended as a
                // fallback family.
                if (File.Exists(fontsFolder + "\\EUDC.TTE") || File.Exists(fontsFolder + "\\EUDC.TTF"))
                {
                    var s1 = "file://" + fontsFolder.Replace("\\", "/").Replace(":", ":/") + "/#EUDC";
                    familyName += "," + s1;
                }

                FontFamily newFontFamily = null;
                if (!string.IsNullOrEmpty(familyName))
                {
                    newFontFamily = new FontFamily(familyName);
                }


                if (newFontFamily != null)
                {
                    Engine.FrameSite.CurrentFontFamily = newFontFamily;

                    // Add throws if a key is already present. The catch then skips the remaining
                    // keys, but CurrentFontFamily has already been set.
                    resultDic.Add(SystemFonts.CaptionFontFamilyKey, newFontFamily);
                    resultDic.Add(SystemFonts.IconFontFamilyKey, newFontFamily);
                    resultDic.Add(SystemFonts.MenuFontFamilyKey, newFontFamily);
                    resultDic.Add(SystemFonts.MessageFontFamilyKey, newFontFamily);
                    resultDic.Add(SystemFonts.SmallCaptionFontFamilyKey, newFontFamily);
                    resultDic.Add(SystemFonts.StatusFontFamilyKey, newFontFamily);
                }
                else
                {
                    // When no family name is found, frames use the system caption font and no font
                    // keys are added.
                    this.Engine.FrameSite.CurrentFontFamily = SystemFonts.CaptionFontFamily;
                }
            }
            catch (Exception)
            {

            }
            ProfileUtil.End($"SkinManager::MergedSkinXamlCode - FontFamilyName");

            ProfileUtil.Begin($"SkinManager::MergedSkinXamlCode - tooltip");
            try
            {
                ResourceDictionary mergeDic = new ResourceDictionary();

                mergeDic.Source = new Uri("Talretec.Foundation.UI;component/Themes/ToolTip.xaml", UriKind.Relative);
                resultDic.MergedDictionaries.Add(mergeDic);
            }
            catch (Exception)
            {

            }
            ProfileUtil.End($"SkinManager::MergedSkinXamlCode - tooltip");
        }

        public void ChangeUserSkin(string skinName)
        {
            Engine.PathManager.SkinName = skinName;

            Init();

            InitInternal();
        }

        public void ChangeTouchSkin(bool isTouch)
        {
            if (IsTouch != isTouch)
            {
                IsTouch = isTouch;

                Init();

                InitInternal();
            }
        }

        /// <summary>
        /// Stores direct entries that override the same keys from every merged skin. The numbered
        /// and No_ keys and the Icon_ keys receive Color values, while the Control.* and list-item
        /// keys receive brushes.
        /// </summary>
        private void UpdateHighContrastResources(ResourceDictionary resourceDictionary)
        {
            resourceDictionary["No0"] = SystemColors.ControlColor;
            resourceDictionary["No1"] = SystemColors.ControlColor;
            resourceDictionary["No2"] = SystemColors.ControlColor;
            resourceDictionary["No3"] = SystemColors.ControlDarkColor;
            resourceDictionary["No4"] = SystemColors.WindowFrameColor;
            resourceDictionary["No5"] = SystemColors.ControlDarkColor;
            resourceDictionary["No6"] = SystemColors.ControlDarkColor;
            resourceDictionary["No7"] = SystemColors.ActiveBorderColor;
            resourceDictionary["No8"] = SystemColors.ControlColor;
            resourceDictionary["No9"] = SystemColors.ControlTextColor;
            resourceDictionary["No10"] = SystemColors.ControlColor;
            resourceDictionary["No11"] = SystemColors.HighlightColor;
            resourceDictionary["No12"] = SystemColors.ControlColor;
            resourceDictionary["No13"] = SystemColors.ControlDarkDarkColor;
            resourceDictionary["No14"] = SystemColors.ControlColor;
            resourceDictionary["No15"] = SystemColors.ControlLightColor;
            resourceDictionary["No16"] = SystemColors.ActiveBorderColor;
            resourceDictionary["No17"] = SystemColors.ControlDarkColor;
            resourceDictionary["No18"] = SystemColors.ControlLightColor;
            resourceDictionary["No19"] = SystemColors.ControlColor;

            resourceDictionary["No_Fill"] = SystemColors.ControlColor;
            resourceDictionary["No_Fill_Hover"] = SystemColors.HighlightColor;
            resourceDictionary["No_Fill_Pressed"] = SystemColors.HighlightColor;
            resourceDictionary["No_Fill_Selected"] = SystemColors.HighlightColor;
            resourceDictionary["No_Scroll_Track"] = SystemColors.ControlColor;
            resourceDictionary["No_Scroll_Hover"] = SystemColors.HighlightColor;
            resourceDictionary["No_Text"] = SystemColors.WindowTextColor;
            resourceDictionary["No_Icon"] = SystemColors.WindowTextColor;
            resourceDictionary["No_Icon_Title"] = SystemColors.ControlTextColor;

            resourceDictionary["Icon_Gray"] = SystemColors.ControlTextColor;
            resourceDictionary["Icon_Red"] = SystemColors.HotTrackColor;
            resourceDictionary["Icon_Yellow"] = SystemColors.InfoColor;
            resourceDictionary["Icon_Green"] = SystemColors.MenuHighlightColor;
            resourceDictionary["Icon_Blue"] = SystemColors.HighlightColor;

            resourceDictionary["M1"] = SystemColors.HighlightColor;

            resourceDictionary["Control.Text.HOver"] = SystemColors.HighlightTextBrush;
            resourceDictionary["Control.Text.Push"] = SystemColors.HighlightTextBrush;
            resourceDictionary["Control.Text.Checked"] = SystemColors.HighlightTextBrush;

            resourceDictionary["Control.Icon.HOver"] = SystemColors.HighlightTextBrush;
            resourceDictionary["Control.Icon.Fixed"] = SystemColors.HighlightTextBrush;

            resourceDictionary["Control.Text.Disabled"] = SystemColors.InactiveBorderBrush;
            resourceDictionary["Control.Border.Disabled"] = SystemColors.InactiveBorderBrush;


            // One brush at 40% opacity is shared by all four list-item keys. It is not frozen.
            SolidColorBrush brush = new SolidColorBrush(SystemColors.HighlightColor);
            brush.Opacity = 0.4;

            resourceDictionary["_ListItem.Background.Hover"] = brush;
            resourceDictionary["_ListItem.Background.Push"] = brush;
            resourceDictionary["_ListItem.Background.Selected"] = brush;
            resourceDictionary["_ListItem.Background.MouseOver"] = brush;

            // An opacity of 1.0 keeps disabled content fully opaque, so only the disabled text and
            // border colours mark the disabled state.
            resourceDictionary["Opacity.Disabled"] = 1.0;
        }

        /// <summary>
        /// Keys containing .png are loaded from the ImageManager skin path. Keys containing .xaml
        /// and all other keys are read from Dic as an ImageSource. Only the .png and .xaml branches
        /// check the cache first. Any other key builds a new Image on every call and overwrites its
        /// cache entry. Returns null when no source is found.
        /// </summary>
        public Image GetImage(string keyOrFileName)
        {
            if (skinImages == null)
            {
                skinImages = new Dictionary<string, Image>();
            }

            ImageSource source = null;
            // This is a substring test, so a name such as a.png.bak also takes this branch.
            if (keyOrFileName.Contains(".png"))
            {
                if (skinImages.ContainsKey(keyOrFileName))
                {
                    skinImages[keyOrFileName].RefCount++;
                    return skinImages[keyOrFileName];
                }

                string fullPath = Engine.ImageManager.GetFullPath(keyOrFileName, ImageCategory.Skin);
                if (!string.IsNullOrEmpty(fullPath))
                {
                    // DelayCreation defers decoding until first use. Freezing makes the bitmap
                    // immutable and usable from any thread.
                    source = new BitmapImage();

                    ((BitmapImage)source).BeginInit();
                    ((BitmapImage)source).CacheOption = BitmapCacheOption.Default;
                    ((BitmapImage)source).CreateOptions = BitmapCreateOptions.DelayCreation;
                    ((BitmapImage)source).UriSource = new Uri(fullPath, UriKind.Absolute);
                    ((BitmapImage)source).EndInit();

                    if (source.CanFreeze)
                    {
                        source.Freeze();
                    }
                }
            }
            else if (keyOrFileName.Contains(".xaml"))
            {
                if (skinImages.ContainsKey(keyOrFileName))
                {
                    skinImages[keyOrFileName].RefCount++;
                    return skinImages[keyOrFileName];
                }

                // Reading Dic may trigger a full build if the dictionary was dropped by Init.
                if (Dic.Contains(keyOrFileName))
                {
                    source = Dic[keyOrFileName] as ImageSource;
                }
            }
            else
            {
                if (Dic.Contains(keyOrFileName))
                {
                    source = Dic[keyOrFileName] as ImageSource;
                }
            }

            if (source != null)
            {
                // The new entry is counted once for this caller, the same as a cache hit.
                Image image = new Image(Engine, source, keyOrFileName);
                skinImages[keyOrFileName] = image;

                skinImages[keyOrFileName].RefCount++;

                return image;
            }

            return null;
        }

        /// <summary>
        /// The bitmap is reloaded first so that the brush rebuilt next picks up the new bitmap
        /// object.
        /// </summary>
        private void UpdateImageResources(ResourceDictionary dic)
        {
            UpdateBitmapImage(dic, "Image.ToolBoxImage", null);

            // ImageBrush는 별도로 최신 이미지 로드해주어야 함.
            UpdateImageBrush(dic, "ImageBrush.ToolBoxImage", "Image.ToolBoxImage");
        }

        /// <summary>
        /// The value under key may be a string file name, resolved through ImageManager, or a
        /// BitmapImage with an absolute file URI, reloaded from its local path. A non-file URI
        /// leaves the entry untouched. A BitmapImage value overrides any imagePath passed in. A
        /// missing key or an empty key returns early.
        /// </summary>
        public void UpdateBitmapImage(ResourceDictionary dic, string key, string imagePath = null)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            if (!dic.Contains(key))
            {
                return;
            }

            if (imagePath == null && dic[key] is string)
            {
                imagePath = Engine.ImageManager.GetFullPath((string)dic[key], ImageCategory.Skin);
            }
            else if (dic[key] is BitmapImage)
            {
                Uri uriSource = ((BitmapImage)dic[key]).UriSource;
                if (uriSource == null || !uriSource.IsAbsoluteUri || !uriSource.IsFile)
                {
                    return;
                }
                imagePath = uriSource.LocalPath;
            }

            // If no path was resolved, for example a value of another type with imagePath null,
            // File.Exists(null) is false and the entry is set to null.
            if (File.Exists(imagePath))
            {
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // OnLoad reads the whole file now, and IgnoreImageCache skips WPF's URI cache, so
                // a file changed on disk under the same name is reread.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                bitmapImage.UriSource = new Uri(Path.GetFullPath(imagePath), UriKind.Absolute);
                bitmapImage.EndInit();
                if (bitmapImage.CanFreeze)
                {
                    bitmapImage.Freeze();
                }
                dic[key] = bitmapImage;
            }
            else
            {
                dic[key] = null;
            }
        }

        /// <summary>
        /// The brush is cloned because the one in the dictionary may be frozen, while a clone can
        /// be modified. It is updated only when the brush and the bitmap have the expected types.
        /// </summary>
        public void UpdateImageBrush(ResourceDictionary dic, string imageBrushKey, string bitmapImageKey)
        {
            if (dic.Contains(imageBrushKey) && dic[imageBrushKey] is ImageBrush && dic[bitmapImageKey] is BitmapImage)
            {
                ImageBrush imageBrush = (dic[imageBrushKey] as ImageBrush).Clone();
                imageBrush.ImageSource = (ImageSource)(dic[bitmapImageKey] as BitmapImage);

                dic[imageBrushKey] = imageBrush;
            }
        }

        /// <summary>
        /// fileName의 스킨을 저장
        /// </summary>
        /// <param name="fileName"></param>
        public void SkinToXml(string fileName, ResourceDictionary rd)
        {
            string tempUserSkinPath = Engine.PathManager.GetUserSkinFilePath(fileName);

            try
            {
                if (!File.Exists(tempUserSkinPath))
                {
                    string tempDirectory = Path.GetDirectoryName(tempUserSkinPath);

                    if (!Directory.Exists(tempDirectory))
                    {
                        Directory.CreateDirectory(tempDirectory);
                    }
                }
                else
                {
                    File.Delete(tempUserSkinPath);
                }

                XmlWriterSettings setting = new XmlWriterSettings();
                setting.OmitXmlDeclaration = true;
                setting.NewLineChars = Environment.NewLine;
                setting.Indent = true;

                XmlWriter writer = XmlWriter.Create(tempUserSkinPath, setting);
                XamlWriter.Save(rd, writer);
                writer.Close();
            }
            catch (PathTooLongException ex)
            {
                MessageBox.Show(Engine, ex.Message, "");
            }
        }

        /// <summary>
        /// Works as an upsert, because Add alone throws when the key already exists.
        /// </summary>
        public void AddResourceDicAttribute(ResourceDictionary rd, object key, object value)
        {
            if (rd.Contains(key))
            {
                rd[key] = value;
            }
            else
            {
                rd.Add(key, value);
            }
        }

        /// <summary>
        /// Reads the field rather than the Dic property, so no build is triggered, and the
        /// dictionary must already exist.
        /// </summary>
        public object GetResource(string key)
        {
            if (dic.Contains(key))
            {
                return dic[key];
            }

            return null;
        }
    }
}
