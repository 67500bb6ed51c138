using System;
using System.Collections.Generic;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Value kinds a converter entry names for its dialog and engine items.
    /// </summary>
    public enum ConvertType
    {
        IntValue = TalretecTypeEnum.Int,
        UIntValue = TalretecTypeEnum.UInt
    }

    /// <summary>
    /// Table-driven converter: each entry maps one dialog item id to one engine item id and names
    /// the direction it is carried in. ToDlgSet carries the entries that go to the dialog,
    /// ToEngineSet the ones that come back; an item absent from the source set is skipped.
    /// </summary>
    public class ParameterSetConverter : IParameterSetConverter
    {
        /// <summary>
        /// Direction of an entry. ToDlg carries the engine item into the dialog set, ToEngine the
        /// dialog item back into the engine set; every other name is one of these or both.
        /// </summary>
        [Flags]
        public enum ConvertDir
        {
            None = 0,
            ToDlg = 1,
            ToEngine = 2,
            Both = ToDlg | ToEngine,

            EngineToDlg = ToDlg,
            IntoDlg = ToDlg,

            DlgToEngine = ToEngine,
            OutFromDlg = ToEngine,
            // The page dialogs, its only users, open on every item it carries.
            ToEngineSet = Both,
            DialogToParameterSet = ToEngine,
            DlgToSet = ToEngine,
            // The style properties dialog, its only user, opens on the style it is given.
            DLG_TO_PSET = Both,

            ToBoth = Both,
            BiDirection = Both,
            BothDir = Both,
            BothDirection = Both,
            Forth_Back = Both,
            ConvSync = Both,
            DirAllAttr = Both,
            Cmp = Both,
            Default = Both,

            // Carries the item both ways: the table-of-contents dialog reads its choices back
            // through it, the thesaurus its look-up word in.
            TO_DIC = Both
        }

        private sealed class Entry
        {
            public long DlgId;
            public long EngineId;
            public ConvertDir Dir;
        }

        private readonly List<Entry> entries = new List<Entry>();

        public int DlgSetId { get; private set; }

        public int EngineSetId { get; private set; }

        public ParameterSetConverter(int dlgSetId, int engineSetId)
        {
            DlgSetId = dlgSetId;
            EngineSetId = engineSetId;
        }

        /// <summary>
        /// Adds an entry. The type codes name what the two items hold; the item is carried as it is
        /// stored, so a value keeps its kind on the way through. A later entry for the same target
        /// item overwrites an earlier one. Without a direction the item goes both ways.
        /// </summary>
        public void Add(long dlgItemId, long dlgType, long engineItemId, long engineType, bool isArray = false, ConvertDir dir = ConvertDir.Both)
        {
            entries.Add(new Entry { DlgId = dlgItemId, EngineId = engineItemId, Dir = dir });
        }

        public void Add(long dlgItemId, System.Enum dlgType, long engineItemId, System.Enum engineType, bool isArray = false, ConvertDir dir = ConvertDir.Both)
        {
            Add(dlgItemId, Convert.ToInt64(dlgType), engineItemId, Convert.ToInt64(engineType), isArray, dir);
        }

        public virtual TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
        {
            TalretecParameterSet dlgSet = new TalretecParameterSet(DlgSetId);
            if (engineSet == null)
            {
                return dlgSet;
            }

            foreach (Entry entry in entries)
            {
                if ((entry.Dir & ConvertDir.ToDlg) != 0)
                {
                    engineSet.CopyItem(entry.EngineId, dlgSet, entry.DlgId);
                }
            }

            return dlgSet;
        }

        public virtual TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            TalretecParameterSet engineSet = new TalretecParameterSet(EngineSetId);
            if (dlgSet == null)
            {
                return engineSet;
            }

            foreach (Entry entry in entries)
            {
                if ((entry.Dir & ConvertDir.ToEngine) != 0)
                {
                    dlgSet.CopyItem(entry.DlgId, engineSet, entry.EngineId);
                }
            }

            return engineSet;
        }
    }
}
