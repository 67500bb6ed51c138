// Stand-in for the engine's find and replace: the Find pane's search runs over the text the stand-in keeps for the document (the paragraphs of the plain-text or Open XML file it was opened or made from, read once) and lists what it found; Find Next selects the match after the current one; Replace and Replace All change those paragraphs.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    public partial class HwordDocProxy
    {
        private static readonly XNamespace WordML = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private List<string> paragraphs;

        /// <summary>
        /// The document's paragraphs, read from its file the first time and kept (find, replace,
        /// statistics and save read and change the kept ones).
        /// </summary>
        internal IList<string> GetParagraphs()
        {
            if (paragraphs == null)
            {
                paragraphs = ReadParagraphs().ToList();
            }
            return paragraphs;
        }

        /// <summary>
        /// The paragraphs of the document's file: the lines of a plain-text file, the paragraphs
        /// of an Open XML document's main part (its text runs joined); none for another kind of
        /// file, a file that can't be read or a document that never had one.
        /// </summary>
        private IList<string> ReadParagraphs()
        {
            string source = filePath.Length != 0 ? filePath : templatePath;
            try
            {
                if (string.IsNullOrEmpty(source) || !File.Exists(source))
                {
                    return new string[0];
                }
                if (IsText(source))
                {
                    return File.ReadAllLines(source);
                }
                using (ZipArchive zip = ZipFile.OpenRead(source))
                {
                    ZipArchiveEntry main = zip.GetEntry("word/document.xml");
                    if (main == null)
                    {
                        return new string[0];
                    }
                    using (Stream stream = main.Open())
                    {
                        return XDocument.Load(stream).Descendants(WordML + "p").Select(p => string.Concat(p.Descendants(WordML + "t").Select(t => t.Value))).ToList();
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is XmlException || e is UnauthorizedAccessException)
            {
                return new string[0];
            }
        }

        private static bool IsText(string path)
        {
            return string.Equals(Path.GetExtension(path), ".txt", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// The ranges the last search of the frame's document found: each match of the searched text
    /// in the document's paragraphs, in order; the current one is the one last gone to.
    /// </summary>
    public partial class FindReplace
    {
        /// <summary>
        /// The Find pane's search action and its set's items: the text (512) and the options (513,
        /// the bits of the pane's option dialog: case 0x1, whole word 0x2, wildcards 0x4 (? any one
        /// character, * any run of them), prefix 0x8, suffix 0x10). The Find and Replace dialog's
        /// Replace and Replace All take the same items and the replacement (520).
        /// </summary>
        internal const int FindAction = 53800;
        internal const int ReplaceAction = 53801;
        internal const int ReplaceAllAction = 53802;
        private const int Replacement = 520;
        private const uint CaseSensitive = 0x1;
        private const uint WholeWord = 0x2;
        private const uint Wildcards = 0x4;
        private const uint Prefix = 0x8;
        private const uint Suffix = 0x10;

        private readonly HwordFrameProxy frame;
        /// <summary>
        /// Each found range: the paragraph that holds it (its place among the document's) and the
        /// match there.
        /// </summary>
        private readonly List<KeyValuePair<int, Match>> found = new List<KeyValuePair<int, Match>>();
        /// <summary>
        /// Where the current range starts: its paragraph and its place there; before the document's
        /// first character until a range is gone to.
        /// </summary>
        private int currentParagraph;
        private int currentIndex = -1;

        internal FindReplace(HwordFrameProxy frame)
        {
            this.frame = frame;
        }

        /// <summary>
        /// Searches the document for the text its search action last ran with.
        /// </summary>
        public void EnumFoundRange()
        {
            TalretecParameterSet search = new TalretecParameterSet(0);
            frame.CreateAction(FindAction).GetDefault(search);
            Search(search);
        }

        /// <summary>
        /// The found ranges become the matches of the set's text with its options; none without a
        /// document or a text.
        /// </summary>
        private void Search(TalretecParameterSet search)
        {
            found.Clear();
            HwordDocProxy document = frame.GetDocument();
            string searchText = search == null ? null : search.GetString(512);
            if (document != null && !string.IsNullOrEmpty(searchText))
            {
                found.AddRange(Matches(document, Matcher(searchText, (uint)search.GetUInt(513))));
            }
        }

        /// <summary>
        /// Each match in the document's paragraphs, in order, with the place of its paragraph.
        /// </summary>
        private static List<KeyValuePair<int, Match>> Matches(HwordDocProxy document, Regex regex)
        {
            IList<string> paragraphs = document.GetParagraphs();
            return Enumerable.Range(0, paragraphs.Count).SelectMany(i => regex.Matches(paragraphs[i]).Cast<Match>().Select(m => new KeyValuePair<int, Match>(i, m))).ToList();
        }

        /// <summary>
        /// Whether the range starts after the current range's start (or at it, when at is true).
        /// </summary>
        private bool After(KeyValuePair<int, Match> range, bool at)
        {
            int order = range.Key != currentParagraph ? range.Key.CompareTo(currentParagraph) : range.Value.Index.CompareTo(currentIndex);
            return order > 0 || (at && order == 0);
        }

        /// <summary>
        /// What matches the text with the options' bits.
        /// </summary>
        private static Regex Matcher(string searchText, uint options)
        {
            string pattern = Regex.Escape(searchText);
            if ((options & Wildcards) != 0)
            {
                pattern = pattern.Replace(@"\?", ".").Replace(@"\*", ".*?");
            }
            pattern = ((options & (WholeWord | Prefix)) != 0 ? @"\b" : string.Empty) + pattern + ((options & (WholeWord | Suffix)) != 0 ? @"\b" : string.Empty);
            return new Regex(pattern, (options & CaseSensitive) != 0 ? RegexOptions.None : RegexOptions.IgnoreCase);
        }

        public void UpdateFoundRangeIndex()
        {
        }

        public int GetFoundRangeCount()
        {
            return found.Count;
        }

        /// <summary>
        /// The paragraph that holds the found range; empty past the last one.
        /// </summary>
        public string GetFoundRangeString(int index)
        {
            HwordDocProxy document = frame.GetDocument();
            return document != null && index >= 0 && index < found.Count ? document.GetParagraphs()[found[index].Key] : string.Empty;
        }

        /// <summary>
        /// Moves the selection to the found range, which becomes the current one: the document's
        /// selected text becomes the text searched for, as the document has it there.
        /// </summary>
        public void GotoFoundRange(int index)
        {
            HwordDocProxy document = frame.GetDocument();
            if (document != null && index >= 0 && index < found.Count)
            {
                currentParagraph = found[index].Key;
                currentIndex = found[index].Value.Index;
                StandInState.Set(document.GetMarker(), "SelectedText", found[index].Value.Value);
            }
        }

        /// <summary>
        /// Find Next: the search action, which keeps its set (the Find pane lists what it finds),
        /// searches with the set's text and options and goes to the match after the current one
        /// (the first when none was gone to, and again past the last), as a pick in the Find pane
        /// does. False when nothing matches.
        /// </summary>
        internal TalretecAction CreateFindNext()
        {
            TalretecAction kept = HwordFrameProxy.DocumentAction(FindAction, frame.GetDocument());
            return new TalretecAction(FindAction, 0, set => kept.Execute(set) && FindNext(set), kept.GetDefault, frame.GetDocument());
        }

        private bool FindNext(TalretecParameterSet set)
        {
            Search(set);
            if (found.Count == 0)
            {
                return false;
            }
            GotoFoundRange(Math.Max(0, found.FindIndex(range => After(range, false))));
            return true;
        }

        /// <summary>
        /// Replace (the current found range, else the first match after it; the first when none was
        /// gone to or none follows) or Replace All (every match): the set's text, found with its
        /// options, becomes its replacement in the document's paragraphs. False when nothing was
        /// replaced.
        /// </summary>
        internal TalretecAction CreateReplace(int actionId)
        {
            return new TalretecAction(actionId, 0, set => Replace(set, actionId == ReplaceAllAction), null, frame.GetDocument());
        }

        private bool Replace(TalretecParameterSet set, bool all)
        {
            HwordDocProxy document = frame.GetDocument();
            string searchText = set == null ? null : set.GetString(512);
            if (document == null || string.IsNullOrEmpty(searchText))
            {
                return false;
            }
            Regex regex = Matcher(searchText, (uint)set.GetUInt(513));
            IList<string> paragraphs = document.GetParagraphs();
            // The current match, else the first after it; past the last (it was replaced), Replace
            // goes on from the document's start.
            int current = Math.Max(0, Matches(document, regex).FindIndex(range => After(range, true)));
            int index = 0;
            int replaced = 0;
            for (int i = 0; i < paragraphs.Count; i++)
            {
                paragraphs[i] = regex.Replace(paragraphs[i], m =>
                {
                    if (!all && index++ != current)
                    {
                        return m.Value;
                    }
                    replaced++;
                    return set.GetString(Replacement);
                });
            }
            found.Clear();
            if (replaced == 0)
            {
                return false;
            }
            document.SetModified(true);
            return true;
        }
    }

    public partial class HwordFrameProxy
    {
        private FindReplace findReplace;

        /// <summary>
        /// The frame's find, over the frame's document (the marker is the document's).
        /// </summary>
        public FindReplace GetFindReplace(HwordMarkerProxy marker)
        {
            if (findReplace == null)
            {
                findReplace = new FindReplace(this);
            }
            return findReplace;
        }
    }
}
