// Stand-in for the presentation engine's managed face (HslAppModule): ClipboardFormatType.
namespace HslAppModule
{
  public enum ClipboardFormatType
  {
    HnsFormat = 0,
    OLEPackage = 1,
    HTMLFormat = 2,
    DramezaOLEOtherFormat2 = 3,
    DramezaOLEOtherFormat3 = 4,
    DramezaOLEOtherFormat4 = 5,
    DramezaOLEOtherFormat5 = 6,
    FileName = 7,
  }
}
