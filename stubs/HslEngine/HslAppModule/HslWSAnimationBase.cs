// Stand-in for the presentation engine's managed face (HslAppModule): HslWSAnimationBase, the
// animation pane's view of the frame's animation list (HslWorkspaceManager.GetAnimationBase): the
// working slide's effects and the ones picked in the timeline.
namespace HslAppModule
{
  public partial class HslWSAnimationBase
  {
    private readonly HslFrameProxy m_Frame;
    public HslWSAnimationBase(object frame) { m_Frame = frame as HslFrameProxy; }
    public void Clean() { }
    public int GetAnimationCount() { return m_Frame != null ? m_Frame.GetWorkingEffects().Count : 0; }
    /// <summary>Copies the working slide's effect at i into item; false past the last one.</summary>
    public bool GetItemInfo(uint i, AnimItemDataType item)
    {
      if (item == null || i >= GetAnimationCount())
        return false;
      HslFrameProxy.CopyEffect(m_Frame.GetWorkingEffects()[(int)i], item);
      return true;
    }
    public uint GetItemNodeType(uint i) { return i < GetAnimationCount() ? m_Frame.GetWorkingEffects()[(int)i].NodeType : 0; }
    public System.Collections.Generic.List<int> GetSelectItems() { return m_Frame != null ? m_Frame.SelectedEffects : new System.Collections.Generic.List<int>(); }
    /// <summary>The effects of the selection: the picked ones.</summary>
    public System.Collections.Generic.List<int> GetShapeSelect() { return GetSelectItems(); }
    public bool IsEnablePreviewBtn() { return StandInState.Get<bool>(this, "EnablePreviewBtn"); }
    public bool IsPlayPreviewing() { return StandInState.Get<bool>(this, "PlayPreviewing"); }
    public bool IsSkipItem(uint i) { return StandInState.Get<bool>(this, "SkipItem", i); }
    public bool Notify_ChangeOrder(System.Collections.Generic.List<int> sourceIndexs, int targetIndex) { return default(bool); }
    public void Notify_ChangeOrder(bool isUp) { }
    public bool Notify_ChangeStartEndTime(uint index, uint startTime, uint endTime, uint textDelay) { return default(bool); }
    public void Notify_EndPreview() { }
    public bool Notify_OnExpand(uint index, bool isExpand) { return default(bool); }
    public void Notify_RunCurrentPreview() { }
    public void Notify_SelectItem(System.Collections.Generic.List<int> selects) { SetSelectItems(selects); }
    public void SetSelectItems(System.Collections.Generic.List<int> selectItem) { if (m_Frame != null) m_Frame.SelectedEffects = selectItem; }
    public void UpdateShapeSelect() { }
  }
}
