/*
 * Reuses the find dialog's behavior unchanged, passing the engine straight to its base.
 */
namespace Hword.Dlg
{
	public class FindReplaceDlg_Hword : FindDlg_Hword
	{
		public FindReplaceDlg_Hword(Talretec.Controls.Engine engine)
			: base(engine)
		{
		}
	}
}
