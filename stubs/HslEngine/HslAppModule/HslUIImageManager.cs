// Stand-in for the presentation engine's managed face (HslAppModule): HslUIImageManager.
namespace HslAppModule
{
  public partial class HslUIImageManager
  {
    public bool ContainsBackgroundImage() { return default(bool); }
    public nint GetBulletImagePtr(int width, int height) { return StandInState.Get<nint>(this, "BulletImagePtr", width, height); }
    /// <summary>The frame whose document the manager draws for.</summary>
    internal HslFrameProxy Frame;
    /// <summary>An owner-drawn list item's picture: the theme lists' and the theme font gallery's items drawn by the frame, the equation gallery's default equations by the equation engine; others as they were kept.</summary>
    public System.IntPtr GetDrawItem(int ctrlID, int groupIndex, int itemIndex, int imageWidth, int imageHeight, float p5, int etcInfo)
    {
      if (ctrlID == HslActionManager.ActionInsertEquation && groupIndex == 0)
        return HslFrameProxy.DrawEquationItem(itemIndex, imageWidth, imageHeight);
      if (ctrlID == HslFrameProxy.ActionThemeGallery && Frame != null)
        return Frame.DrawThemeItem(groupIndex, itemIndex, imageWidth, imageHeight);
      if (ctrlID == HslFrameProxy.ActionThemeFontGallery && Frame != null)
        return Frame.DrawFontSchemeItem(groupIndex, itemIndex, imageWidth, imageHeight);
      return StandInState.Get<System.IntPtr>(this, "DrawItem", ctrlID, groupIndex, itemIndex, imageWidth, imageHeight, p5, etcInfo);
    }
    public bool GetFontPage(System.IntPtr p0, int p1, int p2, string strLocalPreview, string strEnPreview, string eastasian, string latin, float fontSize, uint foreColor, uint underlineColor, bool isBold, bool isItalic, bool superScript, bool subScript, bool shadow, bool emboss, bool isStrikeout, bool isDoubleStrikeout, int capitalType, bool normalizeHeight, int underline) { return StandInState.Get<bool>(this, "FontPage", p0, p1, p2, strLocalPreview, strEnPreview, eastasian, latin, fontSize, foreColor, underlineColor, isBold, isItalic, superScript, subScript, shadow, emboss, isStrikeout, isDoubleStrikeout, capitalType, normalizeHeight, underline); }
    public System.IntPtr GetHeaderFooterThumbnail(int activeIndex, int iWidth, int iHeight, bool isHeader, bool isFooter, bool isSlideNum, bool isDateTime) { return StandInState.Get<System.IntPtr>(this, "HeaderFooterThumbnail", activeIndex, iWidth, iHeight, isHeader, isFooter, isSlideNum, isDateTime); }
    /// <summary>An owner-drawn list item's caption: a theme list item's theme name, a font gallery item's scheme name; others as they were kept.</summary>
    public string GetOwnerDrawItemCaption(int ctrlID, int groupIndex, int itemIndex)
    {
      if (ctrlID == HslFrameProxy.ActionThemeGallery && Frame != null)
        return Frame.GetThemeName(groupIndex, itemIndex);
      if (ctrlID == HslFrameProxy.ActionThemeFontGallery && Frame != null)
        return Frame.GetFontSchemeName(groupIndex, itemIndex);
      return StandInState.Get<string>(this, "OwnerDrawItemCaption", ctrlID, groupIndex, itemIndex);
    }
    public System.IntPtr GetPageThumbnail(int pageIndex, int p1, int p2, bool p3) { return StandInState.Get<System.IntPtr>(this, "PageThumbnail", pageIndex, p1, p2, p3); }
    public int GetPictureEffectPresetIndex(int actionId) { return StandInState.Get<int>(this, "PictureEffectPresetIndex", actionId); }
    public bool GetPictureEffectPresetItemInfo(ref int width, ref int height, ref string imageUniqueID, int p3) { return StandInState.Get<bool>(this, "PictureEffectPresetItemInfo", p3); }
  }
}
