/*
 * Shows the glyphs of a system font in a symbol grid beside a row of recently used symbols, and
 * returns one symbol with its font through the parameter set. OnInitDialog fills the recent row
 * from the engine's recent manager, lists the system fonts and calls ShowFont. ShowFont rebuilds
 * the grid again each time the font combo commands. OnOK prefers the grid selection over the
 * recent row, writes the symbol and font, and records the symbol as recent. chosenSymbol and
 * chosenFont carry the pick between those steps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Symbol dialog: the characters of a chosen font and the recently used symbols. OK writes the
    /// chosen symbol (ID_Symbol) and its font (ID_FontName) into the set and makes the symbol the
    /// most recent one; a symbol given in ID_CurrentSymbol is selected when the dialog opens.
    /// </summary>
    public class InsertSymbolDlg : ParameterSetDlg
    {
        public enum SetId
        {
            ParamDialogText = 0
        }

        public enum ItemId
        {
            ID_Symbol = 0,
            ID_FontName = 1,
            ID_CurrentSymbol = 2,
            ID_InsertAsChar = 3
        }

        private Combo fontCombo;
        private Symbol symbolList;
        private HorizSymbol recentList;
        private string chosenSymbol;
        private string chosenFont;

        public InsertSymbolDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_insert_symbol_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            fontCombo = Find("IDC_SymbolFontCombo", true) as Combo;
            symbolList = Find("IDC_SymbolList", true) as Symbol;
            recentList = Find("IDC_RecentSymbolList", true) as HorizSymbol;

            if (recentList != null)
            {
                // With no recent manager the list is null, and the recent row is built from that.
                List<string> recent = Engine.RecentManager == null ? null : Engine.RecentManager.GetRecentSymbols(Engine.PathManager.AppName);
                recentList.Items = new SymbolItems(Engine, SymbolItems.ConvertToSymbolItems(recent), string.Empty);
            }

            // The symbol to preselect is read only when the item is present, and it is applied
            // only to the first font shown.
            string current = Set != null && Set.ItemExist((int)ItemId.ID_CurrentSymbol) ? Set.GetString((int)ItemId.ID_CurrentSymbol) : null;
            if (fontCombo != null)
            {
                // Fonts are sorted by family name, so the combo order does not depend on how the
                // system enumerates them.
                foreach (FontFamily family in Fonts.SystemFontFamilies.OrderBy(f => f.Source))
                {
                    fontCombo.Add(new Talretec.Controls.Data(family.Source));
                }
                // Changing fonts passes null, so the new grid starts at its first glyph instead of
                // the initial symbol.
                fontCombo.Commanding += (sender, e) => ShowFont(fontCombo.Text, null);
                if (fontCombo.Count > 0)
                {
                    fontCombo.SelectedIndex = 0;
                }
            }

            // Without a combo, the system message font is shown instead.
            ShowFont(fontCombo == null ? System.Windows.SystemFonts.MessageFontFamily.Source : fontCombo.Text, current);
        }

        /// <summary>
        /// Fills the symbol list with every character the font has a glyph for, selecting
        /// <paramref name="select"/> when it is among them.
        /// </summary>
        private void ShowFont(string fontName, string select)
        {
            if (symbolList == null || string.IsNullOrEmpty(fontName))
            {
                return;
            }

            List<SymbolItems.Item> items = new List<SymbolItems.Item>();
            // Only the first typeface that yields a GlyphTypeface is used; the break after it
            // keeps other faces from adding duplicate characters.
            foreach (Typeface typeface in new FontFamily(fontName).GetTypefaces())
            {
                GlyphTypeface glyphs;
                if (!typeface.TryGetGlyphTypeface(out glyphs))
                {
                    continue;
                }

                // Codes below 0x20 are control characters with nothing to show. Ascending order
                // lays the grid out by code point, and ConvertFromUtf32 turns codes above 0xFFFF
                // into a surrogate pair.
                foreach (int code in glyphs.CharacterToGlyphMap.Keys.Where(c => c >= 0x20).OrderBy(c => c))
                {
                    items.Add(new SymbolItems.Item(char.ConvertFromUtf32(code), fontName));
                }
                break;
            }

            symbolList.Items = new SymbolItems(Engine, items, fontName);
            // A null select, or one the font lacks, gives index 0; a font with no glyphs gives -1,
            // so nothing is selected.
            int index = select == null ? 0 : items.FindIndex(item => item.Symbol == select);
            symbolList.SelectedIndex = items.Count == 0 ? -1 : (index < 0 ? 0 : index);
        }

        protected override void OnOK()
        {
            chosenSymbol = null;
            // The grid wins when both have a selection; the recent row is used only when the grid
            // has none.
            if (symbolList != null && symbolList.Items != null && symbolList.SelectedIndex >= 0)
            {
                chosenSymbol = symbolList.Items.GetString(symbolList.SelectedIndex);
                chosenFont = symbolList.Items.GetFontName(symbolList.SelectedIndex);
            }
            else if (recentList != null && recentList.Items != null && recentList.SelectedIndex >= 0)
            {
                chosenSymbol = recentList.Items.GetString(recentList.SelectedIndex);
                chosenFont = recentList.Items.GetFontName(recentList.SelectedIndex);
            }

            if (string.IsNullOrEmpty(chosenSymbol))
            {
                // With nothing chosen, base.OnOK is not called and the set is left unchanged.
                return;
            }

            if (Set == null)
            {
                // Created here so a dialog opened without a set can still return its pick.
                Set = new TalretecParameterSet((int)SetId.ParamDialogText);
            }
            Set.SetString((int)ItemId.ID_Symbol, chosenSymbol);
            Set.SetString((int)ItemId.ID_FontName, chosenFont ?? string.Empty);

            if (Engine.RecentManager != null)
            {
                Engine.RecentManager.AddRecentSymbol(Engine.PathManager.AppName, new List<string> { chosenSymbol });
            }

            base.OnOK();
        }
    }
}
