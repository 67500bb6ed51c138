/*
 * Declares one host callback returning a stamp path for an integer type.
 */
namespace Hsl.Dlg
{
	public interface ISetupShowDlgSite
	{
		string GetStampPath(int type);
	}
}
