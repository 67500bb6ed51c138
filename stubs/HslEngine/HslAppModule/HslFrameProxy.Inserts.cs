// Stand-in for the engine's frame proxy: the objects Insert > Equation, Table and Chart add to the
// working slide (an equation as a text box holding its script, a default equation's or the editor's; a
// table and a chart as plain objects of their type, no cells or series kept), and the tabs the
// frame shows for each kind of object.
using System.Collections.Generic;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>The equation engine's list of default equations (MathAppModule's preset list of the editor's default gallery), which the Insert tab's equation gallery and list offer.</summary>
    internal const int DefaultEquationList = 0xD650;

    /// <summary>
    /// The object tab (toolboxType) and tab set (showTabs) HslFrameUI.UpdateToolboxObjectTab shows
    /// for an object of objectType: the Picture tab for a picture (7, 64), the Table design and
    /// layout tabs for a table (6, 32), the Chart design and format tabs for a chart (1, 2), the
    /// Shape tab otherwise (8, 128).
    /// </summary>
    internal static KeyValuePair<int, int> GetObjectTabs(int objectType)
    {
      switch (objectType)
      {
        case HslActionManager.ObjectPicture: return new KeyValuePair<int, int>(7, 64);
        case HslActionManager.ObjectTable: return new KeyValuePair<int, int>(6, 32);
        case HslActionManager.ObjectChart: return new KeyValuePair<int, int>(1, 2);
        default: return new KeyValuePair<int, int>(8, 128);
      }
    }

    /// <summary>Adds an object of objectType to the working slide and selects it, the frame showing its tabs.</summary>
    internal bool AddObject(int objectType)
    {
      KeyValuePair<int, int> tabs = GetObjectTabs(objectType);
      return AddObject(objectType, tabs.Key, tabs.Value);
    }

    /// <summary>The script of the default equation at index, as the equation engine writes it; empty for an index the list lacks.</summary>
    internal string GetDefaultEquation(int index)
    {
      return new MathAppModule.MathEditorUIHelper().GetItemName(DefaultEquationList, 0, index);
    }

    /// <summary>
    /// Adds a text box holding the equation's script (in language) to the working slide and
    /// selects it; false for an empty script.
    /// </summary>
    internal bool InsertEquation(string script, string language)
    {
      return script.Length > 0 && AddObject(HslActionManager.ObjectTextBox) && InsertText(script, null, language);
    }

    /// <summary>The picture of the default equation at index, imageWidth x imageHeight (the equation engine's, its script written out).</summary>
    internal static System.IntPtr DrawEquationItem(int index, int imageWidth, int imageHeight)
    {
      return new MathAppModule.MathEditorUIHelper().GetDrawItem(DefaultEquationList, 0, index, imageWidth, imageHeight);
    }
  }
}
