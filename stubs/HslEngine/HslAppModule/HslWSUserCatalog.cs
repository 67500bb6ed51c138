// Stand-in for the presentation engine's managed face (HslAppModule): HslWSUserCatalog.
namespace HslAppModule
{
  public partial class HslWSUserCatalog
  {
    public HslWSUserCatalog(object p0, int hashCode) { }
    public uint GetUserCatalogGroupCount(bool p0) { return StandInState.Get<uint>(this, "UserCatalogGroupCount", p0); }
    public string GetUserCatalogGroupName(uint num) { return StandInState.Get<string>(this, "UserCatalogGroupName", num); }
    public uint GetUserCatalogItemCount(uint num) { return StandInState.Get<uint>(this, "UserCatalogItemCount", num); }
    public string GetUserCatalogItemName(uint num, uint num2) { return StandInState.Get<string>(this, "UserCatalogItemName", num, num2); }
    public int GetUserCatalogOpenStatus(uint num) { return StandInState.Get<int>(this, "UserCatalogOpenStatus", num); }
    public uint GetUserCatalogStartImageNo(uint num) { return StandInState.Get<uint>(this, "UserCatalogStartImageNo", num); }
  }
}
