// Stand-in for the engine's translation item (HslAppModule.TranslateData): one translated text run — its shape, table cell (row, col; -1 outside tables) and paragraph.
namespace HslAppModule
{
  public partial class TranslateData
  {
    public int col { get; set; }
    public bool isModify { get; set; }
    public int itemID { get; set; }
    public int paraIndex { get; set; }
    public int row { get; set; }
    public string shapeName { get; set; }
    public string translatedText { get; set; }
  }
}
