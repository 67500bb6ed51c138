/*
 * After the base close succeeds, clears the user catalog of the current frame's
 * IDC_UserCatalogLinear container through the frame's UI helper, keyed by the container's
 * GetHashCode; a missing container, frame or helper skips this, and the base result is returned
 * unchanged.
 */
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Panels;
using TalretecParameterSetModule;
using System.Windows;
using System.Windows.Shell;

namespace Hsl.Actor.File
{
	class CloseDocumentActor : HslActor
	{
		protected override bool OnExecute(TalretecParameterSet set)
		{
			bool result = base.OnExecute(set);

			if (result)
			{
				Linear userCatalogContainer = (HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear);
				if (userCatalogContainer != null)
				{
					HslFrame f = HslApp.Instance.Current;
					if (f != null)
					{
						HslUIHelper helper = f.GetUIHelper();
						if (helper != null)
						{
							helper.UserCatalogClear(userCatalogContainer.GetHashCode());
						}
					}
				}
			}

			return result;
		}

	}
}
