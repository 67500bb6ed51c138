/*
 * Sets isAsyncAllClose only while the base exit runs, then clears it and returns the base result.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using Hsl;

namespace Hsl.Actor.File
{
	class ExitActor : HslActor
	{
		protected override bool OnExecute(TalretecParameterSet set)
		{
			HslApp.FrameManager.isAsyncAllClose = true;
			bool result = base.OnExecute(set);
			HslApp.FrameManager.isAsyncAllClose = false;
			return result;
		}

	}
}
