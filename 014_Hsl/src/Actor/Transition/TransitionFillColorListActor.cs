/*
 * Transition color picker that wraps the picked color in an object parameter set under the
 * color-value item.
 */
using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Transition
{
    /// <summary>
    /// 전환에 사용하는 ColorComboActor
    /// </summary>
	internal class TransitionFillColorListActor : HslColorPickerActor
	{
		public TransitionFillColorListActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
		{
		}

		protected override TalretecParameterSet OnToParameterSet(Talretec.Controls.Widgets.ColorInfo colorInfo)
		{
			var colorSet = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);
			// If the color cannot be converted, null is returned and no object set is built.
			if (colorSet == null)
				return null;

			var set = new TalretecParameterSet((int) ParameterSetType.PARAMETERSET_OBJECT);
			set.SetItemSet(HslDef.HslObjectItem.HSL_OBJECT_ITEM_COLORVALUE, colorSet);

			return set;
		}
	}
}
