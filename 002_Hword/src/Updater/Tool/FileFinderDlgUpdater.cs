using Hword;

namespace Hword.Updater.Tool
{
	/// <summary>
	/// File finder, collapsed under TalroTo by its base class.
	/// </summary>
	internal class FileFinderDlgUpdater : CollapseTalroToUpdater
	{
	}
}
