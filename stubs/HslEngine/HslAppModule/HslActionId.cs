// Stand-in for the engine's named action numbers (HslAppModule.HslActionId) that 014 runs
// outside its command table: each on the number of the command it belongs to.
namespace HslAppModule
{
  public enum HslActionId
  {
    /// <summary>Deletes the custom show at SlideShowIndex: the custom show dialog's action (command CustomShowDlg).</summary>
    DelCustomShowDlg_delete = 34318,
    /// <summary>Inserts the chosen user-catalog entry as a text box: the user catalog list's action (command UserCatalogList).</summary>
    HSL_ID_USERCATALOG_INSERT_TEXTBOX = 47773,
  }
}
