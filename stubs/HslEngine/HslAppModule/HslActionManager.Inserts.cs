// Stand-in for the engine's action manager: the insert actions of Insert > Equation, Table and
// Chart (and of a layout's table and chart placeholders), and a transition's option picked on the
// Transition tab, on the frame's in-memory document.
using System.Collections.Generic;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslActionManager
  {
    /// <summary>Insert > Equation's gallery and list (InsertEquationListActor): the default equation at item InsertEquationItem (HslFrameProxy.InsertEquation) goes into a new text box, in the program's language (the user interface's where the framework gives none).</summary>
    public const int ActionInsertEquation = 33302;
    public const int InsertEquationItem = 16384;
    /// <summary>Insert > Equation's editor (EquationEditorDlgActor): the script its Insert leaves at MathDataItem.Script goes into a new text box as a pick from the list does; the action keeps no set, so the editor opens with no equation.</summary>
    public const int ActionEquationEditor = 33303;
    /// <summary>Insert > Table (its dialog and its row and column grid, rows at 28672, columns at 28673) and a layout's table placeholder (its dialog's rows at 7, columns at 8): a selected table.</summary>
    public const int ActionInsertTable = 33120;
    public const int ActionInsertTablePlaceholder = 33152;
    /// <summary>Insert > Chart's lists (chart group at 28672, type at 28673) and a layout's chart placeholder (its dialog's group at 4, type at 5): a selected chart.</summary>
    public const int ActionInsertChart = 45770;
    public const int ActionInsertChartPlaceholder = 33584;
    /// <summary>The object types GetObjectTypeAtFirst reports for a table (Hsl.Define.HslDef.ObjectType.Table) and a chart (the object property pane's chart, ShapePropertyTabUpdater).</summary>
    public const int ObjectTable = 6;
    public const int ObjectChart = 7;
    /// <summary>
    /// A transition option picked (TransitionOptionListActor; the clock lists' actors): the working
    /// slide takes the transition at TransitionValueItem with the option (direction) at
    /// TransitionIntervalItem (HslDef.AttributeItem's ATTR_ITEM_VALUE and ATTR_ITEM_INTERVAL).
    /// </summary>
    public const int ActionTransitionOption = 34385;
    public const int TransitionIntervalItem = 0;

    /// <summary>
    /// Registers the handlers of the actions above: each insert needs the items its actor or dialog
    /// sets and adds the object to the working slide, selected, the frame showing its tabs
    /// (HslFrameProxy.GetObjectTabs); the option pick gives the working slide its transition.
    /// </summary>
    private void AddInsertHandlers()
    {
      m_Handlers[ActionInsertEquation] = (frame, set) => set != null && set.ItemExist(InsertEquationItem) && frame.InsertEquation(frame.GetDefaultEquation(set.GetUInt(InsertEquationItem)), ProgramCulture() ?? System.Globalization.CultureInfo.CurrentUICulture.Name);
      m_Handlers[ActionEquationEditor] = (frame, set) => set != null && frame.InsertEquation(set.GetString(MathAppModule.MathDataItem.Script), ProgramCulture() ?? System.Globalization.CultureInfo.CurrentUICulture.Name);
      foreach (KeyValuePair<int, int[]> insert in new Dictionary<int, int[]> { { ActionInsertTable, new[] { ObjectTable, 28672, 28673 } }, { ActionInsertTablePlaceholder, new[] { ObjectTable, 7, 8 } },
        { ActionInsertChart, new[] { ObjectChart, 28672, 28673 } }, { ActionInsertChartPlaceholder, new[] { ObjectChart, 4, 5 } } })
      {
        int[] items = insert.Value;
        m_Handlers[insert.Key] = (frame, set) => set != null && set.ItemExist(items[1]) && set.ItemExist(items[2]) && frame.AddObject(items[0]);
      }
      m_Handlers[ActionTransitionOption] = (frame, set) => set != null && set.ItemExist(TransitionValueItem) && frame.SetTransitionOption(set.GetUInt(TransitionValueItem), set.GetUInt(TransitionIntervalItem));
    }
  }
}
