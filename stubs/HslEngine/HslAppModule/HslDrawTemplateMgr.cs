// Stand-in for the presentation engine's managed face (HslAppModule): HslDrawTemplateMgr.
namespace HslAppModule
{
  public partial class HslDrawTemplateMgr
  {
    public HslDrawTemplateMgr() { }
    public void Dispose() { }
    public int GetCategoryIdCount(string userSectionName) { return StandInState.Get<int>(this, "CategoryIdCount", userSectionName); }
    public string GetCategoryIdStr(string userSectionName, int i) { return StandInState.Get<string>(this, "CategoryIdStr", userSectionName, i); }
    public string GetCategoryValueStr(string sysSectionName, int j) { return StandInState.Get<string>(this, "CategoryValueStr", sysSectionName, j); }
    public int GetItemIdCount(string userSectionName) { return StandInState.Get<int>(this, "ItemIdCount", userSectionName); }
    public string GetItemIdStr(string userSectionName, int i) { return StandInState.Get<string>(this, "ItemIdStr", userSectionName, i); }
    public string GetItemValueStr(string userSectionName, int i) { return StandInState.Get<string>(this, "ItemValueStr", userSectionName, i); }
    /// <summary>
    /// LoadCategory and LoadItem do no loading here and always return false; the Hword template
    /// manager's stub returns true for the same calls.
    /// </summary>
    public bool LoadCategory() { return default(bool); }
    public bool LoadItem(string categoryName, int itemType) { return default(bool); }
    public void SetPath(string appDirectory, string userDataDirectory) { StandInState.Set(this, "Path", appDirectory, userDataDirectory); }
    public void SetSectionName(string sysSectionName, string userSectionName) { StandInState.Set(this, "SectionName", sysSectionName, userSectionName); }
  }
}
