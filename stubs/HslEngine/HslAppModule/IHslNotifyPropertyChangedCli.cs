// Stand-in for the presentation engine's managed face (HslAppModule): IHslNotifyPropertyChangedCli,
// through which the engine tells a thumbnail view about slides added, removed and changed, and
// about sections added and renamed.
namespace HslAppModule
{
  public interface IHslNotifyPropertyChangedCli
  {
    void NotifyChangePageProperty(string id, int type);
    void InsertSlidePage(string id, int index);
    void RemoveSlidePage(string id);
    void InsertSlideSection();
    void NotifySectionProperty(string id);
  }
}
