/*
 * Disables the insert-table button when the active marker is null or its selection type is 210,
 * and enables it in every other case.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hword;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Table
{
	class InsertTableButtonUpdater : HwordUpdater
	{
		protected override bool OnIsEnabled()
		{
            HwordAppModule.HwordMarkerProxy nMarker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (null == nMarker)
                return false;


            if ((int)nMarker.GetSelectionType() == 210)
            {
                return false;
            }


			return true;
		}
	}
}
