/*
 * Uses the visibility and enable rules of DicDlgUpdater unchanged, adding nothing.
 */
using Hword;

namespace Hword.Updater.Tool
{
	internal class DicButtonUpdater : DicDlgUpdater
	{
	}
}
