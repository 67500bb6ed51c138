// Stand-in for the engine's document statistics (File > Doc info): the pages, words and characters
// of the presentation, counted from the text the stand-in keeps for its slides (their XML, the text
// put into their text boxes among it) each time the document information's defaults are asked for,
// over what the action kept from its last run on the same document (a new or opened presentation
// starts with none).
using System;
using System.Collections.Generic;
using System.Linq;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>The document information's statistics items (DocInfoDlgActor's engine items): pages, words, characters.</summary>
    internal const int StatisticsPages = 28688, StatisticsWords = 28689, StatisticsCharacters = 28690;

    /// <summary>The document the frame holds, new each time one is made or opened: what the document information keeps belongs to it.</summary>
    internal object Document { get; private set; }

    /// <summary>
    /// Writes the presentation's statistics into the document information's set: its slides as
    /// pages, the words of its slides' paragraphs (runs of characters between spaces) and their
    /// characters, spaces among them.
    /// </summary>
    internal void FillStatistics(TalretecParameterSet set)
    {
      List<string> paragraphs = m_Pages.Where(m_SlideXml.ContainsKey).SelectMany(guid => ParagraphTexts(m_SlideXml[guid])).ToList();
      set.SetUInt(StatisticsPages, (int)TalretecTypeEnum.UInt, GetSlidePageCount());
      set.SetUInt(StatisticsWords, (int)TalretecTypeEnum.UInt, paragraphs.Sum(p => p.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length));
      set.SetUInt(StatisticsCharacters, (int)TalretecTypeEnum.UInt, paragraphs.Sum(p => p.Length));
    }
  }

  public partial class HslActionManager
  {
    /// <summary>File > Doc info (DocInfoDlgActor), whose defaults hold the presentation's statistics.</summary>
    public const int ActionDocInfo = 32771;

    /// <summary>Counts the presentation's statistics into the document information's defaults, for a frame with a document.</summary>
    private static bool FillStatistics(HslFrameProxy frame, int actionID, TalretecParameterSet set)
    {
      if (actionID == ActionDocInfo && frame != null && frame.IsAttached)
        frame.FillStatistics(set);
      return true;
    }
  }
}
