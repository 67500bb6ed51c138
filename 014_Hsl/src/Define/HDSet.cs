namespace Hsl.Define
{
  /// <summary>Item ids of the save, PDF, HTML and show-slide parameter sets the file actors hand the engine.</summary>
  public static class HDEngineSet
  {
    public enum eHDEngineSetId
    {
      HWPParam_m_bsUserFilePath = 0,
      HWPParam_m_bWebSaveMode = 1,
      HWPParam_m_bFileIsCommunicating = 2,
      HWPParam_m_bHasUserCanceled = 3,
      HWPParam_PdfSaveSetting = 4,
      HWPParam_m_nsPdfVersion = 5,
      HWPParam_m_bsPdfWaterMarkText = 6,
      HWPParam_m_nsPdfWaterMarkAngle = 7,
      HWPParam_m_nsPdfWaterMarkTransparency = 8,
      HWPParam_m_nsPdfUsePageRange = 9,
      HWPParam_m_nGrayScale = 10,
      HWPParam_m_nsAllFramePut = 11,
      HWPParam_m_nsHiddenSlidePut = 12,
      HWPParam_m_nDocumentImageQuality = 13,
      HWPParam_m_nsPdfPrintType = 14,
      HwpParamHtmlFilePath = 15,
      HwpParamHtmlPageTitle = 16,
      HwpParamUserSelectSlide = 17,
      HwpParamShowSlideSel = 18,
      HwpParamUserSlide = 19,
      HwpParamShowIndexSlide = 20,
      HwpParamShowTotalSlide = 21,
      HWPParam_m_nsSavePDFAndOpen = 22,
      HWPParam_IDM_FILE_OPEN_List = 23,
      HWPParam_m_nsReadOnly = 24,
      HWPParam_m_bsPdfPageRange = 25,
      HWPParam_m_nsPdfPageCount = 26,
      HWPParam_m_nsPdfHandoutOrder = 27,
      HWPParam_m_nsPdfNoteLine = 28,
      HWPParam_m_nsPdfHandoutDirection = 29,
    }
    /// <summary>
    /// The PDF settings dialog's items (SavePDFSettingDlg.ItemId): the save range, the custom
    /// range, the last slide a range may name, the save target, the hidden-slide check, the
    /// handout order, the note lines, the quality and the handout direction; the values the dialog
    /// has no control for are numbered after its last item, so they pass through it unchanged.
    /// </summary>
    public enum eHDSetId
    {
      eHWPParam_m_nsPdfUsePageRange = 0,
      eHWPParam_m_bsPdfPageRange = 1,
      eHWPParam_m_nsPdfPageCount = 3,
      eHWPParam_m_nsPdfPrintType = 4,
      eHWPParam_m_nsHiddenSlidePut = 5,
      eHWPParam_m_nsPdfHandoutOrder = 9,
      eHWPParam_m_nsPdfNoteLine = 12,
      eHWPParam_nDocumentImageQuality = 13,
      eHWPParam_m_nsPdfHandoutDirection = 14,
      eHWPParam_m_nsPdfVersion = 15,
      eHWPParam_m_bsPdfWaterMarkText = 16,
      eHWPParam_m_nsPdfWaterMarkAngle = 17,
      eHWPParam_m_nsPdfWaterMarkTransparency = 18,
      eHWPParam_nGrayScale = 19,
      eHWPParam_m_nsAllFramePut = 20,
    }
  }

  /// <summary>Item ids of the parameter sets of the HTML, PDF and show-slide dialogs.</summary>
  public static class HDSet
  {
    public enum eHDSetId
    {
      HWPParamPdfSaveSetting = 0,
      HWPParamShowSlideList = 1,
      HwpParamShowSlideList = 2,
      HWPParamShowSlideSet = 3,
      HwpParamShowSlideSel = 4,
      HwpParamUserSlide = 5,
      HwpParamShowIndexSlide = 6,
      eHWPParamShowSlideList = 7,
      eHWPParamShowTotalSlide = 8,
      eHwpParamHtmlPageTitle = 9,
    }
  }

  /// <summary>Item ids of the parameter set of the PDF settings dialog, as HDEngineSet.eHDSetId numbers them.</summary>
  public static class HDSetType
  {
    public enum HDSET_ITEM
    {
      eHWPParam_m_nsPdfUsePageRange = 0,
      eHWPParam_m_bsPdfPageRange = 1,
      eHWPParam_m_nsPdfPrintType = 4,
      eHWPParam_m_nsHiddenSlidePut = 5,
      eHWPParam_m_nsPdfHandoutOrder = 9,
      eHWPParam_m_nsPdfNoteLine = 12,
      eHWPParam_nDocumentImageQuality = 13,
      eHWPParam_m_nsPdfVersion = 15,
      eHWPParam_m_bsPdfWaterMarkText = 16,
      eHWPParam_nGrayScale = 19,
      eHWPParam_m_nsAllFramePut = 20,
    }
  }
}

