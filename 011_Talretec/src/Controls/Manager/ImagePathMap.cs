/*
 * Builds a name-to-location table for one image category and answers lookups from it. Load merges
 * the files of a fixed series of folders into one dictionary keyed by file name without extension,
 * with later sources overriding earlier ones. For the Default category it also merges the resource
 * names of image assemblies. For Default under the ko-KR culture, the finished table is saved to a
 * text file headed by the executable version. The constructor reads that file back instead of
 * rebuilding when the version matches. The static GetRtlPath checks right-to-left image folders
 * directly without using the table, and all methods build their paths in one static StringBuilder.
 */
namespace Talretec.Controls.Manager
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;

    public class ImagePathMap : IDisposable
    {
        /// <summary>
        /// 이미지 구분(float UI의 Default Image전용 혹은 help설명 이미지 전용 혹은 skin전용)
        /// </summary>
        private ImageCategory category;
        /// <summary>
        /// Supplies every directory, culture, mode and app name used by Load, ReadFile and
        /// WriteFile. Set to null on Dispose.
        /// </summary>
        private PathManager pathManager;
        /// <summary>
        /// Maps a file name without extension to a full file path or a pack URI. When several
        /// sources hold the same name, the last one merged wins.
        /// </summary>
        private Dictionary<string, string> collection;
        /// <summary>
        /// Shared by all instances and by the static GetRtlPath. Each use clears it before
        /// formatting a new path.
        /// </summary>
        private static StringBuilder targetSB;

        private bool disposed = false;

        static ImagePathMap()
        {
            targetSB = new StringBuilder();
        }

        /// <summary>
        /// For Default under ko-KR, a successful ReadFile fills the table and Load is skipped. In
        /// every other case Load builds it. The whole step is timed between ProfileUtil Begin and
        /// End under the label "load".
        /// </summary>
        public ImagePathMap(ImageCategory category, Engine engine)
        {
            this.category = category;
            this.pathManager = engine.PathManager;
            this.collection = new Dictionary<string, string>();

            Talretec.Util.ProfileUtil.Begin("load");
            if (category == ImageCategory.Default && this.pathManager.CultureName == "ko-KR" &&  ReadFile() == true)
            {
            }
            else
            {
                this.Load();
            }
            Talretec.Util.ProfileUtil.End("load");
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Clears the table and drops the PathManager, once only. After this, GetFullPath finds
        /// nothing and returns null.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.pathManager = null;
                this.collection.Clear();
            }

            this.disposed = true;
        }

        /// <summary>
        /// Exact, case-sensitive match on a name without extension; callers strip the extension
        /// first. Returns null for an unknown name.
        /// </summary>
        public string GetFullPath(string fileName)
        {
            string path = null;
            if (this.collection.TryGetValue(fileName, out path))
            {
                return path;
            }

            return null;
        }

        /// <summary>
        /// 캐시된 파일에서 해시맵정보를 읽어드린다
        /// </summary>
        private bool ReadFile()
        {
            // File format: the first line is the executable version name, and every following line
            // is key?value.
            bool result = false;

            ImagePathMap.targetSB.Clear();
            ImagePathMap.targetSB.AppendFormat(this.pathManager.ImageMapPath);

            string filePath = ImagePathMap.targetSB.ToString();
            // No file means false, so the constructor falls back to Load.
            if (File.Exists(filePath))
            {
                FileStream stream = null;
                try
                {
                    stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                    {
                        // The StreamReader now owns the stream and closes it. Clearing the local
                        // keeps the finally block from disposing it again, while a failure in the
                        // StreamReader constructor still leaves the stream for the finally to
                        // close.
                        stream = null;
                        string firstLine = sr.ReadLine();
                        // A different version returns false, and the constructor rebuilds the
                        // table through Load.
                        if (firstLine.Equals(this.pathManager.ExeVersionName) == true)
                        {
                            while (!sr.EndOfStream)
                            {
                                // Each line is split at '?' into name and path. A line without '?'
                                // or a repeated name throws, which the catch turns into false.
                                // Entries added before the throw stay in the table, and Load then
                                // merges over them.
                                string[] keyAndValueString = sr.ReadLine().Split(new char[] { '?' });
                                this.collection.Add(keyAndValueString[0], keyAndValueString[1]);
                            }
                            result = true;
                        }
                    }
                }
                catch
                {
                    result = false;
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Saves the table in the format ReadFile expects, but only when no file exists yet; an
        /// existing file is left as it is. Any exception while writing is swallowed.
        /// </summary>
        private void WriteFile()
        {
            if (File.Exists(this.pathManager.ImageMapPath) == true)
            {
                return;
            }

            try
            {
                // Example line: the key "save" with the path "...\Image\save.png" is written as
                // save?...\Image\save.png, after the version line.
                using (StreamWriter sw = new StreamWriter(new FileStream(this.pathManager.ImageMapPath, FileMode.Create)))
                {
                    sw.WriteLine(string.Format("{0}", this.pathManager.ExeVersionName));
                    foreach (var key in this.collection.Keys)
                    {
                        string path;
                        this.collection.TryGetValue(key, out path);
                        sw.WriteLine(string.Format("{0}?{1}", key, path));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Merges sources in order, and later entries replace earlier ones with the same name.
        /// Default reads the common image assembly's resources, the Normal-mode Common folders, and
        /// the app image assembly or else the Normal-mode app folder. It then reads that folder's
        /// RTL and culture subfolders, and, when a separate mode is active, that mode's Common and
        /// app folders with their RTL and culture subfolders. Help follows the same folder chain
        /// but skips both assemblies and the Normal-mode Common folders, and Skin uses the skin and
        /// toolbox folders.
        /// </summary>
        private void Load()
        {
            // Decides whether the RTL subfolders are merged. Each RTL folder is read after its
            // parent, so its files override same-named files there.
            bool isRtl = PathManager.IsRtlCulture(this.pathManager.CultureName);
            string[] paths = null;
            string dir = null;

            if (category == ImageCategory.Default || category == ImageCategory.Help)
            {
                // Folder name under each mode or app directory: Image for Default, HelpImage for
                // Help.
                string dirName = "Image";
                if (category == ImageCategory.Help)
                {
                    dirName = "HelpImage";
                }

                if (category == ImageCategory.Default)
                {
                    // 1. Menu.Image.dll을 찾는다.
                    ImagePathMap.targetSB.Clear();
                    // Precondition: the common image assembly must exist in the executable
                    // directory, because Assembly.LoadFile throws otherwise. Its compiled
                    // g.resources table is then enumerated entry by entry.
                    Assembly ass = Assembly.LoadFile(string.Format("{0}{1}.Image.dll", PathManager.ExeDir, this.pathManager.CommonResourcePrefix));
                    using (Stream s = ass.GetManifestResourceStream(ass.GetName().Name + ".g.resources"))
                    {
                        foreach (System.Collections.DictionaryEntry entry in new System.Resources.ResourceReader(s))
                        {
                            string fileSpace = string.Format("pack://application:,,,/{0}.Image;component/", this.pathManager.CommonResourcePrefix);
                            string name = entry.Key.ToString().Replace(".baml", ".xaml");
                            string fileName = Path.GetFileNameWithoutExtension(name);
                            if (this.collection.ContainsKey(fileName))
                            {
                                this.collection[fileName] = fileSpace + name;
                            }
                            else
                            {
                                this.collection.Add(fileName, fileSpace + name);
                            }
                        }
                    }

                    // The Normal-mode Common folders are merged after the assembly, so loose files
                    // override its resources.
                    this.ReadImagePath(isRtl, dirName);
                }

                {
                    // This block runs for both Default and Help.
                    string menuAppImageName = this.pathManager.AppName + ".Image";

                    // 5. 모드별 Menu.Image.dll을 찾는다.
                    string appImageFilePath = PathManager.ExeDir + menuAppImageName + ".dll";
                    // Only Default looks for the app image assembly. When it exists, its resources
                    // take the place of the Normal-mode app folder, which is read only in the else
                    // branch.
                    if (category == ImageCategory.Default && File.Exists(appImageFilePath))
                    {
                        string fileSpace = "pack://application:,,,/" + menuAppImageName + ";component/";
                        Assembly ass = Assembly.LoadFile(appImageFilePath);
                        // Reads the assembly's g resources through ResourceManager for
                        // CultureInfo.CurrentCulture, creating the set if needed and falling back
                        // to parent cultures.
                        using (System.Resources.ResourceSet set = new System.Resources.ResourceManager(ass.GetName().Name + ".g", ass).GetResourceSet(System.Globalization.CultureInfo.CurrentCulture, true, true))
                        {
                            foreach (System.Collections.DictionaryEntry entry in set)
                            {
                                string name = entry.Key.ToString().Replace(".baml", ".xaml");
                                string fileName = Path.GetFileNameWithoutExtension(name);
                                if (this.collection.ContainsKey(fileName))
                                {
                                    this.collection[fileName] = fileSpace + name;
                                }
                                else
                                {
                                    this.collection.Add(fileName, fileSpace + name);
                                }
                            }
                        }
                    }
                    else
                    {
                        // 6. default Normal 모드 경로
                        ImagePathMap.targetSB.Clear();
                        // Normal-mode app folder: UxXmlDir, then DefaultUxXmlName\AppName\dirName.
                        // The formats add no separator after UxXmlDir, so it is expected to end
                        // with one.
                        ImagePathMap.targetSB.AppendFormat("{0}{1}\\{2}\\{3}", this.pathManager.UxXmlDir, PathManager.DefaultUxXmlName, this.pathManager.AppName, dirName);
                        dir = ImagePathMap.targetSB.ToString();
                        if (Directory.Exists(dir))
                        {
                            paths = Directory.GetFiles(dir);
                            this.Merge(paths);
                        }
                    }

                    // 2. Normal 모드 경로
                    if (isRtl == true)
                    {
                        // 4-b. Rtl모드별
                        ImagePathMap.targetSB.Clear();
                        ImagePathMap.targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\RTL", this.pathManager.UxXmlDir, PathManager.DefaultUxXmlName, this.pathManager.AppName, dirName);
                        dir = ImagePathMap.targetSB.ToString();
                        if (Directory.Exists(dir))
                        {
                            paths = Directory.GetFiles(dir);
                            this.Merge(paths);
                        }
                    }

                    // 4. default Normal Culture모드 경로
                    ImagePathMap.targetSB.Clear();
                    // The culture subfolder is merged after RTL, so a culture-specific file
                    // overrides both the plain and the RTL versions.
                    ImagePathMap.targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\{4}", this.pathManager.UxXmlDir, PathManager.DefaultUxXmlName, this.pathManager.AppName, dirName, this.pathManager.CultureName);

                    dir = ImagePathMap.targetSB.ToString();
                    if (Directory.Exists(dir))
                    {
                        paths = Directory.GetFiles(dir);
                        this.Merge(paths);
                    }

                    // 3. 모드별
                    if (PathManager.DefaultUxXmlName != this.pathManager.UxXmlName)
                    {
                        // 3-a. 모드별 Common
                        ImagePathMap.targetSB.Clear();
                        ImagePathMap.targetSB.AppendFormat("{0}{1}\\Common\\{2}", this.pathManager.UxXmlDir, this.pathManager.UxXmlName, dirName);
                        dir = ImagePathMap.targetSB.ToString();
                        if (Directory.Exists(dir))
                        {
                            paths = Directory.GetFiles(dir);
                            this.Merge(paths);
                        }

                        if (isRtl == true)
                        {
                            // 4-a. 모드별 Common모드의 Rtl경로
                            ImagePathMap.targetSB.Clear();
                            ImagePathMap.targetSB.AppendFormat("{0}{1}\\Common\\{2}\\RTL", this.pathManager.UxXmlDir, this.pathManager.UxXmlName, dirName);
                            dir = ImagePathMap.targetSB.ToString();
                            if (Directory.Exists(dir))
                            {
                                paths = Directory.GetFiles(dir);
                                this.Merge(paths);
                            }
                        }

                        // 3-b. 모드별 Common모드별 CulText
                        ImagePathMap.targetSB.Clear();
                        ImagePathMap.targetSB.AppendFormat("{0}{1}\\Common\\{2}\\{3}", this.pathManager.UxXmlDir, this.pathManager.UxXmlName, dirName, this.pathManager.CultureName);
                        dir = ImagePathMap.targetSB.ToString();
                        if (Directory.Exists(dir))
                        {
                            paths = Directory.GetFiles(dir);
                            this.Merge(paths);
                        }

                        // 3-c. 모드별 App
                        ImagePathMap.targetSB.Clear();
                        ImagePathMap.targetSB.AppendFormat("{0}{1}\\{2}\\{3}", this.pathManager.UxXmlDir, this.pathManager.UxXmlName, this.pathManager.AppName, dirName);
                        dir = ImagePathMap.targetSB.ToString();
                        if (Directory.Exists(dir))
                        {
                            paths = Directory.GetFiles(dir);
                            this.Merge(paths);
                        }

                        if (isRtl == true)
                        {
                            // 4-b. 모드별 App모드의 Rtl경로
                            ImagePathMap.targetSB.Clear();
                            ImagePathMap.targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\RTL", this.pathManager.UxXmlDir, this.pathManager.UxXmlName, this.pathManager.AppName, dirName);
                            dir = ImagePathMap.targetSB.ToString();
                            if (Directory.Exists(dir))
                            {
                                paths = Directory.GetFiles(dir);
                                this.Merge(paths);
                            }
                        }

                        // 4. 모드별 App의 CultText
                        ImagePathMap.targetSB.Clear();
                        ImagePathMap.targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\{4}", this.pathManager.UxXmlDir, this.pathManager.UxXmlName, this.pathManager.AppName, dirName, this.pathManager.CultureName);
                        dir = ImagePathMap.targetSB.ToString();
                        if (Directory.Exists(dir))
                        {
                            paths = Directory.GetFiles(dir);
                            this.Merge(paths);
                        }
                    }

                }
            }
            else
            {
                // 4. 기본 구조인 Skin/Fit/Image
                dir = this.pathManager.DefaultSkinImagePath;
                if (Directory.Exists(dir))
                {
                    paths = Directory.GetFiles(dir);
                    this.Merge(paths);
                }

                if (isRtl == true)
                {
                    // 4-b. Rtl모드별
                    ImagePathMap.targetSB.Clear();
                    ImagePathMap.targetSB.AppendFormat("{0}\\RTL", this.pathManager.DefaultSkinImagePath);
                    dir = ImagePathMap.targetSB.ToString();
                    if (Directory.Exists(dir))
                    {
                        paths = Directory.GetFiles(dir);
                        this.Merge(paths);
                    }
                }

                ImagePathMap.targetSB.Clear();
                ImagePathMap.targetSB.AppendFormat("{0}\\{1}", this.pathManager.DefaultSkinImagePath, this.pathManager.CultureName);
                dir = ImagePathMap.targetSB.ToString();
                if (Directory.Exists(dir))
                {
                    paths = Directory.GetFiles(dir);
                    this.Merge(paths);
                }

                // When the selected skin is the default one, the folder itself is not merged
                // twice. Its RTL and culture subfolders below are still read again, with the same
                // results.
                if (this.pathManager.DefaultSkinImagePath != this.pathManager.SkinImagePath)
                {
                    // 3. Skin_DIY_YODA ...
                    dir = this.pathManager.SkinImagePath;
                    if (Directory.Exists(dir))
                    {
                        paths = Directory.GetFiles(dir);
                        this.Merge(paths);
                    }
                }

                if (isRtl == true)
                {
                    // 4-b. Rtl모드별
                    ImagePathMap.targetSB.Clear();
                    ImagePathMap.targetSB.AppendFormat("{0}\\RTL", this.pathManager.SkinImagePath);
                    dir = ImagePathMap.targetSB.ToString();
                    if (Directory.Exists(dir))
                    {
                        paths = Directory.GetFiles(dir);
                        this.Merge(paths);
                    }
                }

                ImagePathMap.targetSB.Clear();
                ImagePathMap.targetSB.AppendFormat("{0}\\{1}", this.pathManager.SkinImagePath, this.pathManager.CultureName);
                dir = ImagePathMap.targetSB.ToString();
                if (Directory.Exists(dir))
                {
                    paths = Directory.GetFiles(dir);
                    this.Merge(paths);
                }
                
                // 4. Skin 하부 ToolBox 구조
                dir = this.pathManager.SkinToolBoxImagePath;

                if (Directory.Exists(dir))
                {
                    paths = Directory.GetFiles(dir);
                    this.Merge(paths);
                }
            }

            // Only the Default ko-KR table is saved, which is the only case in which the
            // constructor tries ReadFile.
            if (category == ImageCategory.Default && this.pathManager.CultureName == "ko-KR")
            {
                this.WriteFile();
            }
        }

        /// <summary>
        /// Merges the top-level files of the directory named by the builder's text. A missing
        /// directory is skipped.
        /// </summary>
        public void MergePaths(StringBuilder pathSB)
        {
            string dir = pathSB.ToString();
            if (Directory.Exists(dir))
            {
                string[] paths = Directory.GetFiles(dir);
                this.Merge(paths);
            }
        }

        /// <summary>
        /// Merges the Normal-mode Common folder, then its RTL subfolder when isRtl is set, then its
        /// culture subfolder. Within Load it runs only for the Default category.
        /// </summary>
        public void ReadImagePath(bool isRtl, string dirName)
        {
            // 2-b. Normal모드 Common
            ImagePathMap.targetSB.Clear();
            ImagePathMap.targetSB.AppendFormat("{0}{1}\\Common\\{2}", this.pathManager.UxXmlDir, PathManager.DefaultUxXmlName, dirName);
            MergePaths(ImagePathMap.targetSB);

            if (isRtl == true)
            {
                // 2-c. Normal모드 경로의 Common모드의 Rtl경로
                ImagePathMap.targetSB.Clear();
                ImagePathMap.targetSB.AppendFormat("{0}{1}\\Common\\{2}\\RTL", this.pathManager.UxXmlDir, PathManager.DefaultUxXmlName, dirName);
                MergePaths(ImagePathMap.targetSB);
            }

            // 2-d. Normal모드별 default
            ImagePathMap.targetSB.Clear();

            // 7. App상위 non Product
            ImagePathMap.targetSB.AppendFormat("{0}{1}\\Common\\{2}\\{3}", this.pathManager.UxXmlDir, PathManager.DefaultUxXmlName, dirName, this.pathManager.CultureName);
            MergePaths(ImagePathMap.targetSB);
        }

        /// <summary>
        /// Language에 대한 Rtl Path
        /// </summary>
        public static string GetRtlPath(PathManager pathManager, string fileName)
        {
            // Checks fixed RTL file locations in order and returns the first that exists. The
            // active mode's app and Common RTL folders come first when the mode differs from the
            // default, then the Normal-mode app and Common RTL folders. Returns null if none
            // exists, and fileName is used as given, extension included.
            string path = null;
            string dirName = "Image";

            //항상 Rtl 파일을 먼저 찾는다.
            {
                // 5. 모드별
                if (PathManager.DefaultUxXmlName != pathManager.UxXmlName)
                {
                    // 5-a. Rtl모드별, 별도인 Mode인 경우, 별도로 UX경로를 갖는 모드인 경우,
                    ImagePathMap.targetSB.Clear();
                    ImagePathMap.targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\RTL/{4}", pathManager.UxXmlDir, pathManager.UxXmlName, pathManager.AppName, dirName, fileName);
                    path = ImagePathMap.targetSB.ToString();
                    if (File.Exists(path) == true)
                    {
                        return path;
                    }

                    ImagePathMap.targetSB.Clear();
                    ImagePathMap.targetSB.AppendFormat("{0}{1}\\Common\\{2}\\RTL/{3}", pathManager.UxXmlDir, pathManager.UxXmlName, dirName, fileName);
                    path = ImagePathMap.targetSB.ToString();
                    if (File.Exists(path) == true)
                    {
                        return path;
                    }
                }

                // 2. NormalX-Mode인 경로
                // 2-a. Rtl모드별
                ImagePathMap.targetSB.Clear();
                ImagePathMap.targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\RTL/{4}", pathManager.UxXmlDir, PathManager.DefaultUxXmlName, pathManager.AppName, dirName, fileName);
                path = ImagePathMap.targetSB.ToString();
                if (File.Exists(path) == true)
                {
                    return path;
                }

                // 2-b. Normal Common모드별
                ImagePathMap.targetSB.Clear();
                ImagePathMap.targetSB.AppendFormat("{0}{1}\\Common\\{2}\\RTL/{3}", pathManager.UxXmlDir, PathManager.DefaultUxXmlName, dirName, fileName);
                path = ImagePathMap.targetSB.ToString();
                if (File.Exists(path) == true)
                {
                    return path;
                }
            }
					
            return null;
        }

        /// <summary>
        /// This is only used while the map is empty; names without extension can repeat within
        /// one folder, and the later path then replaces the earlier one.
        /// </summary>
        private void Add(string[] paths)
        {
            foreach (string path in paths)
            {
                string key = Path.GetFileNameWithoutExtension(path);
                this.collection[key] = path;
            }
        }

        private void Merge(string[] paths)
        {
            // An empty table takes the bulk path in Add; otherwise each file replaces or adds its
            // entry. In both cases the later path for a name wins.
            if (this.collection.Count == 0)
            {
                this.Add(paths);
                return;
            }

            foreach (string path in paths)
            {
                // Example: if "save" already points to "...\Image\save.png" and a later merge
                // brings "...\Image\RTL\save.png", the key "save" now points to the RTL file.
                string key = Path.GetFileNameWithoutExtension(path);
                if (this.collection.ContainsKey(key))
                {
                    this.collection[key] = path;
                }
                else
                {
                    this.collection.Add(key, path);
                }
            }
        }
    }
}
