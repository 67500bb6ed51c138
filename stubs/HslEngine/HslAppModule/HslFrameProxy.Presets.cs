// Stand-in for the engine's preset picks: the preset a list of the ribbon or the object pane gives the
// selected object (the list's action run with the set HslUIHelper.GetParameterSet makes of the list's
// group and item) is kept on that object, in memory, and answered to the list's updater: dash styles,
// widths, arrowheads, shadows, reflections, glows, soft edges, bevels, 3-D materials, lights and rotations,
// shape and text styles, fill gradients and patterns, text transforms, art effects, diagram layouts,
// numberings and bullets, and the picture's brightness and contrast (as the values the spins set too);
// the memo colour and opacity are the document's. A run of the action with a set of no preset (a
// spin's, a dialog's) leaves the object with none of that kind; the "none" commands take it away. The
// face, size, styles, alignments and line spacing the Home tab's controls and the Font and Para dialogs
// give the selected object are kept on it the same way, as those dialogs' engine set holds them.
using System;
using System.Collections.Generic;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>Items of a preset's set: its group and its place in the group.</summary>
    internal const int PresetGroupItem = 28672;
    internal const int PresetIndexItem = 28673;
    /// <summary>The art effect's place, as the art effect list and header send it (PictureArtEffectListActor).</summary>
    internal const int ArtEffectItem = 16392;
    /// <summary>Brightness and contrast as fractions, as the picture's spins send them to 45558 (PictureBrightnessActor, PictureContrastActor).</summary>
    internal const int BrightnessItem = 16386;
    internal const int ContrastItem = 16387;
    internal const int ActionPictureLuminance = 45558;
    /// <summary>The bullet action's bullet set and, inside it, its kind (BulletDlgActor: 16 a character bullet, 32 a numbering).</summary>
    internal const int ActionBullet = 33797;
    internal const int BulletSetItem = 16389;
    internal const int BulletKindItem = 16389;
    internal const int BulletKindCharacter = 16;
    internal const int BulletKindNumbering = 32;
    /// <summary>The bullet and numbering galleries' actions, by which their updaters ask for their pick.</summary>
    internal const int ActionBulletList = 33836;
    internal const int ActionParaNumberList = 33835;
    internal const int ActionArtEffect = (int)HsetCode.AI_SET_PICTURE_ART_EFFECT;
    /// <summary>The width lists' actions (outline, text outline, table border) and the width they send (LineParam.Id.Width, in 12700ths of a point, PenWidthStyleListActor).</summary>
    internal static readonly HashSet<int> PenWidthActions = new HashSet<int> { 45452, 45733, 33242 };
    internal const int PenWidthItem = 0x3101;
    /// <summary>The nine widths in points the width lists hold, in their order (PenWidthStyleListActor's).</summary>
    internal static readonly float[] PenWidths = { 0.25f, 0.5f, 0.75f, 1f, 1.5f, 2.25f, 3f, 4.5f, 6f };

    /// <summary>
    /// The preset lists' actions (the command table's) whose pick the selected object keeps: dash styles of the outline, text
    /// outline and table border, arrowheads, shadow and text shadow, reflection and text reflection, glow and text glow, soft
    /// edge, top and bottom bevel, 3-D material, light and rotation, shape and text styles, fill, text fill and marker fill
    /// gradients, fill, text fill and marker fill patterns, text transform, art effect, diagram layout.
    /// </summary>
    internal static readonly HashSet<int> ObjectPresetActions = new HashSet<int>
    {
      45453, 45734, 33241, 45454, 45458, 45741, 45460, 45743, 45461, 45744, 45463, 45470, 45471, 45474, 45475, 45469,
      45439, 45762, 45444, 45721, 45846, 45445, 45722, 45847, 45767, ActionArtEffect, 47751,
    };
    /// <summary>The memo colour and opacity lists' actions, whose pick the document keeps.</summary>
    internal static readonly HashSet<int> DocumentPresetActions = new HashSet<int> { 33506, 33507 };
    /// <summary>
    /// The "none" commands, each with the preset action whose pick it takes away and what it leaves: item 0 ("none") for the
    /// dash lists (no outline 45450, no text outline 45732, no table border 33240), none picked for the effects (no shadow,
    /// reflection, glow, soft edge, top and bottom bevel, 3-D rotation, their text twins, no text transform, no art effect).
    /// </summary>
    internal static readonly Dictionary<int, KeyValuePair<int, int>> PresetNoneActions = new Dictionary<int, KeyValuePair<int, int>>
    {
      { 45450, new KeyValuePair<int, int>(45453, 0) }, { 45732, new KeyValuePair<int, int>(45734, 0) }, { 33240, new KeyValuePair<int, int>(33241, 0) },
      { 45464, new KeyValuePair<int, int>(45458, -1) }, { 45759, new KeyValuePair<int, int>(45741, -1) }, { 45465, new KeyValuePair<int, int>(45460, -1) },
      { 45760, new KeyValuePair<int, int>(45743, -1) }, { 45466, new KeyValuePair<int, int>(45461, -1) }, { 45761, new KeyValuePair<int, int>(45744, -1) },
      { 45467, new KeyValuePair<int, int>(45463, -1) }, { 45481, new KeyValuePair<int, int>(45470, -1) }, { 45482, new KeyValuePair<int, int>(45471, -1) },
      { 45480, new KeyValuePair<int, int>(45469, -1) }, { 45766, new KeyValuePair<int, int>(45767, -1) }, { 45651, new KeyValuePair<int, int>(ActionArtEffect, -1) },
    };
    /// <summary>The 0 % brightness and contrast buttons (BrightnessNone, ContrastNone), with the value each sets back to 0.</summary>
    internal static readonly Dictionary<int, int> LuminanceNoneActions = new Dictionary<int, int> { { 45560, BrightnessItem }, { 45561, ContrastItem } };
    /// <summary>The brightness and contrast lists' steps as fractions, by group (light or high 0, dark or low 1), as the lists hold them.</summary>
    internal static readonly float[][] LuminanceSteps = { new[] { 0.2f, 0.4f }, new[] { -0.2f, -0.4f } };

    /// <summary>The cell margins list's actions, in its order (CellMarginsListActor: Normal, Wide, Narrow, None).</summary>
    internal static readonly int[] CellMarginActions = { 33193, 33194, 33195, 33196 };

    /// <summary>The picks (group, item) each object given some keeps, by its slide's GUID and its index there, and by action.</summary>
    private readonly Dictionary<KeyValuePair<string, int>, Dictionary<int, KeyValuePair<int, int>>> m_PresetPicks = new Dictionary<KeyValuePair<string, int>, Dictionary<int, KeyValuePair<int, int>>>();
    /// <summary>The brightness and contrast each picture given some keeps, by value item.</summary>
    private readonly Dictionary<KeyValuePair<string, int>, Dictionary<int, float>> m_PictureLuminance = new Dictionary<KeyValuePair<string, int>, Dictionary<int, float>>();
    private readonly Dictionary<int, KeyValuePair<int, int>> m_DocumentPresetPicks = new Dictionary<int, KeyValuePair<int, int>>();

    /// <summary>
    /// What the Home tab's text controls and the Font and Para dialogs gave each object, by its slide's GUID and its index
    /// there, as those dialogs' engine set holds it (FontParaBaseActor's converter): the char shape at CharShapeItem (face,
    /// size, styles), the para shape at ParaShapeItem (alignment; line spacing in its line set LineSetItem, at LineSpaceItem)
    /// and the text box's vertical alignment at VertAlignItem.
    /// </summary>
    private readonly Dictionary<KeyValuePair<string, int>, TalretecParameterSet> m_TextFonts = new Dictionary<KeyValuePair<string, int>, TalretecParameterSet>();
    internal const int CharShapeItem = 16385, ParaShapeItem = 16384, LineSetItem = 16390, LineSpaceItem = 16389, VertAlignItem = 16389;

    /// <summary>Keeps the face or size of the set (the font or size box's action's, its value at item) on the selected object; false with nothing selected or no value.</summary>
    internal bool KeepTextFont(TalretecParameterSet set, int item)
    {
      if (set == null || !set.ItemExist(item))
        return false;
      TalretecParameterSet text = new TalretecParameterSet(0);
      text.SetItemSet(CharShapeItem, set);
      return KeepText(text);
    }

    /// <summary>Merges text (the Font and Para dialogs' engine set, or the part of it a Home control sets) into what the selected object keeps; false with nothing selected.</summary>
    internal bool KeepText(TalretecParameterSet text)
    {
      TalretecParameterSet kept = text != null ? SelectedObjectEntry(m_TextFonts, true) : null;
      if (kept == null)
        return false;
      kept.Merge(text);
      m_IsModified = true;
      return true;
    }

    /// <summary>The char shape (face, size, styles) the selected object keeps: an empty set when it keeps none or nothing is selected.</summary>
    internal TalretecParameterSet GetTextFont() { return GetText(CharShapeItem); }

    /// <summary>What the selected object keeps, or the set at the path of items in it: an empty set when it keeps none or nothing is selected.</summary>
    internal TalretecParameterSet GetText(params int[] path)
    {
      TalretecParameterSet text = SelectedObjectEntry(m_TextFonts, false);
      foreach (int item in path)
        text = text != null ? text.GetItemSet(item) : null;
      return text ?? new TalretecParameterSet(0);
    }

    /// <summary>The selected object's entry of store (made when create and missing); null with nothing selected.</summary>
    private T SelectedObjectEntry<T>(Dictionary<KeyValuePair<string, int>, T> store, bool create) where T : new()
    {
      T entry;
      if (GetObjectTypeAtFirst() == 0)
        return default(T);
      if (!store.TryGetValue(m_SelectedObject, out entry) && create)
        store[m_SelectedObject] = entry = new T();
      return entry;
    }

    /// <summary>
    /// The set of a preset picked in a list: its group (none for the bullet and numbering galleries, which name no group)
    /// and its place; a brightness or contrast step also holds its value where the spins put it, a bullet or numbering its
    /// kind in a bullet set, as the bullet dialog gives it.
    /// </summary>
    internal static TalretecParameterSet MakePresetSet(ParameterType type, int group, int index)
    {
      TalretecParameterSet set = new TalretecParameterSet(0);
      if (group >= 0)
        set.SetUInt(PresetGroupItem, (int)TalretecTypeEnum.UInt, group);
      set.SetUInt(PresetIndexItem, (int)TalretecTypeEnum.UInt, index);
      if ((type == ParameterType.PICTURE_BRIGHTNESS || type == ParameterType.PICTURE_CONTRAST) && group < LuminanceSteps.Length && index < LuminanceSteps[group].Length)
        set.SetFloat(type == ParameterType.PICTURE_BRIGHTNESS ? BrightnessItem : ContrastItem, LuminanceSteps[group][index]);
      if (type == ParameterType.Number || type == ParameterType.Bullet)
      {
        TalretecParameterSet bullet = new TalretecParameterSet(BulletSetItem);
        bullet.SetUInt(BulletKindItem, (int)TalretecTypeEnum.UInt, type == ParameterType.Number ? BulletKindNumbering : BulletKindCharacter);
        set.SetItemSet(BulletSetItem, bullet);
      }
      return set;
    }

    /// <summary>
    /// Keeps what a run of the action with set gives the selected object (the document, for the memo lists): the preset
    /// picked, none when the set holds no preset; a width as the width lists' place of it (none for another width); the
    /// picture's brightness or contrast; the bullet or numbering picked (a bullet set of the dialog's, with no place,
    /// picks none). Other actions keep nothing here.
    /// </summary>
    internal void KeepPresetPick(int action, TalretecParameterSet set)
    {
      if (set == null)
        return;
      if (action == ActionPictureLuminance)
      {
        foreach (int item in new[] { BrightnessItem, ContrastItem })
        {
          Dictionary<int, float> values = set.ItemExist(item) ? SelectedObjectEntry(m_PictureLuminance, true) : null;
          if (values != null)
            values[item] = set.GetFloat(item);
        }
        return;
      }
      TalretecParameterSet bullet = action == ActionBullet ? set.GetItemSet(BulletSetItem) : null;
      Dictionary<int, KeyValuePair<int, int>> picks = DocumentPresetActions.Contains(action) ? m_DocumentPresetPicks
        : ObjectPresetActions.Contains(action) || PenWidthActions.Contains(action) || bullet != null ? SelectedObjectEntry(m_PresetPicks, true) : null;
      if (picks == null)
        return;
      if (bullet != null)
      {
        picks.Remove(ActionBulletList);
        picks.Remove(ActionParaNumberList);
        if (set.ItemExist(PresetIndexItem))
          picks[bullet.GetUInt(BulletKindItem) == BulletKindNumbering ? ActionParaNumberList : ActionBulletList] = new KeyValuePair<int, int>(-1, set.GetUInt(PresetIndexItem));
        return;
      }
      int indexItem = action == ActionArtEffect ? ArtEffectItem : PresetIndexItem, index = -1;
      if (PenWidthActions.Contains(action))
        index = set.ItemExist(PenWidthItem) ? Array.FindIndex(PenWidths, points => Math.Abs(points * 12700f - set.GetFloat(PenWidthItem)) < 1f) : -1;
      else if (set.ItemExist(indexItem))
        index = set.GetUInt(indexItem);
      m_IsModified = true;
      if (index >= 0)
        picks[action] = new KeyValuePair<int, int>(set.GetUInt(PresetGroupItem), index);
      else
        picks.Remove(action);
    }

    /// <summary>Runs a "none" command on the selected object: its preset of that kind is taken away (the dash lists show "none"), its brightness or contrast set back to 0; false with nothing selected.</summary>
    internal bool ClearPresetPick(int noneAction)
    {
      int valueItem;
      if (LuminanceNoneActions.TryGetValue(noneAction, out valueItem))
      {
        Dictionary<int, float> values = SelectedObjectEntry(m_PictureLuminance, true);
        if (values != null)
          values[valueItem] = 0f;
        return values != null;
      }
      KeyValuePair<int, int> none;
      Dictionary<int, KeyValuePair<int, int>> picks = PresetNoneActions.TryGetValue(noneAction, out none) ? SelectedObjectEntry(m_PresetPicks, true) : null;
      if (picks == null)
        return false;
      if (none.Value < 0)
        picks.Remove(none.Key);
      else
        picks[none.Key] = new KeyValuePair<int, int>(0, none.Value);
      m_IsModified = true;
      return true;
    }

    /// <summary>Keeps the cell margins (their place in the cell margins list) on the selected table; false with nothing selected.</summary>
    internal bool KeepCellMargins(int index)
    {
      Dictionary<int, KeyValuePair<int, int>> picks = SelectedObjectEntry(m_PresetPicks, true);
      if (picks == null)
        return false;
      picks[CellMarginActions[0]] = new KeyValuePair<int, int>(0, index);
      m_IsModified = true;
      return true;
    }

    /// <summary>The preset (group, item) of the action the selected object (the document, for the memo lists) keeps; (-1, -1) for none.</summary>
    internal KeyValuePair<int, int> GetPresetPick(int action)
    {
      KeyValuePair<int, int> pick;
      Dictionary<int, KeyValuePair<int, int>> picks = DocumentPresetActions.Contains(action) ? m_DocumentPresetPicks : SelectedObjectEntry(m_PresetPicks, false);
      return picks != null && picks.TryGetValue(action, out pick) ? pick : new KeyValuePair<int, int>(-1, -1);
    }

    /// <summary>The brightness or contrast step (item, group) of the selected picture's value, as the lists show it; (-1, -1) for a value no step holds.</summary>
    internal KeyValuePair<int, int> GetPictureLuminanceIndex(int valueItem)
    {
      float value;
      Dictionary<int, float> values = SelectedObjectEntry(m_PictureLuminance, false);
      for (int group = 0; values != null && values.TryGetValue(valueItem, out value) && group < LuminanceSteps.Length; group++)
      {
        int index = Array.FindIndex(LuminanceSteps[group], step => Math.Abs(step - value) < 0.001f);
        if (index >= 0)
          return new KeyValuePair<int, int>(index, group);
      }
      return new KeyValuePair<int, int>(-1, -1);
    }
  }
}
