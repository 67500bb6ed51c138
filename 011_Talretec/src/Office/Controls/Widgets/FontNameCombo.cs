using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Manager;

namespace Talretec.Office.Controls.Widgets
{
    /// <summary>
    /// Font name combo of the toolbars and dialogs: lists the fonts of the office engine's font
    /// categories (every category in turn, or only all fonts without categories) and shows the
    /// icon of the current font's type beside the name.
    /// </summary>
    public class FontNameCombo : Combo
    {
        /// <summary>
        /// Whether the list shows the fonts category by category.
        /// </summary>
        public bool HasCategory { get; set; }

        public FontNameCombo(Talretec.Controls.Engine engine)
            : base(engine)
        {
            Init();
            HasCategory = true;
            IsEditable = true;
            IsSearchStyle = true;
        }

        /// <summary>
        /// The selected font, or null.
        /// </summary>
        public FontData SelectedItem
        {
            get { return GetSelectedItem() as FontData; }
        }

        /// <summary>
        /// Shows the icon of a font type index (see FONTTYPE).
        /// </summary>
        public void SetTypeIcon(int typeIndex)
        {
            FontListInfoManager manager = GetManager();
            Image = manager == null ? null : manager.GetFontTypeImage(typeIndex);
        }

        /// <summary>
        /// Fills the list from the engine's font categories.
        /// </summary>
        public void CreateCategories()
        {
            FontListInfoManager manager = GetManager();
            if (manager == null)
            {
                return;
            }

            Clear();
            int categoryCount = HasCategory ? manager.GetCategoryCount() : System.Math.Min(1, manager.GetCategoryCount());
            for (int category = 0; category < categoryCount; ++category)
            {
                int count = manager.GetFontListCount(category);
                for (int i = 0; i < count; ++i)
                {
                    FontData font = manager.GetFontData(category, i);
                    if (font != null)
                    {
                        Add(new FontData(font.Caption, font.GetImage(), font.FontType, font.ThemeDesc));
                    }
                }
            }
        }

        private FontListInfoManager GetManager()
        {
            OfficeControlEngine engine = Engine as OfficeControlEngine;
            return engine == null ? null : engine.FontListInfoManager;
        }
    }
}
