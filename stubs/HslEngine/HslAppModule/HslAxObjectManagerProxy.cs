// Stand-in for the presentation engine's managed face (HslAppModule): HslAxObjectManagerProxy.
namespace HslAppModule
{
  public partial class HslAxObjectManagerProxy
  {
    public int GetCount() { return StandInState.Get<int>(this, "Count"); }
    public object GetProperty(int i) { return StandInState.Get<object>(this, "Property", i); }
    public int GetSelectedCount() { return StandInState.Get<int>(this, "SelectedCount"); }
    public System.Collections.Generic.IList<int> GetSelectedIndexs() { return StandInState.Get<System.Collections.Generic.IList<int>>(this, "SelectedIndexs"); }
    public void SelectShape(int selectedIndex) { }
  }
}
