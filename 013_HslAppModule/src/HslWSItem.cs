namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslWSItem.
  /// </summary>
  public class HslWSItem
  {
    /// <summary>
    /// Carries an engine item pointer without owning it; no cleanup is done.
    /// </summary>
    public unsafe HslWSItem(IHslWSItem* pEngineWSItem)
    {
      m_EngineWSItem = pEngineWSItem;
    }
    public unsafe IHslWSItem*  GetWSItem()
    {
      return  m_EngineWSItem;
    }
    #region private variables
    private unsafe IHslWSItem* m_EngineWSItem;
    #endregion
  }
}
