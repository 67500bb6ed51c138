/*
 * Provides the shared header logic for effect zones. The constructor stores the effect action id
 * that a subclass passes in. OnUpdate clears all six effect buttons, then uses that id to choose
 * which UI helper index getter runs and how the 'on' flag is derived. The index then picks one
 * button: -1 maps to IDC_Effect0 only when the flag is on, and 0 to 4 map to IDC_Effect1 to
 * IDC_Effect5.
 */
using System.Collections.Generic;

using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class ShapeEffectZoneHeaderUpdater : HwordUpdater
	{
		/// <summary>
		/// Effect action id that drives the switch in OnUpdate; it stays -1 only if a constructor
		/// stores -1.
		/// </summary>
		private int effectZoneId = -1;

		public ShapeEffectZoneHeaderUpdater(int effectZoneId)
		{
			this.effectZoneId = effectZoneId;
		}

		

		protected override void OnUpdate(Widget widget, int flag)
		{
			if (!(widget is Panel panel))
				return;
			
			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			// 끄기
			string[] widget_ids = { "IDC_Effect0",
									"IDC_Effect1",
									"IDC_Effect2",
									"IDC_Effect3",
									"IDC_Effect4",
									"IDC_Effect5" };

			// Every button is unchecked first, so at most one button ends up checked after the
			// update.
			foreach (string id in widget_ids)
			{
				var view = panel.Find(id, true) as ITalretecCheckable;
				view.IsChecked = false;
			}

			// 켜기

			TalretecParameterSet set = uiHelper.GetParameterSet(ParameterType.InsertGenuineShape, -1, -1);
			if (set == null)
				return;
			bool on = false;

			int currIdx = -1;

			switch (effectZoneId)
			{
				case 45610: // ACTION_ID_SHAPE_SHADOW_DLG
					// Shadow reports a pair: Key is the preset index, and a Value of -1 sets the
					// on flag used when the index is -1.
					KeyValuePair<int, int> keyValue = uiHelper.GetShapeShadowIndex();
					currIdx = keyValue.Key;
					on = (keyValue.Value == -1 ? true : false);
					break;
				case 45613: // ACTION_ID_SHAPE_REFLECTION
					currIdx = uiHelper.GetShapeReflectionIndex();
					// For reflection, glow and soft edge, the flag is on when the shape set holds
					// that effect's item, whatever the item's value.
					on = (set.ItemExist(586) ? true : false );
					break;
				case 45614: // ACTION_ID_SHAPE_GLOW
					currIdx = uiHelper.GetShapeGlowIndex();
					on = (set.ItemExist(592) ? true : false);
					break;
				case 45615: // ACTION_ID_SHAPE_SOFT_EDGE
					currIdx = uiHelper.GetShapeSoftEdgeIndex();
					on = (set.ItemExist(596) ? true : false);
					break;
				case 45677: // ACTION_ID_SHAPE_BEVEL_DLG

					currIdx = uiHelper.GetShapeBevelIndex();
					// For bevel the flag is on exactly when the index is -1, so a -1 bevel index
					// always checks IDC_Effect0.
					on = (currIdx == -1 ? true : false);

					break;
				// These two ids, like any unlisted id, leave currIdx at -1 and the flag off, so no
				// button is checked.
				case 45611:

					break;
				case 45612:

					break;
				default:
					break;
			}
			// The set is disposed as soon as the index and flag are read; nothing after this line
			// uses it.
			set.Dispose();

			string id_on = null;

			// Example: reflection index 2 checks IDC_Effect3; index -1 with the reflection item
			// absent checks nothing; any index above 4 also checks nothing.
			switch (currIdx)
			{
				case -1:
					id_on = (on) ? "IDC_Effect0" : null;
					break;
				case 0:
					id_on = "IDC_Effect1";
					break;
				case 1:
					id_on = "IDC_Effect2";
					break;
				case 2:
					id_on = "IDC_Effect3";
					break;
				case 3:
					id_on = "IDC_Effect4";
					break;
				case 4:
					id_on = "IDC_Effect5";
					break;
				default:
					break;
			}

			if (id_on != null)
			{
				ITalretecView view = panel.Find(id_on, true);

				var checkableView = view as ITalretecCheckable;
				checkableView.IsChecked = true;
			}
		}

	}
}
