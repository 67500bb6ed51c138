/*
 * Holds a list of symbol items for ISymbolItems consumers and answers per-index questions about
 * them: the text, the font (the item's font, then the list's font, then a given family), a caption
 * of code points, the reading direction and the colour. Every index lookup goes through GetItem,
 * so an index out of range gives null, empty text or the list's defaults instead of throwing.
 * RemoveAt is the only change after construction, and it raises Removed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The symbols a symbol widget shows: each a character (or string) in a font, captioned by its
    /// code point ("U+00A9"). Items without a font of their own use the list's font.
    /// </summary>
    public class SymbolItems : ISymbolItems
    {
        public sealed class Item
        {
            public string Symbol;
            public string FontName;

            public Item(string symbol, string fontName)
            {
                Symbol = symbol;
                FontName = fontName;
            }
        }

        /// <summary>
        /// The list passed to the constructor itself, not a copy, so RemoveAt and Dispose also
        /// change the caller's list.
        /// </summary>
        private readonly List<Item> items;
        private readonly string fontName;

        public event EventHandler Removed;

        public Talretec.Controls.Engine Engine { get; private set; }

        public SymbolItems(Talretec.Controls.Engine engine, List<Item> items, string fontName)
        {
            Engine = engine;
            this.items = items ?? new List<Item>();
            // Null becomes empty; an empty list font then defers to the FontFamily overload of
            // GetFontName.
            this.fontName = fontName ?? string.Empty;
        }

        /// <summary>
        /// Items for stored symbols (the recent symbols), each in the list's font.
        /// </summary>
        public static List<Item> ConvertToSymbolItems(List<string> symbols)
        {
            List<Item> result = new List<Item>();
            if (symbols != null)
            {
                foreach (string symbol in symbols)
                {
                    // Null and empty strings are dropped, so the result may be shorter than the
                    // input.
                    if (!string.IsNullOrEmpty(symbol))
                    {
                        // The item has no font of its own, so GetFontName returns the list's font
                        // for it.
                        result.Add(new Item(symbol, null));
                    }
                }
            }

            return result;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public CultureInfo GetCultureInfo()
        {
            return CultureInfo.CurrentUICulture;
        }

        public string GetFontName(int index)
        {
            Item item = GetItem(index);
            return item == null || string.IsNullOrEmpty(item.FontName) ? fontName : item.FontName;
        }

        public string GetFontName(int index, FontFamily fontFamily)
        {
            string name = GetFontName(index);
            // Example: an item without a font, in a list without a font, gives fontFamily.Source,
            // such as Arial for a FontFamily made from Arial.
            return string.IsNullOrEmpty(name) && fontFamily != null ? fontFamily.Source : name;
        }

        public string GetString(int index)
        {
            Item item = GetItem(index);
            return item == null ? null : item.Symbol;
        }

        /// <summary>
        /// The code points of the symbol: "U+00A9", or "U+0041 U+0301" for a sequence.
        /// </summary>
        public string GetCaption(int index)
        {
            string symbol = GetString(index);
            if (string.IsNullOrEmpty(symbol))
            {
                return string.Empty;
            }

            List<string> codes = new List<string>();
            // Steps by code point: two chars for a surrogate pair, one otherwise.
            for (int i = 0; i < symbol.Length; i += char.IsSurrogatePair(symbol, i) ? 2 : 1)
            {
                codes.Add(string.Format("U+{0:X4}", char.ConvertToUtf32(symbol, i)));
            }
            return string.Join(" ", codes);
        }

        /// <summary>
        /// Right to left for Hebrew and Arabic symbols.
        /// </summary>
        public FlowDirection GetDirection(int index)
        {
            string symbol = GetString(index);
            if (!string.IsNullOrEmpty(symbol))
            {
                // Only the first code point decides, so a sequence that starts with a Latin letter
                // is left to right whatever follows.
                int code = char.ConvertToUtf32(symbol, 0);
                // These are the Unicode ranges from Hebrew through Arabic Extended-A, plus the
                // Hebrew and Arabic presentation forms; for example U+05D0, the Hebrew letter
                // alef, falls in the first range.
                if ((code >= 0x0590 && code <= 0x08FF) || (code >= 0xFB1D && code <= 0xFDFF) || (code >= 0xFE70 && code <= 0xFEFF))
                {
                    return FlowDirection.RightToLeft;
                }
            }

            return FlowDirection.LeftToRight;
        }

        public FontFamily GetFontFamily(string name)
        {
            // An empty name gives the system message font rather than a FontFamily built from an
            // empty name.
            return string.IsNullOrEmpty(name) ? SystemFonts.MessageFontFamily : new FontFamily(name);
        }

        public Brush GetFontColor(int index)
        {
            // The same brush for every index.
            return SystemColors.ControlTextBrush;
        }

        public void RemoveAt(int index)
        {
            // An index out of range is ignored and raises no Removed.
            if (index < 0 || index >= items.Count)
            {
                return;
            }

            items.RemoveAt(index);
            Removed?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            // Empties the list it shares with the caller; the object stays usable with Count 0.
            items.Clear();
        }

        private Item GetItem(int index)
        {
            return index < 0 || index >= items.Count ? null : items[index];
        }
    }
}
