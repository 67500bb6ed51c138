/*
 * Enables the insert-picture dialog command only when the active frame has a marker and the
 * doc-properties handler reached through its status manager reports that the document is not in a
 * protection state.
 */
using Talretec.Foundation;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

using HwordAppModule;

namespace Hword.Updater.Shape
{
	class InsertPictureDlgUpdater : HwordUpdater
	{
		protected override bool OnIsEnabled()
		{
			HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;

			if (marker == null)
				return false;

			HwordStatusManagerProxy statusMgrProxy = marker.GetStatusManagerProxy();
			HwordDocPropertiesSetHandlerProxy DocPropSetHdlProx = statusMgrProxy.GetDocPropertiesSetHandlerProxy();
			// A protected document disables the command even though a marker exists.
			if (DocPropSetHdlProx.IsDocumentProtectionState())
			{
				return false;
			}

			return true;
		}

	}
}
