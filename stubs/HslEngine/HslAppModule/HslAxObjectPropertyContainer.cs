// Stand-in for the engine's property list of one embedded ActiveX object
// (HslAppModule.HslAxObjectPropertyContainer): the object's name and its properties, kept in memory.
using System;
using System.Collections.Generic;

namespace HslAppModule
{
  public partial class HslAxObjectPropertyContainer : IDisposable
  {
    private readonly List<HslAxAttrItem> m_Items = new List<HslAxAttrItem>();

    public HslAxObjectPropertyContainer(string attrName)
    {
      AttrName = attrName;
    }

    public string AttrName { get; private set; }

    public string GetAttrName() { return AttrName; }
    public int GetCount() { return m_Items.Count; }
    public void AddProperty(HslAxAttrItem item) { if (item != null) m_Items.Add(item); }
    public HslAxAttrItem GetProperty(int index) { return index >= 0 && index < m_Items.Count ? m_Items[index] : null; }
    public HslAxAttrItem GetProperty(string caption) { return m_Items.Find(i => i.Name == caption); }

    /// <summary>Writes the item back under its name (replacing the property of that name); false for a name the object does not have.</summary>
    public bool SetProperty(HslAxAttrItem item)
    {
      if (item == null)
        return false;
      int index = m_Items.FindIndex(i => i.Name == item.Name);
      if (index < 0)
        return false;
      m_Items[index] = item;
      return true;
    }

    public void Dispose() { }
  }
}
