// Stand-in for the engine's dialog defaults: the items the dialog actions of the presentation
// program hand their dialogs, as the frame's presentation has them (its slides, their hidden flags,
// the working slide) and the program's options as a new installation has them, where the action's
// converter or its dialog reads them without a check; the last set the action ran with goes over
// them (HslActionManager.CreateAction). The stand-in keeps no custom shows, voices, theme colours
// or line-break rules (it lays out no text), so those lists and schemes are empty or left out.
using System;
using System.Collections.Generic;
using System.Linq;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslActionManager
  {
    /// <summary>Each dialog action's defaults, by action number, as item id and value pairs.</summary>
    private static readonly Dictionary<int, Func<HslFrameProxy, TalretecParameterSet>> s_DialogDefaults = new Dictionary<int, Func<HslFrameProxy, TalretecParameterSet>>
    {
      // Save PDF settings: the PDF setting set (4) saves all slides (9) as slides (14), leaves hidden
      // slides out (12), at the first quality (13), a range ending at the slide count (26), handouts
      // across then down (27, 29) without note lines (28).
      { 53780, frame => Items(4, Items(9, 0, 14, 0, 12, 0, 13, 0, 26, frame.GetSlidePageCount(), 27, 0, 28, 0, 29, 0)) },
      // The show's slide list: each slide's title (20), then the entry the list leaves out, and the
      // working slide (21).
      { 53469, frame => Items(20, Strings(Slides(frame).Select(i => frame.GetSlidePageTitle(i, false)).Concat(new[] { string.Empty })), 21, frame.GetSlidePageIndex()) },
      // A custom show: the slides to choose from (each its title and hidden flag) and the custom shows there are.
      { 34319, frame => Items(ParameterSetId_SlideShowCustom.CandidateSlideShow, Items(ParameterSetId_CandidateSlideShow.Slides, Sets(Slides(frame).Select(i =>
          Items(ParameterSetId_Slide.SlideName, frame.GetSlidePageTitle(i, false), ParameterSetId_Slide.SlideType, frame.IsSlideHide(i) ? 1 : 0)))),
        ParameterSetId_SlideShowCustom.SubsetSlideShow, Items(ParameterSetId_SubsetSlideShow.Subsets, Strings())) },
      // Web page options: the custom shows' names (28678, at 16384) and the slide count a range may
      // reach (28679).
      { 53769, frame => Items(28678, Items(16384, Strings()), 28679, frame.GetSlidePageCount()) },
      // Reading a text or the notes aloud: the voices (1).
      { 34825, frame => Items(1, Strings()) },
      { 34826, frame => Items(1, Strings()) },
      // New theme colours and a colour set's edit: the document's colour scheme (28672) and the
      // set's (28673).
      { 33986, frame => Items(28672, Items()) },
      { 33998, frame => Items(28673, Items()) },
      // Header and footer on slides (16384), handouts (16385) and notes (16386): no date (16384), header
      // (16390), number (16392) or footer (16393); the title slide keeps them (16387).
      { 34159, frame => Items(16384, Items(16384, 0, 16392, 0, 16393, 0), 16385, Items(16384, 0, 16390, 0, 16392, 0, 16393, 0), 16386, Items(16384, 0, 16390, 0, 16392, 0, 16393, 0), 16387, 0) },
      // Options and Input rule (ConfigDlgActor's converter reads an option group only when it is
      // there, and leaves the dialog's items of a missing one unset, which OK writes as 0): outside a
      // shared editing session (16389); edit (16384): 20 undo levels (16384), the drawing tool not
      // kept (16385), title and body text fitted to their placeholders (16386, 16387), the paste
      // options button (16388), no temporary copies in the recent list (16389), web addresses made
      // links (16390) and quotes made smart (16391); file (16385): recovery saved every 10 minutes
      // (16384, 16385) and after 30 idle seconds (16386, 16387), HslAutoSave's periods, no backup
      // (16389) nor its folder (16397), no password kept (16390), a warning on saving to a temporary
      // folder (16391), the first save format (16394), no master clean-up question (16395), the
      // personal templates' folder the converter makes (16398), no embedded fonts (16399, 16400);
      // no user information yet (16387); font (16386): substitution on (16388); other (16388): live
      // preview (16386), effects printed (16388) with their transparency (16389), the malware
      // blocker (16391), the program's display unit (16392), no PDF printer driver (16385, 16394)
      // and the selection helper (16395). The recent files, fonts, tips and the start launcher are
      // the program's own settings, which the converter reads beside these.
      { 34816, frame => Items(16389, 0,
          16384, Items(16384, 20, 16385, 0, 16386, 1, 16387, 1, 16388, 1, 16389, 0, 16390, 1, 16391, 1),
          16385, Items(16384, 1, 16385, 10, 16386, 1, 16387, 30, 16389, 0, 16397, string.Empty, 16390, 0, 16391, 1, 16394, 0, 16395, 0, 16398, string.Empty, 16399, 0, 16400, 0),
          16387, Items(16384, string.Empty, 16385, string.Empty, 16386, string.Empty, 16387, string.Empty),
          16386, Items(16388, 1),
          16388, Items(16386, 1, 16388, 0, 16389, 0, 16391, 1, 16392, DefaultUnit(), 16385, string.Empty, 16394, Strings(), 16395, 1)) },
    };

    /// <summary>
    /// Puts the action's dialog defaults into the items of set that it lacks (nested sets item by
    /// item), for a frame with a document.
    /// </summary>
    private static bool GetDialogDefault(HslFrameProxy frame, int actionID, TalretecParameterSet set)
    {
      Func<HslFrameProxy, TalretecParameterSet> defaults;
      if (frame != null && frame.IsAttached && s_DialogDefaults.TryGetValue(actionID, out defaults))
      {
        TalretecParameterSet filled = new TalretecParameterSet(set.GetSetID());
        filled.Merge(defaults(frame));
        filled.Merge(set);
        filled.Clone(set);
      }
      return true;
    }

    /// <summary>
    /// The program's default unit (Talretec.Controls.UnitType, the numbers the Options converter
    /// counts its display units by): the framework engine's DefaultUnit, which is the unit stored in
    /// the program's settings or else its culture's; centimeters for an engine run without the
    /// program's framework.
    /// </summary>
    private static int DefaultUnit()
    {
      Talretec.Controls.Framework framework = HslAppProxy.GetInstance().Framework as Talretec.Controls.Framework;
      return (int)(framework != null && framework.Engine != null ? framework.Engine.DefaultUnit : Talretec.Controls.UnitType.Centimeter);
    }

    /// <summary>Has the program's framework update its widgets, as the engine does after a change its views show (the status bar's zoom); nothing for an engine run without the program's framework.</summary>
    private static bool UpdateFramework()
    {
      Talretec.Controls.Framework framework = HslAppProxy.GetInstance().Framework as Talretec.Controls.Framework;
      if (framework != null && framework.Engine != null && framework.Engine.UpdaterManager != null)
        framework.Update(-1);
      return true;
    }

    /// <summary>The culture the program runs in (its framework's); the user interface culture for an engine run without the program's framework.</summary>
    private static string ProgramCulture()
    {
      Talretec.Controls.Framework framework = HslAppProxy.GetInstance().Framework as Talretec.Controls.Framework;
      return framework != null && framework.Engine != null && framework.Engine.PathManager != null ? framework.GetCulture() : System.Globalization.CultureInfo.CurrentUICulture.Name;
    }

    private static IEnumerable<int> Slides(HslFrameProxy frame) { return Enumerable.Range(0, frame.GetSlidePageCount()); }

    /// <summary>A set of the item id and value pairs: a number, a text, a set or an array each.</summary>
    private static TalretecParameterSet Items(params object[] pairs)
    {
      TalretecParameterSet set = new TalretecParameterSet(0);
      for (int i = 0; i < pairs.Length; i += 2)
      {
        int id = (int)pairs[i];
        if (pairs[i + 1] is int)
          set.SetInt(id, (int)pairs[i + 1]);
        else if (pairs[i + 1] is string)
          set.SetString(id, (string)pairs[i + 1]);
        else if (pairs[i + 1] is TalretecParameterSet)
          set.SetItemSet(id, (TalretecParameterSet)pairs[i + 1]);
        else
          set.SetItemArray(id, (TalretecParameterArray)pairs[i + 1]);
      }
      return set;
    }

    private static TalretecParameterArray Strings(IEnumerable<string> texts = null)
    {
      string[] items = (texts ?? Enumerable.Empty<string>()).ToArray();
      TalretecParameterArray array = new TalretecParameterArray(items.Length);
      for (int i = 0; i < items.Length; i++)
        array.SetString(i, items[i]);
      return array;
    }

    private static TalretecParameterArray Sets(IEnumerable<TalretecParameterSet> sets)
    {
      TalretecParameterSet[] items = sets.ToArray();
      TalretecParameterArray array = new TalretecParameterArray(items.Length);
      for (int i = 0; i < items.Length; i++)
        array.SetItemSet(i, items[i]);
      return array;
    }
  }
}
