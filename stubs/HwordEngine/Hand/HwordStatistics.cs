// Stand-in for the engine's document statistics (and the status bar's word count): the pages, words, characters and paragraphs of the text the stand-in keeps for the document (its paragraphs), pages as that text fills the Normal template's page.
using System;
using System.Collections.Generic;
using System.Linq;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    public partial class HwordDocProxy
    {
        /// <summary>
        /// The text block of the Normal template's page (a Letter page less its 1-inch margins,
        /// 6.5 by 9 inches) in its 10-point type: about 90 characters a line, 54 lines a page.
        /// </summary>
        private const int CharactersPerLine = 90;
        private const int LinesPerPage = 54;

        /// <summary>
        /// The document properties' statistics items (the engine's numbers, HwordEngineSetId):
        /// characters without and with spaces, pages, paragraphs, words.
        /// </summary>
        private const int CharactersWithoutSpaces = 9;
        private const int CharactersWithSpaces = 10;
        private const int Pages = 27;
        private const int ParagraphCount = 28;
        private const int Words = 37;

        /// <summary>
        /// The pages the document's text fills: each paragraph takes its lines, at least one; a
        /// document has at least its one page.
        /// </summary>
        public int GetTotalPage()
        {
            int lines = GetParagraphs().Sum(p => Math.Max(1, (p.Length + CharactersPerLine - 1) / CharactersPerLine));
            return Math.Max(1, (lines + LinesPerPage - 1) / LinesPerPage);
        }

        /// <summary>
        /// The words of the document's text (runs of characters between spaces), as its
        /// statistics count them; the document holds no notes or text boxes, so the total counts the
        /// same.
        /// </summary>
        public int GetWordCount(bool isTotal)
        {
            return GetParagraphs().Sum(p => p.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length);
        }

        /// <summary>
        /// Writes the document's statistics into a document properties set: its pages, its words
        /// (runs of characters between spaces), its characters with and without spaces, and its
        /// paragraphs that hold text.
        /// </summary>
        internal void FillStatistics(TalretecParameterSet set)
        {
            IList<string> paragraphs = GetParagraphs();
            set.SetInt(Pages, GetTotalPage());
            set.SetInt(Words, GetWordCount(true));
            set.SetInt(CharactersWithSpaces, paragraphs.Sum(p => p.Length));
            set.SetInt(CharactersWithoutSpaces, paragraphs.Sum(p => p.Count(c => !char.IsWhiteSpace(c))));
            set.SetInt(ParagraphCount, paragraphs.Count(p => p.Any(c => !char.IsWhiteSpace(c))));
        }
    }

    public partial class HwordMarkerProxy
    {
        /// <summary>
        /// The document the marker stands in.
        /// </summary>
        internal HwordDocProxy Document;

        public int GetTotalPage()
        {
            return Document == null ? 1 : Document.GetTotalPage();
        }
    }
}
