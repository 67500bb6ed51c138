// Stand-in for the engine's frame proxy: what the document keeps beside its slides (each slide's
// transition, animation effects with their options and inserted objects, the selected object,
// the slide sections), the text put into its text boxes (in the slide's XML), and the view the
// frame shows with the views' zoom, kept in memory and handed to the program's
// thumbnails, timeline, galleries, object tabs and layouts through its sites.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>A slide section: the slides from its start up to the next section's start.</summary>
    private sealed class SlideSection
    {
      public string Guid;
      public string Title;
      public int Start;
      public bool IsExpand = true;
    }

    /// <summary>The transition number of each slide that has one, by page GUID.</summary>
    private readonly Dictionary<string, int> m_Transitions = new Dictionary<string, int>();
    /// <summary>The animation effects of each slide that has some, in play order, by page GUID.</summary>
    private readonly Dictionary<string, List<AnimItemDataType>> m_Effects = new Dictionary<string, List<AnimItemDataType>>();
    private uint m_LastTimenodeID;
    /// <summary>The object each effect animates, by its time node id: the object's index among its slide's objects.</summary>
    private readonly Dictionary<uint, int> m_EffectObjects = new Dictionary<uint, int>();
    /// <summary>The option set each effect has been given in the effect options lists, by its time node id.</summary>
    private readonly Dictionary<uint, TalretecParameterSet> m_EffectOptions = new Dictionary<uint, TalretecParameterSet>();
    /// <summary>The working slide's effects picked in the timeline, by their index there.</summary>
    private List<int> m_SelectedEffects = new List<int>();
    private readonly List<SlideSection> m_Sections = new List<SlideSection>();
    /// <summary>The section picked in the thumbnails, -1 when a slide is picked instead.</summary>
    private int m_SelectedSection = -1;
    /// <summary>The objects inserted on each slide that has some (text boxes, shapes, pictures), as their object types, by page GUID.</summary>
    private readonly Dictionary<string, List<int>> m_Objects = new Dictionary<string, List<int>>();
    /// <summary>The selected object: its slide's GUID and its index among that slide's objects; a null GUID when none is selected.</summary>
    private KeyValuePair<string, int> m_SelectedObject;

    /// <summary>The object type of the selected object (HslActionManager's object types), 0 when no object of the working slide is selected.</summary>
    public int GetObjectTypeAtFirst()
    {
      List<int> objects;
      return m_SelectedObject.Key != null && m_SelectedObject.Key == GetSlidePageGUID(m_WorkingPage) && m_Objects.TryGetValue(m_SelectedObject.Key, out objects) ? objects[m_SelectedObject.Value] : 0;
    }

    /// <summary>
    /// Adds an object of objectType to the working slide and selects it, the frame showing the
    /// object's tabs (toolboxType and showTabs as HslFrameUI.UpdateToolboxObjectTab reads them).
    /// </summary>
    internal bool AddObject(int objectType, int toolboxType, int showTabs)
    {
      string guid = GetSlidePageGUID(m_WorkingPage);
      if (guid == null)
        return false;
      List<int> objects;
      if (!m_Objects.TryGetValue(guid, out objects))
        m_Objects[guid] = objects = new List<int>();
      objects.Add(objectType);
      m_IsModified = true;
      SelectObject(new KeyValuePair<string, int>(guid, objects.Count - 1), toolboxType, showTabs);
      return true;
    }

    /// <summary>Selects selected (nothing for a null GUID), picking its effects in the timeline, and has the frame show the selection's object tabs (none for type and tabs 0).</summary>
    internal void SelectObject(KeyValuePair<string, int> selected, int toolboxType, int showTabs)
    {
      m_SelectedObject = selected;
      m_SelectedEffects = GetObjectEffects();
      if (m_Site != null)
        m_Site.UpdateToolboxObjectTab(toolboxType, showTabs, selected.Key != null);
    }

    /// <summary>The object types of the working slide's objects, in the order they were inserted (an object's shape id is its place there plus 1).</summary>
    internal List<int> GetWorkingObjects()
    {
      string guid = GetSlidePageGUID(m_WorkingPage);
      List<int> objects;
      return guid != null && m_Objects.TryGetValue(guid, out objects) ? objects : new List<int>();
    }

    /// <summary>The working slide's GUID and the shape id of its selected object (0 for none).</summary>
    internal KeyValuePair<string, uint> GetSelectedShape()
    {
      return new KeyValuePair<string, uint>(GetSlidePageGUID(m_WorkingPage), GetObjectTypeAtFirst() != 0 ? (uint)m_SelectedObject.Value + 1 : 0);
    }

    /// <summary>Selects the working slide's object of shapeID (nothing for an id it lacks), the frame showing its tabs as the insert actions do (GetObjectTabs).</summary>
    internal void SelectShape(uint shapeID)
    {
      List<int> objects = GetWorkingObjects();
      int index = (int)shapeID - 1;
      if (index < 0 || index >= objects.Count)
        SelectObject(default(KeyValuePair<string, int>), 0, 0);
      else
        SelectObject(new KeyValuePair<string, int>(GetSlidePageGUID(m_WorkingPage), index), GetObjectTabs(objects[index]).Key, GetObjectTabs(objects[index]).Value);
    }

    /// <summary>The working slide's transition number, 0 for none.</summary>
    public int GetTransitionID()
    {
      string guid = GetSlidePageGUID(m_WorkingPage);
      int transitionID;
      return guid != null && m_Transitions.TryGetValue(guid, out transitionID) ? transitionID : 0;
    }

    /// <summary>Gives the working slide transition transitionID with its first option (0 takes its transition away).</summary>
    internal bool SetTransition(int transitionID)
    {
      string guid = GetSlidePageGUID(m_WorkingPage);
      if (guid == null || transitionID < 0)
        return false;
      if (transitionID == 0)
        m_Transitions.Remove(guid);
      else
        m_Transitions[guid] = transitionID;
      m_TransitionDirections.Remove(guid);
      m_IsModified = true;
      NotifyViews(view => view.NotifyChangePageProperty(guid, 0));
      return true;
    }

    /// <summary>Whether the slide at pageIndex has a transition or an animation effect.</summary>
    internal bool HasTransitionOrEffect(int pageIndex)
    {
      string guid = GetSlidePageGUID(pageIndex);
      return guid != null && (m_Transitions.ContainsKey(guid) || m_Effects.ContainsKey(guid));
    }

    /// <summary>The working slide's effects (an empty list when it has none).</summary>
    internal List<AnimItemDataType> GetWorkingEffects()
    {
      string guid = GetSlidePageGUID(m_WorkingPage);
      List<AnimItemDataType> effects;
      return guid != null && m_Effects.TryGetValue(guid, out effects) ? effects : new List<AnimItemDataType>();
    }

    /// <summary>The picked effects of the working slide's timeline.</summary>
    internal List<int> SelectedEffects
    {
      get { return m_SelectedEffects.FindAll(index => index >= 0 && index < GetWorkingEffects().Count); }
      set { m_SelectedEffects = value != null ? new List<int>(value) : new List<int>(); }
    }

    /// <summary>
    /// Adds effect effectId of class presetClass (entrance 0, exit 1, emphasis 2, motion path 3) to
    /// the working slide's selection: it starts on a click and plays half a second, named after the
    /// selected shapes, and animates the selected object. The new effect is picked and the timeline told.
    /// </summary>
    internal bool AddEffect(uint presetClass, uint effectId)
    {
      string guid = GetSlidePageGUID(m_WorkingPage);
      if (guid == null)
        return false;
      List<AnimItemDataType> effects;
      if (!m_Effects.TryGetValue(guid, out effects))
        m_Effects[guid] = effects = new List<AnimItemDataType>();
      List<string> shapes = new List<string>();
      TalretecParameterArray shapeIDs = GetSelectShapeIDs();
      for (int i = 0; shapeIDs != null && i < shapeIDs.GetCount(); i++)
        shapes.Add("Shape " + shapeIDs.GetUInt(i));
      effects.Add(new AnimItemDataType { TimenodeID = ++m_LastTimenodeID, PresetClass = presetClass, PresetID = effectId, AnimationID = effectId, NodeType = HslTimeNodeType.eTimeNodeType_OnClick, EndTime = 500, RepeatCount = 1, GroupID = (uint)effects.Count, Name = string.Join(", ", shapes), IsEnable = true });
      if (GetObjectTypeAtFirst() != 0)
        m_EffectObjects[m_LastTimenodeID] = m_SelectedObject.Value;
      m_SelectedEffects = new List<int> { effects.Count - 1 };
      m_IsModified = true;
      NotifyViews(view => view.NotifyChangePageProperty(guid, 0));
      return true;
    }

    /// <summary>The indexes, among the working slide's effects, of the selected object's effects.</summary>
    private List<int> GetObjectEffects()
    {
      List<int> indexes = new List<int>();
      List<AnimItemDataType> effects = GetWorkingEffects();
      int target;
      for (int i = 0; GetObjectTypeAtFirst() != 0 && i < effects.Count; i++)
      {
        if (m_EffectObjects.TryGetValue(effects[i].TimenodeID, out target) && target == m_SelectedObject.Value)
          indexes.Add(i);
      }
      return indexes;
    }

    /// <summary>The selection's effects: those picked in the timeline, else the selected object's.</summary>
    private List<int> GetSelectionEffects()
    {
      List<int> picked = SelectedEffects;
      return picked.Count > 0 ? picked : GetObjectEffects();
    }

    /// <summary>
    /// The selection's effects as the Animation tab's gallery and option lists read them: their
    /// count, and when they share one preset, its effect id at item 28672, its class at 28679,
    /// whether it is an exit at 28673 and the first one's option set at 28676 (GetEffectOption;
    /// a motion path's option is its preset).
    /// </summary>
    public int GetSelectShapeAnimationProperty(TalretecParameterSet set)
    {
      List<AnimItemDataType> effects = GetSelectionEffects().ConvertAll(index => GetWorkingEffects()[index]);
      if (set != null && effects.Count > 0 && effects.TrueForAll(effect => effect.PresetID == effects[0].PresetID && effect.PresetClass == effects[0].PresetClass))
      {
        set.SetUInt(SelectEffectIdItem, effects[0].PresetID);
        set.SetUInt(SelectEffectClassItem, effects[0].PresetClass);
        set.SetUInt(SelectEffectIsExitItem, effects[0].PresetClass == ExitClass ? 1 : 0);
        TalretecParameterSet option = new TalretecParameterSet(12332);
        GetEffectOption(effects[0]).Clone(option);
        set.SetItemSet(SelectEffectOptionItem, option);
      }
      return effects.Count;
    }
    private const int SelectEffectIdItem = 28672;
    private const int SelectEffectIsExitItem = 28673;
    private const int SelectEffectOptionItem = 28676;
    private const int SelectEffectClassItem = 28679;
    private const uint ExitClass = 1;
    /// <summary>Items of an option set: its option kind (0 directions) and the direction (Hsl.Define.HslAnimationDef.HslDirectionAnimationSub).</summary>
    private const int OptionKindItem = 28672;
    private const int OptionDirectionItem = 28673;
    private const int DirectionOption = 0;

    /// <summary>
    /// The option set effect was given, else the one its preset implies: an entrance or exit with
    /// directions (HslActionUtil.GetHslAnimationSupportedDirs) the direction option on its first
    /// direction, any other effect none.
    /// </summary>
    private TalretecParameterSet GetEffectOption(AnimItemDataType effect)
    {
      TalretecParameterSet option;
      if (m_EffectOptions.TryGetValue(effect.TimenodeID, out option))
        return option;
      option = new TalretecParameterSet(12332);
      int directions = effect.PresetClass <= ExitClass ? HslActionUtil.GetHslAnimationSupportedDirs((int)effect.PresetID) : 0;
      if (directions != 0)
      {
        option.SetUInt(OptionKindItem, DirectionOption);
        option.SetUInt(OptionDirectionItem, HslActionUtil.GetDirectionInDirectionsByIndex(directions, 0));
      }
      return option;
    }

    /// <summary>
    /// An entry of the effect options' direction list (its actor's action, one an entry): the
    /// selection's effects with the direction option keep the index-th direction their preset
    /// supports. The timeline is told.
    /// </summary>
    internal bool SetEffectDirection(int index)
    {
      bool isChanged = false;
      foreach (int i in GetSelectionEffects())
      {
        AnimItemDataType effect = GetWorkingEffects()[i];
        TalretecParameterSet option = GetEffectOption(effect);
        int direction = HslActionUtil.GetDirectionInDirectionsByIndex(HslActionUtil.GetHslAnimationSupportedDirs((int)effect.PresetID), index);
        if (option.ItemExist(OptionKindItem) && option.GetUInt(OptionKindItem) == DirectionOption && direction != 0)
        {
          option.SetUInt(OptionDirectionItem, direction);
          m_EffectOptions[effect.TimenodeID] = option;
          isChanged = true;
        }
      }
      if (!isChanged)
        return false;
      m_IsModified = true;
      string guid = GetSlidePageGUID(m_WorkingPage);
      NotifyViews(view => view.NotifyChangePageProperty(guid, 0));
      return true;
    }

    /// <summary>
    /// Gives the selection's effects effect effectId of class presetClass in place of their
    /// preset, with the option the new preset implies, each keeping its trigger, timing, order
    /// and id; a selected object without an effect gets it added (AddEffect). The timeline is told.
    /// </summary>
    internal bool ChangeEffect(uint presetClass, uint effectId)
    {
      List<int> indexes = GetSelectionEffects();
      if (indexes.Count == 0)
        return GetObjectTypeAtFirst() != 0 && AddEffect(presetClass, effectId);
      foreach (int index in indexes)
      {
        AnimItemDataType effect = GetWorkingEffects()[index];
        effect.PresetClass = presetClass;
        effect.PresetID = effect.AnimationID = effectId;
        effect.PresetSubtype = 0;
        m_EffectOptions.Remove(effect.TimenodeID);
      }
      m_SelectedEffects = indexes;
      m_IsModified = true;
      string guid = GetSlidePageGUID(m_WorkingPage);
      NotifyViews(view => view.NotifyChangePageProperty(guid, 0));
      return true;
    }

    /// <summary>Copies every field of effect into copy.</summary>
    internal static AnimItemDataType CopyEffect(AnimItemDataType effect, AnimItemDataType copy)
    {
      foreach (FieldInfo field in typeof(AnimItemDataType).GetFields())
        field.SetValue(copy, field.GetValue(effect));
      return copy;
    }

    /// <summary>Gives the slide toGuid (a duplicate) the transition, effects, objects and layout of the slide fromGuid.</summary>
    private void CopySlideProperties(string fromGuid, string toGuid)
    {
      List<int> objects;
      if (m_Objects.TryGetValue(fromGuid, out objects))
        m_Objects[toGuid] = new List<int>(objects);
      int transitionID;
      if (m_Transitions.TryGetValue(fromGuid, out transitionID))
        m_Transitions[toGuid] = transitionID;
      int direction;
      if (m_TransitionDirections.TryGetValue(fromGuid, out direction))
        m_TransitionDirections[toGuid] = direction;
      int layout;
      if (m_PageLayouts.TryGetValue(fromGuid, out layout))
        m_PageLayouts[toGuid] = layout;
      List<AnimItemDataType> effects;
      if (m_Effects.TryGetValue(fromGuid, out effects))
        m_Effects[toGuid] = effects.ConvertAll(effect => { AnimItemDataType copy = CopyEffect(effect, new AnimItemDataType()); copy.TimenodeID = ++m_LastTimenodeID; int target; if (m_EffectObjects.TryGetValue(effect.TimenodeID, out target)) m_EffectObjects[copy.TimenodeID] = target; TalretecParameterSet option; if (m_EffectOptions.TryGetValue(effect.TimenodeID, out option)) option.Clone(m_EffectOptions[copy.TimenodeID] = new TalretecParameterSet(12332)); return copy; });
    }

    internal int GetSectionCount() { return m_Sections.Count; }

    /// <summary>The section at index, its slides running up to the next section's start.</summary>
    internal HslSlideSection GetSection(int index)
    {
      if (index < 0 || index >= m_Sections.Count)
        return null;
      SlideSection section = m_Sections[index];
      int end = (index + 1 < m_Sections.Count ? m_Sections[index + 1].Start : m_Pages.Count) - 1;
      return new HslSlideSection(section.Guid, section.Title, section.Start, end, section.IsExpand);
    }

    internal HslSlideSection GetSection(string sectionGuid) { return GetSection(m_Sections.FindIndex(section => section.Guid == sectionGuid)); }

    internal int SelectedSection
    {
      get { return m_SelectedSection < m_Sections.Count ? m_SelectedSection : -1; }
      set { m_SelectedSection = value; }
    }

    internal void SetSectionExpanded(int index, bool isExpanded)
    {
      if (index >= 0 && index < m_Sections.Count)
        m_Sections[index].IsExpand = isExpanded;
    }

    /// <summary>
    /// Starts a new section at the working slide and picks it; the slides before it go into a
    /// default section when there was none yet.
    /// </summary>
    internal bool AddSection()
    {
      if (m_WorkingPage < 0)
        return false;
      if (m_Sections.Count == 0 && m_WorkingPage > 0)
        m_Sections.Add(new SlideSection { Guid = Guid.NewGuid().ToString("B").ToUpperInvariant(), Title = "Default Section", Start = 0 });
      int index = m_Sections.FindLastIndex(section => section.Start <= m_WorkingPage) + 1;
      m_Sections.Insert(index, new SlideSection { Guid = Guid.NewGuid().ToString("B").ToUpperInvariant(), Title = "Untitled Section", Start = m_WorkingPage });
      m_SelectedSection = index;
      m_IsModified = true;
      NotifyViews(view => view.InsertSlideSection());
      return true;
    }

    /// <summary>The section a rename works on: the one picked in the thumbnails, else the working slide's.</summary>
    private int GetChosenSection()
    {
      return SelectedSection >= 0 ? SelectedSection : m_Sections.FindLastIndex(section => section.Start <= m_WorkingPage);
    }

    /// <summary>Fills set with the chosen section's name at nameItem and every section's name at namesItem; false without a section.</summary>
    internal bool GetSectionNames(TalretecParameterSet set, int nameItem, int namesItem)
    {
      int index = GetChosenSection();
      if (index < 0)
        return false;
      TalretecParameterArray names = new TalretecParameterArray(m_Sections.Count);
      for (int i = 0; i < m_Sections.Count; i++)
        names.SetString(i, m_Sections[i].Title);
      set.SetString(nameItem, m_Sections[index].Title);
      set.SetItemArray(namesItem, names);
      return true;
    }

    /// <summary>Gives the chosen section the name title.</summary>
    internal bool RenameSection(string title)
    {
      int index = GetChosenSection();
      if (index < 0 || string.IsNullOrEmpty(title))
        return false;
      SlideSection section = m_Sections[index];
      section.Title = title;
      m_IsModified = true;
      NotifyViews(view => view.NotifySectionProperty(section.Guid));
      return true;
    }

    /// <summary>
    /// Moves the section starts after a slide was inserted at index (count 1) or removed from it
    /// (count -1): an inserted slide joins the section of the slide before it.
    /// </summary>
    private void ShiftSections(int index, int count)
    {
      foreach (SlideSection section in m_Sections)
      {
        if (count > 0 ? section.Start >= index && section.Start > 0 : section.Start > index)
          section.Start += count;
      }
    }

    /// <summary>
    /// Has the frame lay out and show the view of layoutType (HslLayoutManager's numbers: 4 slide
    /// master, 5 handout master, 6 notes master, 8 normal), whose tabs HslFrameUI then shows.
    /// </summary>
    internal bool ShowLayout(int layoutType)
    {
      if (m_Site == null)
        return false;
      m_Site.InitLayout(layoutType, true);
      m_Site.SetActiveLayout(layoutType, IsRTLView());
      return true;
    }

    /// <summary>The zoom of the frame's views in percent, by view style (the views read it, HslViewProxy.GetZoom); 100 until the zoom dialog sets one. A thumbnail view's is its site's (GetZoomSite).</summary>
    private readonly Dictionary<int, int> m_ViewZooms = new Dictionary<int, int>();

    internal int GetViewZoom(int viewStyle)
    {
      int zoom;
      IHslViewZoomSiteCli site = GetZoomSite(viewStyle);
      if (site != null)
        return (int)Math.Round(site.GetZoom() * 100);
      return m_ViewZooms.TryGetValue(viewStyle, out zoom) ? zoom : 100;
    }

    /// <summary>Gives the view of viewStyle the zoom in percent, within the 10 to 400 the views zoom by (no longer a fit); false for none.</summary>
    internal bool SetViewZoom(int viewStyle, int zoom)
    {
      if (zoom <= 0)
        return false;
      m_FitViews.Remove(viewStyle);
      IHslViewZoomSiteCli site = GetZoomSite(viewStyle);
      if (site != null)
        site.SetRatioZoom(Math.Max(10, Math.Min(400, zoom)) / 100f);
      else
        m_ViewZooms[viewStyle] = Math.Max(10, Math.Min(400, zoom));
      return true;
    }

    /// <summary>
    /// Adds text as a paragraph of the selected text box, a date field (fieldType, its text as
    /// shown now) when fieldType is given, written in language; false without a selected text box.
    /// The text box's text is kept in the working slide's XML, as the box's p:sp (its shape id
    /// and name, a text box), which the box gets with its first text; the slide is saved with it.
    /// </summary>
    internal bool InsertText(string text, string fieldType, string language)
    {
      if (GetObjectTypeAtFirst() != HslActionManager.ObjectTextBox)
        return false;
      XNamespace p = "http://schemas.openxmlformats.org/presentationml/2006/main", a = "http://schemas.openxmlformats.org/drawingml/2006/main";
      string guid = m_SelectedObject.Key, id = (m_SelectedObject.Value + 1).ToString();
      XElement slide;
      if (!m_SlideXml.TryGetValue(guid, out slide))
        m_SlideXml[guid] = slide = new XElement(p + "sld", new XAttribute(XNamespace.Xmlns + "p", p), new XAttribute(XNamespace.Xmlns + "a", a), new XElement(p + "cSld", new XElement(p + "spTree")));
      XElement tree = slide.Descendants(p + "spTree").FirstOrDefault();
      if (tree == null)
        slide.Add(new XElement(p + "cSld", tree = new XElement(p + "spTree")));
      XElement box = tree.Elements(p + "sp").FirstOrDefault(sp => sp.Descendants(p + "cNvPr").Any(pr => (string)pr.Attribute("id") == id) && sp.Descendants(p + "cNvSpPr").Any(pr => (string)pr.Attribute("txBox") == "1"));
      if (box == null)
        tree.Add(box = new XElement(p + "sp", new XElement(p + "nvSpPr", new XElement(p + "cNvPr", new XAttribute("id", id), new XAttribute("name", "TextBox " + id)), new XElement(p + "cNvSpPr", new XAttribute("txBox", "1")), new XElement(p + "nvPr")),
          new XElement(p + "spPr"), new XElement(p + "txBody", new XElement(a + "bodyPr"))));
      if (box.Element(p + "txBody") == null)
        box.Add(new XElement(p + "txBody", new XElement(a + "bodyPr")));
      object[] run = { new XElement(a + "rPr", new XAttribute("lang", language)), new XElement(a + "t", text) };
      box.Element(p + "txBody").Add(new XElement(a + "p", fieldType != null ? new XElement(a + "fld", new XAttribute("id", Guid.NewGuid().ToString("B").ToUpperInvariant()), new XAttribute("type", fieldType), run) : new XElement(a + "r", run)));
      m_IsModified = true;
      NotifyViews(view => view.NotifyChangePageProperty(guid, 0));
      return true;
    }

    /// <summary>Tells the program's animation pane (the timeline) that the working slide's effects changed.</summary>
    private void UpdateAnimationWorkspace()
    {
      IHslWorkspaceSite site = m_WorkspaceManager != null ? m_WorkspaceManager.Site : null;
      if (site != null)
        site.UpdateAnimationWorkspace();
    }
  }
}
