/*
 * Wraps a native IHslWSItem pointer that it neither allocates nor frees: GetWSItem hands the
 * pointer back, and IsUsable reads the item's flag.
 */
namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslWSItem.
  /// </summary>
  public class HslWSItem
  {
    public unsafe HslWSItem(IHslWSItem* pEngineWSItem)
    {
      m_EngineWSItem = pEngineWSItem;
    }
    public unsafe IHslWSItem*  GetWSItem()
    {
      return  m_EngineWSItem;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public unsafe bool IsUsable()
    {
      // False for a null pointer; otherwise any nonzero IsUsable value counts as usable.
      return (null != m_EngineWSItem) && (0 != m_EngineWSItem->IsUsable);
    }
    #region private variables
    private unsafe IHslWSItem* m_EngineWSItem;
    #endregion
  }
}
