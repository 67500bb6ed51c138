/*
 * Disables Save for a read-only document whose path is not local. Every other case, including a
 * document with no path yet, uses the base rule.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.File
{
	class SaveUpdater : HwordUpdater
	{

		#region Overrides
		protected override bool OnIsEnabled()
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if(null == frame)
				return base.OnIsEnabled();

			HwordDocProxy doc = frame.Document;
			if(null == doc)
				return base.OnIsEnabled();

			string strFilePath = doc.GetFilePath();
			if(!string.IsNullOrEmpty(strFilePath))
			{
				if(doc.GetReadOnlyMode() || doc.GetReadOnlyFile())
				{
					// For example, a read-only file at a local path falls through to the base
					// check and may stay enabled.
					if(!frame.FrameProxy.IsURILocalPath(strFilePath))
						return false;
				}
			}

			return base.OnIsEnabled();
		}
		#endregion
	}
}
