// Stand-in for the presentation engine's managed face (HslAppModule): HslDesignListData.
namespace HslAppModule
{
  public partial class HslDesignListData
  {
    public string m_FileName { get; set; }
    public string m_FilePath { get; set; }
    public string m_ImagePath { get; set; }
    public bool m_IsEncode { get; set; }
    public System.Collections.Generic.List<string> m_Keywords { get; set; } = new System.Collections.Generic.List<string>();
  }
}
