// Stand-in for the presentation engine's managed face (HslAppModule): TranslateData.
namespace HslAppModule
{
  public partial class TranslateData
  {
    public object col { get; set; }
    public bool isModify { get; set; }
    public int itemID { get; set; }
    public object paraIndex { get; set; }
    public object row { get; set; }
    public string shapeName { get; set; }
    public string translatedText { get; set; }
  }
}
