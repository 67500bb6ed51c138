using System;
using System.Collections.Generic;
using System.IO;
using Talretec.Base.Type;

namespace Talretec.Util
{
    /// <summary>
    /// File and folder helpers shared by the framework and the programs. A "folder name" here is
    /// the folder part of a path; paths are passed through as given (no normalisation).
    /// </summary>
    public static class PathUtil
    {
        public static string Combine(string folder, string name)
        {
            return Path.Combine(folder, name);
        }

        public static bool ExistsFile(string path)
        {
            return !string.IsNullOrEmpty(path) && File.Exists(path);
        }

        public static bool ExistsFolder(string path)
        {
            return !string.IsNullOrEmpty(path) && Directory.Exists(path);
        }

        /// <summary>
        /// The folder that holds the path: "C:\a\b.txt" gives "C:\a". Null for a root or a bare name.
        /// </summary>
        public static string ParseFolderName(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            string folder = Path.GetDirectoryName(path);
            return string.IsNullOrEmpty(folder) ? null : folder;
        }

        /// <summary>
        /// Makes the folder and any missing parents; an existing folder is left as it is.
        /// </summary>
        public static void Create(string folder)
        {
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Deletes a file, or a folder with everything in it. Nothing happens when the path is
        /// not there.
        /// </summary>
        public static void Remove(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;

            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
            else if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// Deletes everything inside the folder and keeps the folder.
        /// </summary>
        public static void Clear(string folder)
        {
            if (!ExistsFolder(folder))
                return;

            foreach (string entry in Directory.GetFileSystemEntries(folder))
                Remove(entry);
        }

        /// <summary>
        /// A name no file or folder has yet, for a temporary file or folder.
        /// </summary>
        public static string GetTempName()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Every file under the folder (with its sub-folders when recursive), as full paths in
        /// sorted order; an empty list when the folder is not there.
        /// </summary>
        public static List<string> Collect(string folder, bool recursive)
        {
            List<string> result = new List<string>();
            if (!ExistsFolder(folder))
                return result;

            result.AddRange(Directory.GetFiles(folder, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));
            result.Sort(StringComparer.Ordinal);
            return result;
        }

        /// <summary>
        /// The names of the folders directly inside the folder; an empty list when it is not there.
        /// </summary>
        public static IList<string> GetDirectoryNames(string folder)
        {
            List<string> result = new List<string>();
            if (!ExistsFolder(folder))
                return result;

            foreach (string directory in Directory.GetDirectories(folder))
                result.Add(Path.GetFileName(directory));
            result.Sort(StringComparer.OrdinalIgnoreCase);
            return result;
        }

        /// <summary>
        /// The path as seen from baseFolder: ("C:\a", "C:\a\b\c") gives "b\c", the base itself
        /// gives "". A path outside baseFolder is returned as it is.
        /// </summary>
        public static string ToRelative(string baseFolder, string path)
        {
            if (string.IsNullOrEmpty(baseFolder) || string.IsNullOrEmpty(path))
                return path;

            string root = baseFolder.TrimEnd('\\', '/');
            if (string.Equals(path.TrimEnd('\\', '/'), root, StringComparison.OrdinalIgnoreCase))
                return string.Empty;

            if (path.Length > root.Length && path.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                && (path[root.Length] == '\\' || path[root.Length] == '/'))
                return path.Substring(root.Length + 1);

            return path;
        }

        /// <summary>
        /// Total size in bytes of the files under the folder; 0 when it is not there.
        /// </summary>
        public static long GetCapacity(string folder)
        {
            long size = 0;
            foreach (string file in Collect(folder, true))
                size += new FileInfo(file).Length;
            return size;
        }

        public static void SetCreationTime(string path, Date date)
        {
            if (File.Exists(path))
                File.SetCreationTime(path, date.ToDateTime());
            else if (Directory.Exists(path))
                Directory.SetCreationTime(path, date.ToDateTime());
        }

        public static void SetModifiedTime(string path, Date date)
        {
            if (File.Exists(path))
                File.SetLastWriteTime(path, date.ToDateTime());
            else if (Directory.Exists(path))
                Directory.SetLastWriteTime(path, date.ToDateTime());
        }

        /// <summary>
        /// An http(s) or ftp address rather than a file path.
        /// </summary>
        public static bool IsWebPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            return path.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                || path.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A file of the virtual file system, kept in its local temp folder (VfsUtils).
        /// </summary>
        public static bool IsVfsPath(string path)
        {
            return VfsUtils.IsVfsFile(path);
        }

        /// <summary>
        /// The path shortened to fit maxWidth (device-independent units, the default UI font) for
        /// a window list entry: the root, "...", and as many trailing folders as fit before the
        /// file name, e.g. "C:\...\Reports\May.docx". A file name that alone is too wide keeps its
        /// end: "...ort for May.docx". A path that fits is returned as it is.
        /// </summary>
        public static string AbbreviatePathName(string path, double maxWidth)
        {
            const string ellipsis = "...";
            if (string.IsNullOrEmpty(path) || TextUtil.GetWidthOfString(path) <= maxWidth)
                return path;

            string[] parts = path.Split('\\', '/');
            string tail = parts[parts.Length - 1];
            string head = parts.Length > 1 ? parts[0] + "\\" + ellipsis + "\\" : ellipsis;
            for (int i = parts.Length - 2; i >= 1; i--)
            {
                string longer = parts[i] + "\\" + tail;
                if (TextUtil.GetWidthOfString(head + longer) > maxWidth)
                    break;
                tail = longer;
            }

            string result = head + tail;
            while (TextUtil.GetWidthOfString(result) > maxWidth && tail.Length > 1)
            {
                tail = tail.Substring(1);
                result = ellipsis + tail;
            }
            return result;
        }
    }
}
