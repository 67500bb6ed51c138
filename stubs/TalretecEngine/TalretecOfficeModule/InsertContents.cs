// Stand-in for the engine's content-insertion action ids (TalretecOfficeModule).
namespace TalretecOfficeModule
{
    public enum InsertContents
    {
        /// <summary>
        /// Paste special: pastes the clipboard in the format the engine set names.
        /// </summary>
        EditPasteSpecial = 32940
    }
}
