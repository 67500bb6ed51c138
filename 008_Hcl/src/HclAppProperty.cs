namespace Hcl
{
    /// <summary>
    /// The values the spreadsheet keeps for the whole session and shares between its frames and
    /// dialogs (HclDlgApp.AppProperty). Nothing stores one yet.
    /// </summary>
    public sealed class HclAppProperty
    {
    }
}
