/*
 * Effect zone header bound to the shape bevel dialog action id; the shared base uses that id to
 * read the bevel index and to treat an index of -1 as the checked 'off' entry.
 */
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class ShapeBevelZoneHeaderUpdater : ShapeEffectZoneHeaderUpdater
	{

		public ShapeBevelZoneHeaderUpdater() : base((int)HwordDefine.ActionID.SHAPE_BEVEL_DLG)
		{
		}

	}
}
