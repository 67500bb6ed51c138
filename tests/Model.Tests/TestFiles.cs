/*
 * Helpers shared by the model tests. NewFolder gives each caller an empty temporary folder of its
 * own, and Png writes a solid-colour image into it. Part and PartBytes open a written zip package
 * and read one entry back as text or bytes for assertions.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;

namespace Model.Tests
{
    /// <summary>
    /// Temporary folders, small images and reading back a written package.
    /// </summary>
    static class TestFiles
    {
        public static string NewFolder()
        {
            // The GUID in format N (32 hex digits, no dashes) gives separate calls separate
            // folders.
            string path = Path.Combine(Path.GetTempPath(), "model-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static string Png(string folder, string name, int width, int height, Color color)
        {
            string path = Path.Combine(folder, name);
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                // The Graphics is disposed before Save, so drawing is finished when the bitmap is
                // written.
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        public static string Part(string package, string partName)
        {
            using (ZipArchive zip = ZipFile.OpenRead(package))
            {
                ZipArchiveEntry entry = zip.GetEntry(partName);
                // A missing entry gives null, which lets a test assert that a part is absent.
                if (entry == null)
                    return null;
                using (StreamReader reader = new StreamReader(entry.Open()))
                    return reader.ReadToEnd();
            }
        }

        public static byte[] PartBytes(string package, string partName)
        {
            using (ZipArchive zip = ZipFile.OpenRead(package))
            using (MemoryStream memory = new MemoryStream())
            {
                // The entry stream is copied into memory while the archive is still open.
                zip.GetEntry(partName).Open().CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
