/*
 * Builds the launcher's new-document list and opens the chosen entry in a new frame. InitDoc fills
 * docList in a fixed order: the default document, then up to 50 downloaded forms, then the
 * system-section templates. Each entry gets a file image or a placeholder, tagged with drawing
 * info. When a placeholder asks for its source, Image_RequestSource queues a background dispatcher
 * job. That job uses a PNG next to the document or a hash-checked cached thumbnail, or it starts
 * the external thumbnail helper. Helper runs are limited to two at once through processCount under
 * countLock, and each document's attempt is recorded in a ThumbnailInfos.xml file beside its
 * cached thumbnail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.TextFormatting;
using Hword.Updater;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Util;
using System.Xml;
using Talretec.Office.Dlg;
using Talretec.Office.Controls.Manager;
using HwordAppModule;
using TalretecOfficeModule;
using Image = Talretec.Controls.Image;


namespace Hword.Dlg
{
    /// <summary>
    /// List index 0 always holds the default document, and both the click handler and the key
    /// handler treat that row specially.
    /// </summary>
    public class LauncherNewDocument : CommonNewDocument
    {
        /// <summary>
        /// Counts helper processes that have passed the start gate in asyncProcess and have not yet
        /// exited or failed to start; it is read and written only under countLock.
        /// </summary>
        private int processCount = 0;
        private bool disposed = false;

        /// <summary>
        /// Thumbnail size in pixels (136 × 186), passed to the helper and used for the blank
        /// default bitmap and download placeholders; the default and template placeholders are
        /// created height by height, 186 × 186.
        /// </summary>
        private readonly int width = 136;
        private readonly int height = 186;
        /// <summary>
        /// Guards processCount, which is changed both from the thread-pool task that starts helpers
        /// and from the process Exited callbacks.
        /// </summary>
        private readonly object countLock = new object();

        public LauncherNewDocument(Engine engine)
            : base(engine, "hword_lc_newdocument.xml")
        {
        }

        /// <summary>
        /// The disposed flag makes a second call return before base disposal runs again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed) return;

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// The list handlers are hooked only when the base panel created docList; InitDoc also
        /// returns without work when docList is null.
        /// </summary>
        protected override void OninitPanel()
        {
            base.OninitPanel();

            if (docList != null)
            {
                docList.ItemClick += new EventHandler(docList_Commanding);
                docList.KeyDown += new KeyEventHandler(docList_KeyDown);
            }

            InitDoc();
        }

        /// <summary>
        /// The list is rebuilt on load only when NeedUpdate is set, and it is cleared first so
        /// entries are not appended twice; resetting the flag lets later loads reuse the list.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            if (NeedUpdate)
            {
                if (docList.Count > 0) docList.Clear();

                InitDoc();

                NeedUpdate = false;
            }
        }

        /// <summary>
        /// After base handling, the file opens in a new frame with the NETFFICE_OPEN attribute.
        /// </summary>
        protected override void OnOk_Open(string filePath)
        {
            base.OnOk_Open(filePath);

            HwordFrameManager.Instance.ActiveFrame.OpenDocument(filePath, HwordDefine.OpenType.OPEN_NEWFRAME, HwordDefine.OpenAttr.NETFFICE_OPEN);
        }

        // 초기화
        private void InitDoc()
        {
            CHwordFileTemplateMgr tmpl = new CHwordFileTemplateMgr();
            if (tmpl == null) return;
            if (docList == null) return;

            // With no culture name the list is left untouched, because every template path and
            // section name depends on it.
            string curCulture = this.Engine.PathManager.CultureName;
            if (string.IsNullOrEmpty(curCulture)) return;

            // PathUtil.PathToAbsolute expands the ${...} placeholders; the section names wrap the
            // culture in brackets, e.g. culture "ko-KR" gives "[ko-KR-sys]" and "[ko-KR-user]".
            string templateSharedPath = "${SharedData}\\HwordTemplate\\Docx\\${Culture}\\";
            string templateUserSharedPath = "${UserSharedData}\\HwordTemplate\\Docx\\${Culture}\\";
            string sectionSysName = "[" + curCulture + "-sys]";
            string sectionUserName = "[" + curCulture + "-user]";
            string downloadContentsPath = @"${UserSharedData}\DownloadContents\HwordTemplate";


            // Running id stored in each item's drawing info; it increases across all three groups
            // in list order, so the default document gets 0.
            int iImageId = 0;

            var list = new DataSource(HwordApp.ControlEngine);

            string defaultFileFullPath = "${App}\\Hword\\Docx\\${Culture}\\";
            // 기본 문서
            Data defData = new Data();
            defData.Caption = this.Engine.StringManager.GetString("IDS_Engine_DefaultDocTitle");
            // Tag is the default template's path: the culture folder under the app directory plus
            // the localized template name and ".hwdt".
            defData.Tag = TalretecOfficeModule.PathUtil.PathToAbsolute(defaultFileFullPath) + HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME") + ".hwdt";
            // A placeholder image with RequestSource hooked lets Image_RequestSource fill it in
            // later.
            defData.Image = Image.CreateNullImage(HwordApp.ControlEngine, height, height);
            defData.Image.Tag = new Updater.HwordOwnerDrawUpdater.HwordOwnerDrawingInfo(iImageId++, defData);
            defData.Image.RequestSource += new RoutedEventHandler(Image_RequestSource);
            list.Add(defData);

            // 다운로드 문서
            List<AssetFileInfo> Assetlist = DramezaAssetInfoManager
                .GetAssetFileInfo("HWORD_FORM");
            if (Assetlist != null)
            {
                // Reverse works in place, so the last entries of the returned list come first.
                Assetlist.Reverse();
                // Caps the scan at 50 entries, e.g. 60 entries show original entries 59 down to
                // 10. Entries whose file is missing are skipped but still use up the cap.
                int listCount = Assetlist.Count > 50 ? 50 : Assetlist.Count;
                for (int i = 0; i < listCount; ++i)
                {
                    string file = downloadContentsPath + "\\" + Assetlist[i].FileName;
                    string image = downloadContentsPath + "\\" + Assetlist[i].Thumbnail;
                    // 경로 변환
                    file = TalretecOfficeModule.PathUtil.PathToAbsolute(file);
                    image = TalretecOfficeModule.PathUtil.PathToAbsolute(image);
                    if (!string.IsNullOrEmpty(file) && File.Exists(file))
                    {
                        string Title = Assetlist[i].Title;

                        // 타이틀 없으면 파일이름으로
                        if (string.IsNullOrEmpty(Title))
                        {
                            Title = tmpl.GetItemTitle(file);
                        }

                        Data data = new Data();
                        data.Caption = Title;
                        // The download mark sets downloaded forms apart from bundled templates.
                        data.LabelImage = HwordApp.ImageManager.GetImage("launcher_list_download_mark.png");
                        data.Tag = file;
                        // Without a thumbnail file, a width by height placeholder is used and
                        // filled on request.
                        if (string.IsNullOrEmpty(image) || !File.Exists(image))
                        {
                            data.Image = Image.CreateNullImage(HwordApp.ControlEngine, width, height);
                        }
                        else
                        {
                            data.Image = HwordApp.ImageManager.GetFullPathImage(image);
                        }

                        data.Image.Tag = new HwordOwnerDrawUpdater.HwordOwnerDrawingInfo(iImageId++, data);
                        data.Image.RequestSource += new RoutedEventHandler(Image_RequestSource);
                        list.Add(data);
                    }
                }
            }

            // 문서 템플릿의 파일명 , 해당 이미지 파일 로딩

            // Launcher 를 로딩하기전에 Path, [Section] 정보를 셋한다.
            tmpl.SetPath(templateSharedPath, templateUserSharedPath);
            tmpl.SetSectionName(sectionSysName, sectionUserName);


            // 템플릿 파일 로딩
            tmpl.LoadLauncher();

            // Section내 아이템 검색
            int total = tmpl.GetLauncherIdCount(sectionSysName);
            // Only the system section is enumerated; a count of zero adds nothing after the
            // default document and the downloads.
            if (total > 0)
            {
                for (int index = 0; index < total; index++)
                {
                    string fileName = tmpl.GetLauncherValueStr(sectionSysName, index);


                    fileName = TalretecOfficeModule.PathUtil.PathToAbsolute(fileName);

                    // 아이템 이름.
                    string itemCaption = tmpl.GetItemTitle(fileName);

                    // 아이템 이미지.
                    string ImagePath = Path.ChangeExtension(fileName, ".png");


                    Data data = new Data();
                    data.Caption = itemCaption;
                    data.Tag = TalretecOfficeModule.PathUtil.PathToAbsolute(fileName);

                    // The preview is the PNG beside the template with the same base name, e.g.
                    // "a.hwdt" gives "a.png"; without it a placeholder is used.
                    if (string.IsNullOrEmpty(ImagePath) || !File.Exists(ImagePath))
                    {
                        data.Image = Image.CreateNullImage(HwordApp.ControlEngine, height, height);
                    }
                    else
                    {
                        data.Image = HwordApp.ImageManager.GetFullPathImage(ImagePath);
                    }

                    data.Image.Tag = new Updater.HwordOwnerDrawUpdater.HwordOwnerDrawingInfo(iImageId++, data);
                    data.Image.RequestSource += new RoutedEventHandler(Image_RequestSource);
                    list.Add(data);
                }
            }

            // Assigned once at the end so the control receives the complete list.
            docList.ItemsSource = list;
        }

        /// <summary>
        /// Handles an image asking for its source; it needs an active frame and the drawing info
        /// that InitDoc stored in Image.Tag.
        /// </summary>
        private void Image_RequestSource(object sender, RoutedEventArgs e)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null) return;
            CHwordFileTemplateMgr tmpl = new CHwordFileTemplateMgr();

            if (tmpl == null) return;
            if (docList == null) return;

            Image image = sender as Image;

            if (image == null || image.Tag == null) return;

            Updater.HwordOwnerDrawUpdater.HwordOwnerDrawingInfo info =
                (Updater.HwordOwnerDrawUpdater.HwordOwnerDrawingInfo)image.Tag;
            if (info == null || info.Data == null || info.Data.Image == null) return;

            // A non-null DispatcherOperation means a load for this item is already queued, so
            // repeated requests do not queue duplicates.
            if (info.Data.Image.DispatcherOperation != null) return;

            // Runs at Background priority, behind pending input and rendering, and does work only
            // while the item's image is still not valid.
            info.Data.Image.DispatcherOperation = Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (info == null || info.Data == null) return;

                if (info.Data.Image != null && info.Data.Image.IsValid == false)
                {
                    // The default document at index 0 gets a plain white width by height GDI
                    // bitmap instead of a document thumbnail.
                    if (info.Data.DataSourceIndex == 0)
                    {
                        Bitmap img = new Bitmap(this.width, this.height);
                        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img);
                        g.FillRectangle(System.Drawing.Brushes.White, 0, 0, this.width, this.height);
                        info.Data.Image = Image.CreateFromHBitmap(HwordApp.ControlEngine, img.GetHbitmap());
                    }
                    else
                    {
                        // For other rows Tag is the document path; a PNG beside it is used first,
                        // and return leaves only this queued action.
                        string filePath = info.Data.Tag.ToString();
                        string imagePath = System.IO.Path.ChangeExtension(filePath, "png");

                        if (System.IO.File.Exists(imagePath))
                        {
                            info.Data.Image = HwordApp.ImageManager.GetFullPathImage(imagePath);
                            return;
                        }

                        // Otherwise the cache path mirrors the document's full path without
                        // colons, e.g. "C:\t\a.hwdt" gives "...\Thumbnail\C\t\a.hwdt.png".
                        string modifiedFilePath = filePath.Replace(@":", "");
                        imagePath = TalretecOfficeModule.PathUtil.PathToAbsolute(@"${UserData}\User\Hword\Thumbnail\") + modifiedFilePath + ".png";

                        // A cached PNG is reused only when IsValid confirms that its recorded hash
                        // still matches the document; otherwise a new thumbnail is generated.
                        if (this.IsValid(filePath, imagePath))
                        {
                            info.Data.Image = HwordApp.ImageManager.GetFullPathImage(imagePath);
                        }
                        else
                        {
                            getThumbnailImage(filePath, imagePath, this.width, this.height, info);
                        }
                    }
                }
            }), System.Windows.Threading.DispatcherPriority.Background, null);

            // Clearing the operation on abort or completion lets a later request queue a new load.
            info.Data.Image.DispatcherOperation.Aborted += (operation, args) =>
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            };
            info.Data.Image.DispatcherOperation.Completed += (operation, args) =>
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            };
        }

        private void docList_Commanding(object sender, EventArgs e)
        {
            string eName = Talretec.Util.EventUtil.GetEventName(e);

            // Only mouse click and double click events act on the list.
            if (eName != "MouseDoubleClick" && eName != "MouseClick")
                return;

            List list = sender as List;
            ITalretecData data = list.GetItemAt(list.SelectedIndex);
            if (data == null) return;
            string filePath = (string)data.Tag;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            if (frame == null) return;

            // Index 0 opens a blank document through OpenNewDocument; other rows open the path in
            // Tag as a template in a new frame.
            if (list.SelectedIndex == 0)
            {
                // On failure the method returns and the launcher stays open.
                if (false == frame.OpenNewDocument(true))
                    return;
            }
            else
            {
                if (false == frame.OpenDocument(filePath, HwordDefine.OpenType.OPEN_NEWFRAME, HwordDefine.OpenAttr.TEMPLATEFILE_OPEN))
                    return;
            }

            // The launcher closes only after the document opened.
            if (frame.FrameWindow != null)
            {
                frame.FrameWindow.Launcher.Close();
            }
        }

        private void docList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                List list = sender as List;
                ITalretecData data = list.GetItemAt(list.SelectedIndex);
                if (data == null) return;
                string filePath = (string)data.Tag;

                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

                if (frame == null) return;

                int attrType = (int)HwordDefine.OpenAttr.TEMPLATEFILE_OPEN;
                // Unlike the click path, index 0 here goes through OpenDocument with
                // NEWDOCUMENT_OPEN and the default template path from Tag.
                if (list.SelectedIndex == 0) attrType = (int)HwordDefine.OpenAttr.NEWDOCUMENT_OPEN;
                if (false == frame.OpenDocument(filePath, HwordDefine.OpenType.OPEN_NEWFRAME, (HwordDefine.OpenAttr)attrType))
                    return;

                if (frame.FrameWindow != null)
                {
                    frame.FrameWindow.Launcher.Close();
                }
            }
        }
        /// <summary>
        /// ThumbnailInfos.xml in the cache directory keeps one entry per document file name; names
        /// stay distinct because cache directories mirror the documents' folders.
        /// </summary>
        private void getThumbnailImage(string filePath, string imagePath, int width, int height, Updater.HwordOwnerDrawUpdater.HwordOwnerDrawingInfo info)
        {
            FileInfo imageFileInfo = new FileInfo(imagePath);
            FileInfo docFileInfo = new FileInfo(filePath);
            Directory.CreateDirectory(imageFileInfo.DirectoryName);
            string ThumbnailInfosPath = imageFileInfo.DirectoryName + "\\ThumbnailInfos.xml";

            // openThumbnailInfos returns false when an earlier attempt for this file was recorded
            // as failed, so no helper is started; otherwise it marks the entry as in progress
            // first.
            if (openThumbnailInfos(ThumbnailInfosPath, docFileInfo) == false) return;

            Task thumbnailTask = asyncProcess(filePath, imagePath, width, height); // async

            // The continuation runs on the synchronization context captured here, the
            // dispatcher's, since this is called from the queued action. It updates the image and
            // the info file on that thread, whether the helper finished or failed to start.
            thumbnailTask.ContinueWith((dummy) =>
            {
                info.Data.Image = HwordApp.ImageManager.GetFullPathImage(imagePath);
                SaveThumbnailInfos(ThumbnailInfosPath, docFileInfo, imagePath);
            }, TaskScheduler.FromCurrentSynchronizationContext()); // sync
        }

        /// <summary>
        /// Starts the thumbnail helper with the document path, the output path, the width and the
        /// height. The task completes when the process exits, or with false when it cannot start.
        /// </summary>
        private Task<bool> asyncProcess(string filePath, string imagePath, int width, int height)
        {
            string program = Talretec.Controls.Manager.PathManager.ExeDir + "HwordThumbnail.exe";
            Process proc = new Process();
            proc.StartInfo.FileName = program;
            // Both paths are quoted so that spaces survive, e.g. "doc" "image" 136 186.
            proc.StartInfo.Arguments = "\"" + filePath + "\" \"" + imagePath + "\" " + width.ToString() + " " + height.ToString();
            proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // EnableRaisingEvents must be set for Exited to fire, which completes the task and
            // frees the slot.
            proc.EnableRaisingEvents = true;

            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

            // Exited handlers run in registration order: this one completes the task and disposes
            // the process, then processExit decrements the count.
            proc.Exited += (sender, args) =>
            {
                tcs.SetResult(true);
                proc.Dispose();
            };


            proc.Exited += processExit;


            // The wait for a free slot runs on a thread-pool task, so the 100 ms sleeps never
            // block the dispatcher; at most two helpers are started and not yet exited at once.
            Task.Factory.StartNew(() =>
               {
               while (true)
                   {
                       lock (countLock)
                       {
                           // Checking and incrementing under one lock keeps two waiting tasks from
                           // both taking the last slot.
                           if (this.processCount < 2)
                           {
                           this.processCount++;
                           break;
                       }
                       }

                   // lock에 의해 executed 되지 못했을 경우, 다시 반복하여  lock 을 시도하도록 Delay준다. 
                   Thread.Sleep(100);
                   }

                   try
                   {
                       // If Start throws, the slot is released, the process is disposed and the
                       // task completes with false.
                       proc.Start();
                   }
                   catch (Exception)
                   {
                       processExit(proc, EventArgs.Empty);
                       proc.Dispose();
                       tcs.TrySetResult(false);
                   }
               });

            return tcs.Task;
        }
        /// <summary>
        /// Releases one slot taken in asyncProcess; it is called on process exit or after a failed
        /// start.
        /// </summary>
        void processExit(object sender, EventArgs e)
        {
            lock(countLock) this.processCount--;
        }

        // filePath 에 해당하는 원본문서의 Md5 Hash 코드가 썸네일 정보에 저장된 Hash와 일치하면 true, 일치하지 않으면 false 반환
        public bool IsValid(string filePath, string imagePath)
        {
            // Also requires the thumbnail and the ThumbnailInfos.xml in its directory; if either
            // is missing the result is false.
            if (File.Exists(imagePath))
            {
                FileInfo imageFileInfo = new FileInfo(imagePath);
                string ThumbnailInfosPath = imageFileInfo.DirectoryName + "\\ThumbnailInfos.xml";

                if (File.Exists(ThumbnailInfosPath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(ThumbnailInfosPath);

                    XmlNodeList nodes;

                    XmlNode root = doc.DocumentElement;
                    nodes = root.SelectNodes("/ThumbnailInfos/ThumbnailInfo");

                    foreach (XmlNode node in nodes)
                    {
                        string name = string.Empty;
                        string create = string.Empty;
                        string hash = string.Empty;

                        if (node.Attributes["name"] != null)
                        {
                            name = node.Attributes["name"].Value;
                        }
                        if (node.Attributes["create"] != null)
                        {
                            create = node.Attributes["create"].Value;
                        }
                        if (node.Attributes["hash"] != null)
                        {
                            hash = node.Attributes["hash"].Value;
                        }

                        FileInfo fileInfo = new FileInfo(filePath);

                        // Entries match by file name only, with create "true" in any letter case;
                        // the document is hashed only for a matching entry.
                        if (fileInfo.Name == name && create.ToLower() == "true")
                        {
                            string hashValue = GetMD5HashOfFile(filePath);
                            if (hashValue == hash)
                            {
                                return true;
                            }

                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Hashes the whole file through a 64 KB buffer into 32 uppercase hex characters, two per
        /// byte, e.g. 10 gives "0A".
        /// </summary>
        private string GetMD5HashOfFile(string filepath)
        {
            StringBuilder sbFileHashSB = new StringBuilder();

            using (var stream = new BufferedStream(File.OpenRead(filepath), 65536))
            {
                MD5CryptoServiceProvider myhash = new MD5CryptoServiceProvider();
                byte[] fileHashData = myhash.ComputeHash(stream);

                for (int i = 0; i < fileHashData.Length; i++)
                {
                    sbFileHashSB.Append(fileHashData[i].ToString("X2"));
                }
            }

            return sbFileHashSB.ToString();
        }
        /// <summary>
        /// docPath is the ThumbnailInfos.xml path; when that file is missing it is created with an
        /// XML declaration and a ThumbnailInfos root.
        /// </summary>
        private bool openThumbnailInfos(string docPath, FileInfo fileInfo)
        {
            XmlDocument doc = new XmlDocument();

            XmlElement root;

            XmlNode node;

            if (File.Exists(docPath))
            {
                doc.Load(docPath);

                root = doc.DocumentElement;

                XmlNodeList nodes = root.SelectNodes("/ThumbnailInfos/ThumbnailInfo");

                foreach (XmlNode xmlNode in nodes)
                {
                    string name = string.Empty;

                    if (xmlNode.Attributes["name"] != null)
                    {
                        name = xmlNode.Attributes["name"].Value;
                    }

                    if (name == fileInfo.Name)
                    {
                        string create = string.Empty;
                        if (xmlNode.Attributes["create"] != null)
                        {
                            create = xmlNode.Attributes["create"].Value;

                            // A "false" entry stops the attempt without saving. The hash is not
                            // checked here, so the document is not retried while that entry
                            // remains, even after it changes.
                            if (create == "false") return false;
                        }

                        // Removing matching entries leaves exactly one entry for this name after
                        // the append below.
                        root.RemoveChild(xmlNode);//아래에서 새로 작성
                    }
                }
            }
            else
            {
                XmlProcessingInstruction dec = doc.CreateProcessingInstruction("xml", @"version=""1.0"" encoding=""utf-8""");
                doc.AppendChild(dec);

                root = doc.CreateElement("ThumbnailInfos");
                doc.AppendChild(root);
            }

            // "none" marks a run in progress: IsValid rejects it and this method does not stop on
            // it, so an interrupted run is tried again later.
            node = doc.CreateElement("ThumbnailInfo"); // 새로 생성
            ((XmlElement)node).SetAttribute("name", fileInfo.Name);
            ((XmlElement)node).SetAttribute("create", "none");
            root.AppendChild(node);

            doc.Save(docPath);

            return true;
        }

        /// <summary>
        /// Writes only when the info file exists, which openThumbnailInfos ensured before the
        /// helper started.
        /// </summary>
        private void SaveThumbnailInfos(string docPath, FileInfo fileInfo, string imagePath)
        {

            XmlDocument doc = new XmlDocument();

            if (File.Exists(docPath))
            {
                doc.Load(docPath);

                XmlElement root = doc.DocumentElement;

                XmlNodeList nodes = root.SelectNodes("/ThumbnailInfos/ThumbnailInfo");
                foreach (XmlNode node in nodes)
                {
                    string name = string.Empty;

                    if (node.Attributes["name"] != null)
                    {
                        name = node.Attributes["name"].Value;
                    }

                    if (name == fileInfo.Name)
                    {
                        root.RemoveChild(node);
                    }
                }

                XmlElement createElement = doc.CreateElement("ThumbnailInfo");
                createElement.SetAttribute("name", fileInfo.Name);

                FileInfo imageFileInfo = new FileInfo(imagePath);
                // A missing output file counts as a failed attempt.
                if (imageFileInfo.Exists && imageFileInfo.Length > 0)
                {
                    createElement.SetAttribute("create", "true");
                }
                else
                {
                    createElement.SetAttribute("create", "false");
                }

                // The document hash is stored for both outcomes so IsValid can later detect that
                // the document changed.
                string hash = GetMD5HashOfFile(fileInfo.FullName);
                createElement.SetAttribute("hash", hash);

                root.AppendChild(createElement);

                doc.Save(docPath);
            }
        }
    }
}
