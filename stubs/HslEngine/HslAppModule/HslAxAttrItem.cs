// Stand-in for the presentation engine's managed face (HslAppModule): HslAxAttrItem.
namespace HslAppModule
{
  public partial class HslAxAttrItem
  {
    public bool ApplyChooseFont(System.IntPtr p0) { return default(bool); }
    public bool GetBool() { return StandInState.Get<bool>(this, "Bool"); }
    public object GetColor() { return StandInState.Get<object>(this, "Color"); }
    public object GetEnum() { return StandInState.Get<object>(this, "Enum"); }
    public object GetEnumCount() { return StandInState.Get<object>(this, "EnumCount"); }
    public object GetEnumString(int index) { return StandInState.Get<object>(this, "EnumString", index); }
    public object GetEnumValue(int index) { return StandInState.Get<object>(this, "EnumValue", index); }
    public object GetFloat() { return StandInState.Get<object>(this, "Float"); }
    public object GetFontDesc() { return StandInState.Get<object>(this, "FontDesc"); }
    public string GetFontName() { return StandInState.Get<string>(this, "FontName"); }
    public object GetItemType() { return StandInState.Get<object>(this, "ItemType"); }
    public object GetNumber() { return StandInState.Get<object>(this, "Number"); }
    public string GetPictureText() { return StandInState.Get<string>(this, "PictureText"); }
    public object GetText() { return StandInState.Get<object>(this, "Text"); }
  }
}
