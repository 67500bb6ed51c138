// Stand-in for the engine's action table: the parameter set each action of the word processor takes, by action id; an action not listed takes none.
using System.Collections.Generic;

namespace HwordAppModule
{
    internal static class ActionSets
    {
        private static readonly Dictionary<int, int> SetIds = new Dictionary<int, int>
        {
            { 60011, 301 }, // FindDlg
            { 60012, 301 }, // FindReplaceDlg
            { 60013, 302 }, // GotoDlg
            { 60014, 303 }, // BookmarkDlg
            { 60028, 304 }, // AddCellDlg
            { 60029, 305 }, // AddressBlockDlg
            { 60033, 306 }, // ApplyDocumentProtectionDlg
            { 60065, 307 }, // BackgroundFillPictureDlg
            { 60073, 308 }, // BorderDlg
            { 60075, 309 }, // BulletDlg
            { 60082, 310 }, // ChangePictureDlg
            { 60086, 311 }, // ChangeTextDirectionDlg
            { 60092, 312 }, // ChartDataDlg
            { 60116, 313 }, // CircleCharsDlg
            { 60123, 314 }, // ColumnConfigDlg
            { 60125, 315 }, // CombineCharDlg
            { 60126, 316 }, // ConfigDlg
            { 60127, 317 }, // ConfigInternetFolderDlg
            { 60128, 318 }, // ContentControlPropertiesDlg
            { 60131, 319 }, // ConvertBrailleSettingDlg
            { 60132, 320 }, // ConvertCaseDlg
            { 60133, 321 }, // ConvertFullHalfWidthDlg
            { 60136, 322 }, // ConvertTableToText
            { 60139, 323 }, // DateTimeDlg
            { 60144, 324 }, // DeleteCellDlg
            { 60150, 325 }, // DisplayNotesDlg
            { 60153, 326 }, // DocAuthHistoryDlg
            { 60154, 327 }, // DocAuthRegisterDlg
            { 60155, 328 }, // DocAuthUpdateDlg
            { 60156, 329 }, // DocInfoDlg
            { 60157, 330 }, // DocPasswordDlg
            { 60158, 331 }, // DocSecurityDlg
            { 60159, 329 }, // DocStatisticsDlg
            { 60163, 332 }, // DropCapOptionDlg
            { 60166, 333 }, // EditRecipientListDlg
            { 60167, 334 }, // EnvelopeAndLabelDlg
            { 60168, 334 }, // EnvelopesDlg
            { 60182, 335 }, // FillInsertClipartDlg
            { 60183, 307 }, // FillPictureDlg
            { 60188, 336 }, // FitTextDlg
            { 60190, 337 }, // FontDetailsDlg
            { 60191, 337 }, // FontDlg
            { 60201, 338 }, // FramePropertiesDlg
            { 60209, 339 }, // GreetingLineDlg
            { 60210, 340 }, // GridGuidelineDlg
            { 60214, 341 }, // HanjaDictionaryDlg
            { 60232, 342 }, // HorizontalLineDlg
            { 60238, 343 }, // HyperlinkDlg
            { 60239, 343 }, // HyperlinkEditDlg
            { 60240, 344 }, // HyphenationAuto
            { 60241, 344 }, // HyphenationDlg
            { 60242, 344 }, // HyphenationNone
            { 60247, 345 }, // InsertCaptionDlg
            { 60248, 304 }, // InsertCell
            { 60251, 335 }, // InsertClipartDlg
            { 60256, 346 }, // InsertFileDlg
            { 60257, 347 }, // InsertFormulaDlg
            { 60264, 307 }, // InsertPictureDlg
            { 60275, 348 }, // InsertSymbolDlg
            { 60276, 349 }, // InsertTableDlg
            { 60277, 349 }, // InsertTableMakeDlg
            { 60287, 350 }, // JapaneseClosingGreetingsDlg
            { 60288, 351 }, // JapaneseGreetingsDlg
            { 60289, 352 }, // JapaneseOpeningGreetingsDlg
            { 60290, 334 }, // LabelTemplateDlg
            { 60301, 353 }, // LineNumberOptionDlg
            { 60302, 354 }, // LineSpacingOptionDlg
            { 60311, 355 }, // MacroProtectionSettingDlg
            { 60312, 356 }, // MacroRunnerDlg
            { 60318, 357 }, // MakeTOCDlg
            { 60319, 358 }, // MarginUserDefineDlg
            { 60323, 359 }, // MatchFieldDlg
            { 60325, 360 }, // MergeNewDocumentDlg
            { 60326, 361 }, // MergePrintDlg
            { 60327, 362 }, // MergeSendEmailDlg
            { 60338, 363 }, // MultiLevelListDlg
            { 60344, 364 }, // NotesOptionDlg
            { 60345, 365 }, // NumberingSetValueDlg
            { 60346, 366 }, // NumberingStyleDlg
            { 60359, 367 }, // OpenDataLinkAttributeDlg
            { 41263, 163 }, // OpenAnExistingListDlg: the recipient list's connection
            { 41253, 168 }, // MoveRecord
            { 60365, 358 }, // OtherPaperSizeDlg
            { 60381, 308 }, // PageBordersDlg
            { 60383, 358 }, // PageMarginDlg
            { 60384, 368 }, // PageNumberFormatDlg
            { 60385, 354 }, // ParaDlg
            { 60388, 316 }, // ParagraphForbiddenConfigDlg
            { 60389, 369 }, // PasteSpecialDlg
            { 60392, 370 }, // PdfDocPasswordDlg
            { 60403, 371 }, // PictureCompressDlg
            { 60433, 372 }, // PrintDlg
            { 60436, 373 }, // RelieveDocumentProtectionDlg
            { 60437, 374 }, // RemovePageDlg
            { 60438, 375 }, // ReplacePrivateInfoDlg
            { 60443, 376 }, // RubyTextDlg
            { 60453, 377 }, // SaveOptionDlg
            { 60454, 378 }, // SavePdfSetting
            { 60459, 358 }, // SetupPaperDlg
            { 60460, 308 }, // ShadingDlg
            { 60518, 379 }, // ShowFormCheckBoxDlg
            { 60519, 380 }, // ShowFormDDListDlg
            { 60520, 381 }, // ShowFormTextInputDlg
            { 60521, 382 }, // ShowLanguageDlg
            { 60524, 383 }, // SortTextDlg
            { 60526, 384 }, // SplitCellDlg
            { 60543, 385 }, // StyleAddDlg
            { 60544, 386 }, // StyleDlg
            { 60545, 387 }, // StylePropertiesDlg
            { 60546, 387 }, // StylePropertiesWithName
            { 60547, 388 }, // StyleRenameDlg
            { 60548, 389 }, // StyleWSOption
            { 60549, 390 }, // TabConfigDlg
            { 60557, 391 }, // TableObjectPropertyDlg
            { 60571, 392 }, // TextDirectionDlg
            { 60629, 393 }, // TextToTableDlg
            { 60634, 394 }, // ThesaurusDlg
            { 60639, 395 }, // TrackingChangesOptionDlg
            { 60647, 396 }, // TwoLinesInOneDlg
            { 60654, 347 }, // UpdateFormulaDlg
            { 60656, 397 }, // UpdateTOCDlg
            { 60670, 398 }, // WaterMarkDlg
            { 60678, 399 }, // ZoomDlg
            { 54018, 399 }, // ZoomList (ZoomListActor), the zoom dialog's set
            { 55403, 337 }, // FontSizeCombo (FontSizeComboActor), the font dialog's size
            { 49153, 20 }, // InsertMemo
        };

        /// <summary>
        /// The id of the set the action takes, or 0.
        /// </summary>
        public static int Of(int actionId)
        {
            int setId;
            return SetIds.TryGetValue(actionId, out setId) ? setId : 0;
        }
    }
}
