/*
 * Declares no members, so everything it does comes from BorderBase.
 */
using Hword.Dlg;

namespace Hword.Actor.Format
{
	internal class ShadingDlgActor : BorderBase
	{
	}
}
