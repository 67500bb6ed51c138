/*
 * Supplies the PDF save settings dialog with a converter between two layouts: the engine set holds
 * the settings as a nested PDF save setting set, while the dialog set is flat. ToDlgSet reads the
 * nested set and copies each setting present, including some the reverse direction does not
 * return, such as the page count. ToEngineSet builds a new nested set from the dialog items
 * present and attaches it to a new engine set even when no item was present. Every copy is guarded
 * by ItemExist, so missing items are left out rather than defaulted.
 */
using System.Text;
using Talretec.Office.Dlg;
using Hsl.Dlg;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Panels;
using Talretec.Foundation.UI;
using TalretecOfficeModule;
using Hsl.Define;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Actor.File
{
    /// <summary>
    /// Only converter creation is overridden here; the rest of the dialog flow is inherited.
    /// </summary>
    class SavePDFSettingDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // 0 becomes the ID of each dialog set built, and SetId the ID of the engine set
            // ToEngineSet returns.
            return new SavePDFSettingDlgParameterSetConvert(0, SetId);
        }

        

        /// <summary>
        /// Converts with fixed item pairs: each engine item ID maps to one dialog item ID, and the
        /// value type used when writing, U4 or U1, is chosen per item.
        /// </summary>
        private class SavePDFSettingDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;

            public SavePDFSettingDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                // Both IDs are used only to stamp the new sets each direction creates.
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            // engineSet --> dlgSet
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);
                // The settings sit in a nested item set; when the engine set has none, the dialog
                // set comes back with no items.
                TalretecParameterSet Param_PdfSaveSetting = engineSet.GetItemSet((int)(HDEngineSet.eHDEngineSetId.HWPParam_PdfSaveSetting));

                if (Param_PdfSaveSetting != null)
                {
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfVersion))
                    {
                        // Version, page-range use, grayscale, frame and hidden-slide output, print
                        // type, page count and handout fields travel as 4-byte unsigned values,
                        // while watermark angle, transparency and image quality travel as 1-byte
                        // ones.
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_m_nsPdfVersion, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfVersion));
                    }
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsPdfWaterMarkText))
                    {
                        // Watermark text and the page range are the only string items in this
                        // mapping.
                        dlgSet.SetString((int)HDEngineSet.eHDSetId.eHWPParam_m_bsPdfWaterMarkText, Param_PdfSaveSetting.GetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsPdfWaterMarkText));
                    }
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfWaterMarkAngle))
                    {
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_m_nsPdfWaterMarkAngle, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU1, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfWaterMarkAngle));
                    }
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfWaterMarkTransparency))
                    {
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_m_nsPdfWaterMarkTransparency, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU1, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfWaterMarkTransparency));
                    }
                    // The page-range use flag and the range string are separate items and are
                    // copied independently, so either can be present without the other.
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfUsePageRange))
                    {
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_m_nsPdfUsePageRange, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfUsePageRange));
                    }
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nGrayScale))
                    {
                        // The grayscale item is spelled differently on the two sides,
                        // HWPParam_m_nGrayScale in the engine set and eHWPParam_nGrayScale in the
                        // dialog set.
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_nGrayScale, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nGrayScale));
                    }
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsAllFramePut))
                    {
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_m_nsAllFramePut, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsAllFramePut));
                    }
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsHiddenSlidePut))
                    {
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_m_nsHiddenSlidePut, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsHiddenSlidePut));
                    }
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nDocumentImageQuality))
                    {
                        // Image quality also changes spelling between sides, from
                        // HWPParam_m_nDocumentImageQuality to eHWPParam_nDocumentImageQuality.
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_nDocumentImageQuality, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU1, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nDocumentImageQuality));
                    }                    
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfPrintType))
                    {
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_m_nsPdfPrintType, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfPrintType));
                    }
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsPdfPageRange))
                    {
                        dlgSet.SetString((int)HDEngineSet.eHDSetId.eHWPParam_m_bsPdfPageRange, Param_PdfSaveSetting.GetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsPdfPageRange));
                    }
                    // The slide count is the last slide a custom range may name; it goes to the
                    // dialog only.
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfPageCount))
                    {
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_m_nsPdfPageCount, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfPageCount));
                    }
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfHandoutOrder))
                    {
                        // Handout order, note line and handout direction are copied one by one,
                        // each only if present in the nested set.
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_m_nsPdfHandoutOrder, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfHandoutOrder));
                    }
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfNoteLine))
                    {
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_m_nsPdfNoteLine, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfNoteLine));
                    }
                    if (Param_PdfSaveSetting.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfHandoutDirection))
                    {
                        dlgSet.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_m_nsPdfHandoutDirection, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, Param_PdfSaveSetting.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfHandoutDirection));
                    }
                }

                // The result holds only the items found, so an empty or missing nested set yields
                // a dialog set with no items.
                return dlgSet;
            }

            // dlgSet --> engineSet
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                // A fresh engine set is built on every call; nothing here merges into an existing
                // engine set.
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
                // The nested set is created with the HDSet PDF save setting ID but filled with
                // engine-side item IDs, matching the layout ToDlgSet reads.
                TalretecParameterSet Param_PdfSaveSetting = new TalretecParameterSet((int)(HDSet.eHDSetId.HWPParamPdfSaveSetting)); 

                // Watermark angle and transparency are not written back: the dialog has no control
                // for either.
                if (dlgSet.ItemExist((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsPdfVersion))
                {
                    // In this direction, dialog items are looked up by HDSetType.HDSET_ITEM IDs;
                    // the version goes back as a 4-byte unsigned value.
                    Param_PdfSaveSetting.SetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfVersion, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, dlgSet.GetUInt((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsPdfVersion));
                }
                if (dlgSet.ItemExist((int)HDSetType.HDSET_ITEM.eHWPParam_m_bsPdfWaterMarkText))
                {
                    Param_PdfSaveSetting.SetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsPdfWaterMarkText, dlgSet.GetString((int)HDSetType.HDSET_ITEM.eHWPParam_m_bsPdfWaterMarkText));
                }
                if (dlgSet.ItemExist((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsPdfUsePageRange))
                {
                    Param_PdfSaveSetting.SetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfUsePageRange, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, dlgSet.GetUInt((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsPdfUsePageRange));
                }
                if (dlgSet.ItemExist((int)HDSetType.HDSET_ITEM.eHWPParam_nGrayScale))
                {
                    Param_PdfSaveSetting.SetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nGrayScale, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, dlgSet.GetUInt((int)HDSetType.HDSET_ITEM.eHWPParam_nGrayScale));
                }
                if (dlgSet.ItemExist((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsAllFramePut))
                {
                    Param_PdfSaveSetting.SetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsAllFramePut, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, dlgSet.GetUInt((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsAllFramePut));
                }
                if (dlgSet.ItemExist((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsHiddenSlidePut))
                {
                    Param_PdfSaveSetting.SetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsHiddenSlidePut, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, dlgSet.GetUInt((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsHiddenSlidePut));
                }
                if (dlgSet.ItemExist((int)HDSetType.HDSET_ITEM.eHWPParam_nDocumentImageQuality))
                {
                    // Image quality returns as a 1-byte unsigned value, the same type ToDlgSet
                    // used when writing it to the dialog.
                    Param_PdfSaveSetting.SetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nDocumentImageQuality, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU1, dlgSet.GetUInt((int)HDSetType.HDSET_ITEM.eHWPParam_nDocumentImageQuality));
                }
                if (dlgSet.ItemExist((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsPdfPrintType))
                {
                    Param_PdfSaveSetting.SetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfPrintType, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, dlgSet.GetUInt((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsPdfPrintType));
                }
                if (dlgSet.ItemExist((int)HDSetType.HDSET_ITEM.eHWPParam_m_bsPdfPageRange))
                {
                    // The range string is copied as is, with no parsing or checking of its
                    // contents here.
                    Param_PdfSaveSetting.SetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsPdfPageRange, dlgSet.GetString((int)HDSetType.HDSET_ITEM.eHWPParam_m_bsPdfPageRange));
                }
                if (dlgSet.ItemExist((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsPdfHandoutOrder))
                {
                    // Handout order and note line are written back, each only when the dialog set
                    // holds it.
                    Param_PdfSaveSetting.SetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfHandoutOrder, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, dlgSet.GetUInt((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsPdfHandoutOrder));
                }
                if (dlgSet.ItemExist((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsPdfNoteLine))
                {
                    Param_PdfSaveSetting.SetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfNoteLine, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, dlgSet.GetUInt((int)HDSetType.HDSET_ITEM.eHWPParam_m_nsPdfNoteLine));
                }
                // The nested set is attached even when it is empty, e.g. a dialog set with no
                // items still yields an engine set with a PDF save setting item that has no items.
                engineSet.SetItemSet((int)HDEngineSet.eHDEngineSetId.HWPParam_PdfSaveSetting, Param_PdfSaveSetting);
                return engineSet;
            }
        }


    }
}
