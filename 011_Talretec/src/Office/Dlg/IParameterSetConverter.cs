using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Maps an engine action's parameter set to the set a dialog edits and back. A dialog actor
    /// without one hands the engine set to the dialog unchanged.
    /// </summary>
    public interface IParameterSetConverter
    {
        /// <summary>
        /// A new set, with the dialog's set id, holding what the dialog shows.
        /// </summary>
        TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet);

        /// <summary>
        /// A new set, with the engine's set id, holding what the dialog wrote.
        /// </summary>
        TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet);
    }
}
