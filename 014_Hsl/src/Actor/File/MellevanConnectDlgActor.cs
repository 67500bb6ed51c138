/*
 * Runs the Exit actor only when InvalidateProductID succeeds and ValidateProductID then fails; the
 * proxy is disposed on every path, and false is always returned.
 */
using Talretec.Controls;
using TalretecOfficeModule;

namespace Hsl.Actor.File
{
	class MellevanConnectDlgActor : HslFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			TalretecCertificationProxy cer = new TalretecCertificationProxy();
			if (!cer.InvalidateProductID())
			{
				cer.Dispose();
				return false;
			}

			if (cer.ValidateProductID())
			{
				cer.Dispose();
				return false;
			}

			cer.Dispose();
			HslApp.ControlEngine.ActorManager.Run("Exit");
			return false;
		}
	}
}
