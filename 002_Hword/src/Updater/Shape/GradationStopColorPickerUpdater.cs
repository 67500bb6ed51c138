/*
 * Colour-picker updater bound to the gradation-stop fill colour parameter type; all behaviour
 * comes from the base class.
 */
using Talretec.Foundation;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class GradationStopColorPickerUpdater : HwordColorPickerUpdater
	{
		public GradationStopColorPickerUpdater() : base(ParameterType.InGrdFillColor)
		{
		}

	}
}
