// Stand-in for the engine's manager of the slide's embedded ActiveX objects
// (HslAppModule.HslAxObjectManagerProxy): the objects' property lists and which are selected.
using System.Collections.Generic;

namespace HslAppModule
{
  public partial class HslAxObjectManagerProxy
  {
    private readonly List<HslAxObjectPropertyContainer> m_Objects = new List<HslAxObjectPropertyContainer>();
    private readonly List<int> m_Selected = new List<int>();

    public void AddObject(HslAxObjectPropertyContainer container) { if (container != null) m_Objects.Add(container); }
    public int GetCount() { return m_Objects.Count; }
    public HslAxObjectPropertyContainer GetProperty(int i) { return i >= 0 && i < m_Objects.Count ? m_Objects[i] : null; }
    public int GetSelectedCount() { return m_Selected.Count; }
    public IList<int> GetSelectedIndexs() { return new List<int>(m_Selected); }

    /// <summary>Makes the object at selectedIndex the only selected one (out of range clears the selection).</summary>
    public void SelectShape(int selectedIndex)
    {
      m_Selected.Clear();
      if (selectedIndex >= 0 && selectedIndex < m_Objects.Count)
        m_Selected.Add(selectedIndex);
    }
  }
}
