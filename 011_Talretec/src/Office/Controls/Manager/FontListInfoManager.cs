using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Talretec.Controls;

namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// The font categories the font name combos and the font list setup dialogs show: the ones the
    /// programs provide (all fonts, head, body, design, office, system, recently used, favorites)
    /// and the user's own. The engine hands in its native font list info; the categories are built
    /// from it on Init and replaced by what the setup dialog saves.
    /// </summary>
    public class FontListInfoManager
    {
        private sealed class Category
        {
            public string Name;
            public CategoryType? Type;
            public List<FontData> Fonts = new List<FontData>();
        }

        private static readonly CategoryType[] ProvidedTypes =
        {
            CategoryType.All, CategoryType.Head, CategoryType.Body, CategoryType.Design,
            CategoryType.Office, CategoryType.System
        };

        private readonly Talretec.Controls.Engine engine;
        private List<Category> categories;
        private IntPtr fontListInfo;

        /// <summary>
        /// Language of the font names shown (0 for the names as installed).
        /// </summary>
        public int LanguageIndex { get; set; }

        public FontListInfoManager(Talretec.Controls.Engine engine)
        {
            this.engine = engine;
        }

        /// <summary>
        /// The engine's native font list info the categories are read from.
        /// </summary>
        public void SetFontListInfo(IntPtr fontListInfo)
        {
            this.fontListInfo = fontListInfo;
        }

        /// <summary>
        /// Builds the categories once: each provided category holds the fonts of the engine's
        /// category of that name (without the engine's font list info, "all" holds every installed
        /// font), "recently" the recently used ones. Later calls keep what was built or saved.
        /// </summary>
        public void Init()
        {
            if (categories != null)
            {
                return;
            }

            categories = new List<Category>();
            foreach (CategoryType type in ProvidedTypes.Concat(new[] { CategoryType.Recently, CategoryType.Favorite }))
            {
                categories.Add(new Category { Name = GetCategoryName(type), Type = type });
            }

            TalretecOfficeModule.FontListInfo info = TalretecOfficeModule.FontListInfo.FromHandle(fontListInfo);
            foreach (Category category in categories.Where(c => info != null && ProvidedTypes.Contains(c.Type.Value)))
            {
                foreach (TalretecOfficeModule.FontListInfo.Font font in info.GetFonts(category.Type.ToString()))
                {
                    category.Fonts.Add(new FontData(font.Name, GetFontTypeImage(font.Type), font.Type, null));
                }
            }

            Category all = categories[0];
            foreach (string name in info == null ? GetInstalledFontNames() : new string[0])
            {
                all.Fonts.Add(new FontData(name, GetFontTypeImage((int)Widgets.FONTTYPE.TTF), (int)Widgets.FONTTYPE.TTF, null));
            }

            // The recently used fonts are the ones the program recorded with AddRecentFont.
            Talretec.Office.Util.OfficeRecentManager recent = engine == null ? null : engine.RecentManager as Talretec.Office.Util.OfficeRecentManager;
            if (recent != null && recent.IniManager != null)
            {
                Category recently = categories.First(c => c.Type == CategoryType.Recently);
                foreach (Talretec.Office.Util.FontInfo font in recent.GetRecentFonts(engine.PathManager.AppName))
                {
                    recently.Fonts.Add(new FontData(font.Name, GetFontTypeImage(font.FontType), font.FontType, null));
                }
            }
        }

        /// <summary>
        /// Drops the categories, so the next Init builds them again.
        /// </summary>
        public void ResetList()
        {
            categories = null;
        }

        public int GetCategoryCount()
        {
            return categories == null ? 0 : categories.Count;
        }

        public void GetCategoryinfo(int index, ref string name, ref int count)
        {
            Category category = GetCategory(index);
            if (category == null)
            {
                return;
            }

            name = category.Name;
            count = category.Fonts.Count;
        }

        public int GetFontListCount(int index)
        {
            Category category = GetCategory(index);
            return category == null ? 0 : category.Fonts.Count;
        }

        public FontData GetFontData(int index, int fontIndex)
        {
            Category category = GetCategory(index);
            if (category == null || fontIndex < 0 || fontIndex >= category.Fonts.Count)
            {
                return null;
            }

            return category.Fonts[fontIndex];
        }

        /// <summary>
        /// The localized names of the categories the programs provide.
        /// </summary>
        public List<string> GetDefaultProvideCategoryNames()
        {
            return ProvidedTypes.Select(GetCategoryName).ToList();
        }

        /// <summary>
        /// One data source per category with copies of its fonts, for a dialog to edit.
        /// </summary>
        public List<DataSource> CreateCategories()
        {
            List<DataSource> result = new List<DataSource>();
            if (categories == null)
            {
                return result;
            }

            foreach (Category category in categories)
            {
                DataSource source = new DataSource(engine);
                foreach (FontData font in category.Fonts)
                {
                    source.Add(new FontData(font.Caption, font.GetImage(), font.FontType, font.ThemeDesc));
                }
                result.Add(source);
            }

            return result;
        }

        /// <summary>
        /// Takes over the edited categories: the i-th data source replaces the fonts of the i-th
        /// category, and data sources beyond the known categories become user categories.
        /// </summary>
        public void SaveCategories(List<DataSource> edited)
        {
            if (edited == null)
            {
                return;
            }

            Init();
            for (int i = 0; i < edited.Count; ++i)
            {
                if (i >= categories.Count)
                {
                    categories.Add(new Category { Name = GetCategoryName(CategoryType.User) + " " + (i - categories.Count + 1), Type = CategoryType.User });
                }

                List<FontData> fonts = new List<FontData>();
                DataSource source = edited[i];
                for (int j = 0; source != null && j < source.Count; ++j)
                {
                    FontData font = source.GetAt(j) as FontData;
                    if (font != null)
                    {
                        fonts.Add(font);
                    }
                }
                categories[i].Fonts = fonts;
            }
        }

        /// <summary>
        /// The category type a category name stands for, by its localized name or its type name;
        /// null for the user's own categories.
        /// </summary>
        public CategoryType? ConvertStringToType(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            foreach (CategoryType type in Enum.GetValues(typeof(CategoryType)))
            {
                if (name == type.ToString() || name == GetCategoryName(type))
                {
                    return type;
                }
            }

            return null;
        }

        /// <summary>
        /// The type name of a category ("Theme", "User", ...); a category of the user's own gives
        /// "User".
        /// </summary>
        public string GetEnumFontTypeToString(string name)
        {
            CategoryType? type = ConvertStringToType(name);
            return (type ?? CategoryType.User).ToString();
        }

        /// <summary>
        /// Whether a type name is the theme's fonts or a category of the user's own, which the
        /// programs list apart from the provided ones.
        /// </summary>
        public bool IsThemeOrUserCategory(string typeName)
        {
            return typeName == CategoryType.Theme.ToString() || typeName == CategoryType.User.ToString();
        }

        /// <summary>
        /// The icon of a font type index (see FONTTYPE).
        /// </summary>
        public Talretec.Controls.Image GetFontTypeImage(int index)
        {
            return engine == null || engine.ImageManager == null ? null : engine.ImageManager.GetImage("font_type_" + index);
        }

        private Category GetCategory(int index)
        {
            if (categories == null || index < 0 || index >= categories.Count)
            {
                return null;
            }

            return categories[index];
        }

        private string GetCategoryName(CategoryType type)
        {
            string id = type == CategoryType.Recently || type == CategoryType.Favorite || type == CategoryType.Theme
                ? null : "IDS_Category" + type;
            if (id == null || engine == null || engine.StringManager == null)
            {
                return type.ToString();
            }

            string name = engine.StringManager.GetString(id, false);
            return string.IsNullOrEmpty(name) ? type.ToString() : name;
        }

        private static IEnumerable<string> GetInstalledFontNames()
        {
            return Fonts.SystemFontFamilies.Select(family => family.Source).OrderBy(name => name, StringComparer.CurrentCultureIgnoreCase);
        }
    }
}
