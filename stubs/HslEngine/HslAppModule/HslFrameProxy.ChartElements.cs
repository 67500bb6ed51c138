// Stand-in for the engine's chart elements: the elements the chart design tab's add-element commands give the selected object (a chart, whose tab shows them), kept per object in memory: axes, axis titles and grid lines each shown or not, and one choice each of chart title, data labels, legend, lines, up/down bars, error bars and trend line.
using System.Collections.Generic;
using System.Linq;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>The elements shown or not, each by its command's action (HslCommandManager): the primary and secondary horizontal and vertical axes (47618-47621), their titles (47623-47626) and the major and minor grid lines (47648-47655).</summary>
    internal static readonly int[] ChartElementToggles = { 47618, 47619, 47620, 47621, 47623, 47624, 47625, 47626, 47648, 47649, 47650, 47651, 47652, 47653, 47654, 47655 };
    /// <summary>The elements of which one choice holds, by their commands' actions, the first choice of each being "none": chart title (none, top, centred overlay), data labels, legend (none, right, top, left, bottom), lines (none, drop, high-low, series, drop and high-low), up/down bars, error bars (none, standard error, percentage, standard deviation, more options), trend line (none, linear, exponential, linear forecast, moving average).</summary>
    internal static readonly int[][] ChartElementChoices =
    {
      new[] { 47628, 47629, 47630 }, new[] { 47632, 47633 }, new[] { 47657, 47658, 47659, 47660, 47661 }, new[] { 47665, 47666, 47667, 47685, 47686 },
      new[] { 47675, 47676 }, new[] { 47679, 47680, 47681, 47682, 47683 }, new[] { 47669, 47670, 47671, 47672, 47673 },
    };
    /// <summary>What a new chart shows: its primary axes and major horizontal grid lines, its title on top, its legend on the right, and none of the other elements.</summary>
    private static readonly int[] ChartElementDefaults = { 47618, 47619, 47648, 47629, 47632, 47658, 47665, 47675, 47679, 47669 };

    /// <summary>The elements each object given some shows (the toggles on and each choice's pick), by its slide's GUID and its index there.</summary>
    private readonly Dictionary<KeyValuePair<string, int>, HashSet<int>> m_ChartElements = new Dictionary<KeyValuePair<string, int>, HashSet<int>>();

    /// <summary>Whether the action is one of the chart design tab's add-element commands'.</summary>
    internal static bool IsChartElementAction(int action) { return ChartElementToggles.Contains(action) || ChartElementChoices.Any(choice => choice.Contains(action)); }

    /// <summary>The selected object's elements (a new chart's until it is given some); null with no object selected.</summary>
    private HashSet<int> SelectedChartElements(bool isCreate)
    {
      if (GetObjectTypeAtFirst() == 0)
        return null;
      HashSet<int> elements;
      if (!m_ChartElements.TryGetValue(m_SelectedObject, out elements))
      {
        elements = new HashSet<int>(ChartElementDefaults);
        if (isCreate)
          m_ChartElements[m_SelectedObject] = elements;
      }
      return elements;
    }

    /// <summary>Gives the selected object the element of the action: a toggle's element is shown or taken away, a choice replaces the others of its kind; false with nothing selected.</summary>
    internal bool RunChartElement(int action)
    {
      HashSet<int> elements = SelectedChartElements(true);
      if (elements == null || !IsChartElementAction(action))
        return false;
      if (ChartElementToggles.Contains(action))
      {
        if (!elements.Remove(action))
          elements.Add(action);
      }
      else
      {
        elements.ExceptWith(ChartElementChoices.First(choice => choice.Contains(action)));
        elements.Add(action);
      }
      m_IsModified = true;
      return true;
    }

    /// <summary>Whether the selected object shows the element of the action (its command's check).</summary>
    internal bool IsChartElementChecked(int action)
    {
      HashSet<int> elements = SelectedChartElements(false);
      return elements != null && elements.Contains(action);
    }
  }
}
