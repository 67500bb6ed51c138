// Stand-in for the presentation engine's managed face (HslAppModule): HslAxObjectPropertyContainer.
namespace HslAppModule
{
  public partial class HslAxObjectPropertyContainer
  {
    public void Dispose() { }
    public string GetAttrName() { return StandInState.Get<string>(this, "AttrName"); }
    public object GetCount() { return StandInState.Get<object>(this, "Count"); }
    public object GetProperty(string caption) { return StandInState.Get<object>(this, "Property", caption); }
    public bool SetProperty(object pictureAttrItem) { return default(bool); }
  }
}
