// Stand-in for the presentation engine's managed face (HslAppModule): HslDesignList.
namespace HslAppModule
{
  public partial class HslDesignList
  {
    public HslDesignList() { }
    public void Dispose() { }
    public int GetCount(HslDesignListType listType) { return StandInState.Get<int>(this, "Count", listType); }
    public HslDesignListData GetData(HslDesignListType listType, int i) { return StandInState.Get<HslDesignListData>(this, "Data", listType, i); }
    public bool IsUpdateUserCategory() { return StandInState.Get<bool>(this, "UpdateUserCategory"); }
    public void ResetUpdateUserCategory() { }
  }
}
