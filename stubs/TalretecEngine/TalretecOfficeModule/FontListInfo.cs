// Stand-in for the office engine's native font list info (TalretecOfficeModule): this machine's fonts in the engine's
// categories, which a frame hands out as a pointer (GetFontListInfo) and the framework's font list manager reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace TalretecOfficeModule
{
    /// <summary>
    /// Font lists by category name ("All", "Head", "Body", "Design", "Office", "System"), each
    /// font with its type (0 TrueType, 1 OpenType, 2 Type 1, 3 other). The pointer a frame hands
    /// out is a handle to the list, which FromHandle gives back.
    /// </summary>
    public sealed class FontListInfo
    {
        public sealed class Font
        {
            public Font(string name, int type)
            {
                Name = name;
                Type = type;
            }

            public string Name { get; private set; }

            public int Type { get; private set; }
        }

        private static FontListInfo installed;
        private readonly Dictionary<string, List<Font>> categories = new Dictionary<string, List<Font>>();
        private GCHandle handle;

        /// <summary>
        /// The pointer that stands for this list; it stays valid while the process runs.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                if (!handle.IsAllocated)
                {
                    handle = GCHandle.Alloc(this);
                }
                return GCHandle.ToIntPtr(handle);
            }
        }

        /// <summary>
        /// The list a pointer stands for; null for no pointer.
        /// </summary>
        public static FontListInfo FromHandle(IntPtr pointer)
        {
            return pointer == IntPtr.Zero ? null : GCHandle.FromIntPtr(pointer).Target as FontListInfo;
        }

        public void Add(string category, Font font)
        {
            List<Font> fonts;
            if (!categories.TryGetValue(category, out fonts))
            {
                categories[category] = fonts = new List<Font>();
            }
            fonts.Add(font);
        }

        /// <summary>
        /// The fonts of a category, in the engine's order; empty for a category it doesn't have.
        /// </summary>
        public IList<Font> GetFonts(string category)
        {
            List<Font> fonts;
            return categories.TryGetValue(category, out fonts) ? fonts : new List<Font>();
        }

        /// <summary>
        /// This machine's fonts, sorted once: "System" the installed ones, "Office" those in the
        /// suite's own font folders (${App}\Fonts, ${UserSharedData}\User\Fonts), "All" both by
        /// name. Of each font, one with a symbol face goes to "Design", one whose faces are all
        /// semi-bold or heavier to "Head", any other to "Body".
        /// </summary>
        public static FontListInfo Installed
        {
            get
            {
                if (installed == null)
                {
                    FontListInfo info = new FontListInfo();
                    IEnumerable<FontFamily> office = new[] { @"${App}\Fonts", @"${UserSharedData}\User\Fonts" }
                        .Select(dir => PathUtil.PathToAbsolute(dir))
                        .Where(Directory.Exists)
                        .SelectMany(dir => Fonts.GetFontFamilies(dir + Path.DirectorySeparatorChar));
                    foreach (var family in Fonts.SystemFontFamilies.Select(f => new { Family = f, Category = "System" })
                        .Concat(office.Select(f => new { Family = f, Category = "Office" }))
                        .OrderBy(f => NameOf(f.Family), StringComparer.CurrentCultureIgnoreCase))
                    {
                        info.Sort(family.Family, family.Category);
                    }
                    installed = info;
                }
                return installed;
            }
        }

        private void Sort(FontFamily family, string origin)
        {
            List<GlyphTypeface> faces = new List<GlyphTypeface>();
            foreach (Typeface typeface in family.GetTypefaces())
            {
                GlyphTypeface face;
                if (typeface.TryGetGlyphTypeface(out face))
                {
                    faces.Add(face);
                }
            }
            if (faces.Count == 0)
            {
                return;
            }

            string extension = Path.GetExtension(faces[0].FontUri.LocalPath).ToLowerInvariant();
            Font font = new Font(NameOf(family), extension == ".ttf" || extension == ".ttc" ? 0 : extension == ".otf" ? 1 : extension == ".pfm" || extension == ".pfb" ? 2 : 3);
            Add("All", font);
            Add(origin, font);
            Add(faces.Any(face => face.Symbol) ? "Design" : faces.All(face => face.Weight >= FontWeights.SemiBold) ? "Head" : "Body", font);
        }

        private static string NameOf(FontFamily family)
        {
            return family.Source.Substring(family.Source.LastIndexOf('#') + 1);
        }
    }
}
