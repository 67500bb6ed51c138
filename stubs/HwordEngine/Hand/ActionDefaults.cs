// Stand-in for the engine's dialog action defaults: per parameter-set id, the items a dialog's converter and code read without a check, as a new document has them.
using System.Collections.Generic;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    /// <summary>
    /// What a new document gives a dialog action's set, by set id (ActionSets): the items the
    /// action's converter and its dialog read without a check, with the values of a new document
    /// from the Normal template (a Letter page with 1-inch margins, one section, no borders, the
    /// Normal style's 10-point Times New Roman, no selection). An item whose value is 0 or empty is
    /// left out, as an absent item reads as that. The frame lays the last set the action ran with on
    /// the document over these.
    /// </summary>
    internal static class ActionDefaults
    {
        private delegate void Item(TalretecParameterSet set);

        private const string NormalFont = "Times New Roman";
        private const float NormalSize = 10f;
        private const int PageWidth = 12240;
        private const int PageHeight = 15840;
        private const int Margin = 1440;
        private const int HalfInch = 720;
        private const string Paragraphs = "Paragraphs";

        /// <summary>
        /// Apply-to values: the whole document and this point forward (the page and section
        /// dialogs' ApplyTo), a paragraph (PageBordersDlg.ApplyTo.PARAGRAPH).
        /// </summary>
        private const int WholeDocument = 4;
        private const int ThisPointForward = 1;
        private const int Paragraph = 6;

        private static readonly Dictionary<int, Item[]> BySet = new Dictionary<int, Item[]>
        {
            // Border, Page Borders, Shading (BorderBase's converter, PageBordersDlg): paragraph
            // borders applied to the paragraph (512), page borders measured from the text (513:
            // position kind 4, 0), each with its sides off and a single line of 1/2 pt in the
            // automatic colour; shading (514) applied to the paragraph, no fill colour, the
            // pattern colour automatic (read back unchecked on OK).
            { 308, new[] { Set(512, 76, Int(513, Paragraph), Borders(512)), Set(513, 77, Int(513, 4), Borders(512)), Set(514, 82, Int(513, Paragraph), Set(515, 0)) } },
            // Combine Characters: the size of the combined text (PsID.ID_Tv2OfCharSize).
            { 315, new[] { Float(40, NormalSize) } },
            // Edit Recipient List: no data source, so no columns (512, 513; the dialog's header
            // and records).
            { 333, new[] { Texts(512), Texts(513) } },
            // Envelopes and Labels: the addresses' run formats, which the options dialog hands to
            // the font dialog unchecked.
            { 334, new[] { Font(525), Font(530) } },
            // Font: the face names (local, Latin, complex script), the sizes and the scale.
            { 337, new[] { Text(513, NormalFont), Text(514, NormalFont), Text(515, NormalFont), Float(516, NormalSize), Float(541, NormalSize), Int(518, 100) } },
            // Grid and Guidelines: the default start of the grid, the top and left margins.
            { 340, new[] { Int(529, Margin), Int(528, Margin) } },
            // Horizontal Line, as HorizontalLineDlg reads them: the text width as the most it can
            // take (518), the full width (512, per cent), the width measured in per cent (513) and
            // the automatic colour (516, its item 0 the automatic mark 12; read back unchecked on
            // OK).
            { 342, new[] { Int(518, HwordMarkerProxy.TextWidth), Int(512, 100), Int(513, 1), Set(516, 0, Int(0, 12)) } },
            // Insert Table: automatic column width.
            { 349, new[] { Int(515, -1) } },
            // Page Setup, Margins, Paper Size: the Letter page, its margins, header and footer,
            // portrait, one column across the text width with 1/2-inch spacing, applied to the
            // whole document out of the whole document and this point forward.
            { 358, new[] { Int(512, PageWidth), Int(513, PageHeight), Int(514, Margin), Int(515, Margin), Int(516, Margin), Int(517, Margin), Int(518, HalfInch), Int(519, HalfInch), Int(523, 1), Int(524, WholeDocument), Int(539, 1), Int(548, HwordMarkerProxy.TextWidth), Int(549, HalfInch), Ints(551, WholeDocument, ThisPointForward) } },
            // Match Fields: the thirty address fields, none matched.
            { 359, new[] { Texts(512, new string[30]) } },
            // Multilevel List: the nine levels' number formats.
            { 363, new[] { Levels(512) } },
            // Numbering Style: the number's font, which the font dialog opens on.
            { 366, new[] { Font(515) } },
            // Ruby Text: no selected text, so no ruby entries.
            { 376, new[] { Sets(516, 0, 0) } },
            // Sort: fields separated by tabs; each of the three keys (sort by, then by) offers the
            // paragraphs and is on them, as are the keys' "using" lists.
            { 383, new[] { Text(12, "\t"), KeyLists(4), KeyLists(514), Texts(9, Paragraphs, Paragraphs, Paragraphs), Texts(1, Paragraphs, Paragraphs, Paragraphs) } },
            // Tabs: default tab stops every 1/2 inch.
            { 390, new[] { Int(517, HalfInch) } },
            // Text Direction: applied to the whole document out of the whole document and this point
            // forward (TextDirectionDlg.ApplyTo's ALL_SECTION and NEW_SECTION).
            { 392, new[] { Ints(515, WholeDocument, ThisPointForward) } },
            // Zoom: 100 per cent.
            { 399, new[] { Float(513, 1f) } },
        };

        /// <summary>
        /// Puts the defaults of set <paramref name="setId"/> into <paramref name="set"/>; a set
        /// without any leaves it as it is.
        /// </summary>
        public static void Fill(int setId, TalretecParameterSet set)
        {
            Item[] items;
            if (set != null && BySet.TryGetValue(setId, out items))
            {
                foreach (Item item in items)
                {
                    item(set);
                }
            }
        }

        private static Item Int(long id, int value)
        {
            return set => set.SetInt(id, value);
        }

        private static Item Float(long id, float value)
        {
            return set => set.SetFloat(id, value);
        }

        private static Item Text(long id, string value)
        {
            return set => set.SetString(id, value);
        }

        private static Item Set(long id, int setId, params Item[] items)
        {
            return set => set.SetItemSet(id, New(setId, items));
        }

        private static Item Ints(long id, params int[] values)
        {
            return set =>
            {
                TalretecParameterArray array = new TalretecParameterArray(values.Length);
                for (int i = 0; i < values.Length; i++)
                {
                    array.SetInt(i, (long)TalretecTypeEnum.Int, values[i]);
                }
                set.SetItemArray(id, array);
            };
        }

        /// <summary>
        /// An array of texts (a null text is empty); none for an empty array.
        /// </summary>
        private static Item Texts(long id, params string[] values)
        {
            return set =>
            {
                TalretecParameterArray array = new TalretecParameterArray(values.Length);
                for (int i = 0; i < values.Length; i++)
                {
                    array.SetString(i, values[i] ?? string.Empty);
                }
                set.SetItemArray(id, array);
            };
        }

        /// <summary>
        /// The sort keys' choices (SortTextDlgActor's items 4 and 514): three keys, each offering
        /// the paragraphs.
        /// </summary>
        private static Item KeyLists(long id)
        {
            return set =>
            {
                TalretecParameterArray keys = new TalretecParameterArray(3);
                for (int i = 0; i < 3; i++)
                {
                    TalretecParameterArray choices = new TalretecParameterArray(1);
                    choices.SetString(0, Paragraphs);
                    keys.SetItemArray(i, choices);
                }
                set.SetItemArray(id, keys);
            };
        }

        /// <summary>
        /// An array of <paramref name="count"/> sets, each holding <paramref name="items"/>.
        /// </summary>
        private static Item Sets(long id, int count, int setId, params Item[] items)
        {
            return set =>
            {
                TalretecParameterArray array = new TalretecParameterArray(count);
                for (int i = 0; i < count; i++)
                {
                    array.SetItemSet(i, New(setId, items));
                }
                set.SetItemArray(id, array);
            };
        }

        /// <summary>
        /// A border set (75): the nine sides (BorderBase.BorderType, 512: off) and their lines (513:
        /// BorderStyle.SINGLE, 1/2 pt in 1/20 pt, an empty colour set for the automatic colour).
        /// </summary>
        private static Item Borders(long id)
        {
            return Set(id, 75, Ints(512, new int[9]), Sets(513, 9, 74, Int(512, 1), Float(513, 10f), Set(518, 0)));
        }

        /// <summary>
        /// A run format in the font dialog's items: the Normal style's face and size.
        /// </summary>
        private static Item Font(long id)
        {
            return Set(id, 337, Text(513, NormalFont), Text(514, NormalFont), Float(516, NormalSize));
        }

        /// <summary>
        /// The nine levels of a multilevel list, each with its number format (512): "%1." to "%9.".
        /// </summary>
        private static Item Levels(long id)
        {
            return set =>
            {
                TalretecParameterArray array = new TalretecParameterArray(9);
                for (int i = 0; i < 9; i++)
                {
                    array.SetItemSet(i, New(0, Text(512, "%" + (i + 1) + ".")));
                }
                set.SetItemArray(id, array);
            };
        }

        private static TalretecParameterSet New(int setId, params Item[] items)
        {
            TalretecParameterSet set = new TalretecParameterSet(setId);
            foreach (Item item in items)
            {
                item(set);
            }
            return set;
        }
    }
}
