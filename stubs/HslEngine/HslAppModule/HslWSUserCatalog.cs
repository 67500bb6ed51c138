// Stand-in for the presentation engine's managed face (HslAppModule): HslWSUserCatalog.
namespace HslAppModule
{
  public partial class HslWSUserCatalog
  {
    public HslWSUserCatalog(object p0, int hashCode) { }
    public uint GetUserCatalogGroupCount(bool p0) { return StandInState.Get<uint>(this, "UserCatalogGroupCount", p0); }
    public string GetUserCatalogGroupName(uint groupIndex) { return StandInState.Get<string>(this, "UserCatalogGroupName", groupIndex); }
    public uint GetUserCatalogItemCount(uint groupIndex) { return StandInState.Get<uint>(this, "UserCatalogItemCount", groupIndex); }
    public string GetUserCatalogItemName(uint groupIndex, uint itemIndex) { return StandInState.Get<string>(this, "UserCatalogItemName", groupIndex, itemIndex); }
    public int GetUserCatalogOpenStatus(uint groupIndex) { return StandInState.Get<int>(this, "UserCatalogOpenStatus", groupIndex); }
    public uint GetUserCatalogStartImageNo(uint groupIndex) { return StandInState.Get<uint>(this, "UserCatalogStartImageNo", groupIndex); }
  }
}
