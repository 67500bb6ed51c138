/*
 * Enables the table pen-width control only when the active frame's marker exists and the caret is
 * inside a table.
 */
using System.Windows;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;
using HwordDefine;
using Hword;

namespace Hword.Updater.Table
{
	class TablePenWidthStyleUpdater : HwordUpdater
	{
		protected override bool OnIsEnabled()
		{
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordAppModule.HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
			if (marker == null)
				return false;

			if (!marker.IsCaretInTable())
				return false;

			return true;
		}
	}
}
