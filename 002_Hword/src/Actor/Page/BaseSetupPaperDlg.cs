/*
 * Drives the page-setup family of dialogs: a shared base builds one converter between the dialog's
 * parameter set and the engine's, hooks the dialog's conversion events to that converter, and
 * three subclasses differ only in what their OnUpdateDlgSet writes to dialog item 33. Each
 * converter entry pairs a dialog item id (first argument) with an engine item id (third argument),
 * the same pairing the update hooks of the other actors in this document read back. Dialog item 33
 * has no converter entry, so it stays on the dialog side.
 */
using HwordDefine;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Dlg;

namespace Hword.Actor.Page
{
    class BaseSetupPaperDlg : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Every entry below repeats its second value as its fourth and passes false with
            // ConvertDir.ToEngineSet; only the id pair and that repeated value vary. Dialog ids 0
            // to 34 appear except 33, and the engine ids run from 512 to 551 with gaps, so check
            // both columns before adding an entry.
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, 3, 514,
                3, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(1, 3, 515,
                3, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(2, 3, 516,
                3, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(3, 3, 517,
                3, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(6, 3, 520,
                3, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(17, 3, 521,
                3, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(18, 5, 522,
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(19, 5, 523,
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(20, 4, 524,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);            
            converter.Add(21, 5, 525,
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(22, 5, 526,
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(23, 5, 527,
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(24, 5, 528,
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(25, 4, 529,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);

            converter.Add(32, 32769, 551,
                32769, false, ParameterSetConverter.ConvertDir.ToEngineSet);


            converter.Add(4, 4, 512, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(5, 4, 513, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(26, 4, 530, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(27, 4, 531, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(28, 7, 532, 
                7, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(29, 5, 533, 
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(7, 5, 534, 
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(8, 5, 535, 
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(9, 5, 536, 
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            
            converter.Add(10, 3, 518,
                3, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(11, 3, 519,
                3, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(12, 3, 537,
                3, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(30, 6, 538,
                6, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(13, 8, 539,
                8, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(14, 6, 540,
                6, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(15, 7, 541,
                7, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(16, 7, 543,
                7, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            
            // These last two entries pair dialog 31 with engine 548 and dialog 34 with engine 549;
            // engine ids 542 and 544 to 547 have no entry in this table.
            converter.Add(31, 4, 
                548, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(34, 4, 
                549, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);

            return converter;
        }
        
        protected override bool OnInit(HwordCommand command)
        {
            // Dlg is cast only after base.OnInit has run, and the result of the base call is
            // passed through unchanged; the cast requires Dlg to be a SetupPaperDlg for all three
            // subclasses.
            bool b = base.OnInit(command);

            ((SetupPaperDlg)Dlg).ToEngineSet += ToEngineSet;
            ((SetupPaperDlg)Dlg).ToDlgSet += ToDlgSet;
            
            return b;
        }

        /// <summary>
        /// Handler for the dialog's ToEngineSet event: it hands the dialog set to the converter
        /// built by OnCreateParameterSetConverter and returns null when there is no converter.
        /// </summary>
        private TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            if (ParameterSetConverter != null)
                return ParameterSetConverter.ToEngineSet(dlgSet);
            return null;
        }

        /// <summary>
        /// Handler for the dialog's ToDlgSet event, the reverse of ToEngineSet, with the same null
        /// result when there is no converter.
        /// </summary>
        private TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
        {
            if (ParameterSetConverter != null)
                return ParameterSetConverter.ToDlgSet(engineSet);
            return null;
        }
    }

    class SetupPaperDlgActor : BaseSetupPaperDlg
    {
        /// <summary>
        /// Copies the page that SetupPaperDlg.getActivePage reports into dialog item 33, where the
        /// other two subclasses write the fixed values 0 and 1.
        /// </summary>
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            dlgSet.SetInt(33, 5, SetupPaperDlg.getActivePage());
        }
    }

    class PageMarginDlgActor : BaseSetupPaperDlg
    {
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            dlgSet.SetInt(33, 5, 0);
        }
    }

    class OtherPaperSizeDlgActor : BaseSetupPaperDlg
    {
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            dlgSet.SetInt(33, 5, 1);
        }
    }
}
