using Talretec.Foundation;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	/// <summary>
	/// Colour picker for a gradient stop of a line fill, bound to the InLnGrdFillColor parameter.
	/// </summary>
	class LineGradationStopColorPickerUpdater : HwordColorPickerUpdater
	{
		public LineGradationStopColorPickerUpdater() : base(ParameterType.InLnGrdFillColor)
		{
		}


		
	}
}
