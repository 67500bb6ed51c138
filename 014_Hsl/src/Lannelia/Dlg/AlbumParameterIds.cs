/*
 * Named integer ids for the album maker, one static class for each kind of parameter set, with the
 * ids of the sets themselves in ParameterSetType. Numbering starts again at 1 in every class, so
 * one number names different items in different classes. A value only means something together
 * with the set it is read from. Within each class the ids are distinct and consecutive.
 */
namespace Lannelia.Dlg
{
  // Item ids of the album maker's parameter sets (albums, pages, layouts, images and stickers).

  public static class AlbumLayoutSubType
  {
    public const int Id = 1;
    public const int Name = 2;
    public const int ThumbnailImagePath = 3;
    public const int PageWidth = 4;
    public const int PageHeight = 5;
    public const int PageLayouts = 6;
  }

  public static class FrameImageSubType
  {
    public const int Id = 1;
    public const int SourcePath = 2;
    public const int LeftMargin = 3;
    public const int TopMargin = 4;
    public const int RightMargin = 5;
    public const int BottomMargin = 6;
  }

  public static class PageLayoutInfoType
  {
    public const int X = 1;
    public const int Y = 2;
    public const int Width = 3;
    public const int Height = 4;
    public const int Angle = 5;
    public const int IsRelative = 6;
  }

  public static class AlbumSubType
  {
    public const int Id = 1;
    public const int Name = 2;
    public const int Description = 3;
    public const int Pages = 4;
  }

  public static class ImageSubType
  {
    public const int Id = 1;
    public const int SourcePath = 2;
    public const int CopyPath = 3;
    public const int Tags = 4;
  }

  /// <summary>
  /// Holds only two items: the frame image id is 1 and the layout info is 2.
  /// </summary>
  public static class PageImageLayoutType
  {
    public const int FrameImageId = 1;
    public const int LayoutInfo = 2;
  }

  /// <summary>
  /// BackgroundImagePath is 3 here but 1 in PageLayoutSubType, so an item with the same name has a
  /// different id in each class.
  /// </summary>
  public static class PageSubType
  {
    public const int AlbumLayoutId = 1;
    public const int PageLayoutIndex = 2;
    public const int BackgroundImagePath = 3;
    public const int MappingInfos = 4;
  }

  public static class LayoutsLayoutSubType
  {
    public const int FrameImages = 1;
    public const int StickerImages = 2;
    public const int AlbumLayouts = 3;
  }

  public static class MappingInfoSubType
  {
    public const int LayoutIndex = 1;
    public const int ImageId = 2;
    public const int PageImageLayout = 3;
  }

  public static class PageLayoutSubType
  {
    public const int BackgroundImagePath = 1;
    public const int ImageLayouts = 2;
    public const int StickerLayouts = 3;
  }

  public static class CatalogSubType
  {
    public const int Images = 1;
  }

  public static class StickerImageSubType
  {
    public const int Id = 1;
    public const int SourcePath = 2;
  }

  /// <summary>
  /// The order is the reverse of PageImageLayoutType: here the layout info is 1 and the second item
  /// is 2. Ids from one class can't be used to read the other.
  /// </summary>
  public static class PageStickerLayoutType
  {
    public const int LayoutInfo = 1;
    public const int StickerId = 2;
  }

  /// <summary>Set ids of the parameter sets the album maker dialog fills for the album plug-in.</summary>
  public static class ParameterSetType
  {
    /// <summary>
    /// Set ids are distinct and run from 1 to 13 with no gaps. A value can only be added without
    /// clashing by taking a number outside that range.
    /// </summary>
    public const int InputPicturePath = 1;
    public const int AlbumIMPluginDialogSet = 2;
    public const int Page = 3;
    public const int PageMappingInfo = 4;
    public const int PageImageLayout = 5;
    public const int PageLayoutInfo = 6;
    public const int LayoutPluginDialogSet = 7;
    public const int StickerControlIMPluginDialogSet = 8;
    public const int FrameImageIMPluginDialogSet = 9;
    public const int AlbumLayoutIMPluginDialogSet = 10;
    public const int PageLayout = 11;
    public const int PageStickerLayout = 12;
    public const int CatalogIMPluginDialogSet = 13;
  }
}
