// Stand-in for the presentation engine's managed face (HslAppModule): HslWSAnimationBase.
namespace HslAppModule
{
  public partial class HslWSAnimationBase
  {
    public HslWSAnimationBase(object p0) { }
    public void Clean() { }
    public int GetAnimationCount() { return StandInState.Get<int>(this, "AnimationCount"); }
    public bool GetItemInfo(uint i, AnimItemDataType item) { return StandInState.Get<bool>(this, "ItemInfo", i, item); }
    public uint GetItemNodeType(uint i) { return StandInState.Get<uint>(this, "ItemNodeType", i); }
    public System.Collections.Generic.List<int> GetSelectItems() { return StandInState.Get<System.Collections.Generic.List<int>>(this, "SelectItems"); }
    public System.Collections.Generic.List<int> GetShapeSelect() { return StandInState.Get<System.Collections.Generic.List<int>>(this, "ShapeSelect"); }
    public bool IsEnablePreviewBtn() { return StandInState.Get<bool>(this, "EnablePreviewBtn"); }
    public bool IsPlayPreviewing() { return StandInState.Get<bool>(this, "PlayPreviewing"); }
    public bool IsSkipItem(uint i) { return StandInState.Get<bool>(this, "SkipItem", i); }
    public bool Notify_ChangeOrder(System.Collections.Generic.List<int> sourceIndexs, int targetIndex) { return default(bool); }
    public void Notify_ChangeOrder(bool isUp) { }
    public bool Notify_ChangeStartEndTime(uint index, uint startTime, uint endTime, uint textDelay) { return default(bool); }
    public void Notify_EndPreview() { }
    public bool Notify_OnExpand(uint index, bool isExpand) { return default(bool); }
    public void Notify_RunCurrentPreview() { }
    public void Notify_SelectItem(System.Collections.Generic.List<int> selects) { }
    public void SetSelectItems(System.Collections.Generic.List<int> selectItem) { StandInState.Set(this, "SelectItems", selectItem); }
    public void UpdateShapeSelect() { }
  }
}
