/*
 * Effect zone header bound to the shape reflection action id; the shared base then reads the
 * reflection index and treats the reflection item's presence in the shape set as the 'on' state.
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
	class ShapeReflectionZoneHeaderUpdater : ShapeEffectZoneHeaderUpdater
	{

		public ShapeReflectionZoneHeaderUpdater() : base((int)HwordDefine.ActionID.SHAPE_REFLECTION)
		{
		}

	}
}
